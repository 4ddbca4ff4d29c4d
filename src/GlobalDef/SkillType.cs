/*
 * Skill kinds with explicit values 1 to 4, so the value 0 matches none.
 */
namespace GlobalDef
{
	public enum SkillType
	{
		SKILL_TYPE_ATK = 1,
		SKILL_TYPE_ADD_HP = 2,
		SKILL_TYPE_BUFF = 3,
		SKILL_TYPE_AREA = 4,
	}
}
