using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using NewHeroProperty = GlobalDef.NewHeroProperty;

//主角和武将的数据: 等级经验, 装备, 技能, 属性
public class HeroData : CharacterData
{
    public ObscuredInt templateID;
    public ObscuredInt level = 1;
    ObscuredInt m_exp = 0;
    //写入经验即检查升级: 经验条动画逐格写入exp, 满格时等级先升, 再由界面重置经验条
    public ObscuredInt exp
    {
        get { return m_exp; }
        set { m_exp = value; checkLevelUp(); }
    }
    public ObscuredInt starLevel = 1;
    public ObscuredInt passiveLevel = 0;
    public int guid;
    public int generalIdx;
    public bool bIsGeneral = true;
    public bool isExpedition;
    public bool bCurLevelUp;
    public enCharacterType cha_type = enCharacterType.CHAR_TYPE_MYPLAYER;
    public HeroData general;

    public string name;
    public string icon;
    public int camp;
    public int heroType;
    public int sex;
    public float modelsize;
    public int equipmentId;
    public int trainid;
    public int init_star;
    public int baseExp;
    public List<int> skillid_set = new List<int>();
    public int topskillid;
    public int topskilllevel = 1;
    public List<int> m_exSkill = new List<int>();

    public EquipmentList equipmentList = new EquipmentList();

    private event Action<int> eventOnLevel;
    private event Action<int> eventOnFight;
    private int lastFight;

    public GlobalDef.HeroType e_heroType { get { return (GlobalDef.HeroType)heroType; } }
    public GlobalDef.CampType e_camp { get { return (GlobalDef.CampType)camp; } }
    //已拥有的排在前面
    public int activate { get { return isExpedition ? 0 : 1; } }

    private static StaticHero datas { get { return StaticHero.Instance(); } }

    //读表初始化
    public override void parseData(int templateId)
    {
        base.parseData(templateId);
        templateID = templateId;
        name = TextDataManager.GetStrFromStaticData(datas, templateId, "name");
        icon = datas.getStr(templateId, "icon");
        camp = datas.getInt(templateId, "camp");
        heroType = datas.getInt(templateId, "hero_type");
        sex = datas.getInt(templateId, "sex");
        modelsize = datas.getFloat(templateId, "modelsize");
        equipmentId = datas.getInt(templateId, "weapon_id");
        trainid = datas.getInt(templateId, "trainid");
        // The star from the table is floored at 1, and every parse resets starLevel to it, so a
        // reparse discards earned stars.
        init_star = Mathf.Max(1, datas.getInt(templateId, "star"));
        starLevel = init_star;
        baseExp = Mathf.Max(0, datas.getInt(templateId, "base_exp"));
        topskillid = Mathf.Max(0, datas.getInt(templateId, "topskillid"));
        skillid_set.Clear();
        int skillId = datas.getInt(templateId, "skillid");
        // Slot 0 always exists, even when the table gives no skill. A 0 there is later skipped by
        // InitGeneralSkill.
        skillid_set.Add(Mathf.Max(0, skillId));
        m_exSkill.Clear();
        // Only ex_skill1 to ex_skill3 are read and non-positive ids are dropped, so m_exSkill
        // holds 0 to 3 ids and later ones shift down when an earlier one is missing.
        for (int i = 1; i <= 3; i++)
        {
            int ex = datas.getInt(templateId, "ex_skill" + i);
            if (ex > 0)
            {
                m_exSkill.Add(ex);
            }
        }
        InitGeneralSkill(1, 1);
    }

    //武将技能: 普通技能和绝技
    private void InitGeneralSkill(int lv1, int lv2)
    {
        // The normal skill is added before the top skill. If the normal skill id is 0, the top
        // skill ends up at index 0, which changes which save fields they land in.
        skillMrg.Clear();
        if (skillid_set.Count > 0 && skillid_set[0] > 0)
        {
            SkillItem skill = new SkillItem(skillid_set[0]);
            skill.level = lv1;
            skillMrg.Add(skill);
        }
        if (topskillid > 0)
        {
            SkillItem top = new SkillItem(topskillid);
            top.level = lv2;
            skillMrg.Add(top);
        }
    }

    #region 等级经验
    public override int GetLevel()
    {
        return (int)level;
    }

    public static int GetMaxLevel()
    {
        // LevelUp clamps to this value only when it is positive.
        return StaticGlobal_parameter.Instance().getInt(850026, "parameter");
    }

    //升到下一级所需经验
    public int GetLevelExp(int lv)
    {
        // Negative table values read as 0, and ComputeLevelUp treats 0 as "no further level" and
        // stops there.
        return Mathf.Max(0, StaticLead_level.Instance().getInt(lv, "exp"));
    }

