/*
 * Once the skill's warning ends, pushes the character with a fixed force of 200 along its
 * horizontal facing, on a body set to mass 2 and drag 5.
 */
using UnityEngine;

public class Stat_RollSkillAction : Stat_SkillAction
{
	private Vector3 m_jumpDir;

	public Stat_RollSkillAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	protected override bool WarningEnd_CB(params object[] param)
	{
		base.WarningEnd_CB(param);
		m_jumpDir = m_char.transform.forward;
		m_jumpDir.y = 0f;
		float d = 200f;
		m_char.rigidbody.mass = 2f;
		m_char.rigidbody.drag = 5f;
		m_char.rigidbody.AddForce(m_jumpDir * d);
		return false;
	}
}
