using UnityEngine;

/// <summary>
/// Screen flash shown when my player is hit; the guide hides it.
/// </summary>
public class UIHitEffectPanel : MonoBehaviour
{
	public static UIHitEffectPanel self;

	void Awake()
	{
		self = this;
	}

	public void ShowPanel()
	{
		SafeGameObject.SetActiveSafe(gameObject, true);
	}

	public void HidePanel()
	{
		SafeGameObject.SetActiveSafe(gameObject, false);
	}
}
