/*
 * Fills one row of a star-award list for a given star threshold. SetData reads two reward slots
 * from the StaticStar_award row keyed by that threshold and draws each with SetAwardUI. It picks
 * button and background states from the player's total stars and the taken flag. The take and goto
 * buttons forward the stored threshold to whatever handlers the owner assigned to takeEvent and
 * gotoEvent.
 */
using UnityEngine;

public class UIDungeonStarAwardItem : MonoBehaviour {
    /// <summary>
    /// Handlers receive the row's star threshold.
    /// </summary>
    public delegate void OnBtnClick(int nStar);
    
    public UIAtlas heroAtlas;
    public UIAtlas iconAtlas;
    public UIAtlas equipAtlas;
    public UIAtlas enAtlas;
    [SerializeField]
    private UILabel starNum;
    [SerializeField]
    private UISprite awardIcon1;
    [SerializeField]
    private UILabel awardLbl1;
    [SerializeField]
    private UISprite awardIcon2;
    [SerializeField]
    private UILabel awardLbl2;
    [SerializeField]
    private GameObject btnTaken;
    [SerializeField]
    private GameObject btnTake;
    [SerializeField]
    private GameObject btnGoto;
    [SerializeField]
    private UISprite bg;
    [SerializeField]
    private UISprite arrow;
    [SerializeField]
    private GameObject cursor;
    [SerializeField]
    private UILabel playerStarNum;

    public OnBtnClick takeEvent;

    public OnBtnClick gotoEvent;

    private int m_nStar;

    /// <summary>
    /// These sprite names are swapped depending on whether the award was taken.
    /// </summary>
    private string BG_FINISHED = "everyday_task_05";
    private string BG_UNFINISHED = "everyday_task_04";

    private string BG_ARROW_FINISHED = "main_city_33_1";
    private string BG_ARROW_UNFINISHED = "main_city_33";

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    /// <summary>
    /// An nPlayerStar below 0, the default, hides the cursor. Any other value shows the cursor with
    /// "x" plus that count, so 25 gives "x25".
    /// </summary>
    public void SetData(int nStar, int nPlayerStar=-1)
    {
        if (nPlayerStar >= 0)
        {
            if (cursor)
            {
                SafeGameObject.SetActiveSafe(cursor, true);
            }
            if (playerStarNum)
            {
                playerStarNum.text = "x" + nPlayerStar;
            }
        }
        else if (cursor)
        {
            SafeGameObject.SetActiveSafe(cursor, false);
        }

        m_nStar = nStar;

        if (starNum)
        {
            starNum.text = "x" + nStar;
        }

        // The columns ending in 1 and 2 describe the two reward slots of this threshold's row.
        int nType = StaticStar_award.Instance().getInt(nStar, "awardtype1");
        int nID = StaticStar_award.Instance().getInt(nStar, "awardid1");
        int nNum = StaticStar_award.Instance().getInt(nStar, "awardcount1");

        SetAwardUI(awardIcon1, awardLbl1, nType, nID, nNum);

        nType = StaticStar_award.Instance().getInt(nStar, "awardtype2");
        nID = StaticStar_award.Instance().getInt(nStar, "awardid2");
        nNum = StaticStar_award.Instance().getInt(nStar, "awardcount2");

        SetAwardUI(awardIcon2, awardLbl2, nType, nID, nNum);

        int nTotalStar = DungeonDataManager.instance.GetTotalStar();
        bool bTaken = DungeonDataManager.instance.HasStarAwardTaken(nStar);

        // Below the threshold, only goto shows. At or above it, take shows until the award is
        // claimed, then taken shows. For example, a threshold of 30 with 28 stars shows goto.
        if (nTotalStar >= nStar)
        {
            SafeGameObject.SetActiveSafe(btnTake, !bTaken);
            SafeGameObject.SetActiveSafe(btnGoto, false);
            SafeGameObject.SetActiveSafe(btnTaken, bTaken);
        }
        else
        {
            SafeGameObject.SetActiveSafe(btnTake, false);
            SafeGameObject.SetActiveSafe(btnGoto, true);
            SafeGameObject.SetActiveSafe(btnTaken, false);
        }

        // The background and arrow follow only the taken flag, not whether the threshold is
        // reached.
        bg.spriteName = (!bTaken ? BG_UNFINISHED : BG_FINISHED);
        arrow.spriteName = (!bTaken ? BG_ARROW_UNFINISHED : BG_ARROW_FINISHED);
    }

