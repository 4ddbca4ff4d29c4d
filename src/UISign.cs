using UnityEngine;

/// <summary>
/// An arrow at the screen edge pointing at a target (exit, barrack or enemy).
/// </summary>
public class UISign : MonoBehaviour
{
	private Transform target;

	public void Show(Transform t)
	{
		target = t;
		SafeGameObject.SetActiveSafe(gameObject, true);
	}

	public void Hide()
	{
		target = null;
		SafeGameObject.SetActiveSafe(gameObject, false);
	}

	public bool ShowByEnemy(Transform t)
	{
		if (target != null)
			return false;
		Show(t);
		return true;
	}

	public bool HideByEnemy(Transform t)
	{
		if (target != t)
			return false;
		Hide();
		return true;
	}

	void LateUpdate()
	{
		MyPlayer player = ObjectManager.myPlayer;
		if (target == null || player == null)
			return;
		Vector3 dir = target.position - player.transform.position;
		transform.rotation = Quaternion.LookRotation(dir);
	}
}
