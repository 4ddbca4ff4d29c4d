using UnityEngine;

public class PopupBoughtGold : MonoBehaviour {
    public UILabel labDiamond; // 花掉的钻石
    public UILabel labGold; // 得到的金币
    public UILabel labHit; // 暴击
    public UITable tblContent;
    public TweenAlpha twnAlpha;
    public TweenPosition twnPos;

    /// <summary>
    /// Refresh the PopupBoughtGold
    /// </summary>
    /// <param name="cost">花掉的钻石</param>
    /// <param name="gold">得到的金币</param>
    /// <param name="hit">暴击系数，1为不暴击</param>
    public void Refresh(int cost, int gold, int hit) {
        labDiamond.text = cost.ToString();
        labGold.text = gold.ToString();
        // A hit of 1 means no critical, so the critical label is cleared instead of showing a x1
        // multiplier.
        if (hit == 1)
        {
            labHit.text = string.Empty;
        }
        else
        {
            labHit.text = string.Format(TextDataManager.GetText("BATTLE_UI_CRITICAL", null, TextDataManager.LANGUAGE.DEFAULT), hit);
        }
        
        // The table is repositioned because emptying the critical label changes the layout.
        tblContent.repositionNow = true;
        // The object is activated before the tweens start so that they play from the first frame.
        SafeGameObject.SetActiveSafe(gameObject, true);
        twnAlpha.PlayForward();
        twnPos.PlayForward();
    }

    public void DestoryGameobj() {
        GameObject.Destroy(gameObject);
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
