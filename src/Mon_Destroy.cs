using UnityEngine;

//尸体碎块: 换上死者贴图, destroyTime 秒后回收
public class Mon_Destroy : MonoBehaviour
{
	/// <summary>
	/// Negative means idle. Only TextureChange sets the timer, and after despawning it stays
	/// negative, so Despawn runs once.
	/// </summary>
	private float m_time = -1f;

	public void TextureChange(Texture tex, Vector3 scale, int destroyTime)
	{
		transform.localScale = scale;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.material.mainTexture = tex;
		}
		m_time = destroyTime;
	}

	void Update()
	{
		if (m_time < 0)
		{
			return;
		}
		m_time -= Time.deltaTime;
		if (m_time < 0)
		{
			PrefabManager.Instance().Despawn(transform);
		}
	}
}
