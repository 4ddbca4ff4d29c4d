/*
 * Movement phases START, MOVEING and END, numbered 0 to 2.
 */
namespace GlobalDef
{
	public enum MoveState
	{
		START = 0,
		MOVEING,
		END,
	}
}
