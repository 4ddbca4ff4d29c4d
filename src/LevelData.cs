using UnityEngine;
using GlobalDef;

/// <summary>
/// The level being played: dungeon id, config prefab id and level type, set before the Game scene loads.
/// </summary>
public static class LevelData
{
	public static int curDungeonId;
	public static int curConfigID;
	public static LevelType levelType = LevelType.Normal;
	public static bool isInGame;

	public static bool IsPVPMode
	{
		get { return levelType == LevelType.Arena || levelType == LevelType.Plunder; }
	}

	// configIdx 1 is the dungeon's first config prefab (tablefile1)
	public static void SetData(int dungeonId, int configIdx)
	{
		curDungeonId = dungeonId;
		curConfigID = StaticDungeon.Instance().getInt(dungeonId, "tablefile1") + configIdx - 1;
		int type = StaticDungeon.Instance().getInt(dungeonId, "type");
		levelType = type > 0 ? (LevelType)type : LevelType.Normal;
		isInGame = false;
	}

	// 通关额外经验：按星级折算副本经验
	public static int GetLevelExp(int dungeonId, int star)
	{
		int maxExp = Mathf.Max(0, StaticDungeon.Instance().getInt(dungeonId, "max_exp"));
		return maxExp * Mathf.Clamp(star, 0, 3) / 3;
	}

	public static int GetCurLevelEXP(int star)
	{
		return GetLevelExp(curDungeonId, star);
	}

	public static int GetCurLevelExp()
	{
		return GetLevelExp(curDungeonId, 3);
	}
}
