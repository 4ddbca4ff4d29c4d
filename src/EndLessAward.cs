/*
 * Holds one row of the endless-mode award table, loaded by ParseData from StaticEver_award, and
 * answers whether a level falls in that row's range and which hero to grant. Numeric columns are
 * copied into properties, while the "heroid" and "equip" columns are JSON arrays parsed into
 * integer lists. EndLessAwardManager creates and caches these objects and reads their rate, amount
 * and list fields when it grants rewards.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using System.Collections.Generic;

public class EndLessAward
{
    public int templateID
    {
        get;
        set;
    }
    public int minLevel
    {
        get;
        set;
    }
    public int maxLevel
    {
        get;
        set;
    }
    public int noequip_rate
    {
        get;
        set;
    }
    public int nomoney_rate
    {
        get;
        set;
    }
    public int money
    {
        get;
        set;
    }
    public int nojade_rate
    {
        get;
        set;
    }
    public int jade
    {
        get;
        set;
    }
    public int noforge_rate
    {
        get;
        set;
    }
    public int forgeid
    {
        get;
        set;
    }
    public int forge_num
    {
        get;
        set;
    }
    public int max_forge_num
    {
        get;
        set;
    }
    public int noexp_rate
    {
        get;
        set;
    }
    public int expid
    {
        get;
        set;
    }
    public int exp_num
    {
        get;
        set;
    }
    public int exp
    {
        get;
        set;
    }
    public int nohero_rate
    {
        get;
        set;
    }
    /// <summary>
    /// Filled by ParseData from the JSON array in the "heroid" column; GetRandomHeroId picks from
    /// it.
    /// </summary>
    public List<int> heroidList = new List<int>();
    public int hero_num
    {
        get;
        set;
    }
    /// <summary>
    /// Equipment ids from the "equip" column; one is drawn at random when the equipment reward is
    /// granted.
    /// </summary>
    public List<int> equipList = new List<int>();
    /// <summary>
    /// Reads every column for row _id. Call it before using any other member, since every field
    /// starts at 0 and both lists start empty.
    /// </summary>
    public void ParseData(int _id)
    {
        templateID = _id;
        minLevel = StaticEver_award.Instance().getInt(_id, "min");
        maxLevel = StaticEver_award.Instance().getInt(_id, "max");
        noequip_rate = StaticEver_award.Instance().getInt(_id, "noequip_rate");
        nomoney_rate = StaticEver_award.Instance().getInt(_id, "nomoney_rate");
        money = StaticEver_award.Instance().getInt(_id, "money");
        nojade_rate = StaticEver_award.Instance().getInt(_id, "nojade_rate");
        jade = StaticEver_award.Instance().getInt(_id, "jade");
        noforge_rate = StaticEver_award.Instance().getInt(_id, "noforge_rate");
        forgeid = StaticEver_award.Instance().getInt(_id, "forgeid");
        forge_num = StaticEver_award.Instance().getInt(_id, "forge_num");
        max_forge_num = StaticEver_award.Instance().getInt(_id, "max_forge_num");
        noexp_rate = StaticEver_award.Instance().getInt(_id, "noexp_rate");
        expid = StaticEver_award.Instance().getInt(_id, "expid");
        exp_num = StaticEver_award.Instance().getInt(_id, "exp_num");
        exp = StaticEver_award.Instance().getInt(_id, "exp");
        nohero_rate = StaticEver_award.Instance().getInt(_id, "nohero_rate");
        string heroJson = StaticEver_award.Instance().getStr(_id, "heroid");
        // Cleared first so that parsing the same object again replaces the ids rather than
        // appending to them.
        heroidList.Clear();
        JSONNode idJson = JSON.Parse(heroJson);
        // A column that does not parse, or parses to a non-array, leaves the list empty instead of
        // failing; each element goes through AsInt, so "[3,7]" yields 3 and 7.
        if (idJson != null)
        {
            JSONArray idAry = idJson.AsArray;
            if (idAry != null)
            {
                for (int iItem = 0; iItem < idAry.Count; iItem++)
                {
                    int heroid = idAry[iItem].AsInt;
                    heroidList.Add(heroid);
                }
            }
        }
        hero_num = StaticEver_award.Instance().getInt(_id, "hero_num");

        equipList.Clear();
        string equipJson = StaticEver_award.Instance().getStr(_id, "equip");
        JSONNode equipidJson = JSON.Parse(equipJson);
        if (equipidJson != null)
        {
            JSONArray equipidAry = equipidJson.AsArray;
            if (equipidAry != null)
            {
                for (int iItem = 0; iItem < equipidAry.Count; iItem++)
                {
                    int equipid = equipidAry[iItem].AsInt;
                    equipList.Add(equipid);
                }
            }
        }
    }

    /// <summary>
    /// Both bounds are inclusive: with min 10 and max 19, levels 10 and 19 match and 20 does not.
    /// </summary>
    public bool isInLevel(int _nLvl)
    {
        return _nLvl >= minLevel && _nLvl <= maxLevel;
    }

    public int GetRandomHeroId()
    {
        int heroCount = this.heroidList.Count;
        // Range with int arguments excludes the upper bound, so with three ids the index is 0, 1
        // or 2; the list must be non-empty for the index to be valid.
        int _nIndex = UnityEngine.Random.Range(0, heroCount);
        return this.heroidList[_nIndex];
    }

}
