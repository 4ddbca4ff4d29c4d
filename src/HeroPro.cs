// 旧的武将属性名，值即 NewHeroProperty 的下标(getMaxPro 取 int)
public static class HeroPro
{
	/// <summary>
	/// These are compile-time casts of NewHeroProperty, so renumbering the enum changes every
	/// constant here.
	/// </summary>
	public const int ATK = (int)GlobalDef.NewHeroProperty.PRO_ATTACK_INIT;
	public const int DEF = (int)GlobalDef.NewHeroProperty.PRO_DEF_INIT;
	public const int LIFE = (int)GlobalDef.NewHeroProperty.PRO_HP;
	public const int ANTIDODGE = (int)GlobalDef.NewHeroProperty.PRO_HIT;		// 命中
	public const int ANTICRIT = (int)GlobalDef.NewHeroProperty.PRO_ENDURE;	// 忍耐
	public const int CRITLEVEL = (int)GlobalDef.NewHeroProperty.PRO_CRIT;
	public const int DODGELEVEL = (int)GlobalDef.NewHeroProperty.PRO_DODGE;
	public const int HITLEVEL = (int)GlobalDef.NewHeroProperty.PRO_HIT_RECORD;	// 命中回复
}
