/*
 * Shows the shock texture and restarts the hit-down clip every 0.05 s until the shock time ends,
 * then goes idle. The shock time is 1.2 s unless "shock_time" supplies a float. Exit restores the
 * normal texture.
 */
using System.Collections.Generic;

public class Stat_ShockAction : Stat_BaseAction
{
	private bool m_bAnimEnd = true;

	private string animNam = string.Empty;

	public Stat_ShockAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		m_char.SetAttributeTexture(GlobalDef.AtkDamageAttribute.SHOCK);
		m_curAniLength = 1.2f;
		if (param.ContainsKey("shock_time"))
		{
			m_curAniLength = (float)param["shock_time"];
		}
		animNam = "behitdown";
		m_bAnimEnd = false;
		// The loop timer is added with an extra true flag and its callback returns true, unlike
		// the one-shot end timer.
		m_statMgr.AddTimer(0.05f, AnimationLoop_CB, null, true);
		m_statMgr.AddTimer(m_curAniLength, AnimationEnd_CB);
		return true;
	}

	private bool AnimationLoop_CB(params object[] param)
	{
		m_char.StopAnimation();
		m_char.PlayAnimationByName(animNam);
		return true;
	}

	private bool AnimationEnd_CB(params object[] param)
	{
		m_bAnimEnd = true;
		bool result = SetCurActionState(enStat.STAT_ACTION_IDLE);
		return result;
	}

	public override bool Exit()
	{
		m_char.ResetMainTexture();
		return base.Exit();
	}

	public override bool CanTransition(enStat stat)
	{
		// Only death can interrupt before the end timer fires.
		bool result = false;
		if (m_bAnimEnd || stat == enStat.STAT_ACTION_DEAD)
		{
			result = true;
		}
		return result;
	}
}
