namespace GlobalDef
{
    public enum DropItemType
    {
        /// <summary>
        /// DROP_ITEM_MAX equals 8, the number of drop kinds from 0 to 7.
        /// </summary>
        DROP_ITEM_FOOD = 0,//食物
        DROP_ITEM_GOLD = 1,//金币
        DROP_ITEM_DIAMOND = 2,//钻石
        DROP_ITEM_EQUIPMENT = 3,//装备
        DROP_ITEM_MEDICINE = 4,//药品
        DROP_ITEM_MATERIAL = 5,//材料
        DROP_ITEM_GENERAL = 6,//武将
        DROP_ITEM_SOUL = 7,//武将魂魄
        DROP_ITEM_MAX = 8
    };
}
