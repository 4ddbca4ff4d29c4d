/*
 * Loads static equipment-set data, runs the weighted set lottery with a daily boosted set, and
 * tracks which sets a hero's equipped pieces belong to. EquipmentSetItem parses one set row and
 * records each member piece in a static piece-to-set map; EquipmentSetManager caches items by id,
 * and InitData must run before drawing so the id lists and that map are filled. Draw picks a set
 * by weight, tripled for the daily set outside overseas builds, then a uniform piece from it,
 * persisting the first-draw flag and daily set through PlayerPrefsX. AttributeData holds one proc
 * chance, and EquipmentSets aggregates EquipmentSet bonuses over a hero's equipment list.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Linq;

public class EquipmentSetItem
{
	public EquipmentSetItem ()
	{
	} 

    /// <summary>
    /// Shared by all items and filled only as sets are parsed, so GetSetID knows a piece only after
    /// its set has been loaded; when a piece appears in several sets, the first parsed set wins.
    /// </summary>
    private static Dictionary<int, int> item2SetDict = new Dictionary<int, int>();

    private int m_templateID = 0;

    public string name { get; set; }
    public int star { get; set; }
    public ObscuredInt odd { get; set; }
    public List<int> equipidLst = new List<int>();

    public void parseData(int _id)
    {
        m_templateID = _id;
        this.name = StaticEquipment_set.Instance().getStr(_id, "name");
        this.star = StaticEquipment_set.Instance().getInt(_id, "star");
        int nEquipID = StaticEquipment_set.Instance().getInt(_id, "equipid1");
        Add2Pool(_id, nEquipID);
        nEquipID = StaticEquipment_set.Instance().getInt(_id, "equipid2");
        Add2Pool(_id, nEquipID);
        nEquipID = StaticEquipment_set.Instance().getInt(_id, "equipid3");
        Add2Pool(_id, nEquipID);
        nEquipID = StaticEquipment_set.Instance().getInt(_id, "equipid4");
        Add2Pool(_id, nEquipID);
        nEquipID = StaticEquipment_set.Instance().getInt(_id, "equipid5");
        Add2Pool(_id, nEquipID);
        nEquipID = StaticEquipment_set.Instance().getInt(_id, "equipid6");
        Add2Pool(_id, nEquipID);
        this.odd = StaticEquipment_set.Instance().getInt(_id, "odd");
        // Scales the table odd by 100 into an integer draw weight, e.g. 3 becomes 300.
        this.odd *= 100;
    }

    private void Add2Pool(int setID, int equipID)
    {
        // Non-positive ids are empty slots and are left out of both the draw list and the map.
        if (equipID > 0)
        {
            equipidLst.Add(equipID);
            if (!item2SetDict.ContainsKey(equipID))
            { item2SetDict.Add(equipID, setID); }
        }
    }

    /// <summary>
    /// Returns -1 for pieces that belong to no loaded set.
    /// </summary>
    public static int GetSetID(int equipID)
    {
        if (item2SetDict.ContainsKey(equipID))
        {
            return item2SetDict[equipID];
        }
        return -1;
    }

    public int DrawOne()
    {
        // The int overload of Range excludes its upper bound, so each listed piece is equally
        // likely; the list needs at least one piece.
        int index = UnityEngine.Random.Range(0, equipidLst.Count);
        return equipidLst[index];
    }
}

public class EquipmentSetManager
{
    public static readonly EquipmentSetManager instance = new EquipmentSetManager();
    private bool bLoad = false;
    private static Dictionary<int, EquipmentSetItem> m_dict = new Dictionary<int, EquipmentSetItem>();
    /// <summary>
    /// Each id is parsed once on first request and then served from the cache for the rest of the
    /// process.
    /// </summary>
    public static EquipmentSetItem GetStaticData(int _id)
    {
        if (m_dict.ContainsKey(_id))
        {
            return m_dict[_id];
        }
        else
        {
            EquipmentSetItem newTemp = new EquipmentSetItem();
            newTemp.parseData(_id);
            m_dict.Add(_id, newTemp);
            return newTemp;
        }
    }

    //判断是不是第一次进行宝石抽奖
    private ObscuredBool mBFirstDraw = true;
    public bool bFirstDraw{get{return mBFirstDraw;}
        set { mBFirstDraw = value; }}

    //每日3倍套装
    private ObscuredInt mDailyTripleSetID = -1;
    /// <summary>
    /// Day string of the last daily reroll, compared with GlobalFunc.getTodayTimeStr in
    /// CheckDailySet.
    /// </summary>
    private string mDailyTripleSetTime = string.Empty;

    public int GetDailyTripleSetID()
    {
        return mDailyTripleSetID;
    }

    private List<int> m_setIDLst = new List<int>();
    /// <summary>
    /// Candidates for the daily triple set: every set with star 5 or more.
    /// </summary>
    private List<int> newList = new List<int>();

    private void LoadAllData()
    {
        // Runs once; later calls keep the lists built the first time.
        if (bLoad) return;
        bLoad = true;
        m_setIDLst.Clear();
        newList.Clear();
        int size = StaticEquipment_set.Instance().num();
        var strArr = StaticEquipment_set.Instance().getDataArray();
        for (int i = 0; i < size; i++)
        {
            // Column 0 of each row holds the set id.
            int nID = int.Parse(strArr[i, 0]);
            EquipmentSetItem _item = GetStaticData(nID);
            m_setIDLst.Add(nID);
            if (_item.star >= 5)
            {
                newList.Add(nID);
            }
        }
    }

    public void InitData()
    {
        LoadAllData();
    }

    //===============Save Data
    public void readData()
    {
        this.InitData();
        // Missing keys fall back to defaults: first draw pending, no daily set (-1) and no day
        // recorded.
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[96]))
        {
            mBFirstDraw = PlayerPrefsX.GetBool(UserDataDef.UserProName[96]);
        }
        else
        {
            mBFirstDraw = true;
        }

        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[97]))
        {
            mDailyTripleSetID = PlayerPrefsX.GetInt(UserDataDef.UserProName[97]);
        }
        else
        {
            mDailyTripleSetID = -1;
        }
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[98]))
        {
            mDailyTripleSetTime = PlayerPrefsX.GetString(UserDataDef.UserProName[98], string.Empty);
        }
        else
        {
            mDailyTripleSetTime = string.Empty;
        }
    }

    public void SaveData()
    {
        // Writes the same three keys readData reads, then flushes through GlobalFunc.SaveData.
        PlayerPrefsX.SetBool(UserDataDef.UserProName[96], mBFirstDraw);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[97], mDailyTripleSetID);
        PlayerPrefsX.SetString(UserDataDef.UserProName[98], mDailyTripleSetTime);
        GlobalFunc.SaveData();
    }

    public void CheckDailySet()
    {
        string time1 = GlobalFunc.getTodayTimeStr();
        // Any difference from the stored day string, including the empty initial value, rerolls
        // once and stores today, so later calls on the same day do nothing.
        if (string.Compare(time1, mDailyTripleSetTime) != 0)
        {
            mDailyTripleSetTime = time1;
            ResetDailySet();
        }
    }

    public void ResetDailySet()
    {
        // Needs at least one candidate. If the pick repeats the current daily set, it moves to the
        // next one with wraparound, e.g. with 4 candidates index 3 becomes 0; with a single
        // candidate the same set is kept.
        int index = UnityEngine.Random.Range(0, newList.Count);
        if (newList[index] == mDailyTripleSetID)
        {
            index++;
            index %= newList.Count;
        }
        mDailyTripleSetID = newList[index];
        SaveData();
    }
    public string GetTodayTripleSetName()
    {
        EquipmentSetItem item = EquipmentSetManager.GetStaticData(mDailyTripleSetID);
        return item.name;
    }

    public int Draw()
    {
        int equipID = -1;
        int setID = -1;

        // The first draw always comes from 5-star sets; the flag is cleared before drawing and
        // saved at the end.
        if (mBFirstDraw)
        {
            mBFirstDraw = false;
            setID = DrawSetByStar(5);
        }
        else
        {
            setID = DrawSet();
        }
        // If no set is picked, the method returns -1 without drawing a piece.
        if (setID > 0)
        {
            EquipmentSetItem item = EquipmentSetManager.GetStaticData(setID);
            equipID = item.DrawOne();
        }
        SaveData();
        return equipID;
    }

    public int DrawSetByStar(int _nStar)
    {
        int result = -1;
        tmpList.Clear();
        int oddTotal = 0;
        // Roulette selection over sets with exactly the requested star: each set owns a slice of
        // [0, oddTotal) as wide as its weight. Example: weights 300 and 100 give a total of 400;
        // rand 0-299 picks the first, 300-399 the second.
        for (int i = 0; i < m_setIDLst.Count; i++)
        {
            int setID = m_setIDLst[i];
            EquipmentSetItem item = EquipmentSetManager.GetStaticData(setID);
            if (item.star == _nStar)
            {
                tmpList.Add(setID);
                oddTotal += item.odd;
            }
        }
        // With no set of that star, -1 is returned.
        if (tmpList.Count > 0)
        {
            int rand = UnityEngine.Random.Range(0, oddTotal);
            int min = 0;
            for (int i = 0; i < tmpList.Count; i++)
            {
                int setID = tmpList[i];
                EquipmentSetItem item = EquipmentSetManager.GetStaticData(setID);
                if (min <= rand && rand < min + item.odd)
                {
                    result = setID;
                    break;
                }
                min += item.odd;
            }
        }
        return result;
    }

    private int DrawSet()
    {
        int result = -1;
        int oddTotal = 0;
        for (int i = 0; i < m_setIDLst.Count; i++)
        {
            int setID = m_setIDLst[i];
            EquipmentSetItem item = EquipmentSetManager.GetStaticData(setID);
            // The daily set counts three times outside overseas builds; the second loop applies
            // the same rule so the slices add up to oddTotal.
            if (setID == mDailyTripleSetID && !GlobalData.bOverseas)
            {
				oddTotal += item.odd * 3;
            }
            else
            {
                oddTotal += item.odd;
            }
        }

        // Example: three sets of weight 100, with the middle one daily, give a total of 500 and
        // slices 0-99, 100-399, 400-499, so the daily set wins 60% of the time. If every weight is
        // 0, rand is 0, no slice contains it and -1 is returned.
        int rand = UnityEngine.Random.Range(0, oddTotal);
        int min = 0;
        for (int i = 0; i < m_setIDLst.Count; i++)
        {
            int setID = m_setIDLst[i];
            EquipmentSetItem item = EquipmentSetManager.GetStaticData(setID);
            int max = min + item.odd;
            if (setID == mDailyTripleSetID && !GlobalData.bOverseas)
            {
                max = min + item.odd * 3;
            }
            if (min <= rand && rand < max)
            {
                result = setID;
                break;
            }
            min = max;
        }
        return result;
    }

    /// <summary>
    /// Scratch list for DrawSetByStar, refilled on each call.
    /// </summary>
    private List<int> tmpList = new List<int>();
    private Dictionary<int, int> equipSetList = new Dictionary<int, int>();

    /// <summary>
    /// Counts equipped pieces per set over slots 1 to 6, skipping pieces outside any set; the
    /// returned dictionary is a shared field overwritten by the next call. Example: three pieces of
    /// set 12 give {12: 3}.
    /// </summary>
    public Dictionary<int, int> GetPlayerEquipSetList(HeroData heroData)
    {
        equipSetList.Clear();
        for (int i = 1; i < 7; i++)
        {
			EquipmentItem item = heroData.equipmentList.GetItemByType((GlobalDef.EquipmentTpye)i);
            int nSetID = EquipmentSetItem.GetSetID(item.templateID);
            if (nSetID >= 0)
            {
                if (equipSetList.ContainsKey(nSetID))
                {
                    equipSetList[nSetID] = equipSetList[nSetID] + 1;
                }
                else
                {
                    equipSetList.Add(nSetID, 1);
                }
            }
        }
        return equipSetList;
    }

}

/// <summary>
/// 词条触发属性
/// </summary>
public class AttributeData
{
	public GlobalDef.AtkDamageAttribute att_type;//攻击属性
    public float att_param1 = 0;//词条属性初始触发几率
    public float att_param2 = 0;//词条属性几率修正
    public float att_param3 = 0;//词条几率提升(随等级变化)
    public float att_probility = 0;//词条最终触发概率

    public AttributeData() { }

    public void Copy(AttributeData other)
    {
        att_type = other.att_type;
        att_param1 = other.att_param1;
        att_param2 = other.att_param2;
        att_param3 = other.att_param3;
        att_probility = other.att_probility;
    }

    public void Init()
    {
		att_type = GlobalDef.AtkDamageAttribute.NON;
        att_param1 = 0;
        att_param2 = 0;
        att_param3 = 0;
        att_probility = 0;
    }
    public void GetProbility(int stepLevel)
    {
        // Example: param1 0.1, param3 0.02 and stepLevel 5 give 0.1 + 0.02 * 5 = 0.2.
        att_probility = att_param1 + att_param3 * stepLevel;
    }
    public bool CanTrigger()
    {
        if (att_probility > 0)
        {
            // Reseeds the shared UnityEngine.Random from whole elapsed seconds mod 1000 plus a
            // draw below 1000, which changes the sequence for every later caller; the float draw
            // is then compared with att_probility, so 0.25 triggers about a quarter of the time.
            int randomIndex1 = UnityEngine.Random.Range(0, 1000);
            UnityEngine.Random.seed = ((int)Time.time) % 1000 + randomIndex1;
            float randomIndex = UnityEngine.Random.Range(0, 1.0f);
            return randomIndex < att_probility;
        }
        return false;
    }
}
public class EquipmentSets
{
    /// <summary>
    /// The hero's equipment list being aggregated; Init must be rerun if it changes without
    /// AddEquip or RemoveEquip.
    /// </summary>
    private EquipmentList equipmentList;

    /// <summary>
    /// One EquipmentSet per set id, each built directly rather than through EquipmentSet.GetDatas,
    /// so they never share its cached instance.
    /// </summary>
    private List<EquipmentSet> listEquipmentSet = new List<EquipmentSet>();
	private List<AttributeData> m_curAttributeList = new List<AttributeData>();

    public EquipmentSets(EquipmentList list)
    {
        this.equipmentList = list;
        Init();
    }

    //初始化
    public void Init()
    {
        listEquipmentSet.Clear();
        List<EquipmentItem> list = equipmentList.GetEquipment();
        for (int i = 0; i < list.Count; i++)
        {
            // Empty slots and pieces with set id 0 are skipped.
            if (list[i] != null && list[i].equipmentSetId != 0)
            {
                AddSetId(list[i].equipmentSetId, list[i].templateID);
            }
        }
    }
    //添加装备
    public void AddEquip(EquipmentItem item) 
    {
        AddSetId(item.equipmentSetId, item.templateID);
    }

    //移除装备
    public void RemoveEquip(EquipmentItem item)
    {
        if(item == null)
        {
            return;
        }
        // A set emptied by removal stays in the list with zero owned pieces. Adding and removing
        // only change owned counts, so RefreshProperty must follow for bonuses and buffs to
        // update.
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            if (listEquipmentSet[i].templeteId == item.equipmentSetId)
            {
                listEquipmentSet[i].RemoveEquipment(item.templateID);
                return;
            }
        }
        Debug.LogError("not find this item set id " + item.equipmentSetId + "   item id is " + item.templateID );
    }

    //刷新属性
    public void RefreshProperty()
    {
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            listEquipmentSet[i].RefreshProperty();
        }
    }

    //添加装备的套装id
    private void AddSetId(int setId, int equipId)
    {
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            if (listEquipmentSet[i].templeteId == setId)
            {
                listEquipmentSet[i].AddEquipment(equipId);
                return;
            }
        }
        EquipmentSet set = new EquipmentSet(setId);
        set.AddEquipment(equipId);
        listEquipmentSet.Add(set);
    }

    public EquipmentSet GetEquipmentSet(int id)
    {
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            if (listEquipmentSet[i].templeteId == id)
            {
                return listEquipmentSet[i];
            }
        }
        return null;
    }

    //装备套装获取的总属性
	public Dictionary<int, ObscuredFloat> GetProperty()
    {
		// Builds a fresh dictionary, summing each stat type across sets, so callers may keep or
		// change it.
		Dictionary<int, ObscuredFloat> dictProperty = new Dictionary<int, ObscuredFloat>();
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            Dictionary<int, ObscuredFloat> dict = listEquipmentSet[i].dictProperty;
			foreach (int id in dict.Keys)
            {
                if (dictProperty.ContainsKey(id))
                {
                    dictProperty[id] = (float)dictProperty[id] + (float)dict[id];
                }
                else
                {
                    dictProperty.Add(id, dict[id]);
                }
            }
        }
        return dictProperty;
    }

    //装备套装的buff
    public List<int> GetBuffIds()
    {
        // Buff ids are concatenated in set order; the same id from two sets appears twice.
        List<int> ids = new List<int>();
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            List<int> bufflist = listEquipmentSet[i].buffIds;
            ids.AddRange(bufflist);
        }
        return ids;
    }

    //是否拥有此套装
    public bool HasEquipmentSet(int id)
    {
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            if (listEquipmentSet[i].templeteId == id)
            {
                return true;
            }
        }
        return false;
    }
    //获取总战斗力
    public int GetFight()
    {
        // Reads owned counts directly, so it needs no prior RefreshProperty.
        int nFight = 0;
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            nFight += listEquipmentSet[i].GetFight();
        }
        return nFight;
    }

	//获取当前触发的词条
	public List<AttributeData> GetCurAttribute()
	{
		// Wraps the active tiers of each set that have a positive att_type; att_probility stays 0
		// until GetProbility is called. The list is a reused field cleared on each call.
		m_curAttributeList.Clear();
        for (int i = 0; i < listEquipmentSet.Count; i++)
        {
            EquipmentSet tempSet = listEquipmentSet[i];
            List<EquipmentSet.PropInfo> propInfoList = tempSet.GetCurPropInfoList();
            for (int j = 0; j < propInfoList.Count; j++)
            {
                EquipmentSet.PropInfo tempProp = propInfoList[j];
				if(tempProp.att_type > 0)
				{
					AttributeData attInfo = new AttributeData();
					attInfo.att_type = (GlobalDef.AtkDamageAttribute)tempProp.att_type;
					attInfo.att_param1 = tempProp.att_param1;
					attInfo.att_param2 = tempProp.att_param2;
					attInfo.att_param3 = tempProp.att_param3;
					m_curAttributeList.Add(attInfo);
				}
            }
        }
		return m_curAttributeList;
	}
}
