using UnityEngine;
using System.Collections.Generic;
using ElvoFen;

// 街机排名奖励表，服务器下发
public class Data_JiejiAwardManager
{
    /// <summary>
    /// A single instance is created when the class loads.
    /// </summary>
    static Data_JiejiAwardManager instance = new Data_JiejiAwardManager();

    public List<stJiejiAwardItem> items = new List<stJiejiAwardItem>();

    public static Data_JiejiAwardManager Instance()
    {
        return instance;
    }

    public void SetItems(List<ArcadeAward> list)
    {
        // Each call replaces the whole table. Items keep the order the server sent them in.
        items.Clear();
        foreach (ArcadeAward award in list)
        {
            // Each entry covers ranks rank_min to rank_max and copies up to three reward slots.
            stJiejiAwardItem item = new stJiejiAwardItem();
            item.rank_min = award.rank_min;
            item.rank_max = award.rank_max;
            item.type1 = award.type1;
            item.itemid1 = award.itemid1;
            item.num1 = award.num1;
            item.type2 = award.type2;
            item.itemid2 = award.itemid2;
            item.num2 = award.num2;
            item.type3 = award.type3;
            item.itemid3 = award.itemid3;
            item.num3 = award.num3;
            items.Add(item);
        }
    }
}
