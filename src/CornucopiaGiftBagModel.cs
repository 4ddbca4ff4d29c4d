/*
 * Sells a gift bag for diamonds and keeps a daily-bought flag that is saved through PlayerPrefsX.
 * The constructor fills the bonus weight table and then reads the flag, writing it back when its
 * key is absent. Buy needs a balance of at least PRICE, rolls a weighted diamond bonus and adds
 * it. Reset clears the flag, and Buy sets it. Both then save and set ShopManager's isDirty flag.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CornucopiaGiftBagModel
{
    /// <summary>
    /// Upper bound of the bonus roll. The weights in m_dict add up to exactly this value (3 × 3300
    /// + 100 = 10000), so each weight reads as parts per ten thousand.
    /// </summary>
    const int myRange = 10000;
    ObscuredBool m_bDailyBought = false;

    public ObscuredInt PRICE = 3000;

    Dictionary<int, int> m_dict = new Dictionary<int, int>();

    public static CornucopiaGiftBagModel instance
    {
        get { return ShopManager.instance.cornucopiaGiftBag; }
    }

    public bool bDailyBought
    {
        get
        {
            return m_bDailyBought;
        }
    }

    public CornucopiaGiftBagModel()
    {
        InitData();

        ReadData();
    }

    void InitData()
    {
        m_dict.Clear();

        // Buy walks these entries in enumeration order and sums their weights until the total
        // passes the roll. A roll of 7000 passes 3300 and 6600 and stops at 9900, giving 40. A
        // roll of 9950 reaches only the last entry and gives 300.
        m_dict.Add(20,  3300);
        m_dict.Add(30,  3300);
        m_dict.Add(40,  3300);
        m_dict.Add(300, 100); // 0.01
    }
    
    #region 管理接口
    public void Reset()
    {
        m_bDailyBought = false;

        SaveData();

        ShopManager.instance.isDirty = true;
    }
    public void ReadData()
    {
        bool bNeedSave = false;

        // The flag is cleared first so that a missing key reads as not bought. The missing key
        // then makes SaveData write the default.
        m_bDailyBought = false;

        string keyName;

        keyName = UserDataDef.UserProName[(int)PRO_NAME.TIRED_DARE_BOUGHT];
        if (PlayerPrefsX.hasKey(keyName))
        {
            m_bDailyBought = PlayerPrefsX.GetBool(keyName);
        }
        else
        {
            bNeedSave = true;
        }

        if (bNeedSave)
        {
            SaveData();
        }
    }
    public void SaveData()
    {
        string keyName;

        keyName = UserDataDef.UserProName[(int)PRO_NAME.TIRED_DARE_BOUGHT];
        PlayerPrefsX.SetBool(keyName, m_bDailyBought);

        GlobalFunc.SaveData();
    }

    #endregion

    public void Buy()
    {
        int iCurMoney = (int)UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND);
        if (iCurMoney >= PRICE)
        {
            int rand = UnityEngine.Random.Range(0, myRange);
            // This fallback is used only if no running total passes the roll. That cannot happen
            // while the weights sum to myRange.
            int retValue = 20;
            int total = 0;

            foreach(KeyValuePair<int, int> item in m_dict)
            {
                total += item.Value;

                if (rand < total)
                {
                    retValue = item.Key;
                    break;
                }
            }

            // Only the rolled bonus is added. The success window below shows PRICE plus the bonus.
            DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, retValue, UDStatistics.DataKey.GemByJBPGift);

            m_bDailyBought = true;
            SaveData();
            ShopManager.instance.isDirty = true;

            // talking.
            AndroidScript.instance.onPurchase(TextDataManager.GetText("SHOP_CORNUCOPIA_NAME", null, TextDataManager.LANGUAGE.CN), "1", ((int)PRICE).ToString());

            // 弹窗.
            List<SuccessItem> items = new List<SuccessItem>();
            SuccessItem item_forever = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), (int)PRICE + retValue, SuccessItem.AtlasType.Default);
            items.Add(item_forever);
            UIShowSuccessWindow.instance.Show(UIShopManager.Instance.gameObject, items.ToArray(), null);
            return;
        }

        UITipManager.instance.ShowMoneyNotEnough(@"Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
    }
}
