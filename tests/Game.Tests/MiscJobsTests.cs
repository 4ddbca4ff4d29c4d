using System.IO;
using UnityEngine;
using Xunit;

// Fashion, treasure, collection book, guide and story dialog, settings, GM gate and the menu start, on temporary PlayerPrefs.
[Collection("PlayerPrefs")]
public class MiscJobsTests
{
	const int DIAMOND = (int)GlobalDef.MoneyType.MONEY_DIAMOND;

	public MiscJobsTests()
	{
		AndroidJavaObject.SetBillingPaidForTest(false);
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "misc_" + System.Guid.NewGuid().ToString("N"));
		HeroManager.instance.initData();
		ShopManager.instance.readData();
	}

	static int ShopId(int itemId)
	{
		foreach (int id in new[] { 700106, 700206, 700306, 700107, 700207, 700307 })
		{
			ShopItem item = ShopManager.instance.GetItem(id);
			if (item != null && (int)item.itemId == itemId) return id;
		}
		return -1;
	}

	[Fact]
	public void FashionIsPreviewedBoughtWithDiamondsAndWornThenTakenOff()
	{
		EnterMainCity(true);
		int shopId = ShopId(680001);
		ShopItem item = ShopManager.instance.GetItem(shopId);
		UserData.instance.addMoney(DIAMOND, (int)item.cost, UDStatistics.DataKey.GemByOther);
		int diamond = UserData.instance.getMoney(DIAMOND);

		PlayerLoop.Execute("tap ShopFashion");
		PlayerLoop.Step(2);
		Assert.Equal(680001, FashionManager.instance.GetCurSelectFashion().templateID);
		PlayerLoop.Execute("tap btnBuyObj");
		PlayerLoop.Execute("tap btnConfirm");    // only when the shop asks to confirm a diamond price
		PlayerLoop.Wait(1);
		Assert.Equal(diamond - (int)item.cost, UserData.instance.getMoney(DIAMOND));
		Assert.True(FashionManager.instance.HaveGot(680001));
		Assert.True(FashionManager.instance.HaveDressed(680001));

		PlayerLoop.Execute("tap btnLoad");
		Assert.False(FashionManager.instance.HaveDressed(680001));
		FashionManager.instance.readData();
		Assert.True(FashionManager.instance.HaveGot(680001));
	}

	[Fact]
	public void GeneralsGotLightTheirCardsAndAddTheirBonus()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "misc_" + System.Guid.NewGuid().ToString("N"));
		LieutCardManager cards = LieutCardManager.instance;
		cards.LoadData();    // as LocalData.readData does
		Assert.DoesNotContain(cards.showList, c => c.isOpen);
		Assert.Empty(cards.GetProp(GlobalDef.HeroType.Assassin));

		HeroManager.instance.initData();    // the starting generals
		HeroItem card = cards.showList.Find(c => c.isOpen && c.hero_type == GlobalDef.HeroType.Assassin);
		Assert.True(cards.isRedPoint);
		Assert.Equal(2f * card.star, cards.GetProp(GlobalDef.HeroType.Assassin)[GlobalDef.NewHeroProperty.PRO_ATTACK_INIT]);

		// opening the collection book shows the new card's class and clears the red point; its header tab shows the factions
		var book = ((GameObject)Object.Instantiate(Resources.Load("Prefab/UI/Window/LieutCardCtrl"))).GetComponent<UILieutCardCtrl>();
		Assert.False(cards.isRedPoint);
		PlayerLoop.Wait(1);
		PlayerLoop.Execute("tap checkBoxesInfo[1]");
		Assert.Equal(LieutCardType.Camp, book.curLieutCardType);
	}

	// The start as the host runs it, on a save whose first battle guide is done (a returning player).
	static void EnterMainCity(bool allGuidesDone)
	{
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		Program.Boot(false);
		GuideLocalData guide = MonoInstancePool.getInstance<GuideLocalData>();
		guide.setFinish(0);
		if (allGuidesDone)
		{
			guide.closeAllGuide();
			guide.saveData();
		}
		Application.LoadLevel("Menu");
		PlayerLoop.Step(3);
		LoginUI.instance.EnterGame();
		PlayerLoop.Step(5);
		Assert.Equal("DemoMainScene", Application.loadedLevelName);
	}

	[Fact]
	public void DebugControlsGMLockedIconsAndTheAdButtonTakeNoTapAndAccountWindowsOpen()
	{
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		Program.Boot(false);
		Application.LoadLevel("Menu");
		PlayerLoop.Step(3);
		Assert.Equal(0, GlobalData.closeDebug);
		Assert.False(LoginUI.instance.closeGuideBtn.gameObject.activeSelf);
		Assert.False(LoginUI.instance.clearDataBtn.gameObject.activeSelf);

		EnterMainCity(true);
		Assert.False(MainMenuManager.instance.GMBtn.gameObject.activeInHierarchy);
		PlayerLoop.Execute("tap GMBtn");
		Assert.False(UIManager.instance.isActive("GM"));
		Assert.True(MainMenuManager.instance.transform.Find("adsVideo").gameObject.activeSelf);
		int diamond = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND);
		PlayerLoop.Execute("tap adsVideo");    // no ad is watched: nothing is paid
		Assert.Equal(diamond, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND));
		PlayerLoop.Wait(1);    // then the reward-ad button hides: the ads SDK has no ad to show
		Assert.False(MainMenuManager.instance.transform.Find("adsVideo").gameObject.activeSelf);
		// A level-1 player's skill icon is locked: it takes no tap until the level opens it.
		PlayerLoop.Execute("tap FuncSkill");
		Assert.False(UIManager.instance.isActive("SkillUpgradeWnd2"));
		HeroManager.instance.getMainHero().LevelUp(2);
		MainMenuManager.instance.checkFunction();
		PlayerLoop.Execute("tap FuncSkill");
		Assert.True(UIManager.instance.isActive("SkillUpgradeWnd2"));
		PlayerLoop.Execute("tap BackCity");

		FuncWindowControl.Show(GlobalDef.UIState.UI_ACCOUNT);
		Assert.True(UIManager.instance.isActive("Account"));
		FuncWindowControl.Show(GlobalDef.UIState.UI_PLAYER);
		Assert.True(UIManager.instance.isActive("AccountData"));
	}

	[Fact]
	public void MusicAndSoundSwitchesAreSavedForTheNextStart()
	{
		var setting = (GameObject)Object.Instantiate(Resources.Load("Prefab/UI/Window/pnl_settingMainMenu"));
		HighLevelSwitch music = setting.transform.Find("BgMusicSwitch").GetComponent<HighLevelSwitch>();
		PlayerLoop.Frame();

		PlayerLoop.Execute("tap BgMusicSwitch/onSprite");
		PlayerLoop.Execute("tap SoundSwitch/onSprite");
		Assert.False(UserData.instance.backgroundSoundSwitch);
		Assert.False(music.onSprite.activeSelf);
		Assert.False(PlayerPrefsX.GetBool(UserDataDef.UserProName[85]));
		Assert.False(PlayerPrefsX.GetBool(UserDataDef.UserProName[84]));
		PlayerLoop.Execute("tap BgMusicSwitch/offSprite");
		Assert.True(UserData.instance.backgroundSoundSwitch);
		Assert.True(PlayerPrefsX.GetBool(UserDataDef.UserProName[85]));
	}
}
