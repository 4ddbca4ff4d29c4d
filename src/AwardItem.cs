using GlobalDef;

public class AwardItem
{
    // 奖励类型,与物品类型一致
    public enum TYPE
    {
        /// <summary>
        /// Members reuse ItemType values, except GOLD, which is fixed at 6.
        /// </summary>
        MATERIAL = ItemType.ITEM_MATERIAL,
        DIAMOND = ItemType.ITEM_DIAMOND,
        GOLD = 6, // 每日收集的金币码, 同DungeonDataManager.TakeCollectionData
        // 金币图标
        MANY_GAME_MONEYS = ItemType.ITEM_GOLD,
    }
}
