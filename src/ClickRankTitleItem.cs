/*
 * One tab of the ranking screen: a click asks RankUIManager for the ranking of this tab's type,
 * and SetSelected switches the label colour and backgrounds between the highlighted and plain
 * looks.
 */
using UnityEngine;

public class ClickRankTitleItem : MonoBehaviour {
	public int type;
    [SerializeField]
    private UILabel text;
    [SerializeField]
    private GameObject selectedBg;
    [SerializeField]
    private GameObject unselectedBg;
    private Color SELECT_FONT_COLOR = new Color(0xbd / 255f, 0xd4 / 255f, 0xff / 255f);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		RankUIManager.Instance.getRankList(type);
	}

    /// <summary>
    /// Selected shows white text and selectedBg; otherwise SELECT_FONT_COLOR and unselectedBg are
    /// used. Any unassigned part is skipped.
    /// </summary>
    public void SetSelected(bool bSel)
    {
        if (text)
        {
            text.color = bSel ? Color.white : SELECT_FONT_COLOR;
        }
        if (selectedBg)
        {
            SafeGameObject.SetActiveSafe(selectedBg, bSel);
        }
        if (unselectedBg)
        {
            SafeGameObject.SetActiveSafe(unselectedBg, !bSel);
        }
    }
}
