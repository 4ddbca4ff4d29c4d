/*
 * Click handler that hides the assigned description panel's skill info.
 */
using UnityEngine;

public class UIShopSkillInfoOnClick : MonoBehaviour
{
	[SerializeField]
	UIGeneralDesc uiGeneralDesc;

	void OnClick()
	{
		if ( uiGeneralDesc )
		{
			uiGeneralDesc.HideSkillInfo();
		}
	}
}
