using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of a skill effect that hits: who cast it (m_user), which skill, and m_param: [0],[1] the
/// effect index range it applies (-1 = all), or for a normal-attack effect rising (1) and force.
/// </summary>
public class Ef_base : MonoBehaviour
{
	public Transform m_user;
	public int m_skillId;
	public List<float> m_param = new List<float> { -1, -1 };
	public int m_posType;              //0 施法者位置 1 施法者前方 2 施法者头顶
	public bool m_rotationWithTarget = true;
	public float m_delay;
	public float m_endDelay;
	protected Transform m_transform;
	protected Collider m_collider;

	public virtual void Awake()
	{
		m_transform = transform;
		m_collider = collider;
	}

	public static void GetPosByType(Transform fx, Transform user, int posType, bool rotationWithTarget)
	{
		switch (posType)
		{
			case 1:
				fx.position = user.position + user.forward * 0.3f;
				break;
			case 2:
				fx.position = user.position + Vector3.up * 0.3f;
				break;
			default:
				fx.position = user.position;
				break;
		}
		if (rotationWithTarget)
		{
			fx.rotation = user.rotation;
		}
	}
}
