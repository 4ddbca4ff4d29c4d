using UnityEngine;

//极限剑气: 从起点向前飞行
public class Sword_Extreme : MonoBehaviour
{
	public float m_speed = 5f;

	public void SetStartPos(Vector3 pos)
	{
		transform.position = pos;
	}

	void Update()
	{
		// Scaled by deltaTime, so m_speed is in units per second regardless of frame rate.
		transform.position += transform.forward * m_speed * Time.deltaTime;
	}
}
