using UnityEngine;
using System.Collections.Generic;

//训练项: 训练表中第idx行
public class TrainData
{
    public int idx;
    public string name;
    public string describe;
    public string icon;
    public int max_lv;
    public int propertyID;
    public float value;

    /// <summary>
    /// Entries are never evicted, so later table changes are not seen for an idx already cached.
    /// </summary>
    private static Dictionary<int, TrainData> cache = new Dictionary<int, TrainData>();

    public static TrainData GetData(int idx)
    {
        TrainData data;
        if (!cache.TryGetValue(idx, out data))
        {
            StaticTrain table = StaticTrain.Instance();
            data = new TrainData();
            data.idx = idx;
            data.name = TextDataManager.GetStrFromStaticData(table, idx, "name");
            data.describe = TextDataManager.GetStrFromStaticData(table, idx, "describe");
            data.icon = table.getStr(idx, "icon");
            data.max_lv = table.getInt(idx, "max_lv");
            data.propertyID = table.getInt(idx, "property_id");
            data.value = table.getFloat(idx, "value");
            cache[idx] = data;
        }
        return data;
    }

    //每级加成相同
    public float getPropertyValue(int level)
    {
        // Linear in level; for example, value 1.5 at level 4 gives 6. A value of zero or less
        // always gives 0.
        return value > 0 ? value * level : 0;
    }

    //升级价格, 金币优先
    public int getPrice(int level)
    {
        // The row is chosen by level, not by idx. money2 is used only when money1 is zero or less.
        int money1 = StaticTrain.Instance().getInt(level, "money1");
        if (money1 > 0)
        {
            return money1;
        }
        return StaticTrain.Instance().getInt(level, "money2");
    }
}
