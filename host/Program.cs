// The start (the engine player's part): the scene table, the boot calls, then the player loop on typed commands.
using System;
using System.Reflection;
using UnityEngine;
using UIState = GlobalDef.UIState;

public static class Program
{
	static void Main(string[] args)
	{
		Boot(Array.IndexOf(args, "--server") >= 0);
		Application.LoadLevel("Menu");
		PlayerLoop.Run(Console.In);
	}

	// The game's own host choice for the stand-in servers on 127.0.0.1, always; --server turns its network switch on.
	public static void Boot(bool server)
	{
		HttpMsgHandler.SetParamLevel((int)GlobalDef.ParamLevel.PAID_OFFLINE);
		if (server) GlobalData.bEnableNetwork = true;
		SceneTable.Scenes["Menu"] = Menu;
		SceneTable.Scenes["LoadingBar"] = () => Root<LoadingScene>();
		SceneTable.Scenes["DemoMainScene"] = DemoMainScene;
		SceneTable.Scenes["Game"] = Game;
		ChannelMgr.GetInstance().init();
		TextDataManager.InitLanguage();
		LocalData.instance().readData();
	}

	static void Menu()
	{
		UICam("UI Root", "Untagged");
		Root<LanguageManager>();
		var login = Root<LoginUI>();
		// The login screen's enter button, as the inspector wired it.
		Wire(Child<UIButton>(login.transform, "EnterGame"), login.EnterGame);
		Accounts();
	}

	// Menu buttons as the inspector set them: the object is named after the window its uiState opens.
	static readonly (string, UIState)[] buttons =
	{
		("ShopPanel2", UIState.UI_SHOP), ("ShopGold", UIState.SHOP_GOLD), ("ShopDiamond", UIState.SHOP_DIAMOND),
		("ShopGiftBag", UIState.SHOP_GIFTBAG), ("ShopGodGeneral", UIState.SHOP_GOD), ("ShopFashion", UIState.SHOP_FASHION),
		("HeroSysProperty", UIState.UI_HERO), ("GeneralSysWnd", UIState.UI_GENERAL), ("GeneralLottery", UIState.UI_GENERAL_LOTTERY),
		("TrainSys", UIState.UI_LIEUTENANT),
		("VIP", UIState.UI_VIP), ("UIAchievementSysWnd", UIState.UI_ACHIEVEMENT), ("UIDailyTaskSysWnd", UIState.UI_DAILY),
		("LieutCardCtrl", UIState.UI_CARD_WORSHIP), ("DungeonStarAwardSysWnd", UIState.UI_STAR_AWARD),
		("BuyGodEquip", UIState.UI_BUY_GOD_EQUIP), ("GetLevelGiftPanel", UIState.UI_LEVEL_GIFT), ("UIFirstCharge", UIState.UI_FIRSTCHARGE),
		("UIDiamondCard", UIState.UI_DIAMONDCARD), ("pnl_settingMainMenu", UIState.BACK_MOVIE_MAINMENU), ("CustomPanel", UIState.CUSTOM_GAME),
		("UIHeadSetting", UIState.UI_AVATARSET), ("Account", UIState.UI_ACCOUNT), ("AccountData", UIState.UI_PLAYER),
		("SignIn", UIState.UI_SIGNIN), ("Mail", UIState.UI_MAIL), ("Activity", UIState.UI_ACTIVITY_WINDOW), ("NoticePanel", UIState.UI_NOTICE),
		("Rank", UIState.UI_RANK), ("BackCity", UIState.UI_BACK_CITY),
	};

