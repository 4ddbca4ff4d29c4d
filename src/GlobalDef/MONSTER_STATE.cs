namespace GlobalDef
{
	public enum MONSTER_STATE
	{
		/// <summary>
		/// Implicit values run from 0 to 12.
		/// </summary>
		MONSTER_IDLE=0,//待机状态
		MONSTER_WALK,//走路状态
		MONSTER_RUN,//跑动状态
		MONSTER_Attack_1,//攻击1
		MONSTER_Attack_2,//攻击2
		MONSTER_Attack_3,//攻击3
		MONSTER_Attacked_1,//受击1
		MONSTER_Attacked_2,//受击2
		MONSTER_Attacked_3,//受击3
		MONSTER_Dead,//死亡
		MONSTER_HitBack,//击退受击
		MONSTER_HitDown,//击倒受击
		MONSTER_ReStand,//起身
	}
}
