/*
 * Places the character at the "pos" parameter, plays the clip named by "aniName" and switches to
 * idle when a timer for its length fires. Until then, only death, or any state during guide module
 * 0, can interrupt.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stat_ReviveAction : Stat_BaseAction
{
	private bool end;

	public Stat_ReviveAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		m_char.m_animation.Stop();
		// Both keys are cast without checks, so param must hold a Vector3 and a string.
		Vector3 vector = (Vector3)param["pos"];
		m_char.SetCurPos(vector);
		string text = (string)param["aniName"];
		m_curAniLength = m_char.PlayAnimationByName(text);
		if (m_curAniLength == -1f)
		{
			return false;
		}
		m_statMgr.AddTimer(m_curAniLength, AnimationEnd_CB);
		m_char.SetColliderEnabled(true);
		end = false;
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		if (stat == enStat.STAT_ACTION_DEAD)
		{
			return true;
		}
		if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 0)
		{
			return true;
		}
		if (!end)
		{
			return false;
		}
		return true;
	}

	protected virtual bool AnimationEnd_CB(params object[] param)
	{
		end = true;
		bool result = SetCurActionState(enStat.STAT_ACTION_IDLE);
		return result;
	}
}
