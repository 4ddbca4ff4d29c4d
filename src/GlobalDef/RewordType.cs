/*
 * Reward sources; NONE is -1 and values restart at 2, so GM is 14, COUNT is 15, and 0 and 1 match
 * no member.
 */
namespace GlobalDef
{
	public enum RewordType
	{
		NONE = -1,
		STAGE_DROP = 2,
		VIP_LEVELUP,
		STAR_REWORD,
		ACHIEVEMENT_REWORD,
		MAIL_GET,
		ACTIVITY_REWORD,
		DAILYTASK_REWORD,
		FORTRESS_REWORD,
		SIGN_REWORD,
		MONTH_CARD_DAILY,
		FOREVER_CARD_DAILY,
		SHOP_GIFT,
		GM,
		COUNT
	}
}