	static void DemoMainScene()
	{
		Cam("Main Camera", "MainCamera");
		UICam("UI Root", "Untagged");
		Root<UIManager>();
		var bar = Root<UICurrencyManager>();
		// The map first: its Start gives DungeonDataManager the uiMng that MainMenuManager.Start uses.
		var map = Root<UIDungeonMap3D>();
		SceneTable.Add<MeshRenderer>(map.curDungeonTxt.gameObject);
		SceneTable.Add<Camera>(map.mapCamera.gameObject);
		foreach (int id in StaticDungeon.Instance().allID)
			if (StaticDungeon.Instance().getInt(id, "belongto_id") != 0)
			{
				// A touch on a dungeon's icon presses it (its collider is the lock).
				var icon = SceneTable.Add<Icon_Stage>(Child<SphereCollider>(map.m_root, id.ToString()).gameObject);
				SceneTable.Add<UIEventTrigger>(icon.gameObject).onPress.Add(new EventDelegate(icon.IconDown));
			}
		var menu = Root<MainMenuManager>();
		Button(menu.GMBtn, UIState.UI_SET);
		// The gift icons, each wired to its slot's click as the inspector did.
		var gifts = new EventDelegate.Callback[] { menu.clickGift_0, menu.clickGift_1, menu.clickGift_2, menu.clickGift_3, menu.clickGift_4, menu.clickGift_5 };
		menu.Gifts = new FunctionIcon[gifts.Length];
		for (int i = 0; i < gifts.Length; i++) Wire(menu.Gifts[i] = Child<FunctionIcon>(menu.transform, "Gift" + (i + 1)), gifts[i]);
		Accounts();
		// The function icons are the menu's buttons, so a level gate (the icon's collider off) locks them; the guides point at the same buttons.
		foreach (var b in new[] { menu.skill, menu.equipment, menu.takeCard, menu.YuanZheng }) UnityEngine.Object.DestroyImmediate(b.gameObject);
		menu.skill = Button(menu.FuncSkill, UIState.UI_SKILL);
		menu.equipment = Button(menu.FuncEquip, UIState.UI_EQUIP_FORGE);
		menu.takeCard = Button(menu.FuncTakeCard, UIState.UI_GENERAL_LOTTERY);
		menu.YuanZheng = Button(menu.FuncYuanZheng, UIState.UI_FORTRESSTASK);
		Button(menu.FuncFightPVP, UIState.UI_PVP);
		Button(menu.FuncArcade, UIState.UI_JIEJI);
		Button(menu.FuncPlunder, UIState.UI_PLUNDER);
		Button(menu.FuncFight, UIState.UI_ARCADE);
		Button(menu.generalSys, UIState.UI_GENERAL);
		// The map button and the reward-ad button, as the inspector wired them.
		Wire(menu.FightPVE, menu.showMap);
		Wire(Private<GameObject>(menu, "adsVideo").transform, menu.ShowRewardAds);
		Wire(map.m_uiDungeonInfo.GuideFightBtn.transform, map.m_uiDungeonInfo.BtnFight);
		map.m_uiDungeonInfo.gameObject.SetActive(false);    // saved hidden: a dungeon's icon shows it
		// The fight panel's sweep, the dungeon window's tabs, its daily collection and the currency bar's buy buttons, as the inspector wired them.
		Wire(map.m_uiDungeonInfo.btnSweep.transform, map.m_uiDungeonInfo.BtnSweep);
		var dungeons = Private<UIDungeonManager>(map, "uiDungeonMng");
		var collection = Private<UICollectionManager>(dungeons, "m_collection");
		Wire(Private<UIButton>(dungeons, "btnNormal"), dungeons.OnBtnNormalClick);
		Wire(Private<UIButton>(dungeons, "btnSpecial"), dungeons.OnBtnSpecialClick);
		Wire(Private<UIButton>(dungeons, "btnHard"), dungeons.OnBtnHardClick);
		Wire(Private<UIButton>(dungeons, "m_collectionBtn"), dungeons.ShowCollection);
		Wire(Private<UIButton>(collection, "btnTake"), collection.TakeDailyCollection);
		Wire(Child<UIButton>(bar.transform, "BtnBuyGold"), bar.BtnBuyGold);
		Wire(Child<UIButton>(bar.transform, "BtnBuyStamina"), bar.BtnBuyStamina);
		Guide();
		Root<NavigationManager>();
		// Its general is a prefab reference in the inspector: the asset, not an object of the scene.
		var show = Root<GeneralShowUI>();
		var general = typeof(GeneralShowUI).GetField("generalPrefab", BindingFlags.NonPublic | BindingFlags.Instance);
		UnityEngine.Object.DestroyImmediate(((General)general.GetValue(show)).gameObject);
		general.SetValue(show, Resources.Load<General>("Prefab/Player/MyGeneral"));
		var buttonRoot = new GameObject("Buttons").transform;
		foreach (var (name, state) in buttons) Button(new GameObject(name) { transform = { parent = buttonRoot } }.transform, state);
	}

