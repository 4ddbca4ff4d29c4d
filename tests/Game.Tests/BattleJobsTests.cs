using System.IO;
using UnityEngine;
using Xunit;

[Collection("PlayerPrefs")]
public class BattleJobsTests
{
	public BattleJobsTests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "battlejobs_" + System.Guid.NewGuid().ToString("N"));
		DungeonDataManager.LoadAllData();
		Program.Boot(false);
	}

	static void EnterLevel(int dungeonId)
	{
		GuideLocalData guide = MonoInstancePool.getInstance<GuideLocalData>();
		guide.closeAllGuide();
		guide.curGuideModule = -1;
		LevelData.SetData(dungeonId, 1);
		SceneCtrl.ToGame();
		for (int i = 0; i < 100 && (Game.myPlayer == null || EnemyCtrl.instance == null || EnemyCtrl.instance.GetExistingEnemies().Count == 0); i++)
			PlayerLoop.Step(1);
	}

	[Fact]
	public void Probe()
	{
		EnterLevel(360001);
		for (int t = 0; t < 200 && Game.myPlayer.GetCurActionState() == enStat.STAT_ACTION_REVIVE; t++) PlayerLoop.Wait(0.1f);
		System.Console.WriteLine("PROBE normalatk " + Game.myPlayer.GetComponent<NormalAtkBase>() + " target " + Game.myPlayer.target);
		for (int t = 0; t < 60; t++)
		{
			string line = "PROBE t" + t + " player " + Game.myPlayer.GetCurPos() + " hp " + Game.myPlayer.GetDataCurPro(2) + " st " + Game.myPlayer.GetCurActionState();
			foreach (Enemy e in EnemyCtrl.instance.GetExistingEnemies())
				line += " | " + e.GetCurPos() + " hp " + e.GetDataCurPro(2) + " st " + e.GetCurActionState();
			System.Console.WriteLine(line + " kills " + EnemyCtrl.instance.enemyKills);
			PlayerLoop.Wait(0.2f);
		}
	}
}
