// Stand-in for the Unity engine: Application, scenes (SceneTable), Time, Debug, Screen and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// The start (host) fills this: scene name -> code that builds the scene's root objects (SceneTable.Add wires fields).
	public static class SceneTable
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		public static T Add<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T)); }
		public static Component Add(GameObject go, Type type) { return Engine.AddComponent(go, type, true, 0); }

		internal static void Build(string name)
		{
			if (!Scenes.TryGetValue(name, out var build)) { Debug.LogError("Level '" + name + "' is not in the scene table"); return; }
			Engine.suspend++;
			try { build(); }
			finally { Engine.EndSuspend(); }
		}
	}

	public sealed class Application
	{
		static string pendingLevel;
		static bool pendingAdditive;
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;

		public static string loadedLevelName { get; private set; } = "";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate = -1;
		public static string persistentDataPath { get { return PlayerLoop.DataFolder; } }

		public static void LoadLevel(string name) { pendingLevel = name; pendingAdditive = false; }
		// Adds the named scene to the loaded one; loadedLevelName stays, as in Unity.
		public static void LoadLevelAdditive(string name) { pendingLevel = name; pendingAdditive = true; }
		public static void Quit() { Debug.Log("Application.Quit"); PlayerLoop.quitRequested = true; }
		/// <summary>
		/// This only logs. Unity opens the URL in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		// Runs at the end of a frame, as Unity does: what DontDestroyOnLoad kept stays, the rest goes.
		internal static void LoadPending()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			if (!pendingAdditive)
			{
				foreach (var go in Engine.objects.ToArray())
					if (go && go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
				Engine.destroyQueue.RemoveAll(e => !e.Key);
				loadedLevelName = name;
			}
			SceneTable.Build(name);
		}
	}

	public sealed class Time
	{
		internal static double now, unscaled;
		/// <summary>
		/// Every frame lasts exactly this long, so realtimeSinceStartup counts steps too. Unity
		/// measures real frame time.
		/// </summary>
		public static float step = 1f / 30f;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return step * timeScale; } }
		public static float unscaledDeltaTime { get { return step; } }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)unscaled; } }
		internal static void Advance() { frameCount++; now += deltaTime; unscaled += step; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void Log(object message, Object context) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogError(object message, Object context) { Write(message, LogType.Error); }
		public static void LogException(Exception exception) { Write(exception, LogType.Exception); }
		public static void Break() { Write("Debug.Break", LogType.Warning); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			if (type == LogType.Log) Console.Out.WriteLine(text);
			else Console.Error.WriteLine(type + ": " + text);
			var cb = Application.logCallback;
			if (cb != null)
			{
				Application.logCallback = null;
				try { cb(text, type == LogType.Exception ? ((Exception)message).StackTrace ?? "" : "", type); }
				finally { Application.logCallback = cb; }
			}
		}
	}

	public sealed class Screen
	{
		/// <summary>
		/// These sizes are fixed. Unity reports the size of the actual screen or window.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public sealed class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "stand-in"; } }
		// One device per data folder, so two data folders are two players.
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName + PlayerLoop.DataFolder))).ToLowerInvariant(); }
		}
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}
}
