// 星级奖励类型的旧名，值同 AwardType；称号和武将序号没有对应，只作占位
public enum E_Award_Type
{
	E_AW_IDENTITY_EQUIPMENT = (int)GlobalDef.AwardType.EQUIP,
	E_AW_ITEM = (int)GlobalDef.AwardType.MATERIAL,
	E_AW_POTION = (int)GlobalDef.AwardType.SKILLPOTION,
	E_AW_MONEY = (int)GlobalDef.AwardType.DIAMAND,
	E_AW_HERO = (int)GlobalDef.AwardType.GENERAL,
	E_AW_COIN = (int)GlobalDef.AwardType.GOLD,
	E_AW_EXP = (int)GlobalDef.AwardType.EXP,
	/// <summary>
	/// TITLE and HERO_INDEX take 100 and 101 instead of AwardType values.
	/// </summary>
	E_AW_TITLE = 100,
	E_AW_HERO_INDEX,
}
