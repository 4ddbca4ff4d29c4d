/*
 * Shop tab button with separate active and inactive visuals. Clicking an inactive tab activates it
 * and asks UIShopManager to switch to its tabIndex. Clicks are ignored while ShopManager reports a
 * payment in progress.
 */
using UnityEngine;

public class UIShopTab : MonoBehaviour
{
	public GameObject TabActive;
	public GameObject TabInActive;
	public UIShopManager Mng;
	public int tabIndex;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void OnClick()
	{
		if ( ShopManager.instance.isPaying == true )
		{
			return;
		}

		// Only a tab that is not yet active notifies the manager.
		if ( TabActive.activeSelf == false )
		{
			SafeGameObject.SetActiveSafe( TabActive, true );
			Mng.ActiveTab( tabIndex );
			SafeGameObject.SetActiveSafe( TabInActive, false );
		}
		else
		{
			// Clicking an already active tab leaves TabActive on and also shows TabInActive.
			SafeGameObject.SetActiveSafe( TabInActive, true );
		}
	}

	public void InActivate()
	{
		SafeGameObject.SetActiveSafe( TabActive, false );
		SafeGameObject.SetActiveSafe( TabInActive, true );
	}

	public void ActiveTab()
	{
		SafeGameObject.SetActiveSafe( TabActive, true );
		SafeGameObject.SetActiveSafe( TabInActive, false );

		// ActiveTab also scrolls the tab into view when a UIMakeSureItemInView component sits on
		// the same object.
		UIMakeSureItemInView itemInView = gameObject.GetComponent<UIMakeSureItemInView>() as UIMakeSureItemInView;
		if ( itemInView )
		{
			itemInView.OnClick();
		}
	}
}
