/*
 * Holds equipment as a flat list plus a per-type index for types 1 to 6, kept in step by AddItem
 * and RemoveItem, which also set HeroManager's refresh flag. Items are flattened to int arrays
 * with four slots per item: one array holds template id, count, enhance level and exp, and a
 * parallel array holds step level followed by three zeros. parseArrData rebuilds the bag from
 * these arrays. Queries cover template id presence, higher-star items of a type, per-type counts
 * and whether any type is near the cap.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class EquipmentBag
{
    public const int MAX_VALUE = 50;

    private List<EquipmentItem> equipment = new List<EquipmentItem>();

    /// <summary>
    /// Only keys 1 to 6 are created, so items of any other type sit in the flat list but never in
    /// this index.
    /// </summary>
    private Dictionary<GlobalDef.EquipmentTpye, List<EquipmentItem>> dictEquipment = new Dictionary<GlobalDef.EquipmentTpye, List<EquipmentItem>>();
    public EquipmentBag()
    {
        InitDict();
    }

    private void InitDict()
    {
        dictEquipment.Clear();
        // Loop bound 7 is exclusive, giving types 1 through 6.
        for (int i = 1; i < 7; i++)
        {
            List<EquipmentItem> list = new List<EquipmentItem>();
            dictEquipment.Add((GlobalDef.EquipmentTpye)i, list);
        }
    }

    public void AddItem(EquipmentItem item)
    {
        // Items whose template id has no static equipment data are dropped without notice.
        if (null!=item && StaticEquipment.Instance().HasData((int)item.templateID))
        {
            // An item already present (by Equals) is not added again, so the flag and index are
            // untouched.
            if (!equipment.Contains(item))
            {
                equipment.Add(item);
                //增加新装备
                HeroManager.isRefreshEquipListState = true;
                AddToDict(item);
            }
        }
    }

    public void RemoveItem(EquipmentItem item)
    {
        if (null == item)
        {
            return;
        }
        if (equipment.Contains(item))
        {
            equipment.Remove(item);
            HeroManager.isRefreshEquipListState = true;
            RemoveToDict(item);
        }
    }

    private void AddToDict(EquipmentItem item)
    {
        // Types without a key are skipped.
        if (dictEquipment.ContainsKey(item.e_Type))
        {
            if (!dictEquipment[item.e_Type].Contains(item))
            {
                dictEquipment[item.e_Type].Add(item);
            }
        }
    }

    private void RemoveToDict(EquipmentItem item)
    {
        if (dictEquipment.ContainsKey(item.e_Type) && dictEquipment[item.e_Type].Contains(item))
        {
            dictEquipment[item.e_Type].Remove(item);
        }
    }

    public bool HasId(int id)
    {
        for (int i = 0; i < this.equipment.Count; i++)
        {
            if (null != equipment[i] && (int) equipment[i].templateID == id)
            {
                return true;
            }
        }
        return false;
    }

    public int[] serializeArrData()
    {
        // Four ints per item, e.g. 3 items give a 12-element array.
        int num = equipment.Count*4;
        int[] result = new int[num];
        int index = 0;
        for (int i = 0; i < equipment.Count; i++)
        {
            EquipmentItem item = this.equipment[i];
            result[index++] = (int) item.templateID;
            result[index++] = (int) item.haveNum;
            result[index++] = (int) item.enhanceLevel;
            result[index++] = (int) item.exp;
        }
        return result;
    }

    public int[] serializeArrData2()
    {
        int[] result = new int[equipment.Count*4];
        int index = 0;
        for (int i = 0; i < equipment.Count; i++)
        {
            EquipmentItem item = this.equipment[i];
            // Same four-slot stride as serializeArrData so positions line up; only the first slot
            // carries data.
            result[index++] = (int) item.stepLevel;
            result[index++] = 0;
            result[index++] = 0;
            result[index++] = 0;
        }
        return result;
    }

    public void parseArrData(int[] arr, int type, int[] stepArr = null)
    {
        // Arrays of length 0 or 1 leave the current contents as they are.
        if (arr.Length <= 1)
        {
            return;
        }
        equipment.Clear();
        InitDict();
        int index = 0;
        bool useStep = null != stepArr;
        int stepIndex = 0;
        while (index < arr.Length)
        {
            LocalEquipData tmp = new LocalEquipData();
            tmp.id = arr[index++];
            // The count slot is read past and not used.
            index++;
            tmp.level = arr[index++];
            tmp.exp = arr[index++];
            // If stepArr runs out, later items get no step level from it.
            if (useStep && stepIndex < stepArr.Length)
            {
                tmp.stepLevel = stepArr[stepIndex++];
                // Step data uses the four-int stride too: item k reads stepArr[4k].
                stepIndex += 3;
            }
            EquipmentItem item = new EquipmentItem(tmp);

            // Going through AddItem applies the template check, duplicate check, refresh flag and
            // type index.
            this.AddItem(item);
        }
    }


    public List<EquipmentItem> GetList()
    {
        // Returns a copy, so changes to the list do not alter the bag.
        return new List<EquipmentItem>(this.equipment.ToArray());
    }

    //true为有星级更高的相同类型装备
    public bool HasHighByStar(EquipmentItem item,GlobalDef.EquipmentTpye eType)
    {
        // With no item, any equipment of eType counts; with an item, eType is ignored and its own
        // type is matched with a strictly higher star.
        if (null == item)
        {
            foreach (EquipmentItem temp in equipment)
            {
                if (temp.e_Type == eType)
                {
                    return true;
                }
            }
        }
        else
        {
            foreach (EquipmentItem temp in equipment)
            {
                if (temp.e_Type == item.e_Type && temp.star > item.star)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsMax()
    {
        bool returnBoo = false;
        for (int i = 1; i < 7; i++)
        {
            // The +1 makes a type count as full at 49 items: 49 + 1 >= 50.
            if (this.dictEquipment[(GlobalDef.EquipmentTpye) i].Count + 1 >= MAX_VALUE)
            {
                return true;
            }
        }
        return returnBoo;
    }

    public int GetNumByType(GlobalDef.EquipmentTpye tp)
    {
        // Types outside 1 to 6 have no key, so the indexer throws KeyNotFoundException.
        return this.dictEquipment[tp].Count;
    }
}
