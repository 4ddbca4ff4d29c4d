// 掠夺管理器
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using ElvoFen;

//记录对应单条记录
public class PlunderRecordListItem
{
    public string	playerName = "";
    public bool		state = false;
    public bool		action = false;
    public int		recordTime = 0;
    public int		awardGold = 0;
    public int		awardDiamond = 0;
    public int		awardMaterial = 0;
    public string	area = "";

    /// <summary>
    /// Copies each server field straight across, except that result and isAtk become bools: only a
    /// value of exactly 1 gives true, and 0, 2 or any other number gives false.
    /// </summary>
    public void Parse(ElvoFen.PlunderRecordData _serverData)
    {
        state = (_serverData.result == 1);
        action = (_serverData.isAtk == 1);
        playerName = _serverData.name;
        awardGold = _serverData.gold;
        awardDiamond = _serverData.gem;
        awardMaterial = _serverData.equipMat;
        area = _serverData.area;
        try
        {
            // A time string that does not parse leaves recordTime at 0 and does not stop the
            // parse.
            recordTime = int.Parse(_serverData.time);
        }
        catch (Exception)
        {
        }
    }
}

//掠夺数据管理 ştatic引用
public class PlunderDataManager : MonoBehaviour
{
    /// <summary>
    /// Target size of the shown opponent list. NeedSendMatchRequest also uses it as a threshold,
    /// and RefreshMatch uses it as a number of seconds.
    /// </summary>
    private const int MATCH_LIST_SHOW_COUNT = 10;
    /// <summary>
    /// RefreshCurMatchList1 takes five from each end of the pool.
    /// </summary>
    private const int MATCH_LIST_SHOW_COUNT_HALF = MATCH_LIST_SHOW_COUNT / 2;

    /// <summary>
    /// Set by ParseMatch. CheckRequestMatchTime compares it against a 600-second window. While it
    /// is still 0, before the first fetch, that check passes.
    /// </summary>
    private long requestMatchTimeSecond = 0;
    /// <summary>
    /// Set only by a local reshuffle in RefreshMatch, not by a server fetch. CheckRefreshMatchTime
    /// compares against it.
    /// </summary>
    public long refreshMatchTimeSecond = 0;
    /// <summary>
    /// Set by ParseEnemy. CheckRefreshEnemyTime compares against it.
    /// </summary>
    private long refreshEnemyTimeSecond = 0;
    /// <summary>
    /// Set by ParseRecord. ReadData, RefreshDaily and OnPlunder reset it to 0, so the time check in
    /// CheckRefreshRecordTime passes as well as the flag.
    /// </summary>
    private long requestRecordTimeSecond = 0;
    
    /// <summary>
    /// Each access goes through MonoInstancePool.getInstance rather than a cached field.
    /// </summary>
    public static PlunderDataManager instance
    {
        get
        {
            return MonoInstancePool.getInstance<PlunderDataManager>(true);
        }
    }

	#region 每日的次数
	/// <summary>
	/// Loaded by ReadData, raised by OnPlunder and zeroed by RefreshDaily. The last two save
	/// through SaveData right away.
	/// </summary>
	private ObscuredInt m_dailyPlunderCount = 0;
    public ObscuredInt dailyPlunderCountMax = 10; //默认值为10次
    /// <summary>
    /// Read-only view; the count only changes through ReadData, OnPlunder and RefreshDaily.
    /// </summary>
    public int dailyPlunderCount
    {
        get
        {
            return m_dailyPlunderCount;
        }
    }

    #endregion

    #region 我的玩家数据

    /// <summary>
    /// Holds whatever reference SetPlunderPlyerData received. If that object came from
    /// GetMatchData, OnPlunder's bHasFight change lands on the pool entry itself.
    /// </summary>
    PlunderPlayerDataSimple startPlunderPlayerData = new PlunderPlayerDataSimple();
    /// <summary>
    /// GetSelfSimpleData overwrites and returns this same object each call, so a caller holding it
    /// sees later refreshes.
    /// </summary>
    PlunderPlayerDataSimple m_selfSimpleData = new PlunderPlayerDataSimple();

    #endregion

    #region  匹配对手
    //匹配到对手的列表/
    List<PlunderPlayerDataSimple> m_matchPool = new List<PlunderPlayerDataSimple>();
    /// <summary>
    /// Holds indices into m_matchPool, in ascending order. ParseMatch empties it, so it stays empty
    /// until GetMatchList or a refresh rebuilds it.
    /// </summary>
    List<int> m_curMatchList = new List<int>();
    #endregion

