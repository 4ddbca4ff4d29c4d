using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boss afterimage: the boss stands invincible for a moment, then a copy of it with the
/// template "avatar_id" appears beside it as an avatar.
/// </summary>
public class Stat_AvatarAction : Stat_BaseAction
{
	private int m_avatarId;
	private bool m_bEnd;

	public Stat_AvatarAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		// avatar_id is required, and it must hold a boxed int or the cast throws.
		if (param == null || !param.ContainsKey("avatar_id"))
		{
			return false;
		}
		m_avatarId = (int)param["avatar_id"];
		m_bEnd = false;
		m_curAniLength = m_char.PlayAnimationByName(m_char.GetAnimName("idle"));
		if (m_curAniLength == -1f)
		{
			return false;
		}
		m_char.invincible = true;
		// The boss waits at least 0.7 s even when the idle clip is shorter.
		m_statMgr.AddTimer(Mathf.Max(m_curAniLength, 0.7f), AnimationEnd_CB);
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		return m_bEnd || stat == enStat.STAT_ACTION_DEAD;
	}

	protected virtual bool AnimationEnd_CB(params object[] param)
	{
		m_bEnd = true;
		// Invincibility is lifted at timer end, before the copy is made.
		m_char.invincible = false;
		// The whole boss object is cloned, 0.5 units to its right with the same rotation.
		GameObject copy = (GameObject)Object.Instantiate(m_char.gameObject, m_char.GetCurPos() + m_char.transform.right * 0.5f, m_char.GetCurRotation());
		Boss avatar = copy.GetComponent<Boss>();
		if (avatar != null)
		{
			// The avatar flag and template are set before Init runs.
			avatar.isAvatar = true;
			avatar.setTemplateID(m_avatarId);
			avatar.Init();
		}
		return SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
	}
}
