namespace GlobalDef
{
	public enum StorageType
	{
		/// <summary>
		/// Values follow BagType, so casting a bag type gives its storage type.
		/// </summary>
		TYPE_EQUIPMENT = (int)BagType.B_EQUIPMENT,
		TYPE_MATERIAL = (int)BagType.B_MATERIAL,
	}
}
