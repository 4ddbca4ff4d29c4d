/*
 * Reads a pending main-scene UI state on start, hands it to NavigationTo, then resets it to
 * UI_NORMAL so the request is used once.
 */
using UnityEngine;

public class NavigationManager : MonoBehaviour {
	void Start () {

		if (GlobalData.mainSceneState != 0) {
			NavigationTo(GlobalData.mainSceneState);
			GlobalData.mainSceneState = GlobalDef.UIState.UI_NORMAL;
		}
	}
	
	public void NavigationTo(GlobalDef.UIState uiState)
	{
		NavigationTo((int)uiState);
	}


	public void NavigationTo(int uiState)
	{

		UIManager uiManager = (UIManager)FindObjectOfType(typeof(UIManager));
	}

	private void AfterPlayEndDialog()
	{
	}

}
