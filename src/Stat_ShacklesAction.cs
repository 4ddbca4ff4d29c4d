/*
 * Holds the character in its idle clip and refuses every transition except death. The inherited
 * idle entry runs first, and the idle clip is then played again without the loop flag.
 */
using System.Collections.Generic;

public class Stat_ShacklesAction : Stat_IdleAction
{
	public Stat_ShacklesAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		string animName = m_char.GetAnimName("idle");
		if (m_char.PlayAnimationByName(animName) == -1f)
		{
			return false;
		}
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		bool result = false;
		if (stat == enStat.STAT_ACTION_DEAD)
		{
			result = true;
		}
		return result;
	}
}
