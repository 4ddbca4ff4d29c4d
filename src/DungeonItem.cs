using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 进副本用到的一行 StaticDungeon：体力消耗、通关金币、开场和结束剧情；表里没有的列按 0
/// </summary>
public class DungeonItem
{
    // 副本类型(StaticDungeon.type)
    public enum DungeonType
    {
        Golden = 1,
        Exp = 2,
        Story = 3,
        Daily = 4,
        DailyActivity = 5,
        YuanZheng = 6,
        Endless = 7,
        ArenaRank = 9,
        Contend = 10,
    }

    public int templateID;
    public int energy;
    public int giftMoney;
    public int gamebegin_dialog;
    public int gameover_dialog;

    static Dictionary<int, DungeonItem> m_cache = new Dictionary<int, DungeonItem>();

    public static DungeonItem GetData(int id)
    {
        DungeonItem item;
        // Only the first request for an id reads the table. Later requests return the same cached
        // object, so table changes after that are not seen.
        if (!m_cache.TryGetValue(id, out item))
        {
            StaticDungeon table = StaticDungeon.Instance();
            item = new DungeonItem();
            item.templateID = id;
            item.energy = GetInt(table, id, "energy");
            item.giftMoney = GetInt(table, id, "money");
            item.gamebegin_dialog = GetInt(table, id, "gamebegin_dialog");
            item.gameover_dialog = GetInt(table, id, "gameover_dialog");
            m_cache[id] = item;
        }
        return item;
    }

    static int GetInt(StaticDungeon table, int id, string col)
    {
        // A missing column gives 0, and negative values are raised to 0.
        return table.hasKey(col) ? Mathf.Max(0, table.getInt(id, col)) : 0;
    }
}
