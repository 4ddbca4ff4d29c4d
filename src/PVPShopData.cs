/*
 * Holds one PVP shop slot read from the StaticCompetition_shop table: it rolls a concrete item and
 * quantity, grants that item when bought, and builds the entries used to display it. parseData
 * must run first, because it loads the id range and the quantity-weight map and resets the rolled
 * state. RollItem then sets rollItemId and rollItemNum. Both run and GetShowItems read those
 * rolled values and switch on item_type to choose the currency, bag or hero path. run also marks
 * the slot bought and sends a pvpShopPayLog event.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using UnityEngine;

public class PVPShopData
{
    public int templateID { get; set; }     //ID
    public int poolIdx { get; set; }        //物品池子ID
    public int item_type { get; set; }      // 物品类型
    public int item_start { get; set; }     //开始id
    public int item_end { get; set; }       //结束ID
    public int item_weight { get; set; }    //权重
    /// <summary>
    /// Maps a quantity (key) to its integer weight (value), filled from a JSON object such as
    /// {"10":"3","20":"1"}; RollItem picks a quantity in proportion to these weights.
    /// </summary>
    Dictionary<int, int> num_probability = new Dictionary<int, int>();//数量概率
    public int rollItemId { get; set; }     //随机出来的物品ID
    public int rollItemNum { get; set; }    //随机出来的物品数量
    public string itemShowName { get; set; }    //物品显示名
    public bool bought { get; set; }        //物品是否已买


    /// <summary>
    /// Reused by GetShowItems, which clears it on every call and returns a new array built from it.
    /// </summary>
    List<SuccessItem> ItemList = new List<SuccessItem>();
    public void parseData(int _id)
    {
        templateID = _id;
        poolIdx = StaticCompetition_shop.Instance().getInt(_id, "type");
        item_type = StaticCompetition_shop.Instance().getInt(_id, "item_type");
        item_start = StaticCompetition_shop.Instance().getInt(_id, "start");
        item_end = StaticCompetition_shop.Instance().getInt(_id, "end");
        item_weight = StaticCompetition_shop.Instance().getInt(_id, "weight");

        // Cleared first so parsing again does not hit duplicate keys in Add.
        num_probability.Clear();
        string num_probability_str = StaticCompetition_shop.Instance().getStr(_id, "num_probability");
        // If the text does not parse, or is not a JSON object, the map stays empty and RollItem
        // leaves rollItemNum at 0.
        JSONNode node_p = JSON.Parse(num_probability_str);
        if (node_p != null)
        {
            JSONClass sub = node_p as JSONClass;
            if (sub != null)
            {
                int node_c = sub.Count;
                for (int i = 0; i < node_c; i++)
                {
                    string key_str = sub.key(i);
                    // Keys and values must be integer strings, or int.Parse throws; two keys that
                    // parse to the same number (such as "5" and "05") make Add throw.
                    int num = int.Parse(key_str);
                    string value_str = (string)sub[i];
                    int probability = int.Parse(value_str);
                    num_probability.Add(num, probability);
                }
            }
        }

        rollItemId = 0;
        rollItemNum = 0;
        itemShowName = string.Empty;
        bought = false;
    }

    //随机出来物品
    public void RollItem()
    {
        rollItemId = 0;
        rollItemNum = 0;
        bought = false;
        // Unity's integer Random.Range excludes its maximum, so the +1 makes item_end reachable;
        // for example, 1001..1003 yields 1001, 1002 or 1003.
        rollItemId = UnityEngine.Random.Range(item_start, item_end + 1);

        //求概率总值
        int i = 0;
        int count_all = 0;
        for (i = 0; i < num_probability.Count; ++i)
        {
            KeyValuePair<int, int> pair = num_probability.ElementAt(i);
            count_all += pair.Value;
        }
        Debug.Log("pvpshop item " + templateID + " total wetight = " + count_all);
        // Gives a value in [0, count_all). With an empty map, the loop below matches nothing and
        // rollItemNum stays 0.
        int count_rand = UnityEngine.Random.Range(0, count_all);
        Debug.Log("pvpshop item roll wetight = " + count_rand);
        int count_temp = 0;
        for (i = 0; i < num_probability.Count; ++i)
        {
            KeyValuePair<int, int> pair = num_probability.ElementAt(i);
            // Each pair owns a band of width equal to its weight, laid end to end. With weights
            // {10:3, 20:1} (total 4), rolls 0–2 give 10 and a roll of 3 gives 20.
            if (count_temp <= count_rand && count_rand < (count_temp + pair.Value))
            {
                rollItemNum = pair.Key;
                break;
            }
            count_temp += pair.Value;
        }
    }

    //购买物品
    public void run()
    {
        // Set before the item is granted.
        bought = true;
        switch (item_type)
        {
            case (int)GlobalDef.PVPShopItemType.GOLD:  //金币
                UserData.instance.addMoney(GlobalDef.MoneyType.MONEY_GOLD, rollItemNum, UDStatistics.DataKey.GoldByOther);
                break;
            case (int)GlobalDef.PVPShopItemType.GEM:  //钻石 
                UserData.instance.addMoney(GlobalDef.MoneyType.MONEY_DIAMOND, rollItemNum, UDStatistics.DataKey.GemByOther);
                break;
            case (int)GlobalDef.PVPShopItemType.EQUIPMENT:  // 装备
                EquipmentBag equipBag = BagManager.instance.getEquipmentBag();
                // Adds a single piece built only from rollItemId; rollItemNum is not used for
                // equipment.
                EquipmentItem equipItem = new EquipmentItem(new LocalEquipData(rollItemId, 0, 0,0));
                equipBag.AddItem(equipItem);
                BagManager.instance.saveData();
                break;
            case (int)GlobalDef.PVPShopItemType.POTION:  // 药品
                BagStruct potionBag = BagManager.instance.getPotionBag();
                PotionItem potionItem = new PotionItem(rollItemId, rollItemNum);
                potionBag.addItem(potionItem, UDStatistics.DataKey.ItemByOther);
                BagManager.instance.saveData();
                //添加改药剂已购买的记录
                UserData.instance.AddMedicineByID(rollItemId, rollItemNum);
                UserData.instance.SaveMedicineData();
                break;
            case (int)GlobalDef.PVPShopItemType.MATERIAL:  // 材料
                BagStruct mbag = BagManager.instance.getMaterialBag();
                EquipMatItem item = new EquipMatItem(rollItemId, rollItemNum);
                mbag.addItem(item, UDStatistics.DataKey.ItemByOther);
                BagManager.instance.saveData();
                break;
            case (int)GlobalDef.PVPShopItemType.GENERAL:            // 将领
                // Draws the general by id; the quantity is not used.
                HeroManager.instance.DrawOneGeneral(rollItemId);
                HeroManager.instance.saveGeneralHero();
                break;
        }
        //打点
        JSONClass json = new JSONClass();
        // The enum name is logged; a value with no enum member is logged as its number.
        GlobalDef.PVPShopItemType itemType = (GlobalDef.PVPShopItemType)item_type;
        json.Add("itemType", itemType.ToString());
        // parseData resets itemShowName to empty, so the logged name is whatever a caller set
        // afterwards.
        json.Add("itemShowName", itemShowName);
        AndroidScript.instance.LogEvent("pvpShopPayLog", json.ToString());
    }

    //获取展示物品信息
    public SuccessItem[] GetShowItems()
    {
        ItemList.Clear();
        switch (item_type)
        {
            case (int)GlobalDef.PVPShopItemType.GOLD:  //金币
                SuccessItem YinLiang = new SuccessItem("ui_mon_yinliang1",
                                               TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD", null, TextDataManager.LANGUAGE.DEFAULT)
                                          , rollItemNum, SuccessItem.AtlasType.Default);

                ItemList.Add(YinLiang);
                break;
            case (int)GlobalDef.PVPShopItemType.GEM:  //钻石 
                SuccessItem YuanBao = new SuccessItem("ui_mon_yuanbao1",
                                          TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND", null, TextDataManager.LANGUAGE.DEFAULT)
                                     , rollItemNum, SuccessItem.AtlasType.Default);

                ItemList.Add(YuanBao);
                break;
            case (int)GlobalDef.PVPShopItemType.EQUIPMENT:  // 装备
                // Icon and name come from the equipment data for the rolled id; each case picks
                // its own atlas type for the icon.
                EquipmentItem equipItem = EquipmentItem.GetData(rollItemId);
                SuccessItem zhunbei = new SuccessItem(equipItem.icon, equipItem.name, rollItemNum, SuccessItem.AtlasType.Equipment);
                ItemList.Add(zhunbei);
                break;
            case (int)GlobalDef.PVPShopItemType.POTION:  // 药品

                string itemStr = TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), rollItemId, "name");
                string icon4Pos = StaticPotion.Instance().getStr(rollItemId, "icon");

                SuccessItem yaopingpos = new SuccessItem(icon4Pos, itemStr, rollItemNum, SuccessItem.AtlasType.Default);

                ItemList.Add(yaopingpos);
                break;
            case (int)GlobalDef.PVPShopItemType.MATERIAL:  // 材料
                string name = EquipMatItem.GetName(rollItemId);
                string icon4Material = StaticMaterial.Instance().getStr(rollItemId, "icon");
                SuccessItem Cailiao = new SuccessItem(icon4Material, name, rollItemNum, SuccessItem.AtlasType.Default);
                ItemList.Add(Cailiao);
                break;
            case (int)GlobalDef.PVPShopItemType.GENERAL:            // 将领
                string name2 =
                    TextDataManager.GetStrFromStaticData(StaticHero.Instance(), rollItemId, "name");
                string icon = StaticHero.Instance().getStr(rollItemId, "icon");

                SuccessItem jierenerIte = new SuccessItem(icon, name2, rollItemNum, SuccessItem.AtlasType.Hero);
                ItemList.Add(jierenerIte);
                break;

        }
        return ItemList.ToArray();
    }
}
