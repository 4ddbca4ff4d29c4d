namespace GlobalDef
{
	public enum EquipmentChange
	{
		/// <summary>
		/// E_PUTON is 1 and E_PUTOFF is 2.
		/// </summary>
		E_PUTON = 1,//获取物品
		E_PUTOFF = 2,//消耗物品
	}
}
