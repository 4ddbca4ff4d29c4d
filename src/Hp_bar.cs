using UnityEngine;

/// <summary>
/// A monster's hp bar, kept over its owner's head.
/// </summary>
public class Hp_bar : MonoBehaviour
{
	public string owner;
	public UISlider slider;
	public GameObject bossIcon;
	private Transform target;
	private float height;
	private float offZ;

	/// <summary>
	/// Only visibility is applied here.
	/// </summary>
	public void Init(Vector2 size, bool isShow)
	{
		SafeGameObject.SetActiveSafe(gameObject, isShow);
	}

	public void Damaged(int max, int cur, Transform t, float h, int type, float z)
	{
		target = t;
		height = h;
		offZ = z;
		if (slider)
			slider.value = max > 0 ? (float)cur / max : 0;
	}

	public void AddBossIcon()
	{
		if (bossIcon)
			SafeGameObject.SetActiveSafe(bossIcon, true);
	}

	public void Show()
	{
		SafeGameObject.SetActiveSafe(gameObject, true);
	}

	public void Hide()
	{
		SafeGameObject.SetActiveSafe(gameObject, false);
	}

	/// <summary>
	/// Runs after movement each frame, so the bar sits height above the target and offZ along z, in
	/// step with the target's final position.
	/// </summary>
	void LateUpdate()
	{
		if (target)
			transform.position = target.position + new Vector3(0, height, offZ);
	}
}
