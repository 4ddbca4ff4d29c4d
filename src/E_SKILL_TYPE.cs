// 技能范围提示的类型(技能表 range_type)，4 为以自身为圆心的范围
public enum E_SKILL_TYPE
{
	/// <summary>
	/// These values are read from range_type in the skill table, so renumbering them changes how
	/// the table data reads.
	/// </summary>
	E_SKILL_TYPE_SECTOR = 1,
	E_SKILL_TYPE_LINE = 2,
	E_SKILL_TYPE_JUMP = 3,
	E_SKILL_TYPE_CIRCLE = 4,
}
