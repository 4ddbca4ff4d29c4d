namespace GlobalDef
{
	public enum AchievementType
	{
		//综合
		COMPOSITE = 1,
		//各个战将技能跳过
		SKILL = 2,
		//副本指定自动关卡通关
		DUNGEON,
		//战将数量
		GENERAL,
		//元征活动
		YUAN_ZHENG,
		//无尽副本
		ENDLESS,
		//3v3
		SPECIAL,
		//pvp
		PVP,

		/// <summary>
		/// Values start at 1, so COUNT is 9, one past PVP.
		/// </summary>
		COUNT,
	}
}
