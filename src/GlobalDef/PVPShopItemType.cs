namespace GlobalDef
{
	public enum PVPShopItemType
	{
		/// <summary>
		/// COUNT is 7.
		/// </summary>
		NONE = 0,//不存在
		GOLD = 1,//金币
		DIAMOND,//钻石
		EQUIPMENT,//装备
		MEDICINE,//药物
		MATERIAL,//材料
		GENERAL,	//战将碎片

		COUNT,
		GEM = DIAMOND,
		POTION = MEDICINE,
	}
}
