namespace GlobalDef
{
	/// <summary>
	/// Item types as ints, for GlobalFunc.createItemByType and the bags.
	/// </summary>
	public static class EQUIPMENT_TYPE
	{
		public const int EQUIPMENT = (int)ItemType.ITEM_EQUIPMENT;
		public const int MATERIAL = (int)ItemType.ITEM_MATERIAL;
	}
}
