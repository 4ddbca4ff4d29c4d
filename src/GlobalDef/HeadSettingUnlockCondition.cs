/*
 * Unlock conditions numbered from 1; COUNT is 6, one past the last condition.
 */
namespace GlobalDef
{
	public enum HeadSettingUnlockCondition
	{
		DEFAULT = 1,
		VIP_LEVEL,
		PVP_RANK,
		FASHION,
		ARCADE_RANK,
		COUNT
	}
}
