namespace GlobalDef
{
	public enum MenuIndex
	{
		/// <summary>
		/// Values follow ItemType, so casting an item type gives its menu index.
		/// </summary>
		BAG_EQUIP = (int)ItemType.ITEM_EQUIPMENT,
		BAG_MATERIAL = (int)ItemType.ITEM_MATERIAL,
	}
}
