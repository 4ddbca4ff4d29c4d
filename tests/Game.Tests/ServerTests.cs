using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that need the servers, through the game's own HttpMsgHandler and VitHttpScript against the stand-in started in this process.
[Collection("PlayerPrefs")]
public class ServerTests : IDisposable
{
	// The other tests run offline, as the game does by default.
	public void Dispose() { GlobalData.bEnableNetwork = false; }

	// The start with --server: Menu logs in as a guest (a new data folder is a new device, so a new account) and sends the common requests.
	internal static UserData Online(string folder = null)
	{
		Assert.True(GameServer.Start());
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		PlayerLoop.DataFolder = folder ?? Path.Combine(Path.GetTempPath(), "server_" + Guid.NewGuid().ToString("N"));
		// A fresh start: no email login of an earlier run counts.
		typeof(HttpMsgHandler).GetField("isLogin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		Program.Boot(true);
		Application.LoadLevel("Menu");
		Until(() => UserData.instance.token != string.Empty);
		PlayerLoop.Step(20);
		return UserData.instance;
	}

	// Each WWW completes within a frame or two of its coroutine resuming.
	internal static void Until(Func<bool> done, int frames = 200)
	{
		for (int i = 0; i < frames && !done(); i++) PlayerLoop.Frame();
		Assert.True(done());
	}

	[Fact]
	public void GuestLoginCloudSaveAndEmailRegister()
	{
		UserData user = Online();
		long guest = user.guid;
		Assert.True(guest > 0);

		string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ENDLESS_HIGHSCORE];
		PlayerPrefsX.SetInt(key, 4321);
		HttpMsgHandler.updateUserInfo(false);
		PlayerLoop.Step(5);
		PlayerPrefsX.SetInt(key, 1);
		HttpMsgHandler.getUserInfo(user.token);
		Until(() => PlayerPrefsX.GetInt(key) == 4321);

		string email = Guid.NewGuid().ToString("N") + "@example.com", password = PlayerPrefsX.Md5Sum("secret");
		user.email = email;
		user.passWord = password;
		HttpMsgHandler.checkEmail(email);
		Until(() => user.guid != guest);
		long registered = user.guid;
		HttpMsgHandler.register(email, password);
		PlayerLoop.Step(10);
		Assert.Equal(registered, user.guid);
	}

	[Fact]
	public void SignInGrantsTheDayOnceAndRefusesASecondClaim()
	{
		UserData user = Online();
		SignInDataManager sign = SignInDataManager.getInstance();
		Assert.Equal(7, sign.rewardList.Count);
		Assert.Equal(0, sign.signed);
		HttpMsgHandler.sendSignIn(user.token);
		PlayerLoop.Step(5);
		HttpMsgHandler.sendSignInInfo(user.token);
		Until(() => sign.signed == 1);
		int day = sign.lastIndex;
		Assert.Equal(1, day);    // day 1 (index 0) shows as claimed
		HttpMsgHandler.sendSignIn(user.token);
		PlayerLoop.Step(5);
		HttpMsgHandler.sendSignInInfo(user.token);
		PlayerLoop.Step(5);
		Assert.Equal(day, sign.lastIndex);
		Assert.Equal(1, sign.signed);
	}

	[Fact]
	public void ArenaWinOverAHigherRankSwapsTheRanks()
	{
		UserData user = Online();
		PVPRankData pvp = PVPRankData._instance;
		HttpMsgHandler.SendGetPVPListReq();
		Until(() => pvp.selfScore > 0);
		int guid = (int)user.guid, rank = pvp.selfScore;

		user.token = "rival-" + Guid.NewGuid().ToString("N");
		HttpMsgHandler.SendGetPVPListReq();
		Until(() => pvp.selfScore > rank);
		Assert.Contains(Enumerable.Range(0, pvp.listCount()), i => pvp.getDataByIdx(i).guid == guid && pvp.getDataByIdx(i).score == rank);
		HttpMsgHandler.SendStartPVPFightReq(guid);
		PlayerLoop.Step(5);
		HttpMsgHandler.SendEndFightReq(true);
		Until(() => pvp.selfScore == rank);
	}

	[Fact]
	public void PlunderRecordsTheRaidForBothSides()
	{
		UserData user = Online();
		string own = user.token;
		int guid = (int)user.guid;
		PlunderDataManager plunder = PlunderDataManager.instance;
		HttpMsgHandler.SendPlunderMatch();
		PlayerLoop.Step(5);

		user.token = "raider-" + Guid.NewGuid().ToString("N");
		HttpMsgHandler.SendPlunderMatch();
		Until(() => plunder.GetMatchData(0) != null);
		Assert.Contains(Enumerable.Range(0, 10), i => plunder.GetMatchData(i) != null && plunder.GetMatchData(i).uid == guid);
		HttpMsgHandler.SendPlunderStart(guid);
		PlayerLoop.Step(5);
		HttpMsgHandler.SendPlunderEnd(true);
		PlayerLoop.Step(5);

		user.token = own;
		HttpMsgHandler.SendPlunderRecord();
		Until(() => plunder.curRecordList.Exists(r => !r.action && !r.state));
		HttpMsgHandler.SendPlunderEnemy();
		Until(() => plunder.GetEnemyList().Count > 0);
	}

