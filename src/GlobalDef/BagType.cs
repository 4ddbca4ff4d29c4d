/*
 * Bag categories with explicit values 0 to 4, fixed so that reordering does not change them.
 */
namespace GlobalDef
{
	public enum BagType
	{
		B_NORMAL = 0,
		B_EQUIPMENT = 1,
		B_MATERIAL = 2,
		B_POTION = 3,
		B_DIAMOND = 4,
	}
}
