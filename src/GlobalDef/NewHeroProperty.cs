namespace GlobalDef
{
	public enum NewHeroProperty
	{
		/// <summary>
		/// Explicit values 0 to 32 act as property indices, so MAX is 33 and sizes a table.
		/// </summary>
		PRO_ATTACK_INIT = 0,	// 武将攻击力初始值
		PRO_DEF_INIT = 1,	// 武将防御力初始值
		PRO_HP = 2,	// 武将生命值上限
		PRO_SP = 3,	// 武将怒气值上限
		PRO_HP_SPD = 4,	// 武将生命值恢复速度比例
		PRO_SP_SPD = 5,	// 武将怒气值恢复速度比例
		PRO_HP_ABSORB = 6,	// 武将生命吸收值
		PRO_EXP_ADDVALUE = 7,	// 武将经验获取比例
		PRO_ITEM_VALUE = 8,	// 武将战利品获取比例
		PRO_MP_PAY_VALUE = 9,	// 武将魔法消耗比例
		PRO_MP_ABSORB = 10,	// 武将魔法吸收比例
		PRO_FLAME_VALUE = 11,	// 武将火苗值
		PRO_ICE_VALUE = 12,	// 武将冰霜值
		PRO_DARK_VALUE = 13,	// 武将暗魔值
		PRO_THUNDER_VALUE = 14,	// 武将雷电值
		PRO_SKILL_VALUE = 15,	// 武将技能属性值
		PRO_HIT = 16,	// 武将命中
		PRO_ENDURE = 17,	// 武将不破 
		PRO_CRIT = 18,	// 武将暴击
		PRO_DODGE = 19,	// 武将闪避
		PRO_ATK_GROW = 20,	// 武将攻击成长
		PRO_DEF_GROW = 21,	// 武将防御成长
		PRO_HP_GROW = 22,	// 武将生命值成长
		PRO_MOVSPD = 23,	// 武将移动速度	
		PRO_WALKSPD = 24,	// 武将步行速度
		PRO_ATKSPD = 25,	// 武将攻击速度比例
		PRO_AIID = 26,	// 武将AIID
		PRO_GOLD_GET = 27,	// 武将金币获得
		PRO_HIT_RECORD = 28,	// 混混战将加成：连击加血
		PRO_PARRY = 29,	// 混混战将加成：被击怒气回复加速
		PRO_DAM_BODY = 30,	// 混混战将加成：获得伤害
		PRO_PVP_ATK = 31,	// 混混战将加成：PVP时总攻击力
		PRO_PVP_DEF = 32,	// 混混战将加成：PVP时总防御力
		MAX,	//	最大值
		PRO_MAXHP = PRO_HP,
	};

	//角色状态
	public enum PLAYER_STATE
	{
		/// <summary>
		/// Implicit values run from 0 to 10.
		/// </summary>
		PLAYER_IDLE=0,//待机状态
		PLAYER_WALK,//走路状态
		PLAYER_RUN,//跑动状态
		PLAYER_Attack,//攻击1
		PLAYER_Attack_1,//攻击2
		PLAYER_Attack_2,//攻击3
		PLAYER_Attack_3,//攻击1
		PLAYER_Attack_4,//攻击2
		PLAYER_Attack_5,//攻击3
		PLAYER_Attacked_1,//受击1
		PLAYER_STDOWN,//击倒

	}
}
