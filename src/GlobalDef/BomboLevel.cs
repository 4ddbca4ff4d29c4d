/*
 * Combo grades numbered 1 to 6 in declared order, so numeric comparison follows the D-to-SS order.
 */
namespace GlobalDef
{
	public enum BomboLevel
	{
		BOMBO_D = 1,
		BOMBO_C,
		BOMBO_B,
		BOMBO_A,
		BOMBO_S,
		BOMBO_SS,//连击吼等级标志
	}
}
