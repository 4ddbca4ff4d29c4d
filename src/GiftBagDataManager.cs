/*
 * Builds the shop's gift-bag list from a gift response, taken either from the server or from a
 * bundled JSON file, and derives two lists of still-buyable IDs, one limited to bags shown on the
 * main map. GetData filters each gift by the current shop kind, converts it into a GiftBagModel,
 * and merges the resulting IDs into a stored history array. Purchases take IDs out through Remove.
 * The level gift bag is tracked separately through PlayerPrefsX keys built on one prefix: one key
 * records whether the bag was bought, and one per level threshold records whether its reward was
 * claimed.
 */
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using ElvoFen;
using LitJson;

public class GiftBagDataManager
{

    public static readonly GiftBagDataManager instance = new GiftBagDataManager();
    /// <summary>
    /// Suffix added to the gift key prefix to name the stored array of every gift bag ID seen.
    /// </summary>
    public static readonly string giftArrayKey = "History";

    public List<GiftBagModel> GiftBags = new List<GiftBagModel>();
    public List<int> GiftIdList = new List<int>(); //待购买的礼包id列表
    public List<int> MapIdList = new List<int>(); //待购买的相跟主地图有关的礼包id列表

    public bool haveLevelGift = false;
    /// <summary>
    /// Maps each level threshold to whether its reward was claimed; ReadLevelGift fills it and
    /// GetLevelGiftAward updates it.
    /// </summary>
    public Dictionary<int, bool> levelHistoryDict = new Dictionary<int, bool>();

    public int currentBagId = 0;
    public static UIGetLevelGift UILevelGift = null;

    /// <summary>
    /// Reads the bundled gift table and passes it to GetData, so offline gifts take the same path
    /// as a server reply. Each top-level JSON key holds one gift object whose "gift" array lists
    /// its items.
    /// </summary>
    public void LoadDataFromStatic()
    {
        MsgGiftListRep rep = new MsgGiftListRep();
        string sa = "Json/StaticGift";
        
        TextAsset a1 = Resources.Load(sa, typeof(TextAsset)) as TextAsset;
        JSONNode json = JSON.Parse(a1.text);
        JSONClass root = json.AsObject;

        int count = json.Count;

        for (int i = 0; i < count; i++)
        {
            Debug.Log("Load Gift FromStatic = " + i);
            Gift gift = new Gift();
            string key = root.key(i);
            JSONNode temp = root[key];

            gift.id = temp["id"].AsInt;
            gift.cocospay = temp["cocospay"];
            gift.iap = temp["iap"];
            gift.iconId = temp["iconId"];
            gift.info = temp["info"];
            gift.inhome = temp["inhome"].AsInt;
            gift.limit = temp["limit"].AsInt;
            gift.type = temp["type"].AsInt;
            gift.title =    temp["title"];
            gift.effects = temp["effects"].AsInt;
            gift.mark_type = temp["mark_type"].AsInt;
            gift.mark_text = temp["mark_text"];
            // The end time is parsed as a 32-bit int and then widened to long.
            gift.timeEnd = (long)temp["timeEnd"].AsInt;
            gift.price_0 = temp["price_0"].AsInt;
            gift.price_1 = temp["price_1"].AsInt;

            JSONNode giftArrayNode = temp["gift"];
            JSONArray giftArray = giftArrayNode.AsArray;

            for (int j = 0; j < giftArray.Count; j++)
            {
                Item item = new Item();
                JSONNode temp2 = giftArray[j];

                item.item = temp2["item"].AsInt;
                item.type = temp2["type"].AsInt; 
                item.number = temp2["number"].AsInt;

                gift.gift.Add(item);
            }
            rep.giftList.Add(gift);
        }
        GetData(rep);
    }

