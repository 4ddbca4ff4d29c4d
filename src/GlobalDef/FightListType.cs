/*
 * Fight list kinds numbered from 0; FIGHTLIST_MAX is 4, their count.
 */
namespace GlobalDef
{
	public enum FightListType
	{
		FIGHTLIST_PVE = 0,
		FIGHTLIST_PVP,
		FIGHTLIST_PVP_D,

		FIGHTLIST_TOWER,

		FIGHTLIST_MAX
	};
}
