/*
 * Drives the diamond card window with a month card and a forever card. Each card's button shows a
 * buy price until the card is bought, then a daily-take prompt, then a taken label. The card state
 * lives in DiamondCardManager; Update redraws whenever its bMainUIDirty flag is set, and UpdateUI
 * clears the flag. Buying goes through ShopManager.PayThirdParty, or straight to
 * BuySuccess_PayCallBack when PayDebug is set. BuySuccess shows the diamond award and then chains
 * a pending first-charge gift and the VIP success display.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDiamondCardManager : MonoBehaviour
{
    /// <summary>
    /// Set to the card cost on each buy attempt and added as VIP experience in BuySuccess, so the
    /// value used is the one from the latest attempt.
    /// </summary>
    public float vipExp = 10;

    [SerializeField]
    private GameObject monthCard;
    [SerializeField]
    private GameObject foreverCard;
    [SerializeField]
    private UISprite bg;

    [SerializeField]
    private GameObject monthBtn;
    [SerializeField]
    private GameObject monthTaken;
    [SerializeField]
    private UILabel monthTakenLbl;
    [SerializeField]
    private UILabel monthBtnTxt;
    [SerializeField]
    private UILabel monthBtnPrice;

    [SerializeField]
    private GameObject foreverBtn;
    [SerializeField]
    private GameObject foreverTaken;
    [SerializeField]
    private UILabel foreverTakenLbl;
    [SerializeField]
    private UILabel foreverBtnTxt;
    [SerializeField]
    private UILabel foreverBtnPrice;

    [SerializeField]
    private GameObject manthCardImg_IOS;
    [SerializeField]
    private GameObject foreverCardImg_IOS;

    [SerializeField]
    private GameObject manthCardImg_ANDROID;
    [SerializeField]
    private GameObject foreverCardImg_ANDROID;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; a later Awake replaces it.
    /// </summary>
    private static UIDiamondCardManager _instance;

    //永久卡购买代码
    private string forever_cocospay = GlobalData.SHOP_ITEM_CHANNELBILLING_FOREVER_CARD;


    public static UIDiamondCardManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Shows the Android card images and hides the iOS ones.
    /// </summary>
    void Awake()
    {
        _instance = this;
        SafeGameObject.SetActiveSafe(manthCardImg_IOS, false);
        SafeGameObject.SetActiveSafe(foreverCardImg_IOS, false);
        SafeGameObject.SetActiveSafe(manthCardImg_ANDROID, true);
        SafeGameObject.SetActiveSafe(foreverCardImg_ANDROID, true);
        
    }

    void OnDestroy()
    {
        _instance = null;
    }

	// Use this for initialization
	void Start ()
	{
        // Forces the first redraw. The overseas billing code is swapped in here, before Update
        // first runs UpdateUI.
        DiamondCardManager.instance.bMainUIDirty = true;
        if (GlobalData.bOverseas)
        {
            //海外改动永久卡价格
            forever_cocospay = GlobalData.SHOP_ITEM_CHANNELBILLING_FOREVER_CARD_OVERSEA;
        }
	}

    void OnEnable()
    {
        if (GlobalData.bEnableNetwork)
        {
            // Cancels first so repeated enabling never stacks two repeating requests.
            CancelInvoke("UpdateCardState");
            InvokeRepeating("UpdateCardState", 0.0f, 300.0f);
        }

        // Month-only layout: centres the month card, hides the forever card and narrows the
        // background to 376. Nothing here restores it when the flag is off.
        if (DiamondCardManager.instance.bShowMonthOnly)
        {
            Vector3 monthPos = monthCard.transform.localPosition;
            monthPos.x = 0;
            monthCard.transform.localPosition = monthPos;
            foreverCard.SetActive(false);
            bg.width = 376;
        }
    }

    void OnDisable()
    {
        CancelInvoke("UpdateCardState");
    }

    private void UpdateCardState()
    {
        HttpMsgHandler.SendGetDiamondCardInfoReq();
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

	// Update is called once per frame
	void Update ()
	{
        if (DiamondCardManager.instance.bMainUIDirty)
        {
            UpdateUI();
        }
    }

    /// <summary>
    /// Clears the dirty flag first. Each card then falls into one of three states: not bought (buy
    /// text and price), bought but not taken today (take text and diamond amount), or taken (taken
    /// label).
    /// </summary>
    private void UpdateUI()
    {
        DiamondCardManager.instance.bMainUIDirty = false;
        if (DiamondCardManager.instance.monthBought)
        {
            if (DiamondCardManager.instance.monthDailyTake)
            {
                SafeGameObject.SetActiveSafe(monthBtn, false);
                SafeGameObject.SetActiveSafe(monthTaken, true);

                monthTakenLbl.text = string.Format(TextDataManager.GetText("DIAMOND_CARD_MONTH_TAKEN"), DiamondCardManager.instance.monthRemainderDays);
            }
            else
            {
                SafeGameObject.SetActiveSafe(monthBtn, true);
                SafeGameObject.SetActiveSafe(monthTaken, false);

                monthBtnTxt.text = TextDataManager.GetText("DIAMOND_CARD_TAKE_TEXT");
                // The diamond amounts 260 and 520 shown here match those paid out in
                // DailyTakeSuccess.
                monthBtnPrice.text = string.Format(TextDataManager.GetText("DIAMOND_CARD_TAKE_DIAMOND"), 260);
            }
        }
        else
        {
            SafeGameObject.SetActiveSafe(monthBtn, true);
            SafeGameObject.SetActiveSafe(monthTaken, false);

            monthBtnTxt.text =  TextDataManager.GetText("DIAMOND_CARD_BUY_TEXT");
            // Uses 28 as the fallback price. Overseas, the text is overwritten with the Android
            // store's display price.
            monthBtnPrice.text = TextDataManager.GetPriceText(GlobalData.SHOP_ITEM_CHANNELBILLING_MANTH_CARD,
                                                28f, "DIAMOND_CARD_BUY_PRICE");
            // update for android
            if (GlobalData.bOverseas)
            {
                string price = AndroidScript.instance.GetProductShowPriceAndroid(GlobalData.SHOP_ITEM_CHANNELBILLING_MANTH_CARD);
                monthBtnPrice.text = price;
            }
        }

        if (DiamondCardManager.instance.foreverBought)
        {
            if (DiamondCardManager.instance.foreverDailyTake)
            {
                SafeGameObject.SetActiveSafe(foreverBtn, false);
                SafeGameObject.SetActiveSafe(foreverTaken, true);

                foreverTakenLbl.text = TextDataManager.GetText("DIAMOND_CARD_FOREVER_TAKEN");
            }
            else
            {
                SafeGameObject.SetActiveSafe(foreverBtn, true);
                SafeGameObject.SetActiveSafe(foreverTaken, false);

                foreverBtnTxt.text = TextDataManager.GetText("DIAMOND_CARD_TAKE_TEXT");
                foreverBtnPrice.text = string.Format(TextDataManager.GetText("DIAMOND_CARD_TAKE_DIAMOND"), 520);
            }
        }
        else
        {
            SafeGameObject.SetActiveSafe(foreverBtn, true);
            SafeGameObject.SetActiveSafe(foreverTaken, false);

            foreverBtnTxt.text = TextDataManager.GetText("DIAMOND_CARD_BUY_TEXT");
            foreverBtnPrice.text = TextDataManager.GetPriceText(forever_cocospay,
                                                198f, "DIAMOND_CARD_BUY_PRICE");
            // update for android
            if (GlobalData.bOverseas)
            {
                string price = AndroidScript.instance.GetProductShowPriceAndroid(forever_cocospay);
                foreverBtnPrice.text = price;
            }
        }
    }

    /// <summary>
    /// Buys the card if it is not owned and takes the daily reward if not yet taken; otherwise it
    /// does nothing.
    /// </summary>
    public void OnMonthBtnClick()
    {
        if (!DiamondCardManager.instance.monthBought)
        {
            OnBuyMonth();
        }
        else
        {
            if (!DiamondCardManager.instance.monthDailyTake)
            {
                OnTakeMonth();
            }
        }
    }

    public void OnForeverBtnClick()
    {
        if (!DiamondCardManager.instance.foreverBought)
        {
            OnBuyForever();
        }
        else
        {
            if (!DiamondCardManager.instance.foreverDailyTake)
            {
                OnTakeForever();
            }
        }
    }

    /// <summary>
    /// vipExp is set right after the pay request is issued, before any result. In debug mode the
    /// purchase callback is invoked directly.
    /// </summary>
    private void OnBuyMonth()
    {
        if (!ShopManager.instance.PayDebug)
        {
            string ways = ShopManager.instance.UserPayWays;
            const int cost = 28;

            ShopManager.instance.PayThirdParty(""+GlobalData.PAY_ID_MONTH_CARD, "月卡", cost, 1, ways, "0", "0", "0", "0",
				GlobalData.SHOP_ITEM_CHANNELBILLING_MANTH_CARD, null);

            vipExp = cost;
        }
        else
        {
            vipExp = 28;

            //test code
            DiamondCardManager.instance.BuySuccess_PayCallBack(GlobalDef.DiamondCardType.MONTH);
        }
    }

    /// <summary>
    /// When offline, the daily reward is granted locally only if CheckDailyTake allows it;
    /// TakeDaily gets 0 for the month card and 1 for the forever card.
    /// </summary>
    private void OnTakeMonth()
    {
        if (GlobalData.bEnableNetwork)
        {
            HttpMsgHandler.SendDailyTakeDiamondCardReq(GlobalDef.DiamondCardType.MONTH);
        }
        else
        {
            var manager = DiamondCardManager.instance;
            if (manager.CheckDailyTake(GlobalDef.DiamondCardType.MONTH))
            {
                manager.TakeDaily(0);
            }
        }
    }

    private void OnBuyForever()
    {
        if (!ShopManager.instance.PayDebug)
        {
            string ways = ShopManager.instance.UserPayWays;
            const int cost = 198;

            ShopManager.instance.PayThirdParty(""+GlobalData.PAY_ID_FOREVER_CARD, "终身卡", cost, 1, ways, "0", "0", "0", "0",
				forever_cocospay, null);

            vipExp = cost;
        }
        else
        {
            vipExp = 198;

            //test code
            DiamondCardManager.instance.BuySuccess_PayCallBack(GlobalDef.DiamondCardType.FOREVER);
        }
    }

    private void OnTakeForever()
    {
        if (GlobalData.bEnableNetwork)
        {
            HttpMsgHandler.SendDailyTakeDiamondCardReq(GlobalDef.DiamondCardType.FOREVER);
        }
        else
        {
            var manager = DiamondCardManager.instance;
            if (manager.CheckDailyTake(GlobalDef.DiamondCardType.FOREVER))
            {
                manager.TakeDaily(1);
            }
        }
    }

    //奖励显示接口
    public void BuySuccess(GlobalDef.DiamondCardType _type)
    {
        // A month purchase awards 8600 diamonds and a forever purchase 64000.
        int num = 8600;
        if (_type == GlobalDef.DiamondCardType.FOREVER)
        {
            num = 64000;
        }

        List<SuccessItem> awards = new List<SuccessItem>();
        var item = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), num);
        awards.Add(item);
        // The callback starts the chain: first-charge gift if pending, then the VIP success
        // display.
        UIShowSuccessWindow.instance.Show(gameObject, awards.ToArray(), ShowFirstChargeAwardDelay);

        UserData.instance.addVipExp((int)vipExp);

        UpdateUI();
    }

    private void ShowFirstChargeAwardDelay()
    {
        // Invoke with zero delay runs the next step outside the window's own callback.
        Invoke("ShowFirstChargeAward", 0);
    }

    private void ShowFirstChargeAward()
    {
        // The flag is cleared before showing, so the first-charge gift is displayed once.
        if (DiamondCardManager.instance.bGetFirstChargeGift)
        {
            DiamondCardManager.instance.bGetFirstChargeGift = false;
            UIShowSuccessWindow.instance.Show(gameObject, ShopItem.GetFirstChargeGiftItems(), ShowVipAwardDelay);
        }
        else
        {
            ShowVipAwardDelay();
        }
    }

    private void ShowVipAwardDelay()
    {
        Invoke("ShowVipAward", 0);
    }

    private void ShowVipAward()
    {
        VipDataManager.instance.showBuyVipSuccess();
    }

    //每日领取奖励显示接口
    public void DailyTakeSuccess(GlobalDef.DiamondCardType _type)
    {
        // A month daily take pays 260 diamonds and a forever daily take 520. Unlike BuySuccess, it
        // adds no VIP experience and chains no further windows.
        int num = 260;
        if (_type == GlobalDef.DiamondCardType.FOREVER)
        {
            num = 520;
        }

        List<SuccessItem> awards = new List<SuccessItem>();
        var item = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), num);
        awards.Add(item);
        UIShowSuccessWindow.instance.Show(gameObject, awards.ToArray());

        UpdateUI();
    }
}
