/*
 * Enemy kinds with NON at 0; COUNT is 5.
 */
namespace GlobalDef
{
	public enum EnemyType
	{
		NON=0,
		NORMAL=1,//小兵
		BIG,//大兵
		ANIMAL,
		BUILD,

		COUNT
	};
}
