// 特殊关卡类型
public enum E_SpecialDungeonType
{
	/// <summary>
	/// This 1 is not DungeonItem.DungeonType.Daily, which is 4, so the two enums should not be
	/// mixed.
	/// </summary>
	Daily = 1,
}
