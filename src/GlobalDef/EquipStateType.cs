/*
 * Equipment states and positions, explicitly numbered 0 to 7 so that stored values stay stable.
 */
namespace GlobalDef
{
	public enum EquipStateType//装备可以穿戴角色类型
	{
		EQUIP_ONDRESS = 0,
		EQUIP_INBAG = 1,
		EQUIP_LOWGRADE = 2,
		EQUIP_HIGHTGRADE = 3,
		EQUIP_ALLGRADE = 4,
		EQUIP_LEFT = 5,
		EQUIP_RIGHT = 6,
		EQUIP_CENTER = 7
	};
}
