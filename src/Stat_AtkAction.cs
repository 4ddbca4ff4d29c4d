using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Normal attack: a fighter with a combo plays its next step ("normal_atk_idx" picks the step),
/// others play their attack clip; at the end the fighter moves on or idles.
/// </summary>
public class Stat_AtkAction : Stat_BaseAction
{
	private NormalAtkBase m_normalAtk;
	private bool m_bAtkEnd;

	public Stat_AtkAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		m_bAtkEnd = false;
		m_normalAtk = m_char.GetComponent<NormalAtkBase>();
		if (m_normalAtk != null)
		{
			if (param != null && param.ContainsKey("normal_atk_idx"))
			{
				m_normalAtk.myStep = (int)param["normal_atk_idx"] - 1;
			}
			// DoAtk refuses a target out of the facing cone and has already switched to move.
			m_curAniLength = m_normalAtk.DoAtk(m_char.target);
			if (m_curAniLength <= 0f)
			{
				// no target: the state manager keeps this state, so the next attack may enter again
				m_bAtkEnd = true;
				m_char.SetAtkCollision(true);
				return false;
			}
		}
		else
		{
			if (m_char.target != null)
			{
				m_char.LookToTarget(m_char.targetTransform);
			}
			m_curAniLength = m_char.PlayAnimationByName(m_char.GetAnimName("attack1"));
			if (m_curAniLength == -1f)
			{
				return false;
			}
		}
		m_char.OnAttack();
		m_statMgr.AddTimer(m_curAniLength, AnimationEnd_CB);
		return true;
	}

	public override bool Exit()
	{
		if (!m_bAtkEnd && m_normalAtk != null)
		{
			m_normalAtk.CancelAtk();
		}
		m_char.SetAtkCollision(true);
		return base.Exit();
	}

	public override bool CanTransition(enStat stat)
	{
		// Hits, death, dodge and skills break the attack; the next combo step waits for the clip.
		if (stat == enStat.STAT_ACTION_ATK)
		{
			return m_bAtkEnd;
		}
		return true;
	}

	protected virtual bool AnimationEnd_CB(params object[] param)
	{
		m_bAtkEnd = true;
		if (m_normalAtk != null && m_normalAtk.IsStepEnd())
		{
			m_normalAtk.Reset();
		}
		if (m_char.normalAtkEnableMove)
		{
			return SetCurActionState(enStat.STAT_ACTION_MOVE, null, false);
		}
		return SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
	}
}
