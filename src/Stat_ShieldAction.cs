/*
 * Plays the walk loop while a shield buff is held. With parameters, Enter fires the skill and adds
 * the buff; Exit removes the buff, ends the shield effect and calls AddPriority on the skill.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stat_ShieldAction : Stat_BaseAction
{
	private int m_shieldBuffID;

	private SkillItem m_curSkillItem;

	public Stat_ShieldAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		base.Enter(param, clearDelegates);
		string animName = m_char.GetAnimName("walk");
		if (m_char.PlayAnimationByName(animName, true) == -1f)
		{
			return false;
		}
		if (param != null)
		{
			// All three keys are unboxed as int without checks. With a null param no buff is
			// added, yet Exit still removes whatever ID the field holds.
			int skillID = (int)param["skill_id"];
			m_curSkillItem = m_char.GetSkillBySkillId(skillID);
			m_curSkillItem.OnSkill();
			m_shieldBuffID = (int)param["buff_id"];
			int skillLvl = (int)param["skill_lvl"];
			m_char.AddBuffByID(m_shieldBuffID, null, null, skillLvl, m_char);
		}
		return true;
	}

	public override bool UpdateDelegate()
	{
		return true;
	}

	public override bool Exit()
	{
		if (m_curSkillItem != null)
		{
			m_curSkillItem.AddPriority();
		}
		m_char.RemoveBuffByID(m_shieldBuffID);
		m_char.PlayShieldEffectEnd();
		return base.Exit();
	}

	public override bool CanTransition(enStat stat)
	{
		// Every state except a hit may replace this one.
		if (stat == enStat.STAT_ACTION_DEAD)
		{
			return true;
		}
		bool result = true;
		if (stat == enStat.STAT_ACTION_HIT)
		{
			result = false;
		}
		return result;
	}
}
