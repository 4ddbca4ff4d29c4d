/*
 * Level kinds numbered from 1; 12 is skipped, so MoneyDungeon is 13 and Plunder is 19.
 */
namespace GlobalDef
{
	public enum LevelType
	{
		Normal = 1,
		Stage,
		Barrack,
		TimeLimit,
		Defend,
		Chase,
		Boss,
		Arena,
		Siege,
		Escort,
		Tutorial,
		MoneyDungeon = 13,
		EXPDungeon,
		MaterialDungeon,
		Endless,
		Rescue,
		Arcade,
		Plunder //冒险
	}
}
