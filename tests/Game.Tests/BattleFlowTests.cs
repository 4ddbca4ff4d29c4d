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
		SceneTable.Scenes["Game"] = BuildGame;
	}

	// The Game scene's battle roots, wired as the editor did.
	static void BuildGame()
	{
		GameObject root = new GameObject("GameRoot");
		SceneTable.Add<GameCtrl>(root);
		SceneTable.Add<EnemyCtrl>(root);
		SceneTable.Add<LevelAchievemCtrl>(root);
		SceneTable.Add<LevelFlowCtrl>(root);
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		SceneTable.Add<Camera>(cam);
		SceneTable.Add<CamMove>(cam);
		UIBattleManager ui = SceneTable.Add<UIBattleManager>(new GameObject("UIBattle"));
		Wire(ui.pnlPVE, "pnlFinishWin", SceneTable.Add<UIPVEFinishWin>(new GameObject("pnl_PVEFinishWin")));
		Wire(ui.pnlPVE, "pnlFinishLose", SceneTable.Add<UIPVEFinishLose>(new GameObject("pnl_PVEFinishLose")));
	}

	static void Wire(object target, string field, object value)
	{
		typeof(UIBattlePanel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	static void RunLevel(int dungeonId, bool killEnemies)
	{
		LocalData.instance().readData();
		LevelData.SetData(dungeonId, 1);
		Application.LoadLevel("Game");
		for (int i = 0; i < 600 && !LevelFlowCtrl.instance.isFinish; i++)
		{
			PlayerLoop.Step(1);
			if (killEnemies)
				foreach (Enemy e in EnemyCtrl.instance.GetExistingEnemies().ToArray())
					e.OnHit(1000000, GlobalDef.enHitType.HIT_TYPE_NONE, Game.myPlayer, false);
			else if (!Game.myPlayer.IsDead())
				Game.myPlayer.OnHit(1000000, GlobalDef.enHitType.HIT_TYPE_NONE, EnemyCtrl.instance.GetFarEnemy(Game.myPlayer.transform), false);
		}
		PlayerLoop.Wait(3);
	}

	[Fact]
	public void WinningALevelSavesStarsAndRewards()
	{
		int gold = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);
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
