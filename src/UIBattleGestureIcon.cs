using UnityEngine;

public class UIBattleGestureIcon : MonoBehaviour {

    //手势图标显示

    public UISprite Icon;

    int type = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void show(int type)
    {
        string spriteUp;
        Color colUp;
    }

    void runAni()
    {
        // Over 1 second, the icon scales to 4× and fades to transparent.
        TweenScale.Begin(Icon.gameObject, 1, new Vector3(4, 4, 4));
        TweenAlpha.Begin(Icon.gameObject, 1, 0);
    }

}
