namespace GlobalDef
{
	/// <summary>
	/// Grab animation ids (grab_animation_id); 6 is taken by its raw number in Stat_GrabAtkAction.
	/// </summary>
	public enum AtkType
	{
		COMBO_ATK_BATCK = 0,
		MONSTER_BLOODTAKE = 1,
		COMBO_ATK_KILL = 2,
		COMBO_ATK_NORMAL = 3,
		HITBANG1_GRAB = 4,
		HITBANG2_GRAB = 5,
	}
}
