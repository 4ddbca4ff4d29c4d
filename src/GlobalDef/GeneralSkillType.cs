namespace GlobalDef
{
	public enum GeneralSkillType
	{
		/// <summary>
		/// PASSIVE is 0; COUNT is 3.
		/// </summary>
		PASSIVE,//被动技能
		NORMAL,//1技能
		TOP,//2技能

		COUNT,
	}
}
