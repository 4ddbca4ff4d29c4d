/*
 * Shows a red point for the main hero's equipment list. Start subscribes to its state change, and
 * OnDestroy unsubscribes from the same list kept in the field.
 */
using UnityEngine;

/// <summary>
/// 装备按钮红点
/// </summary>
public class UIEqptButtonState : MonoBehaviour
{
	[SerializeField]
	private UISprite sprRedPoint;
	private EquipmentList equipmentList;

	HeroData data
	{
		get
		{
			return HeroManager.instance.getMainHero();
		}
	}

	void Start()
	{
		equipmentList = data.equipmentList;
		if (equipmentList != null)
		{
			equipmentList.LoginStateChange(EventButtonState);
		}
		else
		{
			Debug.Log("equipment is null");
		}
	}

	void OnDestroy()
	{
		if (equipmentList != null)
		{
			equipmentList.LogoutStateChange(EventButtonState);
		}
	}
	void EventButtonState(bool state)
	{
		if (sprRedPoint)
		{
			sprRedPoint.enabled = state;
		}
	}
}
