/*
 * Drives the PVP ranking screen. Update polls the shared PVPRankData flag needRefreshList, clears
 * it, and then rebuilds the rank rows and the player's own row, so data changes appear on the next
 * frame rather than being pushed in. Enabling the screen hides the main camera, main menu and
 * currency bar, and disabling restores them unless the app is quitting. The award, shop and
 * buy-times windows are switched through the show and hide methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PVPUIManager : MonoBehaviour {
    public UILabel times;           //次数
    public UILabel money;           //钻石
    public UILabel server;       //服务器
    public UIScrollView list;      //列表
    public PVPRankItem selfData;      //玩家自已的数据信息
    public PVPRankItem listItemData;  //列表项prefab
    public PVPUIAwardWnd awardWnd;     //战斗奖励界面
    public PVPRankShop shopWnd;     //商店
    public PVPUIBuyFightTimes buyTimesWnd;    //购买挑战次数界面
    /// <summary>
    /// Set in Start, so it stays null until this component has started once.
    /// </summary>
    public static PVPUIManager _instance = null;
    /// <summary>
    /// Row pool keyed by list index; a row is created once and reused on later refreshes.
    /// </summary>
    private Dictionary<int, PVPRankItem> rankList = new Dictionary<int, PVPRankItem>() ;   //列表项目列表
    // Use this for initialization
    void Start() 
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (PVPRankData._instance.needRefreshList)
        {
            // Cleared before rebuilding, so one change causes one rebuild.
            PVPRankData._instance.needRefreshList = false;
            refreshItem();
            updateSelfData();
        }
    }

    void OnEnable()
    {
        UIManager.HideMainCamera();
        MainMenuManager.instance.MoveOutofCamera();
        UICurrencyManager.Hide();
        updateSelfData();
        RefreshMoney();

        // Bit 32 of functionUse is set only while it is still clear; the new value is then written
        // through PlayerPrefsX, saved, and the function tip check rerun. Later enables skip this
        // block.
        int flag = UserData.instance.functionUse;
        if ((flag & 32) == 0)
        {
            flag |= 32;
            UserData.instance.functionUse = flag;
            PlayerPrefsX.SetInt(UserDataDef.UserProName[82], flag);
            GlobalFunc.SaveData();
            MainMenuManager.instance.CheckFuncTip();
        }
    }

    void OnDisable()
    {
        // Skipped during app quit, so the main menu and camera are left alone while shutting down.
        if (!GlobalData.bAppQuit)
        {
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
            UICurrencyManager.Show();
        }
    }

    public void refreshItem()
    {
        // Rows whose index is at or past the current count are left as they were; a null entry is
        // skipped and its slot is not filled.
        int count = MonoInstancePool.getInstance<PVPRankData>().listCount();  //列表项的数量
        for (int k = 0; k < count; ++k)
        {
            PVPData data = MonoInstancePool.getInstance<PVPRankData>().getDataByIdx(k); //获取信息
            if (data == null)
            {
                continue;
            }

            PVPRankItem item = null;
            if (rankList.ContainsKey(k))   //如果已经已经生成了这个列表项
            {
                item = rankList[k];
            }
            else
            {
                //生成出列表项
                item = Object.Instantiate(listItemData) as PVPRankItem;
                SafeGameObject.SetActiveSafe(item.gameObject, true);
                rankList.Add(k, item);
            }
            SafeGameObject.SetActiveSafe(item.gameObject, true);
            item.transform.parent = list.transform;  //设为子物体
            Vector3 pos = item.transform.localPosition;
            // Rows stack downward 117 units apart (112 plus a 5 gap): k = 0 sits at 51.2, and k =
            // 2 sits at 51.2 - 234 = -182.8.
            pos.y = 51.2f - k * 112 - k * 5;
            pos.x = -13.4f;
            pos.z = 0f;
            item.transform.localPosition = pos;
            item.transform.localScale = Vector3.one;
            item.refresh(data);
        }
    }

    void hideAll()
    {
        for (int i = 0; i < rankList.Count; ++i)
        {
            SafeGameObject.SetActiveSafe(rankList.ElementAt(i).Value.gameObject, false);
        }
    }

    public void updateSelfData()
    {
        //获取玩家的主角数据
        HeroData heroData = HeroManager.instance.getMainHero();
        HeroData heroGeneralData = HeroManager.instance.getGeneralHero();
        // Without a general hero the whole self row is left unchanged.
        if (heroGeneralData == null)
        {
            Debug.LogError("have no general!");
            return;
        }
        selfData.level.text = string.Format("Lv.{0}", heroData.level);

        string strUserName = MonoInstancePool.getInstance<UserData>().userName;
        // Newlines are removed from the stored name before it goes through GlobalFunc.checkName.
        strUserName = strUserName.Replace(System.Environment.NewLine, string.Empty);
        selfData.name.text = GlobalFunc.checkName (strUserName);
        selfData.fightPower.text = "" + heroData.calcFight ();
        selfData.mainHeroIcon.spriteName = HeadSetting.instance.GetMyHeadIconSpriteName();
        selfData.generalIcon.spriteName = heroGeneralData.icon;
        selfData.generalLevel.text = "" + heroGeneralData.level;
        selfData.iconGrid.spriteName = HeadSetting.GetSpriteName(HeadSetting.instance.myHeadFrameId);
        selfData.setStar((int)heroGeneralData.starLevel);
        selfData.setScore(PVPRankData._instance.selfScore);
        server.text = UserData.instance.server;
    }

    public void showAwardWnd()
    {
        awardWnd.gameObject.SetActive(true);
        shopWnd.gameObject.SetActive(false);
    }

    public void showShopWnd()
    {
        awardWnd.gameObject.SetActive(false);
        shopWnd.gameObject.SetActive(true);
    }

    public void showBuyTimesWnd()
    {
        // Five or more fightTimes shows a tip instead of the purchase window; RefreshMoney shows
        // the same count against 5.
        if (PVPRankData._instance.fightTimes >= 5)
        {
            UITipManager.instance.ShowNormal ("Tip_ChallengeCount0", null, null);
        }
        else
        {
            buyTimesWnd.gameObject.SetActive(true);
        }
    }

    public void hideBuyTimesWnd()
    {
        buyTimesWnd.gameObject.SetActive(false);
    }

    public void RefreshMoney()
    {
        times.text = "" + PVPRankData._instance.fightTimes + "/5";
        money.text = "" + UserData.instance.getMoney(3);
    }
}
