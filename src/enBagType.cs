// 背包类型，值同 BagType
public enum enBagType
{
	NORMAL_BAG = (int)GlobalDef.BagType.B_NORMAL,
	EQUIPMENT_BAG = (int)GlobalDef.BagType.B_EQUIPMENT,
	MATERIAL_BAG = (int)GlobalDef.BagType.B_MATERIAL,
	MEDICINE_BAG = (int)GlobalDef.BagType.B_POTION,
}
