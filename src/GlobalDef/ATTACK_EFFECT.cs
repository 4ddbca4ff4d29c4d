namespace GlobalDef
{
	public enum ATTACK_EFFECT
	{
		/// <summary>
		/// Implicit values run from 0 to 8; adding members after ATTACK_XULI keeps existing values.
		/// </summary>
		ATTACK1_DM = 0,				// 武器普通攻击1 带刀光
		ATTACK1_SHUIMO,				// 武器普通攻击1 带墨水

		ATTACK1_JZ,					// 武器普通攻击1 无特效，减震

		ATTACK2_DM,					// 武器普通攻击2 带刀光
		ATTACK2_JZ,					// 武器普通攻击2 无特效，减震

		ATTACK3_CANLIU,				// 武器普通攻击3 带残留效果
		ATTACK3_DM,					// 武器普通攻击3 带刀光
		ATTACK3_JZ,					// 武器普通攻击3 无特效，减震

		ATTACK_XULI,				// 蓄力攻击

		// 根据项目需求可以继续添几种类型

	}
}
