using UnityEngine;

public class DrawVipReward : MonoBehaviour {
	public int vipLevel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// A stored 2 marks this level's reward as already claimed. Any other value goes on to
		// addReward.
		int flag = PlayerPrefsX.GetInt("draw_vip_" + vipLevel);
		if(flag == 2)//已经领取
			return;
		VipDataManager.instance.addReward(vipLevel);
	}
}
