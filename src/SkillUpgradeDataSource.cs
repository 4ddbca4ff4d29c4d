/*
 * Builds the skill upgrade screen's data once, when the object is constructed. It reads skill
 * levels and equipped skill IDs from HeroSkillDataSource, splits the skills by rageskill_type into
 * a hero list and a special list, and sorts both lists. UI controllers read the lists through the
 * properties and register ISkillUpgradeDataListener objects per SkillDataType. They then call
 * SkillLevelUp or ChangeEquipSkill. Those calls change the shared SkillItem objects or the equip
 * ID list in place, save through HeroSkillDataSource, notify the matching listeners and make the
 * main hero rebuild its skill list.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillUpgradeDataSource
{
    /// <summary>
    /// Selects which list or listener group a call works on. Special has the same value as
    /// SpecialSkill, so it matches the SpecialSkill cases. RegisterListener logs an error for None
    /// and TrainningSkill.
    /// </summary>
    public enum SkillDataType
    {
        None,
        SpecialSkill,
        HeroSkill,
        CurEquipSkill,
        TrainningSkill,
        Special = SpecialSkill
    }
    private List<SkillItem> m_specialSkillList = new List<SkillItem>();
    public List<SkillItem> SpecialSkillList
    {
        get
        {
            return m_specialSkillList;
        }
    }
    private List<SkillItem> m_heroSkillList = new List<SkillItem>();
    public List<SkillItem> HeroSkillList
    {
        get { return m_heroSkillList; }
    }
    /// <summary>
    /// Equipped skill template IDs by slot. 0 marks an empty slot.
    /// </summary>
    private List<int> m_curEquipSkillList = new List<int>();
    /// <summary>
    /// Returns the live list, so a holder of this reference sees the slot changes that
    /// ChangeEquipSkill makes later.
    /// </summary>
    public List<int> CurEquipSkillList
    {
        get
        {
            return m_curEquipSkillList;
        }
    }
    public SkillUpgradeDataSource()
    {
        Init();
    }
    private void Init()
    {
        LoadLocalData();
    }
    private void LoadLocalData()
    {
        // Each key is a skill template ID and its value is assigned as that item's level.
        Dictionary<int, ObscuredInt> dic = HeroSkillDataSource.instance.AllHeroSkill;

        SkillItem item = null;
        foreach (int id in dic.Keys)
        {
            item = new SkillItem(id);
            item.level = dic[id];

            // A rageskill_type of 0 puts the skill in the hero list. Any other value makes it a
            // special skill, and SkillUpgradeDetailCard uses that same value to pick the gesture
            // sprite.
            if (item.data.rageskill_type == 0)
            {
                m_heroSkillList.Add(item);
            }
            else
            {
                m_specialSkillList.Add(item);

            }
        }
        //技能列表 特殊技能显示顺序排序
        m_specialSkillList.Sort(CompareToShow);
        // The IDs are copied into this class's own list, so ChangeEquipSkill edits that list and
        // persists it through SaveEquipSkillList.
        List<int> curSkill = HeroSkillDataSource.instance.EquipSkill;
        for (int i = 0; i < curSkill.Count; i++)
        {
            m_curEquipSkillList.Add(curSkill[i]);
        }

        // Pads the list with 0 up to four slots, so slot indexes 0 to 3 exist for ChangeEquipSkill
        // and the equip buttons. A saved list longer than four keeps all its entries.
        while (m_curEquipSkillList.Count < 4)
        {
            m_curEquipSkillList.Add(0);
        }
        SortHeroSkillList();
    }

    /// <summary>
    /// Orders by templateID, ascending. For 400103 against 400101 it returns 1, so 400101 comes
    /// first.
    /// </summary>
    private static int CompareToShow(SkillItem x, SkillItem y)
    {
        if (x.templateID > y.templateID)
        {
            return 1;
        }
        else if (x.templateID < y.templateID)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Puts null items first, then sorts by realm ascending, and breaks ties by templateID. Two
    /// realm 5 skills 400301 and 400201 compare equal on realm, so 400201 comes first by ID.
    /// </summary>
    private static Comparison<SkillItem> rd = new Comparison<SkillItem>(delegate (SkillItem item1, SkillItem item2) 
    {
        if (item1 == null && item2 == null)
        {
            return 0;
        }
        if (item1 == null)
        {
            return -1;
        }
        if (item2 == null)
        {
            return 1;
        }

        int result1 = item1.data.realm;
        int result2 = item2.data.realm;
        int r = result1.CompareTo(result2);
        if (r == 0)
        {
            r = item1.templateID.CompareTo(item2.templateID);
        }
        return r;
    });

    private void SortHeroSkillList() {
        m_heroSkillList.Sort(rd);
    }

    private void LoadTestData()
    {
        m_specialSkillList.Add(new SkillItem(400101));
        m_specialSkillList.Add(new SkillItem(400102));
        m_specialSkillList.Add(new SkillItem(400103));
        m_specialSkillList.Add(new SkillItem(400104));
        m_specialSkillList.Add(new SkillItem(400105));
        m_specialSkillList.Add(new SkillItem(400101));
        m_specialSkillList.Add(new SkillItem(400102));
        m_specialSkillList.Add(new SkillItem(400103));
        m_specialSkillList.Add(new SkillItem(400104));
        m_specialSkillList.Add(new SkillItem(400105));
        m_specialSkillList.Add(new SkillItem(400101));
        m_specialSkillList.Add(new SkillItem(400102));
        m_specialSkillList.Add(new SkillItem(400103));
        m_specialSkillList.Add(new SkillItem(400104));
        m_specialSkillList.Add(new SkillItem(400105));
        m_heroSkillList.Add(new SkillItem(400201));
        m_heroSkillList.Add(new SkillItem(400301));
        m_heroSkillList.Add(new SkillItem(400401));
        m_heroSkillList.Add(new SkillItem(400501));
        m_heroSkillList.Add(new SkillItem(400601));
        m_heroSkillList.Add(new SkillItem(400701));
        m_heroSkillList.Add(new SkillItem(400801));
        m_heroSkillList.Add(new SkillItem(400901));
        m_heroSkillList.Add(new SkillItem(401001));
        m_heroSkillList.Add(new SkillItem(401101));
        m_heroSkillList.Add(new SkillItem(401102));
        m_heroSkillList.Add(new SkillItem(401301));
        m_heroSkillList.Add(new SkillItem(401401));
        m_heroSkillList.Add(new SkillItem(401501));
        m_heroSkillList.Add(new SkillItem(401601));

        m_curEquipSkillList.Add(400201);
        m_curEquipSkillList.Add(400301);
        m_curEquipSkillList.Add(400401);
        m_curEquipSkillList.Add(400501);
    }

    /// <summary>
    /// 注册监听
    /// </summary>
    /// <param name="listener"></param>
    /// <param name="type"></param>
    public void RegisterListener(ISkillUpgradeDataListener listener, SkillDataType type)
    {
        // A null listener is ignored. There is no duplicate check, so registering the same
        // listener twice makes it receive each notification twice.
        if (listener == null)
        {
            return;
        }
        switch (type)
        {
            case SkillDataType.SpecialSkill:
                m_specialSkillListenerList.Add(listener);
                break;
            case SkillDataType.HeroSkill:
                m_heroSkillListenerList.Add(listener);
                break;
            case SkillDataType.CurEquipSkill:
                m_curEquipSkillListenerList.Add(listener);
                break;
            default:
                Debug.LogError("RegisterListener Type Error!!");
                break;
        }
    }
    /// <summary>
    /// 技能升级
    /// sender : data source ,notice listener skill data updata
    /// </summary>
    /// <param name="skillID"></param>
    /// <param name="dataType"></param>
    public void SkillLevelUp(int skillID, SkillDataType dataType, int num = 1)
    {
        SkillItem item = null;
        // Only the special and hero lists hold levelled items. Any other type is logged and
        // returns before anything changes.
        if (dataType == SkillDataType.SpecialSkill || dataType == SkillDataType.HeroSkill)
        {
            item = FindItemByID(skillID, dataType);
        }
        else
        {
            Debug.LogError("SkillLevelUp datatype Error! datatype:" + dataType);
            return;
        }
        //升级后体力消耗未更新,所以设置过dirty
        HeroSkillDataSource.instance.bIsEquipSkillUpgradeStateDirty = true;
        // The level is raised before saving, so the saved value is the new level. For example,
        // level 3 with num 1 saves 4. Listeners are notified only after the save.
        item.level += num;
        HeroSkillDataSource.instance.SaveSkillLevelByID(item.templateID, item.level);
        NotifyDataListener(dataType);
        //刷新技能等级
        MonoInstancePool.getInstance<HeroManager>(true).getMainHero().GetSkillManager().InitHeroSkillList();
    }
    /// <summary>
    /// 替换装备技能 : index  , id  , no need dataType
    /// </summary>
    public int curEquipSkillIdx { set; get; }
    public int newEquipSkillIdx { set; get; }
    /// <summary>
    /// Puts newSkillID into the given slot. If that skill is already in another slot, the two slots
    /// swap. With slots [A,B,0,0], ChangeEquipSkill(2,B) gives [A,0,B,0], and ChangeEquipSkill(2,C)
    /// gives [A,B,C,0]. It returns false only when equipSkillIndex is -1.
    /// </summary>
    public bool ChangeEquipSkill(int equipSkillIndex, int newSkillID)
    {
        bool isChangeEquipSkill = false;
        int curIdx = equipSkillIndex;
        int newIdx = m_curEquipSkillList.IndexOf(newSkillID);
        curEquipSkillIdx = curIdx;
        newEquipSkillIdx = newIdx;
        if (newIdx != -1 && curIdx != -1)
        {
            int tempSkill = 0;
            tempSkill = m_curEquipSkillList[curIdx];
            m_curEquipSkillList[curIdx] = m_curEquipSkillList[newIdx];
            m_curEquipSkillList[newIdx] = tempSkill;
            isChangeEquipSkill = true;
            //如果技能的位置已经装备了别的技能:和别的技能进行交换
        }
        else if (curIdx != -1)
        {
            m_curEquipSkillList[curIdx] = newSkillID;
            isChangeEquipSkill = true;
        }
        else
        {
            Debug.LogError("Could not find EquipedSkill Index");
        }
        if (isChangeEquipSkill)
        {
            // Both the hero and equip listener groups are notified before the list is saved and
            // the main hero's skill list is rebuilt.
            NotifyDataListener(SkillDataType.HeroSkill);
            NotifyDataListener(SkillDataType.CurEquipSkill);
            HeroSkillDataSource.instance.SaveEquipSkillList(m_curEquipSkillList);
            //刷新技能列表
            HeroSkillDataSource.instance.bIsEquipSkillUpgradeStateDirty = true;
            MonoInstancePool.getInstance<HeroManager>(true).getMainHero().GetSkillManager().InitHeroSkillList();
        }

        return isChangeEquipSkill;
    }
    /// <summary>
    /// UI Request  Image
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    public string GetEquipSkillIconByID(int skillID)
    {
        // Searches only the hero list, because equipped slots hold hero skills.
        SkillItem item = FindItemByID(skillID, SkillDataType.HeroSkill);
        return item.data.icon;
    }

    /// <summary>
    /// Linear search of the chosen list that returns the first item with a matching templateID, or
    /// null when there is none.
    /// </summary>
    private SkillItem FindItemByID(int skillID, SkillDataType dataType)
    {
        SkillItem item = null;
        List<SkillItem> dataList = null;
        switch (dataType)
        {
            case SkillDataType.SpecialSkill:
                dataList = m_specialSkillList;
                break;
            case SkillDataType.HeroSkill:
                dataList = m_heroSkillList;
                break;
            default:
                Debug.LogError("SkillUpgradeItem FindItemByID Type Error!!!  Type :" + dataType);
                break;
        }
        for (int i = 0; i < dataList.Count; i++)
        {
            if (skillID == dataList[i].templateID)
            {
                item = dataList[i];
                break;
            }
        }
        return item;
    }
    /// <summary>
    /// notice skill data have change
    /// </summary>
    /// <param name="type"></param>
    private void NotifyDataListener(SkillDataType type)
    {
        List<ISkillUpgradeDataListener> listenerList = null;
        switch (type)
        {
            case SkillDataType.SpecialSkill:
                listenerList = m_specialSkillListenerList;
                break;
            case SkillDataType.HeroSkill:
                listenerList = m_heroSkillListenerList;
                break;
            case SkillDataType.CurEquipSkill:
                listenerList = m_curEquipSkillListenerList;
                break;
            default:
                Debug.LogError("type wrong type:" + type);
                break;
        }
        for (int i = 0; i < listenerList.Count; i++)
        {
            listenerList[i].DataUpdate(type);

        }
    }

    private List<ISkillUpgradeDataListener> m_specialSkillListenerList = new List<ISkillUpgradeDataListener>();
    private List<ISkillUpgradeDataListener> m_heroSkillListenerList = new List<ISkillUpgradeDataListener>();
    private List<ISkillUpgradeDataListener> m_curEquipSkillListenerList = new List<ISkillUpgradeDataListener>();

    /// <summary>
    /// Checks slot IDs, so IsSkillEquiped(0) is true whenever any slot is empty.
    /// </summary>
    public bool IsSkillEquiped(int templateID)
    {
        return CurEquipSkillList.Contains(templateID);
    }
}
