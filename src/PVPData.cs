/*
 * Keeps the client's arena state: a list of ranked opponents keyed by score, the opponent chosen
 * for the next fight, and fight counters stored through PlayerPrefsX. Both decodeList overloads
 * replace the list from a server reply, set selfScore and raise needRefreshList, and the UI then
 * reads the entries through listCount and getDataByIdx. setOtherData copies an arena entry or a
 * plunder opponent into fightOtherData, which Start creates, so Start has to run before any
 * setOtherData call. decodeHeroData turns a server hero message into a PVPHeroData, using the
 * treasure list stored by SetOtherTreasureList, and getData packs a local hero into a Hero_Data
 * message for the server. ReadData, SaveData and Refresh move fightTimes, fightTimesBuyCount and
 * rank1Count between memory and storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Plain data for one arena entry, filled field by field from the server list replies, from
/// addTempData or through setOtherData.
/// </summary>
public class PVPData
{
    /// <summary>
    /// Used as the key of PVPRankData's list, so two entries with the same score cannot both be
    /// kept; plunder opponents get 0.
    /// </summary>
    public int score;
    public int level;
    public string name;
    public int templateID;
    public int generallevel;
    public int generalStar;
    public int fightPower;
    public int guid;
    public int fashion;

    /// <summary>
    /// Picks the default head and frame whenever the received head or frame is zero or less.
    /// </summary>
    public int vipLevel;
    public int head;
    public int frame;
}
/// <summary>
/// Holds the arena ranking list, the current opponent and the locally saved fight counters. The
/// instance comes from MonoInstancePool.
/// </summary>
public class PVPRankData : MonoBehaviour
{
    /// <summary>
    /// Each access asks MonoInstancePool for the component, and all state lives on that pooled
    /// instance, not in static fields.
    /// </summary>
    public static PVPRankData _instance
    {
        get { return MonoInstancePool.getInstance<PVPRankData>(); }
    }

    /// <summary>
    /// Keyed by score, so entries sharing a score overwrite one another and only the last one is
    /// kept.
    /// </summary>
    Dictionary<int, PVPData> list = new Dictionary<int, PVPData>();
    // 自己的排名
    public int selfScore = -1;
    /// <summary>
    /// Created once in Start and then overwritten field by field by setOtherData, so the object is
    /// the same across fights.
    /// </summary>
    public PVPData fightOtherData;
    public int fightOtherScore = -1;
    public int fightSelfScore = -1;
    public bool isWin = false;
    /// <summary>
    /// Remaining arena fights. Start and Refresh set it to 5, and ReadData loads it from storage.
    /// </summary>
    public int fightTimes = 0;
    public int fightTimesBuyCount = 0;
    /// <summary>
    /// Changed only through the three accessors below and through ReadData. The accessors change
    /// memory only, so SaveData must run to keep a change.
    /// </summary>
    private int rank1Count = 0;
    /// <summary>
    /// Both decodeList overloads set this flag, and nothing in this class clears it.
    /// </summary>
    public bool needRefreshList = false;


    /// <summary>
    /// Owned by this class. SetOtherTreasureList copies new ids into it, and decodeHeroData reads
    /// it when it maps skill ids.
    /// </summary>
    List<int> fightOtherTreasureList = new List<int>();

    public int GetRank1Count()
    {
        return rank1Count;
    }
    public void SetRank1Count(int num)
    {
        rank1Count = num;
    }
    public void AddRank1Count()
    {
        ++rank1Count;
    }

    private void Awake()
    {
    }
    private void OnDestroy()
    {
    }

    void Start()
    {
        fightOtherData = new PVPData();
        // Sets the default of 5 fights. ReadData and Refresh overwrite this value later.
        fightTimes = 5;
        fightTimesBuyCount = 0;
    }

    /// <summary>
    /// Fills the list with ten sample entries with scores 1 to 10.
    /// </summary>
    void addTempData()
    {
        list.Clear();
        // i runs from 1 to 10, so generalStar takes the values 1, 2, 3, 4, 0, 1, 2, 3, 4, 0.
        for (int i = 1; i < 11; i++)
        {
            PVPData pvpData = new PVPData();
            pvpData.score = i;
            pvpData.level = 1;
            pvpData.name = "a " + i;
            pvpData.templateID = 100011;
            pvpData.generallevel = 1;
            pvpData.generalStar =  i % 5;
            pvpData.fightPower = 100;
            pvpData.guid = 1111;
            pvpData.vipLevel = 0;
            pvpData.head = 1;
            pvpData.frame = 6;
            // The scores here are all different, so the else branch runs on every pass.
            if (list.ContainsKey(pvpData.score))
            {
                list[pvpData.score] = pvpData;
            }
            else
            {
                list.Add(pvpData.score, pvpData);
            }
        }
    }

    void Update()
    {

    }

    public int listCount()
    {
        return list.Count;
    }

    public PVPData getDataByIdx(int idx)
    {
        // An out-of-range index returns null instead of throwing, so on a ten-entry list idx 10
        // gives null.
        if (idx < 0 || idx >= list.Count)
        {
            return null;
        }
        // ElementAt walks the dictionary's enumeration order, and that order is not guaranteed to
        // be sorted by score, so the index does not necessarily equal the rank.
        return list.ElementAt(idx).Value;
    }

    /// <summary>
    /// Replaces the whole list with the reply. A repeated score overwrites the earlier entry, so
    /// listCount can be smaller than rep.list.Count.
    /// </summary>
    public void decodeList(ElvoFen.MsgGetPVPListRep rep)
    {
        list.Clear();
        for (int i = 0; i < rep.list.Count; i++)
        {
            PVPData pvpData = new PVPData();
            pvpData.score = rep.list[i].score;
            pvpData.level = rep.list[i].level;
            pvpData.name = rep.list[i].name;
            pvpData.templateID = rep.list[i].templateID;
            pvpData.generallevel = rep.list[i].generallevel;
            pvpData.generalStar = rep.list[i].generalStar;
            pvpData.fightPower = rep.list[i].fightPower;
            pvpData.guid = rep.list[i].guid;
            pvpData.fashion = rep.list[i].fashion;
            pvpData.vipLevel = rep.list[i].vip;

            pvpData.head = rep.list[i].head;
            // A head or frame of zero or less falls back to the default for the player's VIP
            // level.
            if (pvpData.head <= 0)
            {
                pvpData.head = HeadSetting.GetDefaultIconByVipLevel(pvpData.vipLevel);
            }
            pvpData.frame = rep.list[i].frame;
            if (pvpData.frame <= 0)
            {
                pvpData.frame = HeadSetting.GetDefaultFrameByVipLevel(pvpData.vipLevel);
            }

            // The indexer overwrites an existing key, while Add would throw on a duplicate score.
            if (list.ContainsKey(pvpData.score))
            {
                list[pvpData.score] = pvpData;
            }
            else
            {
                list.Add(pvpData.score, pvpData);
            }
        }
        selfScore = rep.self;
        needRefreshList = true;

        // Only this overload stores the server name from the reply on UserData.
        UserData.instance.server = rep.name;
    }

    /// <summary>
    /// This reply fills fewer fields than the list reply: vipLevel, head and frame stay at their
    /// defaults of 0.
    /// </summary>
    public void decodeList(ElvoFen.MsgEndFightRep rep)
    {
        list.Clear();
        for (int i = 0; i < rep.list.Count; i++)
        {
            PVPData pvpData = new PVPData();
            pvpData.score = rep.list[i].score;
            pvpData.level = rep.list[i].level;
            pvpData.name = rep.list[i].name;
            pvpData.templateID = rep.list[i].templateID;
            pvpData.generallevel = rep.list[i].generallevel;
            pvpData.generalStar = rep.list[i].generalStar;
            pvpData.fightPower = rep.list[i].fightPower;
            pvpData.guid = rep.list[i].guid;
            pvpData.fashion = rep.list[i].fashion;
            if (list.ContainsKey(pvpData.score))
            {
                list[pvpData.score] = pvpData;
            }
            else
            {
                list.Add(pvpData.score, pvpData);
            }
        }
        // Unlike the other overload, this one leaves UserData.instance.server unchanged.
        selfScore = rep.self;
        needRefreshList = true;
    }

    public HeroData decodeHeroData(ElvoFen.Hero_Data data, enCharacterType cha_type)
    {
        // parseData runs first, so the level, star and type set next take precedence over anything
        // it assigns.
        PVPHeroData newData = new PVPHeroData();
	    newData.parseData(data.templateID);
        newData.level = data.level;
        newData.starLevel = data.star;
        newData.cha_type = cha_type;
        
        // Enemy players bring their own equipment. Every other type gets only the template's
        // default weapon, at level 0.
        if (cha_type == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
        {
            newData.equipmentList.Clear();
            for (int j = 0; j < data.equips.Count; j++)
            {
                EquipmentItem equipment = new EquipmentItem(new LocalEquipData(data.equips[j].id, data.equips[j].level, 0, data.equips[j].stepLevel));
                newData.equipmentList.SwitchItem(equipment);
            }
        }
        else 
        {
            EquipmentItem equipment = new EquipmentItem(new LocalEquipData(StaticHero.Instance().getInt(newData.templateID, "weapon_id"), 0, 0, 0));
            newData.equipmentList.SwitchItem(equipment, true);
        }
        SkillManager sMgr = newData.GetSkillManager();
        // Clearing first leaves only the skills that come from the message.
        sMgr.Clear();
        for (int j = 0; j < data.skills.Count; j++)
        {
            // Skill ids can be replaced according to the opponent's treasure list, so
            // SetOtherTreasureList must be called before decoding.
            int skillId = TreasureManager.GetTreasureSkill(data.skills[j].id, fightOtherTreasureList);
            SkillItem skillItem = new SkillItem(skillId);
            skillItem.level = data.skills[j].level;//技能不需要设置上限
            sMgr.Add(skillItem);
        }
        if (cha_type == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
        {
            for (int j = 0; j < data.skills_passive.Count; j++)
            {
                // For enemy players, passive levels are written into UserData's per-index "other"
                // train levels instead of onto the hero. An enemy attendant uses only the first
                // passive entry.
                UserData.instance.setOtherTrainLevelByIdx(j, data.skills_passive[j].level);
            }
        }
        else if (cha_type == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT)
        {
            if (data.skills_passive.Count > 0)
            {
                newData.passiveLevel = data.skills_passive[0].level;
            }

        }
        // SetProperty runs last, after the equipment, skills and passive level are in place.
        newData.SetProperty(data);
        return newData;

    }

    /// <summary>
    /// unit_Type 1 sends every train-skill level and unit_Type 2 sends the hero's single passive
    /// level. Any other value sends no passives.
    /// </summary>
    public ElvoFen.Hero_Data getData(HeroData hero,int unit_Type)
    {
        ElvoFen.Hero_Data newData = new ElvoFen.Hero_Data();
        // A null hero yields an empty message with default fields instead of throwing.
        if (hero == null) {
            return newData;  
        }
        newData.templateID = hero.templateID;
        newData.level = (int)hero.level;
        newData.star = (int)hero.starLevel;

        // Only slots 0 to 3 are read, and an empty slot is skipped rather than sent. For example,
        // if slot 1 is empty, the skills of slots 0, 2 and 3 land at list positions 0, 1 and 2.
        SkillItem skillItem0 = hero.getSkillByIdx(0);
        SkillItem skillItem1 = hero.getSkillByIdx(1);
        SkillItem skillItem2 = hero.getSkillByIdx(2);
        SkillItem skillItem3 = hero.getSkillByIdx(3);

        if (skillItem0 != null)
        {
            ElvoFen.PVPSkill skill0 = new ElvoFen.PVPSkill();
            skill0.id = skillItem0.templateID;
            skill0.level = skillItem0.level;
            newData.skills.Add(skill0);
        }
        if (skillItem1 != null)
        {
            ElvoFen.PVPSkill skill1 = new ElvoFen.PVPSkill();
            skill1.id = skillItem1.templateID;
            skill1.level = skillItem1.level;
            newData.skills.Add(skill1);
        }
        if (skillItem2 != null)
        {
            ElvoFen.PVPSkill skill2 = new ElvoFen.PVPSkill();
            skill2.id = skillItem2.templateID;
            skill2.level = skillItem2.level;
            newData.skills.Add(skill2);
        }
        if (skillItem3 != null)
        {
            ElvoFen.PVPSkill skill3 = new ElvoFen.PVPSkill();
            skill3.id = skillItem3.templateID;
            skill3.level = skillItem3.level;
            newData.skills.Add(skill3);
        }

        if (unit_Type == 1)
        {
            // The loop is bounded by OtherTrainSkillLevel.Length but reads from TrainSkillLevel,
            // so both arrays need at least that many entries.
            for (int i = 0; i < UserData.instance.OtherTrainSkillLevel.Length; i++)
            {
                ElvoFen.PVPSkill passiveSkill = new ElvoFen.PVPSkill();
                // The id equals the array index. decodeHeroData passes the list position to
                // setOtherTrainLevelByIdx, so the entries must stay in this order.
                passiveSkill.id = i;
                passiveSkill.level = (int)UserData.instance.TrainSkillLevel[i];
                newData.skills_passive.Add(passiveSkill);
            }
        }
        else if (unit_Type == 2)
        {
            // This single entry with id 0 is the one that decodeHeroData reads as
            // skills_passive[0] for an enemy attendant.
            ElvoFen.PVPSkill passiveSkill = new ElvoFen.PVPSkill();
            passiveSkill.id = 0;
            passiveSkill.level = (int)hero.passiveLevel;
            newData.skills_passive.Add(passiveSkill);
        }

        // ElementAt on the returned list is plain indexing, and null slots are skipped, so equips
        // holds only the pieces that exist.
        List<EquipmentItem> pvpEquipList = hero.equipmentList.GetEquipment();
        for (int i = 0; i < pvpEquipList.Count; i++)
        {
            ElvoFen.PVPEquip pvpEquip = new ElvoFen.PVPEquip();
            EquipmentItem pvpEquipItem = pvpEquipList.ElementAt(i);
            if (pvpEquipItem != null)
            {
                pvpEquip.id = pvpEquipItem.templateID;
                pvpEquip.level = pvpEquipItem.enhanceLevel;
                pvpEquip.type = pvpEquipItem.equiptype;
                pvpEquip.stepLevel=pvpEquipItem.stepLevel;
                newData.equips.Add(pvpEquip);
            }
        }

        Dictionary<GlobalDef.NewHeroProperty, float> lieutProp;
        // The player's own hero takes lieutenant properties from GetPropByXHD. Every other hero
        // takes them by hero type and camp.
        if (hero.cha_type == enCharacterType.CHAR_TYPE_MYPLAYER)
        {
            lieutProp = LieutCardManager.instance.GetPropByXHD();            
        }
        else
        {
            lieutProp = LieutCardManager.instance.GetProp(hero.e_heroType, hero.e_camp);
        }
        if (lieutProp != null)
        {
            foreach (KeyValuePair<GlobalDef.NewHeroProperty, float> pair in lieutProp)
            {
                ElvoFen.PVPProperty pvpProp = new ElvoFen.PVPProperty();
                // The property enum travels as its integer value.
                pvpProp.key = (int)pair.Key;
                // Float properties are scaled by 10000 and truncated, for example 0.12345 becomes
                // 1234.
                int value = (int)(pair.Value * 10000);
                pvpProp.value = value;
                newData.pro.Add(pvpProp);
            }
        }

        // Item bonuses and head bonuses are sent only for the player's own hero, each in its own
        // message list.
        if (hero.cha_type == enCharacterType.CHAR_TYPE_MYPLAYER)
        {
            Dictionary<GlobalDef.NewHeroProperty, int> itemAddProDict = UserData.instance.GetAddProDict();
            foreach (KeyValuePair<GlobalDef.NewHeroProperty, int> pair in itemAddProDict)
            {
                ElvoFen.PVPProperty pvpProp = new ElvoFen.PVPProperty();
                pvpProp.key = (int)pair.Key;
                // Integer bonuses use the same 10000 scale, for example 5 becomes 50000. Large
                // values can overflow an int.
                pvpProp.value = pair.Value * 10000;
                newData.item.Add(pvpProp);
            }
        }

        if (hero.cha_type == enCharacterType.CHAR_TYPE_MYPLAYER)
        {
            Dictionary<GlobalDef.NewHeroProperty, int> headAddProDict = HeadSetting.instance.GetAddHeadProDict();
            foreach (KeyValuePair<GlobalDef.NewHeroProperty, int> pair in headAddProDict)
            {
                ElvoFen.PVPProperty pvpProp = new ElvoFen.PVPProperty();
                pvpProp.key = (int)pair.Key;
                pvpProp.value = pair.Value * 10000;
                newData.headPro.Add(pvpProp);
            }
        }

        // Strengthen properties are sent only for attendants and are looked up by the hero's guid.
        // A null dictionary leaves strengthenPro empty.
        if (hero.cha_type == enCharacterType.CHAR_TYPE_ATTENDANT)
        {
            Dictionary<int, ObscuredInt> strengthenProDict =
                   StrengthenDataManager.instance.GetProDictByGeneralUid(hero.guid);
            if (strengthenProDict != null)
            {
                foreach (KeyValuePair<int, ObscuredInt> pair in strengthenProDict)
                {
                    ElvoFen.PVPProperty pvpProp = new ElvoFen.PVPProperty();
                    pvpProp.key = pair.Key;
                    // Strengthen values are sent unscaled, unlike the other property lists.
                    pvpProp.value = pair.Value;
                    newData.strengthenPro.Add(pvpProp);
                }
            }
        }
        return newData;
    }

    /// <summary>
    /// Copies values rather than keeping a reference to other, so later changes to the list entry
    /// do not reach fightOtherData.
    /// </summary>
    public void setOtherData(PVPData other)
    {
        fightOtherData.score = other.score;
        fightOtherData.level = other.level;
        fightOtherData.name = other.name;
        fightOtherData.templateID = other.templateID;
        fightOtherData.generallevel = other.generallevel;
        fightOtherData.generalStar = other.generalStar;
        fightOtherData.fightPower = other.fightPower;
        fightOtherData.guid = other.guid;
        fightOtherData.fashion = other.fashion;
        fightOtherData.vipLevel = other.vipLevel;

        fightOtherData.head = other.head;
        if (fightOtherData.head <= 0)
        {
            fightOtherData.head = HeadSetting.GetDefaultIconByVipLevel(fightOtherData.vipLevel);
        }
        fightOtherData.frame = other.frame;
        if (fightOtherData.frame <= 0)
        {
            fightOtherData.frame = HeadSetting.GetDefaultFrameByVipLevel(fightOtherData.vipLevel);
        }
    }

    /// <summary>
    /// Maps the plunder field names onto the arena fields: generalId becomes templateID, fight
    /// becomes fightPower, uid becomes guid and headFrame becomes frame.
    /// </summary>
    public void setOtherData(PlunderPlayerDataSimple other)
    {
        fightOtherData.score = 0;
        fightOtherData.level = other.level;
        fightOtherData.name = other.name;
        fightOtherData.templateID = other.generalId;
        fightOtherData.generallevel = other.generalLevel;
        // Plunder opponents carry no score or star, so fixed values of 0 and 1 are used.
        fightOtherData.generalStar = 1;
        fightOtherData.fightPower = other.fight;
        fightOtherData.guid = other.uid;
        fightOtherData.fashion = other.fashion;
        fightOtherData.vipLevel = other.vip;
        fightOtherData.head = other.head;
        if (fightOtherData.head <= 0)
        {
            fightOtherData.head = HeadSetting.GetDefaultIconByVipLevel(fightOtherData.vipLevel);
        }
        fightOtherData.frame = other.headFrame;
        if (fightOtherData.frame <= 0)
        {
            fightOtherData.frame = HeadSetting.GetDefaultFrameByVipLevel(fightOtherData.vipLevel);
        }
    }

    /// <summary>
    /// Leaves rank1Count unchanged and saves it again together with the two reset counters.
    /// </summary>
    public void Refresh()
    {
        fightTimes = 5;
        fightTimesBuyCount = 0;
        // Resets the daily counters and persists them at once.
        SaveData(true);
    }

    public void ReadData()
    {
        // Each counter defaults to 0 when its saved key is absent.
        fightTimes = 0;
        // Each counter is read only after hasKey confirms that its key exists.
        string key = UserDataDef.UserProName[93];
        if (PlayerPrefsX.hasKey(key))
        {
            fightTimes = PlayerPrefsX.GetInt(key);
        }
        fightTimesBuyCount = 0;
        key = UserDataDef.UserProName[94];
        if (PlayerPrefsX.hasKey(key))
        {
            fightTimesBuyCount = (int)PlayerPrefsX.GetInt(key);
        }
        rank1Count = 0;
        key = UserDataDef.UserProName[95];
        if (PlayerPrefsX.hasKey(key))
        {
            rank1Count = PlayerPrefsX.GetInt(key);
        }
    }

    /// <summary>
    /// Writes all three counters every time. GlobalFunc.SaveData is called only when bWrite is
    /// true, so a false call relies on a later save.
    /// </summary>
    public void SaveData(bool bWrite = true)
    {
        PlayerPrefsX.SetInt(UserDataDef.UserProName[93], fightTimes);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[94], fightTimesBuyCount);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[95], rank1Count);
        if (bWrite)
            GlobalFunc.SaveData();
    }

    /// <summary>
    /// Copies the ids one by one, so later changes to the caller's list do not affect skill lookup.
    /// A null list throws on Count.
    /// </summary>
    public void SetOtherTreasureList(List<int> treasureList)
    {
        fightOtherTreasureList.Clear();
        for (int i = 0; i < treasureList.Count; ++i)
        {
            fightOtherTreasureList.Add(treasureList[i]);
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so a caller that edits it changes what later
    /// decodeHeroData calls use.
    /// </summary>
    public List<int> GetOtherTreasureList()
    {
        return fightOtherTreasureList;
    }
}
