public class SysConditions
{
	// 主界面新消息提示的系统编号，值同 UIState
	public enum NewSysId
	{
		/// <summary>
		/// Cast from UIState, so this value changes whenever that enum value changes.
		/// </summary>
		GENERAL_LOTTERY = (int)GlobalDef.UIState.UI_GENERAL_LOTTERY_WINDOW,
	}
}
