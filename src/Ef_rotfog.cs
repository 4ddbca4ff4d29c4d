using UnityEngine;

//旋风烟雾: 持续时间内旋转放大
public class Ef_rotfog : MonoBehaviour
{
	private float m_life = -1f;
	private float m_rotSpeed;
	private float m_scaleSpeed;

	public void RotfogOn(float life, float scale, int rotSpeed, int count, float scaleSpeed)
	{
		m_life = life;
		// The rotation speed in degrees per second is rotSpeed times count. 90 and 2 give 180.
		m_rotSpeed = rotSpeed * count;
		m_scaleSpeed = scaleSpeed;
		// The start scale is a tenth of scale, so 10 gives 1.
		transform.localScale = Vector3.one * scale * 0.1f;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (m_life < 0)
		{
			return;
		}
		m_life -= Time.deltaTime;
		transform.Rotate(Vector3.up * m_rotSpeed * Time.deltaTime);
		transform.localScale += Vector3.one * m_scaleSpeed * Time.deltaTime;
		// When life runs out, the object is only deactivated, not despawned.
		if (m_life < 0)
		{
			gameObject.SetActive(false);
		}
	}
}