    #region 自身排名信息
    /// <summary>
    /// Empty until the first ParseMatch supplies a zone. GetSelfSimpleData copies it into the self
    /// data.
    /// </summary>
    private string m_selfZone = "";
    #endregion


    #region 精英仇敌
    //精英仇敌列表
    List<PlunderPlayerDataSimple> m_enemyPool = new List<PlunderPlayerDataSimple>();
    #endregion

    #region 本地掠夺记录
    /// <summary>
    /// ParseRecord clears and refills this same list instead of replacing it.
    /// </summary>
    public List<PlunderRecordListItem> curRecordList = new List<PlunderRecordListItem>();
    #endregion

    #region 管理接口
    /// <summary>
    /// Loads only the daily count and marks every list dirty, so the first open shows and requests
    /// fresh data.
    /// </summary>
    public void ReadData()
    {
        // Starts at 0, so a missing key means no plunders have been made today.
        m_dailyPlunderCount = 0;
        String keyName = UserDataDef.UserProName[(int)PRO_NAME.PLUNDER_DAILY_COUNT];
        if (PlayerPrefsX.hasKey(keyName))
        {
            m_dailyPlunderCount = PlayerPrefsX.GetInt(keyName);
        }

        // All three dirty flags are set so the first screen that reads each list redraws it.
        bMatchDirty = true;
        bEnemyDirty = true;
        bDirtyRecord = true;

        bNeedSendRecordRequest = true;
        requestRecordTimeSecond = 0;
    }
    /// <summary>
    /// Persists only the daily count; every other list here lives in memory.
    /// </summary>
    public void SaveData()
    {
        String keyName = UserDataDef.UserProName[(int)PRO_NAME.PLUNDER_DAILY_COUNT];
        PlayerPrefsX.SetInt(keyName, m_dailyPlunderCount);
        PlayerPrefsX.Save();
    }
    /// <summary>
    /// Daily reset: clears the count and forces the record request, which bypasses the 600-second
    /// wait.
    /// </summary>
    public void RefreshDaily()
    {
        bMatchDirty = true;
        bEnemyDirty = true;
        bDirtyRecord = true;

        bNeedSendRecordRequest = true;
        requestRecordTimeSecond = 0;


        m_dailyPlunderCount = 0;
        SaveData();
    }
    public void SetPlunderPlyerData(PlunderPlayerDataSimple _data)
    {
        startPlunderPlayerData = _data;
    }
    /// <summary>
    /// Marks the chosen opponent as fought, so AllCurMatchCanFight fails and the shown list is
    /// rebuilt on the next read.
    /// </summary>
    public void OnPlunder()
    {
        bNeedSendRecordRequest = true;
        requestRecordTimeSecond = 0;
        DungeonDataManager.instance.OnPlunder();
        startPlunderPlayerData.bHasFight = true;
        ++m_dailyPlunderCount;
        SaveData();
    }
    public PlunderPlayerDataSimple GetSelfSimpleData()
    {
        UserData ud = UserData.instance;

        m_selfSimpleData.uid = (int)ud.guid;
        m_selfSimpleData.level = ud.level;
        m_selfSimpleData.name = ud.userName;
        m_selfSimpleData.fight = (int)ud.fighting;
        // Stores how many special dungeons were passed, not which ones.
        List<int> specialDungeon = DungeonDataManager.instance.GetPassedSpecialDungeons();
        m_selfSimpleData.dungeonCount = specialDungeon.Count;
        m_selfSimpleData.area = m_selfZone;
        m_selfSimpleData.head = HeadSetting.instance.myHeadIconId;
        m_selfSimpleData.headFrame = HeadSetting.instance.myHeadFrameId;
        FashionData fashionData = FashionManager.instance.GetCurDressedFashion();
        // -1 stands for no fashion dressed.
        m_selfSimpleData.fashion = (fashionData == null ? -1 : fashionData.templateID);
        m_selfSimpleData.vip = (int)ud.vipLevel;
        // Assumes a general hero is always set; a null here would throw.
        HeroData genaralHero = HeroManager.instance.getGeneralHero();
        m_selfSimpleData.generalId = genaralHero.templateID;
        m_selfSimpleData.generalLevel = genaralHero.level;
        return m_selfSimpleData;
    }

