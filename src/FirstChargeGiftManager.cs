/*
 * Tracks whether the first-charge offer is still active and which of two fixed award bundles is
 * current, and stores both through PlayerPrefsX. The single instance is owned by ShopManager. Its
 * constructor builds the bundle list before ReadData, so GetCurItem can use the stored index right
 * away.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class FirstChargeGiftManager
{
    public static FirstChargeGiftManager instance
    {
        get
        {
            return ShopManager.instance.firstChargeManager;
        }
    }

    public bool bFirstCharge
    {
        get
        {
            return m_bFirstCharge;
        }
        set
        {
            m_bFirstCharge = value;
        }
    }

    public int curAwardIdx
    {
        get
        {
            return m_curAwardIdx;
        }
    }

    /// <summary>
    /// ObscuredBool from the anti-cheat library keeps the value disguised in memory; it defaults to
    /// true until ReadData runs.
    /// </summary>
    private ObscuredBool m_bFirstCharge = true;

    int m_curAwardIdx = 0;

    List<FirstChargeGiftAwardItem> m_giftList = new List<FirstChargeGiftAwardItem>();
    public FirstChargeGiftManager()
    {
        InitData();
        ReadData();
    }

    /// <summary>
    /// Index 0 uses the default field values of FirstChargeGiftAwardItem; index 1 overrides only
    /// the hero and weapon.
    /// </summary>
    void InitData()
    {
        m_giftList.Clear();

        FirstChargeGiftAwardItem item = new FirstChargeGiftAwardItem();
        m_giftList.Add(item);

        item = new FirstChargeGiftAwardItem();
        item.heroID = 100024;
        item.weaponID = 650016;
        m_giftList.Add(item);
    }

    /// <summary>
    /// Cycles the index 0, 1, 0 while the offer is active and saves after each step; once the offer
    /// is gone the index stays where it is.
    /// </summary>
    public void Next()
    {
        if (m_bFirstCharge)
        {
            m_curAwardIdx++;

            if (m_curAwardIdx >= m_giftList.Count)
            {
                m_curAwardIdx = 0;
            }

            SaveData();
        }
    }

    public void ReadData()
    {
        bool bNeedDefault = false;

        m_bFirstCharge = true;
        string userInfo = UserDataDef.UserProName[UserDataDef._FirstChargeGiftAward];
        if (PlayerPrefsX.hasKey(userInfo))
        {
            m_bFirstCharge = PlayerPrefsX.GetBool(userInfo);
        }
        else
        {
            bNeedDefault = true;
        }

        m_curAwardIdx = 0;
        userInfo = UserDataDef.UserProName[UserDataDef._FirstChargeGiftCurAwardID];
        if (PlayerPrefsX.hasKey(userInfo))
        {
            m_curAwardIdx = PlayerPrefsX.GetInt(userInfo);
        }
        else
        {
            bNeedDefault = true;
        }

        // If either key is missing, both current values are written so that later reads find them.
        if (bNeedDefault)
        {
            SaveData();
        }
    }

    public void SaveData()
    {
        string userInfo = UserDataDef.UserProName[UserDataDef._FirstChargeGiftAward];
        PlayerPrefsX.SetBool(userInfo, m_bFirstCharge);

        userInfo = UserDataDef.UserProName[UserDataDef._FirstChargeGiftCurAwardID];
        PlayerPrefsX.SetInt(userInfo, m_curAwardIdx);

        GlobalFunc.SaveData();
    }

    /// <summary>
    /// Indexes the list directly, so the stored index must stay within 0 to 1.
    /// </summary>
    public FirstChargeGiftAwardItem GetCurItem()
    {
        return m_giftList[m_curAwardIdx];
    }
}

public class FirstChargeGiftAwardItem
{
    public ObscuredInt heroID = 100254;
    public ObscuredInt weaponID =  650006;
    public ObscuredInt materialID = 510004;
    public ObscuredInt materialNum = 2;

    public ObscuredInt diamond = 588;
    public ObscuredInt gold = 18888;

}
