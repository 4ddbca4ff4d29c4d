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
	public void SignInMarksTheClaimedDay()
	{
		UserData user = Online();
		SignInDataManager sign = SignInDataManager.getInstance();
		Assert.Equal(7, sign.rewardList.Count);
		Assert.Equal(0, sign.signed);
		HttpMsgHandler.sendSignIn(user.token);
		PlayerLoop.Step(5);
		HttpMsgHandler.sendSignInInfo(user.token);
		Until(() => sign.signed == 1);
		Assert.Equal(1, sign.lastIndex);    // day 1 (index 0) shows as claimed
	}

	[Fact]
	public void RankListHoldsThePlayer()
	{
		UserData user = Online();
		HttpMsgHandler.sendRankList(user.token, 0);
		Until(() => RankDataManager.instance.rankDataList.Values.Any(r => r.uid == (int)user.guid));
	}

	// The Account panel's register or login page, the email and password typed in.
	static void AccountPage(bool register, string email)
	{
		AccountManager.instance.showAccount();
		PlayerLoop.Execute(register ? "tap BtnRegister" : "tap BtnLogin");
		PlayerLoop.Execute("type inputEmail " + email);
		PlayerLoop.Execute("type inputPassword secret");
	}

	static string Email() { return Guid.NewGuid().ToString("N") + "@example.com"; }
	static readonly string ScoreKey = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ENDLESS_HIGHSCORE];

	// The cloud save downloaded on an email account's device: the account stays, so the Account button still unlocks the device.
	[Fact]
	public void DownloadedSaveKeepsTheDevicesAccount()
	{
		UserData user = Online();
		string email = Email();
		long guest = user.guid;
		AccountPage(true, email);
		PlayerLoop.Execute("tap registerBtn");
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
		AccountPage(true, email);
		PlayerLoop.Execute("tap registerBtn");
		Until(() => user.guid != guest);
		long registered = user.guid;
		PlayerLoop.Step(10);

		user = Online();
		Assert.NotEqual(registered, user.guid);
		Assert.NotEqual(4321, PlayerPrefsX.GetInt(ScoreKey));
		AccountPage(false, email);
		PlayerLoop.Execute("tap loginBtn");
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

	// Two players' arcade records, each uploaded as it is set: entering the arcade window fetches the rank, whose page lists the best first and the player's own row.
	[Fact]
	public void ArcadeRankPageListsTheUploadedScoresBestFirst()
	{
		string best = Online().userName;
		ArcadeManager.instance.SetScore(9, 4, 1);
		Until(() => !ArcadeManager.instance.needUpload);
		string name = Online().userName;
		ArcadeManager.instance.SetScore(5, 2, 0);
		Until(() => !ArcadeManager.instance.needUpload);

		SceneTable.Add<UIManager>(new GameObject("UIManager"));
		FuncWindowControl.Show(GlobalDef.UIState.UI_JIEJI);
		Until(() => UIJiejiSelectScene.instance() != null);
		UIJiejiSelectScene.instance().OnEnterRank();
		UIJiejiRank page = UnityEngine.Object.FindObjectOfType<UIJiejiRank>();
		Assert.Equal(new[] { "1 " + best + " 9", "2 " + name + " 5" }, page.grid.GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.Equal("2 " + name + " 5", page.labSelf.text);
	}

	// The Rank window's change-name button opens the keyboard: an empty name is refused, a typed one is saved and comes back in the rank list.
	[Fact]
	public void NameTypedInTheRankWindowReachesTheRankList()
	{
		PvpBattleTests.City();
		FuncWindowControl.Show(GlobalDef.UIState.UI_RANK);
		Until(() => RankUIManager.Instance != null && RankUIManager.Instance.ownRank.activeSelf);
		PlayerLoop.Execute("tap ChangeName");
		PlayerLoop.Execute("type keyboard");
		PlayerLoop.Step(1);
		Assert.Equal("Tip_NameNotNull", UITipManager.instance.pnlNormal.labContent.text);

		PlayerLoop.Execute("tap ChangeName");
		PlayerLoop.Execute("type keyboard Hero 7");
		Until(() => RankDataManager.instance.rankDataList.Values.Any(r => r.uid == (int)UserData.instance.guid && r.username == "Hero 7"));
		Assert.Equal("Hero 7", PlayerPrefsX.GetString(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_USERNAME]));
	}
}
