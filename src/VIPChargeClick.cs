using UnityEngine;

public class VIPChargeClick : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		UIManager.instance.hideAll();
		UIManager.instance.show("ShopPanel2",true);
		// Tells CloseShopToVip to bring the VIP panel back when the shop is closed.
		VipDataManager.instance.setIsVip(true);
	}
}
