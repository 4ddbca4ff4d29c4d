/*
 * Screen quality levels LOW, MIDDLE and HIGH at 0, 1 and 2.
 */
namespace GlobalDef
{
	// 屏幕质量
	public enum SCREEN_QUALITY
	{
		LOW = 0,
		MIDDLE,
		HIGH
	}
}
