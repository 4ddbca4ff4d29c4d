/*
 * After the skill's warning ends, pushes the character along its horizontal facing with a force
 * scaled by the distance to the "skill_touch_pos" point.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stat_JumpSkillAction : Stat_SkillAction
{
	private Vector3 m_jumpDir;

	public bool m_onlyOne;

	private float m_jumpMoveFactor = 0.7f;

	public Stat_JumpSkillAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		bool result = false;
		m_jumpMoveFactor = 0.7f;
		result = base.Enter(param, clearDelegates);
		m_jumpDir = m_char.transform.forward;
		m_onlyOne = false;
		if (param.ContainsKey("skill_touch_pos"))
		{
			m_touchPos = (Vector3)param["skill_touch_pos"];
		}
		return result;
	}

	protected override bool WarningEnd_CB(params object[] param)
	{
		base.WarningEnd_CB(param);
		float num = Vector3.Distance(m_char.transform.position, m_touchPos);
		m_jumpDir = m_char.transform.forward;
		m_jumpDir.y = 0f;
		// The force is 500 per unit of distance, so 4 units away gives 2000, acting on a body set
		// to mass 2 and drag 5.
		float num2 = 500f * num;
		m_char.rigidbody.mass = 2f;
		m_char.rigidbody.drag = 5f;
		m_char.rigidbody.AddForce(m_jumpDir * num2);
		m_onlyOne = true;
		return false;
	}
}
