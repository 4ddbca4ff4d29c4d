// 旧的百分比属性名，值同 NewHeroProperty
public enum PROPERTY_TYPE
{
	/// <summary>
	/// The casts keep each number equal to its NewHeroProperty value, so the two enums convert by
	/// cast.
	/// </summary>
	PIERCE_RATE = (int)GlobalDef.NewHeroProperty.PRO_HIT,
	FINAL_PUNCTURE_RATE = (int)GlobalDef.NewHeroProperty.PRO_ENDURE,
	CRI_RATE = (int)GlobalDef.NewHeroProperty.PRO_CRIT,
	DODGE_RATE = (int)GlobalDef.NewHeroProperty.PRO_DODGE,
}
