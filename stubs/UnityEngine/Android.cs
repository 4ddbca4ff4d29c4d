// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject as the phone and its SDKs (config from a settings file, billing answers unpaid, the rest logged).
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public const string ConfigFileName = "android_config.json";
		static bool billingPaid;
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		// Only a test may call this, to stand for a purchase the store confirmed.
		public static void SetBillingPaidForTest(bool paid) { billingPaid = paid; }

		public void Call(string methodName, params object[] args) { Answer<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Answer<object>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T Get<T>(string fieldName) { return Answer<T>(fieldName, null); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, null); }
		public void Dispose() { }

		T Answer<T>(string name, object[] args)
		{
			Debug.Log("Android " + className + "." + name + "(" + (args == null ? "" : string.Join(", ", args)) + ")");
			object r = null;
			if (name == "getConfigInfo") r = ConfigInfo();
			else if (name.IndexOf("pay", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("purchase", StringComparison.OrdinalIgnoreCase) >= 0)
				r = typeof(T) == typeof(bool) ? billingPaid : typeof(T) == typeof(int) ? (billingPaid ? 1 : 0) : (object)(billingPaid ? "1" : "0");
			if (r is T t) return t;
			return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
		}

		// The device's config: the settings file next to the program or in the data folder; never a debug paramCode.
		static string ConfigInfo()
		{
			JsonObject config = null;
			foreach (var dir in new[] { AppContext.BaseDirectory, PlayerLoop.DataFolder })
			{
				var path = Path.Combine(dir, ConfigFileName);
				if (File.Exists(path)) { config = JsonNode.Parse(File.ReadAllText(path)) as JsonObject; break; }
			}
			if (config == null)
				config = new JsonObject
				{
					["channel"] = "000000", ["version"] = "1.0", ["model"] = SystemInfo.deviceModel,
					["system"] = SystemInfo.operatingSystem, ["storage"] = PlayerLoop.DataFolder, ["packageName"] = ""
				};
			config.Remove("paramCode");
			return config.ToJsonString();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
