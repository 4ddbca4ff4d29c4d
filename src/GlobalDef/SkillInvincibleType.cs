namespace GlobalDef
{
	public enum SkillInvincibleType
	{
		/// <summary>
		/// COUNT is 3.
		/// </summary>
		NONE = 0,//不匹配
		INVINCIBLE,//无敌
		NO_HURT,//免伤
		
		COUNT
	}
}
