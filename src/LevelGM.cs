using UnityEngine;

/// <summary>
/// GM switches for the battle: log of the hits my player takes.
/// </summary>
public static class LevelGM
{
	public static bool isLogPlayerHit;

	public static void SetLog(bool isLog)
	{
		isLogPlayerHit = isLog;
	}

	public static void ClearLog()
	{
		Debug.Log("LevelGM: player hit log cleared");
	}
}
