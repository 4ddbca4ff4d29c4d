namespace GlobalDef
{
	/// <summary>
	/// Star award types (Star_award awardtype1/2); they number as ItemType does.
	/// </summary>
	public enum AwardType
	{
		EQUIP = (int)ItemType.ITEM_EQUIPMENT,
		MATERIAL = (int)ItemType.ITEM_MATERIAL,
		SKILLPOTION = (int)ItemType.ITEM_MEDICINE,
		DIAMAND = (int)ItemType.ITEM_DIAMOND,
		GENERAL = (int)ItemType.ITEM_HERO,
		GOLD = (int)ItemType.ITEM_GOLD,
		SOUL = (int)ItemType.ITEM_HERO_DEBRIS,
		EXP = (int)ItemType.ITEM_TEAM_EXP,
		
		// 星级奖励界面用的名字，值同上
		PT_EQUIP = EQUIP,
		PT_ENFORCE = MATERIAL,
		PT_RUNE = SKILLPOTION,
		PT_DIAMOND = DIAMAND,
		PT_HERO = GENERAL,
		PT_GOLD = GOLD,
		PT_SPOINT = SOUL,
		PT_EXP = EXP,
	}
}
