/*
 * Sells a ladder of diamond-priced gift bags, each paying out more diamonds than it costs.
 * InitData fills a 13-tier table, then readData restores the index of the next tier to buy from
 * player prefs. GetCurData and HasData read that index, and Buy charges, advances and saves it.
 * Once the index reaches the table length, no tier is offered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Read-only tier entry: level, diamond price and diamonds paid out.
/// </summary>
public class DiamondGrowGiftBagItem
{
    ObscuredInt mLevel = 0;
    ObscuredInt mPrice = 0;
    ObscuredInt mItemCount = 0;

    public DiamondGrowGiftBagItem( int lvl , int price , int count )
    {
        mLevel = lvl;
        mPrice = price;
        mItemCount = count;
    }

    public int Level
    {
        get
        {
            return mLevel;
        }
    }

    public int Price
    {
        get
        {
            return mPrice;
        }
    }

    public int ItemCount
    {
        get
        {
            return mItemCount;
        }
    }
}

public class DiamondGrowGiftBagModel
{
    ObscuredInt m_diamondGrowLevel = 1;

    List<DiamondGrowGiftBagItem> m_diamondGrowGiftBagList = new List<DiamondGrowGiftBagItem>();

    /// <summary>
    /// Zero-based index of the next tier to buy, equal to the number of tiers already bought. This
    /// is the value persisted.
    /// </summary>
    ObscuredInt m_curDiamondGrowLevel = 0;
        
    public DiamondGrowGiftBagModel()
	{
	}

    public void InitData()
    {
        // Clearing first lets InitData run again without duplicating tiers.
        m_diamondGrowGiftBagList.Clear();
        DiamondGrowGiftBagItem item = null;
        item = new DiamondGrowGiftBagItem( 1 , 100 , 150 );
        m_diamondGrowGiftBagList.Add( item );
        item = new DiamondGrowGiftBagItem(2, 300, 450);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(3, 900, 1200);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(4, 2000, 2500);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(5, 4000, 5000);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(6, 8000, 10000);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(7, 15000, 18000);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(8, 30000, 36000);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(9, 60000, 72000);
        m_diamondGrowGiftBagList.Add(item);

        item = new DiamondGrowGiftBagItem(10, 100000, 115000);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(11, 160000, 180000);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(12, 250000, 280000);
        m_diamondGrowGiftBagList.Add(item);
        item = new DiamondGrowGiftBagItem(13, 360000, 390000);
        m_diamondGrowGiftBagList.Add(item);

        m_curDiamondGrowLevel = 0;
        // Must run after the table is filled, since GetCurData compares the loaded index with its
        // count.
        readData();
    }

    public void readData()
    {
        // A missing key starts the ladder at the first tier.
        m_curDiamondGrowLevel = 0;
        string key = UserDataDef.UserProName[62];
        if (PlayerPrefsX.hasKey(key))
        {
            m_curDiamondGrowLevel = PlayerPrefsX.GetInt(key);
        }
    }

    public void SaveData()
    {
        string key = UserDataDef.UserProName[62];
        PlayerPrefsX.SetInt(key, m_curDiamondGrowLevel );
        GlobalFunc.SaveData();
    }

    public void Buy()
    {
        DiamondGrowGiftBagItem item = GetCurData();
        if (item != null)
        {
            int curDiamond = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND);
            // The balance must cover the full price, even though the net change is positive.
            if (curDiamond >= item.Price)
            {
                // The purchase is reported with the tier name plus the index before it is
                // incremented. The charge and payout then go in one call: at tier 1, 150-100 adds
                // 50 diamonds, and at tier 13, 390000-360000 adds 30000.
                AndroidScript.instance.onPurchase(TextDataManager.GetText("SHOP_DIAMOND_GROW_GIFT_BAG_NAME", null, TextDataManager.LANGUAGE.CN) + m_curDiamondGrowLevel, "1", ""+item.Price );

                // 扣除价格并发放对应的钻石
                UserData.instance.addMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND, item.ItemCount - item.Price, UDStatistics.DataKey.GemByZZGift);

                // Advancing and saving at once makes the next GetCurData return the following
                // tier. After the thirteenth purchase it returns null.
                m_curDiamondGrowLevel += 1;
                SaveData();

                // 刷新按钮状态
                ShopManager.instance.isDirty = true;

                List<SuccessItem> SuccessGotItemsLst = new List<SuccessItem>();

                // The window shows the gross ItemCount, not the net gain.
                SuccessItem successItem = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), item.ItemCount);
                SuccessGotItemsLst.Add(successItem);

                UIShowSuccessWindow.instance.Show(UIShopManager.Instance.gameObject, SuccessGotItemsLst.ToArray());
            }
            else
            {
                UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
            }
        }
    }

    public DiamondGrowGiftBagItem GetCurData()
    {
        // Returns null once every tier is bought, and Buy then does nothing.
        if (m_curDiamondGrowLevel < m_diamondGrowGiftBagList.Count)
        {
            return m_diamondGrowGiftBagList[m_curDiamondGrowLevel];
        }
        else
        {
            return null;
        }
    }

    public bool HasData()
    {
        return (m_curDiamondGrowLevel < m_diamondGrowGiftBagList.Count);
    }
}
