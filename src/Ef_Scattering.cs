using UnityEngine;

//弓箭散射: num 支箭向前飞行
public class Ef_Scattering : Ef_base
{
	public int num = 1;
	public float m_speed = 6f;
	public float m_life = 0.6f;

	void OnEnable()
	{
		// Reset on every enable, so a reused pooled effect gets its full life again.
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
