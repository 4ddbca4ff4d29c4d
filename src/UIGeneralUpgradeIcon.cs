/*
 * Clicking this icon clears slot index on uiUpgrade, if one is assigned.
 */
using UnityEngine;

public class UIGeneralUpgradeIcon : MonoBehaviour 
{
	public UIGeneralUpgrade uiUpgrade;
	public int index;
	
	void OnClick()
	{
		if(uiUpgrade != null)
		{
			uiUpgrade.CancelHero(index);
		}
	}
}
