/*
 * Acts as the client's single gateway to the game and login servers. Most Send/send methods build
 * a protobuf request, fill in the token, version and often the channel, and post it to httpHost
 * plus a path with a request message id. registerHandler binds each reply id to one of the on/On
 * handlers, which update managers, UI and PlayerPrefsX storage. Account calls post form
 * dictionaries to loginHost and receive JSON callbacks instead. Static flags carry state between a
 * send and its reply and across multi-step flows such as download-then-restart and
 * unlock-after-save. The wait panel opened by a send is normally closed by the matching reply or a
 * timeout callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ElvoFen;

/// <summary>
/// Every member is static and the class is never instantiated here, so all request state lives in
/// the static fields below and is shared by every caller.
/// </summary>
public class HttpMsgHandler
{
	/// <summary>
	/// Candidate game-server base URLs. Request paths such as "/signIn" are appended directly, so
	/// each value carries scheme and port and no trailing slash.
	/// </summary>
	public const string OFFLINE_GAME_HOST = "http://127.0.0.1:36500";
	public const string TEST_GAME_HOST = "http://203.0.113.68:31100";
	public const string LOCAL_TEST_GAME_HOST_WY = "http://192.168.20.124:36500";
	public const string LOCAL_TEST_GAME_HOST_ZD = "http://192.168.20.119:36500";
	public const string LOCAL_TEST_GAME_HOST_ZF = "http://192.168.20.68:36500";
	public const string LOCAL_TEST_GAME_HOST = "http://192.168.1.72:36500";
	
	public const string GAME_HOST_ANDROID = "http://game-android.example:32000";	
	public const string GAME_HOST_IOS = "http://game.example:32100";
    public const string GAME_HOST_IOS_FREE = "http://game.example:32200";
    public const string AISI_GAME_HOST = "http://game-alt.example:31100";
    public const string LETV_GAME_HOST = "http://game-video.example:32011";
    public const string GAME_HOST_IOS_FENRENEX = "http://game.example:32200";

	/// <summary>
	/// Base URL for every protobuf request. It is read at each send, so SetParamLevel or
	/// SetGameServer only redirects requests made after the change.
	/// </summary>
	static string httpHost = "http://192.168.1.72:36500";
	
	/// <summary>
	/// Candidate login-server base URLs. Only the form-post calls (guest, register, check, mail and
	/// the third-party login) use them, each under an "/api/user/" path.
	/// </summary>
	public const string OFFLINE_LOGIN_HOST = "http://127.0.0.1:30000";
	public const string TEST_LOGIN_HOST = "http://203.0.113.68:30200";
	public const string LOCAL_TEST_LOGIN_HOST = "http://192.168.1.71:30000";
	public const string LOCAL_TEST_LOGIN_HOST_WY = "http://192.168.20.124:30000";
	public const string LOCAL_TEST_LOGIN_HOST_ZF = "http://192.168.20.68:30000";
	public const string LOGIN_HOST = "http://login.example:30000";	
	public const string AISI_LOGIN_HOST = "http://game-alt.example:30200";
	public const string FENRENEX_LOGIN_HOST = "http://login.example:30000";

	/// <summary>
	/// Base for the login-server form posts. onGetUserInfo also compares it with
	/// LOCAL_TEST_LOGIN_HOST to decide which unlock URL to show.
	/// </summary>
	static string loginHost = "http://192.168.1.71:30000";

	/// <summary>
	/// Shown in the device-unlock tip by onGetUserInfo in place of the server-supplied URL, but
	/// only while loginHost equals LOCAL_TEST_LOGIN_HOST.
	/// </summary>
	public const string LOCAL_TEST_UNLOCK_URL = "http://192.168.1.72:30000";

	/// <summary>
	/// Used only inside SendGetUserPayWaysRequest, where it is appended to the query before
	/// hashing. The key itself never appears in the sent URL; only the resulting signature does.
	/// </summary>
	private const string PAY_SECRET_KEY = "YOUR_SECRET_KEY";

	private static bool sendingMail = false;
	private static bool sendingActivity = false;
	private static bool sendingSignInInfo = false;
	private static bool sendingRank = false;

	/// <summary>
	/// isCardInfo and isArcadeUpdate are raised by their send methods and cleared by the matching
	/// replies. isUnlockAccount is set outside this class and makes onUpdateUserInfo follow a
	/// completed save with unlockAccount.
	/// </summary>
	public static bool isAchievement = false;
	public static bool isCardInfo = false;
	public static bool isArcadeUpdate = false;
	public static bool isUnlockAccount = false;

	/// <summary>
	/// Type tags for the third column of oldKeyUpdateData in updateUserInfo. Only the int-array and
	/// int tags lead to an entry in the request.
	/// </summary>
	public static int PROTO_BUFF_INTARRAY = 0;
	public static int PROTO_BUFF_INT = 1;
	public static int PROTO_BUFF_STRING = 2;
	public static int PROTO_BUFF_BOOL = 3;
	public static int PROTO_BUFF_STRARRAY = 4;
	public static int PROTO_BUFF_BOOLARRAY = 5;

	/// <summary>
	/// Filled by onError only when the error type is 3, 4 or 5. currentErrorCode receives that
	/// type, not the numeric code, and currentErrorContent receives the raw server text.
	/// </summary>
	public static int currentErrorCode = -1;
	public static string currentErrorContent = string.Empty;

	/// <summary>
	/// Makes login() return at once after a successful login callback. Only the result-0 branch of
	/// onGetUserInfo sets it back to false.
	/// </summary>
	private static bool isLogin = false;

	/// <summary>
	/// Raised by DownloadUserInfo. It makes onGetUserInfo wipe all local storage before applying
	/// the server save, then restore the snapshotted identity and re-enter the game.
	/// </summary>
	private static bool bRestartAfterGetUserInfo = false;

	/// <summary>
	/// One-shot request for onUpdateUserInfo to hand control to
	/// IOSThirdpartyManager.AfterUpdateUserInfo once the save upload is acknowledged.
	/// </summary>
	public static bool bReLoginAfterUpdateUserInfo = false;

	/// <summary>
	/// Identity snapshot taken by DownloadUserInfo. onGetUserInfo writes it back into
	/// UserData.instance after PlayerPrefsX.DeleteAll and MonoInstancePool.ResetAllInstance, and
	/// again before saving it with saveGuidAndToken.
	/// </summary>
	private static long m_checkUserInfoNewGuid = 0;
	private static string m_checkUserInfoNewToken = string.Empty;

	/// <summary>
	/// True from SendIOSThirdpartyLoginCheck until OnIOSThirdpartyLoginCheck runs, so other code
	/// can tell that a third-party login is pending.
	/// </summary>
	public static bool bOnIOSThirdpartyLogin = false;

	/// <summary>
	/// Logs only the URL path; the token argument is accepted but not written to the log.
	/// </summary>
	private static void DebugLogSendMessage(string _url, string _token)
	{
		Debug.Log ("HttpMsgHandler Send Message : url = " + _url);
	}

	//======================================================================================

	public static void SetParamLevel (int paramLevel)
	{
		// Maps a build parameter level to a login-host and game-host pair. Levels not listed fall
		// to default and leave both hosts unchanged, so the field initialisers stay in effect.
		switch (paramLevel) 
		{
		// Pairs the general login host with the iOS game host.
		case (int)GlobalDef.ParamLevel.PAID_OTHER:
			loginHost = LOGIN_HOST;
			httpHost = GAME_HOST_IOS;
			break;
		// Selects the same login and game hosts that the two fields start with.
		case (int)GlobalDef.ParamLevel.PAID_LOCAL_TEST_WY:
			loginHost = LOCAL_TEST_LOGIN_HOST;
			httpHost = LOCAL_TEST_GAME_HOST;
			break;
		// Uses the ZF local game host together with the shared local test login host.
		case (int)GlobalDef.ParamLevel.PAID_LOCAL_TEST_ZF:
			httpHost = LOCAL_TEST_GAME_HOST_ZF;
			loginHost = LOCAL_TEST_LOGIN_HOST;
			break;
		// Points both hosts at the local machine, on the offline ports.
		case (int)GlobalDef.ParamLevel.PAID_OFFLINE:
			loginHost = OFFLINE_LOGIN_HOST;
			httpHost = OFFLINE_GAME_HOST;
			break;
		default:
			break;
		}
	}

	//======================================================================================

	public static void registerHandler() {
		// With the network disabled, no reply handler is installed, and the account-switch read,
		// the config request and the device-id call at the end are skipped as well.
		if(!GlobalData.bEnableNetwork) return;

		// Each registration pairs a reply message id with the handler that receives that reply as
		// its typed message. The ids are the *_Rep counterparts of the *_Req ids passed to
		// VitHttpScript.request below.
		ProtobufDispatcher dispatcher = ProtobufDispatcher.getInstance();

		// Handlers for the daily sign-in, activity, mail and rank requests.
		dispatcher.RegisterMessageCallback<MsgSignInInfoRep>(onSignInInfo, (int)GlobalDef.MsgID.GlobalDef_MsgID_Sign_Info_Rep);
		dispatcher.RegisterMessageCallback<MsgSignInRep>(onSignIn, (int)GlobalDef.MsgID.GlobalDef_MsgID_Sign_In_Rep);
		dispatcher.RegisterMessageCallback<MsgActivityListRep>(onGetActivityList, (int)GlobalDef.MsgID.GlobalDef_MsgID_Activity_List_Rep);
		dispatcher.RegisterMessageCallback<MsgMailListRep>(onGetMailList, (int)GlobalDef.MsgID.GlobalDef_MsgID_Mail_List_Rep);
		dispatcher.RegisterMessageCallback<MsgReadMailRep>(onReadMail, (int)GlobalDef.MsgID.GlobalDef_MsgID_Read_Mail_Rep);
		dispatcher.RegisterMessageCallback<MsgRankListRep>(onRankList, (int)GlobalDef.MsgID.GlobalDef_MsgID_Rank_List_Rep);


		// The error reply is shared by all requests and ends in onError. The card reply is handled
		// by OnDailyTimeStampRep, not by a card UI.
		dispatcher.RegisterMessageCallback<MsgErrorCodeRep>(onError, (int)GlobalDef.MsgID.GlobalDef_MsgID_ErrorCode_Rep);
		dispatcher.RegisterMessageCallback<MsgCardRep>(OnDailyTimeStampRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Card_Rep);

		// Handlers for the save upload and download and for the two pre-checks that gate them.
		dispatcher.RegisterMessageCallback<MsgInfoUpdateRep>(onUpdateUserInfo, (int)GlobalDef.MsgID.GlobalDef_MsgID_Info_Update_Rep);
		dispatcher.RegisterMessageCallback<MsgInfoGetRep>(onGetUserInfo, (int)GlobalDef.MsgID.GlobalDef_MsgID_Info_Get_Rep);
        dispatcher.RegisterMessageCallback<MsgInfoUploadCheckRep>(OnCheckUserInfoUpload, (int)GlobalDef.MsgID.GlobalDef_MsgID_Info_Upload_Check_Rep);
        dispatcher.RegisterMessageCallback<MsgInfoDownloadCheckRep>(OnCheckUserInfoDownload, (int)GlobalDef.MsgID.GlobalDef_MsgID_Info_Download_Check_Rep);

        // Handler for the account check that can run before SendCommonRequest.
        dispatcher.RegisterMessageCallback<MsgAccountCheckRep>(OnAccountCheck, (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_Check_Rep);

		// Handlers for account moving, unlocking, the server feature switch and device binding.
		dispatcher.RegisterMessageCallback<MsgAccountShiftRep>(onSwitchAccount, (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_Shift_Rep);
		dispatcher.RegisterMessageCallback<MsgAccountClearRep>(onUnlockAccount, (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_Clear_Rep);	
		dispatcher.RegisterMessageCallback<MsgAccountOnOffRep>(onAccountSwitch, (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_OnOff_Rep);	
		dispatcher.RegisterMessageCallback<MsgAccountBindRep>(onLockAccount, (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_Bind_Rep);

		dispatcher.RegisterMessageCallback<MsgGiftListRep>(onGetGiftBagData, (int)GlobalDef.MsgID.GlobalDef_MsgID_Gift_List_Rep);

		dispatcher.RegisterMessageCallback<MsgShopVersionRep>(onGetShopVersion, (int)GlobalDef.MsgID.GlobalDef_MsgID_Shop_Version_Rep);
		dispatcher.RegisterMessageCallback<MsgShopRep>(onGetShopData, (int)GlobalDef.MsgID.GlobalDef_MsgID_Shop_Rep);

		dispatcher.RegisterMessageCallback<MsgUserMonitorRep>(onStatistic, (int)GlobalDef.MsgID.GlobalDef_MsgID_User_Monitor_Rep);
		dispatcher.RegisterMessageCallback<MsgMonitorConfigRep>(onUpdateConfig, (int)GlobalDef.MsgID.GlobalDef_MsgID_Monitor_Config_Rep);

		dispatcher.RegisterMessageCallback<MsgNoticesRep>(onNotificationReply, (int)GlobalDef.MsgID.GlobalDef_MsgID_Notices_Rep);
		
		// Handlers for the PVP list and for the start and end of a PVP fight.
		dispatcher.RegisterMessageCallback<MsgGetPVPListRep>(OnGetPVPListRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_PVP_List_Rep);
		dispatcher.RegisterMessageCallback<MsgStartFightRep>(OnStartPVPFightRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Start_PVP_Fighting_Rep);
		dispatcher.RegisterMessageCallback<MsgEndFightRep>(OnEndPVPFightRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_End_PVP_Fighting_Rep);

		//掠夺
		dispatcher.RegisterMessageCallback<MsgPlunderStartRep>(OnPlunderStart, (int)GlobalDef.MsgID.GlobalDef_MsgID_Start_Plunder_Fighting_Rep);
		dispatcher.RegisterMessageCallback<MsgPlunderEndRep>(OnPlunderEnd, (int)GlobalDef.MsgID.GlobalDef_MsgID_End_Plunder_Fighting_Rep);
		dispatcher.RegisterMessageCallback<MsgPlunderMatchListRep>(OnPlunderMatch, (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Plunder_Match_Rep);
		dispatcher.RegisterMessageCallback<MsgPlunderEnemyListRep>(OnPlunderEnemy, (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Plunder_Enemy_Rep);
		dispatcher.RegisterMessageCallback<MsgPlunderRecordRep>(OnPlunderRecord, (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Plunder_Record_Rep);

		// Handler for the dungeon collection reply, which is used by both info types of
		// SendDungeonCollection.
		dispatcher.RegisterMessageCallback<MsgDungeonCollectionRep>(OnDungeonCollection, (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Dungeon_Collection_Rep);

		dispatcher.RegisterMessageCallback<MsgArcadeRankRep>(OnGetArcadeRankRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Arcade_Rank_Rep);

		// Handlers for purchase verification and the three month-card requests.
		dispatcher.RegisterMessageCallback<MsgPayAppleRep>(onVerifyItunesPurchase, (int)GlobalDef.MsgID.GlobalDef_MsgID_Pay_Apple_Rep);
		dispatcher.RegisterMessageCallback<MsgGetMonthCardsRep>(OnGetDiamondCardInfoRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Month_Cards_Rep);
		dispatcher.RegisterMessageCallback<MsgBuyMonthCardRep>(OnBuyDiamondCardRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Buy_Month_Card_Rep);
		dispatcher.RegisterMessageCallback<MsgTakeMonthCardGiftRep>(OnDailyTakeDiamondCardRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Take_Month_Card_Gift_Rep);

		dispatcher.RegisterMessageCallback<MsgPayRecordRep>(OnPayRecordRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Pay_Record_Rep);

		//反馈
		dispatcher.RegisterMessageCallback<MsgContactRep>(OnFeedback, (int)GlobalDef.MsgID.GlobalDef_MsgID_Contact_Rep);
		dispatcher.RegisterMessageCallback<MsgArcadeUpdateRep>(OnArcadeUpdateDataRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Arcade_Update_Rep);

        dispatcher.RegisterMessageCallback<MsgArcadeAwardRep>(OnArcadeAwardRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Arcade_Award_Rep);
        dispatcher.RegisterMessageCallback<MsgAndroidCodeRep>(OnMd5Rep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Android_CodeRep);
        dispatcher.RegisterMessageCallback<MsgGMRep>(OnGMRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_GM_Rep);

		// Handlers for the iOS third-party order fetch and payment check.
		dispatcher.RegisterMessageCallback<MsgAisiPayGetRep>(OnGetIOSThirdpartyGoodsOrderRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Aisi_Pay_Get_Rep);
		dispatcher.RegisterMessageCallback<MsgAisiPayCheckRep>(OnIOSThirdpartyPayCheckRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Aisi_Pay_Check_Rep);

        dispatcher.RegisterMessageCallback<MsgPayLogRep>(OnPayLogRep, (int)GlobalDef.MsgID.GlobalDef_MsgID_Pay_Log_Rep);

		// Runs only after every handler is registered. It reads the stored account switch and asks
		// for the monitor config while no statistic version has been received yet (version 0).
		GlobalFunc.readAccountSwitch();
		if(UserData.instance.statisticVersion == 0){
			sendUpdateConfigRequest();
		}
		AndroidScript.instance.getBIDeviceId();
	}

	//======================================================================================
	

	private static void ShowTip()
	{
		// Shows a 10-second wait panel with no timeout callback. Nothing is shown while
		// GlobalData.bLoginEnterGame is set, so requests sent during that phase run without
		// blocking the UI.
		if (!GlobalData.bLoginEnterGame)
		{
			UITipManager.ShowWaitPanel(null, 10.0f, null);
		}
	}

	private static void HideTip()
	{
		// Hides the panel without checking whether ShowTip actually showed one, so handlers can
		// call it in either case.
		UITipManager.HideWaitPanel();
	}

	//======================================================================================

	public static void SendCommonRequest()
	{
		// Sends the batch of background requests that follows login, guest login, the account
		// check and an account switch. None of them waits for another's reply, and none shows a
		// wait panel apart from the one SendMd5Req opens.
		if (!GlobalData.bEnableNetwork) return;

        // The sign-in and activity calls pass false for bShowTip, so their replies only update
        // data unless a UI flag was already set.
        SendArcadeAwardReq();
		sendSignInInfo(UserData.instance.token, false);
		sendGiftBagRequest();
		sendShopVersionRequest();

        SendGMReq();

		sendGetActivityList(UserData.instance.token, false);

		sendStatisticsRequest();

        // SecurityKit.bSent keeps repeated SendCommonRequest calls from sending the code check
        // more than once.
        SendMd5Req();
    }

	//======================================================================================	

	public static int sendSignInInfo(string token, bool bShowTip = false) {
		// The reply goes to onSignInInfo. bShowTip is passed both to the transport and to ShowTip
		// here.
		MsgSignInInfoReq req = new MsgSignInInfoReq();
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;

		DebugLogSendMessage("/signInInfo", req.token);
		// The path is appended to the current httpHost, and the request id identifies the message
		// to the transport.
		VitHttpScript.GetInstance().request (httpHost + "/signInInfo", req, (int)GlobalDef.MsgID.GlobalDef_MsgID_Sign_Info_Req, bShowTip);
		if (bShowTip)
		{
			ShowTip();
		}
		// Returns 1 without waiting for the reply; the result only becomes visible through
		// onSignInInfo.
		return 1;
	}

	/// <summary>
	/// Hands the last claimed index, the reward items and the signed status to SignInDataManager,
	/// which sets showSignIn. Only when that flag is set does the UI switch to the SignIn panel.
	/// </summary>
	public static int onSignInInfo(MsgSignInInfoRep rep) {
		int lastIndex = rep.lastIndex;
		List<Item> data = rep.data;
		int bStatus = rep.signed;

		SignInDataManager.getInstance ().decode (lastIndex, data, bStatus);
		HideTip();
		if (SignInDataManager.getInstance ().showSignIn)
        {
            UIManager.instance.hideAll();
            UIManager.instance.show("SignIn", true);
			// The panel object may not exist until it is shown, so the refresh is skipped when the
			// instance is null.
			if (SignManager.Instance != null)
			{
				SignManager.Instance.initSignInfo ();
			}
        }
		return 1;
	}

	//---------------------------------------------------------------------------
	
	public static int sendSignIn(string token, bool bShowTip = false){
		// Claims today's sign-in reward. Unlike sendSignInInfo, the wait panel is shown whatever
		// bShowTip is; bShowTip only reaches the transport.
		MsgSignInReq req = new MsgSignInReq();
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;
		// The long guid is narrowed to int here, as in every request in this class that has a uid
		// field.
		req.uid = (int)UserData.instance.guid;
		
		DebugLogSendMessage("/signIn", req.token);
		VitHttpScript.GetInstance().request(httpHost + "/signIn", req,
		                                    (int)GlobalDef.MsgID.GlobalDef_MsgID_Sign_In_Req, bShowTip);
		ShowTip();
		
		return 1;
	}
	
	/// <summary>
	/// Gives the claimed index and item to the sign-in panel to draw the reward, then closes the
	/// wait panel opened by sendSignIn.
	/// </summary>
	public static int onSignIn(MsgSignInRep rep){
		int curIndex = rep.curIndex;
		Item data = rep.data;
		SignManager.Instance.drawSignInReward (curIndex, data);
		HideTip();
		return 1;
	}

	//---------------------------------------------------------------------------
	
	public static int sendGetActivityList(string token, bool bShowTip = false){

		// The request to show the activity UI is OR-ed in, so a background call with false cannot
		// cancel an earlier true. For example, a user tap sends true, SendCommonRequest then sends
		// false, and showUI stays true until onGetActivityList clears it.
		ActivityDataManager.getInstance().showUI = bShowTip || ActivityDataManager.getInstance().showUI;

		MsgActivityListReq req = new MsgActivityListReq ();
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		// Language and pay country are sent so the server can return a list for this locale and
		// market.
		req.language = TextDataManager.GetLanguage();
		req.payCountry = TextDataManager.PayCountry;
		
		DebugLogSendMessage("/activityList", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/activityList", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Activity_List_Req, bShowTip);
		if (bShowTip)
		{
			ShowTip();
		}
		return 1;
	}
	
	/// <summary>
	/// Decodes before any branch, so ActivityDataManager holds the list even when nothing is shown.
	/// </summary>
	public static int onGetActivityList(MsgActivityListRep rep){
		ActivityDataManager.getInstance ().decode (rep.activityList);


		// An empty list quietly consumes a pending showAfterSign. Otherwise, when the user asked
		// for the UI, it shows a "no activity" tip instead of an empty panel.
		if(rep.activityList.Count <= 0)
		{
			if (ActivityDataManager.getInstance ().showAfterSign)
			{
				ActivityDataManager.getInstance ().showAfterSign = false;
			}
			else if (ActivityDataManager.getInstance().showUI)
			{
				HideTip();
				UITipManager.instance.ShowNormal("Tip_NoActivity", null, null);
			}
			return 1;
		}

		// showUI takes priority over showAfterSign. When both are set, only showUI is cleared, and
		// showAfterSign stays set for the next reply.
		if (ActivityDataManager.getInstance().showUI)
		{
            UIManager.instance.hideAll();
            UIManager.instance.show("Activity", true);
			if(ActivityManager.Instance != null)
			{
				ActivityManager.Instance.loadItem ();
			}
			ActivityDataManager.getInstance().showUI = false;
			HideTip();
		}
		else if(ActivityDataManager.getInstance().showAfterSign)
		{
			UIManager.instance.hideAll();
			UIManager.instance.show("Activity", true);
			if(ActivityManager.Instance != null)
			{
				ActivityManager.Instance.loadItem ();
			
			}
			ActivityDataManager.getInstance().showAfterSign = false;
			HideTip();
		}



		return 1;
	}

	//---------------------------------------------------------------------------

	public static int sendGetMailList(string token, bool bShowTip = false){
		// Returns 1 even when the network is disabled, so callers cannot tell from the return
		// value whether anything was sent.
		if(!GlobalData.bEnableNetwork) return 1;

		MsgMailListReq req = new MsgMailListReq ();
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.uid = (int)UserData.instance.guid;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.language = TextDataManager.GetLanguage();
		req.payCountry = TextDataManager.PayCountry;
		
		DebugLogSendMessage("/mailList", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/mailList", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Mail_List_Req, bShowTip);
		if (bShowTip)
		{
			ShowTip();
		}
		return 1;
	}
	
	/// <summary>
	/// MainMenuManager.isCheckNewMail marks a background check for the mail badge. When it is
	/// false, the reply came from the user opening the mailbox, so the Mail panel is shown and
	/// filled.
	/// </summary>
	public static int onGetMailList(MsgMailListRep rep){
		MailDataManager.getInstance().decode(rep.mailList);
		// Without a main menu, the panel is not opened and the wait panel is not hidden by this
		// branch.
		if (MainMenuManager.instance != null && !MainMenuManager.instance.isCheckNewMail)
		{
            UIManager.instance.show("Mail", true);
			MailManager mailMgr = MailManager.Instance;
			if (mailMgr != null)
			{
				mailMgr.loadItem ();
			}
			
			HideTip();
		}

		bool bHasNewMails = MailDataManager.getInstance().hasNew();

		// The badge is refreshed on every reply, and the background-check flag is cleared so the
		// next reply opens the panel.
		if(MainMenuManager.instance != null)
		{
			MainMenuManager.instance.checkNewMail();
			if (MainMenuManager.instance.isCheckNewMail)
				MainMenuManager.instance.isCheckNewMail = false;
		}

		return 1;
	}

	//---------------------------------------------------------------------------

	public static int sendReadMail(string token, int mailId){
		// Claims a mail's attachment. The wait panel is always shown and onReadMail hides it.
		MsgReadMailReq req = new MsgReadMailReq ();
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.mailId = mailId;
		req.uid = (int)UserData.instance.guid;
		
		DebugLogSendMessage("/readMail", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/readMail", req, 
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Read_Mail_Req);
		ShowTip();
		return 1;
	}
	
	/// <summary>
	/// delMail from the reply tells the mail panel whether to remove the mail after drawing its
	/// reward, and the menu badge is then recounted.
	/// </summary>
	public static int onReadMail(MsgReadMailRep rep){
		HideTip();
		MailManager.Instance.drawMailReward(rep.mailId, rep.reward, rep.delMail);

		if(MainMenuManager.instance != null)
		{
			MainMenuManager.instance.checkNewMail();
		}
		return 1;
	}
	
	//---------------------------------------------------------------------------
	
	public static int sendRankList(string token, int type, bool bShowTip = false){
		// Sends a snapshot of the player's current standing (fight, stars, endless stage and
		// score, weapon fight, level, head, frame, vip), read from several managers at send time,
		// so the server can place the player in the requested ranking type.
		MsgRankListReq req = new MsgRankListReq ();
		req.uid = (int)UserData.instance.guid;
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.type = type;
		req.username = UserData.instance.userName;	
		req.fight = (int)UserData.instance.fighting;
		req.star = DungeonDataManager.instance.GetTotalStar();
		req.stage = (int)EndLessManager.instance.highStep;
		req.weaponFight = HeroManager.instance.getMainHero().equipmentList.GetFight();
		req.score = (int)EndLessManager.instance.highScore;
		req.level = UserData.instance.level;

        req.frame = HeadSetting.instance.myHeadFrameId;
        req.head = HeadSetting.instance.myHeadIconId;
		req.vip = (int)UserData.instance.vipLevel;

		// Rebuilds the equipment list from the main hero, one Equip per item carrying its template
		// id and enhance level.
		req.equips.Clear();
		List<EquipmentItem > equipmentList = HeroManager.instance.getMainHero().equipmentList.GetEquipment();
		foreach (EquipmentItem item in equipmentList) {
			Equip equip = new Equip();
			equip.id = (int)item.templateID;
			equip.level = (int)item.enhanceLevel;
			req.equips.Add(equip);
		}
		
		DebugLogSendMessage("/rankList", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/rankList", req, 
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Rank_List_Req, bShowTip);
		// The wait panel opens whatever bShowTip is; bShowTip only reaches the transport.
		ShowTip();
		return 1;
	}

	/// <summary>
	/// Stores the reply's name in UserData.server. The Rank panel is opened only when it is not
	/// already active, so switching ranking types inside it does not hide and re-show the whole UI.
	/// </summary>
	public static int onRankList(MsgRankListRep rep){
		UserData.instance.server = rep.name;
		RankDataManager.instance.decode(rep.rankList);
		if (!UIManager.instance.isActive ("Rank"))
		{
			UIManager.instance.hideAll();
			UIManager.instance.show("Rank", true);
		}
		if(RankUIManager.Instance != null)
		{
			RankUIManager.Instance.loadRank (rep.type);
			RankUIManager.Instance.loadOwnRank(rep.type, rep.number, rep.rank);
		}
		HideTip();
		return 1;
	}

	//---------------------------------------------------------------------------
	public static int sendDrawActivityReward(string token, int activityId){
		// No wait panel is shown for this request.
		MsgDrawActivityReq req = new MsgDrawActivityReq ();
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.activityId = activityId;
		
		DebugLogSendMessage("/drawActivity", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/drawActivity", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Draw_Activity_Req);
		
		return 1;
	}
	
	public static int onDrawActivity(MsgDrawActivityRep rep){
		return 1;
	}
	
	//---------------------------------------------------------------------------

	public static int sendAccountSwitch(string channel){
		// Asks the server which features this channel and version may use; onAccountSwitch applies
		// the answer.
		if(!GlobalData.bEnableNetwork) return 1;

		MsgAccountOnOffReq req = new MsgAccountOnOffReq ();
		req.channel = channel;
		req.version = ChannelMgr.GetInstance().versionName;

		VitHttpScript.GetInstance().request (httpHost + "/accountOnOff", req, 
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_OnOff_Req);
		return 1;
	}
	
	/// <summary>
	/// Applies the server's feature switches. Most features are enabled unconditionally; only pvp,
	/// arcade, blood, lottery and clearLevel follow the reply, and each is on only when its field
	/// equals 1.
	/// </summary>
	public static int onAccountSwitch(MsgAccountOnOffRep rep){
		Debug.Log ("onAccountSwitch:" + rep.result );
		// Records that the switch came from the server rather than from local storage.
		GlobalData.readHttpAccountSwitch = true;
		GlobalData.accountSwitch = rep.result == 1;
		if (AccountManager.instance)
			AccountManager.instance.AccountSwitch (GlobalData.accountSwitch);
		UserData.instance.resetPasswordUrl = rep.url;

		GlobalData.saveEnabled = true;
		GlobalData.mailEnabled = true;
		GlobalData.achievementEnabled = true;
		GlobalData.shopEnabled = true;
		GlobalData.signEnabled = true;
		GlobalData.activityEnabled = true;
		GlobalData.dailyTaskEnabled = true;
		GlobalData.rankEnabled = true;
		GlobalData.skillEnabled = true;
		GlobalData.equipEnabled = true;
		GlobalData.junyingEnabled = true;
		GlobalData.yuanzhengEnabled = true;
		GlobalData.takeCardEnabled = true;
		GlobalData.tujianEnabled = true;
		GlobalData.endlessEnabled = true;
        // For example, rep.pvp == 0 disables PVP while every feature set to true around it stays
        // enabled.
        GlobalData.pvpEnabled = rep.pvp == 1;
		GlobalData.levelGiftEnabled = true;
		GlobalData.vipEnabled = true;
		GlobalData.godGeneralEnabled = true;
		GlobalData.noticeEnabled = true;
		GlobalData.firstChargeEnabled = true;
		GlobalData.diamondGrowEnabled = true;
        GlobalData.diamondCardEnabled = true;
		GlobalData.arcadeEnabled = rep.arcade == 1;
		GlobalData.plunderEnabled = true;
        // Both battle display flags are driven by the same blood field.
        GlobalData.battleBlood = rep.blood == 1;
        GlobalData.battleDeadBody = rep.blood == 1;
        GlobalData.lotteryCtrl = rep.lottery == 1;

        // Like the other reply-driven flags, only the value 1 turns this on.
        GlobalData.clearLevel = rep.clearLevel == 1;

        // The ads option string is passed straight to AdsManager.
        AdsManager.instance.InitAdsOption(rep.adsOption);

		// A zero or negative value keeps the locally configured daily plunder limit.
		if (rep.plunderDailyCountMax > 0)
		{
			PlunderDataManager.instance.dailyPlunderCountMax = rep.plunderDailyCountMax;
		}
		return 1;
	}
	
	/// <summary>
	/// Sends the store receipt in the code field. No wait panel is shown.
	/// </summary>
	public static int sendVerifyItunesPurchase(string receipt){
		MsgPayAppleReq req = new MsgPayAppleReq ();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.code = receipt;
		DebugLogSendMessage("/applePay", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/applePay", req, (int)GlobalDef.MsgID.GlobalDef_MsgID_Pay_Apple_Req);
		return 1;
	}
	
	/// <summary>
	/// Only logs whether the server accepted the receipt and the pay code; no purchase state
	/// changes here.
	/// </summary>
	public static int onVerifyItunesPurchase(MsgPayAppleRep rep){
		bool result = rep.result == 1;
		string payCode = rep.payCode;
		Debug.Log ("onVerifyItunesPurchase:" + result + " ---- paycode:"+ payCode);
		return 1;
	}
	
	//---------------------------------------------------------------------------

	public static int onError(MsgErrorCodeRep rep) {
		Debug.Log("network "+rep + " code is " + rep.code+", from url : " + rep.url);
        switch (rep.code)
        {
            // The server refused a repeated sign-in.
            case 20005:
                HideTip();
                UITipManager.instance.ShowNormal("Tip_NoRepeatSign");
                break;
            // exit is the tip's confirm callback, so accepting the message quits the application.
            case 10000:
                HideTip();
                UITipManager.instance.ShowNormal("Tip_NetErrorRestart", exit);
                break;
            // Clears bOpenUI as well, so the card window is not opened later by a reply that never
            // comes.
            case 20025:
                HideTip();
                if (DiamondCardManager.instance.bOpenUI)
                {
                    DiamondCardManager.instance.bOpenUI = false;
                    UITipManager.instance.ShowNormal("Tip_GetMonthCardInfoError");
                }
                break;
            case 20027:
                HideTip();
                UITipManager.instance.ShowNormal("Tip_BuyMonthCardError");
                break;
            case 20029:
                HideTip();
                UITipManager.instance.ShowNormal("Tip_TakeMonthCardError");
                break;
            // Uses the server's text when present, otherwise a generic message built from the
            // code.
            default:
                HideTip();
                string str = rep.str;
                if (string.IsNullOrEmpty(str))
                {
                    str = "Error : " + rep.code;
                }

                // Type 0 shows a plain message, 1 quits on confirm, 2 shows a 3-second toast, and
                // unknown types fall back to a plain message.
                switch (rep.type)
                {
                    case 0:
                        UITipManager.instance.ShowNormal(str, null, null);
                        break;
                    case 1:
                        UITipManager.instance.ShowNormal(str, exit, null);
                        break;
                    case 2:
                        UITipManager.instance.ShowTip(str, 3.0f);
                        break;
                    // Types 3 to 5 show nothing. The type and the raw text, not the generated
                    // fallback, are stored for other code to read.
                    case 3:
                    case 4:
                    case 5:
                        currentErrorCode = rep.type;
                        currentErrorContent = rep.str;
                        break;
                    default:
                        UITipManager.instance.ShowNormal(str, null, null);
                        break;
                }
                break;
            }
        return 1;
    }

	/// <summary>
	/// Quit callback used by several tips. Application.Quit has no effect inside the Unity editor.
	/// </summary>
	private static void exit()
	{
		Application.Quit();
	}
	
	//---------------------------------------------------------------------------
 
	public static void sendLogin(){
		if(!GlobalData.bEnableNetwork) return;
	}

	/// <summary>
	/// The reply goes to checkEmailCallback, which registers with the email and password already
	/// held in UserData, not with this argument, so callers set those fields first.
	/// </summary>
	public static void checkEmail(string email){
		Debug.Log("checkEmail");
		Dictionary<string, string> post = new Dictionary<string, string>();
		string deviceId = GlobalFunc.getDeviceID();
		post.Add("email", email);
		post.Add("gameid", GlobalData.GAME_ID);
		// The final null is the parameter left empty by every form post in this class.
		VitHttpScript.GetInstance().request (loginHost + "/api/user/mail", post, checkEmailCallback, null);
		Debug.Log("checkEmail end");
	}

	public static bool emailIsValid(string email){
		return true;
	}
	
	/// <summary>
	/// Posts a new account to the login server. Email and password are copied into UserData before
	/// the post so registerCallback can save them with saveEmailAndPassword.
	/// </summary>
	public static void register(string email, string password){
		Debug.Log("register");
		if (!emailIsValid(email))
		{

			UITipManager.instance.ShowNormal("Tip_EmailFormatError");
		}
		else
		{
			// Form field names are the keys the login server reads.
			Dictionary<string, string> post = new Dictionary<string, string>();
			string deviceId = GlobalFunc.getDeviceID();
			post.Add("deviceid", deviceId);
			post.Add("gameid", GlobalData.GAME_ID);
			post.Add("email", email);
			post.Add("password", password);
			UserData.instance.email = email;
			UserData.instance.passWord = password;
			VitHttpScript.GetInstance().request (loginHost + "/api/user/register", post, registerCallback, null);
			ShowTip();
		}
		
		Debug.Log("register end");
	}
	
	/// <summary>
	/// Email login. Once a login has succeeded, isLogin stays true and later calls return without
	/// posting until onGetUserInfo resets it.
	/// </summary>
	public static void login(string email, string password, bool showTips = false)
	{
		// The guard only checks for an earlier success, so two calls made before the first reply
		// both post.
		if (isLogin)
			return;

		if (!emailIsValid(email))
		{
			UITipManager.instance.ShowNormal("Tip_EmailFormatError");
			return ;

		}
		Dictionary<string, string> post = new Dictionary<string, string>();
		string deviceId = GlobalFunc.getDeviceID();
		post.Add("deviceid", deviceId);
		post.Add("gameid", GlobalData.GAME_ID);
		post.Add("email", email);
		post.Add("password", password);

		// loginHandler receives the reply, and showTips is forwarded to the transport.
		VitHttpScript.GetInstance().request (loginHost + "/api/user/check", post, loginHandler, null, showTips);

	}

	//---------------------------------------------------------------------------
	
	
	public static int updateUserInfo(bool bShowTip = true){
		// Uploads the local save. Each group of UserPro keys is read from PlayerPrefsX with the
		// getter for its type and added to the matching typed list under its stored name.
		// onGetUserInfo later writes each entry back under the same key.
		if(!GlobalData.bEnableNetwork) return 1;

		// The app version is stored first so that PRO_APP_VERSION, which is sent in the string
		// list below, carries the current version.
		PlayerPrefsX.SetString(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_APP_VERSION], ChannelMgr.GetInstance().versionName);

		string token = UserData.instance.token;
		MsgInfoUpdateReq req = new MsgInfoUpdateReq ();
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.deviceid = GlobalFunc.getDeviceID();

		// Keys whose values are int arrays. Each becomes a ValueArray.
		GlobalDef.UserPro[] intAryProArr = new GlobalDef.UserPro[]{
			GlobalDef.UserPro.PRO_TRAINSKILL_LEVEL,
			GlobalDef.UserPro.PRO_MAINHERO,
			GlobalDef.UserPro.PRO_MEDICINE_BAG,
			GlobalDef.UserPro.PRO_NORMAL_BAG,
			GlobalDef.UserPro.PRO_EQUIPMENT_BAG,
			GlobalDef.UserPro.PRO_MATERIAL_BAG,
			GlobalDef.UserPro.PRO_GUIDE_DATA,
			GlobalDef.UserPro.PRO_TASK_DATAS,
			GlobalDef.UserPro.PRO_ALL_SKILL_DATA,
			GlobalDef.UserPro.PRO_CUR_USE_SKILL_DATA,
			GlobalDef.UserPro.PRO_DUNGEON,
			GlobalDef.UserPro.PRO_DUNGEON_STAR_AWARD,
			GlobalDef.UserPro.PRO_SPECIAL_DUNGEON,
			GlobalDef.UserPro.PRO_LIEUTCARD,
			GlobalDef.UserPro.PRO_ACHIEVEMENT,
			GlobalDef.UserPro.PRO_ACHIEVEMENT_NEW,
			GlobalDef.UserPro.PRO_SHOP_FASHION,
			GlobalDef.UserPro.PRO_PVP_SHOP_DATA,
			GlobalDef.UserPro.PRO_EQUIPMENT_SET_FIRST_DRAW,
			GlobalDef.UserPro.PRO_ACTIVITY,
            GlobalDef.UserPro.PRO_HAVE_MEDICINE_NUM,
            GlobalDef.UserPro.PRO_USED_MEDICINE_NUM,
            GlobalDef.UserPro.PRO_DAILY_MEDICINE_DROP_COUNT,
            GlobalDef.UserPro.PRO_EQUIPMENT_MOREDATA,
            GlobalDef.UserPro.PRO_MAINHERO_EQUIPMENT_MOREDATA,
            GlobalDef.UserPro.PRO_TREASURE,
		};
		
		// Copies the stored array element by element into the message list; an empty array is sent
		// as an empty list.
		for (int i=0; i < intAryProArr.Length; ++i) {
			ValueArray obj = new ValueArray();
			int index = (int)intAryProArr[i];
			obj.key = UserDataDef.UserProName[index];
			int[] arr = PlayerPrefsX.GetIntArray(obj.key);
			for (int j=0; j < arr.Length; ++j) {
				obj.value.Add(arr[j]);
			}
			req.arrayInfo.Add(obj);
		}

		// Keys whose values are bool arrays.
		GlobalDef.UserPro[] boolAryProArr = new GlobalDef.UserPro[]{
			GlobalDef.UserPro.PRO_LIEUTCARD_ISTIP,
			GlobalDef.UserPro.PRO_LIEUTCARD_REDPOINT
		};
		
		for (int i=0; i < boolAryProArr.Length; ++i) {
			ValueBoolAry obj = new ValueBoolAry();
			int index = (int)boolAryProArr[i];
			obj.key = UserDataDef.UserProName[index];
			bool[] arr = PlayerPrefsX.GetBoolArray(obj.key);
			for (int j=0; j < arr.Length; ++j) {
				obj.value.Add(arr[j]);
			}
			req.boolAryInfo.Add(obj);
		}

		// Keys whose values are string arrays.
		GlobalDef.UserPro[] stringAryProArr = new GlobalDef.UserPro[]{
			GlobalDef.UserPro.PRO_STATISTIC_DATA,
			GlobalDef.UserPro.PRO_SHOP_AUTO_GIFT,
		};
		
		for (int i=0; i < stringAryProArr.Length; ++i) {
			ValueStringAry obj = new ValueStringAry();
			int index = (int)stringAryProArr[i];
			obj.key = UserDataDef.UserProName[index];
			string[] arr = PlayerPrefsX.GetStringArray(obj.key);
			for (int j=0; j < arr.Length; ++j) {
				obj.value.Add(arr[j]);
			}
			req.strAryInfo.Add(obj);
		}

		// Keys with a single int value, read with GetInt.
		GlobalDef.UserPro[] intProArr = new GlobalDef.UserPro[]{
			GlobalDef.UserPro.PRO_HASDATA,
			GlobalDef.UserPro.PRO_GOLD,
			GlobalDef.UserPro.PRO_DIAMOND,
			GlobalDef.UserPro.PRO_LEVEL,
			GlobalDef.UserPro.PRO_EXP,
			GlobalDef.UserPro.PRO_VIPLEVEL,
			GlobalDef.UserPro.PRO_VIPEXP,
			GlobalDef.UserPro.PRO_NORMALCARD_TIME,
			GlobalDef.UserPro.PRO_SPECIALCARD_TIME,
			GlobalDef.UserPro.PRO_ONEFREE_USED_COUNT,
			GlobalDef.UserPro.PRO_CURFIGHT_USEGENERAL,
			GlobalDef.UserPro.PRO_HAS_NEW_GENERAL,
			GlobalDef.UserPro.PRO_EXIST_LOCAL_ACCOUNT,
			GlobalDef.UserPro.PRO_ENDLESS_HIGHSCORE,
			GlobalDef.UserPro.PRO_ENDLESS_MONSTERKILLS,
			GlobalDef.UserPro.PRO_ENDLESS_BOSSKILLS,
			GlobalDef.UserPro.PRO_ENDLESS_COUNT,
			GlobalDef.UserPro.PRO_SHOP_WEAPON,
			GlobalDef.UserPro.PRO_ENDLESS_STEP,
			GlobalDef.UserPro.PRO_TASK_DAILY_FIRST,
			GlobalDef.UserPro.PRO_FIRST_PAY,
			GlobalDef.UserPro.PRO_HEROCOUNT,
			GlobalDef.UserPro.PRO_CONVERT_CODE,
			GlobalDef.UserPro.PRO_GROWTH_GIFT,
			GlobalDef.UserPro.PRO_GOD_EQUIP_1,
			GlobalDef.UserPro.PRO_GOD_EQUIP_2,
			GlobalDef.UserPro.PRO_GOD_EQUIP_3,
			GlobalDef.UserPro.PRO_GOD_EQUIP_4,
			GlobalDef.UserPro.PRO_PVP_MONEY,
			GlobalDef.UserPro.PRO_PVP_FIGHT_TIMES,
			GlobalDef.UserPro.PRO_PVP_FIGHT_TIMES_BUY_COUNT,
			GlobalDef.UserPro.PRO_PVP_RANK_1,
			GlobalDef.UserPro.PRO_PVP_SHOP_REFRESH_COUNT,
			GlobalDef.UserPro.PRO_ACTIVITY_CHARGE_NUM,
			GlobalDef.UserPro.PRO_ACTIVITY_CONSUME_NUM,
			GlobalDef.UserPro.PRO_ACTIVITY_LOTTERY_NUM,
			GlobalDef.UserPro.PRO_ACTIVITY_SPECIAL_LOTTERY_NUM,
			GlobalDef.UserPro.PRO_ACTIVITY_FIRST_CHARGE_ACTIVITY,
			GlobalDef.UserPro.PRO_EQUIPMENT_SET_DAILY_TRIPLE_ID,
			GlobalDef.UserPro.PRO_GIFT_DIAMOND_GROWTH_LEVEL,
            GlobalDef.UserPro.PRO_DAILY_DIAMOND_DROP_COUNT,
            GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE_AWARD_IDX,
            GlobalDef.UserPro.PRO_DAILY_MEDICINE_LOTTERY_ID,
            GlobalDef.UserPro.PRO_JIEJI_MONEY,
            GlobalDef.UserPro.PRO_STAMINA,
            GlobalDef.UserPro.PRO_HEAD_ICON_ID,
            GlobalDef.UserPro.PRO_HEAD_FRAME_ID,
            GlobalDef.UserPro.PRO_PLUNDER_DAILY_COUNT,
		    GlobalDef.UserPro.PRO_CLEAR_LEVEL_COUNT, 
			GlobalDef.UserPro.PRO_CLEAR_LEVEL_INIT
		};
		
		for (int i=0; i < intProArr.Length; ++i) {
			ValueInt obj = new ValueInt();
			int index = (int)intProArr[i];
			obj.key = UserDataDef.UserProName[index];
			obj.value = PlayerPrefsX.GetInt(obj.key);
			req.intInfo.Add(obj);
		}
		
		// Keys with a single bool value.
		GlobalDef.UserPro[] boolProArr = new GlobalDef.UserPro[]{
			GlobalDef.UserPro.PRO_LIEUTCARD_REDPOINT,
			GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE_FOR_DIAMOND_DOUBLE_AWARD,
			GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE,
			GlobalDef.UserPro.PRO_EQUIPMENT_SET_FIRST_DRAW,
			GlobalDef.UserPro.PRO_DUNGEON_FIRST_SHOW_SPECIAL,
			GlobalDef.UserPro.PRO_DUNGEON_FIRST_SHOW_HARD,
			GlobalDef.UserPro.PRO_DUNGEON_DAILY_COLLECTION,
			GlobalDef.UserPro.PRO_CORNUCOPIA_DAILY_BOUGHT,
			GlobalDef.UserPro.PRO_6GIFT_DAILY_BOUGHT,
			GlobalDef.UserPro.PRO_JIEJI_FREE
		};
		
		for (int i=0; i < boolProArr.Length; ++i) {
			ValueBool obj = new ValueBool();
			int index = (int)boolProArr[i];
			obj.key = UserDataDef.UserProName[index];
			obj.value = PlayerPrefsX.GetBool(obj.key);
			req.boolInfo.Add(obj);
		}

		GlobalDef.UserPro[] stringProArr = new GlobalDef.UserPro[]{
			GlobalDef.UserPro.PRO_USERNAME,
			GlobalDef.UserPro.PRO_ONEFREE_TIMESTAMP,
			GlobalDef.UserPro.PRO_ONEFREE_TIME,
			GlobalDef.UserPro.PRO_LOTTERY_DAILY_COUNT,
			GlobalDef.UserPro.PRO_ENDLESS_DAY,
			GlobalDef.UserPro.PRO_DUNGEON_LAST_ID,
			GlobalDef.UserPro.PRO_SPECIAL_DUNGEON_LAST_ID,
			GlobalDef.UserPro.PRO_TASK_TIME,
			GlobalDef.UserPro.PRO_APP_VERSION,
			GlobalDef.UserPro.PRO_PVP_SHOP_TIME,
			GlobalDef.UserPro.PRO_EQUIPMENT_SET_DAILY_TRIPLE_TIME,
			GlobalDef.UserPro.PRO_DAILY_TIME_STAMP,
            GlobalDef.UserPro.PRO_ARCADE_DATA,
            GlobalDef.UserPro.PRO_HAVE_EXP_MEDICINE_NUM,
            GlobalDef.UserPro.PRO_DAILY_BOUGHT_SHOP_ITEM_NUM,
            GlobalDef.UserPro.PRO_ADS_DATA,
			GlobalDef.UserPro.PRO_GENERAL_STRENGTHEN
		};
		
		// A missing string key is sent as an empty string, because the empty string is passed as
		// the default.
		for (int i=0; i < stringProArr.Length; ++i) {
			ValueString obj = new ValueString();
			int index = (int)stringProArr[i];
			obj.key = UserDataDef.UserProName[index];
			string str = PlayerPrefsX.GetString(obj.key, string.Empty);
			obj.value = str;
			req.stringInfo.Add(obj);

		}

		// The message has no float list, so floats travel as strings in stringInfo. onGetUserInfo
		// recognises the same keys and parses them back, so a cost time of 12.5 goes up as "12.5"
		// and is stored again as a float.
		GlobalDef.UserPro[] floatProArr = new GlobalDef.UserPro[]{
			GlobalDef.UserPro.PRO_ENDLESS_COSTTIME,
		};
		for (int i=0; i < floatProArr.Length; ++i) {

			ValueString obj = new ValueString();
			int index = (int)floatProArr[i];
			obj.key = UserDataDef.UserProName[index];
			// The float is turned into text by string concatenation.
			obj.value = "" + PlayerPrefsX.GetFloat(obj.key);
			req.stringInfo.Add(obj);
		}
		
		// Each row holds a base UserPro index, the first numeric suffix to try and a type tag.
		// Keys are probed as base name plus suffix (suffix, suffix+1, ...) until one is missing.
		int[,] oldKeyUpdateData = new int[,]
		{

			{12, 0, PROTO_BUFF_INTARRAY},
			{27, 0, PROTO_BUFF_INTARRAY},
			{31, 1, PROTO_BUFF_INTARRAY},
		};
		// Length on a two-dimensional array counts every cell, so 9 cells divided by 3 columns
		// gives the 3 rows.
		for (int i=0; i < oldKeyUpdateData.Length/3; ++i) {
			int newIndex = oldKeyUpdateData[i,1];
			while(true)
			{
				// For the row {31, 1, ...} the loop checks the stored name plus "1", then "2", and
				// so on. The first missing suffix ends the row, so keys after a gap are not sent.
				string oldKey = UserDataDef.UserProName[oldKeyUpdateData[i,0]] + newIndex; 
				if(!PlayerPrefsX.hasKey(oldKey))
					break;

				int type  = oldKeyUpdateData[i,2];
				if(type == PROTO_BUFF_INTARRAY)
				{
					
					ValueArray obj = new ValueArray();
					obj.key = oldKey;
					int[] arr = PlayerPrefsX.GetIntArray(obj.key);
					for (int j=0; j < arr.Length; ++j) {
						obj.value.Add(arr[j]);
					}
					req.arrayInfo.Add(obj);
				}
				else if(type == PROTO_BUFF_INT)
				{
					ValueInt obj = new ValueInt();
					obj.key = oldKey;
					obj.value = PlayerPrefsX.GetInt(obj.key);
					req.intInfo.Add(obj);
				}
				else if (type == PROTO_BUFF_STRING)
				{
					
				}
				// The suffix advances for every type tag, so a row with another tag still stops at
				// the first missing key.
				newIndex ++;
			}
		}

		// gift2Key stores the list of gift ids. For each id, the matching obtained count, stored
		// under the base name plus the id, is sent as an int when it exists.
		string gift2Key = UserDataDef.UserProName [(int)GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE_AWARD_INDEX_2]
			+ GiftBagDataManager.giftArrayKey;
		List<int> split2IDList = new List<int>();
		if (PlayerPrefsX.hasKey (gift2Key))
		{
			ValueArray obj = new ValueArray();
			obj.key = gift2Key;
			int[] arr = PlayerPrefsX.GetIntArray(obj.key);
			req.arrayInfo.Add(obj);
			string giftKey = UserDataDef.UserProName [(int)GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE_AWARD_INDEX_2];
			// obj was added to the request before this loop fills obj.value, so the values end up
			// in the entry that was added.
			for (int j=0; j < arr.Length; ++j) {
				obj.value.Add(arr[j]);
				string oneKey = giftKey + arr[j];
				if(PlayerPrefsX.hasKey(oneKey))
				{
					ValueInt gift2ObtainedCount = new ValueInt ();
					gift2ObtainedCount.key = oneKey;
					gift2ObtainedCount.value = PlayerPrefsX.GetInt (oneKey);
					req.intInfo.Add (gift2ObtainedCount);
				}
			}
		}
		// Single extra count keys that are sent only when present.
		string[] singleKeys = {
			UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE_AWARD_INDEX_2] + GlobalData.PAY_ID_LEVEL_GIFT_BAG
		};
		for (int i=0; i < singleKeys.Length; ++i)
		{
			if(PlayerPrefsX.hasKey(singleKeys[i]))
			{
				ValueInt gift2ObtainedCount = new ValueInt ();
				gift2ObtainedCount.key = singleKeys[i];
				gift2ObtainedCount.value = PlayerPrefsX.GetInt (singleKeys[i]);
				req.intInfo.Add (gift2ObtainedCount);
			}
		}

		// One entry per level-gift id from the static table. Unlike the gift counts above, these
		// are sent even when the key is missing, with whatever GetInt returns for a missing key.
		int [] levelLibaos = StaticLevel_gift.Instance().allID;
		string levelGiftKeyBase = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE_AWARD_INDEX_2] 
				+ GlobalData.PAY_ID_LEVEL_GIFT_BAG + "level";
		for (int i=0; i < levelLibaos.Length; ++i) {
			ValueInt obj = new ValueInt();
			obj.key = levelGiftKeyBase + levelLibaos[i];
			obj.value = PlayerPrefsX.GetInt(obj.key);
			req.intInfo.Add(obj);
		}

		// Three statistics strings whose keys and values are produced by UDStatistics.
		req.stringInfo.Add (UDStatistics.instance.GetDataValueString ());
		req.stringInfo.Add (UDStatistics.instance.GetPayValueString ());
		req.stringInfo.Add (UDStatistics.instance.GetPrePayValueString ());


		// Stays true until onUpdateUserInfo clears it, and marks that a save upload is
		// outstanding.
		GlobalData.isSaveData = true;

		DebugLogSendMessage("/infoUpdate", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/infoUpdate", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Info_Update_Req);
		// bShowTip defaults to true, so a call with no arguments shows the wait panel.
		if (bShowTip)
		{
			ShowTip();
		}
		Debug.Log("updateUserInfo End");
		return 1;
	}
	
	/// <summary>
	/// Requests the server copy of the save, which onGetUserInfo applies. No wait panel is opened
	/// here; callers that want one show it themselves.
	/// </summary>
	public static int getUserInfo(string token){
		MsgInfoGetReq req = new MsgInfoGetReq ();
		req.token = token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.deviceid = GlobalFunc.getDeviceID();
		DebugLogSendMessage("/infoGet", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/infoGet", req, 
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Info_Get_Req);
		return 1;
	}

	/// <summary>
	/// Clears the outstanding-save flag. The success tip is skipped during bLoginEnterGame, the
	/// same phase in which ShowTip shows nothing.
	/// </summary>
	public static int onUpdateUserInfo(MsgInfoUpdateRep rep){
		HideTip();
		GlobalData.isSaveData = false;
		
		// The two flag checks below are one-shot: each flag is cleared before the call it
		// triggers.
		if (!GlobalData.bLoginEnterGame)
		{
			UITipManager.instance.ShowNormal("Tip_SaveDataSuccess", null, null);
		}
		
		// Runs unlockAccount only after the save has been acknowledged, so the data is on the
		// server before the device is released.
		if (isUnlockAccount) {
			isUnlockAccount = false;
			unlockAccount();
		}
		
		// Hands control back to the third-party login flow after its save upload.
		if (bReLoginAfterUpdateUserInfo)
		{
			bReLoginAfterUpdateUserInfo = false;
			IOSThirdpartyManager.instance.AfterUpdateUserInfo();	
		}

		return 1;
	}

    /// <summary>
    /// Asks whether this device, level and vip may upload now. OnCheckUserInfoUpload starts the
    /// full updateUserInfo only for result 1; updateUserInfo opens its own wait panel and
    /// onUpdateUserInfo hides it.
    /// </summary>
    public static int CheckUserInfoUpload()
    {
        ShowTip();
        MsgInfoUploadCheckReq req = new MsgInfoUploadCheckReq();
        req.token = UserData.instance.token;
        req.deviceid = GlobalFunc.getDeviceID();
        req.version = ChannelMgr.GetInstance().versionName;
        req.level = UserData.instance.level;
        req.vip = (int)UserData.instance.vipLevel;

        DebugLogSendMessage("/infoUploadCheck", req.token);
        VitHttpScript.GetInstance().request(httpHost + "/infoUploadCheck", req,
                                            (int)GlobalDef.MsgID.GlobalDef_MsgID_Info_Upload_Check_Req);

        return 1;
    }

    /// <summary>
    /// Any result other than 1 sends nothing further.
    /// </summary>
    public static int OnCheckUserInfoUpload(MsgInfoUploadCheckRep rep)
    {
        if (rep.result == 1)
        {
            updateUserInfo();
        }

        return 1;
    }

    /// <summary>
    /// Asks whether a server save exists and whether downloads are left today.
    /// OnCheckUserInfoDownload answers with a tip or a confirmation.
    /// </summary>
    public static int CheckUserInfoDownload()
    {
        ShowTip();
        MsgInfoDownloadCheckReq req = new MsgInfoDownloadCheckReq();
        req.token = UserData.instance.token;
        req.deviceid = GlobalFunc.getDeviceID();
        req.version = ChannelMgr.GetInstance().versionName;
        req.level = UserData.instance.level;
        req.vip = (int)UserData.instance.vipLevel;

        DebugLogSendMessage("/infoDownloadCheck", req.token);
        VitHttpScript.GetInstance().request(httpHost + "/infoDownloadCheck", req,
                                            (int)GlobalDef.MsgID.GlobalDef_MsgID_Info_Download_Check_Req);

        return 1;
    }

    /// <summary>
    /// Result 1 with infoDownloadCount above 0 asks for confirmation. Result 1 with a count of 0 or
    /// below shows the daily-limit tip, and any other result reports that there is no data.
    /// </summary>
    public static int OnCheckUserInfoDownload(MsgInfoDownloadCheckRep rep)
    {
        HideTip();
        if (rep.result == 1)
        {
            // For example, result 1 with infoDownloadCount 0 shows the daily-limit message instead
            // of the confirmation.
            if (rep.infoDownloadCount <= 0)
            {
                UITipManager.instance.ShowNormal("UI_TEXT_DOWNLOAD_DATA_NO_DAILY_COUNT");
            }
            else
            {
                UITipManager.instance.ShowAreYouSure(null, "UI_TEXT_USER_DATA_DOWNLOAD_WARNING", Confirm2Download);
            }
        }
        else
        {
            UITipManager.instance.ShowNormal("UI_TEXT_USER_DATA_DOWNLOAD_NO_DATA");
        }

        return 1;
    }

    /// <summary>
    /// Confirm callback of the download warning; it starts the download with the wait panel shown.
    /// </summary>
    public static void Confirm2Download()
    {
        DownloadUserInfo(true);
    }

	/// <summary>
	/// Starts the download that replaces all local data. It raises bRestartAfterGetUserInfo and
	/// snapshots token and guid before the request, because onGetUserInfo wipes local storage
	/// first. The third-party login passes false because it has already opened its own timeout
	/// panel.
	/// </summary>
	public static void DownloadUserInfo(bool bTip)
    {
        // Must be set before getUserInfo so the reply takes the restart path.
        bRestartAfterGetUserInfo = true;
        m_checkUserInfoNewToken = UserData.instance.token;
        m_checkUserInfoNewGuid = UserData.instance.guid;
		
		if (bTip)
		{
			ShowTip();
		}
        getUserInfo(UserData.instance.token);
    }

    /// <summary>
    /// Runs instead of SendCommonRequest when account checking is enabled, with its own 10-second
    /// checking panel.
    /// </summary>
    public static int SendAccountCheck()
    {
        UITipManager.ShowWaitPanel(null, 10.0f, "Tip_Wait_For_Checking");
        MsgAccountCheckReq req = new MsgAccountCheckReq();
        req.token = UserData.instance.token;
        req.version = ChannelMgr.GetInstance().versionName;
        req.channel = ChannelMgr.GetInstance().getChannelId();
        req.uid = (int)UserData.instance.guid;
        req.level = UserData.instance.level;

        DebugLogSendMessage("/accountCheck", req.token);
        VitHttpScript.GetInstance().request(httpHost + "/accountCheck", req,
            (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_Check_Req);
        return 1;
    }

    /// <summary>
    /// SendCommonRequest runs either way; on failure it waits until the user dismisses the warning,
    /// because it is passed as the tip's callback.
    /// </summary>
    public static int OnAccountCheck(MsgAccountCheckRep rep)
    {
        HideTip();
        if (rep.result == 1)
        {
            SendCommonRequest();
        }
        else
        {
            UITipManager.instance.ShowNormal("TIP_ACCOUNT_CHECK_WARNNING", SendCommonRequest, null);
        }

        return 1;
    }

    //---------------------------------------------------------------------------
    
    
	static private void hideAccWindow(){
		AccountManager.instance.hide ("AccountLogin");
		AccountManager.instance.show ("Account", true);
	}
	
	/// <summary>
	/// Applies a downloaded save. In the restart flow, result 0 just cancels the restart. Any other
	/// result first wipes storage and restores the snapshotted identity. Result 0 outside that flow
	/// signs the device out and shows the unlock URL. Result 1 writes every received key back with
	/// its own type and closes the account panels. Every result other than 0 then reloads local
	/// data and counts a download.
	/// </summary>
	public static int onGetUserInfo(MsgInfoGetRep rep){
		HideTip();

        // The restart checks run before the general result handling so that a refused download
        // does not trigger the sign-out below.
        if (bRestartAfterGetUserInfo)
        {
            // Returning here keeps the stored credentials and skips the unlock tip.
            if (rep.result == 0)
            {
                bRestartAfterGetUserInfo = false;
                return 0;
            }
            
            // Wipes storage before writing, so keys absent from the server save do not survive
            // from the previous account.
            PlayerPrefsX.DeleteAll();
            PlayerPrefsX.Save();

            FortressTaskManager.instance.StopTaskTimer();
            // Resetting the pooled singletons clears runtime state that was built from the old
            // data.
            MonoInstancePool.ResetAllInstance();

            // Restores the identity right after the reset, so the rest of this method uses the new
            // account.
            UserData.instance.token = m_checkUserInfoNewToken;
            UserData.instance.guid = m_checkUserInfoNewGuid;
        }

		Debug.Log ("onGetUserInfo result : " + rep.result);
		// Result 0 means the account is bound to another device: every stored credential is
		// cleared and the guid is set to 0.
		if (rep.result == 0) {
			//指定设备不能解锁
			isLogin = false;
			
			// The unlock URL normally comes from the server's url field.
			string str = rep.url;
			if(loginHost == LOCAL_TEST_LOGIN_HOST){
				str = LOCAL_TEST_UNLOCK_URL;
			}
			
			UserData.instance.unLockUrl = str;
			UserData.instance.email = string.Empty;
			UserData.instance.passWord = string.Empty;
			// The cleared values are also written to storage, so the next start does not sign in
			// with them.
			UserData.instance.guid = 0;
			PlayerPrefsX.SetInt(UserDataDef.UserProName [(int)GlobalDef.UserPro.PRO_EXIST_LOCAL_ACCOUNT], 0);
			PlayerPrefsX.SetString(UserDataDef.UserProName [(int)GlobalDef.UserPro.PRO_EMAIL], UserData.instance.email);
			PlayerPrefsX.SetString(UserDataDef.UserProName [(int)GlobalDef.UserPro.PRO_PASSWORD], UserData.instance.passWord);
			PlayerPrefsX.SetString(UserDataDef.UserProName [(int)GlobalDef.UserPro.PRO_GUID], UserData.instance.guid.ToString());
			
			// Makes the login tips panel visible before the unlock tip appears.
			SafeGameObject.SetActiveSafe(LoginUI.instance.pnlTips.gameObject, true);
			
			string Tips = TextDataManager.GetText("Tip_NeedUnlockDevice", null, TextDataManager.LANGUAGE.DEFAULT) + str;
			
			UITipManager.instance.showUnLockTipPanel (Tips, hideAccWindow);
			return 0;
		} else if (rep.result == 1) {
			//合法设备
			for (int i = 0; i < rep.arrayInfo.Count; ++i) {
				ValueArray obj = rep.arrayInfo[i];
				PlayerPrefsX.SetIntArray(obj.key, obj.value.ToArray());
				Debug.Log("pull int array data key:" + obj.key + " == value:" + obj.value.ToArray() + " len:" + obj.value.ToArray().Length);
			}
			for (int i = 0; i < rep.boolAryInfo.Count; ++i) {
				ValueBoolAry obj = rep.boolAryInfo[i];
				PlayerPrefsX.SetBoolArray(obj.key, obj.value.ToArray());
				Debug.Log("pull bool array data key:" + obj.key+ " == value:" + obj.value.ToArray() + " len:" + obj.value.ToArray().Length);
			}
			for (int i = 0; i < rep.strAryInfo.Count; ++i) {
				ValueStringAry obj = rep.strAryInfo[i];
				PlayerPrefsX.SetStringArray(obj.key, obj.value.ToArray());
				Debug.Log("pull string array data key:" + obj.key+ " == value:" + obj.value.ToArray() + " len:" + obj.value.ToArray().Length);
			}
			for (int i = 0; i < rep.intInfo.Count; ++i) {
				ValueInt obj = rep.intInfo[i];
				PlayerPrefsX.SetInt(obj.key, obj.value);
				Debug.Log("pull int data key:" + obj.key+ " ==value:" + obj.value);
			}
			for (int i = 0; i < rep.boolInfo.Count; ++i) {
				ValueBool obj = rep.boolInfo[i];
				PlayerPrefsX.SetBool(obj.key, obj.value);
				Debug.Log("pull bool data key:" + obj.key+ " ==value:" + obj.value);
			}
			// Strings whose key is one of the float keys are parsed and stored as floats; all
			// others are stored as strings.
			for (int i = 0; i < rep.stringInfo.Count; ++i) {
				ValueString obj = rep.stringInfo[i];
				bool isFloat = false;
				
				GlobalDef.UserPro[] floatProArr = new GlobalDef.UserPro[]{
					GlobalDef.UserPro.PRO_ENDLESS_COSTTIME,
				};
				
				for(int j = 0; j < floatProArr.Length; j++){
					int tmpIndex = (int)floatProArr[j];
					string tmpStr = UserDataDef.UserProName [tmpIndex];
					
					// Matches by stored key name, the same name updateUserInfo used when it sent
					// the value.
					if(tmpStr == obj.key){
						float tmpFloat = float.Parse(obj.value);
						PlayerPrefsX.SetFloat(obj.key, tmpFloat);
						Debug.Log("pull float data key:" + obj.key+ " ==value:" + obj.value);
						isFloat = true;
						break;
					}
				}
				
				
				if(isFloat)
					continue;
				
				PlayerPrefsX.SetString(obj.key, obj.value);
				Debug.Log("pull string data key:" + obj.key+ " ==value:" + obj.value);
			}
			
			// Persists the credentials, flushes storage and closes both account panels now that
			// the local copy matches the server.
			LocalData.instance().saveEmailAndPassword();
			PlayerPrefsX.Save();
			// Clears the GlobalData.isLogin flag that led loginHandler to download.
			GlobalData.isLogin = false;
			AccountManager.instance.closePanel ("AccountLogin");
			AccountManager.instance.closePanel ("Account");
		}
		// Runs for every result other than 0, including values other than 1 that skipped the copy
		// loops, and rebuilds runtime data from storage.
		LocalData.instance().readData(true);

        // Counts toward the daily download limit that OnCheckUserInfoDownload checks.
        UserData.AddDailyDownloadUserDataCount();
        // Second half of the restart: the identity is written again because readData may have
        // reloaded the stored, older values, and then it is saved.
        if (bRestartAfterGetUserInfo)
        {
            bRestartAfterGetUserInfo = false;
            
            UserData.instance.token = m_checkUserInfoNewToken;
            UserData.instance.guid = m_checkUserInfoNewGuid;
            LocalData.instance().saveGuidAndToken();
            
            IOSThirdpartyManager.instance.SetPlayerInfo();
            // Asks again for the shop versions, because the wipe cleared the locally stored shop
            // state.
            sendShopVersionRequest ();

            // Enters the game from the login screen when it exists; otherwise it loads the menu
            // scene.
            if(LoginUI.instance != null) {
                LoginUI.instance.EnterGame();
            } else {
                SceneCtrl.ToMenu();
            }
        }

		return 1;
	}
	
	/// <summary>
	/// Asks the server to move data from the account behind oldToken to the current token.
	/// onSwitchAccount handles the reply.
	/// </summary>
	public static int switchAccount(string oldToken){
		MsgAccountShiftReq req = new MsgAccountShiftReq ();
		req.oldToken = oldToken;
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		DebugLogSendMessage("/accountShift", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/accountShift", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_Shift_Req);
		return 1;
	}

	/// <summary>
	/// On success it saves the new identity and uploads the local save; on failure it shows a tip.
	/// </summary>
	public static int onSwitchAccount(MsgAccountShiftRep rep){
		Debug.Log("onSwitchAccount" + rep.result);
		if (rep.result)
		{
			LocalData.instance().saveGuidAndToken();
			updateUserInfo();
		}
		else
		{
			UITipManager.instance.ShowNormal("Tip_SwitchAccountFailed");
		}
		
		// Runs in both cases, so background data is always refreshed after the attempt.
		SendCommonRequest();
		HideTip();
		return 1;
	}
	
	
	//---------------------------------------------------------------------------
	
	public static int lockAccount(){
		// Binds the current account to this device id. The reply is only logged.
		MsgAccountBindReq req = new MsgAccountBindReq ();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.deviceid = GlobalFunc.getDeviceID();
		DebugLogSendMessage("/accountBind", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/accountBind", req, 
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_Bind_Req);
		return 1;
	}
	
	/// <summary>
	/// Only logs the result; nothing else changes.
	/// </summary>
	public static int onLockAccount(MsgAccountBindRep rep){
		Debug.Log ("onLockAccount:" + rep.result );
		return 1;
	}
	
	//---------------------------------------------------------------------------
	
	public static int unlockAccount(){
		// Releases the device binding. GlobalData.isUnlock stays true until the reply arrives.
		MsgAccountClearReq req = new MsgAccountClearReq ();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.deviceid = GlobalFunc.getDeviceID();
		DebugLogSendMessage("/accountClear", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/accountClear", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Account_Clear_Req);
		ShowTip();
		// Set after the request is issued and cleared at the top of onUnlockAccount.
		GlobalData.isUnlock = true;
		return 1;
	}
	
	/// <summary>
	/// On success it clears heroes and all storage, closes the unlock panel and quits, so the next
	/// start begins without an account. On failure it shows a tip.
	/// </summary>
	public static int onUnlockAccount(MsgAccountClearRep rep){
        GlobalData.isUnlock = false;
		Debug.Log("onUnlockAccount:" + rep.result);
		if (rep.result)
		{
			HeroManager.instance.clear();
			HeroManager.instance.setMainHero(null);
			// Wipes storage before quitting; without this the released account would be signed in
			// again at the next start.
			PlayerPrefsX.DeleteAll();
			PlayerPrefsX.Save();
			AccountManager.instance.closePanel("AccountUnlock");
			Application.Quit();
		}
		else
		{
			UITipManager.instance.ShowNormal("Tip_UnlockAccountFailed");
		}
		HideTip();
		return 1;
	}	
	
	//---------------------------------------------------------------------------
	
	public static void loginGuest(){
		// Guest login by device id. The reply goes to loginGuestCallback2, not loginGuestCallback.
		if(!GlobalData.bEnableNetwork) return;
		
		ShowTip();
		Dictionary<string, string> post = new Dictionary<string, string>();
		string deviceId = GlobalFunc.getDeviceID();
		post.Add("gameid", GlobalData.GAME_ID);
		post.Add("deviceid", deviceId);
		// The wait panel opened above is hidden by loginGuestCallback2.
		VitHttpScript.GetInstance().request (loginHost + "/api/user/guest", post, loginGuestCallback2, null);
	}

	/// <summary>
	/// Compares the returned uid with the stored one: a different uid downloads that account's save
	/// with the new token, and the same uid uploads the local save. The identity is stored after
	/// that choice.
	/// </summary>
	public static void loginGuestCallback(JSONNode args) {
		Debug.Log("login guest call back");
		isLogin = true;
		JSONClass tab = args["account"].AsObject;
		string token = tab["token"].ToString();
		long oldGuid = UserData.instance.guid;
		// The uid is read as an int and widened to long.
		long guid = tab["uid"].AsInt;
		if(oldGuid != guid){
			getUserInfo(token);
		} else {
			updateUserInfo();
		}
		Debug.Log("uid:" + guid);
		UserData.instance.token = token;
		UserData.instance.guid = guid;
		LocalData.instance().saveGuidAndToken();
		// A guest without a name takes the uid text as its user name, and the name is saved
		// immediately.
		if(UserData.instance.userName == string.Empty){
			UserData.instance.userName = (string)tab["uid"];
			LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_USERNAME);
		}
		SendCommonRequest();
		
	}
	
	/// <summary>
	/// Stores the returned guest identity without comparing it to the old one, then runs the
	/// account check or the background batch depending on GlobalData.bUseAccountCheck.
	/// </summary>
	public static void loginGuestCallback2(JSONNode args) {
		Debug.Log("login guest 2 call back");
		HideTip();
		JSONClass tab = args["account"].AsObject;
		string token = tab["token"].ToString();
		long oldGuid = UserData.instance.guid;
		long guid = tab["uid"].AsInt;

		Debug.Log("uid:" + guid);
		UserData.instance.token = token;
		UserData.instance.guid = guid;
		LocalData.instance().saveGuidAndToken();
		if(UserData.instance.userName == string.Empty) {
			UserData.instance.userName = (string)tab["uid"];
			LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_USERNAME);
		}
        // With account checking on, SendCommonRequest runs only after OnAccountCheck.
        if (GlobalData.bUseAccountCheck)
        {
            SendAccountCheck();
        }
        else
        {
            SendCommonRequest();
        }

        
		LoginUI.RefreshInfo();
	}

	
	//---------------------------------------------------------------------------
	
	public static void loginCallback(JSONNode args) {
		Debug.Log("login call back");
		JSONClass tab = args["account"].AsObject;
		UserData.instance.token = tab["token"].ToString();
		isLogin = true;
		UserData.instance.guid = (long)tab["uid"].AsInt;
		Debug.Log("uid:" + UserData.instance.guid);
		// The guid is written as text, matching how onGetUserInfo stores it.
		PlayerPrefsX.SetString(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_TOKEN], UserData.instance.token);
		PlayerPrefsX.SetString(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_GUID], "" + UserData.instance.guid);
		if(UserData.instance.userName == string.Empty){
			UserData.instance.userName = (string)tab["uid"];
			LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_USERNAME);
		}
		
		SendCommonRequest();
		
	}

	/// <summary>
	/// Reply to checkEmail. The login server's result flag decides whether registration goes ahead.
	/// </summary>
	public static void checkEmailCallback(JSONNode args){
		bool tab = args["result"].AsBool;
		Debug.Log("checkEmailCallback:" + tab);
		//tab 为true表示邮箱可用。 为false表示已经被占用
		if(tab)
		{
			// Uses the email and password kept in UserData, which must have been set before
			// checkEmail was called.
			register(UserData.instance.email, UserData.instance.passWord);
		}
		else
		{
			UITipManager.instance.ShowNormal("Tip_EmailUsed");
		}
	}
	
	/// <summary>
	/// Finishes registration: it stores the new identity and credentials, then moves or binds data
	/// depending on whether a token existed before.
	/// </summary>
	public static void registerCallback(JSONNode args){
		Debug.Log("register callback");
		// Captured before the token is overwritten, because switchAccount needs the previous one.
		string old_token = UserData.instance.token;
		JSONClass tab = args["account"].AsObject;
		UserData.instance.guid = (long)tab["uid"].AsInt;
		UserData.instance.token = tab["token"].ToString();
		isLogin = true;
		
		Debug.Log("registerCallback uid:" + UserData.instance.guid);
		LocalData.instance().saveEmailAndPassword();
		LocalData.instance().saveGuidAndToken();
		// A non-empty previous token (for example a guest session) moves that account's data to
		// the new account; otherwise the device is simply bound.
		if(old_token.Length > 0){
			switchAccount(old_token);
		} else {
			lockAccount();
		}
		
		AccountManager.instance.closePanel ("AccountLogin");
		
		AccountManager.instance.closePanel ("Account");
		
		UITipManager.instance.ShowNormal("Tip_RigestSuccess");
	}

	/// <summary>
	/// Email login reply: it stores the identity, then picks the sync direction from
	/// GlobalData.isLogin. True downloads the server save, which onGetUserInfo applies before
	/// clearing the flag; false uploads the local save.
	/// </summary>
	public static void loginHandler(JSONNode args) 
	{
		JSONClass tab = args["account"].AsObject;
		UserData.instance.token = tab["token"].ToString();
		isLogin = true;
		UserData.instance.guid = (long)tab["uid"].AsInt;
		Debug.Log("loginHandler uid:" + UserData.instance.guid);
		LocalData.instance().saveGuidAndToken();
		
		// The first two branches together cover both values of GlobalData.isLogin.
		if (GlobalData.isLogin)
		{
			getUserInfo(UserData.instance.token);
		}
		else if (!GlobalData.isLogin)
		{
			updateUserInfo();
		}
		else if(GlobalData.isSaveData)
		{
			updateUserInfo();
		}
		else if(GlobalData.isUnlock)
		{
			unlockAccount();
		}
		
		SendCommonRequest();
	}
	
	//---------------------------------------------------------------------------
	
	public static int sendGiftBagRequest(){
		// Requests the gift bag list for this channel, language and pay country.
		MsgGiftListReq req = new MsgGiftListReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.language = TextDataManager.GetLanguage();
		req.payCountry = TextDataManager.PayCountry;
		
		DebugLogSendMessage("/giftList", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/giftList", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Gift_List_Req);
		return 1;
	}
	
	/// <summary>
	/// Stores the list, then makes the shop rebuild its gift entries from it.
	/// </summary>
	public static int onGetGiftBagData(MsgGiftListRep rep){
		GiftBagDataManager.instance.GetData (rep);
		ShopManager.instance.LoadGiftData ();
		return 1;
	}

	//---------------------------------------------------------------------------

	
	public static int sendShopVersionRequest(){
		// Sends no token, only channel and version.
		MsgShopVersionReq req = new MsgShopVersionReq();
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.version = ChannelMgr.GetInstance().versionName;
		
		VitHttpScript.GetInstance().request (httpHost + "/shopVersion", req, 
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Shop_Version_Req);
		return 1;
	}
	
	/// <summary>
	/// The shop has two sections, each with its own version. A section is fetched only when
	/// CheckShopVersion reports a change, and the requested version is remembered first. For
	/// example, a changed note version with an unchanged shop version sends one /shop request of
	/// type SHORTMSG.
	/// </summary>
	public static int onGetShopVersion(MsgShopVersionRep rep){
		bool needSendGetShopData = ShopManager.instance.CheckShopVersion(GlobalDef.ShopIndex.SHORTMSG, rep.note);
		if (needSendGetShopData)
		{
			ShopManager.instance.requestNoteVersion = rep.note;
			sendShopDataRequest(GlobalDef.ShopIndex.SHORTMSG);
		}
		
		// Same check for the preferential section, against rep.shop.
		needSendGetShopData = ShopManager.instance.CheckShopVersion(GlobalDef.ShopIndex.PREFERENTIAL, rep.shop);
		if (needSendGetShopData)
		{
			ShopManager.instance.requestShopVersion = rep.shop;
			sendShopDataRequest(GlobalDef.ShopIndex.PREFERENTIAL);
		}


		return 1;
	}
	
	/// <summary>
	/// Fetches one shop section; the type sent comes back in the reply.
	/// </summary>
	public static int sendShopDataRequest(GlobalDef.ShopIndex payType){
		MsgShopReq req = new MsgShopReq();
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.version = ChannelMgr.GetInstance().versionName;
		req.type = (int)payType;
		req.language = TextDataManager.GetLanguage();
		req.payCountry = TextDataManager.PayCountry;
		
		VitHttpScript.GetInstance().request (httpHost + "/shop", req, 
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Shop_Req);
		
		return 1;
	}
	
	/// <summary>
	/// rep.type tells ShopManager which section the list belongs to.
	/// </summary>
	public static int onGetShopData(MsgShopRep rep){

		ShopManager.instance.GetDataFromNet (rep.type, rep.shopList);
		return 1;
	}

	//---------------------------------------------------------------------------
	
	public static int sendStatisticsRequest(){
		// Reports selected stored values, every UDStatistics counter and the pay summaries.
		// onStatistic compares the returned version.
		MsgUserMonitorReq req = new MsgUserMonitorReq();
		req.uid = (int)UserData.instance.guid;
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.deviceid = GlobalFunc.getDeviceID();
		req.channel = ChannelMgr.GetInstance().getChannelId();
		
		// Maps literal storage key names to a kind code: 0 is int, 1 is int array and 3 is string.
		// The switch below has no case for other codes, so such keys would not be sent.
		Dictionary<string, int> dic_str = new Dictionary<string, int>{
			{"userName", 3},
			{"mainHero", 1},
			{"gold", 0},
			{"diamond", 0},
			{"level", 0},
			{"vipLevel", 0},
			{"dungeon_last_id", 3},
			{"dungeon_star_award", 0},
			{"special_dungeon_last_id", 3},
			{"pro_endLess_step", 0},
			{"endless_highscore", 0},
			{"endless_monsterkills", 0},
			{"endless_bosskills", 0},
			{"buy_god_equip_1", 0},
			{"buy_god_equip_2", 0},
		};
		foreach(KeyValuePair<string, int> kvp in dic_str)
		{
			string str = kvp.Key;
			int value = kvp.Value;
			// For example, "mainHero" has code 1 and is read with GetIntArray into a ValueArray.
			switch(value)
			{
			case 0:
			{
				ValueInt obj;
				obj = new ValueInt();
				obj.key = str;
				obj.value = PlayerPrefsX.GetInt(str);
				req.intInfo.Add(obj);
			}
				break;
			case 1:
			{
				ValueArray obj;
				obj = new ValueArray();
				obj.key = str;
				int[] arr = PlayerPrefsX.GetIntArray(str);
				for (int i=0; i < arr.Length; ++i) {
					obj.value.Add(arr[i]);
				}
				req.arrayInfo.Add(obj);
			}
				break;
			case 3:
			{
				ValueString obj;
				obj = new ValueString();
				obj.key = str;
				obj.value = PlayerPrefsX.GetString(str, string.Empty);
				req.stringInfo.Add(obj);
			}
				break;
			}
		}

		// Every value of the DataKey enum is sent under its enum name with its current count.
		UDStatistics.DataKey[] intKeyArr = KMTools.EnumConvertArray<UDStatistics.DataKey>();
		foreach (UDStatistics.DataKey key in intKeyArr) {
			string keyStr = key.ToString ();
			int val = UDStatistics.GetValue (key);

			ValueInt obj = new ValueInt();
			obj.key = keyStr;
			obj.value = val;

			req.intInfo.Add (obj);
		}

		// The pay summaries are added only when non-empty.
		string userPayMsg = UDStatistics.instance.GetPayJson ();
		if (userPayMsg != string.Empty) {
			ValueObject obj = new ValueObject ();
			obj.key = "UserPayInfo";
			obj.value = userPayMsg;
			req.objInfo.Add (obj);
		}

		string iosUserPayMsg = UDStatistics.instance.GetPrePayJson ();
		if (iosUserPayMsg != string.Empty) {
			ValueObject obj = new ValueObject ();
			obj.key = "UserIOSPrePayInfo";
			obj.value = iosUserPayMsg;
			req.objInfo.Add (obj);
		}
		
		DebugLogSendMessage("/userMonitor", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/userMonitor", req, 
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_User_Monitor_Req);
		return 1;
	}
	
	/// <summary>
	/// A changed statistic version is stored and triggers sendUpdateConfigRequest; an equal version
	/// does nothing.
	/// </summary>
	public static int onStatistic(MsgUserMonitorRep rep){
		int ret_version = rep.version;
		if(ret_version != UserData.instance.statisticVersion){
			UserData.instance.statisticVersion = ret_version;
			sendUpdateConfigRequest();
		}
			
		return 1;
	}
	
	public static int sendUpdateConfigRequest(){
		return 0;
	}
	
	public static int onUpdateConfig(MsgMonitorConfigRep rep){
		string str = rep.config;

		JSONNode node = JSON.Parse (str);
		JSONArray arr = node.AsArray;
		if (arr != null)
		{
			for (int i = 0; i < arr.Count; ++i) {
				JSONClass json = arr [i].AsObject;
			}
		}
		return 1;
	}
	
	
	//---------------------------------------------------------------------------
	
	public static int sendNotificationRequest(bool show = false){
		// The show flag is stored in UINotice after the request is issued, and onNotificationReply
		// reads it.
		if(!GlobalData.bEnableNetwork) return 1;
		MsgNoticesReq req = new MsgNoticesReq();
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.version = ChannelMgr.GetInstance().versionName;
		VitHttpScript.GetInstance().request(httpHost + "/notices", req, (int)GlobalDef.MsgID.GlobalDef_MsgID_Notices_Req, show);
		// Remembers whether the user asked to see the notice or it is a background fetch.
		UINotice.showNotice = show;
		return 1;
	}
	
	/// <summary>
	/// Stores the notice text and time. An explicit request opens the panel and records the time as
	/// seen; otherwise a menu badge is raised when the time differs from the last seen time.
	/// </summary>
	public static int onNotificationReply(MsgNoticesRep rep){
		string str = rep.notices;
		UINotice.noticeContent = str;
		UINotice.noticeTime = rep.time;
		// The flag set by sendNotificationRequest picks between showing the notice now and only
		// marking it as new.
		if (UINotice.showNotice)
		{
            UIManager.instance.show("NoticePanel", true);
			PlayerPrefsX.SetString ("NoticeTime",rep.time);
		}
		else if(MainMenuManager.instance != null)
		{
			// A missing stored time counts as unseen, so the first notice always raises the badge.
			if (!PlayerPrefsX.hasKey("NoticeTime") || PlayerPrefsX.GetString("NoticeTime", string.Empty) != rep.time)
			{
                MainMenuManager.instance.setNewMsg(36, UINotice.isNew);
			}
		}
		return 1;
	}
	
	//---------------------------------------------------------------------------

	public static void SendGetUserPayWaysRequest()
	{
		// Fetches the pay methods offered to this device. Without a device id nothing is sent.
		string id = AndroidScript.instance.getBIDeviceId();
		if (string.IsNullOrEmpty(id))
		{
			return ;
		}
		// Builds the query as "devid=" followed by the id.
		string param = "devid=" + id;
		Debuger.Log(param);
		// The secret key is appended only to the text being hashed, never to the URL.
		string pre = param + "&secret_key=" + PAY_SECRET_KEY;
		string signCode = PlayerPrefsX.Md5Sum(pre);
		// The signature is the lower-case MD5 of the query plus the secret, appended as "&sign=".
		// The server can recompute it from the device id.
		string str = param + "&sign=" + signCode.ToLower();

		string url = "http://203.0.113.31:8085/pay.php?";
		url += str;
		Debuger.Log(url);
		// Plain GET with a JSON callback; false is passed as the last argument.
		VitHttpScript.GetInstance().httpGet(url, OnGetUserPayWays,false);


	}

	/// <summary>
	/// Passes the JSON reply straight to the shop for parsing.
	/// </summary>
	public static void OnGetUserPayWays(JSONNode args)
	{
		Debuger.Log(args.ToString());

		ShopManager.instance.ParseUserPayWays(args);
	}
	
	//---------------------------------------------------------------------------

	public static void SendGetPVPListReq()
	{
		// Sends a snapshot of the player's PVP strength: main hero data with tag 1, the general
		// with tag 2, the worn fashion and the treasures.
		ShowTip();
		MsgGetPVPListReq req = new MsgGetPVPListReq();
		req.token = MonoInstancePool.getInstance<UserData>().token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.name = MonoInstancePool.getInstance<UserData>().userName;
		req.fightPower = MonoInstancePool.getInstance<HeroManager>().getMainHero().calcFight();
		
		req.vip = (int)UserData.instance.vipLevel;
		req.head = HeadSetting.instance.myHeadIconId;
		req.frame = HeadSetting.instance.myHeadFrameId;
		req.selfData = PVPRankData._instance.getData(MonoInstancePool.getInstance<HeroManager>().getMainHero(), 1);
		req.generalData = PVPRankData._instance.getData(MonoInstancePool.getInstance<HeroManager>().getGeneralHero(), 2);
        // A player without a dressed fashion sends 0 here, while GetSelfPlunderData uses -1 for
        // the same case.
        FashionData dd = FashionManager.instance.GetCurDressedFashion();
        if (dd == null)
        {
            req.fashion = 0;
        }
        else
        {
            req.fashion = dd.templateID;
        }
		
		// Copies the treasure ids one by one into the message list.
		req.treasureList.Clear();
		List<int> tList = TreasureManager.instance.GetMyTreasureList();
		for (int i = 0; i < tList.Count; ++i)
		{
			req.treasureList.Add(tList[i]);
		}
		
		DebugLogSendMessage("/getPVP", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/getPVP", req,
			(int)GlobalDef.MsgID.GlobalDef_MsgID_Get_PVP_List_Req);
	}

	/// <summary>
	/// Decodes the opponent list, opens the PVP screen and applies the server's formula parameters
	/// as key/value pairs.
	/// </summary>
	public static int OnGetPVPListRep(MsgGetPVPListRep rep)
	{
		HideTip();
		PVPRankData._instance.decodeList(rep);
		UIManager.instance.hideAll();
        UIManager.instance.show("PVP_UI", true);

		// Each pair sets one PVP formula parameter through HeroManager.
		for (int i = 0; i < rep.pars.Count; ++i)
		{
			int per = rep.pars[i].key;
			int val = rep.pars[i].value;
			HeroManager.SetPVPFormulaParam(per,val);
		}
		return 1;
	}
	
	/// <summary>
	/// Starts a fight against the chosen opponent. The reply carries the opponent's full data.
	/// </summary>
	public static void SendStartPVPFightReq(int other_guid)
	{
		ShowTip();
		MsgStartFightReq req = new MsgStartFightReq();
		req.token = MonoInstancePool.getInstance<UserData>().token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.other_guid = other_guid;
		
		DebugLogSendMessage("/startPVPFighting", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/startPVPFighting", req,
			(int)GlobalDef.MsgID.GlobalDef_MsgID_Start_PVP_Fighting_Req);
	}
	
	/// <summary>
	/// Builds both enemy HeroData objects, links the general to the hero and refreshes base
	/// properties before current ones, then hands them to PVPManager and switches to the PVP scene.
	/// </summary>
	public static int OnStartPVPFightRep(MsgStartFightRep rep)
	{
		HideTip();
		PVPRankData._instance.SetOtherTreasureList(rep.treasureList);
		HeroData data;
		HeroData dataG;
		data = PVPRankData._instance.decodeHeroData(rep.hero, enCharacterType.CHAR_TYPE_ENEMY_PLAYER);
		dataG = PVPRankData._instance.decodeHeroData(rep.generalHero, enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT);
		// The general is linked before the refresh calls.
		data.general = dataG;
		// Base properties are refreshed before current ones, for the general and for the hero.
		dataG.refreshProperty();
		data.refreshProperty();
        data.refreshCurProperty();
        dataG.refreshCurProperty();

		PVPManager.instance.SetData(data, dataG, 0);
		// The fight is counted when it starts, before any result. For example, 3 remaining becomes
		// 2 and shows "2/5", and the new count is saved at once.
		PVPRankData._instance.fightTimes--;
		PVPUIManager._instance.times.text = "" + PVPRankData._instance.fightTimes + "/5";

		PlayerPrefsX.SetInt (UserDataDef.UserProName [(int)GlobalDef.UserPro.PRO_PVP_FIGHT_TIMES], PVPRankData._instance.fightTimes);
		SceneCtrl.ToPVP();
		return 1;
	}
	
	/// <summary>
	/// Reports the result of a PVP fight to the server.
	/// </summary>
	public static void SendEndFightReq(bool res)
	{
		ShowTip();
		MsgEndFightReq req = new MsgEndFightReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		// The bool is sent as 1 for a win and 0 for a loss.
		if (res)
		{
			req.res = 1;
		}
		else
		{
			req.res = 0;
		}
		
		DebugLogSendMessage("/endPVPFighting", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/endPVPFighting", req,
			(int)GlobalDef.MsgID.GlobalDef_MsgID_End_PVP_Fighting_Req);
	}
	
	/// <summary>
	/// Reuses decodeList to refresh rankings from the end-of-fight reply, then starts the level-up
	/// panel when it exists.
	/// </summary>
	public static int OnEndPVPFightRep(MsgEndFightRep rep)
	{

		// Tests the instance with Unity's object truthiness, which is false for destroyed objects
		// too.
		if (PVPRankData._instance)
			PVPRankData._instance.decodeList(rep);

		HideTip();
		// The panel is initialised with true and two zeros.
		if(PVPUILevelUP._instance != null) 
			PVPUILevelUP._instance.init(true, 0, 0);
		return 1;
	}

	/// <summary>
	/// Fetches the arcade ranking; the reply opens the arcade UI only when bEnterArcadeUI was set.
	/// </summary>
	public static void SendGetArcadeRankReq()
	{
		if(!GlobalData.bEnableNetwork) return;

		ShowTip();
		MsgArcadeRankReq req = new MsgArcadeRankReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.vip = (int)UserData.instance.vipLevel;
		req.name = UserData.instance.userName;

		DebugLogSendMessage("/arcadeRank", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/arcadeRank", req,
			(int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Arcade_Rank_Req);
	}

	/// <summary>
	/// Parses the ranking into ArcadeRankManager.
	/// </summary>
	public static int OnGetArcadeRankRep(MsgArcadeRankRep rep)
	{
		HideTip();
		ArcadeRankManager.Instance().ParseNetData(rep);
		// The UI is opened once per request, and the flag is cleared before opening.
		if (ArcadeRankManager.Instance().bEnterArcadeUI)
		{
			ArcadeRankManager.Instance().bEnterArcadeUI = false;
            UIManager.instance.show("UI_JieJiManager", true);
		}

		return 1;
	}
	
	/// <summary>
	/// Asks whether the daily reset has already been applied. isCardInfo stays true until the
	/// reply.
	/// </summary>
	public static void SendDailyTimeStampReq()
	{
		isCardInfo = true;
		MsgCardReq req = new MsgCardReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.uid = (int)UserData.instance.guid;
		
		DebugLogSendMessage("/cardInfo", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/cardInfo", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Card_Req);
	}
	
	/// <summary>
	/// Clears the outstanding flag. A reply with refreshed equal to 0 means the local daily
	/// timestamp must be renewed.
	/// </summary>
	public static int OnDailyTimeStampRep(MsgCardRep rep)
	{
		isCardInfo = false;
		// For example, refreshed 0 refreshes and saves the timestamp, while refreshed 1 leaves it
		// unchanged.
		bool bDirty = rep.refreshed == 0 ? true : false;
		if (bDirty)
		{
			UserData.instance.RefreshDailyTimeStamp ();
			UserData.instance.UpdateLocalDailyTimeStamp();
		}
		return 1;
	}
	
	//----------------------------------------------
	public static void SetGameServer(string serverIp)
	{
		// Replaces only the game host. The value is used as a complete base URL, so it needs
		// scheme and port and no trailing slash.
		httpHost = serverIp;
	}
	
	//----------------------------------------------

	public static void SendGetDiamondCardInfoReq()
	{
        // The wait panel appears only when the request was started by opening the card window.
        if (DiamondCardManager.instance.bOpenUI)
        {
            ShowTip();
        }
		MsgGetMonthCardsReq req = new MsgGetMonthCardsReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		
		DebugLogSendMessage("/getMonthCard", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/getMonthCard", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Month_Cards_Req);
	}
	
	/// <summary>
	/// Marks the card button and main UI for redraw, then applies each card. If the window was
	/// being opened it is shown once and the flag is cleared.
	/// </summary>
	public static int OnGetDiamondCardInfoRep(MsgGetMonthCardsRep rep)
	{
		// The two dirty flags make the UI redraw from the new card data.
		DiamondCardManager.instance.bBtnDirty = true;
		DiamondCardManager.instance.bMainUIDirty = true;

		for (int i = 0; i < rep.cards.Count; ++i)
		{
			MonthCard card = rep.cards[i];
			DiamondCardManager.instance.SetData(card);
		}
        // bOpenUI is also cleared by onError for code 20025, so the window opens only on success.
        if (DiamondCardManager.instance.bOpenUI)
        {
            HideTip();
            DiamondCardManager.instance.bOpenUI = false;
            FuncWindowControl.Show(GlobalDef.UIState.UI_DIAMOND_CARD);
        }

		return 1;
	}

	/// <summary>
	/// Buys a card of the given type. The reply carries that card's new state.
	/// </summary>
	public static void SendBuyDiamondCardReq(GlobalDef.DiamondCardType _type)
	{
		ShowTip();
		MsgBuyMonthCardReq req = new MsgBuyMonthCardReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.type = (int)_type;
		
		DebugLogSendMessage("/buyMonthCard", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/buyMonthCard", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Buy_Month_Card_Req);
	}
	
	/// <summary>
	/// Applies the returned card state, then reports the purchase for that card's type.
	/// </summary>
	public static int OnBuyDiamondCardRep(MsgBuyMonthCardRep rep)
	{
		HideTip();
		DiamondCardManager.instance.bBtnDirty = true;
		DiamondCardManager.instance.bMainUIDirty = true;
		
		MonthCard serverData = rep.cardInfo;
		DiamondCardManager.instance.SetData(serverData);
		int type = serverData.cardType;
		DiamondCardManager.instance.BuySuccess(type);

		return 1;
	}
	
	/// <summary>
	/// Claims today's gift of a card type, posted to the take-gift path with the take-gift request
	/// id.
	/// </summary>
	public static void SendDailyTakeDiamondCardReq(GlobalDef.DiamondCardType _type)
	{
		ShowTip();
		MsgBuyMonthCardReq req = new MsgBuyMonthCardReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.type = (int)_type;
		
		DebugLogSendMessage("/takeMonthCardGift", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/takeMonthCardGift", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Take_Month_Card_Gift_Req);
	}
	
	/// <summary>
	/// Applies the returned card state, then records today's claim for that type.
	/// </summary>
	public static int OnDailyTakeDiamondCardRep(MsgTakeMonthCardGiftRep rep)
	{
		HideTip();

		DiamondCardManager.instance.bBtnDirty = true;
		DiamondCardManager.instance.bMainUIDirty = true;
		
		MonthCard serverData = rep.cardInfo;
		DiamondCardManager.instance.SetData(serverData);
		int type = serverData.cardType;
		DiamondCardManager.instance.TakeDaily(type);
		
		return 1;
	}
	
	/// <summary>
	/// Reports a completed payment with the goods, price and vip level.
	/// </summary>
	public static void SendPayRecord(string _payType, string _goodsId, string _goodsName, float money)
	{
		if(!GlobalData.bEnableNetwork) return;

		MsgPayRecordReq req = new MsgPayRecordReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.payType = _payType;
		// The order id is the current time in milliseconds, so two records created in the same
		// millisecond share an id.
		req.orderId = GlobalFunc.getNowTimestampMilliseconds().ToString();
		req.goodsId = _goodsId;
		req.name = _goodsName;
		req.money = money;
		req.vip = (int)UserData.instance.vipLevel;
		
		DebugLogSendMessage("/payInfo", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/payInfo", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Pay_Record_Req);
	}
	
	public static int OnPayRecordRep(MsgPayRecordRep rep)
	{
		return 1;
	}

	/// <summary>
	/// Sends a feedback question with the device model, operating system and screen size.
	/// </summary>
	public static void SendFeedback(int type, string content)
	{
		if(!GlobalData.bEnableNetwork) return;

		Debug.Log ("send feedback");
		MsgContactReq req = new MsgContactReq();
		req.token = UserData.instance.token;
		ChannelMgr target = ChannelMgr.GetInstance();
		req.channel = target.getChannelId();
		req.version = target.versionName;
		req.device = SystemInfo.deviceName;
		req.OSName = SystemInfo.operatingSystem;
		req.OSVersion = SystemInfo.operatingSystem;
		// The screen size is written as width, "x", height, for example "1920x1080".
		req.resolution = Screen.width + "x" + Screen.height;
		req.type = type;
		req.question = content;
		
		DebugLogSendMessage("/contact", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/contact", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Contact_Req);
	}

	public static int OnFeedback(MsgContactRep rep)
	{
		Debug.Log ("on feedback");
		return 1;
	}
	
	/// <summary>
	/// Uploads the arcade result. When the battle tip UI exists, a wait panel with a retry prompt
	/// is shown.
	/// </summary>
	public static void SendArcadeUpdateData()
	{
		if(!GlobalData.bEnableNetwork) return;

        // The wait panel is only shown when the battle tip UI exists; without it the request is
        // sent silently.
        if (UIBattleTip.instance != null)
        {
            // Removes the current UITipManager when it is not the battle tip's own, so the wait
            // panel is created on the right one.
            if (UIBattleTip.instance.commonTip != UITipManager.instance)
            {
                UITipManager.RemoveSelf();
            }
            isArcadeUpdate = true;
            // After 10 seconds without a reply, ShowArcadeUpdateFaild offers to retry.
            UITipManager.ShowWaitPanel(ShowArcadeUpdateFaild, 10.0f, null);
        }

		MsgArcadeUpdateReq req = new MsgArcadeUpdateReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.name = UserData.instance.userName;
		req.vip = (int)UserData.instance.vipLevel;
		req.head = HeadSetting.instance.myHeadIconId;
		req.frame = HeadSetting.instance.myHeadFrameId;
		ArcadeManager arMgr = ArcadeManager.instance;
		req.score = (int)arMgr.highScore;
		req.reviveCount = (int)arMgr.reviveCount;
		req.dungeon = (int)arMgr.dungeon;
		req.skinId = (int)arMgr.skinIndex;
		req.scoreLevel = (int)arMgr.scoreLevel;
		
		DebugLogSendMessage("/arcadeUpdate", req.token);
		// true is passed to the transport, as in callers that want a tip.
		VitHttpScript.GetInstance().request (httpHost + "/arcadeUpdate", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Arcade_Update_Req, true);
	}

    /// <summary>
    /// The retry button calls SendArcadeUpdateData again, which shows a fresh wait panel.
    /// </summary>
    public static void ShowArcadeUpdateFaild()
    {
        HideTip();
        UITipManager.instance.ShowNormal("Tip_PleaseCheckNetwork", SendArcadeUpdateData, "Tip_ReUpdateArcadeData");
    }

	/// <summary>
	/// Clears the upload flag and the panel; only result 1 reports success to ArcadeManager.
	/// </summary>
	public static int OnArcadeUpdateDataRep(MsgArcadeUpdateRep rep)
	{
        isArcadeUpdate = false;
        HideTip();
		// Any other result leaves ArcadeManager without a success call.
		if (rep.result == 1)
		{
			ArcadeManager.instance.UploadSuccess ();
		}

		return 1;
	}

    /// <summary>
    /// Fetches the arcade award items; the reply stores them in Data_JiejiAwardManager.
    /// </summary>
    public static void SendArcadeAwardReq()
    {
        if (!GlobalData.bEnableNetwork) return;

        MsgArcadeAwardReq req = new MsgArcadeAwardReq();
        req.token = UserData.instance.token;
        req.version = ChannelMgr.GetInstance().versionName;

        DebugLogSendMessage("/arcadeAward", req.token);
        VitHttpScript.GetInstance().request(httpHost + "/arcadeAward", req,
                                            (int)GlobalDef.MsgID.GlobalDef_MsgID_Arcade_Award_Req);
    }

    /// <summary>
    /// Replaces the award items with the reply's array.
    /// </summary>
    public static int OnArcadeAwardRep(MsgArcadeAwardRep rep)
    {
        Data_JiejiAwardManager.Instance().SetItems(rep.ary);

        return 1;
    }

    /// <summary>
    /// Sends the package name and the code and certificate digests from SecurityKit so the server
    /// can check the package.
    /// </summary>
    public static void SendMd5Req()
    {
        // Returns without sending once the flag is set, so the request goes out only once per flag
        // lifetime.
        if (SecurityKit.bSent) return;
        MsgAndroidCodeReq req = new MsgAndroidCodeReq();
        req.channel = ChannelMgr.GetInstance().getChannelId();
        req.token = UserData.instance.token;
        req.md5 = SecurityKit.GetDexMd5();
        req.version = ChannelMgr.GetInstance().versionName;
        req.packageName = ChannelMgr.GetInstance().packageName;
        req.sign = SecurityKit.GetCertMd5();
        Debug.Log("wwww is " + req.md5);
        DebugLogSendMessage("/androidCode", req.token);
        VitHttpScript.GetInstance().request(httpHost + "/androidCode", req, (int)GlobalDef.MsgID.GlobalDef_MsgID_Android_CodeReq);
        // The flag is raised right after the request is issued, before any reply.
        SecurityKit.bSent = true;
        // Opens a checking panel that OnMd5Rep hides.
        UITipManager.ShowWaitPanel(null, 10.0f, "Tip_Wait_For_Checking");
    }

    /// <summary>
    /// Returns the server result unchanged.
    /// </summary>
    public static int OnMd5Rep(MsgAndroidCodeRep rep)
    {
        HideTip();
        return rep.result;
    }

    /// <summary>
    /// Asks the server whether debug tools are enabled for this channel.
    /// </summary>
    public static void SendGMReq()
    {
        MsgGMReq req = new MsgGMReq();
        req.token = UserData.instance.token;
        req.version = ChannelMgr.GetInstance().versionName;
        req.channel = ChannelMgr.GetInstance().getChannelId();
        DebugLogSendMessage("/gm", req.token);
        VitHttpScript.GetInstance().request(httpHost + "/gm", req, (int)GlobalDef.MsgID.GlobalDef_MsgID_GM_Req);
    }

    /// <summary>
    /// Any result other than 1 sets closeDebug to 0, then the menu refreshes its tools.
    /// </summary>
    public static int OnGMRep(MsgGMRep rep)
    {
        GlobalData.closeDebug = (rep.result == 1) ? 1 : 0;
        MainMenuManager.RefreshGM();
        return 1;
    }

    /// <summary>
    /// Logs a spend with the code digest and vip level.
    /// </summary>
    public static void SendPayLogReq(int cost, string name)
    {
        if (!GlobalData.bEnableNetwork) return;
        MsgPayLogReq req = new MsgPayLogReq();
        req.token = UserData.instance.token;
        req.version = ChannelMgr.GetInstance().versionName;
        req.channel = ChannelMgr.GetInstance().getChannelId();
        req.money = cost;
        req.name = name;
        req.md5 = SecurityKit.GetDexMd5();
        req.vip = (int)UserData.instance.vipLevel;
        VitHttpScript.GetInstance().request(httpHost + "/payLog", req, (int)GlobalDef.MsgID.GlobalDef_MsgID_Pay_Log_Req);
    }

    public static int OnPayLogRep(MsgPayLogRep rep)
    {
        return rep.result;
    }

    /// <summary>
    /// Third-party login. The caller builds the form, and the wait panel quits the app through its
    /// timeout callback if no reply comes in 10 seconds.
    /// </summary>
    public static void SendIOSThirdpartyLoginCheck(Dictionary<string, string> post)
	{
		// Set before the request and cleared in OnIOSThirdpartyLoginCheck.
		bOnIOSThirdpartyLogin = true;
		UITipManager.ShowWaitPanel(ShowCheckIOSThirdpartyLoginTimeout, 10.0f, null);
		VitHttpScript.GetInstance().request(loginHost + "/api/user/login", post, OnIOSThirdpartyLoginCheck, null);
	}

	/// <summary>
	/// Timeout callback: it offers only to quit.
	/// </summary>
	public static void ShowCheckIOSThirdpartyLoginTimeout()
	{
		HideTip();
		UITipManager.instance.ShowNormal("Tip_PleaseCheckNetwork", exit);
	}

	/// <summary>
	/// Third-party login reply. A different uid uploads the current save when the level is above 1,
	/// switches identity and downloads the new account through the restart flow. The same uid
	/// refreshes the identity, uploads and enters the game directly.
	/// </summary>
	public static void OnIOSThirdpartyLoginCheck(JSONNode args)
	{
		bOnIOSThirdpartyLogin = false;
		isLogin = true;

		HideTip();

		JSONClass tab = args["account"].AsObject;
		string token = tab["token"].ToString();
		int guid = (int)tab["uid"].AsInt;
		
		Debug.Log("OnIOSThirdpartyLoginCheck uid:" + guid);

		string oldToken = UserData.instance.token;
		long oldGuid = UserData.instance.guid;
		// Compares with the stored guid to decide whether this is the same account.
		if (oldGuid != guid)
		{
            // updateUserInfo runs before the identity switch, so the upload still carries the old
            // token and saves the previous account's progress.
            if (UserData.instance.level > 1)
            {
                updateUserInfo();
            }

			UserData.instance.token = token;
			UserData.instance.guid = guid;
			LocalData.instance().saveGuidAndToken();

			// A 10-second panel whose timeout offers a restart, since the restart path of
			// onGetUserInfo enters the game itself.
			UITipManager.ShowWaitPanel(IOSThirdpartyGetUserInfoTimeout, 10.0f, null);
            DownloadUserInfo(false);
		}
		else
		{
			// The token is refreshed even for the same uid.
			UserData.instance.token = token;
			UserData.instance.guid = guid;
			LocalData.instance().saveGuidAndToken();
            // Only players above level 1 upload.
            if (UserData.instance.level > 1)
			{
                updateUserInfo();
				IOSThirdpartyManager.instance.SetPlayerInfo();
			}

            if (LoginUI.instance != null)
            {
                LoginUI.instance.EnterGame();
            }
		}
	    // The background batch runs for both branches.
	    SendCommonRequest();
	}

    /// <summary>
    /// Timeout of the post-login download: it only offers to quit.
    /// </summary>
    private static void IOSThirdpartyGetUserInfoTimeout()
    {
        HideTip();
        UITipManager.instance.ShowNormal("Tip_NetErrorRestart", exit);
    }

	/// <summary>
	/// Requests a payment order. Any current panel is hidden first so the new one can carry its own
	/// timeout.
	/// </summary>
	public static void GetIOSThirdpartyGoodsOrderReq()
	{
		Debug.Log("GetIOSThirdpartyGoodsOrderReq");
		// Hides the previous panel before opening the timed one.
		HideTip();
		UITipManager.ShowWaitPanel(GetIOSThirdpartyGoodsOrderReqTimeout, 10.0f, null);

		MsgAisiPayGetReq req = new MsgAisiPayGetReq ();
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.token = UserData.instance.token;

		DebugLogSendMessage("/aisiGet", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/aisiGet", req,
											(int)GlobalDef.MsgID.GlobalDef_MsgID_Aisi_Pay_Get_Req);
	}

	private static void GetIOSThirdpartyGoodsOrderReqTimeout()
	{
		Debug.Log("GetIOSThirdpartyGoodsOrderReqTimeout");
		HideTip();
		UITipManager.instance.ShowNormal("Tip_PleaseCheckNetwork");
		IOSThirdpartyManager.instance.OnGetOrderTimeout();
	}

	/// <summary>
	/// Passes the received order to IOSThirdpartyManager.
	/// </summary>
	public static int OnGetIOSThirdpartyGoodsOrderRep(MsgAisiPayGetRep rep)
	{
		HideTip();
		
		IOSThirdpartyManager.instance.OnGetOrder(rep.order);
		return 1;
	}

	/// <summary>
	/// Checks an order's payment status. bNeedTip false sends the check without a panel.
	/// </summary>
	public static void SendIOSThirdpartyPayCheckReq(string _order, bool bNeedTip = true)
	{
		Debug.Log("SendIOSThirdpartyPayCheckReq");
		HideTip();

		if (bNeedTip)
		{
			// A short 3-second timeout that reports CheckPayTimeout to the manager.
			UITipManager.ShowWaitPanel(IOSThirdpartyPayCheckTimeout, 3.0f, null);
		}

		MsgAisiPayCheckReq req = new MsgAisiPayCheckReq ();
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.token = UserData.instance.token;
		req.order = _order;
		
		DebugLogSendMessage("/aisiCheck", req.token);
		VitHttpScript.GetInstance().request (httpHost + "/aisiCheck", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Aisi_Pay_Check_Req);
	}

	/// <summary>
	/// Timeout callback; the manager decides what to do next.
	/// </summary>
	private static void IOSThirdpartyPayCheckTimeout()
	{
		IOSThirdpartyManager.instance.CheckPayTimeout();
	}

	/// <summary>
	/// Result 1 reports success for the order; anything else reports failure for the same order.
	/// </summary>
	public static int OnIOSThirdpartyPayCheckRep(MsgAisiPayCheckRep rep)
	{
		HideTip();

		if (rep.result == 1)
		{
			IOSThirdpartyManager.instance.CheckPaySucceed(rep.order);
		}
		else
		{
			IOSThirdpartyManager.instance.CheckPayFailed(rep.order);
		}
		return 1;
	}

	/// <summary>
	/// Starts a plunder.
	/// </summary>
	public static void SendPlunderStart(int other_guid)
	{
		ShowTip();
		MsgPlunderStartReq req = new MsgPlunderStartReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.other_guid = other_guid;
		// The target uid is stored before the send so SendPlunderEnd can report it later.
		PVPManager.instance.SetPlunderTargetUid(other_guid);
		VitHttpScript.GetInstance().request (httpHost + "/startPlunderFighting", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Start_Plunder_Fighting_Req);
	}

	/// <summary>
	/// Starts the fight only when the server accepts and the target can still be attacked
	/// (underAtkCount above 0). The enemy is built as in OnStartPVPFightRep and the scene changes.
	/// </summary>
	public static int OnPlunderStart(MsgPlunderStartRep rep)
	{
		HideTip();
		// For example, result 1 with underAtkCount 0 shows the "RAVEN_STOLEN_POOR" tip instead.
		if(rep.result == 1 && rep.underAtkCount > 0)
		{
			PlunderDataManager.instance.OnPlunder();
			PVPRankData._instance.SetOtherTreasureList(rep.treasureList);
			HeroData data;
			HeroData dataG;
			data = PVPRankData._instance.decodeHeroData(rep.hero, enCharacterType.CHAR_TYPE_ENEMY_PLAYER);
			dataG = PVPRankData._instance.decodeHeroData(rep.generalHero, enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT);
			data.general = dataG;
			dataG.refreshProperty();
			data.refreshProperty();
            data.refreshCurProperty();
            dataG.refreshCurProperty();
			
			PVPManager.instance.SetData(data, dataG, 0);
			PVPManager.instance.SetPlunderTargetDungeon(rep.dungeonIdList.ToArray());
			SceneCtrl.ToPlunder();
		}
		else
		{
			UITipManager.instance.ShowNormal("RAVEN_STOLEN_POOR");
		}
		// Returns the server result unchanged.
		return rep.result;
	}

	/// <summary>
	/// Reports the plunder outcome with the dungeons and target stored at start. No wait panel.
	/// </summary>
	public static void SendPlunderEnd(bool isWin)
	{
		MsgPlunderEndReq req = new MsgPlunderEndReq();
		req.token = UserData.instance.token;
		req.res = isWin ? 1 : 0;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		// The dungeon ids are the ones stored on PVPManager by OnPlunderStart.
		int[] arr = PVPManager.instance.targetDungeonIds;
		for(int i=0; i<arr.Length; i++)
			req.dungeonIdList.Add(arr[i]);
		req.targetUid = PVPManager.instance.targetUid;
		VitHttpScript.GetInstance().request (httpHost + "/endPlunderFighting", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_End_Plunder_Fighting_Req);
	}

	/// <summary>
	/// Returns the server result unchanged.
	/// </summary>
	public static int OnPlunderEnd(MsgPlunderEndRep rep)
	{
		return rep.result;
	}

	/// <summary>
	/// Requests plunder opponents, sending this player's own snapshot.
	/// </summary>
	public static void SendPlunderMatch()
	{
		ShowTip();
		MsgPlunderMatchListReq req = new MsgPlunderMatchListReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.selfData = GetSelfPlunderData();
		VitHttpScript.GetInstance().request (httpHost + "/getPlunderMatch", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Plunder_Match_Req);
	}
	
	/// <summary>
	/// Builds the player's plunder snapshot: identity, strength, hero data (1 main, 2 general),
	/// fashion, head, passed special dungeons and treasures.
	/// </summary>
	private static PlunderPlayerData GetSelfPlunderData()
	{
		PlunderPlayerData data = new PlunderPlayerData();
		UserData ud = UserData.instance;
		data.guid = (int)ud.guid;
		data.level = ud.level;
		data.name = ud.userName;
		data.fightPower = (int)ud.fighting;
		
		data.selfData = PVPRankData._instance.getData(HeroManager.instance.getMainHero(), 1);
		data.generalData = PVPRankData._instance.getData(HeroManager.instance.getGeneralHero(), 2);
        FashionData dd = FashionManager.instance.GetCurDressedFashion();
        if (dd == null)
        {
            // Uses -1 for no fashion, while SendGetPVPListReq uses 0 for the same case.
            data.fashion = -1;
        }
        else
        {
            data.fashion = dd.templateID;
        }
		data.vip = (int)ud.vipLevel;
		data.head = HeadSetting.instance.myHeadIconId;
		data.frame = HeadSetting.instance.myHeadFrameId;
		
		// Each passed special dungeon becomes a DungeonData holding only its id, and dungeonCount
		// matches the list length.
		List<int> dungeonList = DungeonDataManager.instance.GetPassedSpecialDungeons();
		data.dungeonCount = dungeonList.Count;
		data.dungeonIdList.Clear();
		for (int i = 0; i < dungeonList.Count; ++i)
		{
			ElvoFen.DungeonData dungeonData = new ElvoFen.DungeonData();
			dungeonData.id = dungeonList[i];
			data.dungeonIdList.Add(dungeonData);
		}

		data.treasureList.Clear();
		List<int> tList = TreasureManager.instance.GetMyTreasureList();
		for (int i = 0; i < tList.Count; ++i)
		{
			data.treasureList.Add(tList[i]);
		}

		return data;
	}

	/// <summary>
	/// On result 1 it parses the matches with their area, opens the plunder window and applies the
	/// formula parameters.
	/// </summary>
	public static int OnPlunderMatch(MsgPlunderMatchListRep rep)
	{
		HideTip();
		if(rep.result == 1)
		{
			PlunderDataManager.instance.ParseMatch(rep.matchList, rep.area);
			FuncWindowControl.ShowPlunder();
			for (int i = 0; i < rep.pars.Count; ++i)
			{
				int per = rep.pars[i].key;
				int val = rep.pars[i].value;
				HeroManager.SetPVPFormulaParam(per, val);
			}
		}
		return 1;
	}
	
	/// <summary>
	/// Requests the list of players who plundered this one.
	/// </summary>
	public static void SendPlunderEnemy()
	{
		ShowTip();
		MsgPlunderEnemyListReq req = new MsgPlunderEnemyListReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		VitHttpScript.GetInstance().request (httpHost + "/getPlunderEnemy", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Plunder_Enemy_Req);
	}

	/// <summary>
	/// On result 1 it parses the enemies and applies the formula parameters.
	/// </summary>
	public static int OnPlunderEnemy(MsgPlunderEnemyListRep rep)
	{
		HideTip();
		if(rep.result == 1)
		{
			PlunderDataManager.instance.ParseEnemy(rep.enemyList);
			for (int i = 0; i < rep.pars.Count; ++i)
			{
				int per = rep.pars[i].key;
				int val = rep.pars[i].value;
				HeroManager.SetPVPFormulaParam(per, val);
			}
		}
		return 1;
	}
	
	/// <summary>
	/// The callback goes into a single static slot, so a second call before the reply replaces the
	/// first callback.
	/// </summary>
	public static void SendPlunderRecord(EventDelegate.Callback _cb = null)
	{
		m_plunderRecordCallBack = _cb;
		ShowTip();
		MsgPlunderRecordReq req = new MsgPlunderRecordReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		VitHttpScript.GetInstance().request (httpHost + "/getPlunderRecord", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Plunder_Record_Req);
	}

	/// <summary>
	/// The stored callback fires whether or not the result is 1, and is then cleared.
	/// </summary>
	public static int OnPlunderRecord(MsgPlunderRecordRep rep)
	{
		HideTip();
		if(rep.result == 1)
		{
			PlunderDataManager.instance.ParseRecord(rep.dataList);
		}
		
		// Cleared after use, so each callback runs at most once.
		if (m_plunderRecordCallBack != null)
		{
			m_plunderRecordCallBack();
			m_plunderRecordCallBack = null;
		}
		
		return 1;
	}

    /// <summary>
    /// Single-slot callbacks for the record and collection requests. Each send overwrites its slot.
    /// </summary>
    private static EventDelegate.Callback m_plunderRecordCallBack = null;
	private static EventDelegate.Callback m_collectionCallBack = null;
	
	/// <summary>
	/// GET_INFO fetches the collection state with the player's snapshot. Other info types claim the
	/// day's collection.
	/// </summary>
	public static void SendDungeonCollection(GlobalDef.DungeonCollectionInfoType infoType, EventDelegate.Callback _cb = null)
	{
		m_collectionCallBack = _cb;
		ShowTip();
		MsgDungeonCollectionReq req = new MsgDungeonCollectionReq();
		req.token = UserData.instance.token;
		req.version = ChannelMgr.GetInstance().versionName;
		req.channel = ChannelMgr.GetInstance().getChannelId();
		req.infoType = (int)infoType;
		// Only the info request carries selfData.
		if(infoType == GlobalDef.DungeonCollectionInfoType.GET_INFO)
		{
			req.selfData = GetSelfPlunderData();
		}
		VitHttpScript.GetInstance().request (httpHost + "/getDungeonCollection", req,
		                                     (int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Dungeon_Collection_Req);
	}

	/// <summary>
	/// Only result 1 updates state. The taken flag is reset first, then GET_INFO sets it from
	/// collected and decodes the two days' extra data, while other types take the collection. On
	/// other results the callback is kept.
	/// </summary>
	public static int OnDungeonCollection(MsgDungeonCollectionRep rep)
	{
		HideTip();
		if(rep.result == 1)
		{
			DungeonDataManager dungeonMgr = DungeonDataManager.instance;
			// Reset first, so it is true only when a GET_INFO reply reports collected equal to 1.
			dungeonMgr.bDailyCollectionTaken = false;
			if(rep.infoType == (int)GlobalDef.DungeonCollectionInfoType.GET_INFO)
			{
				dungeonMgr.bDailyCollectionTaken = (rep.collected == 1);
				dungeonMgr.defFail = rep.defFail;
				dungeonMgr.atkSuc = rep.atkSuc;
				dungeonMgr.DecodeYestodayExtraCollectionData(rep.extraData_yday);
				dungeonMgr.DecodeTodayExtraCollectionData(rep.extraData_tday);
			}
			else
			{
				dungeonMgr.TakeServerDungeonDailyCollection();
			}
			if(m_collectionCallBack != null)
			{
				m_collectionCallBack();
				m_collectionCallBack = null;
			}
		}
		return 1;
	}
}
