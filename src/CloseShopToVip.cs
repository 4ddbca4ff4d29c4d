using UnityEngine;

public class CloseShopToVip : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns to the VIP panel only when VIPChargeClick set the flag, then clears it so later shop
	/// closes stay put.
	/// </summary>
	public void closeShopToVip()
	{
		if(VipDataManager.instance.isVip == true)
		{
			UIManager.instance.hideAll();
			UIManager.instance.show("VIP",true);
			VipDataManager.instance.setIsVip(false);
		}
	}
}