    //从服务器返回处理数据转换方法
    public void GetData(MsgGiftListRep rep)
    {
        // Rebuilds all three lists from scratch, so a bag missing from this reply disappears from
        // the shop.
        GiftBags.Clear();
        GiftIdList.Clear();
        MapIdList.Clear();

        int curShopKind = ShopManager.instance.GetShopKind();

        int GiftBags_len = rep.giftList.Count;
        List<int> personal_tmp_id_list = new List<int>();
        for (int i = 0; i < GiftBags_len; i++)
        {
            Gift data = rep.giftList[i];
            // Skips gifts with no price for the active shop kind: kind 0 needs price_1 and kind 1
            // needs price_0, while any other kind keeps every gift. Skipped gifts also stay out of
            // the history array.
            if ((curShopKind == 0 && data.price_1 == 0) 
                || (curShopKind == 1 && data.price_0 == 0))
            {
                continue;
            }
            GiftBagModel giftBag = new GiftBagModel();
            giftBag.bShowInMap = data.inhome == 1;
            giftBag.bShowLight = data.effects == 1;

            giftBag.name = data.title;
            giftBag.name_TW = giftBag.name;
            // A bag ID is the gift ID plus 100, e.g. gift 5 becomes bag 105; the history, the ID
            // lists and the purchase keys in GiftBagModel all use this offset ID.
            giftBag.id = 100 + data.id;
            personal_tmp_id_list.Add(giftBag.id);
            giftBag.itemDesc = data.info;
            giftBag.itemDesc_TW = giftBag.itemDesc;
            giftBag.itemCount = 1;
            giftBag.markType = data.mark_type;
            giftBag.markTxt = data.mark_text;
            giftBag.icon = data.iconId;

            giftBag.GetGifts(data.gift);

			giftBag.bagType = (GiftBagType)data.type;
            giftBag.itemType = ShopItemType.GiftBag;

            
            // Cost starts at price_1. Kind 0 keeps it as a money price with no third-party price.
            // Kind 1 zeroes it and uses price_0 as a third-party price. Any other kind also sets
            // the third-party price from price_0 but leaves cost at price_1.
            giftBag.cost = (ObscuredFloat)(float)data.price_1;
            //真实价格
            if (curShopKind == 0)
            {
                giftBag.costType = CostType.Money;
                giftBag.costThirdparty = (ObscuredFloat)(float)0;
            }
            //打折后的价格（原价对应于此）
            else if (curShopKind == 1)
            {
                giftBag.costType = CostType.Thirdparty;
                giftBag.costThirdparty = (ObscuredFloat)(float)data.price_0;
                giftBag.cost = (ObscuredFloat)(float)0;
            }
            else
            {
                giftBag.costType = CostType.Thirdparty;
                giftBag.costThirdparty = (ObscuredFloat)(float)data.price_0;
            }
            giftBag.cocospay = data.cocospay;
            giftBag.iap = data.iap;
            giftBag.timeEnd = data.timeEnd;
            giftBag.bTimeLimit = data.limit == 1 ? true : false;

            //2.1设置mm计费id
            if (giftBag.cocospay == "wlsswz5")
            {
                giftBag.cmId = 5;
                giftBag.ctId = "TOOL5";
                giftBag.mmId = 5;
                giftBag.cuId = 5;
            }
            else if (giftBag.cocospay == "wlsswz7")
            {
                giftBag.cmId = 7;
                giftBag.ctId = "TOOL7";
                giftBag.mmId = 7;
                giftBag.cuId = 7;
            }
            else if (giftBag.cocospay == "wlsswz22")
            {
                giftBag.cmId = 11;
                giftBag.ctId = "TOOL11";
                giftBag.mmId = 11;
                giftBag.cuId = 11;
            }
            else
            {
                giftBag.cmId = 0;
                giftBag.ctId = string.Empty;
                giftBag.mmId = 0;
                giftBag.cuId = 0;
            }
            GiftBags.Add(giftBag);

            // Only bags that CanBuy accepts, meaning not yet marked purchased, enter the buyable
            // lists, so MapIdList is always a subset of GiftIdList.
            if (giftBag.CanBuy()) //是否可购买
            {
                GiftIdList.Add(giftBag.id);

                if (giftBag.bShowInMap) //是否在主地图上显示
                {
                    MapIdList.Add(giftBag.id);
                }
            }
        }

        ShopManager.instance.HaveGiftBag();

        // Merges previously stored IDs into this reply's IDs: current IDs keep their order and
        // stored IDs not among them are appended. E.g. current [105,107] with stored [103,105]
        // saves [105,107,103]. The array is written even when nothing was stored before.
        string key = UserDataDef.UserProName[UserDataDef._giftKeyPre] + giftArrayKey;
        if (PlayerPrefsX.hasKey(key))
        {
            int[] copyArray = PlayerPrefsX.GetIntArray(key);
            for (int i = 0; i < copyArray.Length; i++)
            {
                bool isExist = false;
                foreach (int temp in personal_tmp_id_list)
                {
                    if (temp == copyArray[i])
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    personal_tmp_id_list.Add(copyArray[i]);
                }
            }
        }

        PlayerPrefsX.SetIntArray(key, personal_tmp_id_list.ToArray());
    }

