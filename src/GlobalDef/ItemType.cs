namespace GlobalDef
{
	public enum ItemType
	{
		/// <summary>
		/// ITEM_TREASURE is implicitly 19, so ITEM_MAX is 20.
		/// </summary>
		ITEM_NORMAL = 0,//道具
		ITEM_EQUIPMENT = 1,//装备
		ITEM_MATERIAL = 2,//材料
		ITEM_MEDICINE = 3,//药
		ITEM_DIAMOND = 4,//钻石
		ITEM_HERO = 5,//将领
		ITEM_MONSTER = 6,//怪兽
		ITEM_HERO_DEBRIS = 7,//信物碎片
		ITEM_GOLD = 8,//金币
		ITEM_FOOD=9,//粮食
		ITEM_TEAM_EXP = 10,//团队经验
		ITEM_HERO_EXP = 11, //战将经验
		ITEM_FASHIONABLE_DRESS = 12,//时装
		ITEM_PVP_MONEY = 13,//pvp货币
		ITEM_VIP_EXP = 14,//vip经验
		ITEM_VIP_LEVEL = 15,//vip等级
		ITEM_FASHION=16,//时装
		ITEM_ENERGY =17,//耐力
		ITEM_CLEAR_LEVEL_CARD = 18,//扫荡卡
		ITEM_TREASURE,//神兵
		ITEM_MAX,
		HANDBOOK,//图鉴

		// 别名：其他文件给同一物品类型用的名字
		EQUIPMENT = ITEM_EQUIPMENT,
		EQUIP_MATERIAL = ITEM_MATERIAL,
		POTION = ITEM_MEDICINE,
		DIAMOND = ITEM_DIAMOND,
		HERO = ITEM_HERO,
		GOLD = ITEM_GOLD,
	}
}