    public int GetMaxEXPForLevel(int lv)
    {
        return GetLevelExp(lv);
    }

    //从1级升到lv级的累计经验
    public int GetLevelSumExp(int lv)
    {
        int sum = 0;
        // For example, lv 3 sums the requirements of levels 1 and 2. An lv of 1 or less gives 0.
        for (int i = 1; i < lv; i++)
        {
            sum += GetLevelExp(i);
        }
        return sum;
    }

    public float expByNextLv
    {
        get { return GetLevelExp((int)level); }
    }

    public float getPercentByEXP()
    {
        float max = expByNextLv;
        // When the next level needs 0 exp (a missing or top row), the bar shows full instead of
        // dividing by zero.
        return max > 0 ? (int)exp / max : 1f;
    }

    //加上addExp后能到的等级和剩余经验
    public void ComputeLevelUp(int addExp, out int newLevel, out int newExp)
    {
        newLevel = (int)level;
        newExp = (int)exp + addExp;
        int maxLevel = GetMaxLevel();
        // For example, level 5 with 30 exp plus 100 gives 130. With 50 needed at 5 and 100 at 6,
        // it becomes level 6 with 80, and stops because 80 < 100.
        while (newLevel < maxLevel)
        {
            int need = GetLevelExp(newLevel);
            if (need <= 0 || newExp < need)
            {
                break;
            }
            newExp -= need;
            newLevel++;
        }
        // At the cap, the leftover is clamped to the cap level's own requirement, so the bar fills
        // but never overflows.
        if (newLevel >= maxLevel)
        {
            newLevel = maxLevel;
            newExp = Mathf.Min(newExp, GetLevelExp(newLevel));
        }
    }

    public void AddExp(int addExp)
    {
        // Zero or negative amounts are ignored, so exp can never be lowered through this method.
        if (addExp <= 0)
        {
            return;
        }
        exp = (int)exp + addExp;
        checkLevelUp();
    }

    public void checkLevelUp()
    {
        int newLevel, newExp;
        // With addExp 0, this only checks whether the stored exp already crosses a threshold, for
        // example right after a saved value is loaded.
        ComputeLevelUp(0, out newLevel, out newExp);
        LevelUp(newLevel, newExp);
    }

    public void LevelUp(int newLevel)
    {
        // The current exp is kept as is, with no threshold check.
        LevelUp(newLevel, (int)exp);
    }

    public void LevelUp(int newLevel, int newExp)
    {
        int maxLevel = GetMaxLevel();
        if (maxLevel > 0 && newLevel > maxLevel)
        {
            newLevel = maxLevel;
        }
        // Only a real rise recomputes properties and fires eventOnLevel. Same-level or lower
        // writes just store the values.
        bool up = newLevel > (int)level;
        level = newLevel;
        // The field is written instead of exp so that the setter's checkLevelUp is not entered
        // again.
        m_exp = newExp;
        if (up)
        {
            refreshProperty();
            if (eventOnLevel != null)
            {
                eventOnLevel(newLevel);
            }
        }
    }

    public void LoginEventOnLevel(Action<int> method)
    {
        // Removing before adding means a handler registered twice is still called only once.
        eventOnLevel -= method;
        eventOnLevel += method;
    }

    public void LoginEventOnFight(Action<int> method)
    {
        eventOnFight -= method;
        eventOnFight += method;
    }
    #endregion

    #region 技能
    public SkillItem getSkillByIdx(int idx)
    {
        // An out-of-range index yields null instead of throwing, and the save code relies on this
        // for empty skill slots.
        if (idx < 0 || idx >= skillMrg.count())
        {
            return null;
        }
        return skillMrg.getSkillByIdx(idx);
    }

    public void RemoveAllSkill()
    {
        skillMrg.Clear();
    }

    public void SkillLevelUp(int idx)
    {
        SkillItem skill = getSkillByIdx(idx);
        if (skill != null)
        {
            skill.level++;
        }
    }

    public void OnPassiveLevelUp()
    {
        passiveLevel = (int)passiveLevel + 1;
    }

    public int GetExSkillCount()
    {
        return m_exSkill.Count;
    }

    public int GetExSkillIdByIdx(int idx)
    {
        return (idx >= 0 && idx < m_exSkill.Count) ? m_exSkill[idx] : 0;
    }
    #endregion

    #region 属性
    //表中的属性列名, 例如 PRO_ATTACK_INIT -> attack_init
    private static string ProColumn(int idx)
    {
        // Every property name up to m_basePro.Length needs a four-character prefix such as "PRO_";
        // a shorter name makes Substring throw.
        return ((NewHeroProperty)idx).ToString().Substring(4).ToLower();
    }

    private void AddPro(int type, float value)
    {
        // Property ids outside the array are silently ignored.
        if (type >= 0 && type < m_basePro.Length)
        {
            m_basePro[type] += value;
        }
    }