	[Fact]
	public void RankListOrdersWhatWasSubmitted()
	{
		UserData user = Online();
		HttpMsgHandler.sendRankList(user.token, 0);
		Until(() => RankDataManager.instance.rankDataList.Values.Any(r => r.uid == (int)user.guid));
		var ranks = RankDataManager.instance.rankDataList;
		for (int i = 1; i < ranks.Count; i++) Assert.True(ranks[i - 1].fight >= ranks[i].fight);
	}

	// The Account panel's register or login page, the email and password typed in.
	static AccountLogin AccountPage(bool register, string email)
	{
		AccountManager.instance.showAccount();
		AccountSystem account = AccountManager.instance.getPanel("Account").GetComponent<AccountSystem>();
		if (register) account.OnShowReigster(); else account.OnShowLogin();
		AccountLogin page = AccountManager.instance.getPanel("AccountLogin").GetComponent<AccountLogin>();
		page.inputEmail.value = email;
		page.inputPassword.value = "secret";
		return page;
	}

	static string Email() { return Guid.NewGuid().ToString("N") + "@example.com"; }
	static readonly string ScoreKey = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ENDLESS_HIGHSCORE];

	// A guest registers an email from the Account panel: he goes on as that account, his save with him.
	[Fact]
	public void GuestBoundToAnEmailKeepsItsSave()
	{
		UserData user = Online();
		long guest = user.guid;
		PlayerPrefsX.SetInt(ScoreKey, 4321);
		AccountPage(true, Email()).OnRegister();
		Until(() => user.guid != guest);
		Assert.True(LocalData.instance().existLocalAccount());
		PlayerLoop.Step(10);
		PlayerPrefsX.SetInt(ScoreKey, 1);
		HttpMsgHandler.getUserInfo(user.token);
		Until(() => PlayerPrefsX.GetInt(ScoreKey) == 4321);
	}

	// The cloud save downloaded on an email account's device: the account stays, so the Account button still unlocks the device.
	[Fact]
	public void DownloadedSaveKeepsTheDevicesAccount()
	{
		UserData user = Online();
		string email = Email();
		long guest = user.guid;
		AccountPage(true, email).OnRegister();
		Until(() => user.guid != guest);
		PlayerLoop.Step(10);
		HttpMsgHandler.updateUserInfo(false);
		PlayerLoop.Step(5);
		HttpMsgHandler.CheckUserInfoDownload();
		Until(() => UITipManager.instance.pnlSure.gameObject.activeSelf);
		UITipManager.instance.BtnOK();
		Until(() => UserData.instance != user && UserData.instance.guid == user.guid);
		PlayerLoop.Step(10);
		Assert.Equal(email, PlayerPrefsX.GetString(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_EMAIL]));
		Assert.True(LocalData.instance().existLocalAccount());
	}

	// An account registered on one device, logged in by email on another: the save comes down.
	[Fact]
	public void EmailLoginOnAnotherDeviceBringsTheSave()
	{
		UserData user = Online();
		string email = Email();
		PlayerPrefsX.SetInt(ScoreKey, 4321);
		long guest = user.guid;
		AccountPage(true, email).OnRegister();
		Until(() => user.guid != guest);
		long registered = user.guid;
		PlayerLoop.Step(10);

		user = Online();
		Assert.NotEqual(registered, user.guid);
		Assert.NotEqual(4321, PlayerPrefsX.GetInt(ScoreKey));
		AccountPage(false, email).OnLogin();
		Until(() => user.guid == registered && PlayerPrefsX.GetInt(ScoreKey) == 4321);
	}

	// The feedback window: the typed text goes to the server with the chosen type.
	[Fact]
	public void FeedbackReachesTheServerAsTyped()
	{
		UserData user = Online();
		UICustom custom = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/UI/Window/CustomPanel"))).GetComponent<UICustom>();
		custom.ShowFeedback();
		UIFeedback feedback = custom.GetComponentInChildren<UIFeedback>();
		string question = "feedback " + Guid.NewGuid().ToString("N");
		feedback.GetComponent<UIInput>().value = question;
		feedback.Commit();
		Until(() => GameServer.Feedback.Exists(f => f.question == question && f.token == user.token));
	}

	[Fact]
	public void MailNoticesAndActivitiesComeFromTheServer()
	{
		UserData user = Online();
		GameServer.SendMail((int)user.guid, "title", "content", string.Empty);
		HttpMsgHandler.sendGetMailList(user.token);
		Until(() => MailDataManager.getInstance().mailList.Count == 1);
		HttpMsgHandler.sendReadMail(user.token, MailDataManager.getInstance().mailList[0].mailId);
		PlayerLoop.Step(5);
		HttpMsgHandler.sendGetMailList(user.token);
		Until(() => MailDataManager.getInstance().mailList.Count == 0);

		GameServer.PostNotice("notice");
		HttpMsgHandler.sendNotificationRequest(false);
		Until(() => UINotice.noticeContent == "notice");

		int id = 7;
		GameServer.AddActivity(new ElvoFen.Activity { activityId = id, type = 1, content = "2" });
		ActivityDataManager activities = ActivityDataManager.getInstance();
		HttpMsgHandler.sendGetActivityList(user.token, false);
		Until(() => activities.activityContent.Count > id && activities.activityContent[id] != null);
		Assert.False(activities.activityContent[id].drawed);
		HttpMsgHandler.sendDrawActivityReward(user.token, id);
		PlayerLoop.Step(5);
		HttpMsgHandler.sendGetActivityList(user.token, false);
		Until(() => activities.activityContent[id].drawed);
	}

	[Fact]
	public void MonthCardBoughtOnlineIsRemembered()
	{
		Online();
		DiamondCardManager cards = DiamondCardManager.instance;
		// Stands in for the native payment callback of a paid purchase.
		cards.BuySuccess_PayCallBack(GlobalDef.DiamondCardType.MONTH);
		Until(() => cards.monthBought);
		HttpMsgHandler.SendDailyTakeDiamondCardReq(GlobalDef.DiamondCardType.MONTH);
		Until(() => cards.monthDailyTake);

		// A fresh start on the same device with the local card state forgotten: the server gives it back.
		Online(PlayerLoop.DataFolder);
		cards.monthBought = cards.monthDailyTake = false;
		HttpMsgHandler.SendGetDiamondCardInfoReq();
		Until(() => cards.monthBought && cards.monthDailyTake);
		Assert.Equal(DiamondCardManager.MONTH_DAYS - 1, cards.monthRemainderDays);
	}

	// The month card window: bought through the store (paid by this test's own call), then claimed; the server answers both.
	[Fact]
	public void MonthCardBoughtInTheWindowIsClaimedOnce()
	{
		Online();
		DiamondCardManager cards = DiamondCardManager.instance;
		UIDiamondCardManager window = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/UI/Window/UIDiamondCard"))).GetComponent<UIDiamondCardManager>();
		AndroidJavaObject.SetBillingPaidForTest(true);
		try { window.OnMonthBtnClick(); PlayerLoop.Step(1); } finally { AndroidJavaObject.SetBillingPaidForTest(false); }
		Until(() => cards.monthBought);
		int diamonds = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND);
		window.OnMonthBtnClick();
		Until(() => cards.monthDailyTake);
		Assert.Equal(diamonds + 260, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND));
	}

	[Fact]
	public void ArcadeScoreUploadedAppearsInTheRank()
	{
		UserData user = Online();
		HttpMsgHandler.SendArcadeUpdateData();
		PlayerLoop.Step(5);
		HttpMsgHandler.SendGetArcadeRankReq();
		Until(() => ArcadeRankManager.Instance().self.uid == (int)user.guid);
		Assert.True(ArcadeRankManager.Instance().self.rank >= 1);
		Assert.Contains(ArcadeRankManager.Instance().rankList, r => r.uid == (int)user.guid);
	}
	// A second data folder is a second player; he beats the first in the arena and, back in the city, the result window reports it and the ranks swap.
	[Fact]
	public void ArenaFightFromTheListIsReportedByTheResultWindow()
	{
		// The second player, returning (guides closed), enters the city and opens the arena.
		int firstUid = PvpBattleTests.TwoPlayers();
		FuncWindowControl.Show(GlobalDef.UIState.UI_PVP);
		Until(() => PVPUIManager._instance != null && PVPRankData._instance.listCount() > 0);
		PlayerLoop.Step(2);
		PVPRankItem row = PVPUIManager._instance.list.GetComponentsInChildren<PVPRankItem>().First(r => r.name.text == "" + firstUid);
		int mine = PVPRankData._instance.selfScore;
		row.BtnFight();
		Until(() => LevelData.levelType == GlobalDef.LevelType.Arena);
		Assert.Equal("Arena Game", LevelData.levelType + " " + UserData.instance.redirectSceneName);
		int his = PVPRankData._instance.fightOtherScore;
		Assert.True(his < mine);
		// Won; the result window opened back in the city reports it.
		PVPRankData._instance.isWin = true;
		UnityEngine.Object.Instantiate(Resources.Load("Prefab/UI/Window/PVP_UI_Level_UP"));
		Until(() => PVPRankData._instance.selfScore == his);
	}
}
