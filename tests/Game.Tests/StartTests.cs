using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("PlayerPrefs")]
public class StartTests
{
	// The start as the host runs it: boot on a save folder, load Menu, run a few frames.
	internal static void Start(string folder)
	{
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		PlayerLoop.DataFolder = folder;
		Program.Boot(false);
		Application.LoadLevel("Menu");
		PlayerLoop.Step(3);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(LoginUI.instance);
	}

	static string NewFolder()
	{
		return Path.Combine(Path.GetTempPath(), "start_" + Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void FirstRunSavesThePlayerAndEntersTheTutorialBattleThroughLoadingBar()
	{
		string folder = NewFolder();
		Start(folder);
		PlayerLoop.DataFolder = folder;    // reads the save file back
		Assert.True(LocalData.instance().HasData());
		Assert.False(MonoInstancePool.getInstance<GuideLocalData>().isFinished(0));

		LoginUI.instance.EnterGame();
		PlayerLoop.Frame();
		Assert.Equal("LoadingBar", Application.loadedLevelName);
		Assert.Equal("Game", MonoInstancePool.getInstance<UserData>().redirectSceneName);
		PlayerLoop.Step(5);
		// The battle sits on top of LoadingBar, the loading screen is gone.
		Assert.Equal("LoadingBar", Application.loadedLevelName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<LevelFlowCtrl>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingScene>());
		Assert.True(MonoInstancePool.getInstance<UserData>().finishLoadScene);
		Directory.Delete(folder, true);
	}

	[Fact]
	public void ReturningPlayerReachesTheMainCity()
	{
		string folder = NewFolder();
		Start(folder);
		MonoInstancePool.getInstance<GuideLocalData>().setFinish(0);

		Start(folder);
		Assert.True(MonoInstancePool.getInstance<GuideLocalData>().isFinished(0));
		LoginUI.instance.EnterGame();
		PlayerLoop.Step(5);
		Assert.Equal("DemoMainScene", Application.loadedLevelName);
		Assert.NotNull(MainMenuManager.instance);
		Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingScene>());
		Directory.Delete(folder, true);
	}

	// A new player's draw saves the lottery's own day stamp, so the next start of the day keeps the daily tasks.
	[Fact]
	public void ADrawOnTheFirstDayKeepsTheDailyTasksAtTheNextStart()
	{
		string folder = NewFolder();
		Start(folder);
		DailyTaskDataManager tasks = DailyTaskDataManager.instance;
		tasks.DoDailyTask(StaticDaily_quest.Instance().getInt(tasks.tasks[0].templateID, "type"), 1);
		int cur = tasks.tasks[0].cur;
		Assert.True(cur > 0);
		LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_ONEFREE_TIME);    // as a draw saves

		Start(folder);
		UserData.instance.CheckLocalDailyTimeStamp();    // as the main city does
		Assert.Equal(cur, (int)DailyTaskDataManager.instance.tasks[0].cur);
		Directory.Delete(folder, true);
	}

	// A brand-new player's first session has the shop's goods and the collection book's cards, before any restart.
	[Fact]
	public void ANewPlayerHasTheShopAndTheBookInTheFirstSession()
	{
		// a new process: no shop or book left from an earlier player
		ShopManager.DestroyInstance();
		typeof(LieutCardManager).GetField("mInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		string folder = NewFolder();
		Start(folder);
		Assert.NotEmpty(ShopManager.instance.GetShopList((int)ShopManager.ListType.Gold));
		Assert.Contains(LieutCardManager.instance.showList, c => c.isOpen);    // the starting general's card
		Directory.Delete(folder, true);
	}
}
