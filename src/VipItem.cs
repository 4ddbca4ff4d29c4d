using UnityEngine;

/// <summary>
/// Holds the label and sprite references for one VIP reward slot, filled by VipInfo.refresh.
/// </summary>
public class VipItem : MonoBehaviour {
	public UILabel Name_1;
	public UISprite Icon;
	public UILabel Price;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void refresh(int templateID)
	{
	}
}
