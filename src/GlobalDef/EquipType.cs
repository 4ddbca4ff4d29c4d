namespace GlobalDef
{
	/// <summary>
	/// Compared with EquipmentItem.weaponType; an equipment that is not a weapon has E_NON.
	/// </summary>
	public static class EquipType
	{
		public const EquipNeedRoleType WEAPON_T_NULL = EquipNeedRoleType.E_NON;
	}
}
