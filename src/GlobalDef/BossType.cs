namespace GlobalDef
{
	public enum BossType
	{
		/// <summary>
		/// Starts at 1; there is no zero member.
		/// </summary>
		HERO=1,//英雄boss
		NORMAL,//普通
	}
}
