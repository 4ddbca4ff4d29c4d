using UnityEngine;
using System.Collections.Generic;
using UserPro = GlobalDef.UserPro;

//主角和武将列表管理: 抽将, 出战, 吞噬, 存档
public class HeroManager : MonoBehaviour
{
    public const int MAIN_HERO_ID = 100001;

    public static HeroManager instance
    {
        get { return MonoInstancePool.getInstance<HeroManager>(true); }
    }

    public static bool isRefreshEquipListState = false;

    public int curGeneralIdx = 0;
    public bool bHasNewGeneral = false;
    public bool bIsFightGeneralLevelStateDirty = true;
    public bool isGeneralDirty = true;
    public bool isGeneralUIShown = false;
    public int forceDrawOneNormalGeneralID = 0;
    public UIGeneralManager uiGeneralMng;
    public EventDelegate.Callback finishCreateList;

    private HeroData mainHero;
    /// <summary>
    /// Keys run from 0 to Count - 1 and match each hero's generalIdx. removeHero stores null
    /// instead of removing the key, so indices stay fixed until RemoveEmptyGeneral compacts them.
    /// </summary>
    private Dictionary<int, HeroData> generals = new Dictionary<int, HeroData>();

    //PVP伤害公式参数
    private static int pvpPercent = 0;
    /// <summary>
    /// Both values start at 0, so GetPVPAtk returns 0 until SetPVPFormulaParam is called.
    /// </summary>
    private static int pvpValue = 0;

    #region 主角
    public HeroData getMainHero()
    {
        return mainHero;
    }

    public void setMainHero(HeroData hero)
    {
        mainHero = hero;
    }

