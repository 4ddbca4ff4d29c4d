using UnityEngine;

//固定在施法者身上的技能特效, m_endDelay 秒后回收
public class Ef_fixed : Ef_base
{
	public bool m_followMe = true;

	void OnEnable()
	{
		m_delay = 0;
		// The effect is placed on enable, so its first frame does not show at the old position.
		if (m_user != null)
		{
			GetPosByType(m_transform, m_user, m_posType, m_rotationWithTarget);
		}
	}

	void Update()
	{
		if (m_user == null)
		{
			return;
		}
		if (m_followMe)
		{
			GetPosByType(m_transform, m_user, m_posType, m_rotationWithTarget);
		}
		m_delay += Time.deltaTime;
		// An m_endDelay of 0 or less never despawns here.
		if (m_endDelay > 0 && m_delay > m_endDelay)
		{
			PrefabManager.Instance().Despawn(m_transform);
		}
	}
}
