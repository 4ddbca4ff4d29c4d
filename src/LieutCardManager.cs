using UnityEngine;
using System;
using System.Collections.Generic;

//图鉴(副将卡): 获得过的武将点亮, 按阵营和兵种给属性加成
public class LieutCardManager
{
    private const string KEY_OPEN = "lieut_card_open";
    private const string KEY_LOOK = "lieut_card_look";

    private static LieutCardManager mInstance;
    public static LieutCardManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new LieutCardManager();
            }
            return mInstance;
        }
    }

    //新玩家第一次启动不走 LocalData.readData, 建出来先读一次
    private LieutCardManager()
    {
        LoadData();
    }

    /// <summary>
    /// True for any non-null reference, so callers can write if (instance).
    /// </summary>
    public static implicit operator bool(LieutCardManager mng)
    {
        return mng != null;
    }

    //阵营或兵种的卡是否全部点亮
    public static Dictionary<Enum, bool> openFunc = new Dictionary<Enum, bool>();

    public List<HeroItem> showList = new List<HeroItem>();
    public bool isRedPoint;

    private List<int> openIds = new List<int>();
    private List<int> lookIds = new List<int>();

    public void LoadData()
    {
        // A missing key gives an empty list.
        openIds = PlayerPrefsX.hasKey(KEY_OPEN) ? new List<int>(PlayerPrefsX.GetIntArray(KEY_OPEN)) : new List<int>();
        lookIds = PlayerPrefsX.hasKey(KEY_LOOK) ? new List<int>(PlayerPrefsX.GetIntArray(KEY_LOOK)) : new List<int>();
        showList.Clear();
        foreach (int id in StaticHero.Instance().allID)
        {
            // The main hero never gets a card.
            if (id != HeroManager.MAIN_HERO_ID)
            {
                showList.Add(new HeroItem(id));
            }
        }
        Refresh();
    }

    //获得武将时点亮
    public void OnGetHero(int templateID)
    {
        // Duplicates are ignored, and each new id is written to PlayerPrefsX at once.
        if (openIds.Contains(templateID))
        {
            return;
        }
        openIds.Add(templateID);
        PlayerPrefsX.SetIntArray(KEY_OPEN, openIds.ToArray());
        Refresh();
    }

    private void Refresh()
    {
        isRedPoint = false;
        openFunc.Clear();
        foreach (HeroItem item in showList)
        {
            item.isOpen = openIds.Contains((int)item.templateID);
            item.isNew = item.isOpen && !lookIds.Contains((int)item.templateID);
            // The red point stays on while any open card has not been looked at.
            isRedPoint |= item.isNew;
            SetGroupOpen(item.hero_type, item.isOpen);
            SetGroupOpen(item.camp, item.isOpen);
        }
        //没有卡的阵营和兵种不算点亮
        foreach (GlobalDef.HeroType tp in KMTools.EnumConvertArray<GlobalDef.HeroType>())
        {
            if (!openFunc.ContainsKey(tp)) openFunc[tp] = false;
        }
        foreach (GlobalDef.CampType tp in KMTools.EnumConvertArray<GlobalDef.CampType>())
        {
            if (!openFunc.ContainsKey(tp)) openFunc[tp] = false;
        }
    }

    private static void SetGroupOpen(Enum group, bool open)
    {
        bool all;
        // A group stays true only while every card in it is open. The first card sets the value
        // and later ones AND into it, so open then closed gives false.
        openFunc[group] = openFunc.TryGetValue(group, out all) ? all && open : open;
    }

    public void SetRedPoint(bool bRed)
    {
        isRedPoint = bRed;
    }

    public void RefreshLocalToLook(int templateID)
    {
        // This does not call Refresh, so isNew and isRedPoint keep their values until the next
        // Refresh or SetRedPoint.
        if (!lookIds.Contains(templateID))
        {
            lookIds.Add(templateID);
            PlayerPrefsX.SetIntArray(KEY_LOOK, lookIds.ToArray());
        }
    }

    private static void AddProp(Dictionary<GlobalDef.NewHeroProperty, float> dict, LieutProp prop)
    {
        // Null props and values of zero or less add nothing. Equal property types are summed.
        if (prop == null || prop.value <= 0)
        {
            return;
        }
        float v;
        dict.TryGetValue(prop.pType, out v);
        dict[prop.pType] = v + prop.value;
    }

    public Dictionary<GlobalDef.NewHeroProperty, float> GetProp(GlobalDef.HeroType tp)
    {
        Dictionary<GlobalDef.NewHeroProperty, float> dict = new Dictionary<GlobalDef.NewHeroProperty, float>();
        foreach (HeroItem item in showList)
        {
            // Props aimed at XiaoHD are left out here and counted only by GetPropByXHD.
            if (item.isOpen && item.hero_type == tp && item.propByHeroType.target != GlobalDef.LieutPropTarget.XiaoHD)
            {
                AddProp(dict, item.propByHeroType);
            }
        }
        return dict;
    }

    public Dictionary<GlobalDef.NewHeroProperty, float> GetProp(GlobalDef.CampType tp)
    {
        Dictionary<GlobalDef.NewHeroProperty, float> dict = new Dictionary<GlobalDef.NewHeroProperty, float>();
        foreach (HeroItem item in showList)
        {
            if (item.isOpen && item.camp == tp && item.propByCamp.target != GlobalDef.LieutPropTarget.XiaoHD)
            {
                AddProp(dict, item.propByCamp);
            }
        }
        return dict;
    }

    public Dictionary<GlobalDef.NewHeroProperty, float> GetProp(GlobalDef.HeroType heroType, GlobalDef.CampType camp)
    {
        Dictionary<GlobalDef.NewHeroProperty, float> dict = GetProp(heroType);
        // Camp values are added onto type values of the same property, e.g. 5 and 3 give 8.
        foreach (KeyValuePair<GlobalDef.NewHeroProperty, float> pair in GetProp(camp))
        {
            float v;
            dict.TryGetValue(pair.Key, out v);
            dict[pair.Key] = v + pair.Value;
        }
        return dict;
    }

    //加给主角的部分
    public Dictionary<GlobalDef.NewHeroProperty, float> GetPropByXHD()
    {
        Dictionary<GlobalDef.NewHeroProperty, float> dict = new Dictionary<GlobalDef.NewHeroProperty, float>();
        foreach (HeroItem item in showList)
        {
            if (!item.isOpen)
            {
                continue;
            }
            // Every prop of an open card is checked, not only the type and camp ones.
            foreach (LieutProp prop in item.props)
            {
                if (prop.target == GlobalDef.LieutPropTarget.XiaoHD)
                {
                    AddProp(dict, prop);
                }
            }
        }
        return dict;
    }
}
