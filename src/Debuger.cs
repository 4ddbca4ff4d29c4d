using UnityEngine;

// 日志输出的统一入口
public class Debuger
{
	/// <summary>
	/// All logging goes through here, so output can be changed in one place.
	/// </summary>
	public static void Log(string msg)
	{
		Debug.Log(msg);
	}

	public static void LogError(string msg)
	{
		Debug.LogError(msg);
	}
}
