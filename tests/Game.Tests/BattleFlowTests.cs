using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Battle flow: a level run to a win by killing its waves saves stars and rewards; a loss saves none; endless counts an attempt.
[Collection("PlayerPrefs")]
public class BattleFlowTests
{
	public BattleFlowTests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "battle_" + System.Guid.NewGuid().ToString("N"));
		// a new player: level records cached by an earlier test (stars set by hand) are rebuilt from the table
		DungeonDataManager.LoadAllData();
		Program.Boot(false);
		// Until the start's Game scene has them: the win panel with its stars (the prefab the game loads), the boss sounds and the signs.
		System.Action game = SceneTable.Scenes["Game"];
		SceneTable.Scenes["Game"] = () =>
		{
			game();
			UIBattlePanel pve = UIBattleManager.instance.pnlPVE;
			UIPVEFinishWin win = Field("pnlFinishWin").GetValue(pve) as UIPVEFinishWin;
			if (win == null || win.sprsStar.Length == 0)
			{
				GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefab/UI/V2.9/pnl_PVEFinishWin"));
				go.transform.parent = pve.transform;
				Field("pnlFinishWin").SetValue(pve, go.GetComponent<UIPVEFinishWin>());
			}
			foreach (UIBattleFinishPanel panel in pve.GetComponentsInChildren<UIBattleFinishPanel>(true))
				panel.gameObject.SetActive(false);
			if (Object.FindObjectOfType(typeof(BossSounds)) == null)
				SceneTable.Add<BossSounds>(new GameObject("BossSounds"));
			if (Object.FindObjectOfType(typeof(UISignCtrl)) == null)
				SceneTable.Add<UISignCtrl>(new GameObject("UISignCtrl"));
		};
	}

	static FieldInfo Field(string name)
	{
		return typeof(UIBattlePanel).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
	}

	// A returning player (guides done) fights the dungeon the way UIDungeonInfo.BtnFight starts it.
	static void RunLevel(int dungeonId, bool killEnemies)
	{
		GuideLocalData guide = MonoInstancePool.getInstance<GuideLocalData>();
		guide.closeAllGuide();
		guide.curGuideModule = -1;
		LevelData.SetData(dungeonId, 1);
		SceneCtrl.ToGame();
		PlayerLoop.Step(1);
		for (int i = 0; i < 600 && (LevelFlowCtrl.instance == null || !LevelFlowCtrl.instance.isFinish); i++)
		{
			PlayerLoop.Step(1);
			if (Game.myPlayer == null || EnemyCtrl.instance == null)
				continue;
			if (killEnemies)
				foreach (Enemy e in EnemyCtrl.instance.GetExistingEnemies().ToArray())
					e.OnHit(1000000, GlobalDef.enHitType.HIT_TYPE_NONE, Game.myPlayer, false);
			else if (!Game.myPlayer.IsDead() && EnemyCtrl.instance.GetExistingEnemies().Count > 0)
				Game.myPlayer.OnHit(1000000, GlobalDef.enHitType.HIT_TYPE_NONE, EnemyCtrl.instance.GetFarEnemy(Game.myPlayer.transform), false);
		}
		PlayerLoop.Wait(3);
	}

	[Fact]
	public void WinningALevelSavesStarsAndRewards()
	{
		int gold = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);
		Assert.Equal(0, (int)DungeonDataManager.GetStaticData(360001).star);
		RunLevel(360001, true);
		Assert.True(LevelFlowCtrl.instance.isFinish);
		Assert.True(EnemyCtrl.instance.enemyKills > 0);
		Assert.True(DungeonDataManager.GetStaticData(360001).star > 0);
		Assert.True(UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD) > gold);
	}

	[Fact]
	public void LosingALevelSavesNoStars()
	{
		RunLevel(360002, false);
		Assert.True(LevelFlowCtrl.instance.isFinish);
		Assert.Equal(0, (int)DungeonDataManager.GetStaticData(360002).star);
	}

	// Normal dungeons up to 360020 passed open the special tab; a special dungeon won in battle fills the
	// dungeon window's daily collection, taken once for its gold; a plunder of that dungeon loots the same.
	[Fact]
	public void DailyCollectionIsTakenFromTheDungeonWindow()
	{
		foreach (int id in new[] { 360001, 360002, 360003, 360008, 360020 })
		{
			DungeonDataManager.instance.SetDungeonStar(id, new System.Collections.Generic.List<bool> { true, false, false });
			DungeonDataManager.instance.UnlockDungeon(id);
		}
		Assert.True(DungeonDataManager.GetStaticData(360201).unlock);
		RunLevel(360201, true);
		Assert.Equal(1, DungeonDataManager.instance.GetPassedSpecialDungeonNum());
		PlayerLoop.Execute("tap BtnBackCity");
		PlayerLoop.Wait(5);
		int gold = UserData.instance.gold;
		MainMenuManager.instance.showMap();
		PlayerLoop.Execute("tap btnSpecial");
		PlayerLoop.Execute("tap m_collectionBtn");
		PlayerLoop.Execute("tap btnTake");
		Assert.True(DungeonDataManager.instance.bDailyCollectionTaken);
		Assert.Equal(gold + 100, (int)UserData.instance.gold);
		PVPManager.instance.SetPlunderTargetDungeon(new[] { 360201 });
		Assert.Equal(100, PVPManager.instance.plunderGold);
	}

	[Fact]
	public void EndlessStartCountsAnAttempt()
	{
		LocalData.instance().readData();
		int before = EndLessManager.instance.count;
		new GameObject("pnl_EndLess").AddComponent<UIEndLessCtrl>().BtnStart();
		Assert.Equal(before - 1, EndLessManager.instance.count);
		Assert.Equal(GlobalDef.LevelType.Endless, LevelData.levelType);
	}
}