	// The battle, loaded by LoadingScene on top of LoadingBar.
	static void Game()
	{
		SceneTable.Add<CamMove>(Cam("Main Camera", "MainCamera").gameObject);
		UICam("UICameraGame", "UICameraGame");
		Root<GameCtrl>();
		Root<LevelSetting>();
		Root<EnemyCtrl>();
		Root<LevelAchievemCtrl>();
		Root<LevelFlowCtrl>();
		var ui = Root<UIBattleManager>();
		var win = ((GameObject)GameObject.Instantiate(Resources.Load("Prefab/UI/V2.9/pnl_PVEFinishWin"))).GetComponent<UIPVEFinishWin>();
		win.transform.parent = ui.pnlPVE.transform;
		Finish(ui.pnlPVE, win, Child<UIPVEFinishLose>(ui.pnlPVE.transform, "pnl_PVEFinishLose"));
		Finish(ui.pnlPVP, Child<UIPVPFinishWin>(ui.pnlPVP.transform, "pnl_PVPFinishWin"), Child<UIPVPFinishLose>(ui.pnlPVP.transform, "pnl_PVPFinishLose"));
		// Each finish window's return button goes back to the main city (RedirectScene, its sceneName set in the inspector).
		foreach (var panel in ui.GetComponentsInChildren<UIBattleFinishPanel>(true))
		{
			SceneTable.Add<BoxCollider>(Child<RedirectScene>(panel.transform, "BtnBackCity").gameObject).GetComponent<RedirectScene>().sceneName = "DemoMainScene";
			panel.gameObject.SetActive(false);
		}
		// The revive offer's buttons, as the inspector wired them.
		foreach (var (name, call) in new (string, EventDelegate.Callback)[] { ("BtnRevive", ui.pnlRevive.BtnRevive), ("BtnGiveUp", ui.pnlRevive.BtnClose) })
			Wire(Child<UIButton>(ui.pnlRevive.transform, name), call);
		// The skill button each hero's bar copies takes touches.
		foreach (var bar in ui.GetComponentsInChildren<UIBattleCharacter>(true))
			SceneTable.Add<BoxCollider>(Private<UIBattleSkill>(bar, "prbSkill").gameObject);
		Root<BossSounds>();
		Root<UISignCtrl>();
		Root<HUDRoot>();
		Guide();
	}

	// The guide's full-screen click, as the inspector wired it.
	static void Guide()
	{
		var guide = Root<GuideManager>();
		SceneTable.Add<BoxCollider>(guide.backGroundCollider.gameObject);
		// A trigger, not a button: the guided button's own UIButton takes the click it passes on (GuideEventClickTransform clears UIEventTrigger.current for it).
		SceneTable.Add<UIEventTrigger>(guide.backGroundCollider.gameObject).onClick.Add(new EventDelegate(guide.clickEventPlace));
	}

	// The account panels AccountManager.show opens by name (its UIPrefabs, set in the inspector).
	static void Accounts()
	{
		var account = Root<AccountManager>();
		// Its panels open under the scene's UI panel (in the main city a guest's manager turns itself off).
		account.Parent = Root<UIPanel>();
		account.UIPrefabs = Array.ConvertAll(new[] { "Account", "AccountLogin", "AccountRules", "AccountUnlock", "AccountData" },
			n => Resources.Load<GameObject>("Prefab/UI/Window/" + n).transform);
	}

	// The panels' finish windows are of an abstract type, so the inspector's choice is set here.
	static void Finish(UIBattlePanel panel, UIBattleFinishPanel win, UIBattleFinishPanel lose)
	{
		const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
		typeof(UIBattlePanel).GetField("pnlFinishWin", flags).SetValue(panel, win);
		typeof(UIBattlePanel).GetField("pnlFinishLose", flags).SetValue(panel, lose);
	}

	// A menu button: its collider takes the touch, its FuncWindowControl opens the window.
	static UIButton Button(Component at, UIState state)
	{
		SceneTable.Add<FuncWindowControl>(at.gameObject).uiState = state;
		return Touchable(at);
	}

	// A button wired to a call, as the inspector set its onClick.
	static void Wire(Component at, EventDelegate.Callback call) { Touchable(at).onClick.Add(new EventDelegate(call)); }

	// The object's button, with the collider NGUI's raycast needs.
	static UIButton Touchable(Component at)
	{
		SceneTable.Add<BoxCollider>(at.gameObject);
		return at.GetComponent<UIButton>() ?? SceneTable.Add<UIButton>(at.gameObject);
	}

	static T Private<T>(object owner, string field) { return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner); }

	static T Root<T>() where T : Component { return SceneTable.Add<T>(new GameObject(typeof(T).Name)); }

	static T Child<T>(Transform parent, string name) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return SceneTable.Add<T>(go);
	}

	static UICamera UICam(string name, string tag) { return SceneTable.Add<UICamera>(Cam(name, tag).gameObject); }

	static Camera Cam(string name, string tag)
	{
		var go = new GameObject(name);
		go.tag = tag;
		return SceneTable.Add<Camera>(go);
	}
}
