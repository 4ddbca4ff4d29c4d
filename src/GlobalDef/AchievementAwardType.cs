/*
 * Award kinds numbered from 0; 7 is skipped, so MONEY is 8 and COUNT is 11.
 */
namespace GlobalDef
{
	public enum AchievementAwardType
	{
		NON = 0,
		EQUIPMENT,
		MATERIAL,
		POTION,
		DIAMOND,
		HERO,
		GOLD,
		MONEY = 8,
		EXP,
		ARENA,
		COUNT
	}
}
