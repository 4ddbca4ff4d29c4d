/*
 * Achievement kinds; COUNT is 1, the number of members before it.
 */
namespace GlobalDef
{
	public enum AchievementKind
	{
		//累计登录
		LOGIN = 0,

		COUNT,
	}

}
