/*
 * Routes a UI state to its window: a click opens the component's configured state, and the static
 * Show maps each GlobalDef.UIState either to an immediate action, such as a tip or a server
 * request, or to a window name. A named window is toggled through UIManager.instance. If it is
 * already active it is hidden; otherwise every window is hidden and it alone is shown. Shop states
 * first switch ShopManager's tab, and some states call MainMenuManager.ShowScene before the window
 * opens.
 */
using UnityEngine;

public class FuncWindowControl : MonoBehaviour 
{
	/// <summary>
	/// State opened on click, set per button; the default shows the coming-soon tip.
	/// </summary>
	public GlobalDef.UIState uiState = GlobalDef.UIState.UI_NOT_OPEN;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnClick()
	{
		// Clicks are ignored while the dialog manager's dialog panel is showing, so a button
		// behind it can't open a window.
		if(DialogManager.showed () && DialogManager.instance.gameObject.activeSelf && DialogManager.instance.pnlDialog.gameObject.activeSelf)return;
		showWindow((int)uiState);
	}

	/// <summary>
	/// Casts the int back to the enum. A value with no matching case falls through with an empty
	/// name and does nothing.
	/// </summary>
	public void showWindow(int state) 
	{
		Show((GlobalDef.UIState)state);
	}

	public void hideFirstLevelWindow()
	{
		Hide();
	}

