public class DefNotFinished
{
	// 掉落/奖励类型(VIP 表 type 列)，有对应的取 ItemType 的值
	public enum GAME_DropType
	{
		NOT_USE = (int)GlobalDef.ItemType.ITEM_NORMAL,
		EQUIP = (int)GlobalDef.ItemType.ITEM_EQUIPMENT,
		Material = (int)GlobalDef.ItemType.ITEM_MATERIAL,
		Potion = (int)GlobalDef.ItemType.ITEM_MEDICINE,
		OTHERS = (int)GlobalDef.ItemType.ITEM_DIAMOND,
		HERO = (int)GlobalDef.ItemType.ITEM_HERO,
		MONEY = (int)GlobalDef.ItemType.ITEM_GOLD,
		Fashion = (int)GlobalDef.ItemType.ITEM_FASHION,
		TREASURE = (int)GlobalDef.ItemType.ITEM_TREASURE,
		/// <summary>
		/// VOUCHERS takes the value of ITEM_MAX. The entries after it count up from ITEM_MAX + 1.
		/// </summary>
		VOUCHERS = (int)GlobalDef.ItemType.ITEM_MAX,
		/// <summary>
		/// These later types have no ItemType counterpart.
		/// </summary>
		SuperEquip,
		Illustrated,
		GodWeapon,
		SuperHero,
		CharHead,
	}
}
