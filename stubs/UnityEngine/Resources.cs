// Stand-in for the Unity engine: Resources (text files, prefabs from Resources/prefabs.txt, blank placeholders) and the asset types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
		static Dictionary<string, string[]> prefabs;
		static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };

		public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			if (cache.TryGetValue(key, out var hit) && hit) return hit;
			var obj = Make(path, systemTypeInstance);
			if (obj != null) cache[key] = obj;
			return obj;
		}

		static Object Make(string path, Type type)
		{
			string name = Path.GetFileName(path);
			// An untyped load of the game's texture and material folders means that kind of asset.
			if (type == typeof(Object) && TextFile(path) == null)
			{
				var parts = path.Split('/');
				if (Array.IndexOf(parts, "Materials") >= 0) type = typeof(Material);
				else if (parts[0] == "Png") type = typeof(Texture2D);
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				var file = TextFile(path);
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = name };
				if (type == typeof(TextAsset)) return null;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (!prefabCache.TryGetValue(path, out var go) || !go) prefabCache[path] = go = Prefab(path, name);
				if (!typeof(Component).IsAssignableFrom(type)) return go;
				var c = go.GetComponent(type);
				if (c == null)
				{
					Engine.buildingAsset++;
					try { c = Engine.AddComponent(go, type, true, 0); }
					finally { Engine.buildingAsset--; }
				}
				return c;
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			var asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		static string TextFile(string path)
		{
			var dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			if (!Directory.Exists(dir)) return null;
			string baseName = Path.GetFileName(path);
			foreach (var f in Directory.GetFiles(dir, baseName + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == baseName && Array.IndexOf(TextExtensions, Path.GetExtension(f).ToLowerInvariant()) >= 0) return f;
			return null;
		}

		static void LoadPrefabList()
		{
			if (prefabs != null) return;
			prefabs = new Dictionary<string, string[]>();
			var file = Path.Combine(Folder, "prefabs.txt");
			if (File.Exists(file))
				foreach (var line in File.ReadAllLines(file))
				{
					int colon = line.IndexOf(':');
					if (colon <= 0 || line.TrimStart().StartsWith("#")) continue;
					prefabs[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				}
		}

		// Whether prefabs.txt has a line for this prefab (the pool stand-in asks for the pools' listed prefabs).
		internal static bool Listed(string path) { LoadPrefabList(); return prefabs.ContainsKey(path); }

		// A prefab: a blank object (never in the scene) carrying the components prefabs.txt lists, its fields wired.
		static GameObject Prefab(string path, string name)
		{
			LoadPrefabList();
			Engine.buildingAsset++;
			try
			{
				var go = new GameObject(name);
				AddListed(go, path);
				// A line `path/Child/Grandchild: ...` puts a named child object into the prefab.
				foreach (var key in prefabs.Keys)
				{
					if (!key.StartsWith(path + "/")) continue;
					var node = go.transform;
					foreach (var part in key.Substring(path.Length + 1).Split('/'))
					{
						var child = node.Find(part);
						if (child == null) { child = new GameObject(part).transform; child.parent = node; }
						node = child;
					}
					AddListed(node.gameObject, key);
					FillArray(node);
				}
				// `field=@Child/Path` points a script's field at another object of the same prefab (one panel its cells share), once all of it is built; `field=@` leaves it empty;
				// `list=@Child/Path:Type.Method` adds a call of that object's script to a callback list (a button's onClick, a tween's onFinished; no path: the prefab itself).
				foreach (var key in prefabs.Keys)
					if (key == path || key.StartsWith(path + "/"))
						foreach (var c in prefabs[key])
						{
							if (!c.Contains("=@")) continue;
							string to = c.Substring(c.IndexOf('=') + 2), call = to.Contains(":") ? to.Substring(to.IndexOf(':') + 1) : null;
							if (call != null) to = to.Substring(0, to.IndexOf(':'));
							Link(key == path ? go.transform : go.transform.Find(key.Substring(path.Length + 1)), c.Substring(0, c.IndexOf('=')), c.EndsWith("=@") ? null : to.Length == 0 ? go.transform : go.transform.Find(to), call);
						}
				return go;
			}
			finally { Engine.buildingAsset--; }
		}

		// A child named `field[i]` is element i of the array field of that name on the scripts of its parent (or of the nearest object above whose scripts have it: the cards of a list may sit under its grid), a child named `field` that field, as the inspector set them.
		static void FillArray(Transform node)
		{
			var m = System.Text.RegularExpressions.Regex.Match(node.name, @"^(\w+)\[(\d+)\]$");
			if (node.parent == null) return;
			if (!m.Success) { FillField(node); return; }
			int i = int.Parse(m.Groups[2].Value);
			var at = node.parent;
			while (at.parent != null && !Declares(at, m.Groups[1].Value)) at = at.parent;
			foreach (var owner in at.GetComponents<Component>())
			{
				var f = FieldOf(owner, m.Groups[1].Value);
				if (f == null || !f.FieldType.IsArray && !(f.GetValue(owner) is System.Collections.IList)) continue;
				var et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
				object item = et == typeof(GameObject) ? node.gameObject : et == typeof(Transform) ? node : (object)node.GetComponent(et);
				// A serialized List<T> is filled the same way.
				if (f.GetValue(owner) is System.Collections.IList list && !f.FieldType.IsArray) { while (list.Count <= i) list.Add(null); list[i] = item; continue; }
				var old = f.GetValue(owner) as Array;
				var arr = Array.CreateInstance(et, Math.Max(i + 1, old?.Length ?? 0));
				old?.CopyTo(arr, 0);
				arr.SetValue(item, i);
				f.SetValue(owner, arr);
			}
		}

		static bool Declares(Transform t, string field)
		{
			return Array.Exists(t.GetComponents<Component>(), c => FieldOf(c, field) != null);
		}

		// A script's field of that name, declared by its type or a base type (private ones too, as the inspector lists them).
		static System.Reflection.FieldInfo FieldOf(object owner, string name)
		{
			for (var t = owner.GetType(); t != null; t = t.BaseType)
				if (t.GetField(name, Engine.All) is System.Reflection.FieldInfo f) return f;
			return null;
		}

		static void FillField(Transform node)
		{
			foreach (var owner in node.parent.GetComponents<MonoBehaviour>())
			{
				var f = FieldOf(owner, node.name);
				if (f == null) continue;
				var ft = f.FieldType;
				object item = ft == typeof(GameObject) ? node.gameObject : ft == typeof(Transform) ? node : typeof(Component).IsAssignableFrom(ft) ? node.GetComponent(ft) : null;
				if (item != null) f.SetValue(owner, item);
			}
		}

		static void Link(Transform node, string field, Transform target, string call)
		{
			foreach (var owner in node.GetComponents<MonoBehaviour>())
			{
				var f = FieldOf(owner, field);
				if (f == null) continue;
				if (call != null && f.GetValue(owner) is System.Collections.IList calls)
				{
					int dot = call.LastIndexOf('.');
					calls.Add(Activator.CreateInstance(f.FieldType.GetGenericArguments()[0], target.GetComponent(Engine.FindType(call.Substring(0, dot))), call.Substring(dot + 1)));
					continue;
				}
				// The blank placeholder the editor wiring gave the field goes.
				var old = f.GetValue(owner) is GameObject g ? g.transform : (f.GetValue(owner) as Component)?.transform;
				if (old != null && old.parent == node) Object.DestroyImmediate(old.gameObject);
				f.SetValue(owner, target == null ? null : f.FieldType == typeof(GameObject) ? target.gameObject : f.FieldType == typeof(Transform) ? target : (object)target.GetComponent(f.FieldType));
			}
		}

		static void AddListed(GameObject go, string path)
		{
			if (!prefabs.TryGetValue(path, out var comps)) return;
			foreach (var c in comps)
			{
				// The word isTrigger ticks the inspector's Is Trigger box of the collider listed before it.
				if (c == "isTrigger" && go.GetComponent<Collider>() is Collider col) { col.isTrigger = true; continue; }
				// The word inactive unticks the object in the inspector: its copies start inactive too.
				if (c == "inactive") { go.SetActive(false); continue; }
				// `field=value` is an inspector value of the components listed before it (a vector as x;y;z).
				int eq = c.IndexOf('=');
				if (eq > 0 && c[eq + 1] == '@') continue;
				if (eq > 0) { foreach (var s in go.GetComponents<Component>()) SetValue(s, c.Substring(0, eq), c.Substring(eq + 1)); continue; }
				var t = Engine.FindType(c);
				if (t == null) Debug.LogError("prefabs.txt: no component type " + c + " for " + path);
				else if (go.GetComponent(t) == null) Engine.AddComponent(go, t, true, 0);
			}
		}

		static void SetValue(object target, string name, string value)
		{
			// The inspector's Enabled box (a property) of the components listed so far.
			if (name == "enabled" && target is Behaviour b) { b.enabled = bool.Parse(value); return; }
			var f = FieldOf(target, name);
			if (f == null) return;
			var inv = System.Globalization.CultureInfo.InvariantCulture;
			var xyz = value.Split(';');
			f.SetValue(target, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value)
				: f.FieldType == typeof(Vector3) ? new Vector3(float.Parse(xyz[0], inv), float.Parse(xyz[1], inv), float.Parse(xyz[2], inv))
				: Convert.ChangeType(value, f.FieldType, inv));
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Shader shader;
		public int renderQueue = 2000;

		public Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader; renderQueue = source.renderQueue; name = source.name;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
			foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
		}
		internal Material Copy() { return new Material(this) { name = name + " (Instance)" }; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out var c) ? c : new Color(1, 1, 1, 1); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out var t) ? t : null; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out var f) ? f : 0f; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(1, 1, 1));
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}
}
