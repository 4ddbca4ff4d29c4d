namespace GlobalDef
{
	/// <summary>
	/// Values start at 1; COUNT is 14, one past GENERAL_SKILL_SUM, and inserting a member shifts
	/// every later value.
	/// </summary>
	public enum DailyTaskType
	{
		// 参与副本X次
		DUNGEON = 1,
		// 参与无尽副本
		ENDLESS,
		// 击杀士兵
		KILL_ONCE,
		// 击杀指定士兵
		KILL_SUM,
		// 穿戴满指定资质战将身上的所有指定位置装备
		EQUIPMENT,		//槽孔可以穿戴指定资质之上战将的指定装备
		// 配合战将上阵打一场无尽
		GESTURE_SKILL,
		// 无尽击杀BOSS
		ENDLESS_BOSS,
		// 副本指定BOSS
		DUNGEON_BOSS,
		// 参与元征活动
		YUAN_ZHENG,
		// 参与试炼挑战
		TRAINNING,
		//抽一次战将卡
		GENERAL_LOTTERY,
		// 单次大招消耗100怒气值
		GENERAL_SKILL_ONE,
		// 累计大招消耗怒气值
		GENERAL_SKILL_SUM,

		COUNT,

		// 别名：其他文件给同一任务类型用的名字
		KILL_BOSS = KILL_ONCE,
		ENDLESS_KILL_BOSS = ENDLESS_BOSS,
		LEVEL_KILL_BOSS = DUNGEON_BOSS,
	}
}