    public override void refreshProperty()
    {
        // The totals are rebuilt from zero each call, so every bonus source below must be re-added
        // every time.
        Array.Clear(m_basePro, 0, m_basePro.Length);
        for (int i = 0; i < m_basePro.Length; i++)
        {
            float v = datas.getFloat((int)templateID, ProColumn(i));
            // Negative table values are stored as 0.
            m_basePro[i] = v > 0 ? v : 0;
        }
        //等级成长
        int lv = (int)level - 1;
        // Growth applies level - 1 times. Level 1 gets none, and atk_grow 5 at level 11 adds 50.
        AddPro((int)NewHeroProperty.PRO_ATTACK_INIT, m_basePro[(int)NewHeroProperty.PRO_ATK_GROW] * lv);
        AddPro((int)NewHeroProperty.PRO_DEF_INIT, m_basePro[(int)NewHeroProperty.PRO_DEF_GROW] * lv);
        AddPro((int)NewHeroProperty.PRO_HP, m_basePro[(int)NewHeroProperty.PRO_HP_GROW] * lv);
        //装备
        foreach (EquipmentItem item in equipmentList.GetEquipment())
        {
            if (item != null && item.proptys != null)
            {
                foreach (var pair in item.proptys.dictProperty)
                {
                    AddPro((int)pair.Key, (float)pair.Value);
                }
            }
        }
        //套装
        foreach (var pair in equipmentList.equipmentSets.GetProperty())
        {
            AddPro(pair.Key, (float)pair.Value);
        }
        AddExtraProperty();
        // The base refresh runs only after every source has been summed into m_basePro.
        base.refreshProperty();

        int fight = calcFight();
        // The event fires only when the value changes. Because lastFight starts at 0, the first
        // refresh with a nonzero fight always fires it.
        if (fight != lastFight)
        {
            lastFight = fight;
            if (eventOnFight != null)
            {
                eventOnFight(fight);
            }
        }
    }

    //训练, 道具, 头像, 秘宝, 图鉴, 强化的加成
    protected virtual void AddExtraProperty()
    {
        // Only the player takes training, item, head, treasure and card bonuses. Attendants take
        // card and strengthen bonuses, and other types take none.
        if (cha_type == enCharacterType.CHAR_TYPE_MYPLAYER)
        {
            UserData user = UserData.instance;
            for (int i = 0; i < user.TrainSkillLevel.Length; i++)
            {
                TrainData td = TrainData.GetData(i);
                if (td != null)
                {
                    AddPro(td.propertyID, td.getPropertyValue(user.getTrainLevelByIdx(i)));
                }
            }
            foreach (KeyValuePair<NewHeroProperty, int> pair in user.GetAddProDict())
            {
                AddPro((int)pair.Key, pair.Value);
            }
            foreach (KeyValuePair<NewHeroProperty, int> pair in HeadSetting.instance.GetAddHeadProDict())
            {
                AddPro((int)pair.Key, pair.Value);
            }
            foreach (KeyValuePair<NewHeroProperty, int> pair in TreasureManager.instance.GetAddProDict())
            {
                AddPro((int)pair.Key, pair.Value);
            }
            AddProDict(LieutCardManager.instance.GetPropByXHD());
        }
        else if (cha_type == enCharacterType.CHAR_TYPE_ATTENDANT)
        {
            AddProDict(LieutCardManager.instance.GetProp(e_heroType, e_camp));
            Dictionary<int, ObscuredInt> strengthen = StrengthenDataManager.instance.GetProDictByGeneralUid(guid);
            if (strengthen != null)
            {
                foreach (KeyValuePair<int, ObscuredInt> pair in strengthen)
                {
                    int v = (int)pair.Value;
                    // Strengthen HP is scaled by GetHpParam, while the other stats are added as
                    // they are.
                    AddPro(pair.Key, pair.Key == (int)NewHeroProperty.PRO_HP ? v * StrengthenDataManager.GetHpParam() : v);
                }
            }
        }
    }

    protected void AddProDict(Dictionary<NewHeroProperty, float> dict)
    {
        if (dict == null)
        {
            return;
        }
        foreach (KeyValuePair<NewHeroProperty, float> pair in dict)
        {
            AddPro((int)pair.Key, pair.Value);
        }
    }

    public int calcFight()
    {
        return GlobalFunc.CalcFight(getMaxPro((int)NewHeroProperty.PRO_ATTACK_INIT), getMaxPro((int)NewHeroProperty.PRO_DEF_INIT),
            getMaxPro((int)NewHeroProperty.PRO_HP), getMaxPro((int)NewHeroProperty.PRO_HIT), getMaxPro((int)NewHeroProperty.PRO_ENDURE),
            getMaxPro((int)NewHeroProperty.PRO_CRIT), getMaxPro((int)NewHeroProperty.PRO_DODGE), getMaxPro((int)NewHeroProperty.PRO_SP))
            + equipmentList.GetFight();
    }

