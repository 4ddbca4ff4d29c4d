using System.IO;
using UnityEngine;
using Xunit;

// City windows: VIP pages, general lottery result, fortress tasks, avatar.
[Collection("PlayerPrefs")]
public class CityWindowsTests
{
	public CityWindowsTests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "citywin_" + System.Guid.NewGuid().ToString("N"));
		MonoInstancePool.ResetAllInstance();
		SceneTable.Scenes["CityWindowsTests"] = () => { };
		Application.LoadLevel("CityWindowsTests");
		PlayerLoop.Step(1);
		HeroManager.instance.initData();
		SceneTable.Add<UIManager>(new GameObject("UIManager"));
	}

	[Fact]
	public void VipWindowListsEveryLevelWithItsRewards()
	{
		FuncWindowControl.Show(GlobalDef.UIState.UI_VIP);
		PlayerLoop.Step(2);
		VIPSystem vip = (VIPSystem)Object.FindObjectOfType(typeof(VIPSystem));
		VipInfo[] pages = vip.vipScroll.grid.GetComponentsInChildren<VipInfo>();

		Assert.Equal(vip.vipScroll.maxLevel, pages.Length);
		Assert.Equal(GlobalFunc.GetIconByType(VipDataManager.staticData.getInt(1, "type1"), VipDataManager.staticData.getInt(1, "reward1")), pages[0].items[0].Icon.spriteName);
		PlayerLoop.Execute("tap leftBtn");    // greyed on the first page
		Assert.Equal(1, vip.vipScroll.curShowLevel);
		PlayerLoop.Execute("tap rightBtn");    // from the first page to the second
		Assert.Equal(2, vip.vipScroll.curShowLevel);
		UserData.instance.addVipExp(VipDataManager.staticData.getInt(1, "exp"));
		Assert.Equal(1, (int)UserData.instance.vipLevel);
		Assert.True(VipDataManager.instance.isDrawed);
	}

	[Fact]
	public void LotteryOneDrawShowsTheGeneralAndBackReturns()
	{
		FuncWindowControl.Show(GlobalDef.UIState.UI_GENERAL_LOTTERY_WINDOW);
		PlayerLoop.Step(1);
		UIGeneralLottery lottery = (UIGeneralLottery)Object.FindObjectOfType(typeof(UIGeneralLottery));
		int generals = HeroManager.instance.getGeneralCount();

		PlayerLoop.Execute("tap GeneralLottery/one");
		PlayerLoop.Step(60);

		Assert.Equal(generals + 1, HeroManager.instance.getGeneralCount());
		Assert.Equal(HeroManager.instance.getHero(generals), lottery.uiResult.one.m_data);
		PlayerLoop.Execute("tap uiResult");
		Assert.False(lottery.uiResult.gameObject.activeSelf);
	}

	// A short press on a free general's photo puts him on the task the window shows.
	[Fact]
	public void FortressTaskTakesTheGeneralWhosePhotoIsPressed()
	{
		FortressTaskManager.instance.ReadData();
		FuncWindowControl.Show(GlobalDef.UIState.UI_FORTRESS_WINDOW);
		PlayerLoop.Step(5);
		FortressTask task = FortressTaskManager.instance.GetTask(Object.FindObjectOfType<UITaskDetail>().taskId);
		UISetTaskHero photo = Object.FindObjectOfType<UISetTaskHero>();
		photo.OnPress(true);
		photo.OnPress(false);
		Assert.True(task.activeHeroIds[0] >= 0);
		Assert.True(HeroManager.instance.getHeroByGuid(task.activeHeroIds[0]).isExpedition);
	}

	[Fact]
	public void FortressTaskIsStartedFinishedAndClaimedThroughItsWindow()
	{
		FortressTask task = RunOutTheFirstFortressTask();
		Assert.True(task.currentStatus == FortressTaskStatus.Success || task.currentStatus == FortressTaskStatus.Fail);

		int gold = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);
		PlayerLoop.Execute("tap ButtonFinish");
		PlayerLoop.Step(1);
		PlayerLoop.Execute("tap SuccessPanelNew(Clone)");    // closing the reward panel ends the task
		PlayerLoop.Wait(3);
		Assert.Equal(FortressTaskStatus.END, task.currentStatus);
		Assert.True(UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD) > gold);
	}

	// A failed task's finish window shows its gold award at the fifth that it pays.
	[Fact]
	public void AFailedFortressTaskShowsTheAwardItPays()
	{
		FortressTask task = RunOutTheFirstFortressTask();
		task.currentStatus = FortressTaskStatus.Fail;    // the roll of the run's end, whichever it was
		UIDetailFinish finish = Object.FindObjectOfType<UIDetailFinish>();
		finish.UpdateUI(finish.taskId);    // the finish panel shows the failed task
		FortressAward award = task.awards[0];
		Assert.Equal((int)FortressAward.AwardType.Gold, (int)award.awardType);
		Assert.Equal("X" + award.awardCount / 5, finish.Rewards[0].GetComponent<UIDetailAward>().LabelCount.text);
		int gold = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);

		PlayerLoop.Execute("tap ButtonFinish");
		PlayerLoop.Step(1);
		PlayerLoop.Execute("tap SuccessPanelNew(Clone)");
		PlayerLoop.Wait(3);
		Assert.Equal(gold + award.awardCount / 5, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
	}

	// A rank list of four after one of six: the rows of the fifth and sixth players are gone.
	[Fact]
	public void AShorterRankListHidesTheRowsOfTheLongerOne()
	{
		HttpMsgHandler.onRankList(RankList(6));
		HttpMsgHandler.onRankList(RankList(4));

		Assert.DoesNotContain(RankUIManager.Instance.offest.GetComponentsInChildren<UILabel>(), l => l.name == "Name" && (l.text == "P4" || l.text == "P5"));
	}

	static ElvoFen.MsgRankListRep RankList(int count)
	{
		ElvoFen.MsgRankListRep rep = new ElvoFen.MsgRankListRep();
		rep.name = "S1";
		rep.rank = new ElvoFen.Rank();
		rep.rank.username = "Me";
		for (int i = 0; i < count; i++)
		{
			ElvoFen.Rank rank = new ElvoFen.Rank();
			rank.uid = i + 1;
			rank.username = "P" + i;
			rep.rankList.Add(rank);
		}
		return rep;
	}

	// The fortress window's first task, started with the quick pick of generals and run out to its end.
	static FortressTask RunOutTheFirstFortressTask()
	{
		FortressTaskManager manager = FortressTaskManager.instance;
		manager.ReadData();
		FuncWindowControl.Show(GlobalDef.UIState.UI_FORTRESS_WINDOW);
		PlayerLoop.Step(5);
		UITaskDetail detail = Object.FindObjectOfType<UITaskDetail>();    // the window opens on its first task
		FortressTask task = manager.GetTask(detail.taskId);

		PlayerLoop.Execute("tap QuickButton");
		PlayerLoop.Step(1);
		PlayerLoop.Execute("tap StartButton");
		Assert.Equal(FortressTaskStatus.InProgress, task.currentStatus);
		task.SecondLeft = 1;
		PlayerLoop.Step(90);
		return task;
	}

	// With VIP 2 its head and frame are unlocked: a tap wears each and saves it; the VIP-4 head stays locked.
	[Fact]
	public void AvatarWindowWearsTheVipHeadAndFrameAndRefusesALockedOne()
	{
		HeadSetting.instance.ReadData();
		UserData.instance.addVipExp(VipDataManager.staticData.getInt(2, "exp"));
		FuncWindowControl.Show(GlobalDef.UIState.UI_AVATARSET);
		PlayerLoop.Step(2);
		PlayerLoop.Execute("tap icon_2");
		PlayerLoop.Execute("tap icon_7");
		PlayerLoop.Execute("tap icon_3");

		Assert.Equal(2, HeadSetting.instance.myHeadIconId);
		Assert.Equal(7, HeadSetting.instance.myHeadFrameId);
		Assert.Equal(2, PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_HEAD_ICON_ID]));
		Assert.True(Object.FindObjectOfType<UIHeadSetting>().grdIcon.transform.Find("icon_3/Lock").gameObject.activeSelf);
	}
}
