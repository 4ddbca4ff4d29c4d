using UnityEngine;

// 游戏与手机端 SDK 的桥：统计埋点、支付、音乐开关、更多游戏、退出、兑换码客服
public class AndroidScript : MonoBehaviour
{
    public static AndroidScript instance { get { return MonoInstancePool.getInstance<AndroidScript>(true); } }

    const string SDK_CLASS = "com.common.libs.GameSdk";
    AndroidJavaClass m_sdk;
    AndroidJavaClass sdk
    {
        get
        {
            if (m_sdk == null)
                m_sdk = new AndroidJavaClass(SDK_CLASS);
            return m_sdk;
        }
    }

    string payKey { get { return UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_PAYCALLBACK]; } }

    #region 统计
    public void LogEvent(string eventName, string json)
    {
        sdk.CallStatic("logEvent", eventName, json);
    }

    public void onMissionBegin(string missionId)
    {
        sdk.CallStatic("onMissionBegin", missionId);
    }

    public void onMissionCompleted(string missionId)
    {
        sdk.CallStatic("onMissionCompleted", missionId);
    }

    public void onMissionFailed(string missionId, string cause)
    {
        sdk.CallStatic("onMissionFailed", missionId, cause);
    }

    public void onPurchase(string item, string number, string price)
    {
        sdk.CallStatic("onPurchase", item, number, price);
    }

    public void onReward(string number, GlobalDef.RewordType fromType, string moneyType)
    {
        // The reward source is sent as its enum number in text form.
        sdk.CallStatic("onReward", number, ((int)fromType).ToString(), moneyType);
    }

    public void onUse(string item, string number)
    {
        sdk.CallStatic("onUse", item, number);
    }
    #endregion

    public string getUid()
    {
        return sdk.CallStatic<string>("getUid");
    }

    public string getBIDeviceId()
    {
        return sdk.CallStatic<string>("getBIDeviceId");
    }

    public bool MusicEnabled()
    {
        return sdk.CallStatic<bool>("isMusicEnabled");
    }

    public void MoreGames()
    {
        sdk.CallStatic("moreGames");
    }

    public void StartRedeemService()
    {
        sdk.CallStatic("startRedeemService", UserData.instance.guid.ToString());
    }

    // 渠道有自己的退出确认就交给渠道，否则直接退出
    public void QuitGameJudge()
    {
        if (!sdk.CallStatic<bool>("quitGameJudge"))
        {
            GlobalData.bAppQuit = true;
            Application.Quit();
        }
    }

    public void SetSdkDebugMode(bool debug)
    {
        sdk.CallStatic("setDebugMode", debug);
    }

    #region 支付
    public string GetProductShowPriceAndroid(string productId)
    {
        return sdk.CallStatic<string>("getProductShowPrice", productId);
    }

    /// <summary>
    /// 发起支付；未完成的订单记下来，被杀进程后由 CheckPay 补查
    /// </summary>
    public void pay(string goodsId, string goodsName, float price, int num, string payType, string cmIap, string ctIap, string cuIap, string cmmIap, string middleIap, string channelBilling)
    {
        // The pending order is written and flushed before the SDK call, so it survives the process
        // being killed mid-payment. It is stored as goodsId,channelBilling.
        PlayerPrefsX.SetString(payKey, goodsId + "," + channelBilling);
        PlayerPrefsX.Save();
        sdk.CallStatic("pay", goodsId, goodsName, price.ToString(), num.ToString(), payType, cmIap, ctIap, cuIap, cmmIap, middleIap, channelBilling);
        // 支付界面关闭后向 SDK 查询结果; 结果和 SDK 的回调一样在之后的帧里回来, 调用方先做完 pay 之后的事
        Invoke("CheckPay", 0f);
    }

    public void CheckPay()
    {
        // An empty value means no order is pending.
        string pending = PlayerPrefsX.GetString(payKey, string.Empty);
        if (string.IsNullOrEmpty(pending))
            return;
        string[] arr = pending.Split(',');
        // A value with no comma passes an empty billing.
        PayCallBack(arr[0], arr.Length > 1 ? arr[1] : string.Empty);
    }

    /// <summary>
    /// 订单结果：只认 SDK 查到的已支付
    /// </summary>
    public void PayCallBack(string goodsId, string iap)
    {
        // Cleared before anything else, so each stored order is queried at most once, even if
        // parsing or the query fails.
        PlayerPrefsX.SetString(payKey, string.Empty);
        int id;
        // A non-numeric goods id ends here with neither success nor failure handled.
        if (!int.TryParse(goodsId, out id))
            return;

        // The outcome depends only on this query, not on how the callback was reached.
        bool paid = sdk.CallStatic<bool>("queryPayResult", goodsId, iap);
        Debug.Log("PayCallBack " + goodsId + " paid: " + paid);
        if (paid)
            PaySuccess(id);
        else
            PayFail(id);
    }

    /// <summary>
    /// Runs the failure path for the revive id without any SDK query.
    /// </summary>
    public void TestPayCallBackFail()
    {
        PayFail(GlobalData.PAY_ID_REVIVE);
    }

    void PaySuccess(int id)
    {
        ShopManager shop = ShopManager.instance;
        ShopItem item = shop.GetItem(id);
        if (item != null)
        {
            // For shop items, the record is sent, VIP exp counted as charge money and stats
            // logged, then the goods are granted. vipExp is truncated toward zero.
            shop.SendPayRecord(id.ToString());
            ActivityData.getInstance().updateChargeMoney((int)(float)item.vipExp);
            UDStatistics.instance.AddPayData(item.GetName(), item.cocospay);
            shop.BuySuccess(id);
            return;
        }

        // isPaying is cleared here only for ids the shop doesn't list. An id matching none of the
        // cases below gets nothing else.
        shop.isPaying = false;
        // The level gift bag id is compared as text, the other ids as int.
        if (id.ToString() == GlobalData.PAY_ID_LEVEL_GIFT_BAG)
            GiftBagDataManager.LevelBagBuySuccess();
        else if (id == GlobalData.PAY_ID_LEGENDARY_WEAPON)
            shop.GetLegendaryWeapon();
        else if (id == GlobalData.PAY_ID_LEGENDARY_EQUIP)
            shop.GetLegendaryEquip();
        else if (id == GlobalData.PAY_ID_MONTH_CARD)
            DiamondCardManager.instance.BuySuccess_PayCallBack(GlobalDef.DiamondCardType.MONTH);
        else if (id == GlobalData.PAY_ID_FOREVER_CARD)
            DiamondCardManager.instance.BuySuccess_PayCallBack(GlobalDef.DiamondCardType.FOREVER);
        else if (id == GlobalData.PAY_ID_DAILY6_GIFT_BAG)
            Daily6GiftBagModel.instance.BuySuccess();
    }

    void PayFail(int id)
    {
        // 复活付费失败，恢复复活倒计时
        if (id == GlobalData.PAY_ID_REVIVE)
            UIBattleRevive.CallBack();
        // Every failure is reported to the shop, including revive.
        ShopManager.instance.BuyFail(id);
    }
    #endregion
}