	public static void Show(GlobalDef.UIState panel)
	{
		// Read once; an empty token blocks the mail, activity-window and sign-in cases with a
		// networking tip.
		string token = UserData.instance.token;
		
		// Used only by UI_BACK_CITY, which hides everything through the scene's UIManager rather
		// than UIManager.instance.
		UIManager ui = (UIManager)GameObject.FindObjectOfType(typeof(UIManager));
		Transform wnd = null;
		// Stays empty for cases that act on their own, and the check after the switch then ends
		// the call.
		string wndName = string.Empty;

		switch(panel)
		{
		case GlobalDef.UIState.UI_NOT_OPEN:
			UITipManager.instance.ShowNormal("Tip_ComingSoon");
			return;
		case GlobalDef.UIState.UI_BACK_CITY:
			ui.hideAll();
			break;
		case GlobalDef.UIState.UI_SHOP:
			wndName = "ShopPanel2";
			break;
		case GlobalDef.UIState.SHOP_GOLD:
			MainMenuManager.ShowScene ();
			wndName = "ShopPanel2";
			// If the shop is already open, only the tab changes and the method returns, so a
			// second press never closes it. Otherwise the tab is set before the shop opens below.
			if (UIManager.instance.isActive (wndName) && ShopManager.instance.activeTab != (int)ShopManager.ListType.Gold) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Gold);
				return;
			} else if (UIManager.instance.isActive (wndName)) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Gold);
				return;
			} else {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Gold);
			}
			break;
		case GlobalDef.UIState.SHOP_DIAMOND:
			MainMenuManager.ShowScene ();
			wndName = "ShopPanel2";
			if (UIManager.instance.isActive (wndName) && ShopManager.instance.activeTab != (int)ShopManager.ListType.Diamond) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Diamond);
				return;
			} else if (UIManager.instance.isActive (wndName)) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Diamond);
				return;
			} else {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Diamond);
			}
			break;
		case GlobalDef.UIState.SHOP_GIFTBAG:
			wndName = "ShopPanel2";
			// Unlike the other shop cases, pressing this while the shop is open on the gift-bag
			// tab falls through to the toggle and closes the shop.
			if (UIManager.instance.isActive (wndName) && ShopManager.instance.activeTab != (int)ShopManager.ListType.GiftBag) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.GiftBag);
				return;
			} else {
				ShopManager.instance.ChangeTab (ShopManager.ListType.GiftBag);
			}
			break;
		case GlobalDef.UIState.SHOP_GOD:
			MainMenuManager.ShowScene ();
			// Also resumes the render-texture camera before the shop is shown.
			UIManager.ResumeRenderTextureCamera ();
			wndName = "ShopPanel2";
			if (UIManager.instance.isActive (wndName) && ShopManager.instance.activeTab != (int)ShopManager.ListType.GodGeneral) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.GodGeneral);
				return;
			} else if (UIManager.instance.isActive (wndName)) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.GodGeneral);
				return;
			} else {
				ShopManager.instance.ChangeTab (ShopManager.ListType.GodGeneral);
			}
			break;
		case GlobalDef.UIState.SHOP_FASHION:
			MainMenuManager.ShowScene ();
			UIManager.ResumeRenderTextureCamera ();
			wndName = "ShopPanel2";
			if (UIManager.instance.isActive (wndName) && ShopManager.instance.activeTab != (int)ShopManager.ListType.GodGeneral) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Fashion);
				return;
			} else if (UIManager.instance.isActive (wndName)) {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Fashion);
				return;
			} else {
				ShopManager.instance.ChangeTab (ShopManager.ListType.Fashion);
			}
			break;
		case GlobalDef.UIState.UI_MAIL:
			// Without a token only a tip appears. With one, the mail request is sent and the
			// method returns without opening any window here.
			if(string.IsNullOrEmpty(token))
			{
				Debug.Log("start warning!");
				UITipManager.instance.ShowNormal("Tip_NeedNetworking");
			}
			else
			{
                HttpMsgHandler.sendGetMailList(UserData.instance.token, true);
			}
			return;
		case GlobalDef.UIState.UI_LIEUTENANT:
			wndName = "TrainSys";
			break;
		case GlobalDef.UIState.UI_ACHIEVEMENT:
			wndName = "UIAchievementSysWnd";
			break;
		case GlobalDef.UIState.UI_ACTIVITY:
            break;
		case GlobalDef.UIState.UI_ACTIVITY_WINDOW:
			if(string.IsNullOrEmpty(token))
            {
				UITipManager.instance.ShowNormal("Tip_NeedNetworking");
			}
			else
			{
                HttpMsgHandler.sendGetActivityList(token, true);
			}
			return;
		case GlobalDef.UIState.UI_BAG:
			break;
		case GlobalDef.UIState.UI_EQUIP_FORGE:
			wndName = "EquipmentPanel";
			break;
		case GlobalDef.UIState.UI_HERO:
			wndName = "HeroSysProperty";
			MainMenuManager.ShowScene();
			break;
		case GlobalDef.UIState.UI_RANK:
            // Sent without the token check that mail and activities use.
            HttpMsgHandler.sendRankList(token, 0, true);
			return;
		case GlobalDef.UIState.UI_FRIEND:
			break;
		case GlobalDef.UIState.UI_SUPERFORG:
			break;
		case GlobalDef.UIState.UI_COMPOSE:
			break;
		case GlobalDef.UIState.UI_SET:
			wndName = "GM";
			break;
		case GlobalDef.UIState.UI_GENERAL:
			wndName = "GeneralSysWnd";
			break;
		case GlobalDef.UIState.UI_GENERAL_LOTTERY:
			wndName = "GeneralLottery";
			break;
		case GlobalDef.UIState.UI_VIP:
			wndName = "VIP";
			break;
		case GlobalDef.UIState.UI_FORTRESSTASK:
			wndName = "FortressTaskPanel";
			break;
		case GlobalDef.UIState.UI_DAILY:
			wndName = "UIDailyTaskSysWnd";
			break;
		case GlobalDef.UIState.UI_SKILL:
			wndName = "SkillUpgradeWnd2";
			break;
		case GlobalDef.UIState.UI_ARCADE:
			wndName = "pnl_EndLess";
			break;
		case GlobalDef.UIState.UI_SIGNIN:
			// Sign-in toggles itself. An open SignIn window is hidden; otherwise the info request
			// is sent, showSignIn is set and signinFirstShow cleared. Both paths return before the
			// generic toggle.
			if(string.IsNullOrEmpty(token)){
				UITipManager.instance.ShowNormal("Tip_NeedNetworking");
			}else {
				wndName = "SignIn";
                if (UIManager.instance.isActive(wndName))
					UIManager.instance.hide(wndName);
				else{
                    HttpMsgHandler.sendSignInInfo(token,true);
					SignInDataManager.getInstance().showSignIn = true;
					SignInDataManager.getInstance().signinFirstShow = false;
				}
			}
			return;
		case GlobalDef.UIState.UI_CARD_WORSHIP:
			wndName = "LieutCardCtrl";
			break;
		case GlobalDef.UIState.UI_ACCOUNT:
			// A stored local account opens the unlock window instead of the account window.
			if(LocalData.instance().existLocalAccount())
			{
				wndName = "AccountUnlock";
			} else {
				wndName = "Account";
			}
			break;
        case GlobalDef.UIState.UI_STAR_AWARD:
            wndName = "DungeonStarAwardSysWnd";
            break;
        case GlobalDef.UIState.UI_BUY_GOD_EQUIP:
            wndName = "BuyGodEquip";
            break;
        case GlobalDef.UIState.UI_LEVEL_GIFT:
            wndName = "GetLevelGiftPanel";
            break;
		case GlobalDef.UIState.GIFT_BAG_1:
            // Each gift slot reads the matching entry of MainMenuManager.instance.Gifts, so slot n
            // needs at least n entries. An id of -10000 opens BuyGodEquip instead of the gift bag
            // panel.
            GiftBagDataManager.instance.currentBagId = MainMenuManager.instance.Gifts[0].id;
            if (GiftBagDataManager.instance.currentBagId == -10000)
            {
                wndName = "BuyGodEquip";
            }
            else {
                wndName = "GetGiftBagPanel";
            }
			break;
		case GlobalDef.UIState.GIFT_BAG_2:			
			GiftBagDataManager.instance.currentBagId = MainMenuManager.instance.Gifts[1].id;
            if (GiftBagDataManager.instance.currentBagId == -10000)
            {
                wndName = "BuyGodEquip";
            }
            else
            {
                wndName = "GetGiftBagPanel";
            }
			break;
		case GlobalDef.UIState.GIFT_BAG_3:			
			GiftBagDataManager.instance.currentBagId = MainMenuManager.instance.Gifts[2].id;
            if (GiftBagDataManager.instance.currentBagId == -10000)
            {
                wndName = "BuyGodEquip";
            }
            else
            wndName = "GetGiftBagPanel";
			break;
		case GlobalDef.UIState.GIFT_BAG_4:			
			GiftBagDataManager.instance.currentBagId = MainMenuManager.instance.Gifts[3].id;
            if (GiftBagDataManager.instance.currentBagId == -10000)
            {
                wndName = "BuyGodEquip";
            }
            else
            wndName = "GetGiftBagPanel";
			break;
		case GlobalDef.UIState.GIFT_BAG_5:			
            GiftBagDataManager.instance.currentBagId = MainMenuManager.instance.Gifts[4].id;
            if (GiftBagDataManager.instance.currentBagId == -10000)
            {
                wndName = "BuyGodEquip";
            }
            else
            wndName = "GetGiftBagPanel";
            break;
		case GlobalDef.UIState.GIFT_BAG_6:			
            GiftBagDataManager.instance.currentBagId = MainMenuManager.instance.Gifts[5].id;
            if (GiftBagDataManager.instance.currentBagId == -10000)
            {
                wndName = "BuyGodEquip";
            }
            else
            wndName = "GetGiftBagPanel";
			break;
		case GlobalDef.UIState.UI_NOTICE:
			Debug.Log("case ui notice");
			// Breaks with no window name, so only the request is sent; UI_PVP and UI_PLUNDER below
			// work the same way.
			HttpMsgHandler.sendNotificationRequest(true);
			break;
        case GlobalDef.UIState.UI_PVP:
                HttpMsgHandler.SendGetPVPListReq();
            break;
        case GlobalDef.UIState.UI_PVP_LEVELUP:
            wndName = "PVP_UI_Level_UP";
            break;
        case GlobalDef.UIState.UI_FIRSTCHARGE:
            wndName = "UIFirstCharge";
            break;
        case GlobalDef.UIState.BACK_MOVIE_MAINMENU:
            wndName = "pnl_settingMainMenu";
            break;
        case GlobalDef.UIState.UI_DIAMONDCARD:
            wndName = "UIDiamondCard";
            break;
        case GlobalDef.UIState.UI_JIEJI:
            wndName = "UI_JieJiManager";
            // When networking is on and the rank request is accepted, the name is cleared and
            // bEnterArcadeUI is set, so nothing opens now. Otherwise the window opens locally.
            if (GlobalData.bEnableNetwork)
            {
                bool bRequest = false;
                bRequest = ArcadeRankManager.Instance().Request();
                if (bRequest)
                {
                    ArcadeRankManager.Instance().bEnterArcadeUI = true;
                    wndName = "";
                }
            }
            break;
        case GlobalDef.UIState.CUSTOM_GAME:
            wndName = "CustomPanel";
            break;
        case GlobalDef.UIState.UI_AVATARSET:
            // Shown directly, without hiding other windows or toggling.
            UIManager.instance.show("UIHeadSetting", true);
            break;
        case GlobalDef.UIState.UI_PLUNDER:
            HttpMsgHandler.SendPlunderMatch();
            break;
        case GlobalDef.UIState.UI_PLAYER:
            wndName = "AccountData";
            break;
		}

		// Covers every case that set no name, including empty cases such as UI_BAG and UI_FRIEND.
		if(string.IsNullOrEmpty(wndName))return;

		// Pressing the same entry again closes its window, and opening one closes all others
		// first.
		if(UIManager.instance.isActive(wndName))
		{
			UIManager.instance.hide(wndName);
		}
		else 
		{
			UIManager.instance.hideAll();
			UIManager.instance.show(wndName, true);
		}
	}

	public static void Hide()
	{
	}

    /// <summary>
    /// Always hides everything and shows the plunder window; unlike Show, it never closes the
    /// window when it is already open.
    /// </summary>
    public static void ShowPlunder()
    {
        UIManager.instance.hideAll();
        UIManager.instance.show("UIPlunder", true);
    }
}