    /// <summary>
    /// Sets the atlas, sprite and label for one reward according to its type, and does nothing if
    /// either widget is missing. When a case's id or count check fails, or the type is title, hero
    /// index or unlisted, the widgets keep whatever they showed before.
    /// </summary>
    private void SetAwardUI(UISprite awardIcon, UILabel awardLbl, int _type, int _id, int _num)
    {
        if (awardIcon != null && awardLbl != null)
        {
            switch (_type)
            {
                case (int)E_Award_Type.E_AW_IDENTITY_EQUIPMENT:
                    if (_id > 0)
                    {
                        awardIcon.atlas = equipAtlas;
                        string icon = StaticEquipment.Instance().getStr(_id, "icon");
                        awardIcon.spriteName = icon;

                        // Overseas builds show no equipment name.
                        string lblName = GlobalData.bOverseas ? string.Empty : TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), _id, "name");
                        awardLbl.text = lblName;
                    }
                    break;
                case (int)E_Award_Type.E_AW_ITEM:
                    if (_id > 0 && _num > 0)
                    {
                        awardIcon.atlas = iconAtlas;
                        string icon = StaticMaterial.Instance().getStr(_id, "icon");
                        awardIcon.spriteName = icon;

                        awardLbl.text = "x" + _num;
                    }
                    break;
                case (int)E_Award_Type.E_AW_POTION:
                    if (_id > 0 && _num > 0)
                    {
                        awardIcon.atlas = iconAtlas;
                        string icon = StaticPotion.Instance().getStr(_id, "icon");
                        awardIcon.spriteName = icon;

                        awardLbl.text = "x" + _num;
                    }
                    break;
                // Money and coin need only a count, since their sprites have fixed names.
                case (int)E_Award_Type.E_AW_MONEY:
                    if (_num > 0)
                    {
                        awardIcon.atlas = iconAtlas;
                        awardIcon.spriteName = "ui_mon_yuanbao1";

                        awardLbl.text = "x" + _num;
                    }
                    break;
                case (int)E_Award_Type.E_AW_HERO:
                    if (_id > 0 && _num > 0)
                    {
                        awardIcon.atlas = heroAtlas;
                        string icon = StaticHero.Instance().getStr(_id, "icon");
                        awardIcon.spriteName = icon;
                        // Hero rewards show the hero's name instead of a count, left blank
                        // overseas.
                        string heroName = GlobalData.bOverseas ? string.Empty : TextDataManager.GetStrFromStaticData(StaticHero.Instance(), _id, "name");
                        awardLbl.text = heroName;
                    }
                    break;
                case (int)E_Award_Type.E_AW_COIN:
                    if (_num > 0)
                    {
                        awardIcon.atlas = iconAtlas;
                        awardIcon.spriteName = "ui_mon_yinliang1";

                        awardLbl.text = "x" + _num;
                    }
                    break;
                case (int)E_Award_Type.E_AW_TITLE:
                    break;
                case (int)E_Award_Type.E_AW_HERO_INDEX:
                    break;
                case (int)E_Award_Type.E_AW_EXP:
                    if (_num > 0)
                    {
                        // English uses a separate atlas for the exp sprite.
                        if (TextDataManager.IsCurrentLanguageEN())
                        {
                            awardIcon.atlas = enAtlas;
                        }
                        else
                        {
                            awardIcon.atlas = iconAtlas;
                        }
                        awardIcon.spriteName = "item_exp_c6";
                        awardLbl.text = "x" + _num;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Passes the stored threshold so the handler knows which award to claim. Nothing happens if no
    /// handler is set.
    /// </summary>
    public void OnTakeClick()
    {
        if (takeEvent != null)
        {
            takeEvent(m_nStar);
        }
    }

    public void OnGotoClick()
    {
        if (gotoEvent != null)
        {
            gotoEvent(m_nStar);
        }
    }
}
