using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

//背包: 以模板ID为键, 同模板的物品叠加数量
public class BagStruct
{
    /// <summary>
    /// One entry per template id. Adding the same template merges the counts.
    /// </summary>
    protected Dictionary<int, BaseItem> items = new Dictionary<int, BaseItem>();

    public virtual void addItem(BaseItem item, UDStatistics.DataKey udsKey)
    {
        if (item == null)
        {
            return;
        }
        int id = (int)item.templateID;
        if (items.ContainsKey(id))
        {
            // Only the incoming count is added. The incoming object is dropped.
            items[id].addNum((int)item.haveNum);
        }
        else
        {
            // The first item of a template is kept by reference, so later changes to that object
            // change the bag.
            items.Add(id, item);
        }
    }

    //数量增减, 减到0移除
    public void addToNum(int templateID, int num)
    {
        // Unknown template ids are ignored. num may be negative, and reaching 0 or below removes
        // the entry.
        BaseItem item;
        if (!items.TryGetValue(templateID, out item))
        {
            return;
        }
        item.addNum(num);
        if ((int)item.haveNum <= 0)
        {
            items.Remove(templateID);
        }
    }

    public void removeItem(ObscuredInt templateID)
    {
        items.Remove((int)templateID);
    }

    public BaseItem getItemByTempID(int templateID)
    {
        BaseItem item;
        items.TryGetValue(templateID, out item);
        return item;
    }

    public BaseItem getItemByIdx(int idx)
    {
        if (idx < 0 || idx >= items.Count)
        {
            return null;
        }
        // Copies all values on every call. The index follows dictionary enumeration order.
        return new List<BaseItem>(items.Values)[idx];
    }

    public int count()
    {
        return items.Count;
    }

    public Dictionary<int, BaseItem> GetDict()
    {
        // Returns the live dictionary, so callers' changes alter the bag.
        return items;
    }

    public void clear()
    {
        items.Clear();
    }

    //每个物品4个int: 模板ID, 数量, 等级, 经验 (同LocalItemData)
    public int[] serializeArrData()
    {
        // Four ints per item, so the array length is 4 × count.
        List<int> data = new List<int>();
        foreach (BaseItem item in items.Values)
        {
            LocalItemData local = new LocalItemData((int)item.templateID, (int)item.level, (int)item.exp, (int)item.haveNum);
            data.AddRange(local.serializeArrData());
        }
        return data.ToArray();
    }

    public void parseArrData(int[] arr, int type)
    {
        items.Clear();
        // A trailing group shorter than four ints is ignored. Example: 10 ints read two items.
        for (int i = 0; i + 4 <= arr.Length; i += 4)
        {
            LocalItemData local = new LocalItemData();
            local.parseArrData(new int[] { arr[i], arr[i + 1], arr[i + 2], arr[i + 3] });
            BaseItem item = createItem(type);
            item.templateID = local.id;
            // readData runs before the saved fields are set, so saved count, level and exp
            // overwrite whatever it set.
            item.readData();
            item.haveNum = local.num;
            item.level = local.level;
            item.exp = local.exp;
            // Entries with count 0 or less are dropped. A repeated id keeps the later one.
            if ((int)item.haveNum > 0)
            {
                items[local.id] = item;
            }
        }
    }

    //按背包类型创建物品
    protected static BaseItem createItem(int bagType)
    {
        switch (bagType)
        {
            case (int)BagManager.BagType.MAT:
                return new EquipMatItem();
            case (int)BagManager.BagType.POT:
                return new PotionItem();
            default:
                return new BaseItem();
        }
    }
}
