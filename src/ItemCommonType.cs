// 物品大类，值同 ItemType
public enum ItemCommonType
{
	Material = (int)GlobalDef.ItemType.ITEM_MATERIAL,
}
