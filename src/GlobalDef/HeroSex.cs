namespace GlobalDef
{
	public enum HeroSex
	{
		/// <summary>
		/// FEMALE is 1; COUNT is 3.
		/// </summary>
		FEMALE = 1,//女
		MALE,//男性
		COUNT
	}
}