    //PVP伤害修正
    public int GetPvpAtk()
    {
        return HeroManager.GetPVPAtk(calcFight());
    }

    public List<AttributeData> GetAttributeData()
    {
        return equipmentList.GetCurAttribute();
    }

    public void LogCatProperty(string tag)
    {
        string str = tag + " " + templateID + " Lv" + level + ":";
        for (int i = 0; i < (int)NewHeroProperty.MAX; i++)
        {
            str += " " + (NewHeroProperty)i + "=" + getMaxPro(i);
        }
        Debug.Log(str);
    }
    #endregion

    #region 存档
    public LocalHeroData localHeroData()
    {
        LocalHeroData data = new LocalHeroData();
        data.templateID = (int)templateID;
        data.level = (int)level;
        data.exp = (int)exp;
        data.starLevel = (int)starLevel;
        // Current HP is truncated to int.
        data.curHP = (int)getCurPro((int)NewHeroProperty.PRO_HP);
        for (int i = 0; i < data.skillID.Length; i++)
        {
            SkillItem skill = getSkillByIdx(i);
            data.skillID[i] = skill != null ? skill.templateID : 0;
            data.skillLevel[i] = skill != null ? skill.level : 0;
        }
        for (int i = 0; i < data.equip.Length; i++)
        {
            // Save slot i holds equipment type i + 1, so slot 0 is type 1.
            EquipmentItem item = equipmentList.GetItemByType((GlobalDef.EquipmentTpye)(i + 1));
            // An empty slot is saved as a default LocalEquipData, so every slot is filled.
            data.equip[i] = item == null ? new LocalEquipData()
                : new LocalEquipData((int)item.templateID, (int)item.enhanceLevel, (int)item.exp, (int)item.stepLevel);
        }
        return data;
    }

    public void parseHeroLocalData(LocalHeroData data)
    {
        level = data.level;
        // Level is set first so that assigning exp checks thresholds from the saved level. A saved
        // exp above the requirement levels up here.
        exp = data.exp;
        starLevel = data.starLevel;
        equipmentList.Clear();
        for (int i = 0; i < data.equip.Length; i++)
        {
            // Ids of 0 or ids missing from the equipment table are skipped.
            if (data.equip[i] != null && data.equip[i].id > 0 && StaticEquipment.Instance().HasData(data.equip[i].id))
            {
                equipmentList.SwitchItem(new EquipmentItem(data.equip[i]), false);
            }
        }
        // Properties are refreshed only after the equipment has been loaded, because
        // refreshProperty sums equipment bonuses.
        refreshProperty();
        refreshCurProperty();
    }

    public LocalGeneralData localGeneralData()
    {
        LocalGeneralData data = new LocalGeneralData();
        data.guid = guid;
        data.templateID = (int)templateID;
        data.level = (int)level;
        data.exp = (int)exp;
        data.starLevel = (int)starLevel;
        data.curHP = (int)getCurPro((int)NewHeroProperty.PRO_HP);
        SkillItem s1 = getSkillByIdx(0);
        SkillItem s2 = getSkillByIdx(1);
        data.skillID_1 = s1 != null ? s1.templateID : 0;
        data.skillLevel_1 = s1 != null ? s1.level : 0;
        data.skillID_2 = s2 != null ? s2.templateID : 0;
        data.skillLevel_2 = s2 != null ? s2.level : 0;
        data.topSkillID = topskillid;
        data.topSkillLevel = topskilllevel;
        data.isExpedition = isExpedition ? 1 : 0;
        data.passiveLevel = (int)passiveLevel;
        return data;
    }

    public void parseGeneralLocalData(LocalGeneralData data)
    {
        // The template is reparsed only when it differs, since parseData resets stars and skills.
        if ((int)templateID != data.templateID)
        {
            parseData(data.templateID);
        }
        // This is set before refreshProperty so that AddExtraProperty takes the attendant branch.
        cha_type = enCharacterType.CHAR_TYPE_ATTENDANT;
        guid = data.guid;
        level = data.level;
        exp = data.exp;
        starLevel = data.starLevel;
        topskilllevel = Mathf.Max(1, data.topSkillLevel);
        isExpedition = data.isExpedition == 1;
        passiveLevel = data.passiveLevel;
        // Saved skill levels are floored at 1.
        InitGeneralSkill(Mathf.Max(1, data.skillLevel_1), Mathf.Max(1, data.skillLevel_2));
        refreshProperty();
        refreshCurProperty();
    }
    #endregion
}
