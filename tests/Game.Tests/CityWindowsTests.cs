using System.IO;
using UnityEngine;
using Xunit;

// City windows: VIP pages, general lottery result, fortress tasks.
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

		lottery.OnDrawOne();
		PlayerLoop.Step(60);

		Assert.Equal(generals + 1, HeroManager.instance.getGeneralCount());
		Assert.Equal(HeroManager.instance.getHero(generals), lottery.uiResult.one.m_data);
		lottery.OnBackBtnClick();
		Assert.False(lottery.uiResult.gameObject.activeSelf);
	}

	[Fact]
	public void FortressTaskWithAHeroFinishesAndPaysItsReward()
	{
		FortressTaskManager manager = FortressTaskManager.instance;
		manager.ReadData();
		FuncWindowControl.Show(GlobalDef.UIState.UI_FORTRESS_WINDOW);
		PlayerLoop.Step(5);
		FortressTask task = manager.Tasks[0];
		manager.currentTaskId = (int)task.id;
		HeroData hero = HeroManager.instance.getHero(0);

		Assert.True(manager.SetCurrentTaskHero(hero.guid));
		manager.StartTask((int)task.id);
		Assert.Equal(FortressTaskStatus.InProgress, task.currentStatus);
		task.SecondLeft = 1;
		PlayerLoop.Step(90);
		Assert.True(task.currentStatus == FortressTaskStatus.Success || task.currentStatus == FortressTaskStatus.Fail);

		int gold = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);

		manager.EndTask((int)task.id);
		Assert.Equal(FortressTaskStatus.END, task.currentStatus);
		Assert.True(UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD) > gold);
		Assert.False(hero.isExpedition);
	}
}
