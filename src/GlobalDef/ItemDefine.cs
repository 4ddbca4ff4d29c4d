namespace GlobalDef
{
	/// <summary>
	/// Item and sign-in reward types as ints (case labels in GlobalFunc, SignManager and
	/// SkillUpgradeController). ITEM_TYPE_* number as ItemType does (8 gold, 13 PVP money).
	/// </summary>
	public static class ItemDefine
	{
		public const int ITEM_TYPE_NONE = 0;
		public const int ITEM_TYPE_EQUIP = 1;
		public const int ITEM_TYPE_MATERIAL = 2;
		public const int ITEM_TYPE_MEDICINE = 3;
		public const int ITEM_TYPE_DIAMOND = 4;
		public const int ITEM_TYPE_HERO = 5;
		public const int ITEM_TYPE_INJUSTICE_COIN = 6;
		public const int ITEM_TYPE_ROLE_EXP = 7;
		public const int ITEM_TYPE_SILVER = 8;
		public const int ITEM_TYPE_GJ = 9;
		public const int ITEM_TYPE_GH = 10;
		public const int ITEM_TYPE_HERO_EXP = 11;
		public const int ITEM_TYPE_MT = 12;
		public const int ITEM_TYPE_PVP_MONEY = 13;
		public const int ITEM_TYPE_VIP_EXP = 14;
		public const int ITEM_TYPE_VIP_LEVEL = 15;
		public const int ITEM_TYPE_FASHION = 16;
		public const int ITEM_TYPE_ENERGY = 17;
		public const int ITEM_TYPE_CLEARLEVEl = 18;
		public const int ITEM_TYPE_TREASURE = 19;
		// 金币: passed as a money type to UserData.getMoney/addMoney
		public const int ITEM_TYPE_MONEY = (int)MoneyType.MONEY_GOLD;

		// 签到奖励类型; equipment 1 and hero 5 are also written out in SignManager
		public const int REWARD_TYPE_EQUIP = ITEM_TYPE_EQUIP;
		public const int REWARD_TYPE_MATERIAL = ITEM_TYPE_MATERIAL;
		public const int REWARD_TYPE_POTION = ITEM_TYPE_MEDICINE;
		public const int REWARD_TYPE_MONEY = ITEM_TYPE_DIAMOND;
		public const int REWARD_TYPE_HERO = ITEM_TYPE_HERO;
		public const int REWARD_TYPE_HERODEBRIS = 7;
		public const int REWARD_TYPE_HEIXIN = 20;
		public const int REWARD_TYPE_PIECE = 21;
		public const int REWARD_TYPE_SKILLMATERIAL = 22;
		public const int REWARD_TYPE_RUNE = 23;
		public const int REWARD_TYPE_ITEMCHIP = 24;
	}
}
