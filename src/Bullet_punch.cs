using UnityEngine;

/// <summary>
/// Shock wave of a long weapon: after a delay it flies at the target and hits with its collider.
/// </summary>
public class Bullet_punch : Ef_atkBase
{
	private Collider m_collider;
	private Transform m_target;
	private float m_time;
	/// <summary>
	/// A negative delay means inactive, and Update does nothing.
	/// </summary>
	private float m_delay = -1f;
	private float m_step;

	void Awake()
	{
		gameObject.layer = (int)GlobalDef.GAME_LAYER.GAME_LAYER_PUSHATK;
		m_collider = collider;
		if (m_collider != null)
		{
			m_collider.enabled = false;
		}
	}

	public void PunchShoot(float delay, float force, Transform target, float step, float upAngle, float colliderSize, bool boom)
	{
		m_time = 0;
		m_delay = Mathf.Max(0, delay);
		m_target = target;
		// At least 0.05 s, which keeps the division in Update away from zero.
		m_step = Mathf.Max(step, 0.05f);
		// Starts at the attacker's position.
		transform.position = m_attker.position;
	}

	public void PunchOff()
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
		if (m_time < m_delay)
		{
			return;
		}
		if (m_collider != null)
		{
			m_collider.enabled = true;
		}
		if (m_target != null)
		{
			// Covers the fraction deltaTime/step of the remaining distance each frame, easing
			// toward the target.
			transform.position = Vector3.Lerp(transform.position, m_target.position, Time.deltaTime / m_step);
		}
		// The collider is active for step + 0.1 s after the delay.
		if (m_time > m_delay + m_step + 0.1f)
		{
			PunchOff();
		}
	}
}
