using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Charmed: the fighter walks helplessly toward its charmer ("target") for "charm_time"
/// seconds; only death, hits and shackles break it.
/// </summary>
public class Stat_CharmAction : Stat_BaseAction
{
	private Transform m_charmer;
	private bool m_bEnd;

	public Stat_CharmAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		m_bEnd = false;
		// A missing "target" leaves the charmer null, so the fighter plays the walk clip without
		// moving.
		m_charmer = (param != null && param.ContainsKey("target")) ? (Transform)param["target"] : null;
		// The value must be a boxed float: an unboxing cast from a boxed int or double throws.
		// Without the key the charm lasts 2 seconds.
		m_curAniLength = (param != null && param.ContainsKey("charm_time")) ? (float)param["charm_time"] : 2f;
		// -1 means the clip could not play. Returning here skips the timer, so nothing will end
		// the charm.
		if (m_char.PlayAnimationByName(m_char.GetAnimName("walk"), true) == -1f)
		{
			return false;
		}
		m_statMgr.AddTimer(m_curAniLength, TimeEnd_CB);
		return true;
	}

	public override bool UpdateDelegate()
	{
		if (m_charmer != null)
		{
			Vector3 dir = m_charmer.position - m_char.GetCurPos();
			// Only the horizontal offset counts, so height differences never pull the fighter up
			// or down.
			dir.y = 0;
			// Within 0.2 units the fighter stops, which avoids normalizing a near-zero vector.
			if (dir.magnitude > 0.2f)
			{
				m_char.Move(dir.normalized, m_char.GetWalkSpeed());
			}
		}
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		if (stat == enStat.STAT_ACTION_DEAD || stat == enStat.STAT_ACTION_HIT || stat == enStat.STAT_ACTION_CHACKLES)
		{
			return true;
		}
		return m_bEnd;
	}

	private bool TimeEnd_CB(params object[] param)
	{
		// This must be set before the idle transition, because CanTransition rejects idle until it
		// is true.
		m_bEnd = true;
		return SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
	}
}
