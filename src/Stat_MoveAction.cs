/*
 * Moves the character along its current direction while a speed factor decays by 2 per second.
 * Above 4.5 it runs at full move speed, between 0.2 and 4.5 it walks with a slowing animation and
 * speed, and at 0.2 or below it goes idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stat_MoveAction : Stat_BaseAction
{
	private float m_speedFactor;

	private float m_moveSpeed;

	private float m_footStepTime;

	public Stat_MoveAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		if (param != null && param.Count > 0)
		{
			// Any non-empty param dictionary must hold a boxed float under "speed"; otherwise the
			// factor starts at 6.5.
			m_speedFactor = (float)param["speed"];
		}
		else
		{
			m_speedFactor = 6.5f;
		}
		m_moveSpeed = m_char.GetMoveSpeed();
		m_char.ResetRigidBody();
		m_char.SetAtkCollision(false);
		m_char.SetAtkCollision(true);
		return true;
	}

	public override bool UpdateDelegate()
	{
		m_moveSpeed = m_char.GetMoveSpeed();
		if (m_speedFactor > 4.5f)
		{
			m_speedFactor -= 2f * Time.deltaTime;
			string animName = m_char.GetAnimName("run");
			m_char.PlayAnimationByName(animName, true);
			m_footStepTime += Time.deltaTime;
			if (m_footStepTime > 0.3f)
			{
				if (m_char is Player)
				{
					HeroSounds.Instance.PlayStepSound(m_char as Player);
				}
				m_footStepTime = 0f;
			}
		}
		else if (m_speedFactor > 0.2f)
		{
			// A pending hand movement ends the walk at once, restarting AI and going idle.
			if (m_char.m_handMovement)
			{
				m_char.StartAI();
				m_char.m_handMovement = false;
				SetCurActionState(enStat.STAT_ACTION_IDLE);
				return true;
			}
			m_speedFactor -= 2f * Time.deltaTime;
			string animName2 = m_char.GetAnimName("walk");
			m_char.PlayAnimationByName(animName2, true);
			// At factor 4.5 the walk clip runs at 0.8 and speed drops by about 0.14. At 0.2 these
			// reach about 0.23 and 0.45, and speed is clamped at zero.
			m_char.SetAnimationSpeed(animName2, m_speedFactor / 7.5f + 0.2f);
			m_moveSpeed -= (6.5f - m_speedFactor) / 14f;
			m_footStepTime += Time.deltaTime;
			if (m_footStepTime > 0.4f)
			{
				if (m_char is Player)
				{
					HeroSounds.Instance.PlayStepSound(m_char as Player);
				}
				m_footStepTime = 0f;
			}
		}
		else
		{
			SetCurActionState(enStat.STAT_ACTION_IDLE);
			return true;
		}
		if (m_moveSpeed <= 0f)
		{
			m_moveSpeed = 0f;
		}
		m_char.Move(m_char.GetCurDir(), m_moveSpeed);
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		bool result = true;
		return result;
	}
}
