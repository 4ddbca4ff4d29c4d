namespace GlobalDef
{
	/// <summary>
	/// Indices for getMaxPro, the same as NewHeroProperty.
	/// </summary>
	public enum EAttributeType
	{
		ATTR_AD = (int)NewHeroProperty.PRO_ATTACK_INIT,
		ATTR_DEF = (int)NewHeroProperty.PRO_DEF_INIT,
		ATTR_HP = (int)NewHeroProperty.PRO_HP,
	}
}
