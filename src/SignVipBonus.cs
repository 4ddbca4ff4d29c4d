/*
 * Shows VIP sign-in bonus tiers on enable: VipAreas[i] gets its active look when the player's VIP
 * level is at least i+1, so level 2 activates areas 0 and 1.
 */
using UnityEngine;

public class SignVipBonus : MonoBehaviour {
	
	public SignVipLevel[] VipAreas;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnEnable()
	{
		UpdateUI();
	}
	
	public void UpdateUI()
	{
		int myVipLevel = (int)MonoInstancePool.getInstance<UserData>().vipLevel;
		
		int arraySize = VipAreas.Length;
		for(int i =0;i<arraySize;i++)
		{
			bool active = false;
			if(myVipLevel>=i+1)
			{
				active = true;
			}
			
			VipAreas[i].UpdateUI(active);
		}
	}
}
