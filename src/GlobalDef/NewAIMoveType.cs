/*
 * AI move kinds numbered from 1, so the value 0 matches no member.
 */
namespace GlobalDef
{
	public enum NewAIMoveType
	{
		TO_PLAYER = 1,
		FORWARD,
		BAKCWARD,
		RANDOM,
	}

}
