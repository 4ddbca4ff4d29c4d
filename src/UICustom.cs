/*
 * Hides the redeem and feedback buttons in overseas builds, opens the feedback panel with its
 * input cleared, or starts the redeem service through AndroidScript.
 */
using UnityEngine;

public class UICustom : MonoBehaviour 
{
	[SerializeField] GameObject FeedbackPanel;
	[SerializeField] GameObject btnRedeem;
	[SerializeField] GameObject btnFeedback;
	// Use this for initialization
	void Start () 
	{
		// Either button may be unassigned, so each is checked first.
		if(btnRedeem)
		{
			SafeGameObject.SetActiveSafe(btnRedeem, !GlobalData.bOverseas);
		}
		if(btnFeedback)
		{
			SafeGameObject.SetActiveSafe(btnFeedback, !GlobalData.bOverseas);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void ShowFeedback()
	{
		SafeGameObject.SetActiveSafe(FeedbackPanel, true);
		FeedbackPanel.GetComponent<UIFeedback>().UpdateUI();
	}

	public void ShowRedeem()
	{
		MonoInstancePool.getInstance<AndroidScript>(true, null).StartRedeemService();
	}
}
