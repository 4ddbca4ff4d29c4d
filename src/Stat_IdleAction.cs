/*
 * Loops the idle clip and, on entry, resets the rigid body and re-enables attack collision. For a
 * player, the search-near collider is on only while this state is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stat_IdleAction : Stat_BaseAction
{
	public Stat_IdleAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		string animName = m_char.GetAnimName("idle");
		if (m_char.PlayAnimationByName(animName, true) == -1f)
		{
			return false;
		}
		m_char.ResetRigidBody();
		m_char.SetAtkCollision(false);
		m_char.SetAtkCollision(true);
		if (m_char.IsPlayer())
		{
			((MyPlayer)m_char).SetSearchNearCollider(true);
		}
		return true;
	}

	public override bool Exit()
	{
		if (m_char.IsPlayer())
		{
			((MyPlayer)m_char).SetSearchNearCollider(false);
		}
		return base.Exit();
	}
}
