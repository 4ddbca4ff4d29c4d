using System.Collections.Generic;

/// <summary>
/// Base of the action states: the length of the clip the state plays, used for its end timer.
/// </summary>
public class Stat_BaseAction : Stat_Base
{
	protected float m_curAniLength = 0f;

	public Stat_BaseAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		m_curAniLength = 0f;
		return base.Enter(param, clearDelegates);
	}
}