    #endregion

    #region 整体匹配对手列表

    /// <summary>
    /// Set true by ParseMatch, every list rebuild, ReadData and RefreshDaily. Nothing in this class
    /// sets it back to false.
    /// </summary>
    public bool bMatchDirty
    {
        get;
        set;
    }
    public string selfZone
    {
        get
        {
            return m_selfZone;
        }
    }

    //解析新的匹配列表
    public void ParseMatch(List<ElvoFen.PlunderPlayerDataSimple> _serverData, string zone)
    {
        requestMatchTimeSecond = GlobalFunc.getNowTimestamp();
        bMatchDirty = true;

        m_selfZone = zone;

        // Both lists are cleared together because the old indices would point into the new pool.
        // An empty server list leaves both empty, so NeedSendMatchRequest keeps returning true.
        m_matchPool.Clear();
        m_curMatchList.Clear();
        for (int i = 0; i < _serverData.Count; i++)
        {
            PlunderPlayerDataSimple plunderData = new PlunderPlayerDataSimple();
            // Each server entry gets a fresh object, so flags such as bHasFight on the previous
            // pool's objects are not carried over.
            plunderData.Parse(_serverData[i]);
            m_matchPool.Add(plunderData);
        }
    }

    /// <summary>
    /// Only strategy 3 is in use.
    /// </summary>
    private void RefreshCurMatchList()
    {
        RefreshCurMatchList3();
    }

    //根据战力排序
    private void RefreshCurMatchList1()
    {
        // Example with 12 unfought opponents: the front pass picks 0–4 and the back pass picks
        // 11–7, leaving 5 and 6 out. With 8, the back pass picks 7, 6 and 5, then skips 4–0
        // because bHasSelect already marks them, giving 8 in total.
        bMatchDirty = true;

        int i = 0;
        int iCount = 0;
        for (i = 0; i < m_matchPool.Count; i++)
        {
            m_matchPool[i].bHasSelect = false;
        }
        for (i = 0; i < m_matchPool.Count && iCount < MATCH_LIST_SHOW_COUNT_HALF; i++)
        {
            PlunderPlayerDataSimple plunderData = m_matchPool[i];
            if (plunderData.bHasFight == false && plunderData.bHasSelect == false)
            {
                plunderData.bHasSelect = true;
                ++iCount;
            }
        }
        iCount = 0;
        for (i = m_matchPool.Count - 1; i >= 0 && iCount < MATCH_LIST_SHOW_COUNT_HALF; --i)
        {
            PlunderPlayerDataSimple plunderData = m_matchPool[i];
            if (plunderData.bHasFight == false && plunderData.bHasSelect == false)
            {
                plunderData.bHasSelect = true;
                ++iCount;
            }
        }

        // The list is built in pool order, so it is ascending whatever order the picks were made
        // in.
        m_curMatchList.Clear();
        for (i = 0; i < m_matchPool.Count; i++)
        {
            if (m_matchPool[i].bHasSelect)
            {
                m_curMatchList.Add(i);
            }
        }
    }

    //随机10个
    private void RefreshCurMatchList2()
    {
        bMatchDirty = true;

        // Pool indices are visited in the order GetRandomNum returns them. Fought opponents are
        // skipped until 10 are taken or the indices run out.
        List<int> identities = GlobalFunc.GetRandomNum(m_matchPool.Count);

        int i = 0;
        int iCount = 0;
        for (i = 0; i < m_matchPool.Count; i++)
        {
            m_matchPool[i].bHasSelect = false;
        }
        for (i = 0; i < identities.Count && iCount < MATCH_LIST_SHOW_COUNT; i++)
        {
            int index = identities[i];
            if (m_matchPool[index].bHasFight == false)
            {
                m_matchPool[index].bHasSelect = true;
                ++iCount;
            }
        }

        m_curMatchList.Clear();
        for (i = 0; i < m_matchPool.Count; i++)
        {
            if (m_matchPool[i].bHasSelect)
            {
                m_curMatchList.Add(i);
            }
        }
    }

