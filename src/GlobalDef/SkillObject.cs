/*
 * Skill target kinds with explicit values 0 to 3.
 */
namespace GlobalDef
{
	public enum SkillObject
	{
		SKILL_OBJ_MINE = 0,
		SKILL_OBJ_FRIEND = 1,
		SKILL_OBJ_ENEMY = 2,
		SKILL_OBJ_PET = 3,
	}
}
