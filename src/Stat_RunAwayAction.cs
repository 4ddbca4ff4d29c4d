/*
 * Runs away from the target for a random 0.5 to 2 s, then asks for idle, passing an extra true
 * argument.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stat_RunAwayAction : Stat_BaseAction
{
	private Vector3 runawayDirector = Vector3.zero;

	public Stat_RunAwayAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		string animName = m_char.GetAnimName("run");
		if (m_char.PlayAnimationByName(animName, true) == -1f)
		{
			return false;
		}
		runawayDirector = m_char.GetCurPos() - m_char.GetTargetPos();
		runawayDirector[1] = 0f;
		// The direction is flattened, normalised and then turned by up to 90 degrees either way,
		// so it never starts back toward the target. Vector3.Normalize gives zero when both
		// positions match horizontally, which leaves the character in place.
		runawayDirector = Vector3.Normalize(runawayDirector);
		float y = Random.Range(-90f, 90f);
		Quaternion quaternion = Quaternion.AngleAxis(y, Vector3.up);
		runawayDirector = quaternion * runawayDirector;
		float deltaTime = Random.Range(0.5f, 2f);
		m_statMgr.AddTimer(deltaTime, TimeIsUp);
		return true;
	}

	public override bool UpdateDelegate()
	{
		float moveSpeed = m_char.GetMoveSpeed();
		m_char.Move(runawayDirector, moveSpeed);
		return true;
	}

	public bool TimeIsUp(params object[] param)
	{
		bool result = SetCurActionState(enStat.STAT_ACTION_IDLE, null, true);
		return result;
	}
}
