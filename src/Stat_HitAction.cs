/*
 * Plays a hit reaction chosen by which key the param dictionary holds. It returns to idle either
 * on a timer for the clip length or, for the rising variants, when a per-frame arc brings the
 * character back below ground height. A player outside PVP stays invincible from Enter until Exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stat_HitAction : Stat_BaseAction
{
	private bool m_bAnimEnd = true;

	private bool m_isDownHigher;

	private float f_risefactor;

	public Stat_HitAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		m_char.m_animation.Stop();
		// The first key found wins, and with none Enter fails after the base entry has already
		// run.
		if (param.ContainsKey("down"))
		{
			m_curAniLength = m_char.PlayAnimationByName("behitdown");
			m_isDownHigher = false;
		}
		else if (param.ContainsKey("down_hight"))
		{
			m_curAniLength = m_char.PlayAnimationByName("behitfly");
			// Integer Random.Range excludes 360, so the yaw is 0 to 359 degrees.
			m_char.transform.Rotate(0f, Random.Range(0, 360), 0f);
			m_isDownHigher = false;
		}
		else if (param.ContainsKey("down_higher"))
		{
			m_curAniLength = m_char.PlayAnimationByName("behitdown");
			m_char.transform.Rotate(0f, Random.Range(0, 360), 0f);
			m_isDownHigher = true;
			f_risefactor = 3f;
		}
		else if (param.ContainsKey("higher_hit"))
		{
			m_curAniLength = m_char.PlayAnimationByName("behitdown");
			m_isDownHigher = true;
			f_risefactor = 0.6f;
		}
		else
		{
			return false;
		}
		if (!LevelData.IsPVPMode && m_char.IsPlayer())
		{
			m_char.invincible = true;
		}
		m_bAnimEnd = false;
		if (!m_isDownHigher)
		{
			m_statMgr.AddTimer(m_curAniLength, AnimationEnd_CB);
		}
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
		if (!LevelData.IsPVPMode && m_char.IsPlayer())
		{
			m_char.invincible = false;
		}
		return base.Exit();
	}

	public override bool UpdateDelegate()
	{
		if (m_isDownHigher)
		{
			m_char.transform.position += Vector3.up * f_risefactor * Time.deltaTime;
			// Rise speed falls by 5 per second, so from 3 it peaks after 0.6 s about 0.9 units up.
			// Idle follows once y drops below 0.
			f_risefactor -= Time.deltaTime * 5f;
			if (m_char.transform.position.y < 0f)
			{
				m_char.transform.position = new Vector3(m_char.transform.position.x, 0f, m_char.transform.position.z);
				m_isDownHigher = false;
				f_risefactor = 0f;
				m_bAnimEnd = true;
				SetCurActionState(enStat.STAT_ACTION_IDLE);
			}
		}
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		// In guide module 0, any state numbered 51 to 79 can interrupt. A new hit is allowed only
		// while not rising, and it stops the current clip.
		if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 0 && (int)stat > 50 && (int)stat < 80)
		{
			return true;
		}
		bool flag = false;
		if (m_bAnimEnd || stat == enStat.STAT_ACTION_DEAD)
		{
			flag = true;
		}
		if (stat == enStat.STAT_ACTION_CHACKLES)
		{
			flag = true;
		}
		if (stat == enStat.STAT_ACTION_HIT && !m_isDownHigher)
		{
			m_char.m_animation.Stop();
			flag = true;
		}
		if (stat == enStat.STAT_ACTION_XULI_HIT)
		{
			flag = true;
		}
		return flag;
	}
}
