/*
 * Two placements with explicit values 1 and 2, so the value 0 matches neither.
 */
namespace GlobalDef
{
	public enum SkillPosObjectType
	{
		SKILL_POS_SELF = 1,	   //按键的时候技能在自身播放
		SKILL_POS_TARGET = 2,   //按键的时候技能在离自身最近的对象播放，不一定是目标，如果目标是自身的话，就是自身
	}
}
