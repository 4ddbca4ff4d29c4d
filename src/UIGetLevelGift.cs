/*
 * Shows the level gift panel. It fills a grid with one cell per id from StaticLevel_gift and
 * switches between the bought and not-bought scroll views. While the gift is unbought, it shows
 * buy buttons and price labels chosen by the shop kind. OnEnable stores this instance in
 * GiftBagDataManager.UILevelGift and refreshes the view. The buy handlers start a payment through
 * ShopManager, or with PayDebug call GiftBagDataManager.LevelBagBuySuccess directly, and record
 * the price in vipExp. BuySuccess refreshes the panel, shows a success window and adds vipExp as
 * VIP experience, then a callback chain shows the first-charge award window when that flag is set
 * and finally the VIP purchase result.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIGetLevelGift : MonoBehaviour {

    /// <summary>
    /// These prices feed both the price-text lookup and the payment calls. Which one applies
    /// depends on the shop kind and on ShopManager.bUseIphoneKind, and the price of a started
    /// purchase is copied into vipExp.
    /// </summary>
    private const float PRICE_SHORTMSG = 10.0f;
    private const float PRICE_THIRDPARTY = 8.0f;
	private const float PRICE_THIRDPARTY_IOS  = 12.0f;

    public GameObject ItemCell;
    public UIGrid grid;
    public UILabel LabelLevel;

    // 背景
    public UISprite ScrollBack;
    public GameObject ScrollBought;
    public GameObject ScrollBuy;
    public GameObject BuyArea;
    public GameObject RestoreBtn;  // 还原按钮
    public GameObject CancelBtn;  // 取消按钮

    [SerializeField]
    private UILabel shotMsgPrice;

    [SerializeField]
    private UILabel thirdpartyPrice;

    [SerializeField]
    private GameObject sign;

    [SerializeField]
    private UILabel signNum;

    [SerializeField]
    private GameObject buyOneObj;

    [SerializeField]
    private GameObject buyTowObj;

    [SerializeField]
    private UILabel price;

    /// <summary>
    /// Holds the cells created by the first UpdateUI call. Later calls reuse them and only refresh
    /// their buttons, so the cell count stays at the length allID had at that first call.
    /// </summary>
    private List<GameObject> Cells = new List<GameObject>();
    /// <summary>
    /// Price of the purchase most recently started from this panel, added to VIP experience as an
    /// int in BuySuccess. It stays 10 until a buy handler sets it, and the PayDebug branches leave
    /// it unchanged.
    /// </summary>
    public float vipExp = 10.0f;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnEnable()
    {
        // Publishes this panel through the static field on every enable, then rebuilds the view
        // from the current bought state.
        GiftBagDataManager.UILevelGift = this;
        UpdateUI();

        // The analytics event with action "open" is logged only while the gift is unbought.
        bool bought = GiftBagDataManager.instance.HasBoughtLevelGift();
        if (!bought)
        {
            SimpleJson.JsonObject jsonObjectOpen = new SimpleJson.JsonObject();
            jsonObjectOpen.Add("gift_name", "等级礼包");
            jsonObjectOpen.Add("gift_price", PRICE_THIRDPARTY_IOS.ToString());
            jsonObjectOpen.Add("gift_action", "open");
            AndroidScript.instance.LogEvent("payCheck", jsonObjectOpen.ToString());
        }
    }

    void OnDisable()
    {
        if (MainMenuManager.instance)
        {
            // On close, the level-gift menu icon's new-message flag is set from CanGetLevelGift.
            // The null check skips this when no menu manager instance exists.
            MainMenuManager.instance.setNewMsg((int)GlobalDef.MenuIcon.LevelGift, GiftBagDataManager.instance.CanGetLevelGift());
        }
    }

    public void UpdateUI()
    {
        bool bought = GiftBagDataManager.instance.HasBoughtLevelGift();

        // This has to run before the cells are touched. It reparents the grid under the scroll
        // view for the current state and returns that view, which each cell is then given.
        UIScrollView scrollView = ResizeScrollView(bought);

        UILevelGiftCell firstCell = null;
        LabelLevel.text = string.Format("(Lv.{0})", UserData.instance.level);

        int[] ids = StaticLevel_gift.Instance().allID;
        int len = ids.Length;
        // The first call instantiates one cell per id. Later calls only run UpdateButton on the
        // existing cells, so each cell is bound to its id once and allID is not read again.
        if (Cells.Count > 0)
        {
            foreach (GameObject cellObj in Cells)
            {
                UILevelGiftCell uiCell = cellObj.GetComponent<UILevelGiftCell>();
                uiCell.UpdateButton();
                uiCell.SetScrollView(scrollView);
                // Remembers the first cell in grid order whose canGet is true so it can be
                // scrolled into view after the loop. When no cell can be claimed, nothing scrolls.
                if (uiCell.canGet && firstCell == null)
                {
                    firstCell = uiCell;
                }
            }
        }
        else
        {
            for (int i = 0; i < len; i++)
            {
                GameObject cellObj = (GameObject)Instantiate(ItemCell, Vector3.zero, Quaternion.identity);
                grid.AddChild(cellObj.transform);
                cellObj.transform.localScale = Vector3.one;
                cellObj.SafeSetActive(true);
                UILevelGiftCell uiCell = cellObj.GetComponent<UILevelGiftCell>();
                // The cell is bound to its id before SetScrollView and before canGet is read, so
                // canGet reflects that id.
                uiCell.UpdateUI(ids[i]);
                Cells.Add(cellObj);
                uiCell.SetScrollView(scrollView);
                if (uiCell.canGet && firstCell == null)
                {
                    firstCell = uiCell;
                }
            }
        }
        if (firstCell)
        {
            firstCell.MakeSureInView();
        }

        
        // The key joins the level-gift property name with the level gift pay id. It is written as
        // 1 only when absent, so an existing value is never overwritten.
        string lastKey = UserDataDef.UserProName[UserDataProType.LevelGift] + GlobalData.PAY_ID_LEVEL_GIFT_BAG;

        if (!PlayerPrefsX.hasKey(lastKey))
        {
            PlayerPrefsX.SetInt(lastKey, 1);
        }

        if (!bought)
        {
            // Shop kind 2 shows buyTowObj alone and leaves the price label untouched. Any other
            // kind shows buyOneObj.
            int iShopKind = ShopManager.instance.GetShopKind();
            bool bOverseasOnly = iShopKind == 2;
            buyOneObj.SafeSetActive(!bOverseasOnly);
            buyTowObj.SafeSetActive(bOverseasOnly);
            if (shotMsgPrice)
            {
                shotMsgPrice.text = TextDataManager.GetPriceText(GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT, PRICE_SHORTMSG, "UI_TEXT_RMB_BUY3");
            }
            if (thirdpartyPrice)
            {
                thirdpartyPrice.text = TextDataManager.GetPriceText(GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT, PRICE_THIRDPARTY, "UI_TEXT_RMB_BUY4");
                // In overseas builds the store price from AndroidScript replaces the fixed-price
                // text. A null result keeps the text from GetPriceText.
                if (GlobalData.bOverseas)
                {
                    string tempThirdparty = AndroidScript.instance.GetProductShowPriceAndroid(GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT);
                    if (tempThirdparty != null)
                    {
                        thirdpartyPrice.text = tempThirdparty;
                    }
                }
             }
             if (price)
             {
                 // Kind 0 shows the short-message price of 10. Kind 1 shows 12 when bUseIphoneKind
                 // is set and otherwise 8, or the store price overseas. Kind 2 and any other value
                 // leave the label as it was.
                 switch (iShopKind)
                 {
                    case 0:
                        price.text = TextDataManager.GetPriceText(GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT, PRICE_SHORTMSG, "SHOP_LEVEL_GIFT_PRICE");
                        break;
                    case 1:
                        if (ShopManager.instance.bUseIphoneKind)
                        {
                            price.text = TextDataManager.GetPriceText(GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT, PRICE_THIRDPARTY_IOS, "SHOP_LEVEL_GIFT_PRICE");
                        }
                        else
                        {
                            price.text = TextDataManager.GetPriceText(GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT, PRICE_THIRDPARTY, "SHOP_LEVEL_GIFT_PRICE");
                            if (GlobalData.bOverseas)
                            {
                                string temp = AndroidScript.instance.GetProductShowPriceAndroid(GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT);
                                if (temp != null)
                                {
                                    price.text = temp;
                                }
                            }
                        }
                        break;
                    case 2:
                        break;
                 }                
             }

            // While unbought, the cancel button is shown and the restore button hidden. The bought
            // path touches neither.
            ShowRestoreBtn(false);
        }
    }


	// 还是显示取消按钮
	private void ShowRestoreBtn(bool bShown) {

		// The two buttons are exclusive: true shows RestoreBtn and hides CancelBtn, false does the
		// reverse. A missing reference is skipped.
		if (CancelBtn) {
			CancelBtn.SafeSetActive(!bShown);
		}

		if (RestoreBtn) {
			RestoreBtn.SafeSetActive(bShown);
		}
	}

    /// <summary>
    /// 返回应该显示的ScrollView
    /// </summary>
    private UIScrollView ResizeScrollView(bool bought)
    {
        UIScrollView scroll = null;
        
        // Exactly one of the two scroll areas is active, and the buy area is shown only while
        // unbought. The background height is 510 when bought and 448 otherwise.
        ScrollBought.SafeSetActive(bought);
        ScrollBuy.SafeSetActive(!bought);
        BuyArea.SafeSetActive(!bought);

        if (bought)
        {
            ScrollBack.height = 510;
            // The same grid is moved between the two scroll views, so its cells follow into
            // whichever view is shown.
            grid.transform.parent = ScrollBought.transform;
            scroll = ScrollBought.GetComponent<UIScrollView>();
        }
        else
        {
            ScrollBack.height = 448;
            grid.transform.parent = ScrollBuy.transform;
            scroll = ScrollBuy.GetComponent<UIScrollView>();
        }

        return scroll;
    }

    // 点击购买按钮
    public void OnClickBuy()
    {
        // With PayDebug set, no payment is made and LevelBagBuySuccess is called directly, leaving
        // vipExp as it was.
        if (!ShopManager.instance.PayDebug)
        {
            int shopKind = ShopManager.instance.GetShopKind();

            // The third-party kind pays 12 on the iPhone-kind path and 8 otherwise. Shopfirst and
            // Overseas both pay the short-message price of 10 through the first entry of PayTypes.
            // Any other kind starts no payment.
            switch (shopKind)
            {
                case (int)GlobalDef.ShopIndex.Thirdparty:
                    // 第三方支付
                    string payTypeThirdparty = ShopManager.instance.UserPayWays;

                    if (ShopManager.instance.bUseIphoneKind)
                    {
                        ShopManager.instance.PayThirdParty(string.Empty + GlobalData.PAY_ID_LEVEL_GIFT_BAG, "成长礼包", PRICE_THIRDPARTY_IOS, 1, payTypeThirdparty, "6", "TOOL6", "006", "006", GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT);
                        // vipExp is set right after the payment call, before any result is known,
                        // so a later BuySuccess grants VIP experience for this price.
                        vipExp = PRICE_THIRDPARTY_IOS;
                    }
                    else
                    {
                        ShopManager.instance.PayThirdParty(string.Empty + GlobalData.PAY_ID_LEVEL_GIFT_BAG, "成长礼包", PRICE_THIRDPARTY, 1, payTypeThirdparty, "6", "TOOL6", "006", "006", GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT);
                        vipExp = PRICE_THIRDPARTY;
                    }
                    // The "payCheck" buy event, tagged as coming from the main menu, is logged
                    // only on the third-party branch.
                    SimpleJson.JsonObject jsonObjectT = new SimpleJson.JsonObject();
                    jsonObjectT.Add("gift_name", "等级礼包");
                    jsonObjectT.Add("gift_price", PRICE_THIRDPARTY_IOS.ToString());
                    jsonObjectT.Add("gift_action", "buy");
                    jsonObjectT.Add("gift_from", "mainmenu");
                    AndroidScript.instance.LogEvent("payCheck", jsonObjectT.ToString());
                    break;
                case (int)GlobalDef.ShopIndex.Shopfirst:
                case (int)GlobalDef.ShopIndex.Overseas:
                    string payTypeMoney = ShopManager.instance.PayTypes[0];
                    ShopManager.instance.Pay(string.Empty + GlobalData.PAY_ID_LEVEL_GIFT_BAG, "成长礼包", PRICE_SHORTMSG, 1, payTypeMoney, "6", "TOOL6", "006", "006", GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT);
                    vipExp = PRICE_SHORTMSG;
                    break;
            }
        }
        else
        {
            GiftBagDataManager.LevelBagBuySuccess();
        }
    }

    /// <summary>
    /// Pays through the third-party channel at 8 regardless of the shop kind, and sets vipExp to 8.
    /// </summary>
    public void OnClickBuyThirdparty()
    {
        if (!ShopManager.instance.PayDebug)
        {
            string payTypeThirdparty = ShopManager.instance.UserPayWays;
            ShopManager.instance.PayThirdParty(string.Empty + GlobalData.PAY_ID_LEVEL_GIFT_BAG, "成长礼包", PRICE_THIRDPARTY, 1, payTypeThirdparty, "6", "TOOL6", "006", "006", GlobalData.SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT);
            vipExp = PRICE_THIRDPARTY;
        }
        else
        {
            GiftBagDataManager.LevelBagBuySuccess();
        }
    }

    // 购买成功
    public void BuySuccess()
    {
        // Refreshes the panel from the current bought state before the success window opens over
        // this panel's parent.
        UpdateUI();
        // 弹出提示框
        List<SuccessItem> items = new List<SuccessItem>();

        UIShowSuccessWindow.instance.showGiftTips = true;
        SuccessItem item = new SuccessItem("main_city_34", TextDataManager.GetText("SHOP_LEVEL_GIFT_NAME"), 0, SuccessItem.AtlasType.MainCity);
        items.Add(item);
        UIShowSuccessWindow.instance.Show(transform.parent.gameObject, items.ToArray(), AfterShowSuccessDelay);

        // vipExp is truncated to an int, so 12.0 grants 12 experience. After that the level gift
        // flag is set and the menu effect hidden.
        UserData.instance.addVipExp((int)vipExp);

        GiftBagDataManager.instance.haveLevelGift = true;
        MainMenuManager.instance.hideLevelGiftEffect();
    }

    private void AfterShowSuccessDelay()
    {
        // When the first-charge flag is set, the award is granted and its window is opened through
        // Invoke with zero delay rather than inside this callback. Otherwise the VIP result is
        // shown at once.
        if (FirstChargeGiftManager.instance.bFirstCharge)
        {
            // 首冲赠送时，特殊处理
            ShopItem.GiveFirstChargeAward();
            // Invoke finds the method by its name string, so renaming AfterShowSuccess would
            // silently stop this call.
            Invoke("AfterShowSuccess", 0.0f);
        }
        else
        {
            updateVIP();
        }
    }

    private void AfterShowSuccess()
    {
        // Shows the first-charge gift items. The callback defers updateVIP the same way, so the
        // VIP result appears after both windows.
        UIShowSuccessWindow.instance.Show(transform.parent.gameObject, ShopItem.GetFirstChargeGiftItems(), updateVIPDelay);
    }

    private void updateVIPDelay()
    {
        Invoke("updateVIP", 0.0f);
    }

    private void updateVIP()
    {
         VipDataManager.instance.showBuyVipSuccess();
    }
}