    /// <summary>
    /// Linear search over GiftBags; returns null when no bag has the ID.
    /// </summary>
    public GiftBagModel GetGiftBag(int id)
    {
        foreach (GiftBagModel gift in GiftBags)
        {
            if (gift.id == id) return gift;
        }
        return null;
    }

    /// <summary>
    /// Returns the ID of the first bag whose cocospay matches, or -1 if none does.
    /// </summary>
    public int GetGiftBagIDByCocopay(string cocopay)
    {
        int _giftbag_id = -1;
        for (int index = 0; index < GiftBags.Count; index++)
        {
            GiftBagModel _itemBag = (GiftBagModel)GiftBags[index];
            if (_itemBag.cocospay == cocopay)
            {
                _giftbag_id = _itemBag.id;
                break;
            }
        }
        return _giftbag_id;
    }

    /// <summary>
    /// 获取2.0商城中是否有光效
    /// </summary>
    public bool ShowLight(int id)
    {
        GiftBagModel gift = GiftBagDataManager.instance.GetGiftBag(id);
        if (gift == null)
            return false;
        return gift.bShowLight;
    }

    /// <summary>
    /// Removes the ID from the shop's item list and from both buyable lists; GiftBagModel.Run calls
    /// this after a purchase.
    /// </summary>
    public void Remove(int _id)
    {
        ShopManager.instance.RemoveItemFromList(_id);
        RemoveGift(_id);
        RemoveMapId(_id);
    }

    private void RemoveGift(int _id)
    {
        // Removes only the first match and breaks right away, because continuing a foreach after
        // changing a List throws.
        foreach (int id in GiftIdList)
        {
            if (id == _id)
            {
                GiftIdList.Remove(id);
                break;
            }
        }
    }

    private void RemoveMapId(int id)
    {
        foreach (int temp in MapIdList)
        {
            if (temp == id)
            {
                MapIdList.Remove(temp);
                break;
            }
        }
    }

    /// <summary>
    /// True only when the level bag was bought and some threshold at or below the player's level
    /// has a stored claim value of 0. E.g. thresholds [10,20,30] at level 25, with level 10 stored
    /// as 1 and level 20 as 0, gives true. A threshold with no stored key never counts.
    /// </summary>
    public bool CanGetLevelGift()
    {
        bool bCanGet = false;

        const string keyName = GlobalData.PAY_ID_LEVEL_GIFT_BAG;
        string keyPre = UserDataDef.UserProName[UserDataDef._giftKeyPre] + keyName;

        if (HasBoughtLevelGift())
        {
            int[] arr = StaticLevel_gift.Instance().allID;
            int nMax = arr.Length;
            int myLevel = UserData.instance.level;

            for (int i = 0; i < nMax; i++)
            {
                if (arr[i] <= myLevel)
                {
                    string levelKey = keyPre + "level" + arr[i];
                    if (PlayerPrefsX.hasKey(levelKey) && PlayerPrefsX.GetInt(levelKey) == 0)
                    {
                        bCanGet = true;
                        break;
                    }
                }
            }
        }

        return bCanGet;
    }

