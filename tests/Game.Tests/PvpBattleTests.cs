using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static ServerTests;

// Arena and plunder fights fought to the end through the game's damage path against the server stand-in, and the PVP shop.
[Collection("PlayerPrefs")]
public class PvpBattleTests : IDisposable
{
	public void Dispose() { GlobalData.bEnableNetwork = false; }

	// A first player joins the arena; a second, returning player (guides closed) enters the city.
	internal static int TwoPlayers()
	{
		int first = (int)Online().guid;
		HttpMsgHandler.SendGetPVPListReq();
		Until(() => PVPRankData._instance.selfScore > 0);
		City();
		// ten levels above his opponent, so the fight's outcome doesn't hang on the dice of earlier tests
		HeroManager.instance.getMainHero().LevelUp(10);
		return first;
	}

	// A returning player (guides closed) enters the city.
	internal static void City()
	{
		Online();
		MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();
		MonoInstancePool.getInstance<GuideLocalData>().saveData();
		Online(PlayerLoop.DataFolder);
		LoginUI.instance.EnterGame();
		PlayerLoop.Step(5);
	}

	[Fact]
	public void ArenaFightIsWonThroughTheDamagePathAndTheRanksSwap()
	{
		int first = TwoPlayers();
		FuncWindowControl.Show(GlobalDef.UIState.UI_PVP);
		Until(() => PVPUIManager._instance != null && PVPRankData._instance.listCount() > 0);
		PlayerLoop.Step(2);
		int mine = PVPRankData._instance.selfScore;
		var rows = UnityEngine.Object.FindObjectsOfType<PVPRankItem>().Where(r => r.transform.Find("BtnFight") != null).ToList();
		PlayerLoop.Execute("tap BtnFight#" + (rows.FindIndex(r => r.name.text == "" + first) + 1));
		int his = PVPRankData._instance.fightOtherScore;
		Fight();
		Assert.True(his < mine);
		// The win is reported once: one payment of arena coins.
		Assert.Equal((int)StaticGlobal_parameter.Instance().GetParam(850077), UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN));
		PlayerLoop.Execute("tap BtnBackCity");
		Until(() => Application.loadedLevelName == "DemoMainScene" && MainMenuManager.instance != null, 600);
		Until(() => PVPRankData._instance.selfScore == his, 600);
	}

	[Fact]
	public void PlunderFightIsWonAndRecordedForBothSides()
	{
		Online();
		HttpMsgHandler.SendPlunderMatch();
		PlayerLoop.Step(5);
		TwoPlayers();
		FuncWindowControl.Show(GlobalDef.UIState.UI_PLUNDER);
		Until(() => UnityEngine.Object.FindObjectsOfType(typeof(UIPlunderPlayerInfo)).Cast<UIPlunderPlayerInfo>().Any(r => r.name == "m_prfbPlayer(Clone)"));
		PlayerLoop.Execute("tap m_prfbPlayer(Clone)/btnPlunder");
		Fight();
		PlayerLoop.Execute("tap BtnBackCity");
		Until(() => Application.loadedLevelName == "DemoMainScene" && MainMenuManager.instance != null, 600);
		PlunderDataManager plunder = PlunderDataManager.instance;
		// the plunder window's record tab lists the raid
		var errors = new System.Collections.Generic.List<string>();
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
		FuncWindowControl.Show(GlobalDef.UIState.UI_PLUNDER);
		Until(() => UnityEngine.Object.FindObjectOfType<UIPlunderManager>() != null);
		PlayerLoop.Execute("tap BtnRecord");
		Until(() => plunder.curRecordList.Exists(r => r.action && r.state) && UnityEngine.Object.FindObjectOfType<UIPlunderRecordListItem>() != null, 600);
		PlayerLoop.Step(5);
		Application.RegisterLogCallback(null);
		Assert.Empty(errors);
	}

	[Fact]
	public void ShopSlotIsBoughtWithArenaCoinsAndSaved()
	{
		TwoPlayers();
		FuncWindowControl.Show(GlobalDef.UIState.UI_PVP);
		Until(() => PVPUIManager._instance != null);
		PlayerLoop.Execute("tap BtnShop");
		UserData user = UserData.instance;
		user.addMoney(GlobalDef.MoneyType.MONEY_PVPCOIN, 10, UDStatistics.DataKey.PVPMoneyByFight);
		int gold = user.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);
		PlayerLoop.Execute("tap item0");
		PlayerLoop.Step(1);
		Assert.Equal(0, user.getMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN));
		Assert.Equal(gold + 1000, user.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
		Assert.EndsWith("x1000 -", GameObject.Find("item0").GetComponent<UILabel>().text);
		Assert.Equal(1, PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)PRO_NAME.PVP_SHOP_LIST])[3]);
		// a refresh of the shop costs its price in arena coins
		user.addMoney(GlobalDef.MoneyType.MONEY_PVPCOIN, PVPShopManager.instance.GetCurRefreshCost(), UDStatistics.DataKey.PVPMoneyByFight);
		PlayerLoop.Execute("tap BtnRefresh");
		Assert.Equal(0, user.getMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN));
	}

	// The opponent's heroes fight by their AI; the player taps his skill buttons until one side falls; the finish panel shows a win.
	static void Fight()
	{
		Until(() => ObjectManager.enemyPlayer != null && Game.myPlayer != null && LevelFlowCtrl.instance != null, 400);
		Character enemy = ObjectManager.enemyPlayer, me = Game.myPlayer;
		for (int i = 0; i < 120 && !enemy.IsDead() && !me.IsDead(); i++)
		{
			for (int k = 1; k <= 4; k++) PlayerLoop.Execute("tap uiHero/grdSkill/prbSkill(Clone)#" + k);
			PlayerLoop.Wait(0.5f);
		}
		Assert.True(enemy.IsDead() && !me.IsDead());
		Until(() => GameObject.Find("BtnBackCity") != null, 400);
	}
}
