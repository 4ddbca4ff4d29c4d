/*
 * Shop list item for gift bags, plus a small cell that shows one gift's icon, name and count.
 * UIGiftBagItem is filled by one of four entry points: UpdateUI for a normal ShopManager item,
 * UpdateDiamondGrowUI, UpdateCornucopiaUI and UpdateDaily6UI. Each sets m_giftItemType, rebinds
 * the buy button to OnClick and toggles the shared labels, image, texture and price widgets.
 * OnClick then routes by that type. Normal items buy through ShopManager with a money or
 * third-party cost, diamond-grow and cornucopia bags buy after an optional diamond confirmation,
 * and the daily bag starts a third-party payment. Normal items with a time limit run a one-second
 * countdown that removes the gift when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGiftBagItem : UIBaseItem
{
    public UILabel LabelName;
    public UISprite ImgBag;
    public UITexture textureBag;
    public UILabel LabelDesc;
    public UIGrid descGrid;
    public List<UILabel> LabelDescList = new List<UILabel>();

    public UILabel LabelCost;
    public GameObject ButtonBuy;

    // 倒计时
    public UILabel timeLimit;

    /// <summary>
    /// Chosen in UpdateUI: true only in the Shopfirst shop and for items with a non-zero money
    /// cost. It selects both the price shown and the CostType that Buy passes.
    /// </summary>
    private bool bIsShotMsg = true;

	/// <summary>
	/// NGUI colour tag placed before the item name in GetStrWithColor and closed there by "[-]".
	/// </summary>
	private string ITEM_COLOR = "[FCBE12]" ;
    /// <summary>
    /// An entry splits on either '*' or 'X', so "A*5" and "AX5" both give two parts.
    /// </summary>
    char[] splitChars = new char[] { '*', 'X' };

    /// <summary>
    /// Set by whichever update method ran last, and read by OnClick to pick the purchase path.
    /// </summary>
    enum GIFT_ITEM_TYPE
    {
        NORMAL = 0,
        DIAMOND_GROW = 1,
        CORNUCOPIA = 2,
        DAILY6 = 3,
    }

    private GIFT_ITEM_TYPE m_giftItemType = GIFT_ITEM_TYPE.NORMAL;
    public GameObject diamondObj;
    public UILabel diamondPrice;

    bool bTimeLimit;

    /// <summary>
    /// timeEnd is the item's timeEnd divided by 1000 and is compared with
    /// GlobalFunc.getNowTimestamp on each tick. startTime is overwritten every tick and only holds
    /// the last reading.
    /// </summary>
    long timeEnd;
    long startTime;

    [SerializeField]
    private UILabel cornucopiaTip;

    public override bool UpdateUI(int id, int index)
    {
        
        // Resets to NORMAL and hides the diamond price, so an item that last showed a diamond bag
        // displays as a normal item again.
        m_giftItemType = GIFT_ITEM_TYPE.NORMAL;        
        if (diamondObj)
        {
            diamondObj.SafeSetActive(false);
        }

        // The handler is assigned rather than added, so repeated refreshes leave a single click
        // handler.
        UIEventListener.Get(ButtonBuy).onClick = OnClick;

        itemId = id;

        ShopItem item = ShopManager.instance.GetItem(id);
		// cocospay holds the item's billing code. It also keys the price text and the store-price
		// lookup below.
		cocospay = item.cocospay;

        ImgBag.gameObject.SafeSetActive(true);
        ImgBag.name = item.icon;
        if (textureBag)
        {
            textureBag.gameObject.SafeSetActive(false);
        }
        ImgBag.spriteName = item.icon;
        LabelName.text = item.GetName();
        SetDesc2(item.GetDesc());

        GlobalDef.ShopIndex type = ShopManager.instance.GetCurShopIndex();
        // For example, in the Shopfirst shop an item with cost 6 shows and buys at 6. With cost 0,
        // or in any other shop, costThirdparty is used.
        bIsShotMsg = (type == GlobalDef.ShopIndex.Shopfirst) && ((float)item.cost != 0);

        float price = (float)(bIsShotMsg ? item.cost : item.costThirdparty);

        LabelCost.gameObject.SafeSetActive(true);

        // On the IsCT channel the price text is keyed by item.iap and there is no store lookup.
        // Elsewhere it is keyed by cocospay and, overseas, replaced by the store price when one is
        // returned.
        if (ChannelMgr.GetInstance().IsCT())
        {
            LabelCost.text = TextDataManager.GetPriceText(item.iap, price, "UI_TEXT_RMB_BUY");
        }
        else
        {
            LabelCost.text = TextDataManager.GetPriceText(item.cocospay, price, "UI_TEXT_RMB");
            if (GlobalData.bOverseas)
            {
                string temp = AndroidScript.instance.GetProductShowPriceAndroid(item.cocospay);
                if (temp != null)
                {
                    LabelCost.text = temp;
                }
            }
        }

        // 标记
        UpdateMark(item.markType, item.markTxt);
        // 限时标记
        bTimeLimit = item.bTimeLimit;
        // Cancels any countdown left from a previous item before deciding whether to start a new
        // one, so a reused item never runs two timers.
        CancelInvoke("UpdateTimeLimit");
        if (timeLimit)
        {
            timeLimit.gameObject.SafeSetActive(bTimeLimit);
            if (bTimeLimit)
            {
                timeEnd = item.timeEnd / 1000;

                // Called once so the label is filled straight away, before the repeating call
                // takes over once a second.
                UpdateTimeLimit();

                startTime = GlobalFunc.getNowTimestamp();
                InvokeRepeating("UpdateTimeLimit", 0.0f, 1.0f);
            }
        }

        return true;
    }

    void UpdateTimeLimit()
    {
        if (timeLimit && bTimeLimit)
        {
            startTime = GlobalFunc.getNowTimestamp();

            // Worked example: 3725 seconds left gives 3725/3600 = 1 hour with remainder 125, then
            // 125/60 = 2 minutes and 5 seconds, shown as "1:02:05". Hours are not padded or capped
            // at 24.
            long duration = timeEnd - startTime;

            if (duration > 0)
            {
                long hour = duration / 3600;
                duration = duration % 3600;

                long minus = duration / 60;
                duration = duration % 60;

                long second = duration;

                var strTime = string.Format("{0}:{1:D2}:{2:D2}", hour, minus, second);
                timeLimit.text = strTime;
            }
            else
            {
                // 从外部删除掉礼包
                GiftBagDataManager.instance.Remove(itemId);
                // The gift is removed, the icon refreshed and the repeat cancelled together, so
                // later ticks do not repeat the removal.
                MainMenuManager.instance.refreshGiftIcon();    
                CancelInvoke("UpdateTimeLimit");
            }

        }

    }

    public void OnClick(GameObject go)
    {
        // Unknown values fall back to Buy, the same as NORMAL.
        switch (m_giftItemType)
        {
            case GIFT_ITEM_TYPE.NORMAL:
                Buy();
                break;
            case GIFT_ITEM_TYPE.DIAMOND_GROW:
                BuyDiamondGrow();
                break;
            case GIFT_ITEM_TYPE.CORNUCOPIA:
                BuyCornucopia();
                break;
            case GIFT_ITEM_TYPE.DAILY6:
                BuyDaily6();
                break;
            default:
                Buy();
                break;
        }   
    }

    void Buy()
    {
		print("wwww event onclick buy");
        // Uses the cost type chosen in UpdateUI. It then logs a "payCheck" buy event from the
        // shop, with costThirdparty as the logged price.
        if (bIsShotMsg)
        {
            ShopManager.instance.Buy(this.itemId, CostType.Money);
        }
        else
        {
            ShopManager.instance.Buy(this.itemId, CostType.Thirdparty);
        }

        // The item is fetched again by itemId to supply the event's name and price.
        ShopItem item = ShopManager.instance.GetItem(this.itemId);

        SimpleJson.JsonObject jsonObject = new SimpleJson.JsonObject();
        jsonObject.Add("gift_name", item.name);
        jsonObject.Add("gift_price", item.costThirdparty.ToString());
        jsonObject.Add("gift_action", "buy");
        jsonObject.Add("gift_from", "shop");
        AndroidScript.instance.LogEvent("payCheck", jsonObject.ToString());
    }




    /// <summary>
    /// Fills labels from the top: line i of the trimmed description goes to label i, extra labels
    /// are hidden and lines beyond the label count are dropped. A null description leaves every
    /// label untouched.
    /// </summary>
    void SetDesc(string desc)
    {

        if (desc != null)
        {
            desc = desc.Trim();
            var descs = desc.Split('\n');

            for (int i = 0; i < LabelDescList.Count; i ++)
            {
                UILabel labelDesc = LabelDescList[i];
                if (i < descs.Length)
                {
                    labelDesc.gameObject.SafeSetActive(true);

                    string desc0 = descs[i];

					labelDesc.text = GetStrWithColor(desc0);
                }
                else
                {
                    labelDesc.gameObject.SafeSetActive(false);
                }
            }

            if (descGrid)
            {
                descGrid.Reposition();
            }
        }
    }

    void SetDesc2(string desc)
    {
        if (desc != null)
        {
            desc = desc.Trim();
            var descs = desc.Split('\n');
            int offset = LabelDescList.Count - descs.Length;

            for (int i = 0; i < LabelDescList.Count; i++)
            {
                UILabel labelDesc = LabelDescList[i];
                if (i >= offset)
                {
                    labelDesc.gameObject.SafeSetActive(true);

                    string desc0 = descs[i - offset];

                    labelDesc.text = GetStrWithColor(desc0);
                }
                else
                {
                    labelDesc.gameObject.SafeSetActive(false);
                }
            }
        }

        // The cornucopia tip is hidden even when the description is null.
        if (cornucopiaTip)
        {
            cornucopiaTip.gameObject.SafeSetActive(false);
        }

    }


    string GetStrWithColor(string oneStr)
    {
        // Only an exactly two-part split is reformatted, so "A*5" becomes the coloured "A"
        // followed by "X5". Any other part count, such as a name that itself contains an X, is
        // returned unchanged.
        string[] items = oneStr.Split(splitChars);
        if (items.Length == 2)
        {
            return string.Format("{0}{1}[-]X{2}", ITEM_COLOR, items[0], items[1]);
        }
        return oneStr;
    }



    public override void UpdateDiamondGrowUI()
    {
        // Shows the current step of ShopManager.diamondGrowGiftBag. When GetCurData returns null,
        // the image, name and descriptions keep their previous state, but the cost label is still
        // hidden and the diamond widget shown with its old price.
        m_giftItemType = GIFT_ITEM_TYPE.DIAMOND_GROW;

        DiamondGrowGiftBagModel bag = ShopManager.instance.diamondGrowGiftBag;
        DiamondGrowGiftBagItem item = bag.GetCurData();

        if (item != null)
        {
            UIEventListener.Get(ButtonBuy).onClick = OnClick;

            ImgBag.gameObject.SafeSetActive(false);
            if (textureBag)
            {
                textureBag.gameObject.SafeSetActive(true);
                Texture tp = PrefabManager.Instance().GetTexture("Png/UIBigImg", "shop_43_6");
                textureBag.mainTexture = tp;
            }
            LabelName.text = TextDataManager.GetText("SHOP_DIAMOND_GROW_GIFT_BAG_NAME");

            // Every label but the last is hidden, and the last shows the description with the item
            // count, so LabelDescList must hold at least one label.
            for (int i = 0; i < LabelDescList.Count - 1; i++)
            {
                UILabel labelDesc = LabelDescList[i];
                labelDesc.gameObject.SafeSetActive(false);
            }

            if (cornucopiaTip)
            {
                cornucopiaTip.gameObject.SafeSetActive(false);
            }

            UILabel labelDesc0 = LabelDescList[LabelDescList.Count - 1];
            labelDesc0.gameObject.SafeSetActive(true);
            string str= string.Format(TextDataManager.GetText("SHOP_DIAMOND_GROW_GIFT_BAG_DESC"), item.ItemCount);
            labelDesc0.text = GetStrWithColor(str);
            

            
        }

        // 标记
        if (this.Mark != null)
        {
            this.Mark.gameObject.SafeSetActive(false);
        }
        LabelCost.gameObject.SafeSetActive(false);

        if (diamondObj)
        {
            diamondObj.SafeSetActive(true);
        }

        if (diamondPrice && item != null)
        {
            diamondPrice.text = item.Price.ToString();
        }

        // This variant never counts down. Cancelling stops a countdown left running from a normal
        // item.
        bTimeLimit = false;
        CancelInvoke("UpdateTimeLimit");
        if (timeLimit)
        {
            timeLimit.gameObject.SafeSetActive(bTimeLimit);
        }
    }

    void BuyDiamondGrow()
    {
        DiamondGrowGiftBagModel bag = ShopManager.instance.diamondGrowGiftBag;
        DiamondGrowGiftBagItem item = bag.GetCurData();
        if (item != null)
        {
            // With bNeedConfirmByPayDiamond set, a yes/no tip showing the price appears and its
            // confirm callback defers the purchase through Invoke. Otherwise the bag is bought at
            // once.
            if (ShopManager.bNeedConfirmByPayDiamond)
            {
                string str = string.Format(TextDataManager.GetText("Tip_PayByDiamond"), item.Price);
                UITipManager.instance.ShowAreYouSure(null, str, OnBuyDiamondGrowConfirmDelay, null);
            }
            else
            {
                OnBuyDiamondGrowConfirm();
            }
        }
    }

    void OnBuyDiamondGrowConfirmDelay()
    {
        Invoke("OnBuyDiamondGrowConfirm", 0.0f);
    }

    void OnBuyDiamondGrowConfirm()
    {
        // GetCurData is read again at confirmation, so the step current at that moment is the one
        // bought. The gift icon is refreshed even when there is no step.
        DiamondGrowGiftBagModel bag = ShopManager.instance.diamondGrowGiftBag;
        DiamondGrowGiftBagItem item = bag.GetCurData();
        if (item != null)
        {
            bag.Buy();
        }

        MainMenuManager.instance.refreshGiftIcon();
    }

    public override void UpdateCornucopiaUI()
    {
        m_giftItemType = GIFT_ITEM_TYPE.CORNUCOPIA;

        CornucopiaGiftBagModel bag = CornucopiaGiftBagModel.instance;

        UIEventListener.Get(ButtonBuy).onClick = OnClick;

        ImgBag.gameObject.SafeSetActive(false);
        if (textureBag)
        {
            textureBag.gameObject.SafeSetActive(true);

            Texture tp = PrefabManager.Instance().GetTexture("Png/UIBigImg", "shop_43_7");
            textureBag.mainTexture = tp;
        }

        LabelName.text = TextDataManager.GetText("SHOP_CORNUCOPIA_NAME");

        // All description labels are hidden and the cornucopia tip shows the text instead.
        for (int i = 0; i < LabelDescList.Count; i++)
        {
            UILabel labelDesc = LabelDescList[i];
            labelDesc.gameObject.SafeSetActive(false);
        }

        // 标记
        if (this.Mark != null)
        {
            this.Mark.gameObject.SafeSetActive(false);
        }

        if (cornucopiaTip)
        {
            cornucopiaTip.text = TextDataManager.GetText("UI_SHOP_CORNUCOPIA_DESC");
            cornucopiaTip.gameObject.SafeSetActive(true);
        }

        LabelCost.gameObject.SafeSetActive(false);

        if (diamondObj)
        {
            diamondObj.SafeSetActive(true);
        }

        if (diamondPrice)
        {
            // The displayed price is the model's PRICE cast to int.
            int integerPrice = (int)CornucopiaGiftBagModel.instance.PRICE;
            diamondPrice.text = integerPrice.ToString();
        }

        bTimeLimit = false;
        CancelInvoke("UpdateTimeLimit");
        if (timeLimit)
        {
            timeLimit.gameObject.SafeSetActive(bTimeLimit);
        }
    }

    void BuyCornucopia()
    {
        // Same confirmation flow as the diamond-grow bag: the tip's confirm defers the purchase
        // through Invoke, otherwise it buys at once.
        if (ShopManager.bNeedConfirmByPayDiamond)
        {
            CornucopiaGiftBagModel bag = CornucopiaGiftBagModel.instance;
            string str = string.Format(TextDataManager.GetText("Tip_PayByDiamond"), CornucopiaGiftBagModel.instance.PRICE);
            UITipManager.instance.ShowAreYouSure(null, str, OnBuyCornucopiaConfirmDelay, null);
        }
        else
        {
            OnBuyCornucopiaConfirm();
        }
    }

    void OnBuyCornucopiaConfirmDelay()
    {
        Invoke("OnBuyCornucopiaConfirm", 0.0f);
    }

    void OnBuyCornucopiaConfirm()
    {
        CornucopiaGiftBagModel bag = CornucopiaGiftBagModel.instance;
        bag.Buy();
    }

    public override void UpdateDaily6UI()
    {
        m_giftItemType = GIFT_ITEM_TYPE.DAILY6;

        // The daily bag uses a fixed billing code and sprite instead of a ShopManager item. Its
        // price label follows the same channel and overseas rules as UpdateUI, keyed by that code.
        cocospay = GlobalData.SHOP_ITEM_CHANNELBILLING_DAILY6_GIFT;
        Daily6GiftBagModel bag = Daily6GiftBagModel.instance;

        UIEventListener.Get(ButtonBuy).onClick = OnClick;

        ImgBag.gameObject.SafeSetActive(true);
        ImgBag.spriteName = "LB_03";

        if (textureBag)
        {
            textureBag.gameObject.SafeSetActive(false);
        }

        LabelName.text = TextDataManager.GetText("SHOP_DAILY6_NAME");
        int integerPrice = (int)bag.PRICE;
        diamondObj.SafeSetActive(false);
        LabelCost.gameObject.SafeSetActive(true);

        if (ChannelMgr.GetInstance().IsCT())
        {
            LabelCost.text = TextDataManager.GetPriceText(GlobalData.SHOP_ITEM_CHANNELBILLING_DAILY6_GIFT, integerPrice, "UI_TEXT_RMB_BUY");
        }
        else
        {
            LabelCost.text = TextDataManager.GetPriceText(GlobalData.SHOP_ITEM_CHANNELBILLING_DAILY6_GIFT, integerPrice, "UI_TEXT_RMB");
            if (GlobalData.bOverseas)
            {
                string temp = AndroidScript.instance.GetProductShowPriceAndroid(GlobalData.SHOP_ITEM_CHANNELBILLING_DAILY6_GIFT);
                if (temp != null)
                {
                    LabelCost.text = temp;
                }
            }
        }

        int idx = 0;
        // Hides all but the last three labels, then fills those three in order with the diamond
        // award, the gold award and a material. LabelDescList must therefore hold at least three
        // labels.
        for (; idx < LabelDescList.Count - 3; idx++)
        {
            UILabel labelDesc = LabelDescList[idx];
            labelDesc.gameObject.SafeSetActive(false);
        }

        // 钻石
        UILabel labelDesc1 = LabelDescList[idx++];
        labelDesc1.gameObject.SafeSetActive(true);
        string tempStr = string.Format(TextDataManager.GetText("UI_TEXT_PVP_SHOP_ITEM_NAME_DIAMOND"), Daily6GiftBagModel.instance.awardDiamond);
        labelDesc1.text = GetStrWithColor(tempStr);

        // 金币
        labelDesc1 = LabelDescList[idx++];
        labelDesc1.gameObject.SafeSetActive(true);
        tempStr = string.Format(TextDataManager.GetText("UI_TEXT_PVP_SHOP_ITEM_NAME_GOLD"), Daily6GiftBagModel.instance.awardGold);
        labelDesc1.text = GetStrWithColor(tempStr);

        // 材料
        labelDesc1 = LabelDescList[idx++];
        labelDesc1.gameObject.SafeSetActive(true);
        // The appended "*2" lets GetStrWithColor colour the material name and show it as "X2".
        tempStr = TextDataManager.GetText("UI_TEXT_MATERIAL_L4") + "*2" ;
        labelDesc1.text = GetStrWithColor(tempStr);

        // 标记
        if (this.Mark != null)
        {
            this.Mark.gameObject.SafeSetActive(false);
        }

        bTimeLimit = false;
        CancelInvoke("UpdateTimeLimit");
        if (timeLimit)
        {
            timeLimit.gameObject.SafeSetActive(bTimeLimit);
        }

        if (cornucopiaTip)
        {
            cornucopiaTip.gameObject.SafeSetActive(false);
        }

    }

    void BuyDaily6()
    {
        // The item name for the payment call is requested in the CN language, whatever the display
        // language.
        string itemName = TextDataManager.GetText("SHOP_DAILY6_NAME", null, TextDataManager.LANGUAGE.CN);
        int price = Daily6GiftBagModel.instance.PRICE;

        // With PayDebug set, no payment starts and the model's BuySuccess(true) is called
        // directly.
        if (!ShopManager.instance.PayDebug)
        {
            string payType = ShopManager.instance.UserPayWays;
            ShopManager.instance.PayThirdParty(string.Empty + GlobalData.PAY_ID_DAILY6_GIFT_BAG, itemName, price, 1, payType,
                "0", "0", "0", "0", GlobalData.SHOP_ITEM_CHANNELBILLING_DAILY6_GIFT);
        }
        else
        {
            Daily6GiftBagModel.instance.BuySuccess(true);
        }
    }
    
	
}

public class UIHeroGiftCell : UIBaseGiftCell {
    public UISprite Icon;
    public UILabel Name;
    public UILabel Count;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public override void UpdateUI(A_Gift gift)
    {
        // Shows one gift's icon sprite, its name and its count prefixed with "X", so a count of 3
        // shows "X3".
        Icon.spriteName = gift.GetIcon();
        Name.text = gift.GetName();
        Count.text = "X" + gift.itemCount;
    }
}