    public void saveMainHero()
    {
        if (mainHero == null)
        {
            return;
        }
        LocalHeroData data = mainHero.localHeroData();
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MAINHERO], data.serializeArrData());
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EQUIPMENT_BAG_ADDITIONAL], data.serializeArrData2());
        GlobalFunc.SaveData();
    }

    //新玩家: 主角穿上初始装备, 获得初始武将
    public void initData()
    {
        InitData init = InitData.instance();
        HeroData hero = new HeroData();
        hero.bIsGeneral = false;
        hero.cha_type = enCharacterType.CHAR_TYPE_MYPLAYER;
        hero.parseData(MAIN_HERO_ID);
        for (int i = 0; i < init.initEquipment.Length; i++)
        {
            // Starting equipment is used only when its id is positive and present in the equipment
            // table.
            if (init.initEquipment[i] > 0 && StaticEquipment.Instance().HasData(init.initEquipment[i]))
            {
                hero.equipmentList.SwitchItem(new EquipmentItem(new LocalEquipData(init.initEquipment[i], 0, 0, 0)), false);
            }
        }
        setMainHero(hero);

        generals.Clear();
        curGeneralIdx = 0;
        for (int i = 0; i < init.initGeneral.Length; i++)
        {
            if (init.initGeneral[i] > 0)
            {
                AddNewGeneral(init.initGeneral[i]);
            }
        }
        bHasNewGeneral = false;
        RefreshMainHeroSkillList();
        RefreshMainHeroProperty();
    }

    public static void RefreshMainHeroSkillList()
    {
        HeroData hero = instance.getMainHero();
        if (hero != null)
        {
            hero.GetSkillManager().InitHeroSkillList();
        }
    }

    public static void RefreshMainHeroProperty()
    {
        HeroData hero = instance.getMainHero();
        if (hero != null)
        {
            hero.refreshProperty();
            hero.refreshCurProperty();
        }
    }

    public static void RefreshAllGeneralProperty()
    {
        foreach (HeroData hero in instance.generals.Values)
        {
            if (hero != null)
            {
                hero.refreshProperty();
                hero.refreshCurProperty();
            }
        }
    }

    public static void SetPVPFormulaParam(int percent, int value)
    {
        pvpPercent = percent;
        pvpValue = value;
    }

    public static int GetPVPAtk(int fight)
    {
        // For example, fight 2000 with percent 15 and value 100 gives 300 + 100 = 400. The percent
        // part is truncated.
        return (int)(fight * pvpPercent / 100f) + pvpValue;
    }
    #endregion

    #region 武将列表
    public int getGeneralCount()
    {
        return generals.Count;
    }

    public Dictionary<int, HeroData> getGeneralDict()
    {
        return generals;
    }

    public HeroData getHero(int idx)
    {
        HeroData hero;
        generals.TryGetValue(idx, out hero);
        return hero;
    }

    public HeroData getHeroByIdx(int idx)
    {
        return getHero(idx);
    }

    public HeroData getGeneralHeroByIdx(int idx)
    {
        return getHero(idx);
    }

    //出战武将
    public HeroData getGeneralHero()
    {
        return getHero(curGeneralIdx);
    }

    public HeroData getHeroByGuid(int guid)
    {
        foreach (HeroData hero in generals.Values)
        {
            if (hero != null && hero.guid == guid)
            {
                return hero;
            }
        }
        return null;
    }

    public bool hasHero(int templateID)
    {
        foreach (HeroData hero in generals.Values)
        {
            if (hero != null && (int)hero.templateID == templateID)
            {
                return true;
            }
        }
        return false;
    }

    public void addHero(int idx, HeroData hero)
    {
        // This keeps the hero's generalIdx equal to its key.
        hero.generalIdx = idx;
        generals[idx] = hero;
        isGeneralDirty = true;
    }

    //吞噬后先置空, 由RemoveEmptyGeneral压缩
    public void removeHero(int idx)
    {
        if (generals.ContainsKey(idx))
        {
            generals[idx] = null;
        }
    }

    public void clear()
    {
        generals.Clear();
        isGeneralDirty = true;
    }

    public bool CheckGeneralMaxLimit()
    {
        return getGeneralCount() >= GlobalData.GENERAL_NUM_MAX;
    }

    public HeroData GetMaxStarGeneral()
    {
        HeroData ret = null;
        for (int i = 0; i < generals.Count; i++)
        {
            HeroData hero = getHero(i);
            // The comparison is strict, so on a star tie the lower index wins.
            if (hero != null && (ret == null || (int)hero.starLevel > (int)ret.starLevel))
            {
                ret = hero;
            }
        }
        return ret;
    }

    //出战武将等级低于主角且有可吞噬的武将
    public bool CheckFightGeneralCanUpgrade()
    {
        HeroData fight = getGeneralHero();
        if (fight == null || mainHero == null || (int)fight.level >= (int)mainHero.level)
        {
            return false;
        }
        foreach (HeroData hero in generals.Values)
        {
            // Any other general that is not on an expedition counts as material.
            if (hero != null && hero != fight && !hero.isExpedition)
            {
                return true;
            }
        }
        return false;
    }

    public void SetFightGeneral(int idx, bool save)
    {
        curGeneralIdx = idx;
        bIsFightGeneralLevelStateDirty = true;
        if (save)
        {
            saveGeneralHero();    // 排序后的武将顺序和出战索引一起存
        }
    }

    public void SetHasNewGeneral(bool bNew)
    {
        bHasNewGeneral = bNew;
        LocalData.instance().saveDataByType(UserPro.PRO_HAS_NEW_GENERAL);
    }

    //去掉空位, 重排索引; curIdx是调用者选中的武将
    public void RemoveEmptyGeneral(int curIdx, out int newIdx, bool save)
    {
        List<HeroData> list = new List<HeroData>();
        // Both heroes are captured before Rebuild, and their new generalIdx then maps the old
        // indices to new ones. An empty selected slot yields 0.
        HeroData cur = getHero(curIdx);
        HeroData fight = getGeneralHero();
        for (int i = 0; i < generals.Count; i++)
        {
            HeroData hero = getHero(i);
            if (hero != null)
            {
                list.Add(hero);
            }
        }
        Rebuild(list);
        newIdx = cur != null ? cur.generalIdx : 0;
        curGeneralIdx = fight != null ? fight.generalIdx : 0;
        if (save)
        {
            saveGeneralHero();
            saveGeneralHero();    // 排序后的武将顺序和出战索引一起存
        }
    }

    //GM: 只留出战和远征中的武将
    public void RemoveUnusedGeneral()
    {
        HeroData fight = getGeneralHero();
        for (int i = 0; i < generals.Count; i++)
        {
            HeroData hero = getHero(i);
            if (hero != null && hero != fight && !hero.isExpedition)
            {
                // The slot is set to null instead of removed, so the index loop and Count stay
                // valid until the compaction below.
                generals[i] = null;
            }
        }
        int idx;
        RemoveEmptyGeneral(curGeneralIdx, out idx, true);
    }

    private void Rebuild(List<HeroData> list)
    {
        generals.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            addHero(i, list[i]);
        }
    }

    //星级, 等级从高到低
    private static int CompareGeneral(HeroData a, HeroData b)
    {
        if ((int)a.starLevel != (int)b.starLevel)
        {
            return (int)b.starLevel - (int)a.starLevel;
        }
        if ((int)a.level != (int)b.level)
        {
            return (int)b.level - (int)a.level;
        }
        // The final tie-break on index makes List.Sort, which is unstable, deterministic.
        return a.generalIdx - b.generalIdx;
    }

    public void SortGeneralDict(bool fightFirst)
    {
        int idx;
        SortGeneralDict2(curGeneralIdx, out idx);
        // The fight general is moved to the front after sorting, and its index becomes 0.
        if (fightFirst && generals.Count > 1 && curGeneralIdx > 0)
        {
            List<HeroData> list = new List<HeroData>(generals.Values);
            HeroData fight = list[curGeneralIdx];
            list.RemoveAt(curGeneralIdx);
            list.Insert(0, fight);
            Rebuild(list);
            curGeneralIdx = 0;
        }
    }

    public void SortGeneralDict2(int curIdx, out int newIdx)
    {
        HeroData cur = getHero(curIdx);
        HeroData fight = getGeneralHero();
        List<HeroData> list = new List<HeroData>();
        foreach (HeroData hero in generals.Values)
        {
            if (hero != null)
            {
                list.Add(hero);
            }
        }
        list.Sort(CompareGeneral);
        Rebuild(list);
        newIdx = cur != null ? cur.generalIdx : 0;
        curGeneralIdx = fight != null ? fight.generalIdx : 0;
    }

    public void saveGeneralHero()
    {
        string key = UserDataDef.UserProName[(int)UserPro.PRO_GENERAL];
        int cnt = getGeneralCount();
        for (int i = 0; i < cnt; i++)
        {
            HeroData hero = getHero(i);
            if (hero != null)
            {
                PlayerPrefsX.SetIntArray(key + i, hero.localGeneralData().serializeArrData());
            }
        }
        //删除多出来的旧存档
        for (int i = cnt; PlayerPrefsX.hasKey(key + i); i++)
        {
            PlayerPrefs.DeleteKey(key + i);
        }
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_CURFIGHT_USEGENERAL], curGeneralIdx);
        GlobalFunc.SaveData();
    }

    //版署版本: 获得全部武将
    public void addGeneralHero()
    {
        foreach (int id in StaticHero.Instance().allID)
        {
            if (id != MAIN_HERO_ID && !hasHero(id) && !CheckGeneralMaxLimit())
            {
                AddNewGeneral(id);
            }
        }
        saveGeneralHero();
    }
    #endregion

    #region 抽将
    private HeroData AddNewGeneral(int templateID)
    {
        // The new guid is the highest existing one plus 1; for example, guids 1, 2, 5 give 6. A
        // removed highest guid can be handed out again.
        int guid = 0;
        foreach (HeroData h in generals.Values)
        {
            if (h != null && h.guid > guid)
            {
                guid = h.guid;
            }
        }
        HeroData hero = new HeroData();
        hero.cha_type = enCharacterType.CHAR_TYPE_ATTENDANT;
        hero.parseData(templateID);
        hero.guid = guid + 1;
        // The weapon comes from the template's weapon_id and is equipped before the first property
        // refresh.
        EquipmentItem weapon = new EquipmentItem(new LocalEquipData(hero.equipmentId, 0, 0, 0));
        hero.equipmentList.SwitchItem(weapon, true);
        hero.refreshProperty();
        hero.refreshCurProperty();
        // The new general is appended at index Count, which keeps the keys contiguous.
        addHero(generals.Count, hero);
        LieutCardManager.instance.OnGetHero(templateID);
        return hero;
    }

    //获得指定武将并存档
    public HeroData DrawOneGeneral(int templateID)
    {
        if (!StaticHero.Instance().HasData(templateID))
        {
            return null;
        }
        HeroData hero = AddNewGeneral(templateID);
        bHasNewGeneral = true;
        saveGeneralHero();
        LocalData.instance().saveDataByType(UserPro.PRO_HAS_NEW_GENERAL);
        return hero;
    }

    //按抽卡表的权重列(normal/special)随机
    private static int RollGeneralID(string weightCol)
    {
        StaticExtraction table = StaticExtraction.Instance();
        // For example, weights 10, 30 and 60 give a total of 100 and a roll from 0 to 99. A roll
        // of 35 goes 35 - 10 = 25, then 25 - 30 < 0, so the second row is picked.
        int total = 0;
        foreach (int id in table.allID)
        {
            total += Mathf.Max(0, table.getInt(id, weightCol));
        }
        if (total <= 0)
        {
            // When all weights are zero, this returns 0, which callers reject through HasData.
            return 0;
        }
        int roll = Random.Range(0, total);
        foreach (int id in table.allID)
        {
            roll -= Mathf.Max(0, table.getInt(id, weightCol));
            if (roll < 0)
            {
                return table.getInt(id, "hero_id");
            }
        }
        return 0;
    }

    public HeroData DrawOneNormalGeneral(bool save)
    {
        // The forced id is used once and cleared even if it turns out to be invalid.
        int id = forceDrawOneNormalGeneralID;
        forceDrawOneNormalGeneralID = 0;
        if (id <= 0)
        {
            id = RollGeneralID("normal");
        }
        if (!StaticHero.Instance().HasData(id))
        {
            return null;
        }
        HeroData hero = AddNewGeneral(id);
        bHasNewGeneral = true;
        if (save)
        {
            saveGeneralHero();
            LocalData.instance().saveDataByType(UserPro.PRO_HAS_NEW_GENERAL);
        }
        return hero;
    }

    public HeroData DrawOneSpecialGeneral()
    {
        return DrawOneGeneral(RollGeneralID("special"));
    }

    public List<HeroData> DrawTenNormalGeneral()
    {
        List<HeroData> list = new List<HeroData>();
        // Drawing stops early at the general cap, and a failed roll adds a null entry. Saving
        // happens once after the loop.
        for (int i = 0; i < 10 && !CheckGeneralMaxLimit(); i++)
        {
            list.Add(DrawOneNormalGeneral(false));
        }
        saveGeneralHero();
        LocalData.instance().saveDataByType(UserPro.PRO_HAS_NEW_GENERAL);
        return list;
    }
    #endregion
}
