namespace GlobalDef
{
	public enum DungeonDiffType
	{
		/// <summary>
		/// NORAML is spelled that way; COUNT is 4.
		/// </summary>
		NONE = 0,//不存在
		NORAML = 1,//普通难度
		SPECIAL,//珍宝
		HARD,//困难
		COUNT,
	}
}
