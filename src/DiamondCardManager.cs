/*
 * Manages the month card and the permanent card: purchase, a one-time diamond award on purchase,
 * daily diamond claims and the owned and claimed-today flags the UI reads. With
 * GlobalData.bEnableNetwork set, a purchase only sends a request through HttpMsgHandler, and state
 * arrives through SetData. Offline, the Local methods update two saveDataStruct records and store
 * them in player prefs as one JSON string. ReadData later rebuilds the flags from those records
 * through CheckDailyTake. Both paths grant diamonds through BuySuccess and
 * TakeDaily_ServerCallBack, and Reset only clears the claimed-today flags offline.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public class DiamondCardManager
{
    /// <summary>
    /// MONTH_DAYS bounds both the calendar span of a month card and its number of claims.
    /// MONTH_CARD_DAYS is the remaining-days value set on a fresh local purchase.
    /// </summary>
    public const int MONTH_PRICE = 28;
    public const int MONTH_FIRST_AWARD = 8600;
    public const int MONTH_DAILY_AWARD = 260;
    public const int MONTH_DAYS = 30;

    public const int FOREVER_PRICE = 198;
    public const int FOREVER_FIRST_AWARD = 64000;
    public const int FOREVER_DAILY_AWARD = 520;

    private const int    MONTH_CARD_DAYS      = 30;

    public bool bOpenUI;
    public bool bShowMonthOnly;
    public bool bGetFirstChargeGift;
    public bool bBtnDirty = true;       //针对按钮细节记录
    public bool bMainUIDirty = true;    //按钮变化时，只有主UI处于打开状态才刷新(UI会自动消失并打开)
    #region save data key
    private const string SAVE_KEY_MONTH             = "month";
    private const string SAVE_KEY_FOREVER           = "forever";
    private const string SAVE_KEY_BUY_DAY           = "buyDay";
    private const string SAVE_KEY_BUY_TIMES         = "buyTimes";
    private const string SAVE_KEY_DAILY_TAKE_TIME   = "lastTime";
    private const string SAVE_KEY_TAKE_COUNT        = "takeCount";
    #endregion

    #region member
    ObscuredBool m_bMonthBought = false;
    ObscuredBool m_bMonthDailyTake = false;
    ObscuredInt m_monthRemainderDays = 0;

    ObscuredBool m_bForeverBought = false;
    ObscuredBool m_bForeverDailyTake = false;
    #endregion

    /// <summary>
    /// Persisted record for one card. buyDay and lastTakeTime hold values from
    /// GlobalFunc.GetMyDate, and a buyDay of 0 makes CheckDailyTake treat the card as not owned.
    /// </summary>
    private class saveDataStruct
    {
        public ObscuredInt buyDay = 0;
        public ObscuredInt buyCount = 0;
        public ObscuredInt lastTakeTime = 0;
        public ObscuredInt takeCount = 0;

        public void Init()
        {
            buyDay = 0;
            buyCount = 0;
            lastTakeTime = 0;
            takeCount = 0;
        }
    }

    private saveDataStruct monthSaveData = new saveDataStruct();
    private saveDataStruct foreverSaveData = new saveDataStruct();

    public DiamondCardManager()
    {

    }

    #region property
    public static DiamondCardManager instance
    {
        get
        {
            return ShopManager.instance.diamondCardManager;
        }
    }

    public bool monthBought
    {
        get
        {
            return m_bMonthBought;
        }
        set
        {
            m_bMonthBought = value;
        }
    }

    public bool monthDailyTake
    {
        get
        {
            return m_bMonthDailyTake;
        }
        set
        {
            m_bMonthDailyTake = value;
        }
    }

    public int monthRemainderDays
    {
        get
        {
            return m_monthRemainderDays;
        }
        set
        {
            m_monthRemainderDays = value;
        }
    }

    public bool foreverBought
    {
        get
        {
            return m_bForeverBought;
        }
        set
        {
            m_bForeverBought = value;
        }
    }

    public bool foreverDailyTake
    {
        get
        {
            return m_bForeverDailyTake;
        }
        set
        {
            m_bForeverDailyTake = value;
        }
    }
    #endregion

	/// <summary>
	/// 是否有新购买
	/// </summary>
	public bool HasNew()
	{
		bool bRet = false;

		// True when either card is owned and its daily reward has not been claimed today.
		if (((monthBought == true) && (monthDailyTake == false)) ||
           ((foreverBought == true) && (foreverDailyTake == false)))
		{
			bRet = true;
		}
		return bRet;
	}

    public void BuySuccess_PayCallBack(GlobalDef.DiamondCardType _type)
    {
        Debug.Log("BuySuccess_PayCallBack : _type = " + _type);

        // On the networked path nothing local changes and no diamonds are granted here.
        if (GlobalData.bEnableNetwork)
        {
            HttpMsgHandler.SendBuyDiamondCardReq(_type);
        }
        else
        {
            BuySuccessLocal(_type);
        }
    }

    private void BuySuccessLocal(GlobalDef.DiamondCardType _type)
    {
        // The dirty flags are set through instance, which resolves to ShopManager's manager.
        instance.bBtnDirty = true;
        instance.bMainUIDirty = true;

        if (_type == GlobalDef.DiamondCardType.MONTH)
        {
            monthBought = true;
            monthDailyTake = false;
            // A fresh month purchase restarts the card: 30 remaining days, buyDay set to today,
            // and the claim count and last claim date cleared. Only buyCount accumulates across
            // purchases.
            monthRemainderDays = MONTH_CARD_DAYS;

            monthSaveData.buyDay = GlobalFunc.GetMyDate(DateTime.Today);
            monthSaveData.buyCount += 1;
            monthSaveData.lastTakeTime = 0;
            monthSaveData.takeCount = 0;
        }
        else if (_type == GlobalDef.DiamondCardType.FOREVER)
        {
            foreverBought = true;
            foreverDailyTake = false;

            foreverSaveData.buyDay = GlobalFunc.GetMyDate(DateTime.Today);
            foreverSaveData.buyCount += 1;
            foreverSaveData.lastTakeTime = 0;
            foreverSaveData.takeCount = 0;
        }

        // State is saved before the award is granted.
        SaveData();

        // BuySuccess grants the one-time diamonds, handles the first-charge gift and refreshes the
        // UI.
        BuySuccess((int)_type);
    }

    public void BuySuccess(int _type)
    {
        Debug.Log("BuySuccess : _type = " + _type);

        GlobalDef.DiamondCardType type = (GlobalDef.DiamondCardType)_type;

        // Any other card type gets no diamonds but still runs the first-charge and UI steps.
        switch (type)
        {
            case GlobalDef.DiamondCardType.MONTH:
                DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, MONTH_FIRST_AWARD, UDStatistics.DataKey.GemByOther);
                break;
            case GlobalDef.DiamondCardType.FOREVER:
                DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, FOREVER_FIRST_AWARD, UDStatistics.DataKey.GemByOther);
                break;
        }

        //默认可以领取首冲奖励
        if (FirstChargeGiftManager.instance.bFirstCharge)
        {
            // bGetFirstChargeGift is set here and never cleared in this class.
            bGetFirstChargeGift = true;

            ShopItem.GiveFirstChargeAward();
        }

        //刷新UI状态
        if (UIDiamondCardManager.Instance)
        {
            // Runs only when a card UI instance exists.
            UIDiamondCardManager.Instance.BuySuccess(type);
        }
    }

    public void TakeDaily(int _type)
    {
        // With networking on, the reward is granted directly, with no claim bookkeeping or save.
        if (GlobalData.bEnableNetwork)
        {
            TakeDaily_ServerCallBack(_type);
        }
        else
        {
            TakeDailyLocal(_type);
        }
    }

    private void TakeDailyLocal(int _type)
    {
        instance.bBtnDirty = true;
        instance.bMainUIDirty = true;

        if (_type == (int)GlobalDef.DiamondCardType.MONTH)
        {
            monthDailyTake = true;
            // Records today as the last claim date and counts the claim, which feeds the
            // remaining-days check on the next ReadData.
            monthSaveData.lastTakeTime = GlobalFunc.GetMyDate(DateTime.Today);
            monthSaveData.takeCount += 1;

            DateTime buyDate = GlobalFunc.GetMyDateTime(monthSaveData.buyDay);
            DateTime endDate = buyDate.AddDays(MONTH_DAYS);
            // Example: bought today and claimed today, endDate is today+30, so 30-1 = 29.
            // takeRemainderDays is 30-1 = 29, and 29 is stored. The smaller value wins, so
            // whichever limit, calendar or claim count, runs out first decides.
            int remianderDays = (endDate - DateTime.Today).Days - 1;
            int takeRemainderDays = MONTH_DAYS - monthSaveData.takeCount;
            monthRemainderDays = remianderDays < takeRemainderDays ? remianderDays : takeRemainderDays;
        }
        else if (_type == (int)GlobalDef.DiamondCardType.FOREVER)
        {
            foreverDailyTake = true;
            foreverSaveData.lastTakeTime = GlobalFunc.GetMyDate(DateTime.Today);
            foreverSaveData.takeCount += 1;
        }

        SaveData();

        // After the local bookkeeping, the grant runs through the same method as the networked
        // case.
        TakeDaily_ServerCallBack(_type);
    }

    private void TakeDaily_ServerCallBack(int _type)
    {
        bool bSuc = true;
        GlobalDef.DiamondCardType type = (GlobalDef.DiamondCardType)_type;

        switch (type)
        {
            case GlobalDef.DiamondCardType.MONTH:
                // The month grant needs m_bMonthBought. Otherwise a timeout tip is shown and the
                // success UI is skipped. The FOREVER case grants with no such check.
                if (m_bMonthBought)
                {
                    DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, MONTH_DAILY_AWARD, UDStatistics.DataKey.GemByOther);
                    // onReward receives the amount as a string.
                    AndroidScript.instance.onReward(MONTH_DAILY_AWARD + "", GlobalDef.RewordType.MONTH_CARD_DAILY, "2");
                }
                else
                {
                    bSuc = false;
                    UITipManager.instance.ShowNormal("Tip_MonthCardTimeout");
                }
                break;
            case GlobalDef.DiamondCardType.FOREVER:
                DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, FOREVER_DAILY_AWARD, UDStatistics.DataKey.GemByOther);
                AndroidScript.instance.onReward(FOREVER_DAILY_AWARD + "", GlobalDef.RewordType.FOREVER_CARD_DAILY, "2");
                break;
        }

        if (bSuc)
        {
            UIDiamondCardManager.Instance.DailyTakeSuccess(type);
        }        
    }

    /// <summary>
    /// Copies server state straight into the flags, and only the month card carries a day count.
    /// Unknown cardType values are ignored, and the saveDataStruct records are not touched.
    /// </summary>
    public void SetData(ElvoFen.MonthCard data)
    {         
        if (data.cardType == (int)GlobalDef.DiamondCardType.MONTH)
        {
            monthBought = data.haveBuy;
            monthDailyTake = data.takeToday;
            monthRemainderDays = data.days;
        }
        else if (data.cardType == (int)GlobalDef.DiamondCardType.FOREVER)
        {
            foreverBought = data.haveBuy;
            foreverDailyTake = data.takeToday;
        }
    }

    public void Reset()
    {
        // Offline only. With networking on, the flags come from SetData.
        if (!GlobalData.bEnableNetwork)
        {
            monthDailyTake = false;
            foreverDailyTake = false;
        }     
    }

    public void ReadData()
    {
        if (!GlobalData.bEnableNetwork)
        {
            // Everything is cleared first, so a missing key or an empty string leaves both cards
            // unowned.
            monthBought = false;
            monthDailyTake = false;
            monthRemainderDays = 0;
            foreverBought = false;
            foreverDailyTake = false;

            monthSaveData.Init();
            foreverSaveData.Init();

            string key = UserDataDef.UserProName[128];
            if (PlayerPrefsX.hasKey(key))
            {
                string strdata = PlayerPrefsX.GetString(key, string.Empty);
                if (!string.IsNullOrEmpty(strdata))
                {
                    // Each card node is read on its own. A missing node leaves that record at zero
                    // and its flags false, and CheckDailyTake is not called for it.
                    var jsonData = JSON.Parse(strdata);
                    JSONNode monthNode = jsonData[SAVE_KEY_MONTH];
                    if (monthNode != null)
                    {
                        monthSaveData.buyDay = monthNode[SAVE_KEY_BUY_DAY].AsInt;
                        monthSaveData.buyCount = monthNode[SAVE_KEY_BUY_TIMES].AsInt;
                        monthSaveData.lastTakeTime = monthNode[SAVE_KEY_DAILY_TAKE_TIME].AsInt;
                        monthSaveData.takeCount = monthNode[SAVE_KEY_TAKE_COUNT].AsInt;

                        // Owned, claimed-today and remaining days are derived from the restored
                        // record, not stored.
                        CheckDailyTake(GlobalDef.DiamondCardType.MONTH);
                    }

                    JSONNode foreverNode = jsonData[SAVE_KEY_FOREVER];
                    if (foreverNode != null)
                    {
                        foreverSaveData.buyDay = foreverNode[SAVE_KEY_BUY_DAY].AsInt;
                        foreverSaveData.buyCount = foreverNode[SAVE_KEY_BUY_TIMES].AsInt;
                        foreverSaveData.lastTakeTime = foreverNode[SAVE_KEY_DAILY_TAKE_TIME].AsInt;
                        foreverSaveData.takeCount = foreverNode[SAVE_KEY_TAKE_COUNT].AsInt;

                        CheckDailyTake(GlobalDef.DiamondCardType.FOREVER);
                    }
                }
            }
        }
    }

    public void SaveData()
    {
        if (!GlobalData.bEnableNetwork)
        {
            // Both records are written every time under one key, as a JSON object with a "month"
            // and a "forever" member.
            string key = UserDataDef.UserProName[128];            

            JSONClass jd = new JSONClass();
            JSONClass monthJd = new JSONClass();
            monthJd.Add(SAVE_KEY_BUY_DAY, new JSONData(monthSaveData.buyDay));
            monthJd.Add(SAVE_KEY_BUY_TIMES, new JSONData(monthSaveData.buyCount));
            monthJd.Add(SAVE_KEY_DAILY_TAKE_TIME, new JSONData(monthSaveData.lastTakeTime));
            monthJd.Add(SAVE_KEY_TAKE_COUNT, new JSONData(monthSaveData.takeCount));
            jd.Add(SAVE_KEY_MONTH, monthJd);

            JSONClass foreverJd = new JSONClass();
            foreverJd.Add(SAVE_KEY_BUY_DAY, new JSONData(foreverSaveData.buyDay));
            foreverJd.Add(SAVE_KEY_BUY_TIMES, new JSONData(foreverSaveData.buyCount));
            foreverJd.Add(SAVE_KEY_DAILY_TAKE_TIME, new JSONData(foreverSaveData.lastTakeTime));
            foreverJd.Add(SAVE_KEY_TAKE_COUNT, new JSONData(foreverSaveData.takeCount));
            jd.Add(SAVE_KEY_FOREVER, foreverJd);

            string strdata = jd.ToString();
            PlayerPrefsX.SetString(key, strdata);
            PlayerPrefsX.Save();
        }
    }

    /// <summary>
    /// 对月卡、钻石至尊卡的购买日期、剩余天数、每日领取天数作出检查、对会员状态数据进行修正
    /// </summary>
    /// <returns>是否需要提示领取</returns>
    public bool CheckDailyTake(GlobalDef.DiamondCardType _type)
    {
        bool bNeedTip = false;

        // Today's date at midnight. Every date comparison below is against this value.
        DateTime dateThreeDaysBefore = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);

        if (_type == GlobalDef.DiamondCardType.MONTH)
        {
            DateTime buyDate = GlobalFunc.GetMyDateTime(monthSaveData.buyDay);
            DateTime endDate = buyDate.AddDays(MONTH_DAYS);            

            // The month card is active when it was bought, fewer than 30 claims were made, and
            // today is in [buyDate, buyDate+30). Bought on day D, it is active from D to D+29 and
            // ends on D+30.
            if (monthSaveData.buyDay > 0 && 
                monthSaveData.takeCount < MONTH_DAYS && 
                dateThreeDaysBefore < endDate && 
                dateThreeDaysBefore >= buyDate) //日期检查
            {
                monthBought = true;

                DateTime takeDate = GlobalFunc.GetMyDateTime(monthSaveData.lastTakeTime);
                // Counts as claimed today when the last claim date is today or later.
                monthDailyTake = takeDate >= dateThreeDaysBefore;

                // Counted from the last claim date. Example: bought on D with five claims, the
                // last on D+4: (30-4)-1 = 25 and 30-5 = 25, so 25 is stored.
                int remianderDays = (endDate - takeDate).Days - 1;
                int takeRemainderDays = MONTH_DAYS - monthSaveData.takeCount;
                monthRemainderDays = remianderDays < takeRemainderDays ? remianderDays : takeRemainderDays;
            }
            else
            {
                monthBought = false;
                monthDailyTake = false;
                monthRemainderDays = 0;
            }

            // The result is true when the card is owned but not yet claimed today.
            bNeedTip = (monthBought && !monthDailyTake);
        }
        else if (_type == GlobalDef.DiamondCardType.FOREVER)
        {
            DateTime buyDate = GlobalFunc.GetMyDateTime(foreverSaveData.buyDay);

            // The permanent card has no end date. It stays owned once buyDay is set and not later
            // than today.
            if (foreverSaveData.buyDay > 0 && buyDate <= dateThreeDaysBefore) //日期检查                
            {
                foreverBought = true;

                DateTime takeDate = GlobalFunc.GetMyDateTime(foreverSaveData.lastTakeTime);

                foreverDailyTake = takeDate >= dateThreeDaysBefore;
            }
            else
            {
                foreverBought = false;
                foreverDailyTake = false;
            }

            bNeedTip = (foreverBought && !foreverDailyTake);
        }

        return bNeedTip;
    }    
}
