namespace GlobalDef
{
	/// <summary>
	/// Values 8 and 11 to 16 are unassigned; SIEGE and RESCUE are pinned explicitly.
	/// </summary>
	public enum DungeonBaseType
	{
		NORMAL = 1,//基础大关卡类型 常规关卡
		WAVE_18,//基础大关卡类型 波劲攻防战
		BARRACK,//基础大关卡类型 搞定所有兵站
		TIME,//基础大关卡类型 时限任务
		GUARD,//基础大关卡类型 守卫任务
		HUNT,//基础大关卡类型 追踪任务
		BOSS,//基础大关卡类型 目标BOSS
		SIEGE=9,//基础大关卡类型 攻防战
		CONVOY,//基础大关卡类型 护送任务
		RESCUE=17,//基础大关卡类型 歼灭/救援营
	}
}
