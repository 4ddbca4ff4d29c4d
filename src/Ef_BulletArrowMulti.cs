using UnityEngine;

//连发箭: 向前飞行的箭, 命中由碰撞体处理
public class Ef_BulletArrowMulti : Ef_base
{
	public float m_speed = 8f;
	public float m_life = 0.5f;

	void OnEnable()
	{
		// Pooled arrows are reused. Without this reset, a respawned arrow would despawn at once.
		m_delay = 0;
	}

	void Update()
	{
		m_transform.position += m_transform.forward * m_speed * Time.deltaTime;
		m_delay += Time.deltaTime;
		if (m_delay > m_life)
		{
			PrefabManager.Instance().Despawn(m_transform);
		}
	}
}
