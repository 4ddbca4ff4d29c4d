using UnityEngine;

//蓄力圈: 在 time 秒内从 startScale 缩到 endScale 后回收
public class Ef_swtrail : MonoBehaviour
{
	private float m_start;
	private float m_end;
	private float m_duration;
	private float m_time = -1f;

	public void Init(float startScale, float endScale, float time)
	{
		m_start = startScale;
		m_end = endScale;
		// At least 0.01 s, which keeps the division below from dividing by zero.
		m_duration = Mathf.Max(time, 0.01f);
		m_time = 0;
		transform.localScale = Vector3.one * startScale;
	}

	void Update()
	{
		if (m_time < 0)
		{
			return;
		}
		m_time += Time.deltaTime;
		// Lerp clamps its t, so scale holds at endScale past the duration. From 2 to 0.5 over 1 s,
		// the scale at 0.5 s is 1.25.
		transform.localScale = Vector3.one * Mathf.Lerp(m_start, m_end, m_time / m_duration);
		if (m_time > m_duration)
		{
			m_time = -1f;
			PrefabManager.Instance().Despawn(transform);
		}
	}
}
