/*
 * Shows one level-gift row. UpdateUI stores the level, reads its diamond count from
 * StaticLevel_gift and refreshes the button. OnClickGet claims the award and shows the diamonds in
 * the success window. Whether a level was already claimed is read from a PlayerPrefsX entry kept
 * per level.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILevelGiftCell : MonoBehaviour
{
    public UILabel LabelLevel;
    public UILabel LabelCount;
    public UIButton BtnGet;
    public UILabel LabelGet;
    public Transform PanelTransform;
    public bool canGet = false;
    public UIMakeSureItemInView makeSureScript;

    private int level;
    /// <summary>
    /// Diamond amount for this level. It is set in UpdateUI and shown by OnClickGet, so UpdateUI
    /// must run before a click.
    /// </summary>
    private int diamondCount;

    public void SetScrollView(UIScrollView _view)
    {
        if (makeSureScript)
        {
            makeSureScript.SetScrollView(_view);
        }
    }

    public void MakeSureInView()
    {
        if (makeSureScript)
        {
            makeSureScript.OnClick();
        }
    }

    void Start()
    {
    }

    void Update()
    {

    }

    public void UpdateUI(int level)
    {
        int count = StaticLevel_gift.Instance().getInt(level, "num");
        this.level = level;
        LabelLevel.text = string.Format("Lv.{0}", level);
        LabelCount.text = "x" + count;

        int userLv = level;
        UpdateButton();
        diamondCount = count;
    }

    public void UpdateButton()
    {
        // The claim flag key is this prefix plus "level" and the level number, so each level has
        // its own entry; a missing entry is written as 0, meaning unclaimed.
        string prefKey = UserDataDef.UserProName[(int)UserDataDef.UserKey.activity1_v2__] + GlobalData.PAY_ID_LEVEL_GIFT_BAG;
        bool bBought = GiftBagDataManager.instance.HasBoughtLevelGift();
        int iAwarded=0;
        if (PlayerPrefsX.hasKey(prefKey + "level"+level))
        {
            iAwarded = PlayerPrefsX.GetInt(prefKey + "level" + level);
        }
        else
        {
            PlayerPrefsX.SetInt(prefKey + "level" + level, 0);
        }
        int userLevel = UserData.instance.level;
        canGet = false;
        // The button is enabled only when the level gift was bought, the player has reached this
        // level and the flag is still 0; otherwise the label reads taken or not reached.
        if (bBought && userLevel >= level)
        {
            if (iAwarded == 0)
            {
                canGet = true;
                LabelGet.text = TextDataManager.GetText("UI_TEXT_CAN_TAKE");
            }
            else
            {
               LabelGet.text = TextDataManager.GetText("UI_TEXT_HAS_TAKEN");
            }
        }
        else
        {
            LabelGet.text = TextDataManager.GetText("UI_TEXT_NOT_REACHED");
        }
        BtnGet.isEnabled = canGet;
    }

    public void OnClickGet()
    {
        GiftBagDataManager.instance.GetLevelGiftAward(level);
        // The row is switched to taken at once, without reading the stored flag again.
        BtnGet.isEnabled = false;
        LabelGet.text = TextDataManager.GetText("UI_TEXT_HAS_TAKEN");

        List<SuccessItem> successItemList = new List<SuccessItem>();
        SuccessItem item = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), diamondCount, SuccessItem.AtlasType.Default);
        successItemList.Add(item);
        UIShowSuccessWindow.instance.Show(PanelTransform.parent.gameObject, successItemList.ToArray());
    }

}
