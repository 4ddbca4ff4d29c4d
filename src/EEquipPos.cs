// 武将模型挂武器的位置，界面里展示武将都用 8
public enum EEquipPos
{
	/// <summary>
	/// Callers pass the value 8 itself, so it must stay 8.
	/// </summary>
	EEQUIP_WEAPON1 = 8,
}
