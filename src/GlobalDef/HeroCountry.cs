/*
 * Hero countries from ROLE_NORMAL at 0 to ROLE_JIN at 5.
 */
namespace GlobalDef
{
    public enum HeroCountry //武将缩短枚举
	{
        ROLE_NORMAL = 0,
        ROLE_WEI,
        ROLE_SHU,
        ROLE_WU,
        ROLE_QUN,
        ROLE_JIN
	};
}
