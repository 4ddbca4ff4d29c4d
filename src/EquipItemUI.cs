/*
 * Shows one equipment slot and toggles the shared equipment info window when clicked. refresh
 * draws an item's icon, level, stars and frame, and hideIcon switches to the gray placeholder for
 * an empty slot. OnClick looks up the main hero's item for equipType. Through HeroSysUIManager it
 * then hides the window if that item's template is already shown, or else shows, fills and selects
 * it. Finally it repositions the window by slot type.
 */
using UnityEngine;

public class EquipItemUI : MonoBehaviour 
{
    protected const string FrameSetIcon     = "common_07_1";
    protected const string FrameNormalIcon  = "common_07";
    [SerializeField] protected UISprite sprIconFrame;

	public UISprite  Arrow      = null;
	public UISprite  Icon       = null;
    public UISprite GrayIcon = null;
    public UISprite[] Stars     = null;
    public GameObject selectObj = null;
    public GlobalDef.EquipmentTpye equipType;
    public UILabel Level = null;
    int templateID = 0;
    HeroSysUIManager heroSys;

	void Start () 
	{
        // Cached here; OnClick searches again if it is still null.
        heroSys = (HeroSysUIManager)FindObjectOfType(typeof(HeroSysUIManager));
	}
	
	void Update () 
	{}
    void OnClick()
    { 
        HeroData hero = MonoInstancePool.getInstance<HeroManager>(true, null).getMainHero();
        EquipmentItem item = hero.equipmentList.GetItemByType(equipType);
        if (item == null)
            return;

        if (heroSys == null)
            heroSys = (HeroSysUIManager)FindObjectOfType(typeof(HeroSysUIManager));
        if (heroSys != null)
        {
            heroSys.curShowEquipType = equipType;
            templateID = item.templateID;
            // Comparing by template id makes a second click on the same slot close the window and
            // reset the id to 0.
            if (heroSys.curShowEquipTemplateID == templateID)
            {
                heroSys.curShowEquipTemplateID = 0;
                heroSys.hideEquipInfoWindow();
            }
            else
            {
                heroSys.showEquipInfoWindow();
                SetSelect(true);
                heroSys.equipInfoWindow.refresh(item);
                heroSys.curShowEquipTemplateID = templateID;
            }
        }
        // Runs even after the window was hidden, through the static instance rather than heroSys;
        // the enum's integer value picks a refreshPosition case.
        HeroSysUIManager.instance.equipInfoWindow.refreshPosition((int)equipType); 
    }
    public void refresh(EquipmentItem item)
    {
        
        if (Icon != null)
        {
            SafeGameObject.SetActiveSafe(Icon.gameObject, true);
        }
        if (Icon != null)
        {
            Icon.spriteName = item.icon;
        }
        if (Level != null)
        {
            SafeGameObject.SetActiveSafe(Level.gameObject, true);
            Level.text = string.Format("Lv{0}", item.showLevel);
        }
        setStar((int)item.star); 
        if(GrayIcon != null)
            GrayIcon.gameObject.SetActive(false); 

        // Unity's object-to-bool conversion skips an unassigned or destroyed frame sprite.
        if (sprIconFrame)
        {
            bool bValid = (item.equipmentSetId != 0);
            sprIconFrame.spriteName = bValid ? FrameSetIcon : FrameNormalIcon;
        }
    }
	public void hideIcon()
	{
	    if (Icon != null)
        {
		       SafeGameObject.SetActiveSafe(Icon.gameObject, false);
	    }
        if (GrayIcon != null)
            GrayIcon.gameObject.SetActive(true);
        if (Level != null)
        {
            SafeGameObject.SetActiveSafe(Level.gameObject, false);
        }
	}

    void setStar(int star)
    {
        // Zero or negative stars still show one; the first star entries are activated and the rest
        // hidden.
        if (star <= 0)
            star = 1;

        for(int i=0;i<Stars.Length;i++)
        {
            if (i < star)
                SafeGameObject.SetActiveSafe(Stars[i].gameObject, true);
            else
                SafeGameObject.SetActiveSafe(Stars[i].gameObject, false);

        }
        //重置星星位置 
        if (Icon != null)
        {
            // Centres the star row: x is reset to 0 so repeated calls don't accumulate, then
            // shifted by width*(5-star)/2*0.5 with integer division before the 0.5; width 20 and
            // star 2 gives 60/2 = 30, then 15.
            Vector3 stars = Stars[0].transform.parent.transform.localPosition;
            stars.x = 0;
            stars.x += Stars[0].width * (5 - star) / 2 * 0.5f;
 
            Stars[0].transform.parent.transform.localPosition = stars;
        } 
    }
    public void SetSelect(bool bSel)
    {
        if(selectObj != null)
            SafeGameObject.SetActiveSafe(selectObj, bSel);
    }
}
