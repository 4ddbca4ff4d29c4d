namespace GlobalDef
{
	public enum BAG_ITEM_TAG
	{
		/// <summary>
		/// Shares BagType.B_NORMAL's value, so casts between the two enums keep meaning.
		/// </summary>
		ITEM = (int)BagType.B_NORMAL,
	}
}
