using System.Collections.Generic;

/// <summary>
/// Entering super mode: an invincible roar, then back to idle.
/// </summary>
public class Stat_AngerAction : Stat_BaseAction
{
	private bool m_bEnd;

	public Stat_AngerAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		m_bEnd = false;
		// A length of -1 fails entry before invincibility is set.
		m_curAniLength = m_char.PlayAnimationByName(m_char.GetAnimName("anger"));
		if (m_curAniLength == -1f)
		{
			return false;
		}
		// Exit clears this again, whatever ends the state.
		m_char.invincible = true;
		m_statMgr.AddTimer(m_curAniLength, AnimationEnd_CB);
		return true;
	}

	public override bool Exit()
	{
		m_char.invincible = false;
		return base.Exit();
	}

	public override bool CanTransition(enStat stat)
	{
		// Only death can cut the roar short.
		return m_bEnd || stat == enStat.STAT_ACTION_DEAD;
	}

	protected virtual bool AnimationEnd_CB(params object[] param)
	{
		m_bEnd = true;
		return SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
	}
}
