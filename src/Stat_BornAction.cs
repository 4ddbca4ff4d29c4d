using System.Collections.Generic;

/// <summary>
/// Birth: the fighter plays its born show and turns to idle when it ends; only death may cut it.
/// </summary>
public class Stat_BornAction : Stat_BaseAction
{
	private bool m_bEnd;

	public Stat_BornAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		m_bEnd = false;
		m_char.invincible = true;
		m_char.PlayAnimationByName(m_char.GetAnimName("idle"), true);
		m_char.ShowBornAnim(BornEnd_CB);
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		return m_bEnd || stat == enStat.STAT_ACTION_DEAD;
	}

	private void BornEnd_CB()
	{
		if (m_bEnd)
		{
			return;
		}
		m_bEnd = true;
		m_char.SetHasBorn(true);
		if (m_statMgr.GetCurActionState() == enStat.STAT_ACTION_BORN)
		{
			SetCurActionState(enStat.STAT_ACTION_IDLE);
		}
	}
}
