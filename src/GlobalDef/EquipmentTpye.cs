/*
 * Slots 1 to 6 carry Chinese Description labels; E_MAX is 7, one past the last labelled slot, and
 * E_HERO at 8 lies beyond it.
 */
using System.ComponentModel;

namespace GlobalDef
{
	public enum EquipmentTpye
    {
        [Description("武器")]
        E_WEAPON = 1,
        [Description("胸甲")]
        E_BODY = 2,
        [Description("护腿")]
        E_LEG = 3,
        [Description("手套")]
        E_HAND = 4,
        [Description("长靴")]
        E_BOOT = 5,
        [Description("配饰")]
        E_JEWELRY = 6,
		E_MAX = 7,
		E_HERO = 8,	// 带属性(冰火雷暗)的战将装备
    }
}
