/*
 * Holds one achievement: its settings from the achievement table, its progress and whether its
 * reward was claimed. parseData fills the fields and derives the statistics key whose record is
 * the progress, and ChangeCurrent refreshes that progress, capped at the target. Run marks the
 * achievement finished, saves, adds its points to statistics and grants both award slots through
 * the user-data and bag managers. Award types are plain integer codes: 1 equipment, 2 material, 4
 * diamond, 6 gold, 10 arcade coins.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class AchievementData
{
    // 奖励类型 (awardtype1), compared with an ObscuredInt
    public static class ITEM_TYPE
    {
        public const int NULL = 0;
        public const int EQUIP = 1;
    }

    public int templateID { get; set; }
    public string name { get; set; }
    public string describe { get; set; }
    public int target_id { get; set; }
    public int achievement_type { get; set; }
    /// <summary>
    /// Targets, rewards and points use ObscuredInt and convert implicitly to and from int, as the
    /// assignments from getInt show.
    /// </summary>
    public ObscuredInt num_1 { get; set; }
    public ObscuredInt num_2 { get; set; }
    public ObscuredInt awardtype1 { get; set; }
    public ObscuredInt awardid1 { get; set; }
    public ObscuredInt awardcount1 { get; set; }
    public ObscuredInt awardtype2 { get; set; }
    public ObscuredInt awardid2 { get; set; }
    public ObscuredInt awardcount2 { get; set; }
    public ObscuredInt achievement_point { get; set; }

    /// <summary>
    /// Progress and claim flag; together with templateID these are what AchievementDataManager
    /// persists.
    /// </summary>
    public ObscuredInt cur { get; set; }
    public bool finished { get; set; }
    public string dataKey { get; set; }

    public void parseData(int _id)
    {
        templateID = _id;
        csvDataParent data = AchievementDataManager.staticData;
        name = TextDataManager.GetStrFromStaticData(data, _id, "name");
        describe = TextDataManager.GetStrFromStaticData(data, _id, "describe");
        target_id = data.getInt(_id, "target_id");
        achievement_type = data.getInt(_id, "achievement_type");
        num_1 = data.getInt(_id, "num_1");
        num_2 = data.getInt(_id, "num_2");
        awardtype1 = data.getInt(_id, "awardtype1");
        awardid1 = data.getInt(_id, "awardid1");
        awardcount1 = data.getInt(_id, "awardcount1");
        awardtype2 = data.getInt(_id, "awardtype2");
        awardid2 = data.getInt(_id, "awardid2");
        awardcount2 = data.getInt(_id, "awardcount2");
        achievement_point = data.getInt(_id, "achievement_point");

        // num_2 becomes a suffix of the statistics key, so num_2 of 0 uses the plain key; type 3
        // with num_2 of 5 reads the record "kill_5".
        dataKey = DataStatistics.instance.GetDataKey(achievement_type, num_2);
        cur = DataStatistics.instance.GetRecord(dataKey);
    }

    /// <summary>
    /// Reloads progress from statistics and caps it at num_1, so a record of 12 against a target of
    /// 10 shows 10.
    /// </summary>
    public void ChangeCurrent()
    {
        cur = DataStatistics.instance.GetRecord(dataKey);
        if (cur > num_1)
        {
            cur = num_1;
        }
    }

    /// <summary>
    /// Maps an award type code to a sprite name: fixed sprites for 4, 6 and 10, the icon column of
    /// the material or equipment table (looked up by _id) for 2 and 1, and an empty string for any
    /// other type.
    /// </summary>
    public static string GetAwardSpriteNameByType(int _iType, int _id)
    {
        
        switch (_iType)
		{
		case 4://钻石
			return "ui_mon_yuanbao1";
		case 6://金币
			return "ui_mon_yinliang1";
		case 10://街机币
			return "JJ_B";
		case 2://材料
			string spriteName = StaticMaterial.Instance().getStr(_id, "icon"); 
			return spriteName;
		case 1://装备
			return StaticEquipment.Instance().getStr(_id, "icon"); 
		default:
			return string.Empty;
		}
    }

    /// <summary>
    /// Claims the reward. finished is set and saved before anything is granted, and the points are
    /// added to the AchievementPoint record and saved. Then both slots are granted; a slot with a
    /// positive count of type 4 or 6 is also reported to AndroidScript.onReward with coin code 2
    /// for type 4 and 1 for type 6, while other types are not reported.
    /// </summary>
    public void Run()
    {
        finished = true;
        AchievementDataManager.instance.saveData();

        DataStatistics.instance.AddRecord(DataStatistics.StatisticsDataType.AchievementPoint, achievement_point);
        DataStatistics.instance.SaveLocalData();

        addAward(awardtype1, awardid1, awardcount1);
        addAward(awardtype2, awardid2, awardcount2);
        if(awardcount1 > 0)
        {
            int iCoin = 0;
            if ((int)awardtype1 == 4)
            {
                iCoin = 2;
            }
            else if ((int)awardtype1 == 6)
            {
                iCoin = 1;
            }
            if(iCoin != 0)
                AndroidScript.instance.onReward((int)(awardcount1) + "", GlobalDef.RewordType.ACHIEVEMENT_REWORD, iCoin + "");
        }
        if(awardcount2 > 0)
        {
            int iCoin = 0;
            if ((int)awardtype2 == 4)
            {
                iCoin = 2;
            }
            else if ((int)awardtype2 == 6)
            {
                iCoin = 1;
            }
            if(iCoin != 0)
                AndroidScript.instance.onReward((int)(awardcount2) + "", GlobalDef.RewordType.ACHIEVEMENT_REWORD, iCoin + "");
        }
    }

    /// <summary>
    /// Grants one award slot; unknown types, including 0, grant nothing. Currency goes through
    /// addMoney. A material becomes one bag item carrying the count, while equipment adds a single
    /// item and does not use count. Both bag branches save that bag immediately.
    /// </summary>
    private void addAward(int type, int id, int count)
    {
        switch (type)
        {
            case 4://钻石
                UserData.instance.addMoney(GlobalDef.MoneyType.MONEY_DIAMOND, count, UDStatistics.DataKey.GemByOther);
                break;
            case 6://金币
                UserData.instance.addMoney(GlobalDef.MoneyType.MONEY_GOLD, count, UDStatistics.DataKey.GoldByOther);
                break;
            case 2://材料
                BaseItem bi = GlobalFunc.createItemByType(GlobalDef.EQUIPMENT_TYPE.MATERIAL, id);
                bi.haveNum = count;
                BagStruct material = BagManager.instance.getBagByType(GlobalDef.EQUIPMENT_TYPE.MATERIAL);
                material.addItem(bi, UDStatistics.DataKey.ItemByOther);

                BagManager.instance.saveByType(GlobalDef.EQUIPMENT_TYPE.MATERIAL);
                break;
            case 10://街机币
                UserData.instance.addMoney(GlobalDef.MoneyType.MONEY_JIEJI_MONEY, count, UDStatistics.DataKey.BuyJiejiMoney);
                break;
            case 1://装备
                EquipmentItem ei = new EquipmentItem(new LocalEquipData(id, 0, 0, 0));
                BagManager.instance.getEquipmentBag().AddItem(ei);
                BagManager.instance.saveByType(GlobalDef.EQUIPMENT_TYPE.EQUIPMENT);
                break;
            default: break;
        }
    }

    /// <summary>
    /// Builds the reward preview: one entry for the first award slot when its type is one of the
    /// five known codes, then the achievement-point entry, so the array holds one or two elements.
    /// </summary>
    public SuccessItem[] GetShowItems()
    {
        List<SuccessItem> items = new List<SuccessItem>();

        if ((int)awardtype1 == 4)
        {
            SuccessItem item1 = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), awardcount1, SuccessItem.AtlasType.Default);
            items.Add(item1);
        }
        else if ((int)awardtype1 == 6)
        {
            SuccessItem item = new SuccessItem("ui_mon_yinliang1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD"), awardcount1, SuccessItem.AtlasType.Default);
            items.Add(item);
        }
        else if ((int)awardtype1 == 2)
        {
            SuccessItem item = new SuccessItem(StaticMaterial.Instance().getStr(awardid1, "icon"),
                EquipMatItem.GetName(awardid1), awardcount1, SuccessItem.AtlasType.Default);
            items.Add(item);
        }
        else if ((int)awardtype1 == (int)(1))
        {
            string itemName = TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), awardid1, "name");
            SuccessItem item = new SuccessItem(StaticEquipment.Instance().getStr(awardid1, "icon"),
                itemName, awardcount1, SuccessItem.AtlasType.Equipment);
            items.Add(item);
        }
        else if ((int)awardtype1 == 10)
        {
            SuccessItem item1 = new SuccessItem("JJ_B", TextDataManager.GetText("UI_TEXT_ITEM_NAME_ARCADE_COIN"), awardcount1, SuccessItem.AtlasType.Default);
            items.Add(item1);
        }

        // Achievement point
        SuccessItem item2 = new SuccessItem("main_city_08", TextDataManager.GetText("UI_TEXT_ITEM_NAME_ACHIEVEMENT_POINT"), achievement_point, SuccessItem.AtlasType.Default);
        items.Add(item2);

        return items.ToArray();
    }
}
