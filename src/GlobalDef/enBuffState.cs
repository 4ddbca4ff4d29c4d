namespace GlobalDef
{
	public enum enBuffState
	{
		/// <summary>
		/// Fixed at 120, so the value stays the same whatever members are added.
		/// </summary>
		BUFF_STATE120_SUPER_HERO = 120,
	}
}
