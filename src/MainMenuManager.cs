/*
 * Drives the main-city screen: it enables or locks each function icon from global switches, player
 * level and dungeon stars, shows red badges and gift glows, fills the gift bar, and switches
 * between the city view and the dungeon map. Start builds the screen in a set order and then
 * queues delayed checks with Invoke, such as function tips, auto gift popups, ads and pay results.
 * Progress unlocks are kept as bits in UserData.functionClose and saved through PlayerPrefsX,
 * where 8 is daily, 16 is endless fight, 32 is PVP and 64 is arcade. The static instance lets
 * other screens call ShowScene, RefreshGM and Back2MainMenu, and it is cleared in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDisable, so the static helpers do nothing while the menu is
	/// disabled.
	/// </summary>
	static public MainMenuManager instance;
	public UIButton skill;
	public UIButton equipment;
	public UIButton takeCard;
	public UIButton generalSys;
	public UIButton YuanZheng;
	public UIButton FightPVE;
	public Transform map;
	public Transform topLeft;
	public Transform bottomLeft;
	public Transform bottomLeft_map;
	public Transform bottomRight;
	public Transform backBtn;
	public Transform clickBtnEffect;
	
	Transform mainCamera;
	Transform playerUI;
	
	public FunctionIcon FuncQianDao;
	public FunctionIcon FuncActivty;
	public FunctionIcon FuncDaily;
	public FunctionIcon FuncRank;
	public FunctionIcon FuncSkill;
	public FunctionIcon FuncEquip;
	public FunctionIcon FuncJunYing;
	public FunctionIcon FuncYuanZheng;
	public FunctionIcon FuncTakeCard;
	public FunctionIcon FuncTuJian;
	public FunctionIcon FuncFight;
	public FunctionIcon FuncFightPVP;
	
	
	public FunctionIcon FuncLevelGift;
	public FunctionIcon FuncVipGift;
	public FunctionIcon FuncGodGeneralGift;
	public FunctionIcon FuncFashion;
	public FunctionIcon FuncNotice;
	public FunctionIcon FuncFirstCharge;
	public FunctionIcon FuncDiamondGrow;
	public FunctionIcon FuncDiamondCard;
    public FunctionIcon FuncArcade;
    public FunctionIcon FuncPlunder;

	public UIGrid giftGrid;
	public UIGrid vGrid;
	public UIGrid blGrid;
	public FunctionIcon[] Gifts;
	
	public FunctionOpenTip funcTip;
	
	public Transform GMBtn;
	public bool isCheckNewMail;
	/// <summary>
	/// Becomes true once ResumeGiftEffect has restored the glows; hideAllGiftEffect clears it so
	/// the next Update while no UI is open restores them again.
	/// </summary>
	bool bResumeGiftEffect;
	/// <summary>
	/// One entry per Gifts slot, sized in Awake; refreshGiftIcon sets an entry to true for a lit
	/// slot, and ResumeGiftEffect reads it to decide which slots glow again.
	/// </summary>
	List<bool> giftsShowEf = new List<bool>();
	[SerializeField] private GameObject adsVideo;
	
	/// <summary>
	/// Home local position that MoveBack restores.
	/// </summary>
	Vector3 m_srcPos = new Vector3(0, 0, 5);
	/// <summary>
	/// Far-off position MoveOutofCamera uses to take the menu out of view without disabling it, so
	/// OnDisable does not clear instance.
	/// </summary>
	Vector3 m_offPos = new Vector3(10000, 10000, 10000);
	
	void Awake(){
		instance = this;
		// Sized here so that giftsShowEf[i] exists for every Gifts[i] before refreshGiftIcon or
		// ResumeGiftEffect index it.
		for (int i = 0; i < Gifts.Length; ++i) {
			giftsShowEf.Add(false);
		}
		GlobalData.bEnterGame = false;
	}
	

	private void CheckFuncEnabled()
    {
		FuncQianDao.SetEnabled( GlobalData.signEnabled );
		FuncActivty.SetEnabled( GlobalData.activityEnabled );
		FuncDaily.SetEnabled( GlobalData.dailyTaskEnabled );
		FuncRank.SetEnabled( GlobalData.rankEnabled );
		FuncSkill.SetEnabled( GlobalData.skillEnabled );
		FuncEquip.SetEnabled( GlobalData.equipEnabled );
		FuncJunYing.SetEnabled( GlobalData.junyingEnabled );
		FuncYuanZheng.SetEnabled( GlobalData.yuanzhengEnabled );
		FuncTakeCard.SetEnabled( GlobalData.takeCardEnabled );
		FuncTuJian.SetEnabled( GlobalData.tujianEnabled );
		FuncFight.SetEnabled( GlobalData.endlessEnabled );
		FuncFightPVP.SetEnabled( GlobalData.pvpEnabled );
		FuncLevelGift.SetEnabled( GlobalData.levelGiftEnabled );
		FuncVipGift.SetEnabled( GlobalData.vipEnabled );
		FuncGodGeneralGift.SetEnabled( GlobalData.godGeneralEnabled );
		FuncFashion.SetEnabled( GlobalData.fashionEnabled );
		FuncNotice.SetEnabled( GlobalData.noticeEnabled );
		FuncFirstCharge.SetEnabled( GlobalData.firstChargeEnabled );
		FuncDiamondGrow.SetEnabled( GlobalData.diamondGrowEnabled );
		FuncDiamondCard.SetEnabled( GlobalData.diamondCardEnabled );
	    // Arcade also counts as enabled when networking is off, whatever arcadeEnabled says; the
	    // null check allows a scene without the icon.
	    if (FuncArcade) FuncArcade.SetEnabled(!GlobalData.bEnableNetwork || GlobalData.arcadeEnabled);
	    FuncPlunder.SetEnabled(GlobalData.plunderEnabled);

        // Enabling or disabling icons changes what the grids hold, so each grid is asked to lay
        // itself out again.
        vGrid.repositionNow = true;
        giftGrid.repositionNow = true;
        blGrid.repositionNow = true;
	}
	
    void Start()
    {
		CheckFuncEnabled();
		
		// 玩家等级影响UI
		int level = MonoInstancePool.getInstance<UserData>().level;
		// These level locks pair with checkFunction below, which opens the same icons at the same
		// thresholds, so each icon ends up either locked with its message or opened.
		if (level < 2)
		{
			string msg = string.Format(TextDataManager.GetText("UI_TEXT_NEED_UNLOCK_LEVEL"), 2);
			FuncSkill.setFuncClose(msg);
		}
		if (level < 3)
		{
			string msg = string.Format(TextDataManager.GetText("UI_TEXT_NEED_UNLOCK_LEVEL"), 3);
			FuncEquip.setFuncClose(msg);
		}
		if (level < 10)
		{
			string msg = string.Format(TextDataManager.GetText("FUNC_UNLOCK_TEXT_BY_LEVEL"), "10");
			FuncFightPVP.setFuncClose(msg);
		}
	    if (FuncArcade && level < 12)
	    {
	        string msg = string.Format(TextDataManager.GetText("FUNC_UNLOCK_TEXT_BY_LEVEL"), 12);
	        FuncArcade.setFuncClose(msg);
	    }
        // Plunder opens once any special dungeon is passed; with zero passed it is locked with the
        // expert-dungeon message.
        int specialDungeonPassNum = DungeonDataManager.instance.GetPassedSpecialDungeonNum();
        if (specialDungeonPassNum == 0)
        {
            string msg = TextDataManager.GetText("FUNC_UNLOCK_TEXT_BY_EXPERT_DUNGEON");
            FuncPlunder.setFuncClose(msg);
        }
        else
            FuncPlunder.setFuncOpen(string.Empty);

		
		DungeonData data = DungeonDataManager.GetStaticData( 360007 );
		// Zero stars on the dungeon means it is not yet cleared, so the related icon stays locked.
		if (data.star <= 0)
		{
			string msg = string.Format(TextDataManager.GetText("FUNC_UNLOCK_TEXT_BY_DUNGEON"), "7");
			FuncYuanZheng.setFuncClose(msg);
		}
		
		DungeonData data2 = DungeonDataManager.GetStaticData( 360008 );
		if (data2.star <= 0)
		{
			string msg = string.Format(TextDataManager.GetText("FUNC_UNLOCK_TEXT_BY_DUNGEON"), "8");
			FuncFight.setFuncClose(msg);
		}
		
		DungeonData data1 = DungeonDataManager.GetStaticData( 360001 );
		// SetDailyOpen runs before checkFunction and writes bit 8 to UserData, so the bit 8 branch
		// in checkFunction finds it set and is skipped on this path.
		SetDailyOpen();
		FuncDaily.funcIcon.color = Color.white;
		FuncDaily.funcIcon.spriteName = "main_city_24";
		
		checkFunction();
		RefreshGM();
		refreshGiftIcon();
		
		// If another UI is still showing, LevelSetting init waits 0.1 s.
		if(UIManager.IsAllHide())
			initScene();
		else
			Invoke("initScene", 0.1f );
		
		// Creates playerUI; showScene below uses both playerUI and mainCamera, so these two lines
		// must stay before it.
		initShowPlayer();
		
		mainCamera = Camera.main.transform;
		showScene();
		
		Invoke("CheckFuncTip", 0.5f);
		// 一进入游戏就发检查邮件请求
		HttpMsgHandler.sendGetMailList( UserData.instance.token, false );
		isCheckNewMail = true;
		HttpMsgHandler.sendNotificationRequest(false);
		
		
		setNewMsgPoint();
		
		UIManager.HideRenderTextureCamera();
		
        // 优先弹出界面
        GlobalDef.UIState windowState = UserData.instance.needShowWindow;
	    // A window requested before entering this scene is opened once and the request reset, and
	    // in that case the post-battle gift check is not queued.
	    if (windowState != GlobalDef.UIState.UI_NOT_OPEN)
	    {
	        FuncWindowControl.Show(windowState);
	        UserData.instance.needShowWindow = GlobalDef.UIState.UI_NOT_OPEN;
	    }
	    else if (GlobalData.bEnterPVEBattle)
        {
            // Delayed so it runs after the 0.5 s CheckFuncTip. CheckGiftAutoShow reads
            // bEnterPVEBattle and then clears it.
            Invoke("CheckGiftAutoShow", 0.6f);
        }
        // UpdateAds at 0.7 s and the pay check at 1.0 s run after the tip and gift checks queued
        // above.
        Invoke("UpdateAds", 0.7f);
        Invoke("CheckAndroidPayResult", 1.0f);
    }

    void initScene()
	{
		LevelSetting.instance.Init();	// 进主界面之前，LevelSetting就应该Init
	}
	
	
	void Update()
	{

		// While any panel is open, or the endless result panel is up, the click effect is hidden
		// and the gift glows are not restored.
		if (!UIManager.IsAllHide() || UIEndLessCtrl.isOpenFinishedPnl)
		{
			clickBtnEffect.gameObject.SetActiveSafe(false);
		}
		else
		{
		    ResumeGiftEffect();

            // The click effect appears once dungeon 360003 has stars, is hidden during the guide
            // as below, and is hidden again once dungeon 360010 has stars.
            DungeonData data = DungeonDataManager.GetStaticData( 360003 );
			if (data.star > 0)
			{
				clickBtnEffect.gameObject.SetActiveSafe(true);
			}

		    if (!MonoInstancePool.getInstance<GuideLocalData>().closeGuide)
		    {
		        int curModule = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
		        // With the guide running and module 12 finished, the effect is hidden unless the
		        // current module is 15 or 19; the return also skips the key check below for this
		        // frame.
		        if (curModule != 15 &&
		            curModule != 19 &&
		            MonoInstancePool.getInstance<GuideLocalData>().isFinished(12))
		        {
					clickBtnEffect.gameObject.SetActiveSafe(false);
		            return;
		        }
		    }

		    DungeonData data3 = DungeonDataManager.GetStaticData(360010);
		    if (data3.star > 0)
		    {
				clickBtnEffect.gameObject.SetActiveSafe(false);
		    }
		}
		
		// Pressing A shows the FightNum panel and starts its animation with the values 4332 and
		// 5000.
		if (Input.GetKeyDown(KeyCode.A))
		{
			Transform tr = UIManager.instance.show("FightNum");
			FightChange fch = tr.GetComponent<FightChange>();
			if (fch != null)
			{
				fch.beginAni(4332, 5000);
			}
		}
	}
	
	/// <summary>
	/// Opens icons whose level or dungeon condition is met and records first unlocks as bits in
	/// functionClose, saving the new value under UserProName[81]. A bit that is already set is not
	/// written again.
	/// </summary>
	public void checkFunction()
	{
		int level = MonoInstancePool.getInstance<UserData>().level;
		int functionClose = MonoInstancePool.getInstance<UserData>().functionClose;
		if (level >= 2)
			FuncSkill.setFuncOpen(TextDataManager.GetText("UI_TEXT_MAINMENU_FUNC_NAME_SKILL"));
		if (level >= 3)
		{
			FuncEquip.setFuncOpen(TextDataManager.GetText("UI_TEXT_MAINMENU_FUNC_NAME_EQUIP"));
		}
		// Example: at level 10 with functionClose 8, PVP opens and the value becomes 8 or 32,
		// which is 40, and is stored and saved.
		if (level >= 10)
		{
			FuncFightPVP.setFuncOpen( string.Empty );
			if ((functionClose & 32) == 0)
			{
				functionClose |= 32;
				MonoInstancePool.getInstance<UserData>().functionClose = functionClose;
				PlayerPrefsX.SetInt(UserDataDef.UserProName[81], functionClose);
			}
		}
        if (FuncArcade && level >= 12)
        {
            FuncArcade.setFuncOpen(string.Empty);
            if ((functionClose & 64) == 0)
            {
                functionClose |= 64;
                UserData.instance.functionClose = functionClose;
                PlayerPrefsX.SetInt(UserDataDef.UserProName[81], functionClose);
            }
        }
		// Bit 8 (daily) is set here whatever the level, and only this branch also calls
		// GlobalFunc.SaveData.
		if ((functionClose & 8) == 0)
		{
			functionClose |= 8;
			UserData.instance.functionClose = functionClose;
			PlayerPrefsX.SetInt(UserDataDef.UserProName[81], functionClose);
			GlobalFunc.SaveData();
		}
		
		DungeonData data = DungeonDataManager.GetStaticData( 360008 );
		if (data.star > 0)
		{
			FuncFight.setFuncOpen( string.Empty );
			if ((functionClose & 16) == 0)
			{
				functionClose |= 16;
				MonoInstancePool.getInstance<UserData>().functionClose =functionClose;
				PlayerPrefsX.SetInt(UserDataDef.UserProName[81], functionClose);
			}
		}
	}
	
	/// <summary>
	/// Opens the daily icon and sets bit 8 only the first time; returns the resulting flags, which
	/// Start does not use.
	/// </summary>
	int SetDailyOpen()
	{
		int functionClose = MonoInstancePool.getInstance<UserData>().functionClose;
		if ((functionClose & 8) == 0)
		{
			FuncDaily.setFuncOpen(TextDataManager.GetText("UI_TEXT_MAINMENU_FUNC_NAME_DAILYTASK"));
			functionClose |= 8;
			MonoInstancePool.getInstance<UserData>().functionClose = functionClose;
			PlayerPrefsX.SetInt(UserDataDef.UserProName[81], functionClose);
		}
		return functionClose;
	}
	
	
	/// <summary>
	/// Maps a badge type code to its icon and shows or hides its new-message dot. A code not listed
	/// leaves funcIcon null and nothing changes.
	/// </summary>
	public void setNewMsg(int type, bool value)
	{
		FunctionIcon funcIcon = null;
		switch (type)
		{
		case 1:
			funcIcon = UICurrencyManager.instance.HeroShop;
			break;
		case 2:
			funcIcon = UICurrencyManager.instance.HeroMail;
			return;
		case 4:
			funcIcon = UICurrencyManager.instance.HeroChengJiu;
			break;
		case 5:
			funcIcon = FuncDaily;
			break;
		case 6:
			funcIcon = FuncActivty;
			return;
		case 8:
			funcIcon = FuncEquip;
			break;
		case 9:
			funcIcon = UICurrencyManager.instance.HeroProperty;
			break;
		case 10:
			funcIcon = FuncRank;
			return;
		case 11:
			funcIcon = FuncTakeCard;
			break;
		case 14:
			funcIcon = FuncJunYing;
			break;
		case 15:
			funcIcon = FuncTakeCard;
			break;
		case 17:
			funcIcon = FuncYuanZheng;
			break;
		case 18:
			funcIcon = FuncDaily;
			break;
		case 19:
			funcIcon = FuncSkill;
			break;
		case 20:
			funcIcon = FuncYuanZheng;
			break;
		case 24:
			funcIcon = FuncQianDao;
			break;
		case 21:
			funcIcon = FuncTuJian;
			break;
		case 29:
			funcIcon = FuncLevelGift;
			break;
		case 36:
			funcIcon = FuncNotice;
			break;
		}
		
		if (funcIcon == null)
		{
			return ;
		}
		
		if (value)
		{
			funcIcon.showNewMsg();
		}
		else
		{
			funcIcon.hideNewMsg();
		}
	}
	
	public void checkNewMail()
	{
		bool hasNew = MailDataManager.getInstance().hasNew();
		if (hasNew)
		{
			UICurrencyManager.instance.HeroMail.showNewMsg();
		}
		else
		{
			UICurrencyManager.instance.HeroMail.hideNewMsg();
		}
	}
	
	/// <summary>
	/// Walks codes 0 to 48 and hides each; codes not handled by setNewMsg fall through to its null
	/// return.
	/// </summary>
	public void hideAllNewMsg()
	{
		for (int i = 0 ; i < 49; i++)
		{
			setNewMsg(i, false);
		}
	}
	

	void OnEnable()
	{
		UserData.instance.CheckClearLevelInit();
		// 跨天刷新
		InvokeRepeating("CheckDailyTimeStamp", 0.0f, 5 * 60.0f);
		if( !ChannelMgr.GetInstance().isNormalChannel() )
		{
			FuncDiamondCard.Hide();
		}
		else
		{
			FuncDiamondCard.Show();
		}
		
		string content = HttpMsgHandler.currentErrorContent;
		// A pending HTTP error is shown on entry: codes 0 and 3 as a normal tip, 1 and 4 as a tip
		// whose click quits the app, 2 and 5 as a 3 s tip. Any other code shows nothing.
		switch (HttpMsgHandler.currentErrorCode)
		{
		case 0:
		case 3:
			UITipManager.instance.ShowNormal( content );
			break;
		case 1:
		case 4:
			UITipManager.instance.ShowNormal( content, new UITipManager.DelOnClick(exit) );
			break;
		case 2:
		case 5:
			UITipManager.instance.ShowTip( content, 3.0f);
			break;
		}			
		
	}
	
	void exit()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Clearing instance makes the static ShowScene and RefreshGM do nothing until the next Awake.
	/// </summary>
	void OnDisable()
	{
		instance = null;
		CancelInvoke("CheckDailyTimeStamp");
	}
	
	void setNewMsgPoint()
	{
		setNewMsg ( 4, AchievementDataManager.instance.UpdateNotification() );
		FortressTaskManager.instance.UpdateMainMenuMessage();
		setNewMsg ( 29, GiftBagDataManager.instance.CanGetLevelGift() );

		// Signed value 0 turns the sign-in badge on, any other value turns it off.
		bool signed = (SignInDataManager.getInstance().signed == 0 ) ? true : false;
		setNewMsg ( 24, signed);
	}
	
	public void hideLevelGiftEffect()
	{
		FuncLevelGift.hideGiftEf();
	}
	
	public void hideAllGiftEffect()
	{
		FuncLevelGift.hideGiftEf();
		FuncVipGift.hideGiftEf();
		FuncGodGeneralGift.hideGiftEf();
		FuncFashion.hideGiftEf();
		FuncFirstCharge.hideGiftEf();
		FuncDiamondGrow.hideGiftEf();
		FuncDiamondCard.hideGiftEf();
		for (int i = 0; i < Gifts.Length; ++i) {
			Gifts[i].hideGiftEf();
		}
		bResumeGiftEffect = false;
	}
	
	/// <summary>
	/// Called from Update every frame while no UI is open, but the flag makes the restore happen
	/// once per hideAllGiftEffect.
	/// </summary>
	void ResumeGiftEffect()
	{
		if (bResumeGiftEffect) {
			return ;
		}
		bResumeGiftEffect = true;
		// Defaults to 1 when the stored key is missing, so the level gift glows unless a saved
		// state other than 1 exists.
		int eventState = 1;
		if(PlayerPrefsX.hasKey(UserDataDef.UserProName[50] + GlobalData.PAY_ID_LEVEL_GIFT_BAG)){
			eventState = PlayerPrefsX.GetInt(UserDataDef.UserProName[50] + GlobalData.PAY_ID_LEVEL_GIFT_BAG);
		}
		if (1 == eventState) {
			FuncLevelGift.showGiftEf();
		} else {
			FuncLevelGift.hideGiftEf();
		}
		FuncVipGift.showGiftEf();
		FuncGodGeneralGift.showGiftEf();
		FuncFashion.showGiftEf();
		FuncFirstCharge.showGiftEf();
		FuncDiamondGrow.showGiftEf();
		FuncDiamondCard.showGiftEf();
		for (int i = 0; i < Gifts.Length; ++i) {
			if (giftsShowEf[i]) {
				Gifts[i].showGiftEf();
			}
		}
	}
	
	
	public void refreshGiftIcon()
	{
		// 判断"首充ICON的显示"
		if ( FuncFirstCharge )
		{
			// The first-charge icon is active only when the feature is enabled and
			// FirstChargeGiftManager reports bFirstCharge.
			FuncFirstCharge.gameObject.SetActiveSafe( GlobalData.firstChargeEnabled && FirstChargeGiftManager.instance.bFirstCharge);
			FuncFirstCharge.SetFirstChargeTime( FirstChargeGiftManager.instance.bFirstCharge );
		}	
		// 判断"钻石成长礼包的显示"
		if (FuncDiamondGrow)
		{
			// Shown only when a diamond growth bag is needed and it has a current item.
			bool show = ShopManager.instance.bNeedDiamondGrowGiftBag;
			if (show)
			{
				DiamondGrowGiftBagItem item = ShopManager.instance.diamondGrowGiftBag.GetCurData();
				show = (item != null);
			}

			FuncDiamondGrow.gameObject.SetActiveSafe(show);
		}
		
		// Every slot is reset first so slots left over from a longer list stay hidden.
		for (int i = 0; i < Gifts.Length; ++i)
		{
			Gifts[i].gameObject.SetActiveSafe( false );
			Gifts[i].hideGiftEf();
		}
		
		int tString =0;
		// Fills slots in order until slots or gift ids run out; for example 6 slots and 4 ids fill
		// slots 0 to 3 and leave 4 and 5 hidden. tString stays 0 here.
		for (int i = 0; i + tString < Gifts.Length && i < GiftBagDataManager.instance.MapIdList.Count; ++i)
		{
			int tId = 0;
			tId = GiftBagDataManager.instance.MapIdList[i];
			GiftBagModel tModel = GiftBagDataManager.instance.GetGiftBag(tId);
			string tIconName = tModel.icon;
			string tName = tModel.GetName();
			bool tBool =  GiftBagDataManager.instance.ShowLight(tId);
			if (tBool) {
				giftsShowEf[i+tString] = tBool;
				Gifts[i + tString].showGiftEf();
			}
			Gifts[i + tString].funcIcon.spriteName = tIconName;
			Gifts[i + tString].funcIcon.MakePixelPerfect();
			Gifts[i + tString].name.text = tName;
            Gifts[i + tString].id = tId;
			Gifts[i + tString].gameObject.SetActiveSafe( true );
			// GiftBag的限时
			Gifts[i + tString].SetTimeLimit(tModel.bTimeLimit, tModel.timeEnd, tId);
		}
		
		if(giftGrid)
			giftGrid.Reposition ();
	}
	
	
	/// <summary>
	/// Button handlers for the six gift slots; each opens the gift id stored in its slot by
	/// refreshGiftIcon.
	/// </summary>
	public void clickGift_0()
	{
        showGift(Gifts[0].id);
    }

	public void clickGift_1()
	{
        showGift(Gifts[1].id);
    }

	public void clickGift_2()
    {
        showGift(Gifts[2].id);
    }

	public void clickGift_3()
    {
        showGift(Gifts[3].id);
    }

	public void clickGift_4()
    {
        showGift(Gifts[4].id);
    }

	public void clickGift_5()
    {
        showGift(Gifts[5].id);
    }

    /// <summary>
    /// Hides all UI, then opens the god-equip shop for id -10000 or the gift bag panel for any
    /// other id, with currentBagId set first.
    /// </summary>
    private void showGift(int gift_id)
    {
        UIManager.instance.hideAll();
        if (gift_id == -10000)	// 神兵的礼包，换模块
        {
            UIManager.instance.show("BuyGodEquip");
        }
        else
        {
            GiftBagDataManager.instance.currentBagId = gift_id;
            UIManager.instance.show("GetGiftBagPanel");
        }
    }

    /// <summary>
    /// Swaps the city view for the dungeon map and shows the back button.
    /// </summary>
    public void showMap()
	{
		map.gameObject.SetActive(true);
		mainCamera.gameObject.SetActiveSafe(false);
		playerUI.gameObject.SetActive(false);
		
		topLeft.gameObject.SetActive(false);
		bottomRight.gameObject.SetActive(false);
		bottomLeft.gameObject.SetActive(false);
		
		GMBtn.gameObject.SetActive(false);
		backBtn.gameObject.SetActive(true);
		
		UICurrencyManager.ShowRightVisble(false);
		DungeonDataManager.instance.uiMng.ShowMap();

	    if (!MonoInstancePool.getInstance<GuideLocalData>().closeGuide)
	    {
	        int curModule = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
            // In guide modules 15 and 19 opening the map finishes the enter-dungeon step: its
            // first step is marked done, the current event reset and the guide moved on.
            if (curModule == 15
                || curModule == 19)
            {
                GuiModuleBase curEvent = GuideManager._instance.getCurEvent();
                if(curEvent != null)
                {
                    ((GuideModuleEnterDungen)curEvent).finished[0] = true;
                    ((GuideModuleEnterDungen)curEvent).curEvent.reset();
                    ((GuideModuleEnterDungen)curEvent).next();
                }
			}
        }
    }
	
	static public void ShowScene()
	{
		if (instance)
		{
			instance.showScene();
		}
	}
	
	/// <summary>
	/// Reverse of showMap. mainCamera and playerUI must already be set, which Start does before its
	/// first call.
	/// </summary>
	public void showScene()
	{
		
		mainCamera.gameObject.SetActiveSafe(true);
		playerUI.gameObject.SetActive(true);
		
		topLeft.gameObject.SetActive(true);
		bottomRight.gameObject.SetActive(true);
		RefreshGM();
		bottomLeft.gameObject.SetActive(true);
		bottomLeft_map.gameObject.SetActive(false);
		backBtn.gameObject.SetActive(false);
		
		UICurrencyManager.ShowRightVisble(true);
		DungeonDataManager.instance.uiMng.HideMap();
		
		playerUI.GetComponentInChildren< PlayerUI >().hidePlatform();
		InvokeHideMap();
	}

	void InvokeHideMap()
	{
		map.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The GM button shows only while GlobalData.closeDebug is above zero.
	/// </summary>
	static public void RefreshGM()
	{
		if ( instance != null )
		{
			int closeDebug = GlobalData.closeDebug;
			instance.GMBtn.gameObject.SetActiveSafe( closeDebug > 0 );
		}
	}
		
	/// <summary>
	/// Game time stops while the app is paused or loses focus and resumes at normal speed when it
	/// returns.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (paused) {
			Time.timeScale = 0.0f;
		} else {
			Time.timeScale = 1.0f;
		}
	}
	
	void OnApplicationFocus(bool focus)
	{
		if (focus) 
		{
			Time.timeScale = 1.0f;
		} 
		else 
		{
			Time.timeScale = 0.0f;
		}
		Debuger.LogError("OnApplicationFocus: " + focus);
	}
	
	void OnApplicationQuit() 
	{
		GlobalData.bAppQuit = true;
	}
	
	/// <summary>
	/// Rebuilds the displayed hero from the main hero data by resetting its template id, stand
	/// animation and weapon.
	/// </summary>
	public void refreshModel()
	{
		HeroData tempData = MonoInstancePool.getInstance<HeroManager>().getMainHero();
		
		Hero hero = PlayerUI.Instance.myPlayer;
		hero.templateID = tempData.templateID;	// 这里重置一下templateID而不是直接修改Hero的model，优点是可能以后会单独拆武器什么的出来
		hero.setStandAni();// play动作
		hero.setWeapon(tempData, 8, true);
	}
	
	/// <summary>
	/// A tip shows when a function's bit is set in functionClose but not yet in functionUse.
	/// Example: functionClose 24 and functionUse 8 hide the daily tip and show the fight tip.
	/// </summary>
	public void CheckFuncTip()
	{
		int functionClose = UserData.instance.functionClose;
		int functionUse = UserData.instance.functionUse;
		if ((functionClose & 8) != 0 && (functionUse & 8) == 0)
		{
			FuncDaily.ShowTip();
		}
		else
		{
			FuncDaily.HideTip();
		}
		if ((functionClose & 16) != 0 && (functionUse & 16) == 0)
		{
			FuncFight.ShowTip();
		}
		else
		{
			FuncFight.HideTip();
		}
		if ((functionClose & 32) != 0 && (functionUse & 32) == 0)
		{
			FuncFightPVP.ShowTip();
			// When the PVP tip is shown the fight tip is hidden, so at most one of the two shows.
			FuncFight.HideTip();
		}
		else
		{
			FuncFightPVP.HideTip();
		}
	}
	
    /// <summary>
    /// Gives dungeons 360001 to 360016 random stars, unlocks them, marks the data dirty and saves
    /// it locally.
    /// </summary>
    public void UnlockFifteenMission()
	{
		DungeonDataManager dd = DungeonDataManager.instance;
		for (int i = 0; i < 16; ++i)
		{
			int dungeon = 360001 + i;
			dd.SetRandomStar(dungeon);
			dd.UnlockDungeon(dungeon);
		}
		dd.isDirty = true;
		LocalData.instance().SaveData();
	}

	/// <summary>
	/// Creates the PlayerUI object from Resources and sets the hero's template, stand animation and
	/// weapon. If the prefab is missing it logs, pauses the editor and returns with playerUI unset.
	/// </summary>
	void initShowPlayer()
	{
		GameObject go = Resources.Load("Prefab/Player/PlayerUI") as GameObject;
		if (null == go)
		{
			Debug.LogError("playerUI is Null");
			Debug.Break();
			return;
		}
		GameObject instantiate = GameObject.Instantiate(go) as GameObject;
		
		instantiate.name = "PlayerUI";
		playerUI = instantiate.transform;
		
		PlayerUI playerTemp = playerUI.GetComponent< PlayerUI >();
		playerTemp.initRes();
		Hero tempHero = playerTemp.myPlayer;
		if (playerTemp != null)
		{
			playerTemp.hidePlatform();
		}
		
		
		tempHero.templateID = 100001;
		tempHero.setStandAni();// play动作
		HeroData data = HeroManager.instance.getMainHero();
		tempHero.setWeapon(data, 8, true);

	}
	
	// 界面由GeneralShowUI控制显示
	public void MoveOutofCamera()
	{
		this.transform.localPosition = m_offPos;
	}
	public void MoveBack()
	{
		this.transform.localPosition = m_srcPos;
	}
	/// <summary>
	/// Static return path from other screens: resets the player display and GeneralShowUI, hides
	/// the render texture camera and puts the menu back at its home position.
	/// </summary>
	public static void Back2MainMenu()
	{
		if (PlayerUI.Instance)
		{
			PlayerUI.Instance.hidePlatform();
			PlayerUI.Instance.ResetScale();
			PlayerUI.Instance.initRes();
		}
		if (GeneralShowUI.instance)
		{
			GeneralShowUI.instance.hideGeneral();
			GeneralShowUI.instance.showScene();
		}
		UIManager.HideRenderTextureCamera();
		if (instance!=null)
		{
			instance.MoveBack();
		}
	}
	
	void CheckDailyTimeStamp()
	{
		UserData.instance.CheckLocalDailyTimeStamp();
	}
	
	/// <summary>
	/// Reads and clears bEnterPVEBattle first, so it acts once per battle return. A gift pops up
	/// only when auto gifts are on, no guide is running and a buyable auto gift id above 0 exists.
	/// </summary>
	public void CheckGiftAutoShow()
	{
		bool enterPVEBattle = GlobalData.bEnterPVEBattle;
		GlobalData.bEnterPVEBattle = false;
		if (GlobalData.bAutoGift && GuideManager.IsInGuiding() == false)
		{
			bool isAutoShow = false;
			if (enterPVEBattle)
			{
                // After a win only the first clear of dungeon 360005 counts; after a loss the
                // first recorded PVE loss or two or more current losses count.
                if (DungeonDataManager.instance.bCurDungeonWin)
                {
                    if (LevelData.curDungeonId == 360005)
                        isAutoShow = DungeonDataManager.instance.bFirstPassCurDungeon;
                }
                else
                {
                    if (!isAutoShow)
                    {
                        int fstLose = UDStatistics.GetValue(UDStatistics.DataKey.PVEBattleLose);
                        isAutoShow = (fstLose == 1);
                    }
                    if (!isAutoShow)
                        isAutoShow = (DungeonDataManager.instance.curLoseDungeonCount >= 2);
                }
			}
			else
			{
				// Outside a battle return the gift pops up when the "day" record is 2 or 3.
				if (!isAutoShow)
				{
					int r = DataStatistics.instance.GetRecord("day");

					isAutoShow = ( r == 2 || r == 3 );
				}
			}

			if (isAutoShow)
			{
				int curCanBuyAutoGiftId = ShopManager.instance.GetCurCanBuyAutoGiftID();
				if (curCanBuyAutoGiftId > 0)
				{
                    showGift(curCanBuyAutoGiftId);
				}
			}

            // The win flag is reset only inside the auto-gift branch.
            DungeonDataManager.instance.bCurDungeonWin = false;
		}
	}

    // 更新广告、插屏
    void UpdateAds()
    {
        // 打开激励视频广告按钮
        if (adsVideo)
        {
            // The reward-video button shows only when AdsManager reports a reward ad.
            adsVideo.SetActiveSafe(AdsManager.instance.HasRewardAds());
        }
        // load插屏广告
        AdsManager.instance.ShowInterstitial();
    }
    // 打开激励视频广告
    public void ShowRewardAds()
    {
        AdsManager.instance.ShowRewardAds(this.gameObject);
    }

    void CheckAndroidPayResult()
    {
        // The pay check runs only on overseas builds.
        if (GlobalData.bOverseas)
        {
            AndroidScript.instance.CheckPay();
        }
    }


}
