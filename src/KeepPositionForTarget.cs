using UnityEngine;

/// <summary>
/// Keeps this object on its target's position.
/// </summary>
public class KeepPositionForTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target)
			transform.position = target.position;
	}
}