    //根据已选择的次数排序从小到大，越小说明之前选的越少，越大说明选过很多次，尽量呈现变化效果
    private void RefreshCurMatchList3()
    {
        // Picks in rounds by iSelectCount. Round idx takes unfought opponents whose count equals
        // idx, in the order GetRandomNum returns them, until 10 are chosen. Example: 15 opponents
        // all at 0. The first build takes 10, which rise to 1. The next build takes the other 5 in
        // round 0, then 5 of the first ten in round 1.
        bMatchDirty = true;

        List<int> identities = GlobalFunc.GetRandomNum(m_matchPool.Count);

        int i = 0;
        int idx = 0;
        int iCount = 0;
        for (i = 0; i < m_matchPool.Count; i++)
        {
            m_matchPool[i].bHasSelect = false;
        }
        // iSelectCountMax is static, so it is shared by every PlunderPlayerDataSimple and survives
        // new fetches. Rounds run up to it inclusive.
        for (idx = 0; idx <= PlunderPlayerDataSimple.iSelectCountMax && iCount < MATCH_LIST_SHOW_COUNT; idx++)
        {
            for (i = 0; i < identities.Count && iCount < MATCH_LIST_SHOW_COUNT; i++)
            {
                int index = identities[i];
                if (m_matchPool[index].bHasFight == false && idx == m_matchPool[index].iSelectCount)
                {
                    m_matchPool[index].bHasSelect = true;
                    ++iCount;
                }
            }
        }

        m_curMatchList.Clear();
        for (i = 0; i < m_matchPool.Count; i++)
        {
            if (m_matchPool[i].bHasSelect)
            {
                // Shown opponents gain a count, so they drop back on the next rebuild.
                ++m_matchPool[i].iSelectCount;
                // The max is raised as soon as any count passes it, so the rounds above always
                // reach the highest count in use.
                if (PlunderPlayerDataSimple.iSelectCountMax < m_matchPool[i].iSelectCount)
                    PlunderPlayerDataSimple.iSelectCountMax = m_matchPool[i].iSelectCount;
                m_curMatchList.Add(i);
            }
        }
    }

    /// <summary>
    /// Indices point into m_matchPool; read them through GetMatchData.
    /// </summary>
    public List<int> GetMatchList()
    {
        // Rebuilds when nothing is shown or any shown opponent has been fought. With an empty
        // pool, every call rebuilds.
        if (m_curMatchList.Count == 0 || AllCurMatchCanFight() == false)
        {
            RefreshCurMatchList();
        }
        return m_curMatchList;
    }

    public PlunderPlayerDataSimple GetMatchData(int _index)
    {
        PlunderPlayerDataSimple retData = null;
        // An index outside the pool gives null.
        if (_index >= 0 && _index < m_matchPool.Count)
        {
            retData = m_matchPool[_index];
        }
        return retData;
    }

    /// <summary>
    /// A new request is needed when fewer than 10 opponents can be shown or the last fetch is over
    /// 600 seconds old.
    /// </summary>
    public bool NeedSendMatchRequest()
    {
        bool bNeed = false;
        if (AllCurMatchCanFight() == false)
        {
            RefreshCurMatchList();
        }

        // Runs after the possible rebuild, so the count reflects opponents that can still be
        // fought.
        if ((m_curMatchList.Count < MATCH_LIST_SHOW_COUNT) || CheckRequestMatchTime())
        {
            bNeed = true;
        }

        return bNeed;
    }

    private bool CheckRequestMatchTime(int delta = 600)
    {
        bool bNeedRefresh = false;

        long nowTimestamp = GlobalFunc.getNowTimestamp();
        // The comparison is strict: exactly delta seconds after the fetch it is still false.
        if (nowTimestamp > (requestMatchTimeSecond + delta))
        {
            bNeedRefresh = true;
        }

        return bNeedRefresh;
    }

