/*
 * Award kinds with sparse values 2, 4 and 8; COUNT is 9, which is not a member count.
 */
namespace GlobalDef
{
	public enum DailyTaskAwardType
	{
		//单件装备精练石、金币、钻石
		EQUIPMENT_STONE = 2,
		DIAMOND = 4,
		GOLD = 8,
		COUNT = 9,
	}
}
