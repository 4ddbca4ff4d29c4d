/*
 * Role kinds for equipment, with explicit values 0 to 6 and E_NON as the zero default.
 */
namespace GlobalDef
{
    public enum EquipNeedRoleType//装备可以穿戴角色类型
    {
        E_NON = 0,
        E_KNIFE = 1,
        E_TWOKNIFE = 2,
        E_LONGKNIFE = 3,
        E_LONGWEAPON = 4,
        E_LONGDISTANCE = 5,
        E_MAGE = 6
    };
}
