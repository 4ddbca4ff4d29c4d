using UnityEngine;
using System.Collections.Generic;

//装备抽取: 按装备抽取表的权重随机一件装备
public class EquipmentExtractionManager
{
    private static EquipmentExtractionManager mInstance;
    public static EquipmentExtractionManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new EquipmentExtractionManager();
            }
            return mInstance;
        }
    }

    private List<int> ids = new List<int>();
    private List<int> weights = new List<int>();
    private int totalWeight;

    public void InitData()
    {
        ids.Clear();
        weights.Clear();
        totalWeight = 0;
        StaticEquip_extraction table = StaticEquip_extraction.Instance();
        foreach (int id in table.allID)
        {
            int itemId = table.getInt(id, "itemid");
            int weight = table.getInt(id, "weight");
            // Rows with an item id or weight of 0 or less never take part in the draw.
            if (itemId > 0 && weight > 0)
            {
                ids.Add(itemId);
                weights.Add(weight);
                totalWeight += weight;
            }
        }
    }

    public int Draw()
    {
        if (totalWeight <= 0)
        {
            // Loads the table on first use, or again while it holds no usable rows.
            InitData();
        }
        if (totalWeight <= 0)
        {
            // 0 means nothing could be drawn.
            return 0;
        }
        // With weights 10 and 30, roll is 0 to 39: 0 to 9 picks the first id and 10 to 39 the
        // second.
        int roll = Random.Range(0, totalWeight);
        for (int i = 0; i < ids.Count; i++)
        {
            roll -= weights[i];
            if (roll < 0)
            {
                return ids[i];
            }
        }
        return ids[ids.Count - 1];
    }
}
