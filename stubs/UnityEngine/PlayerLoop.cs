// Stand-in for the Unity engine: the player loop (frames in a fixed order) and Input fed by typed commands instead of the touch screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static string dataFolder;
		internal static bool quitRequested;
		public static int FramesPerCommand = 3;
		public static TextWriter Output = Console.Out;

		// Where PlayerPrefs and the game's files live: set by the host or tests, else $GAME_DATA_DIR, else "Data" next to the program.
		public static string DataFolder
		{
			get
			{
				if (dataFolder == null)
				{
					var env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					DataFolder = string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Data") : env;
				}
				return dataFolder;
			}
			set { dataFolder = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
		}
		public static bool QuitRequested { get { return quitRequested; } }

		// One frame: Start, FixedUpdate, bodies moved, Update, coroutines and Invoke, animations, triggers, LateUpdate, end of frame, destroys, level load, time.
		public static void Frame()
		{
			Engine.inFrame = true;
			Input.BeginFrame();
			Engine.RunStarts();
			Engine.RunMessage("FixedUpdate");
			Physics.Simulate(Time.deltaTime);
			Engine.RunMessage("Update");
			Engine.RunCoroutines(false);
			Engine.RunInvokes();
			foreach (var a in Engine.animations.ToArray()) if (a && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
			Physics.CheckTriggers();
			Engine.RunMessage("LateUpdate");
			Engine.RunCoroutines(true);
			Engine.RunDestroys();
			Application.LoadPending();
			Time.Advance();
			Input.EndFrame();
			if (hoverFrames > 0 && --hoverFrames == 0) Hover(null);
			Engine.inFrame = false;
		}

		// The touch is over a UI widget only for the frame of the tap.
		static int hoverFrames;
		static void Hover(GameObject go) { hoverFrames = go != null ? 1 : 0; Engine.FindType("UICamera")?.GetField("hoveredObject")?.SetValue(null, go); }

		public static void Step(int frames) { for (int i = 0; i < frames && !quitRequested; i++) Frame(); }

		public static void Wait(float seconds)
		{
			// Game seconds; a frame the game holds frozen (timeScale 0) counts its real time, so a wait always ends.
			for (double waited = 0; !quitRequested && waited < seconds - 1e-4; )
			{
				double now = Time.now, unscaled = Time.unscaled;
				Frame();
				waited += Time.now > now ? Time.now - now : Time.unscaled - unscaled;
			}
		}

		public static void Run(TextReader input)
		{
			quitRequested = false;
			Step(FramesPerCommand);
			string line;
			while (!quitRequested && (line = input.ReadLine()) != null)
			{
				if (!Execute(line)) break;
				Step(FramesPerCommand);
			}
		}

		// One typed command; false on quit.
		public static bool Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return true;
			var sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			try
			{
				switch (cmd)
				{
					case "tap":
						var go = FindActive(rest);
						// As NGUI's cameras raycast, only an object with an enabled collider takes a touch; elsewhere in the world the touch only meets the screen there.
						bool touchable = go != null && go.GetComponent<Collider>() is Collider col && col.enabled;
						Type widget = Engine.FindType("UIWidget"), panel = Engine.FindType("UIPanel");
						// A tap on a world object (no NGUI UI* component above it; a tween may sit on a world object) touches the screen where the main camera shows it; any other, the middle.
						bool world = go != null && widget != null && Camera.main != null && !UnderUI(go.transform, widget.Assembly);
						if (go == null || !touchable && !world) { Output.WriteLine("nothing to touch named " + rest); break; }
						Input.Tap();
						// A tap on a widget of an NGUI panel is over the UI (UICamera.hoveredObject), so the world under it takes no touch.
						bool ui = go.GetComponent(widget) != null || panel != null && go.GetComponentInParent(panel) != null;
						Hover(ui && touchable ? go : null);
						Input.mousePosition = world ? Camera.main.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2, Screen.height / 2, 0);
						if (!touchable) break;
						// What a touch sends: pressed, released, clicked.
						go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
						go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
						go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
						break;
					case "type":
						var sp2 = rest.IndexOf(' ');
						var target = FindActive(sp2 < 0 ? rest : rest.Substring(0, sp2));
						var input = target?.GetComponent("UIInput");
						if (input == null) { if (!TouchScreenKeyboard.Type(sp2 < 0 ? "" : rest.Substring(sp2 + 1))) Output.WriteLine("no UIInput or keyboard for " + rest); break; }
						SetMember(input, "value", sp2 < 0 ? "" : rest.Substring(sp2 + 1));
						break;
					case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
					case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
					case "show": Show(rest); break;
					case "quit": quitRequested = true; return false;
					default: Output.WriteLine("unknown command: " + cmd); break;
				}
			}
			catch (Exception e) { Output.WriteLine(cmd + " failed: " + (e is TargetInvocationException t ? t.InnerException : e)); }
			return !quitRequested;
		}

		// By name, or by the end of its path ("Panel/BtnOK"); the newest active one wins, or with "#N" the N-th oldest (buttons cloned from one template).
		static GameObject FindActive(string name)
		{
			GameObject found = null;
			int hash = name.LastIndexOf('#'), nth = 0;
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
			foreach (var go in Engine.objects)
				if (go.activeInHierarchy && (go.name == name || name.Contains("/") && ("/" + PathOf(go.transform)).EndsWith("/" + name))) { found = go; if (--nth == 0) break; }
			return found;
		}
		static bool UnderUI(Transform t, Assembly ui) { for (; t != null; t = t.parent) foreach (var c in t.GetComponents<Component>()) if (c.GetType().Assembly == ui && c.GetType().Namespace == null && c.GetType().Name.StartsWith("UI")) return true; return false; }
		static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

		static void SetMember(object target, string name, string value)
		{
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				var p = t.GetProperty(name, f);
				if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
				var fi = t.GetField(name, f);
				if (fi != null) { fi.SetValue(target, value); return; }
			}
		}

		static void Show(string name)
		{
			if (name.Length > 0)
			{
				var go = FindActive(name);
				if (go == null) Output.WriteLine("no active object " + name); else Show(go.transform, 0);
				return;
			}
			foreach (var go in Engine.objects.ToArray()) if (go.transform.parent == null && go.activeInHierarchy) Show(go.transform, 0);
		}

		static void Show(Transform t, int depth)
		{
			if (!t.gameObject.activeSelf) return;
			var label = t.gameObject.GetComponent("UILabel");
			string text = null;
			if (label != null)
			{
				var p = label.GetType().GetProperty("text");
				text = p != null ? p.GetValue(label) as string : label.GetType().GetField("text")?.GetValue(label) as string;
			}
			Output.WriteLine(new string(' ', depth * 2) + t.name + (text != null ? ": " + text : ""));
			foreach (Transform c in t) Show(c, depth + 1);
		}
	}

	public sealed class Input
	{
		static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool tapNext, tapped;
		public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

		internal static void Press(KeyCode k) { next.Add(k); }
		internal static void Tap() { tapNext = true; }
		internal static void BeginFrame() { down.UnionWith(next); next.Clear(); tapped = tapNext; tapNext = false; }
		internal static void EndFrame() { down.Clear(); tapped = false; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0 || tapped; } }
		public static bool anyKey { get { return anyKeyDown; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
		public static int touchCount { get { return tapped ? 1 : 0; } }
	}
}
