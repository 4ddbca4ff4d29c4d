/*
 * Runs the plunder screen's opponent list, which has a random-match tab and an enemy tab. A tab
 * click either sends an HTTP request or redraws from PlunderDataManager. Update redraws whenever
 * the manager's dirty flag for the current tab is set, and each redraw clears that flag. Rows come
 * from a reusable pool parented to the grid. A manual match refresh starts a once-per-second
 * countdown that disables the refresh button for ten seconds. Enabling the screen hides the main
 * camera, menu and currency UI; disabling it restores them unless the app is quitting or entering
 * the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlunderManager : MonoBehaviour
{
    /// <summary>
    /// Tab indices are cast straight to this enum in OnTabClick, so tab 0 is the match list and tab
    /// 1 the enemy list.
    /// </summary>
    enum ListType
    {
        FIGHT,      // 随机匹配列表
        ENEMY,      // 仇敌列表
        COUNT,
    }
    /// <summary>
    /// Seconds the refresh button stays disabled after a manual match refresh.
    /// </summary>
    private const int REFRESH_MATCH_TIME = 10;    //  搜寻时间
    
    [SerializeField] UITabTable         tabMng;
    [SerializeField] UIScrollView       m_list;
    [SerializeField] UIGrid             m_grid;
    [SerializeField] UIPlunderSelfInfo  m_selfInfo;
    [SerializeField] UIPlunderPlayerInfo m_prfbPlayer;
    [SerializeField] UILabel            m_refreshTime;
    [SerializeField] UIButton           m_btnRefresh;
    [SerializeField] UIPlunderProfits   m_profits;
    [SerializeField] UIPlunderRecord    m_record;

    /// <summary>
    /// Rows are created on demand and reused; pool index i shows entry i of the current list.
    /// </summary>
    List<UIPlunderPlayerInfo>           m_itemPool = new List<UIPlunderPlayerInfo>();
    /// <summary>
    /// Taken from GlobalFunc.getNowTimestamp and compared in seconds by UpdateRefreshTime. It stays
    /// zero until the first refresh, so the countdown starts out expired and the button enabled.
    /// </summary>
    long                                localRefreshMatchTimeSecond;    //  本地强制刷新时间,刷新后10S才能再刷
    ListType                            curSelectListType = ListType.FIGHT;

    /// <summary>
    /// The tab callback is hooked up once here, so every tab change goes through OnTabClick.
    /// </summary>
    private void Awake()
    {
        if (tabMng)
        {
            tabMng.onTabClick = OnTabClick;
        }
    }
    private void OnEnable()
    {
        m_selfInfo.SetData(PlunderDataManager.instance.GetSelfSimpleData());
        m_profits.Hide();
        m_record.Hide();

        // 隐藏主界面视角+UI
        UIManager.HideMainCamera();
        MainMenuManager.instance.MoveOutofCamera();
        UICurrencyManager.Hide();

        // 在夺宝场景销毁的还原
        GlobalData.bAppQuit = false;
        GlobalData.bEnterGame = false;
    }
    private void OnDisable()
    {
        // The flags reset in OnEnable let a normal close be told apart from quitting or entering
        // the game. Only a normal close brings back the main camera, menu and currency UI.
        if (!GlobalData.bAppQuit && !GlobalData.bEnterGame)
        {
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
            UICurrencyManager.Show();
        }
    }
    private void Update()
    {
        PlunderDataManager mng = PlunderDataManager.instance;
        // && binds tighter than ||, so this reads: enemy tab with dirty enemy data, or match tab
        // with dirty match data.
        if (curSelectListType == ListType.ENEMY && mng.bEnemyDirty || curSelectListType == ListType.FIGHT && mng.bMatchDirty)
        {
            UpdateUI();
        }
    }
    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }
    public void Show()
    {
        // Showing the screen restarts the countdown ticker; cancelling first keeps two repeating
        // invokes from stacking.
        SafeGameObject.SetActiveSafe(gameObject, true);
        CancelInvoke("UpdateRefreshTime");
        InvokeRepeating("UpdateRefreshTime", 0, 1);
    }
    public void RefreshCurList()
    {
        Debuger.Log("RefreshCurList");
        PlunderDataManager mng = PlunderDataManager.instance;
        // The timestamp is taken when the request is sent, not when the reply arrives.
        localRefreshMatchTimeSecond = GlobalFunc.getNowTimestamp();
        HttpMsgHandler.SendPlunderMatch();

        CancelInvoke("UpdateRefreshTime");
        InvokeRepeating("UpdateRefreshTime", 0, 1);
    }
    private void UpdateRefreshTime()
    {
        long nowTime = GlobalFunc.getNowTimestamp();
        // For example, refreshed at t=100 and now t=103 gives elapsed 3, so the label shows 7 and
        // the button stays disabled. At t=110 elapsed is 10, and the ticker stops.
        int elapsedTime = (int)(nowTime - localRefreshMatchTimeSecond);
        if (elapsedTime >= REFRESH_MATCH_TIME)
        {
            // 10S后取消倒数
            CancelInvoke("UpdateRefreshTime");

            // 可刷新匹配状态
            m_btnRefresh.isEnabled = true;
            SafeGameObject.SetActiveSafe(m_refreshTime.gameObject, false);
        }
        else
        {
            SafeGameObject.SetActiveSafe(m_refreshTime.gameObject, true);
            // "刷新倒数 {0}"
            string timeFormat = TextDataManager.GetText("UI_TEXT_COMMON_REFRESH_COUNTDOWN", null, TextDataManager.LANGUAGE.DEFAULT);
            m_refreshTime.text = string.Format(timeFormat, REFRESH_MATCH_TIME - elapsedTime);
            // 不刷新
            m_btnRefresh.isEnabled = false;
        }
    }
    public void ShowProfits()
    {
        // The profits and record panels are exclusive: opening one hides the other.
        m_record.Hide();

        // When this call returns false, the panel is shown at once; otherwise OnProfitsCallBack
        // performs the same two steps later.
        if (!DungeonDataManager.instance.GetCollectionInfoRequest(0,
                new EventDelegate.Callback(OnProfitsCallBack)))
        {
            m_profits.Show();
            m_profits.UpdateUI();
        }
            
    }
    void OnProfitsCallBack()
    {
        m_profits.Show();
        m_profits.UpdateUI();
    }

    public void ShowRecord()
    {
        m_profits.Hide();
        // Record data is fetched only when the data manager asks for it, and the callback opens
        // the panel after the reply.
        if (PlunderDataManager.instance.NeedSendRecordRequest())
        {
            HttpMsgHandler.SendPlunderRecord(new EventDelegate.Callback(OnPlunderRecordCallBack));
        }
        else
        {
            m_record.Show();
        }
    }
    void OnPlunderRecordCallBack()
    {
        m_record.Show();
    }

    void OnTabClick(int args)
    {
        curSelectListType = (ListType)args;

        // The refresh button only appears on the match tab.
        if (m_btnRefresh)
            SafeGameObject.SetActiveSafe(m_btnRefresh.gameObject, curSelectListType == ListType.FIGHT);
        
        PlunderDataManager mng = PlunderDataManager.instance;
        // Only the new tab's dirty flag is set, which forces its list to rebuild and clears the
        // other flag.
        mng.bEnemyDirty = (curSelectListType == ListType.ENEMY);
        mng.bMatchDirty = (curSelectListType == ListType.FIGHT);
        Debug.Log("OnTabClick");
        // The new tab is already marked dirty, so Update redraws it on the next frame even when a
        // request goes out; the else branch simply redraws immediately.
        if (curSelectListType == ListType.ENEMY && mng.NeedSendEnemyRequest())
        {
            HttpMsgHandler.SendPlunderEnemy();
        }
        else if (curSelectListType == ListType.FIGHT && mng.NeedSendMatchRequest())
        {
            HttpMsgHandler.SendPlunderMatch();
        }
        else
        {
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        UpdateList();
        // The countdown is re-evaluated on every redraw, so the button state is correct after a
        // tab switch.
        UpdateRefreshTime();
    }

    void UpdateList()
    {
        if (curSelectListType == ListType.ENEMY)
        {
            UpdateEnemyList();
        }
        else
        {
            UpdateMatchList();
        }
    }

    void UpdateMatchList()
    {
        PlunderDataManager mng = PlunderDataManager.instance;
        // The flag is cleared before rebuilding, so each change is drawn once.
        if (mng.bMatchDirty)
        {
            mng.bMatchDirty = false;
            // Every pooled row is hidden, then only as many as the list needs are shown; with 5
            // pooled rows and 3 matches, rows 3 and 4 stay hidden.
            HideAllItems();
            List<int> matchlist = mng.GetMatchList();
            for (int i = 0; i < matchlist.Count; ++i)
            {
                UIPlunderPlayerInfo item = GetInfoItem(i);
                // The match list holds ids resolved to player data here, while the enemy list
                // holds the data directly.
                PlunderPlayerDataSimple data = mng.GetMatchData(matchlist[i]);
                item.SetData(data);
            }
            m_grid.repositionNow = true;
            if (m_list)
            {
                // The scroll view returns to its start so that a shorter list is not left scrolled
                // past its end.
                m_list.ResetPosition();
            }
        }
    }

    void UpdateEnemyList()
    {
        PlunderDataManager mng = PlunderDataManager.instance;
        if (mng.bEnemyDirty)
        {
            mng.bEnemyDirty = false;
            HideAllItems();
            List<PlunderPlayerDataSimple> eneylist = mng.GetEnemyList();
            for (int i = 0; i < eneylist.Count; ++i)
            {
                UIPlunderPlayerInfo item = GetInfoItem(i);
                item.SetData(eneylist[i]);
            }
            m_grid.repositionNow = true;
            if (m_list)
            {
                m_list.ResetPosition();
            }
        }
    }

    void HideAllItems()
    {
        for (int i = 0; i < m_itemPool.Count; ++i)
        {
            m_itemPool[i].Hide();
        }
    }

    /// <summary>
    /// Returns pool row _idx, creating one from the prefab under the grid when the pool is too
    /// short, and activates it. Callers go upward from 0, so the pool grows one row at a time and
    /// Add keeps list index equal to row index. A negative index returns null.
    /// </summary>
    UIPlunderPlayerInfo GetInfoItem(int _idx)
    {
        UIPlunderPlayerInfo item = null;
        if (_idx >= 0)
        {
            if (m_itemPool.Count > _idx)
            {
                item = m_itemPool[_idx];
            }
            else
            {
                item = KMTools.AddChild<UIPlunderPlayerInfo>(m_grid.gameObject, m_prfbPlayer, true, false);
                m_itemPool.Add(item);
            }
            item.Show();
        }
        return item;
    }
}
