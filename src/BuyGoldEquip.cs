/*
 * Sells a fixed six-piece equipment set in two offers: buyWeapon equips only items[0] and
 * buyGodEquip equips all six. Start builds the items and registers the panel with ShopManager.
 * From isOperatorPkg and the short-message price limit, it then picks the active button variant on
 * each side and the price the right label shows. Each buy method calls ShopManager.Pay at a chosen
 * price and pay way and keeps that price in vipExp; with PayDebug on, it calls ShopManager's grant
 * method directly instead. buyWeapon and buyGodEquip equip the items, save, credit vipExp as VIP
 * experience and persist a purchased flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyGoldEquip : MonoBehaviour
{
    /// <summary>
    /// These float prices go straight to Pay and into vipExp, which the grant methods truncate with
    /// an int cast; all values here are whole, so 20 credits exactly 20.
    /// </summary>
    private const float LEFT_PRICE_SHORTMSG = 10;          // 该神装礼包关闭C计费点显示的价格 - 短代 - 移动
    private const float LEFT_PRICE_THIRDPARTY = 8;         // 该神装礼包关闭C计费点显示的价格 - 第三方
    private const float LEFT_PRICE_THIRDPARTY_IOS = 12;    // 该神装礼包关闭C计费点显示的价格 - 第三方 - iOS
    private const float RIGHT_PRICE_SHORTMSG = 20;         // 该神装礼包开启C计费点显示的价格 - 短代 - 移动
    private const float RIGHT_PRICE_THIRDPARTY = 16;       // 该神装礼包开启C计费点显示的价格 - 第三方
    private const float RIGHT_PRICE_THIRDPARTY_IOS = 30;   // 该神装礼包开启C计费点显示的价格 - 第三方 - iOS

    /// <summary>
    /// Index order 0 to 5 matches the weapon, body, leg, hand, boot and jewelry slots that
    /// buyGodEquip writes to GuideLocalData.
    /// </summary>
    EquipmentItem[] items;

    [SerializeField]
    GameObject oneLeftButtonObj; // 关闭C计费点用这个
    [SerializeField]
    UILabel oneLeftPrice;

    [SerializeField]
    GameObject twoLeftButtonObj; // 开启C计费点用这个
    [SerializeField]
    UILabel twoLeftPrice_sm, twoLeftPrice_tp;

    [SerializeField]
    GameObject oneRightButtonObj; // 关闭C计费点用这个
    [SerializeField]
    UILabel oneRightPrice;

    [SerializeField]
    GameObject twoRightButtonObj; // 开启C计费点用这个
    [SerializeField]
    UILabel twoRightPrice_sm, twoRightPrice_tp;

    /// <summary>
    /// Price of the latest non-debug buy call, credited by buyWeapon or buyGodEquip. The PayDebug
    /// path leaves it unchanged, so it keeps its earlier value, 0 at first.
    /// </summary>
    float vipExp;

    int E_WEAPON_ID = 650105;
    int E_BODY_ID = 650106;
    int E_LEG_ID = 650107;
    int E_HAND_ID = 650108;
    int E_BOOT_ID = 650109;
    int E_JEWELRY_ID = 650110;

    void Start()
    {
		// Each item is built from its id with the other LocalEquipData arguments zero; the grant
		// methods read icon and name from these objects.
		items = new EquipmentItem[6];
        items[0] = new EquipmentItem(new LocalEquipData(E_WEAPON_ID, 0, 0, 0));
        items[1] = new EquipmentItem(new LocalEquipData(E_BODY_ID, 0, 0, 0));
        items[2] = new EquipmentItem(new LocalEquipData(E_LEG_ID, 0, 0, 0));
        items[3] = new EquipmentItem(new LocalEquipData(E_HAND_ID, 0, 0, 0));
        items[4] = new EquipmentItem(new LocalEquipData(E_BOOT_ID, 0, 0, 0));
        items[5] = new EquipmentItem(new LocalEquipData(E_JEWELRY_ID, 0, 0, 0));

        // Replaces whatever panel was registered as ShopManager's LegendaryEquipInstance before.
        ShopManager.instance.LegendaryEquipInstance = this;

        // 检查短代移动支付价格上限
        ShopManager.instance.CheckShotMsgPriceLimit();

		// The limit check above runs before mShotMsgPriceLimit is compared below. useC alone picks
		// the left side: oneLeftButtonObj shows when it is true, twoLeftButtonObj when it is
		// false.
		bool useC = ShopManager.instance.isOperatorPkg();

        if (oneLeftButtonObj)
        {
            SafeGameObject.SetActiveSafe(oneLeftButtonObj, useC);
        }

        if (twoLeftButtonObj)
        {
            SafeGameObject.SetActiveSafe(twoLeftButtonObj, !useC);
        }

        // The right side gets the two-button variant only when useC is false and the short-message
        // price fits the limit. With a limit of 15, 20 > 15, so needUseRightC turns false and
        // oneRightButtonObj shows; a limit of 20 or more keeps twoRightButtonObj.
        bool needUseRightC = !useC;

        if (needUseRightC && RIGHT_PRICE_SHORTMSG > ShopManager.instance.mShotMsgPriceLimit)
        {
            needUseRightC = false;
        }

        if (oneRightButtonObj)
        {
            SafeGameObject.SetActiveSafe(oneRightButtonObj, !needUseRightC);
        }

        if (twoRightButtonObj)
        {
            SafeGameObject.SetActiveSafe(twoRightButtonObj, needUseRightC);
        }
		
		// 非C计费点，C计费点按钮也要显示价格
		if(!useC)
		{
	        // Written only when useC is false. It shows the price buyRight will charge, formatted
	        // through the UI_TEXT_RMB text template: 16 when 20 exceeds the limit, otherwise 20.
	        if (oneRightPrice)
	        {
	            if (RIGHT_PRICE_SHORTMSG > ShopManager.instance.mShotMsgPriceLimit)
	            {
	                string price = string.Format(
	                    TextDataManager.GetText("UI_TEXT_RMB", null, TextDataManager.LANGUAGE.DEFAULT),
	                    RIGHT_PRICE_THIRDPARTY
	                    );

	                oneRightPrice.text = price;
	            }
	            else
	            {
	                string price = string.Format(
	                    TextDataManager.GetText("UI_TEXT_RMB", null, TextDataManager.LANGUAGE.DEFAULT),
	                    RIGHT_PRICE_SHORTMSG
	                    );

	                oneRightPrice.text = price;
	            }
	        }
		}
    }

    void Update()
    {
    }

    #region bugHandle
    /// <summary>
    /// Pays the short-message price 10 with the first PayTypes entry as pay way and stores 10 in
    /// vipExp. With PayDebug on, it skips payment and calls GetLegendaryWeapon.
    /// </summary>
    public void buyLeft()
    {
        if (!ShopManager.instance.PayDebug)
        {
            string one = ShopManager.instance.PayTypes[0];
            ShopManager.instance.Pay(
                GlobalData.PAY_ID_LEGENDARY_WEAPON + "",
                "龙鳞",
                LEFT_PRICE_SHORTMSG,
                1,
                one,
                "9",
                "TOOL9",
                "9",
                "9",
                GlobalData.SHOP_ITEM_CHANNELBILLING_LEGENDARY_WEAPON,
                null
                );

            vipExp = LEFT_PRICE_SHORTMSG;
        }
        else
        {
            ShopManager.instance.GetLegendaryWeapon();
        }
    }

    /// <summary>
    /// Same as buyLeft, but pays through UserPayWays at the third-party price 8.
    /// </summary>
    public void buyLeftThirdparty()
    {
        if (!ShopManager.instance.PayDebug)
        {
            string one = ShopManager.instance.UserPayWays;
            ShopManager.instance.Pay(
                GlobalData.PAY_ID_LEGENDARY_WEAPON + "",
                "龙鳞",
                LEFT_PRICE_THIRDPARTY,
                1,
                one,
                "9",
                "TOOL9",
                "9",
                "9",
                GlobalData.SHOP_ITEM_CHANNELBILLING_LEGENDARY_WEAPON,
                null
                );

            vipExp = LEFT_PRICE_THIRDPARTY;
        }
        else
        {
            ShopManager.instance.GetLegendaryWeapon();
        }
    }

    public void buyRight()
    {
        if (!ShopManager.instance.PayDebug)
        {
            // 为了解决开启C计费点的限制，需要先判断是否是C计费点
            bool useC = ShopManager.instance.isOperatorPkg();
            // Repeats Start's right-side test at buy time so the charge matches the shown label.
            // Outside the operator package with a limit of 15, 20 > 15 leads here and charges 16
            // through UserPayWays. In the operator package it always takes the 20 path below.
            if (!useC && RIGHT_PRICE_SHORTMSG > ShopManager.instance.mShotMsgPriceLimit)
            {
                string payWay = ShopManager.instance.UserPayWays;
                ShopManager.instance.Pay(
                    GlobalData.PAY_ID_LEGENDARY_EQUIP + "",
                    "龙鳞套装",
                    RIGHT_PRICE_THIRDPARTY,
                    1,
                    payWay,
                    "10",
                    "TOOL10",
                    "10",
                    "10",
                    GlobalData.SHOP_ITEM_CHANNELBILLING_LEGENDARY_EQUIP,
                    null
                    );

                vipExp = RIGHT_PRICE_THIRDPARTY;
            }
            else
            {
                string one = ShopManager.instance.PayTypes[0];
                ShopManager.instance.Pay(
                    GlobalData.PAY_ID_LEGENDARY_EQUIP + "",
                    "龙鳞套装",
                    RIGHT_PRICE_SHORTMSG,
                    1,
                    one,
                    "10",
                    "TOOL10",
                    "10",
                    "10",
                    GlobalData.SHOP_ITEM_CHANNELBILLING_LEGENDARY_EQUIP,
                    null
                    );

                vipExp = RIGHT_PRICE_SHORTMSG;
            }
        }
        else
        {
            ShopManager.instance.GetLegendaryEquip();
        }
    }

    /// <summary>
    /// Always charges the third-party price 16 through UserPayWays, without checking the
    /// short-message limit.
    /// </summary>
    public void buyRightThirdparty()
    {
        if (!ShopManager.instance.PayDebug)
        {
            string payWay = ShopManager.instance.UserPayWays;
            ShopManager.instance.Pay(
                GlobalData.PAY_ID_LEGENDARY_EQUIP + "",
                "龙鳞套装",
                RIGHT_PRICE_THIRDPARTY,
                1,
                payWay,
                "10",
                "TOOL10",
                "10",
                "10",
                GlobalData.SHOP_ITEM_CHANNELBILLING_LEGENDARY_EQUIP,
                null
                );

            vipExp = RIGHT_PRICE_THIRDPARTY;
        }
        else
        {
            ShopManager.instance.GetLegendaryEquip();
        }
    }

    /// <summary>
    /// Hides the panel first, then shows the VIP success display and logs the SHOW_BUY_GOD_EQUIP BI
    /// event.
    /// </summary>
    public void closePanel()
    {
        base.gameObject.SetActive(false);
        updateVIP();
        MonoInstancePool.getInstance<GuideLocalData>().writeGodEquipBI(GuideController.GUIDE_BI_ID_TYPE.SHOW_BUY_GOD_EQUIP);
    }

    public void buyWeapon()
    {
        List<SuccessItem> lisSuccessItems = new List<SuccessItem>();
        SuccessItem sItem = new SuccessItem(items[0].icon, items[0].name, 1, SuccessItem.AtlasType.Equipment);
        lisSuccessItems.Add(sItem);
        // closePanel goes to the success window as its callback; the window is attached under this
        // panel's parent.
        UIShowSuccessWindow.instance.Show(base.transform.parent.gameObject, lisSuccessItems.ToArray(), closePanel);

        HeroData hero = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        // SwitchItem puts items[0] on the main hero; its return value is kept in
        // GuideLocalData.item_WEAPON.
        MonoInstancePool.getInstance<GuideLocalData>().item_WEAPON = hero.equipmentList.SwitchItem(items[0]);

        //装备
        MonoInstancePool.getInstance<HeroManager>().saveMainHero();

        MonoInstancePool.getInstance<BagManager>().saveByType(BagManager.PACK_TYPE.EQUIPMENT);

        //记录VIP经验值
        UserData.instance.addVipExp((int)vipExp);
        
        //BI Log
        MonoInstancePool.getInstance<GuideLocalData>().writeGodEquipBI(GuideController.GUIDE_BI_ID_TYPE.BUY_EQUIP_ONE);

        // The purchased flag is set on UserData and also persisted through PlayerPrefsX under the
        // BUY_GOLD_E_1 key name.
        MonoInstancePool.getInstance<UserData>().buyGoldEquip_1 = 1;
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserDataDef.DATA_KEY.BUY_GOLD_E_1], 1);

        // The main menu is searched for in the scene on every grant; when none exists, the icon
        // and model refresh are skipped.
        MainMenuManager menu = FindObjectOfType(typeof(MainMenuManager)) as MainMenuManager;
        if (menu != null)
        {
            menu.refreshGiftIcon();
            menu.refreshModel();
        }
    }

    public void buyGodEquip()
    {
        List<SuccessItem> lisSuccessItems = new List<SuccessItem>();
        for (int i = 0; i < 6; i++)
        {
            SuccessItem sItem = new SuccessItem(items[i].icon, items[i].name, 1, SuccessItem.AtlasType.Equipment);
            lisSuccessItems.Add(sItem);            
        }
        UIShowSuccessWindow.instance.Show(base.transform.parent.gameObject, lisSuccessItems.ToArray(), closePanel);

        HeroData hero = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        // Each GuideLocalData slot field receives the SwitchItem result for the matching items
        // index.
        MonoInstancePool.getInstance<GuideLocalData>().item_WEAPON = hero.equipmentList.SwitchItem(items[0]);
        MonoInstancePool.getInstance<GuideLocalData>().item_BODY = hero.equipmentList.SwitchItem(items[1]);
        MonoInstancePool.getInstance<GuideLocalData>().item_LEG = hero.equipmentList.SwitchItem(items[2]);
        MonoInstancePool.getInstance<GuideLocalData>().item_HAND = hero.equipmentList.SwitchItem(items[3]);
        MonoInstancePool.getInstance<GuideLocalData>().item_BOOT = hero.equipmentList.SwitchItem(items[4]);
        MonoInstancePool.getInstance<GuideLocalData>().item_JEWELRY = hero.equipmentList.SwitchItem(items[5]);

        //装备
        MonoInstancePool.getInstance<HeroManager>().saveMainHero();

        MonoInstancePool.getInstance<BagManager>().saveByType(BagManager.PACK_TYPE.EQUIPMENT);

        //记录VIP经验值
        UserData.instance.addVipExp((int)vipExp);
        
        //BI Log
        MonoInstancePool.getInstance<GuideLocalData>().writeGodEquipBI(GuideController.GUIDE_BI_ID_TYPE.BUY_EQUIP_TWO);

        // 始终需要记录数据，BI需要使用
        MonoInstancePool.getInstance<UserData>().buyGoldEquip_2 = 1;

        // Persisted under BUY_GOLD_E_2, separately from the single-piece flag.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserDataDef.DATA_KEY.BUY_GOLD_E_2], 1);

        MainMenuManager menu = FindObjectOfType(typeof(MainMenuManager)) as MainMenuManager;
        if (menu != null)
        {
            menu.refreshGiftIcon();
            menu.refreshModel();
        }
    }

    void updateVIP()
    {
        VipDataManager.instance.showBuyVipSuccess();
    }
    #endregion
}
