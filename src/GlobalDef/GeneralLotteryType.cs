/*
 * Lottery kinds numbered from 0; COUNT is 4, their number.
 */
namespace GlobalDef
{
	public enum GeneralLotteryType
	{
		NORMAL=0,
		TEN,
		SPECIAL,
		EQUIP,

		COUNT,
	}

}
