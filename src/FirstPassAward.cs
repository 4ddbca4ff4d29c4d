/*
 * Holds the first-clear reward for a dungeon, read from the StaticFirst_down row with the same id.
 * The rewards sit in paired columns: num1 and num2 hold the gold and diamond amounts, and award3
 * to award6 with num3 to num6 give the id and count of equipment, medicine, material and general.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FirstPassAward {
    public int dungeonID
    {
        get;
        set;
    }
    public string contentTxt
    {
        get;
        set;
    }
    public ObscuredInt gold
    {
        get;
        set;
    }
    public ObscuredInt diamond
    {
        get;
        set;
    }
    public ObscuredInt equipmentID
    {
        get;
        set;
    }
    public ObscuredInt equipmentNum
    {
        get;
        set;
    }
    public ObscuredInt medicineID
    {
        get;
        set;
    }
    public ObscuredInt medicineNum
    {
        get;
        set;
    }
    public ObscuredInt meterialID
    {
        get;
        set;
    }
    public ObscuredInt meterialNum
    {
        get;
        set;
    }
    public ObscuredInt generalID
    {
        get;
        set;
    }
    public ObscuredInt generalNum
    {
        get;
        set;
    }
     //判断id是否已存在
        public static bool HasFirstPassAward(int _id)
        {
            // A row counts as present unless its num1 column, the same column parseData reads as
            // gold, is -1.
            int retID = StaticFirst_down.Instance().getInt(_id, "num1");
            bool hasID = retID != (-1);
            return hasID;
        }
        //根据id从静态表中获取对应的静态数据
    public void parseData(int _id)
    {
        // Fills every field from row _id without checking that the row exists; HasFirstPassAward
        // is that check.
        dungeonID = _id;
        contentTxt = TextDataManager.GetStrFromStaticData(StaticFirst_down.Instance(), _id, "txt");
        gold = StaticFirst_down.Instance().getInt(_id, "num1");
        diamond = StaticFirst_down.Instance().getInt(_id, "num2");
        equipmentID = StaticFirst_down.Instance().getInt(_id, "award3");
        equipmentNum = StaticFirst_down.Instance().getInt(_id, "num3");
        medicineID = StaticFirst_down.Instance().getInt(_id, "award4");
        medicineNum = StaticFirst_down.Instance().getInt(_id, "num4");
        meterialID = StaticFirst_down.Instance().getInt(_id, "award5");
        meterialNum = StaticFirst_down.Instance().getInt(_id, "num5");
        generalID = StaticFirst_down.Instance().getInt(_id, "award6");
        generalNum = StaticFirst_down.Instance().getInt(_id, "num6");
    }
}
