namespace GlobalDef
{
	/// <summary>
	/// Buff states, numbered as their names say (see UnitState).
	/// </summary>
	public enum ModeStateIndex
	{
		MODE_142_COPY_ENEMMY_ATTACK = 142,
		MODE_144_REVIVE = 144,
	}
}
