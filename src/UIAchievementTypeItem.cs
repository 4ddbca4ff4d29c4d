/*
 * Tab for one achievement type. Start fills the title from GlobalFunc and hides the red dot, and a
 * click passes this tab to onClick, which UIAchievementManager wires to SelectType. SetSelected
 * swaps the background sprite and title color to mark the chosen tab.
 */
using UnityEngine;

public class UIAchievementTypeItem : MonoBehaviour {
    public delegate void OnClickEvent(UIAchievementTypeItem item);
    public OnClickEvent onClick;

    public GlobalDef.AchievementType myType;
    public GameObject newSpr;
    public UILabel title;

    public UISprite bg;

    private string SELECT_BG   = "achievement_01";
    private string UNSELECT_BG = "achievement_02";

	/// <summary>
	/// Channels are given as 0–255 values divided by 255.
	/// </summary>
	private Color UNSELECT_COLOR = new Color(189.0f/255.0f, 212.0f/255.0f, 1.0f);
    // Use this for initialization
    
    void Start () {
		if (title != null)
            title.text = GlobalFunc.GetAchievementTypeName((int)myType);
		
		SetNew(false);
    }
	
	void OnClick()
	{
		if (onClick != null)
			onClick(this);
	}
    /// <summary>
    /// 刷新红点
    /// </summary>
    public void UpdateNew()
    {
        // Shows the red dot when the manager reports new notifications for this tab's type.
        bool n = AchievementDataManager.instance.HasNewNotification((int)myType);
        SetNew(n);
    }
    public void SetNew(bool bNew)
    {
        if (newSpr != null)
        {
            SafeGameObject.SetActiveSafe(newSpr, bNew);
        }
    }
	
	public void SetSelected(bool bSel)
    {
        if (bg != null)
        {
            bg.spriteName = bSel ? SELECT_BG : UNSELECT_BG;

            // Resizes the widget to the new sprite's native size before it is moved.
            bg.MakePixelPerfect();
            var o = bg.transform;

            // The selected background is offset by (11, -4); unselected returns to the origin.
            bg.transform.localPosition = bSel ? new Vector3(11, -4, 0) : new Vector3(0, 0, 0);
        }
		
        if (title != null)
            title.color = bSel ? Color.white : UNSELECT_COLOR;
    }
}
