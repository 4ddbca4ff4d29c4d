using System.Collections.Generic;

/// <summary>
/// Plays one clip named by "name" (evade, blocked, ...) once, then moves on or idles.
/// </summary>
public class Stat_CommonAniAction : Stat_BaseAction
{
	private bool m_bEnd;

	public Stat_CommonAniAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		// A missing clip name fails before m_bEnd is reset.
		if (param == null || !param.ContainsKey("name"))
		{
			return false;
		}
		m_bEnd = false;
		m_curAniLength = m_char.PlayAnimationByName((string)param["name"]);
		if (m_curAniLength == -1f)
		{
			return false;
		}
		m_statMgr.AddTimer(m_curAniLength, AnimationEnd_CB);
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		// Unlike charm, a hit cannot interrupt this clip; only death and shackles can.
		if (stat == enStat.STAT_ACTION_DEAD || stat == enStat.STAT_ACTION_CHACKLES)
		{
			return true;
		}
		return m_bEnd;
	}

	protected virtual bool AnimationEnd_CB(params object[] param)
	{
		// This must be set first so that CanTransition allows the following move or idle state.
		m_bEnd = true;
		if (m_char.normalAtkEnableMove && m_char.IsPlayer())
		{
			return SetCurActionState(enStat.STAT_ACTION_MOVE, null, false);
		}
		return SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
	}
}
