/*
 * Boss transition kinds with explicit values 0 to 3, with NONE as the default value.
 */
namespace GlobalDef
{
	public enum BossTransType
	{
		NONE=0,
		DEAD=1,
		AVATAR=2,
		SUMMON=3,
	}
}
