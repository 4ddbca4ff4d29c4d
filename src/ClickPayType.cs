using UnityEngine;

/// <summary>
/// Placeholder: no initialisation or click handling.
/// </summary>
public class ClickPayType : MonoBehaviour {

    //缓存内置商店的窗口
    private UIChoosePayType ChooseWindow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    
    public void InitData()
    {
    }

    public void OnClick()
    {
    }
}