    /// <summary>
    /// Marks the bag bought and, if the level gift window has registered itself in UILevelGift,
    /// tells it about the purchase.
    /// </summary>
    public static void LevelBagBuySuccess()
    {
        BuySuccessLevelGift();

        if (UILevelGift != null)
        {
            UILevelGift.BuySuccess();
        }
    }

    public static void BuySuccessLevelGift()
    {
        const string keyName = GlobalData.PAY_ID_LEVEL_GIFT_BAG;

        string keyPre = UserDataDef.UserProName[UserDataDef._giftKeyPre] + keyName;

        // A value of 0 at the prefix key means bought, and a missing key means not bought;
        // HasBoughtLevelGift and SaveLevelGift use the same inverted encoding.
        PlayerPrefsX.SetInt(keyPre, 0);

        GlobalFunc.SaveData();
    }

    public bool HasBoughtLevelGift()
    {
        const string keyName = GlobalData.PAY_ID_LEVEL_GIFT_BAG;
        string keyPre = UserDataDef.UserProName[UserDataDef._giftKeyPre] + keyName;

        bool bHasBought = false;
        if (PlayerPrefsX.hasKey(keyPre))
        {
            bHasBought = PlayerPrefsX.GetInt(keyPre) == 0 ? true : false;
        }

        return bHasBought;
    }

    /// <summary>
    /// Loads the bought flag and each threshold's claim state, where a stored 1 means claimed and
    /// anything else means unclaimed. Dictionary.Add throws if StaticLevel_gift lists a threshold
    /// twice.
    /// </summary>
    public void ReadLevelGift()
    {
        haveLevelGift = HasBoughtLevelGift();

        const string keyName = GlobalData.PAY_ID_LEVEL_GIFT_BAG;
        string keyPre = UserDataDef.UserProName[UserDataDef._giftKeyPre] + keyName;

        levelHistoryDict.Clear();

        int[] arr = StaticLevel_gift.Instance().allID;
        int nMax = arr.Length;

        for (int i = 0; i < nMax; i++)
        {
            int value = PlayerPrefsX.GetInt(keyPre + "level" + arr[i]);
            levelHistoryDict.Add(arr[i], value == 1 ? true : false);
        }
    }

    /// <summary>
    /// Writes the bought flag back in its inverted form and writes one key per threshold;
    /// thresholds missing from the dictionary are stored as unclaimed.
    /// </summary>
    public void SaveLevelGift()
    {
        const string keyName = GlobalData.PAY_ID_LEVEL_GIFT_BAG;
        string keyPre = UserDataDef.UserProName[UserDataDef._giftKeyPre] + keyName;

        PlayerPrefsX.SetInt(keyPre, haveLevelGift ? 0 : 1);

        int[] arr = StaticLevel_gift.Instance().allID;
        int nMax = arr.Length;

        for (int i = 0; i < nMax; i++)
        {
            if (this.levelHistoryDict.ContainsKey(arr[i]))
            {
                PlayerPrefsX.SetInt(keyPre + "level" + arr[i], levelHistoryDict[arr[i]] ? 1 : 0);
            }
            else
            {
                PlayerPrefsX.SetInt(keyPre + "level" + arr[i], 0);
            }
        }
    }

    /// <summary>
    /// Grants the diamond amount from the static table's "num" column for this threshold, marks the
    /// threshold claimed both in PlayerPrefsX and in levelHistoryDict, saves, and returns the
    /// amount.
    /// </summary>
    public int GetLevelGiftAward(int _level)
    {
        int gem = StaticLevel_gift.Instance().getInt(_level, "num");

        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_DIAMOND, gem, UDStatistics.DataKey.GemByOther);
        const string keyName = GlobalData.PAY_ID_LEVEL_GIFT_BAG;
        string keyPre = UserDataDef.UserProName[UserDataDef._giftKeyPre] + keyName;

        PlayerPrefsX.SetInt(keyPre + "level" + _level, 1);
        GlobalFunc.SaveData();

        if (levelHistoryDict.ContainsKey(_level))
        {
            levelHistoryDict[_level] = true;
        }
        else
        {
            levelHistoryDict.Add(_level, true);
        }

        return gem;
    }
}
