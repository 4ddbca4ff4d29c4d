using UnityEngine;

/// <summary>
/// Weapon swing: after a delay its hit collider is on for a short time, then off again.
/// </summary>
public class Ef_swing1 : Ef_atkBase
{
	private Collider m_collider;
	private Renderer m_render;
	private float m_onTime = -1f;
	private float m_offTime = -1f;
	private float m_time;

	void Awake()
	{
		gameObject.layer = (int)GlobalDef.GAME_LAYER.GAME_LAYER_NORMALATK;
		m_collider = collider;
		m_render = renderer;
		SetColliderOn(false);
	}

	public void SetTexture(Texture tex)
	{
		if (m_render != null && tex != null)
		{
			m_render.material.mainTexture = tex;
		}
	}

	// delay: 出招到判定的时间; speed/frames/alpha/scale 只影响画面; force: 附加推力
	public void SwingOn(float delay, int speed, int frames, int alpha, int scale, int force)
	{
		m_time = 0;
		m_onTime = Mathf.Max(0, delay);
		m_offTime = m_onTime + 0.1f;
	}

	public void SwingOff()
	{
		m_onTime = m_offTime = -1f;
		SetColliderOn(false);
	}

	void Update()
	{
		if (m_onTime < 0)
		{
			return;
		}
		m_time += Time.deltaTime;
		if (m_time >= m_offTime)
		{
			SwingOff();
		}
		else if (m_time >= m_onTime)
		{
			SetColliderOn(true);
		}
	}

	private void SetColliderOn(bool on)
	{
		if (m_collider != null)
		{
			m_collider.enabled = on;
		}
	}
}
