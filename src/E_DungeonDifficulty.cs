// 关卡难度，值同 DungeonDiffType
public enum E_DungeonDifficulty
{
	/// <summary>
	/// The values are copied from DungeonDiffType, so casting between the two enums keeps the
	/// meaning.
	/// </summary>
	E_DD_Normal = (int)GlobalDef.DungeonDiffType.NORAML,
	E_DD_Special = (int)GlobalDef.DungeonDiffType.SPECIAL,
	E_DD_Hard = (int)GlobalDef.DungeonDiffType.HARD,
}