    /// <summary>
    /// An empty shown list counts as all fightable.
    /// </summary>
    private bool AllCurMatchCanFight()
    {
        bool bCanFight = true;
        for (int i = 0; i < m_curMatchList.Count; ++i)
        {
            PlunderPlayerDataSimple data=GetMatchData(m_curMatchList[i]);
            if (data.bHasFight)
            {
                bCanFight = false;
                break;
            }
        }
        return bCanFight;
    }
	/// <summary>
	/// With refreshMatchTimeSecond still at 0, this is true on the first call.
	/// </summary>
	public bool CheckRefreshMatchTime(int delta=10)
    {
        bool bNeedRefresh = false;

        long nowTimestamp = GlobalFunc.getNowTimestamp();
        if (nowTimestamp > refreshMatchTimeSecond + delta)
        {
            bNeedRefresh = true;
        }

        return bNeedRefresh;
    }
    /// <summary>
    /// Either asks the server, or reshuffles locally; MATCH_LIST_SHOW_COUNT is passed as the
    /// seconds limit, so reshuffles happen at most every 10 seconds.
    /// </summary>
    public void RefreshMatch()
    {
        // A server request takes priority; the local reshuffle runs only when no request is
        // needed.
        if (NeedSendMatchRequest())
        {
            HttpMsgHandler.SendPlunderMatch();
        }
        else if (CheckRefreshMatchTime(MATCH_LIST_SHOW_COUNT))
        {
            refreshMatchTimeSecond = GlobalFunc.getNowTimestamp();
            RefreshCurMatchList();
        }
    }

    #endregion

    #region 精英仇敌列表接口

    public List<PlunderPlayerDataSimple> GetEnemyList()
    {
        // Returns the live list, which ParseEnemy clears and refills in place.
        return m_enemyPool;
    }

    public bool bEnemyDirty
    {
        get;
        set;
    }
    public void ParseEnemy(List<ElvoFen.PlunderPlayerDataSimple> _serverData)
    {
        refreshEnemyTimeSecond = GlobalFunc.getNowTimestamp();
        bEnemyDirty = true;

        m_enemyPool.Clear();
        for (int i = 0; i < _serverData.Count; i++)
        {
            PlunderPlayerDataSimple plunderData = new PlunderPlayerDataSimple();
            plunderData.Parse(_serverData[i]);
            m_enemyPool.Add(plunderData);
        }
    }

    /// <summary>
    /// Same strict comparison as the match check; refreshEnemyTimeSecond comes only from
    /// ParseEnemy.
    /// </summary>
    public bool CheckRefreshEnemyTime(int delta = 600)
    {
        bool bNeedRefresh = false;

        long nowTimestamp = GlobalFunc.getNowTimestamp();
        if (nowTimestamp > (refreshEnemyTimeSecond + delta))
        {
            bNeedRefresh = true;
        }

        return bNeedRefresh;
    }
    public bool NeedSendEnemyRequest()
    {
        // A delta of 0 means any elapsed second triggers a new request.
        bool bNeed = CheckRefreshEnemyTime(0); //暂时去掉600秒，没必要的限制让用户体验更好
        return bNeed;
    }

    #endregion

    #region 记录列表接口

    public bool bDirtyRecord
    {
        get;
        set;
    }
    /// <summary>
    /// The timestamp is taken before the list is rebuilt. An empty server list leaves curRecordList
    /// empty.
    /// </summary>
    public void ParseRecord(List<ElvoFen.PlunderRecordData> _serverData)
    {
        requestRecordTimeSecond = GlobalFunc.getNowTimestamp();
        bDirtyRecord = true;

        curRecordList.Clear();
        for (int i = 0; i < _serverData.Count; i++)
        {
            PlunderRecordListItem plunderRecord = new PlunderRecordListItem();
            plunderRecord.Parse(_serverData[i]);
            curRecordList.Add(plunderRecord);
        }
    }
    /// <summary>
    /// Set true by ReadData, RefreshDaily and OnPlunder and never cleared here. While it stays
    /// true, every NeedSendRecordRequest call returns true.
    /// </summary>
    public bool bNeedSendRecordRequest
    {
        get;
        set;
    }
    /// <summary>
    /// With requestRecordTimeSecond reset to 0, this passes at once; after ParseRecord it waits for
    /// more than delta seconds.
    /// </summary>
    public bool CheckRefreshRecordTime(int delta = 600)
    {
        bool bNeedRefresh = false;
        
        long nowTimestamp = GlobalFunc.getNowTimestamp();
        if (nowTimestamp > (requestRecordTimeSecond + delta))
        {
            bNeedRefresh = true;
        }

        return bNeedRefresh;
    }
    /// <summary>
    /// The flag set by ReadData, RefreshDaily or OnPlunder forces a request; otherwise one is sent
    /// once 600 seconds pass.
    /// </summary>
    public bool NeedSendRecordRequest()
    {
        // Either the flag or the elapsed time alone is enough to ask for records.
        bool bNeed = bNeedSendRecordRequest || CheckRefreshRecordTime();
        return bNeed;
    }

    #endregion
}
