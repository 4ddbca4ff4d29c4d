/// <summary>
/// Tutorial tracking ids.
/// </summary>
public class GuideController
{
	// 神装引导的打点步骤
	public static class GUIDE_BI_ID_TYPE
	{
		public const int TRY_ON = 1;
		public const int SHOW_BUY_GOD_EQUIP = 2;
		public const int BUY_EQUIP_ONE = 3;
		public const int BUY_EQUIP_TWO = 4;
	}
}
