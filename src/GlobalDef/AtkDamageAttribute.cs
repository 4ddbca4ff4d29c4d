namespace GlobalDef
{
	public enum AtkDamageAttribute
	{
		NON = 0,
		COLD,		//冰伤
		BURN,		//灼烧伤
		SHOCK,		//电击伤
		DARKEN,		//暗击伤

		/// <summary>
		/// COUNT is 5, one past DARKEN; NON is 0.
		/// </summary>
		COUNT
	}

}
