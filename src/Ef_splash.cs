using UnityEngine;

/// <summary>
/// Ground splash of a heavy blow around cha1: on for a time after a delay, its collider hits.
/// </summary>
public class Ef_splash : Ef_atkBase
{
	public Transform cha1;
	private Collider m_collider;
	private float m_time;
	private float m_delay = -1f;
	private float m_last;

	void Awake()
	{
		gameObject.layer = (int)GlobalDef.GAME_LAYER.GAME_LAYER_POWERATK;
		m_collider = collider;
		if (m_collider != null)
		{
			m_collider.enabled = false;
		}
	}

	public void SplashOn(bool rising, float delay, float last)
	{
		m_attackRising = rising;
		m_time = 0;
		m_delay = Mathf.Max(0, delay);
		m_last = last;
	}

	public void SplashOff()
	{
		m_delay = -1f;
		if (m_collider != null)
		{
			m_collider.enabled = false;
		}
	}

	void Update()
	{
		if (m_delay < 0)
		{
			return;
		}
		m_time += Time.deltaTime;
		if (m_time >= m_delay + m_last)
		{
			SplashOff();
		}
		else if (m_time >= m_delay)
		{
			if (cha1 != null)
			{
				transform.position = cha1.position;
			}
			if (m_collider != null)
			{
				m_collider.enabled = true;
			}
		}
	}
}
