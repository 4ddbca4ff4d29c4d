//技能范围类型(range_type)
public enum enAttackRangeType
{
	AART_NONE = 0,
	AART_LINE5 = 1,         //直线
	AART_SECTOR = 2,
	AART_CIRCLE = 3,
}
