namespace GlobalDef
{
	public enum EquipFightType
	{
		/// <summary>
		/// Set to 0, so it is also the enum's default value.
		/// </summary>
		WEAPON_L = 0,
	}
}
