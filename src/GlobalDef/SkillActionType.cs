namespace GlobalDef
{
	public enum SkillActionType
	{
		/// <summary>
		/// Implicit values run from 0 to 7.
		/// </summary>
		SKILL_ACT_NORMAL=0,//普通
		SKILL_ACT_JUMP,//跳跃
		SKILL_ACT_WHEEL,//车轮
		SKILL_ACT_TELEPORT,//瞬移
		SKILL_ACT_TRANSVERSELESS,//横向移动
		SKILL_ACT_CASTING,//吟唱
		SKILL_ACT_DONGZHUO3,//动卓3
		SKILL_ACT_SUMMON,//召唤
	}

}
