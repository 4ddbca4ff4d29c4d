/*
 * Keeps the shop catalog and runs purchases. Item tables fill two shop slots, 0 and 1. They come
 * from JSON that GetDataFromNet cached in PlayerPrefsX, or from static CSV tables when no cache
 * exists. Each item goes into ShopItemDics (slot → id → ShopItem) and into DictShopLists (slot →
 * list type → ordered ids), which the UI reads. readData must run first, since Init builds the
 * catalog and loads gift, auto-gift, first-open and pay-type state. Buy deducts diamond and gold
 * locally and sends money or third-party payments through Pay or PayThirdParty to AndroidScript;
 * BuySuccess or BuyFail then clears isPaying and fires the OnBuySuccess or OnBuyFail delegate.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using LitJson;
using SimpleJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopManager{

    /// <summary>
    /// Each value is an index into PayTypes, PayTypesName and PayTypesIcon, so all three arrays
    /// must keep this order. COUNT equals the number of real entries (5) and has no string in any
    /// of them.
    /// </summary>
    public enum PayTypeIndex
    {
        PAY_OFFLINE = 0,
        THIRDPARTY,
        ALIPAY,
        WECHATPAY,
        XIAOMI,

        COUNT,
    };

    public PayTypeIndex curPayTypeIndex;
    public PayTypeIndex defaultThirdPartyIdx = PayTypeIndex.WECHATPAY;

    /// <summary>
    /// These strings are what curPayType stores and what reaches the native pay call as payType;
    /// for example, SelectPayType(2) sets selectPayType to "alipay".
    /// </summary>
    public readonly string[] PayTypes = new string[] { "pay_offline", "thirdparty", "alipay", "wechatpay", "xiaomi" };
    public readonly string[] PayTypesName = new string[] { "UI_TEXT_PAY_TYPE_NAME_OFFLINE", "UI_TEXT_PAY_TYPE_NAME_THIRDPARTY", "UI_TEXT_PAY_TYPE_NAME_ALIPAY", "UI_TEXT_PAY_TYPE_NAME_WECHAT", "UI_TEXT_PAY_TYPE_NAME_XIAOMI" };
    public readonly string[] PayTypesIcon = new string[] { "ICON-duanxin", "ICON-yinlian", "ICON-zhifubao", "ICON-weixin", "ICON-xiaomi" };
    public PayTypeIndex[] PayTypeSelectArray = new PayTypeIndex[] { PayTypeIndex.WECHATPAY, PayTypeIndex.ALIPAY };
    public string curPayType = string.Empty;

    /// <summary>
    /// These are cocospay keys of the auto-renew gift bags, in priority order.
    /// GetCurCanBuyAutoGiftID walks the array front to back, so the first key not yet bought is the
    /// one offered.
    /// </summary>
    private string[] checkGiftList = new string[] { "wlsswz22", "wlsswz25", "wlsswz26", "wlsswz15" };

    /// <summary>
    /// These numbers are the inner keys of DictShopLists. LoadDataFromStatic keys its lists by
    /// (int)ShopItemType and compares that with (int)ListType.Diamond, so the two enums' numbers
    /// must line up for a tab to find its items.
    /// </summary>
    public enum ListType
    {
        Diamond = 0,
        GiftBag = 1,
        Gold = 2,
        Weapon = 3,
        Material = 4,
        GodGeneral = 5,
        Fashion = 6,
    }

    // 商城页签(与 UIShopManager.shops 同序)；Common/Prefer 是商店种类(短信/优惠)
    public enum ShopType
    {
        Diamond = 0,
        Gift = 1,
        Gold = 2,
        Equipment = 3,
        Material = 4,
        Male = 5,
        Fashion = 6,
        Treasure = 7,
        EquipUpgrade = Material,
        Common = 0,
        Prefer = 1,
    }

    /// <summary>
    /// The instance is created on first access. After DestroyInstance, the next access builds an
    /// empty manager that needs readData again before any item lookup works.
    /// </summary>
    private static ShopManager mInstance = null;
    public bool isDirty;
    public int activeTab;
    /// <summary>
    /// Local versions stay -1 until a cached table is loaded in LoadDataFromPlayerPrefsX or a
    /// download is stored in GetDataFromNet. CheckShopVersion compares a server version against
    /// them.
    /// </summary>
    int m_localNoteVersion = -1;
    int m_localShopVersion = -1;
    /// <summary>
    /// Callers set the request versions before calling GetDataFromNet, which promotes them to the
    /// matching local version.
    /// </summary>
    int m_requestNoteVersion = -1;
    int m_requestShopVersion = -1;

    public static ShopManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ShopManager();
            }
            return mInstance;
        }
    }

    public static void DestroyInstance()
    {
        mInstance = null;
    }

    /// <summary>
    /// This flag blocks a second Buy while one is pending. Buy sets it; BuySuccess, BuyFail or the
    /// 3-second cancelPaying timer clears it.
    /// </summary>
    public bool isPaying{get;set;}

    public int currentPayId{get;set;}
    public delegate void ShopDelegate(int id);
    public ShopDelegate OnBuySuccess;
    public ShopDelegate OnBuyFail;
    /// <summary>
    /// When true, Buy makes no real payment. Only if GlobalData.closeDebug &gt; 0 does it record
    /// the charge and call BuySuccess directly.
    /// </summary>
    public bool PayDebug;
    public bool bUseIphoneKind = false;

	public static bool SdkDebug = false;
    public static bool bNeedConfirmByPayDiamond;
    public static bool bNeedConfirmByPayGold;
    /// <summary>
    /// Cast to int, this is the slot key that the one-argument GetItem and GetShopList read from
    /// ShopItemDics and DictShopLists.
    /// </summary>
    private GlobalDef.ShopIndex curShopIndex = GlobalDef.ShopIndex.PREFERENTIAL;

    public int isFirstPay;
    public bool vipUp;

    /// <summary>
    /// Maps shop slot → item id → ShopItem. Gift bags are the same objects in both slots, so
    /// changes to one are seen from either.
    /// </summary>
    public Dictionary<int, Dictionary<int, ShopItem>> ShopItemDics = new Dictionary<int, Dictionary<int, ShopItem>>();
    /// <summary>
    /// Maps shop slot → list type → ids in table row order. This is the display order of each tab.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<int>>> DictShopLists = new Dictionary<int, Dictionary<int, List<int>>>();

    /// <summary>
    /// Maps item id to times bought today. It is persisted as a JSON array under
    /// UserDataDef.UserProName[112].
    /// </summary>
    Dictionary<int, int> m_dailyBoughtCount = new Dictionary<int, int>();
    public ShopManager()
    {
    }

    /// <summary>
    /// Returns true only when the index actually changes, and only then sets isDirty. Setting the
    /// same index again returns false and leaves isDirty as it was.
    /// </summary>
    public bool SetShopIdex(GlobalDef.ShopIndex idx)
    {
        bool bChange = false;
        if (curShopIndex != idx)
        {
            curShopIndex = idx;
            isDirty = true;
            bChange = true;
        }
        return bChange;
    }

    public GlobalDef.ShopIndex GetCurShopIndex()
    {
        return curShopIndex;
    }

    public BuyGoldEquip LegendaryEquipInstance;

    /// <summary>
    /// Init must finish before the daily counts are read. Together they are the full load a fresh
    /// instance needs.
    /// </summary>
    public void readData()
    {
        Init();
        ReadDailyBoughtCount();
    }

    /// <summary>
    /// Rebuilds the counts from stored JSON such as [{"id":3,"count":2}]. Entries without "id" are
    /// skipped. Repeated ids are summed through AddDailyBoughtCount, so
    /// [{"id":3,"count":2},{"id":3,"count":1}] gives 3 for id 3.
    /// </summary>
    public void ReadDailyBoughtCount()
    {
        m_dailyBoughtCount.Clear();
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[112]))
        {
            string strJson = PlayerPrefsX.GetString(UserDataDef.UserProName[112], string.Empty);
            JSONNode oJson = JSON.Parse(strJson);
            if (oJson != null)
            {
                JSONArray jsData = oJson.AsArray;
                if (jsData != null)
                {
                    for (int i = 0; i < jsData.Count; i++)
                    {
                        if (jsData[i] != null)
                        {
                            JSONClass jsonData = jsData[i].AsObject;
                            if (jsonData["id"] != null)
                            {
                                int id = jsonData["id"].AsInt;
                                int count = jsonData["count"].AsInt;
                                AddDailyBoughtCount(id, count);
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Adds to any existing count: 2 plus AddDailyBoughtCount(3, 1) makes 3. Nothing is written to
    /// storage; SaveDailyBoughtCount must follow for the value to persist.
    /// </summary>
    public void AddDailyBoughtCount(int _id, int _count)
    {
        if (m_dailyBoughtCount.ContainsKey(_id))
        {
            m_dailyBoughtCount[_id] += _count;
        }
        else
        {
            m_dailyBoughtCount.Add(_id, _count);
        }
    }

    /// <summary>
    /// Returns 0 for an id never bought today.
    /// </summary>
    public int GetDailyBoughtCount(int _id)
    {
        int count = 0;
        if ( m_dailyBoughtCount.ContainsKey(_id))
        {
            count = m_dailyBoughtCount[_id];
        }
        return count;
    }

    /// <summary>
    /// Empties the counts and writes the empty array back, so a later ReadDailyBoughtCount also
    /// starts from zero.
    /// </summary>
    public void ResetDailyBoughtCount()
    {
        m_dailyBoughtCount.Clear();
        SaveDailyBoughtCount();
    }

    /// <summary>
    /// Each save serialises the whole dictionary, not just changed ids, and overwrites the stored
    /// array.
    /// </summary>
    public void SaveDailyBoughtCount()
    {
        JSONArray jsData = new JSONArray();

        foreach (var item in m_dailyBoughtCount)
        {
            JSONClass jsonData = new JSONClass();
            jsonData.Add("id", new JSONData(item.Key));
            jsonData.Add("count", new JSONData(item.Value));

            jsData.Add(jsonData);
        }
        PlayerPrefsX.SetString(UserDataDef.UserProName[112], jsData.ToString());

        PlayerPrefsX.Save();
    }

    private bool bInit;

    /// <summary>
    /// Order matters. The catalog is built first, from cache or static tables. Overseas builds load
    /// static gift bags here because LoadGiftData next merges GiftBagDataManager's bags into both
    /// slots, and those bags overwrite table rows with the same id. The gift models and pay type
    /// load last.
    /// </summary>
    private void Init()
    {
        bInit = true;

        isPaying = false;

        // LoadDataFromPlayerPrefsX succeeds whenever the note-version key exists. The static
        // tables are therefore used only when nothing was ever downloaded.
        if (!LoadDataFromPlayerPrefsX())
        {
            LoadDataFromStatic();
        }

        if (GlobalData.bOverseas)
        {
            GiftBagDataManager.instance.LoadDataFromStatic();
        }

        LoadGiftData();
        LoadAutoGift();
        LoadFirstOpen();

        // SetShopIdex only marks the shop dirty if the index had moved away from PREFERENTIAL, its
        // initial value.
        if (GetShopKind() != 0)
        {
            SetShopIdex(GlobalDef.ShopIndex.PREFERENTIAL);
        }

        InitDiamondGrowGiftBag();
        InitCornucopiaGiftBag();
        InitDaily6GiftBag();
        InitPayType();
    }

    /// <summary>
    /// Stays true until LoadFirstOpen reads a stored value or SaveFirstOpen clears it.
    /// </summary>
    private bool bFirstOpen = true;

    /// <summary>
    /// Creates the slot's inner dictionary on demand and replaces an existing id. The last loader
    /// to write an id wins.
    /// </summary>
    private void SetItemIntoDict(int shopIdx, int _id, ShopItem _item)
    {
        if (ShopItemDics.ContainsKey(shopIdx))
        {
            Dictionary<int, ShopItem> dict = ShopItemDics[shopIdx];
            if ( dict.ContainsKey(_id))
            {
                dict[_id] = _item;
            }
            else
            {
                dict.Add(_id, _item);
            }
        }
        else
        {
            Dictionary<int, ShopItem> dict = new Dictionary<int, ShopItem>();
            dict.Add(_id, _item);
            ShopItemDics.Add(shopIdx, dict);
        }

    }
    //开启礼包客户端不再生成, 通过协议获取
    public void LoadGiftData()
    {
        // 20150716 礼包购买数据改为可能是从服务器下载的

        
		List<GiftBagModel> gifts = GiftBagDataManager.instance.GiftBags;
        // Every gift bag is written into both slots as the same object, so both shops see one
        // copy.
        foreach (GiftBagModel data in gifts)
        {
            SetItemIntoDict(0, (int)data.id, data);
            SetItemIntoDict(1, (int)data.id, data);
        }

        // The return values are discarded. These calls ensure each slot has a GiftBag list (key
        // 1), which GetShopList binds to GiftBagDataManager's id list the first time it is
        // requested.
        GetShopList(0, 1);
        GetShopList(1, 1);

    }

    List<string> m_autoGiftList = new List<string>();
    /// <summary>
    /// Restores the cocospay keys of auto-renew gifts already bought, from
    /// UserDataDef.UserProName[65].
    /// </summary>
    void LoadAutoGift()
    {
        m_autoGiftList.Clear();
        string key = UserDataDef.UserProName[65];
        if (PlayerPrefsX.hasKey(key))
        {
            string[] data = PlayerPrefsX.GetStringArray(key);
            for (int i = 0; i < data.Length; i++)
            {
                m_autoGiftList.Add(data[i]);
            }
        }
    }

    /// <summary>
    /// Writes the whole list back under the same key, then flushes through GlobalFunc.SaveData.
    /// </summary>
    void SaveAutoGift()
    {
        string key = UserDataDef.UserProName[65];
        PlayerPrefsX.SetStringArray(key, m_autoGiftList.ToArray());
        GlobalFunc.SaveData();
    }

    //检查礼包是否已经购买成功
    bool HasAutoGiftBought(string giftKey)
    {
        bool ret = false;
        for (int i = 0; i < m_autoGiftList.Count; i++)
        {
            if (giftKey == m_autoGiftList[i])
            {
                ret = true;
                break;
            }
        }
        return ret;
    }

    bool IsAutoGift(string giftKey)
    {
        bool ret = false;
        for (int i = 0; i < checkGiftList.Length; i++)
        {
            if (giftKey == checkGiftList[i])
            {
                ret = true;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// 当前可以购买的自动续费礼包 (优先级，上一个购买成功以后购买下一个)
    /// </summary>
    /// <returns>-1 没有自动续费礼包可买，否则返回id</returns>
    public int GetCurCanBuyAutoGiftID()
    {
        // Example: if the first two keys of checkGiftList are in m_autoGiftList, the third key is
        // looked up and its gift bag id returned. If every key is bought, -1 is returned.
        int ret = -1;
        for (int i = 0; i < checkGiftList.Length; i++)
        {
            if (false == HasAutoGiftBought(checkGiftList[i]))
            {
                ret = GiftBagDataManager.instance.GetGiftBagIDByCocopay(checkGiftList[i]);
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// A purchase is recorded only when GlobalData.bAutoGift is on and the key is one of
    /// checkGiftList; other gift keys are ignored.
    /// </summary>
    public void BuyAutoGiftSuccess(string giftKey)
    {
        if (GlobalData.bAutoGift && IsAutoGift(giftKey))
        {
            m_autoGiftList.Add(giftKey);
            SaveAutoGift();
        }
    }

    /// <summary>
    /// Slot 0 always comes from StaticShop. For slot 1, bUseIphoneKind takes precedence over
    /// overseas, and StaticShop2 is the fallback.
    /// </summary>
    void LoadDataFromStatic()
    {
        ShopItemDics.Clear();
        DictShopLists.Clear();

        LoadDataFromStatic(0, StaticShop.Instance());
        if (bUseIphoneKind)
        {
            LoadDataFromStatic(1, StaticShop3.Instance());
        }
		else if(GlobalData.bOverseas)
        {
			LoadDataFromStatic(1, StaticShop_en.Instance());
		}
        else
        {
            LoadDataFromStatic(1, StaticShop2.Instance());
        }

        isDirty = true;
    }

    //根据支付类型将商品加入字典中
    private void LoadDataFromStatic(int shopIdx, csvDataParent data)
    {
        // The icon counters are local to one call, so an item's icon depends on its row position
        // among items of the same type in this table.
        int total = data.dict.Count;
        int index = 8;
        int goldIndex = 2;
        int materialIndex = 35;

        for (int i = 0; i < total; i++)
        {
            ShopItem shopItem = new ShopItem();

            // Rows are walked by position in allID, so allID needs at least dict.Count entries.
            shopItem.id = (ObscuredInt)data.allID[i];
            shopItem.name = data.getStr(shopItem.id, "name");
            //tw
            if (data.hasKey("name_TW"))
                shopItem.name_TW = data.getStr(shopItem.id, "name_TW");
            else
                shopItem.name_TW = shopItem.name;
            shopItem.itemId = data.getInt(shopItem.id, "item_id");
            // Unknown tab values map to ShopItemType.None. Such an item matches no branch below,
            // so it lands in ShopItemDics but in no tab list.
            shopItem.itemType = GetItemType(data.getInt(shopItem.id, "tab"));


            shopItem.itemMax = data.getInt(shopItem.id, "max_num");

            #region pay by sms
            shopItem.cmId = data.getInt(shopItem.id, "cmId");    
            shopItem.ctId = data.getStr(shopItem.id, "ctId");    
            shopItem.mmId = data.getInt(shopItem.id, "mmId"); 
            shopItem.cuId = data.getInt(shopItem.id, "cuId");    
            shopItem.cocospay = data.getStr(shopItem.id, "cocospay");
            #endregion

            if (shopItem.itemType == ShopItemType.Weapon)
            {
                EquipmentItem tempEquip = new EquipmentItem(new LocalEquipData(shopItem.itemId, 0, 0, 0));
                // Weapon names come from the equipment table keyed by item_id, replacing the shop
                // table's name columns.
                shopItem.name = StaticEquipment.Instance().getStr(shopItem.itemId, "name");
                //tw
                shopItem.name_TW = StaticEquipment.Instance().getStr(shopItem.itemId, "name_TW");
            }

            shopItem.itemDesc = data.getStr(shopItem.id, "txt");
            //tw
            if (data.hasKey("txt_TW"))
                shopItem.itemDesc_TW = data.getStr(shopItem.id, "txt_TW");
            else
                shopItem.itemDesc_TW = shopItem.itemDesc;
            shopItem.itemCount = data.getInt(shopItem.id, "num");

            shopItem.markType = data.getInt(shopItem.id, "mark_type");
            string markText = data.getStr(shopItem.id, "mark_text");
            // "0" means no discount. Otherwise the suffix 折 is stripped and the rest parsed as a
            // whole number times ten, so "8折" gives 8 and then 80. A value such as "8.5折" makes
            // int.Parse throw and stops the load.
            if (markText != "0")
            {
                string a = markText.Replace("折", string.Empty);
                int disNum = int.Parse(a);
                shopItem.markTxt = GlobalFunc.GetDiscountsStr(disNum * 10);
            }

            shopItem.costType = (CostType)data.getInt(shopItem.id, "price_type");
            shopItem.cost = data.getInt(shopItem.id, "price");
            shopItem.cost2 = data.getInt(shopItem.id, "price2");

            if ((int)shopItem.itemType == (int)ListType.Diamond)
            {
                // Diamond icons start at shop_08 and stop climbing at shop_13. The first diamond
                // row gets shop_08, the sixth gets shop_13, and the seventh and later rows also
                // get shop_13.
                if (index > 13) shopItem.icon = string.Format("shop_{0:D02}", 13);
                else shopItem.icon = string.Format("shop_{0:D02}", index);

                index++;
                List<int> itemsList = GetShopList(shopIdx, (int)shopItem.itemType);
                itemsList.Add(shopItem.id);
            }
            else if (shopItem.itemType == ShopItemType.Gold)
            {
                // Gold icons run shop_02, shop_03 and so on, one per gold row. They are not capped
                // like the diamond icons.
                shopItem.icon = "shop_0" + goldIndex;
                goldIndex++;
                List<int> itemsList = GetShopList(shopIdx, (int)shopItem.itemType);
                itemsList.Add(shopItem.id);
            }
            else
            {
                // Gift bags get no tab list entry here; their list is GiftBagDataManager's id
                // list, attached through GetShopList.
                if (shopItem.itemType == ShopItemType.GiftBag)
                {
                    // 20150716 商店里的礼包不显示
                }
                else if (shopItem.itemType == ShopItemType.Weapon)
                {
                    shopItem.icon = EquipmentItem.GetData(shopItem.itemId).icon;
                    List<int> itemsList = GetShopList(shopIdx, (int)shopItem.itemType);
                    itemsList.Add(shopItem.id);
                }
                else if (shopItem.itemType == ShopItemType.Material)
                {
                    // Material icons count up from shop_35, one per material row.
                    shopItem.icon = "shop_" + materialIndex;
                    List<int> itemsList = GetShopList(shopIdx, (int)shopItem.itemType);
                    itemsList.Add(shopItem.id);
                    materialIndex++;
                }
                else if (shopItem.itemType == ShopItemType.GodGeneral)
                {
                    string heroIcon = StaticHero.Instance().getStr(shopItem.itemId, "icon");
                    shopItem.icon = "shop_" + heroIcon;
                    List<int> itemsList = GetShopList(shopIdx, (int)shopItem.itemType);
                    itemsList.Add(shopItem.id);
                    // In operator packages, god-general items are repriced in diamonds: cost2 when
                    // it is positive, otherwise a fixed 11800.
                    if (isOperatorPkg())
                    {
                        if (shopItem.cost2 > 0)
                        {
                            shopItem.cost = shopItem.cost2;
                        }
                        else
                        {
                            shopItem.cost = 11800;
                        }
                        shopItem.costType = CostType.Diamond;
                    }
                }
                else if (shopItem.itemType == ShopItemType.Fashion)
                {
                    List<int> itemsList = GetShopList(shopIdx, (int)shopItem.itemType);
                    itemsList.Add(shopItem.id);
                }
                else if (shopItem.itemType == ShopItemType.Treasure)
                {
                    List<int> itemsList = GetShopList(shopIdx, (int)shopItem.itemType);
                    itemsList.Add(shopItem.id);
                }
            }

            // This uses the final cost, after any operator repricing, together with the raw
            // mark_text, which may still be "0".
            shopItem.originalPrice = (ObscuredFloat)GlobalFunc.GetOriginalPrice((float)shopItem.cost, markText);

            // Every row is stored for lookup by id, including gift bag and None rows that no tab
            // lists.
            SetItemIntoDict(shopIdx, shopItem.id, shopItem);
        }
    }

    /// <summary>
    /// Only the key at index 53 is checked. Indices 54–56 are read with their defaults, so a
    /// missing JSON parses as an empty string. Both slots are rebuilt, and ParseData also reruns
    /// LoadGiftData for each.
    /// </summary>
    private bool LoadDataFromPlayerPrefsX()
    {
        bool ret = false; 
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[53]))
        {
            localNoteVersion = PlayerPrefsX.GetInt(UserDataDef.UserProName[53]);
            localShopVersion = PlayerPrefsX.GetInt(UserDataDef.UserProName[54]);

            ShopItemDics.Clear();
            DictShopLists.Clear();

            string noteJson = PlayerPrefsX.GetString(UserDataDef.UserProName[55], string.Empty);
			ParseData (0, noteJson);

            string shopJson = PlayerPrefsX.GetString(UserDataDef.UserProName[56], string.Empty);
			ParseData (1, shopJson);

            ret = true;
        }
        return ret;

    }

    /// <summary>
    /// Tab values run one above the matching ListType numbers: tab 1 is Diamond (0), tab 3 is Gold
    /// (2). Tab 8 maps to Treasure, and anything outside 1–8 maps to None.
    /// </summary>
    private ShopItemType GetItemType (int tab)
    {
        if (tab == 1)
            return ShopItemType.Diamond;
        if (tab == 3)
            return ShopItemType.Gold;
        else if (tab == 4)
            return ShopItemType.Weapon;
        else if (tab == 2)
            return ShopItemType.GiftBag;
        else if (tab == 5)
            return ShopItemType.Material;
        else if (tab == 6)
            return ShopItemType.GodGeneral;
        else if (tab == 7)
            return ShopItemType.Fashion;
        else if (tab == 8)
            return ShopItemType.Treasure;
        return ShopItemType.None;
    }
    

    private CostType GetCostType (int type)
    {
        return CostType.Money;
    }

    void Update()
    {
    }

    /// <summary>
    /// Runs on the worker thread that Buy starts. After 3 seconds it clears isPaying even without a
    /// result, so a purchase that never reports back blocks Buy for at most that long, and a second
    /// Buy can then begin while the first is unresolved.
    /// </summary>
    void cancelPaying()
    {
        Thread.Sleep(3000);
        if (isPaying)
            isPaying = false;
    }

    //buy by id
    public void Buy (int id, CostType costType = CostType.None)
    {
        bool pay = PayDebug;
		ShopItem nextItem = GetItem (id);
		if (nextItem == null) {
			Debug.Log ("item is null");
			return;
		}

        // The item lookup comes before this guard, so an unknown id returns without setting
        // isPaying or starting the timer.
        if (isPaying)
        {
            return;
        }
        isPaying = true;

        // Each accepted Buy starts its own timer thread.
        Thread waitThread = new Thread(cancelPaying);
        waitThread.Start();
         
        currentPayId = id;

		float price = (float)nextItem.cost;
		// An explicit costType overrides the item's own. A money price above 30 is rerouted to
		// third-party: 30 stays Money, 31 becomes Thirdparty.
		if (costType == CostType.None)
			costType = nextItem.costType;

		if (costType == CostType.Money && price> 30)
			costType = CostType.Thirdparty;
        // 如果降低vip的话，后续的vip经验加会有影响，暂时手动输入0.0珊这个值
        nextItem.vipExp = (ObscuredFloat)0.0f;
		if(!pay)
		{
			switch (costType)
			{
				case CostType.Money:
                    Debuger.Log ("pay shotmsg");
                    // The SMS path always sends PayTypes[0]. Gift bags are named by name, other
                    // items by itemDesc.
                    string payThing = PayTypes[0];
                    string payName = nextItem.itemType == ShopItemType.GiftBag ? nextItem.name : nextItem.itemDesc;

					Pay(nextItem.id + "", payName, price, nextItem.itemCount, payThing, nextItem.cmId + "", nextItem.ctId,
                    nextItem.cuId + "", nextItem.mmId + "", nextItem.cocospay, null);
                    nextItem.vipExp = (ObscuredFloat)price;
					break;
				case CostType.Thirdparty:
                case CostType.Alipay:
                case CostType.Wechatpay:
                    Debuger.Log ("pay Thirdparty");
                    string userPayWay = UserPayWays;
                    // Gift bags charge costThirdparty and pass their iap; other items charge cost
                    // and pass no iap. The result arrives later through BuySuccess or BuyFail.
                    price = (float)(nextItem.itemType == ShopItemType.GiftBag ? nextItem.costThirdparty : nextItem.cost);

                    string payItemName = (string)(nextItem.itemType == ShopItemType.GiftBag ? nextItem.name : nextItem.itemDesc);

                    string iapIos = nextItem.itemType == ShopItemType.GiftBag ? nextItem.iap : null;

                    PayThirdParty(nextItem.id + "", payItemName, price, nextItem.itemCount, userPayWay, nextItem.cmId + "", nextItem.ctId,
                    nextItem.cuId + "", nextItem.mmId + "", nextItem.cocospay, iapIos);

                    nextItem.vipExp = (ObscuredFloat)price;

					break;
				case CostType.Diamond:
					// The balance is checked before any deduction. For example, 50 diamonds
					// against a cost of 60 shows the tip and calls BuyFail. Otherwise the cost is
					// subtracted, the purchase reported, and BuySuccess called before Buy returns.
					if (UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND) < (int)nextItem.cost)
					{
						UITipManager.instance.ShowMoneyNotEnough(
							"Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
						BuyFail(id);
						return;
					}
					UserData.instance.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, (int)nextItem.cost);
					
                    AndroidScript.instance.onPurchase(nextItem.name, nextItem.itemCount + "", nextItem.cost + "");

					BuySuccess(id);
					break;
				case CostType.Gold:
					// Same flow as the diamond case but against the gold balance.
					if (UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD) < (int)nextItem.cost)
					{
						UITipManager.instance.ShowMoneyNotEnough(
							"Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
						BuyFail(id);
						return;
					}
					UserData.instance.subMoney(GlobalDef.MoneyType.MONEY_GOLD, (int)nextItem.cost);
					
                    AndroidScript.instance.onPurchase(nextItem.name, nextItem.itemCount + "", nextItem.cost + "");

					BuySuccess(id);
					break;
				default:
					break;
			}
		}
		else
		{
            //debug only
            if (GlobalData.closeDebug > 0)
            {
                switch (costType)
                {
                    case CostType.Money:
					    nextItem.vipExp = (ObscuredFloat)price;
                        SendPayRecord(nextItem.id.ToString());
                        if(ActivityData.getInstance() != null)
                        {
                            ActivityData.getInstance().updateChargeMoney((int)price);
                        }
                        UDStatistics.instance.AddPayData(nextItem.GetName(), nextItem.cocospay);
                        break;
                    case CostType.Thirdparty:
                    case CostType.Alipay:
                    case CostType.Wechatpay:
                        price = (float)(nextItem.itemType == ShopItemType.GiftBag ? nextItem.costThirdparty : nextItem.cost);
					    nextItem.vipExp = (ObscuredFloat)price;
                        SendPayRecord(nextItem.id.ToString());
                        if(ActivityData.getInstance() != null)
                        {
                            ActivityData.getInstance().updateChargeMoney((int)price);
                        }
                        UDStatistics.instance.AddPayData(nextItem.GetName(), nextItem.cocospay);
                        break;
                    case CostType.Diamond:
                        break;
                    case CostType.Gold:
                        break;
                    default:
                        break;
                }
                BuySuccess(id);
            }
		}
    }

	void delayPayingStatus()
	{
		isPaying = false;
	}

    /// <summary>
    /// The item is looked up in the current slot, so id must exist under curShopIndex; a null
    /// lookup would throw at the itemType check.
    /// </summary>
    public void BuySuccess(int id)
    {
        Debug.Log("Shop Item Buy Success!!!   " + id);
        isPaying = false;
        ShopItem item = GetItem(id);
        // Gift bags also log a "payCheck" event carrying their name and third-party price.
        if (item.itemType == ShopItemType.GiftBag)
        {
            item.Run();
            SimpleJson.JsonObject jo = new SimpleJson.JsonObject();
            jo.Add("gift_name", item.name);
            jo.Add("gift_price", item.costThirdparty.ToString());
            jo.Add("gift_action", "buySuccess");
            AndroidScript.instance.LogEvent("payCheck", jo.ToString());
        }
        else
        {
            item.Run();
        }

        if (OnBuySuccess != null)
            OnBuySuccess(id);

        // A pay type chosen in the selection dialog is saved as curPayType only here, after a
        // successful non-SMS money purchase. A failed purchase keeps asking.
        if (item.IsPayUseMoney())
        {
            if (item.costType == CostType.Money)
            {
                UDStatistics.instance.AddGlobalData(UDStatistics.DataKey.PayByShotMsg, 1);
            }

            if (bNeedShowPayTypeSelect() && item.costType != CostType.Money)
            {
                curPayType = selectPayType;
                SavePayType();
            }
        }
    }

    /// <summary>
    /// An id missing from the current slot shows the generic tip and returns before OnBuyFail
    /// fires. For a known item the tip appears only if it was paid with money, and OnBuyFail always
    /// fires.
    /// </summary>
    public void BuyFail(int id)
    {
        isPaying = false;
        if (GetItem(id) == null)
		{
            UITipManager.instance.ShowNormal("Tip_BuyFail");
			return;
		}
        if (GetItem(id).IsPayUseMoney())
        {
            UITipManager.instance.ShowNormal("Tip_BuyFail");
        }

        if (OnBuyFail != null)
            OnBuyFail(id);
    }
   
	public bool CanBuy()
	{
		return !isPaying;
	}

    //商品列表相关
    //***************  Shop Item & List  *************//
    public struct PayRecordInfo
    {
        public string payType;
        public string goodsId;
        public string goodsName;
        public float money;
    }
    public List<PayRecordInfo> payRecordInfoList = new List<PayRecordInfo>();


    /// <summary>
    /// Never returns null: a missing slot gets an empty dictionary added.
    /// </summary>
    Dictionary<int, List<int>> GetShopLists(int shopIdx)
    {
        if (DictShopLists.ContainsKey(shopIdx))
        {
            return DictShopLists[shopIdx];
        }

        Dictionary<int, List<int> > dict = new Dictionary<int, List<int> >();
        DictShopLists.Add(shopIdx, dict);
        return dict;
    }

    /// <summary>
    /// Never returns null and adds missing entries. The GiftBag type (1) keeps whatever list
    /// GiftBagDataManager.instance.GiftIdList returned on first request for that slot; other types
    /// start empty.
    /// </summary>
    public List<int> GetShopList(int shopIdx, int typeIdx)
    {
        Dictionary<int, List<int>> dict = GetShopLists(shopIdx);
        if (dict.ContainsKey(typeIdx))
            return dict[typeIdx];

        if (typeIdx == (int)ListType.GiftBag)
        {
            List<int> list = GiftBagDataManager.instance.GiftIdList;
            dict.Add(typeIdx, list);
            return list;
        }

        List<int> newList = new List<int>();
        dict.Add(typeIdx, newList);
        return newList;
    }

	/// <summary>
	/// Reads from the slot chosen by SetShopIdex.
	/// </summary>
	public List<int> GetShopList(int typeIdx)
	{
		return GetShopList ((int)curShopIndex, typeIdx);
	}

    void SetShopList(int typeIdx, List<int> lst)
    {
        SetShopList((int)curShopIndex, typeIdx, lst);
    }

    /// <summary>
    /// Replaces or adds the list for one type in one slot; the slot is created if needed.
    /// </summary>
    void SetShopList(int shopIdx, int typeIdx, List<int> lst)
    {
        Dictionary<int, List<int>> dict = GetShopLists(shopIdx);
        if (dict.ContainsKey(typeIdx))
            dict[typeIdx] = lst;
        else
            dict.Add(typeIdx, lst);
    }

    public ShopItem GetItem(int id)
    {
        return GetItem((int)curShopIndex, id);
    }

    /// <summary>
    /// Returns null when either the slot or the id is missing.
    /// </summary>
    public ShopItem GetItem(int shopIdx, int id)
    {
        if ( ShopItemDics.ContainsKey(shopIdx))
        {
            Dictionary<int, ShopItem> dict = ShopItemDics[shopIdx];
            if (dict.ContainsKey(id))
                return dict[id];
        }
        return null;
    }

    /// <summary>
    /// Only Diamond and Gold have an icon; every other cost type gets an empty string.
    /// </summary>
    public string GetCostIcon(CostType type)
    {
        string icon = string.Empty;
        if (type == CostType.Diamond)
            icon = "ui_mon_yuanbao";
        else if (type == CostType.Gold)
            icon = "ui_mon_yinliang";
        return icon;
    }

    /// <summary>
    /// Asking for the gift tab when HaveGiftBag is false falls back to the diamond tab. Both flags
    /// tell the UI to redraw.
    /// </summary>
    public void ChangeTab(ListType idx)
    {
		if (idx == ListType.GiftBag && !HaveGiftBag())
		{
			idx = ListType.Diamond;
		}
        activeTab = (int)idx;
        changeTab = true;
        isDirty = true;
    }

    public int GiftBagLeft = 1;
    public bool changeTab = true;

    public void RunLevelGift(int level)
    {
        UITipManager.instance.ShowNormal("get level " + level + "diamond reward");
    }

    /// <summary>
    /// Only gift bags can be removed. A new list without the id, including any repeats of it, is
    /// built from the current slot's gift list and then assigned to every slot that already has a
    /// gift list, so those slots share one list afterward. Returns false for other item types or an
    /// id not in the list.
    /// </summary>
    public bool RemoveItemFromList(int id)
    {
        ShopItem item = GetItem(id);
        Debug.Log("remove enter");
        if (item == null)
            return false;
        List<int> oldList = new List<int>();
        bool bSuccess = false;
        int oldType = (int)item.itemType;
        switch (item.itemType)
        {
            case ShopItemType.GiftBag:
                List<int> l = GetShopList((int)ListType.GiftBag);
                Debug.Log("remove giftBag" + (int)ListType.GiftBag + "~~~" + l);
                int giftLen = l.Count;
                for (int i = 0; i < giftLen; i++)
                {
                    if (l[i] == id)
                        bSuccess = true;
                    else
                        oldList.Add(l[i]);
                }

                foreach (var kvp in DictShopLists)
                {
                    Dictionary<int, List<int>> shopDict = kvp.Value;
                    if (shopDict.ContainsKey((int)ListType.GiftBag))
                    {
                        SetShopList(kvp.Key, (int)ListType.GiftBag, oldList);
                    }
                }
                break;
            default:
                break;
        }

        if (bSuccess)
        {
            Debug.Log("remove success");
            isDirty = true;
        }

        return bSuccess;
    }

    /// <summary>
    /// True if the current slot lists any gift bag, or if an enabled special bag is still
    /// available: grow bag with data, or cornucopia or daily-6 bags not bought today.
    /// </summary>
    public bool HaveGiftBag()
    {
        List<int> l = GetShopList((int)ListType.GiftBag);
		if (l.Count > 0 
            || (bNeedDiamondGrowGiftBag && diamondGrowGiftBag.HasData()) 
            || (bNeedCornucopiaGiftBag && (!CornucopiaGiftBagModel.instance.bDailyBought)) 
            || (bNeedDaily6GiftBag && (!Daily6GiftBagModel.instance.bDailyBought)))
				return true;

        return false;
    }

    public void GetLegendaryWeapon()
    {
        // Does nothing when no BuyGoldEquip instance is assigned.
        if (LegendaryEquipInstance)
        {
            LegendaryEquipInstance.buyWeapon();
        }
    }

    public void GetLegendaryEquip()
    {
        if (LegendaryEquipInstance)
        {
            LegendaryEquipInstance.buyGodEquip();
        }
    }

    public int localNoteVersion { 
        get { return m_localNoteVersion; } 
        set { m_localNoteVersion = value; }
    }
    public int localShopVersion
    {
        get { return m_localShopVersion; }
        set { m_localShopVersion = value; }
    }

    public int requestNoteVersion
    {
        get { return m_requestNoteVersion; }
        set { m_requestNoteVersion = value; }
    }
    public int requestShopVersion
    {
        get { return m_requestShopVersion; }
        set { m_requestShopVersion = value; }
    }

    /// <summary>
    /// True means the server data differs and should be downloaded; for example, local 5 against
    /// server 5 gives false. Any index other than SHORTMSG or PREFERENTIAL always returns true.
    /// </summary>
    public bool CheckShopVersion(GlobalDef.ShopIndex shopIdx, int version)
    {
        bool ret = true;
        switch (shopIdx)
        {
            case GlobalDef.ShopIndex.SHORTMSG:
                ret = (m_localNoteVersion != version);
                break;
            case GlobalDef.ShopIndex.PREFERENTIAL:
                ret = (m_localShopVersion != version);
                break;
        }
        return ret;
    }

    /// <summary>
    /// The matching requestXVersion must be set first, because it becomes the local version before
    /// parsing. Version and raw JSON are stored together so LoadDataFromPlayerPrefsX can rebuild
    /// the slot next launch. Other indices store nothing but still call SaveData.
    /// </summary>
    public void GetDataFromNet(int shopIdx, string dataJson)
    {
        switch (shopIdx)
        {
            case (int)GlobalDef.ShopIndex.SHORTMSG:
                localNoteVersion = requestNoteVersion;
                ParseData(shopIdx, dataJson);
                PlayerPrefsX.SetInt(UserDataDef.UserProName[53], localNoteVersion);
                PlayerPrefsX.SetString(UserDataDef.UserProName[55], dataJson);
                break;
            case (int)GlobalDef.ShopIndex.PREFERENTIAL:
                localShopVersion = requestShopVersion;
                ParseData(shopIdx, dataJson);
                PlayerPrefsX.SetInt(UserDataDef.UserProName[54], localShopVersion);
                PlayerPrefsX.SetString(UserDataDef.UserProName[56], dataJson);
                break;
        }
        GlobalFunc.SaveData();
    }

    /// <summary>
    /// Only this slot's tab lists are cleared; its ShopItemDics entries are kept. An item dropped
    /// from the new data stays reachable by GetItem but appears in no tab. The gift bags are then
    /// merged back into both slots.
    /// </summary>
    private void ParseData(int shopIdx, string dataJson)
    {
        isDirty = true;
        Dictionary<int, List<int>> dict = GetShopLists(shopIdx);
        dict.Clear();
        csvDataParent _data = new csvDataParent();
        _data.ParseData(dataJson);

        LoadDataFromStatic(shopIdx, _data);
        _data = null;

        // 20150716 礼包购买数据改为可能是从服务器下载的
        LoadGiftData();
    }

    private void LoadFirstOpen ()
	{
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[52]))
        {
            // Keeps the default true unless a value was stored.
            bFirstOpen = PlayerPrefsX.GetBool(UserDataDef.UserProName[52]);
        }

	}

    /// <summary>
    /// One-way: once saved, IsFirstOpen returns false on this and later launches.
    /// </summary>
    public void SaveFirstOpen ()
    {
        bFirstOpen = false;
        PlayerPrefsX.SetBool(UserDataDef.UserProName[52], bFirstOpen);
        GlobalFunc.SaveData();
    }

    public bool IsFirstOpen()
    {
        return bFirstOpen;
    }
    // 20150808 搜集渠道信息改了从手机下载不在请求服务器
    string userPayWays = "alipay";
    public string UserPayWays
    {
        get { return userPayWays; }
        set { userPayWays = value; }
    }

    /// <summary>
    /// Starts from "alipay" and changes only on an "ok" status. Any alipay-family entry wins over
    /// wx_wap: ["wx_wap","alipay"] gives alipay, ["wx_wap"] gives wechatpay, and an empty list
    /// keeps alipay.
    /// </summary>
    public void ParseUserPayWays(JSONNode jsonNode)
    {
        userPayWays = "alipay";//默认支付宝
        string strStatus = jsonNode["status"].ToString();
        if (string.Compare(strStatus, "ok") == 0)
        {

                JSONArray jarray = jsonNode["info"].AsArray;
                if (jarray != null)
                {
                    int tempAliNum = 0;
                    int tempWechatNum = 0;
                    for (int i = 0; i < jarray.Count; ++i)
                    {
                        string tempStr = jarray[i].ToString();
                        if (string.Compare(tempStr, "h5_alipay") == 0
                            || string.Compare(tempStr, "alipaymobile") == 0
                            || string.Compare(tempStr, "alipay") == 0
                             || string.Compare(tempStr, "btl_alipay") == 0)
                        {
                            tempAliNum++;
                        }
                        if (string.Compare(tempStr, "wx_wap") == 0)
                        {
                            tempWechatNum++;
                        }
                    }
                    if (tempAliNum > 0)
                    {
                        UserPayWays = PayTypes[(int)PayTypeIndex.ALIPAY];
                    }
                    else if (tempWechatNum > 0)
                    {
                        UserPayWays = PayTypes[(int)PayTypeIndex.WECHATPAY];
                    }
                }
        }
    }

    /// <summary>
    /// Any channel that ChannelMgr does not report as normal counts as an operator package.
    /// </summary>
    public bool isOperatorPkg()
    {
        bool ret = !ChannelMgr.GetInstance().isNormalChannel();
        return ret;
    }

    #region 首冲双倍钻石

    private bool m_bIsFirstChargeForDiamondDoubleAward = true;
    public bool IsFirstChargeForDiamondDoubleAward
    {
        get { return m_bIsFirstChargeForDiamondDoubleAward; }
        set { m_bIsFirstChargeForDiamondDoubleAward = value; }
    }

    #endregion

    public void SendPayRecord(string goodsId)
    {
    }
	/// <summary>
	/// goodsId must parse as an int, since the bBanshu path passes it to BuyFail. An empty payType
	/// becomes "thirdparty".
	/// </summary>
	public void Pay(string goodsId, string goodsName, float price, int num, string payType, string cmIap, string ctIap, string cuIap, string cmmIap, string middleIap, string channelBilling = null)
	{
		if (string.IsNullOrEmpty(payType)) {
			payType = "thirdparty";
		}

        if (GlobalData.bBanshu)
        {
			BuyFail(int.Parse(goodsId));
            return;
        }

        // On the Xiaomi channel, a cocospay key found in XiaomiIapDic replaces the three carrier
        // codes passed in.
        if (ChannelMgr.GetInstance().IsXiaomi() && ChannelMgr.XiaomiIapDic.ContainsKey(middleIap) == true)
        {
            ChannelMgr.XiaomiIap iapData = ChannelMgr.XiaomiIapDic[middleIap];
            cmIap = iapData.cmId;
            ctIap = iapData.ctId;
            cuIap = iapData.cuId;
        }

        // Without an explicit billing code, one is looked up by cocospay key and channel id. After
        // conversion, an empty or "-1" result is sent as "0".
        if (string.IsNullOrEmpty(channelBilling))
            channelBilling = StaticChannelBilling.Instance().getStr(middleIap, ChannelMgr.GetInstance().getChannelId());
        channelBilling = GlobalFunc.ConvertIAP(channelBilling);
        if (string.IsNullOrEmpty(channelBilling) || channelBilling == "-1")
        {
            AndroidScript.instance.pay(goodsId, goodsName, price, num, payType, cmIap, ctIap, cuIap, cmmIap, middleIap, "0");
        }
        else
        {
            AndroidScript.instance.pay(goodsId, goodsName, price, num, payType, cmIap, ctIap, cuIap, cmmIap, middleIap, channelBilling);
        }
	}
    #region 渠道类型判断

    /// <summary>
    /// bUseIphoneKind, two listed channel ids or an overseas build give IOS ahead of any operator
    /// check. Operator packages give OP, and all others PHONE.
    /// </summary>
    public int GetShopKind()
    {
        // 20150730 商店类型修改
        string tempStr = ChannelMgr.GetInstance().getChannelId();

        //ios 国服改为1
		if (bUseIphoneKind || tempStr == "001184" || tempStr == "000054" || GlobalData.bOverseas){
            return (int)GlobalDef.ShopKind.IOS;
        }
        else if (isOperatorPkg())
        {
            return (int)GlobalDef.ShopKind.OP;
        }
        else
        {
            return (int)GlobalDef.ShopKind.PHONE;
        }
    }

    public int mShotMsgPriceLimit = 30;

    //检查计费点限制
    public int CheckShotMsgPriceLimit()
	{
        // 20150724 添加小米渠道的短信计费点限制
        if (ChannelMgr.GetInstance().IsXiaomi())
        {
            mShotMsgPriceLimit = 30;
        }
        else
        {
            mShotMsgPriceLimit = 30;
        }


		return mShotMsgPriceLimit;
	}

    #endregion

    #region DiamondGrowGiftBag

    private DiamondGrowGiftBagModel m_diamondGrowGiftBag = new DiamondGrowGiftBagModel();

    public DiamondGrowGiftBagModel diamondGrowGiftBag
    {
        get { return m_diamondGrowGiftBag; }
    }

    /// <summary>
    /// 开关影响1、活动入口2、游戏中的充值行为
    /// </summary>
    public bool bNeedDiamondGrowGiftBag = true;

    private void InitDiamondGrowGiftBag()
    {
        m_diamondGrowGiftBag.InitData();
    }

    #endregion

    #region CornucopiaGiftBag

    private CornucopiaGiftBagModel m_cornucopiaGiftBag = new CornucopiaGiftBagModel();

    public CornucopiaGiftBagModel cornucopiaGiftBag
    {
        get { return m_cornucopiaGiftBag; }
    }

    /// <summary>
    /// 开关影响1、活动入口2、游戏中的充值行为
    /// </summary>
    public bool bNeedCornucopiaGiftBag = true;

    private void InitCornucopiaGiftBag()
    {

    }

    #endregion

    #region Daily6GiftBag

    private Daily6GiftBagModel m_daily6GiftBag = new Daily6GiftBagModel();

    public Daily6GiftBagModel daily6GiftBag
    {
        get { return m_daily6GiftBag; }
    }
    /// <summary>
    /// 开关影响1、活动入口2、游戏中的充值行为
    /// </summary>
    public bool bNeedDaily6GiftBag = true;

    /// <summary>
    /// Runs on every Init, so Daily6 never counts toward HaveGiftBag after readData.
    /// </summary>
    private void InitDaily6GiftBag()
    {
        //天天6礼付费已经去掉 2015/3/13
        bNeedDaily6GiftBag = false;
    }

    #endregion

    #region 充值选择支付方式

    string selectPayType = string.Empty;

    /// <summary>
    /// Writes both the pending choice and the stored payment's payType. payTypeIdx must be 0–4 or
    /// the PayTypes lookup throws. The choice becomes curPayType only in BuySuccess.
    /// </summary>
    public void SelectPayType(int payTypeIdx)
    {
        selectPayType = PayTypes[payTypeIdx];

        myPayParams.payType = selectPayType;
    }

    /// <summary>
    /// Leaves curPayType empty when nothing is stored, which later makes bNeedShowPayTypeSelect
    /// true on domestic builds.
    /// </summary>
    private void InitPayType()
    {
        string key = UserDataDef.UserProName[61];
        if (PlayerPrefsX.hasKey(key))
        {
            curPayType = PlayerPrefsX.GetString(key, string.Empty);
        }
    }

    private void SavePayType()
    {
        string key = UserDataDef.UserProName[61];
        PlayerPrefsX.SetString(key, curPayType);
        GlobalFunc.SaveData();
    }

    /// <summary>
    /// The dialog appears only on domestic builds with no saved pay type.
    /// </summary>
    public bool bNeedShowPayTypeSelect()
    {
        bool bComfirm = false;
        bComfirm = !GlobalData.bOverseas && string.IsNullOrEmpty(curPayType);
        return bComfirm;
    }

    //界面显示问题,"[python优惠提示]支付方式和优惠提示有冲突"
    public bool bNeedShowPreferential()
    {
        bool bComfirm = false;
        bComfirm = !string.IsNullOrEmpty(curPayType);
        return bComfirm;
    }

    /// <summary>
    /// Holds one pending third-party payment between PayThirdParty and AfterSelectPayType. A new
    /// PayThirdParty overwrites it.
    /// </summary>
    private class PayParams
    {
        public string goodsId = string.Empty;
        public string goodsName = string.Empty;
        public float price = 0;
        public int num = 0;
        public string payType = string.Empty;
        public string cmIap = string.Empty;
        public string ctIap = string.Empty;
        public string cuIap = string.Empty;
        public string cmmIap = string.Empty;
        public string middleIap = string.Empty;
        public string channelBilling = string.Empty;
    }
    
    private PayParams myPayParams = new PayParams();

    /// <summary>
    /// Passed to the selection dialog as its callback; it also runs directly when no dialog is
    /// needed.
    /// </summary>
    void AfterSelectPayType()
    {
        Pay(myPayParams.goodsId, myPayParams.goodsName, myPayParams.price, myPayParams.num, myPayParams.payType, myPayParams.cmIap, myPayParams.ctIap, myPayParams.cuIap, myPayParams.cmmIap, myPayParams.middleIap, myPayParams.channelBilling);
    }

    public void PayThirdParty(string goodsId, string goodsName, float price, int num, string payType, string cmIap, string ctIap, string cuIap, string cmmIap, string middleIap, string channelBilling = null)
    {
        myPayParams.goodsId = goodsId;
        myPayParams.goodsName = goodsName;
        myPayParams.price = price;
        myPayParams.num = num;
        // payType comes from curPayType, not from the argument. When the dialog runs,
        // SelectPayType overwrites it before AfterSelectPayType sends the payment.
        myPayParams.payType = curPayType;
        myPayParams.cmIap = cmIap;
        myPayParams.ctIap = ctIap;
        myPayParams.cuIap = cuIap;
        myPayParams.cmmIap = cmmIap;
        myPayParams.middleIap = middleIap;
        myPayParams.channelBilling = channelBilling;

        if (bNeedShowPayTypeSelect())
        {
            UITipManager.instance.ShowPayTypeSelect(AfterSelectPayType);
        }
        else
        {
            AfterSelectPayType();
        }
    }

    #endregion

    #region 首冲礼
    private FirstChargeGiftManager m_firstChargeManager = new FirstChargeGiftManager();
    public FirstChargeGiftManager firstChargeManager { get { return m_firstChargeManager; } }
    #endregion

    #region 钻石卡
    private DiamondCardManager m_diamondCardManager = new DiamondCardManager();
    public DiamondCardManager diamondCardManager { get { return m_diamondCardManager; } }
    #endregion
}
