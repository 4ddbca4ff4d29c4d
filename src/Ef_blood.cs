using UnityEngine;

//溅血: 显示后一段时间回收
public class Ef_blood : MonoBehaviour
{
	public float m_life = 1f;
	/// <summary>
	/// -1 means idle. Update does nothing until Show sets the timer to 0.
	/// </summary>
	private float m_time = -1f;

	public void Show()
	{
		m_time = 0;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (m_time < 0)
		{
			return;
		}
		m_time += Time.deltaTime;
		if (m_time > m_life)
		{
			// The timer is set idle before despawning, so a reused object waits for Show.
			m_time = -1f;
			PrefabManager.Instance().Despawn(transform);
		}
	}
}
