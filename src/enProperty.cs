//属性下标(同 NewHeroProperty)
public enum enProperty
{
	PRO_HP = 2,
}
