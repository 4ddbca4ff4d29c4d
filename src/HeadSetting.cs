/*
 * Keeps the player's chosen head icon and head frame, the sets of icons and frames that are
 * unlocked, and per-type display lists sorted from the StaticIcon table. ReadData first calls
 * InitData, which resets the choice, rebuilds the sorted lists and refills the unlocked lists from
 * VIP level, fashion ownership and PVP rank-1 count. It then restores the saved ids from
 * PlayerPrefsX. Use sends an id to the icon or frame slot by its table type, applies it only if
 * unlocked, and persists both ids. GetAddHeadProDict sums attack, HP and defence bonuses over
 * every unlocked entry into one reused dictionary.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeadSetting : MonoBehaviour
{
    /// <summary>
    /// Resolved through MonoInstancePool on every access rather than cached in a field here.
    /// </summary>
    public static HeadSetting instance { get { return MonoInstancePool.getInstance<HeadSetting>(true); } }

    public int myHeadIconId { get { return m_headIconId; } }
    public int myHeadFrameId { get { return m_headFrameId; } }

    //头像和头像框，缺一不可
    ObscuredInt m_headIconId = GlobalData.HEAD_SETTING_DEFAULT_ICON_ID;
    ObscuredInt m_headFrameId = GlobalData.HEAD_SETTING_DEFAULT_FRAME_ID;
    //拥有的图标列表
    List<int> m_gotIconList = new List<int>();
    //拥有的框框列表
    List<int> m_gotFrameList = new List<int>();
    //展示排序字典
    Dictionary<IconType, List<int>>
        m_showListDict = new Dictionary<IconType, List<int>>();

    //英雄增加的属性字典
    Dictionary<GlobalDef.NewHeroProperty, int> m_addHeadProDict = new Dictionary<GlobalDef.NewHeroProperty, int>();

    #region public
    /// <summary>
    /// Resets the selection to the defaults, rebuilds the sorted display lists, then refills the
    /// unlocked lists. The stored choice is applied afterwards by ReadData.
    /// </summary>
    public void InitData()
    {
        m_headIconId = GlobalData.HEAD_SETTING_DEFAULT_ICON_ID;
        m_headFrameId = GlobalData.HEAD_SETTING_DEFAULT_FRAME_ID;
        LoadShowList();
        UpdateGotListOld();
    }

    //加载展示列表，主要是排序用
    void LoadShowList()
    {
        // Empties each list before dropping the dictionary, so a list handed out earlier by
        // GetShowList is also left empty instead of holding stale ids.
        foreach (KeyValuePair<IconType, List<int>> kv in m_showListDict)
        {
            kv.Value.Clear();
        }
        m_showListDict.Clear();

        // Every table row is visited; column 0 must hold the numeric id, since int.Parse throws on
        // anything else.
        int total_num = StaticIcon.Instance().num();
        string[,] datastr = StaticIcon.Instance().getDataArray();
        for (int i = 0; i < total_num; ++i)
        {
            int id = int.Parse(datastr[i, 0]);
            IconType tp = GetIconType(id);
            // GetShowList creates the bucket on first use, so only types that occur in the table
            // get an entry.
            List<int> temp_list = GetShowList(tp);
            temp_list.Add(id);
        }
        foreach(var kv in m_showListDict)
        {
            // Orders each bucket ascending by Show_Index, e.g. ids with indexes 3, 1, 2 come out
            // in index order 1, 2, 3; List.Sort is unstable, so ids with equal indexes have no
            // fixed order.
            kv.Value.Sort(delegate (int left, int right) 
            {
                int leftIdx = GetShowIndex(left);
                int rightIdx = GetShowIndex(right);
                if(leftIdx > rightIdx)
                {
                    return 1;
                }else if(leftIdx < rightIdx)
                {
                    return -1;
                }
                return 0;
            });
        }
    }

    public static int GetShowIndex(int _id)
    {
        return StaticIcon.Instance().getInt(_id, "Show_Index");
    }

    /// <summary>
    /// Asking for a type with no rows still registers and returns an empty list, so the result is
    /// never null.
    /// </summary>
    public List<int> GetShowList(IconType _type)
    {
        if (m_showListDict.ContainsKey(_type))
        {
            return m_showListDict[_type];
        }
        else
        {
            List<int> t_list = new List<int>();
            m_showListDict.Add(_type, t_list);
            return t_list;
        }
    }

    public void UpdateGotListOld()
    {
        m_gotIconList.Clear();
        // The default icon is always unlocked and always first.
        m_gotIconList.Add(GlobalData.HEAD_SETTING_DEFAULT_ICON_ID);

        int v_level = UserData.instance.vipLevel;

        int i = 0;
        // Walks VIP levels 1 through the current level inclusive; a zero reward means that level
        // grants nothing, e.g. VIP 3 with icons only at levels 1 and 3 adds two entries.
        for(i = 1; i <= v_level; ++i)
        {
            int icon = VipDataManager.GetHeadIcon(i);
            if(icon != 0)
            {
                m_gotIconList.Add(icon);
            }
        }
        // Owning this fashion item unlocks one extra entry.
        bool haveGot = FashionManager.instance.HaveGot(GlobalData.FASHION_ID_YOUXIXIAOZI);
        if(haveGot)
        {
            m_gotIconList.Add(GlobalData.HEAD_SETTING_RANK1_AWARD_FRAME_ID);
        }

        m_gotFrameList.Clear();
        m_gotFrameList.Add(GlobalData.HEAD_SETTING_DEFAULT_FRAME_ID);
        for (i = 1; i <= v_level; ++i)
        {
            int frame = VipDataManager.GetHeadFrame(i);
            if (frame != 0)
            {
                m_gotFrameList.Add(frame);
            }
        }
        // A zero statistic falls back to the PVP rank data, so a positive count from either source
        // unlocks the rank-1 frame.
        int rank1times = UDStatistics.GetValue(UDStatistics.DataKey.PVPRank1);
        if(rank1times == 0)
        {
            rank1times = PVPRankData._instance.GetRank1Count();
        }
        if(rank1times > 0)
        {
            m_gotFrameList.Add(GlobalData.HEAD_SETTING_RANK1_AWARD_FRAME_ID);
        }
    }

    /// <summary>
    /// Leaves both lists empty, so IsLocked reports true for every id until UpdateGotListOld
    /// refills them.
    /// </summary>
    public void UpdateGotList()
    {
        m_gotIconList.Clear();
        m_gotFrameList.Clear();
    }

    void AddId(int _id)
    {
        IconType t_type = GetIconType(_id);
        if (t_type == IconType.ICON)
        {
            m_gotIconList.Add(_id);
        }
        else
        {
            m_gotFrameList.Add(_id);
        }
    }
    #endregion

    #region check state
    /// <summary>
    /// True when the id fills either slot, without checking its type.
    /// </summary>
    public bool IsInuse(int _id)
    {
        return (m_headIconId == _id || m_headFrameId == _id);
    }

    /// <summary>
    /// Linear search through both lists; an id counts as unlocked if found in either, whatever its
    /// type.
    /// </summary>
    public bool IsLocked(int _id)
    {
        bool t_isLocked = true;
        for(int i=0;i<m_gotIconList.Count;++i)
        {
            if(_id == m_gotIconList[i])
            {
                t_isLocked = false;
                break;
            }
        }
        if (t_isLocked)
        {
            for(int i=0;i<m_gotFrameList.Count;++i)
            {
                if(_id == m_gotFrameList[i])
                {
                    t_isLocked = false;
                    break;
                }
            }
        }

        return t_isLocked;
    }

    public static string GetSpriteName(int _id)
    {
        return StaticIcon.Instance().getStr(_id, "icon");
    }

    public static IconType GetIconType(int _id)
    {
        // The table's type column is 1-based: 1 becomes ICON, 2 becomes FRAME.
        int t_type = StaticIcon.Instance().getInt(_id, "type") - 1;
        return (IconType)t_type;
    }

    /// <summary>
    /// 解锁方式
    /// </summary>
    public static string GetUnlockDetail(int _id)
    {
        return TextDataManager.GetStrFromStaticData(StaticIcon.Instance(), _id, "describe");
    }

    /// <summary>
    /// 头像／头像框说明
    /// </summary>
    public static string GetDetail(int _id)
    {
        return TextDataManager.GetStrFromStaticData(StaticIcon.Instance(), _id, "txt");
    }

    #endregion

    #region use+write file
    /// <summary>
    /// COUNT follows the real types and gives their number.
    /// </summary>
    public enum IconType
    {
        ICON,//头像
        FRAME,//头像框

        COUNT,
    }

    public void Use(int _id)
    {
        // Any type other than ICON, including an undefined one, goes to the frame slot.
        if (GetIconType(_id) == IconType.ICON)
        {
            UseHead(_id);
        }
        else
        {
            UseFrame(_id);
        }
    }

    void UseHead(int _id)
    {
        // A locked id leaves the selection unchanged, yet both ids are still saved and flushed.
        if (!IsLocked(_id))
        {
            m_headIconId = _id;
        }
        SaveData(true);
    }

    void UseFrame(int _id)
    {
        if (!IsLocked(_id))
        {
            m_headFrameId = _id;
        }
        SaveData(true);
    }

    /// <summary>
    /// InitData must run first so the unlocked lists exist; a missing key or a stored value of zero
    /// or less falls back to the best default for the current VIP level.
    /// </summary>
    public void ReadData()
    {
        this.InitData();
        //head icon
        string t_key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_HEAD_ICON_ID];
        if (PlayerPrefsX.hasKey(t_key))
        {
            m_headIconId = PlayerPrefsX.GetInt(t_key);
        }
        else
        {
            m_headIconId = GetDefaultIconByVipLevel((int)UserData.instance.vipLevel);
        }
        if(m_headIconId <= 0)
        {
            m_headIconId = GetDefaultIconByVipLevel((int)UserData.instance.vipLevel);
        }
        //head frame
        t_key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_HEAD_FRAME_ID];
        if (PlayerPrefsX.hasKey(t_key))
        {
            m_headFrameId = PlayerPrefsX.GetInt(t_key);
        }
        else
        {
            m_headFrameId = GetDefaultFrameByVipLevel((int)UserData.instance.vipLevel, true);
        }
        if(m_headFrameId <= 0)
        {
            m_headFrameId = GetDefaultFrameByVipLevel((int)UserData.instance.vipLevel, true);
        }
    }

    /// <summary>
    /// Both ids are always staged in PlayerPrefsX; only bWrite true also calls GlobalFunc.SaveData.
    /// </summary>
    public void SaveData(bool bWrite)
    {
        string t_key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_HEAD_ICON_ID];
        PlayerPrefsX.SetInt(t_key, m_headIconId);

        t_key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_HEAD_FRAME_ID];
        PlayerPrefsX.SetInt(t_key, m_headFrameId);

        if (bWrite)
        {
            GlobalFunc.SaveData();
        }
    }
    #endregion

    #region others

    public string GetMyHeadIconSpriteName()
    {
        return GetSpriteName(m_headIconId);
    }

    public string GetMyHeadFrameSpriteName()
    {
        return GetSpriteName(m_headFrameId);
    }

    /// <summary>
    /// Searches downward from the given level and takes the first positive icon, e.g. level 5 with
    /// icons at levels 2 and 4 yields level 4's; level zero or no icons gives the global default.
    /// </summary>
    public static int GetDefaultIconByVipLevel(int _vipLevel)
    {
        int t_default = GlobalData.HEAD_SETTING_DEFAULT_ICON_ID;
        for (int i = _vipLevel; i > 0; --i)
        {
            int t_icon = VipDataManager.GetHeadIcon(i);
            if (t_icon > 0)
            {
                t_default = t_icon;
                break;
            }
        }
        return t_default;
    }

    /// <summary>
    /// Same downward search as the icon version, over head frames.
    /// </summary>
    public static int GetDefaultFrameByVipLevel(int _vipLevel, bool bSelf=false)
    {
        int t_default = GlobalData.HEAD_SETTING_DEFAULT_FRAME_ID;
        for(int i = _vipLevel; i> 0; --i)
        {
            int t_frame = VipDataManager.GetHeadFrame(i);
            if(t_frame > 0)
            {
                t_default = t_frame;
                break;
            }
        }
        return t_default;
    }

    /// <summary>
    /// Joins the localized prefix and the entry's txt column with a colon.
    /// </summary>
    public static string GetFrameName(int _id)
    {
        string name_prefix = TextDataManager.GetText("UI_TEXT_VIP_HEAD_ICON_NAME");
        string name = GetDetail(_id);
        return name_prefix+":" + name;
    }

    /// <summary>
    /// Recomputed from scratch on each call; the same dictionary instance is returned every time,
    /// so a caller's earlier reference is overwritten by the next call.
    /// </summary>
    public Dictionary<GlobalDef.NewHeroProperty, int> GetAddHeadProDict()
    {
        m_addHeadProDict.Clear();
        computeProperty(m_gotIconList);
        computeProperty(m_gotFrameList);
        return m_addHeadProDict;
    }
    /// <summary>
    /// Each listed id adds its three stat columns, so an id present twice is counted twice.
    /// </summary>
    void computeProperty(List<int> _headList)
    {
        foreach(int _id in _headList)
        {
            int attack    = StaticIcon.Instance().getInt(_id, "icon_atk");
            AddValueToProDict(GlobalDef.NewHeroProperty.PRO_ATTACK_INIT, attack);
            int hp        = StaticIcon.Instance().getInt(_id, "icon_hp");
            AddValueToProDict(GlobalDef.NewHeroProperty.PRO_HP, hp);
            int defend    = StaticIcon.Instance().getInt(_id, "icon_def");
            AddValueToProDict(GlobalDef.NewHeroProperty.PRO_DEF_INIT, defend);
        }
    }
    /// <summary>
    /// A zero value still creates the key, so all three properties appear once any id is processed.
    /// </summary>
    void AddValueToProDict(GlobalDef.NewHeroProperty tp, int value)
    {
        if (m_addHeadProDict.ContainsKey(tp) )
        {
            m_addHeadProDict[tp] += value;
        }
        else
        {
            m_addHeadProDict.Add(tp, value);
        }
    }
    #endregion
}
