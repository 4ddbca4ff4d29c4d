namespace GlobalDef
{
	public enum TaskType
	{
		/// <summary>
		/// T_NON is 0; T_TIMES is 3.
		/// </summary>
		T_NON = 0,
		T_MAIN = 1,//主线任务
		T_DAILY , //日常任务
		T_TIMES , //次数任务
	}

}
