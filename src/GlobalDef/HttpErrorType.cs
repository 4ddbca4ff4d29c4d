/*
 * Error handling kinds numbered from 0; COUNT is 6.
 */
namespace GlobalDef
{
	public enum HttpErrorType
	{
		NORMAL=0,
		EXIT,
		AUTO_HIDE,
		DELAY_NORMAL,
		DELAY_EXIT,
		DELAY_AUTO_HIDE,
		COUNT
	}
}
