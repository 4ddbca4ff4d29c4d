using UnityEngine;

// 切换场景：先记下目标场景，再进 LoadingBar，由 LoadingScene 打开目标
public static class SceneCtrl
{
	public static void ToGame()
	{
		// Set before ToBattle so the flag is already in place when the scene switch starts.
		GlobalData.bEnterPVEBattle = true;
		ToBattle();
	}

	// 竞技场和掠夺都在 399101 的场景里打，关卡类型区分两者（见 UIBattlePanel）
	public static void ToPVP()
	{
		// levelType is assigned after SetData so that SetData, which can set levelType itself,
		// does not overwrite Arena or Plunder.
		LevelData.SetData(GlobalData.GUIDE_DUNGEON_ID, 1);
		LevelData.levelType = GlobalDef.LevelType.Arena;
		ToBattle();
	}

	public static void ToPlunder()
	{
		LevelData.SetData(GlobalData.GUIDE_DUNGEON_ID, 1);
		LevelData.levelType = GlobalDef.LevelType.Plunder;
		ToBattle();
	}

	// 街机关卡的 type 是 18，SetData 即设好 LevelType.Arcade
	public static void ToArcade()
	{
		LevelData.SetData(ArcadeManager.DUNGEON_ID, 1);
		ToBattle();
	}

	// 主城
	public static void ToMenu()
	{
		Redirect("DemoMainScene");
	}

	// 登录界面
	public static void ToLogin()
	{
		Redirect("Menu");
	}

	// 进战斗时界面的 OnDisable 不再还原主城
	static void ToBattle()
	{
		GlobalData.bEnterGame = true;
		Redirect("Game");
	}

	static void Redirect(string sceneName)
	{
		// The target name is stored before LoadingBar starts, because the loading scene reads it
		// to pick the next scene.
		MonoInstancePool.getInstance<UserData>(true).redirectSceneName = sceneName;
		Application.LoadLevel("LoadingBar");
	}
}
