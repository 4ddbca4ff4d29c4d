//武器类型(同 myWeaponType)
public enum eWeaponType
{
	Weapon_Type_Sword = 1,
	Weapon_Type_Blade = 2,
	Weapon_Type_Dagger = 3,
	Weapon_Type_Spear = 4,
	Weapon_Type_Arrow = 5,
	Weapon_Type_Magic = 6,
}
