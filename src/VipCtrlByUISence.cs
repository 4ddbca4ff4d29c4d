/*
 * Shows the VIP purchase success once when the scene starts if isShow was set, then clears the
 * flag.
 */
using UnityEngine;
using ProtoBuf;

public class VipCtrlByUISence : MonoBehaviour {
	public static bool isShow = false;
	void Start () {
		if (isShow) {
			isShow = false;
			VipDataManager.instance.showBuyVipSuccess();
		}
	}
	
	void Update () {
	}
}
