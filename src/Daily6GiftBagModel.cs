/*
 * Tracks whether the daily gift bag has been bought and delivers its fixed rewards. The bought
 * flag is kept in an obscured field, loaded from player prefs in the constructor and written back
 * through SaveData after every change. BuySuccess grants diamonds, gold, a material item and VIP
 * experience, then marks the bag bought. Reset clears the mark. Both set ShopManager's dirty flag
 * so the shop can refresh its buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Daily6GiftBagModel
{
    ObscuredBool m_bDailyBought = false;
    public ObscuredInt PRICE = 6;
    public ObscuredInt vipExp = 6;
    public ObscuredInt awardDiamond = 1760;
    public ObscuredInt awardGold = 20000;
    public ObscuredInt awardMaterialID = 510005;
    public ObscuredInt awardMaterialNum = 2;

	public Daily6GiftBagModel()
	{
        // Loading here means bDailyBought reflects the saved state as soon as the model exists.
        ReadData();
	}

    public static Daily6GiftBagModel instance
    {
        get
        {
            // The shared instance is the one ShopManager holds, not one created by this class.
            return ShopManager.instance.daily6GiftBag;
        }
    }

    public bool bDailyBought
    {
        get
        {
            return m_bDailyBought;
        }
    }

    /// <summary>
    /// 每日状态重置
    /// </summary>
    public void Reset()
    {
        m_bDailyBought = false;
        // Saved immediately so a later ReadData does not bring back the old bought flag.
        SaveData();

        ShopManager.instance.isDirty = true;
    }

    /// <summary>
    /// 读档
    /// </summary>
    public void ReadData()
    {
        bool bSaveLater = false;

        // Defaults to not bought, so a missing key leaves the bag purchasable.
        m_bDailyBought = false;
        string key = UserDataDef.UserProName[64];
        if (PlayerPrefsX.hasKey(key))
        {
            m_bDailyBought = PlayerPrefsX.GetBool(key);
        }
        else
        {
            // With no saved key, the default false is written back so later reads find a value.
            bSaveLater = true;
        }

        if (bSaveLater)
        {
            SaveData();
        }        
    }

    /// <summary>
    /// 写档
    /// </summary>
    public void SaveData()
    {
        string key = UserDataDef.UserProName[64];
        PlayerPrefsX.SetBool(key, m_bDailyBought);
        GlobalFunc.SaveData();
    }

    /// <summary>
    /// 购买成功后调用
    /// </summary>
    public void BuySuccess(bool bShowSuc=true)
    {
        Debug.Log("Daily6GiftBag Buy Success!!!");

        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, awardDiamond, UDStatistics.DataKey.GemByDaily6Gift);
        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_GOLD, awardGold, UDStatistics.DataKey.GoldByDaily6Gift);

        // 给钱之后，添加道具到背包中去
        BaseItem materialItem = GlobalFunc.createItemByType((int)GlobalDef.ItemType.ITEM_MATERIAL, awardMaterialID);
        // The created item's count is set to awardMaterialNum (2 by default) before it goes into
        // the material bag, and only that bag is then saved.
        materialItem.haveNum = awardMaterialNum;
        BagStruct bag = BagManager.instance.getBagByType((int)GlobalDef.ItemType.ITEM_MATERIAL);
        bag.addItem(materialItem, UDStatistics.DataKey.ItemByShop);
        BagManager.instance.saveByType((int)GlobalDef.ItemType.ITEM_MATERIAL);

        // Callers passing false skip the window but still receive every reward.
        if (bShowSuc)
            ShowSuccess();

        // 增加vip经验
        UserData.instance.addVipExp(vipExp);

        // The bought flag is set and saved only after every reward and the VIP experience have
        // been granted.
        m_bDailyBought = true;
        SaveData();

        ShopManager.instance.isDirty = true;
    }

    /// <summary>
    /// 显示成功界面
    /// </summary>
    public void ShowSuccess(UIShowSuccessWindow.TriggerOnPanelDisable del = null)
    {
        // Lists the same three rewards BuySuccess grants, with their amounts, and shows the window
        // under the main menu's parent object, passing del through unchanged.
        List<SuccessItem> SuccessGotItemsLst = new List<SuccessItem>();

        SuccessItem successItem = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), awardDiamond);
        SuccessGotItemsLst.Add(successItem);

        successItem = new SuccessItem("ui_mon_yinliang1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD"), awardGold);
        SuccessGotItemsLst.Add(successItem);

        string icon = StaticMaterial.Instance().getStr(awardMaterialID, "icon");
        string name = EquipMatItem.GetName(awardMaterialID);
        successItem = new SuccessItem(icon, name, awardMaterialNum);   
        SuccessGotItemsLst.Add(successItem);

        GameObject parent = MainMenuManager.instance.transform.parent.gameObject;
        UIShowSuccessWindow.instance.Show(parent, SuccessGotItemsLst.ToArray(), del);
    }
}
