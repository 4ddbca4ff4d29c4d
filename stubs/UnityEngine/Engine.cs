// Stand-in for the Unity engine: the engine's inner workings (object registry, life cycle, messages, coroutines, cloning, editor wiring).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const int MaxWireDepth = 3;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Animation> animations = new List<Animation>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Component> pending = new List<Component>();
		internal static int suspend, buildingAsset;
		static bool endOfFramePhase;
		internal static bool inFrame;
		internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal double at; internal float rate; }

		// ---- components and activation ----
		internal static void Attach(GameObject go, Component c)
		{
			c.go = go;
			go.components.Add(c);
			if (go.isAsset) return;
			if (c is MonoBehaviour m) behaviours.Add(m);
			if (c is Collider col) colliders.Add(col);
			if (c is Rigidbody rb) bodies.Add(rb);
			if (c is Animation a) animations.Add(a);
			if (suspend > 0) pending.Add(c);
		}

		internal static Component AddComponent(GameObject go, Type type, bool wire, int depth)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: not a component type: " + type);
				return null;
			}
			if (type == typeof(Transform)) return go.transform;
			suspend++;
			try
			{
				foreach (var attr in type.GetCustomAttributes(typeof(RequireComponent), true))
					foreach (var f in attr.GetType().GetFields())
						if (f.GetValue(attr) is Type req && typeof(Component).IsAssignableFrom(req) && go.GetComponent(req) == null)
							AddComponent(go, Concrete(req) ?? req, wire, depth);
				var c = (Component)Activator.CreateInstance(type, true);
				Attach(go, c);
				if (wire) Wire(c, depth);
				return c;
			}
			finally { EndSuspend(); }
		}

		internal static void EndSuspend()
		{
			if (--suspend > 0) return;
			while (pending.Count > 0)
			{
				var list = pending.ToArray();
				pending.Clear();
				foreach (var c in list) Activate(c);
			}
		}

		static void Activate(Component c)
		{
			if (c.destroyed || c.go.isAsset || !c.go.activeInHierarchy) return;
			if (c is MonoBehaviour m)
			{
				if (!m.awoken) { m.awoken = true; Message(m, "Awake"); }
				if (m.enabledFlag && !m.onEnabled && !m.destroyed && m.go.activeInHierarchy) { m.onEnabled = true; Message(m, "OnEnable"); }
			}
			else if (c is Animation a) a.Activated();
		}

		static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) Activate(c);
			foreach (var ch in go.transform.children.ToArray()) ActivateTree(ch.gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour m)
				{
					StopCoroutines(m, x => true);
					if (m.onEnabled) { m.onEnabled = false; Message(m, "OnDisable"); }
				}
			foreach (var ch in go.transform.children.ToArray()) DeactivateTree(ch.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (go.isAsset || was == now) return;
			if (!now) { DeactivateTree(go); return; }
			if (suspend > 0) pending.AddRange(go.GetComponentsInChildren(typeof(Component)));
			else ActivateTree(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour m) || m.go == null || m.go.isAsset || !m.awoken || !m.go.activeInHierarchy) return;
			if (m.enabledFlag && !m.onEnabled) { m.onEnabled = true; Message(m, "OnEnable"); }
			else if (!m.enabledFlag && m.onEnabled) { m.onEnabled = false; Message(m, "OnDisable"); }
		}

		// ---- destruction ----
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				if (!g.isAsset && g.activeInHierarchy) DeactivateTree(g);
				DestroyTree(g);
				g.transform.Detach();
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of " + o.name);
			else if (o is Component c)
			{
				if (c is MonoBehaviour m && m.onEnabled) { m.onEnabled = false; Message(m, "OnDisable"); }
				DestroyComponent(c);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject g)
		{
			if (g.destroyed) return;
			foreach (var c in g.components.ToArray()) DestroyComponent(c);
			foreach (var ch in g.transform.children.ToArray()) DestroyTree(ch.gameObject);
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
			objects.Remove(g);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour m)
			{
				if (m.awoken && !c.go.isAsset) Message(m, "OnDestroy");
				StopCoroutines(m, x => true);
				invokes.RemoveAll(i => i.owner == (object)m);
				behaviours.Remove(m);
			}
			if (c is Collider col) { colliders.Remove(col); Physics.Forget(col); }
			if (c is Rigidbody rb) bodies.Remove(rb);
			if (c is Animation a) animations.Remove(a);
		}

		internal static void RunDestroys()
		{
			foreach (var e in destroyQueue.ToArray())
				if (e.Value <= Time.time + 1e-4f) { destroyQueue.Remove(e); DestroyNow(e.Key); }
		}

		// ---- messages by reflection ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var r)) return r;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var mi in t.GetMethods(All))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1
						&& !list.Exists(x => x.GetBaseDefinition() == mi.GetBaseDefinition())) list.Add(mi);
			return methodCache[(type, name)] = list.ToArray();
		}

		internal static void Message(MonoBehaviour m, string name) { CallMethod(m, name, null, out _); }

		// Messages that are coroutines (IEnumerator Start, ...) run as coroutines, as in Unity.
		internal static object CallMethod(object target, string name, object value, out bool found) { return CallMethod(target, name, value, out found, true); }
		internal static object CallMethod(object target, string name, object value, out bool found, bool startCoroutine)
		{
			MethodInfo pick = null, fallback = null;
			foreach (var mi in Methods(target.GetType(), name))
			{
				var ps = mi.GetParameters();
				if (ps.Length == 0) { if (value == null) { pick = mi; break; } fallback = fallback ?? mi; }
				else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)) { if (value != null) { pick = mi; break; } fallback = fallback ?? mi; }
			}
			pick = pick ?? fallback;
			found = pick != null;
			if (pick == null) return null;
			try
			{
				var r = pick.Invoke(target, pick.GetParameters().Length == 0 ? null : new[] { value });
				if (startCoroutine && r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
				return r;
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool found = false;
			if (!go.activeInHierarchy) return false;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed)
				{
					CallMethod(m, name, value, out bool f);
					found |= f;
				}
			return found;
		}

		internal static void RunStarts()
		{
			for (int pass = 0, any = 1; any > 0 && pass < 8; pass++)
			{
				any = 0;
				foreach (var m in behaviours.ToArray())
					if (!m.destroyed && m.awoken && !m.started && m.enabledFlag && m.go.activeInHierarchy)
					{
						m.started = true;
						any++;
						Message(m, "Start");
					}
			}
		}

		internal static void RunMessage(string name)
		{
			foreach (var m in behaviours.ToArray())
				if (!m.destroyed && m.started && m.enabledFlag && Methods(m.GetType(), name).Length > 0 && m.go.activeInHierarchy)
					Message(m, name);
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (m.go == null || !m.go.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = m, routine = routine, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour m, Predicate<Coroutine> which)
		{
			foreach (var co in coroutines) if (co.owner == (object)m && !co.done && which(co)) co.done = true;
		}

		static void Step(Coroutine co)
		{
			co.waitFor = null;
			co.endOfFrame = false;
			while (!co.done)
			{
				if (co.stack.Count == 0) { Finish(co); return; }
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.readyFrame = inFrame ? Time.frameCount + 1 : Time.frameCount;
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) { co.endOfFrame = true; co.readyFrame = endOfFramePhase ? Time.frameCount + 1 : Time.frameCount; }
				co.waitFor = y;
				return;
			}
		}

		// A coroutine waiting on one that just ended resumes at once.
		static void Finish(Coroutine co)
		{
			co.done = true;
			foreach (var w in coroutines.ToArray())
				if (w.waitFor == co && !w.done && !w.endOfFrame && w.readyFrame <= Time.frameCount) Step(w);
		}

		static bool Ready(Coroutine co)
		{
			if (co.readyFrame > Time.frameCount) return false;
			if (co.waitFor is Coroutine c) return c.done;
			if (co.waitFor is WaitForSeconds) return Time.time + 1e-4f >= co.waitUntil;
			if (co.waitFor is WWW www) www.Wait();
			return true;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			endOfFramePhase = endOfFrame;
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.endOfFrame != endOfFrame || !Ready(co)) continue;
				if (!co.owner) { co.done = true; continue; }
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			endOfFramePhase = false;
		}

		internal static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.time + 1e-4 < inv.at) continue;
				if (!inv.owner) { invokes.Remove(inv); continue; }
				if (inv.rate < 0) invokes.Remove(inv); else inv.at += inv.rate;
				CallMethod(inv.owner, inv.method, null, out bool found);
				if (!found) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			suspend++;
			try
			{
				var root = CloneTree(srcGo, null, map);
				root.name = srcGo.name + "(Clone)";
				foreach (var kv in map)
					if (kv.Key is Component src && !(src is Transform))
					{
						CopyFields(src, (Component)kv.Value, map);
						((Component)kv.Value).OnCloned(src);
					}
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
				return (Object)map[original];
			}
			finally { EndSuspend(); }
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyLocal(src.transform);
			if (parent != null) go.transform.Attach(parent);
			foreach (var c in src.components)
				if (!(c is Transform))
				{
					var nc = (Component)Activator.CreateInstance(c.GetType(), true);
					Attach(go, nc);
					map[c] = nc;
				}
			foreach (var ch in src.transform.children) CloneTree(ch.gameObject, go.transform, map);
			return go;
		}

		static readonly object Skip = new object();
		static bool NotSer(FieldInfo f) { return f.IsDefined(typeof(NonSerializedAttribute), false); }

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(All))
				{
					if (f.IsInitOnly || f.IsLiteral || NotSer(f)) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					var v = CopyValue(f.GetValue(src), map, 0);
					if (v != Skip) f.SetValue(dst, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			var t = v.GetType();
			// Any struct is copied whole, private fields too. Unity keeps only the serialized
			// fields of a [Serializable] struct and leaves a struct that isn't serializable at its
			// default on the clone.
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth + 1); if (e != Skip) na.SetValue(e, i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) { var x = CopyValue(e, map, depth + 1); nl.Add(x == Skip ? null : x); }
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && depth < 6 && (t.Namespace == null || (t.Namespace != "System" && !t.Namespace.StartsWith("System."))))
			{
				var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (var f in bt.GetFields(All))
						if (!f.IsLiteral && !NotSer(f)) { var x = CopyValue(f.GetValue(v), map, depth + 1); if (x != Skip) f.SetValue(n, x); }
				return n;
			}
			return Skip;
		}

		// ---- editor wiring: blank placeholders for the fields the missing scenes and prefabs set ----
		internal static void Wire(Component c, int depth)
		{
			for (var t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(All))
				{
					if (f.IsInitOnly || f.IsLiteral || NotSer(f) || f.IsDefined(typeof(HideInInspector), true)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					var ft = f.FieldType;
					object cur = f.GetValue(c);
					if (ft.IsArray && ft.GetArrayRank() == 1)
					{
						if (cur == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						continue;
					}
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						if (cur == null) f.SetValue(c, Activator.CreateInstance(ft));
						continue;
					}
					// A text asset (a word list) gets a blank one: no text.
					if (ft == typeof(TextAsset) && cur == null) { f.SetValue(c, new TextAsset()); continue; }
					if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) continue;
					if (cur as Object) continue;
					// A game script's reference to another game script it sits under (the parent window) points at that one.
					if (ft.Assembly == c.GetType().Assembly && c.transform.parent is Transform up && up.GetComponentInParent(ft) is Component owner) { f.SetValue(c, owner); continue; }
					if (depth >= MaxWireDepth) continue;
					var ct = ft == typeof(GameObject) || ft == typeof(Transform) ? ft : Concrete(ft);
					if (ct == null) continue;
					var child = new GameObject(f.Name);
					child.transform.Attach(c.transform);
					if (ct == typeof(GameObject)) f.SetValue(c, child);
					else if (ct == typeof(Transform)) f.SetValue(c, child.transform);
					else f.SetValue(c, AddComponent(child, ct, true, depth + 1));
				}
		}

		static Type Concrete(Type t)
		{
			if (!t.IsAbstract) return t;
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (t == typeof(Renderer)) return typeof(MeshRenderer);
			return null;
		}

		// ---- types by name ----
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		static bool referencesLoaded;

		internal static Type FindType(string name)
		{
			if (typeCache.TryGetValue(name, out var r)) return r;
			if (!referencesLoaded)
			{
				referencesLoaded = true;
				var entry = Assembly.GetEntryAssembly();
				if (entry != null)
					foreach (var an in entry.GetReferencedAssemblies())
						try { Assembly.Load(an); } catch (Exception) { }
			}
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, x => x != null); }
				foreach (var t in types)
					if ((t.Name == name || t.FullName == name) && (r == null || typeof(Component).IsAssignableFrom(t))) r = t;
			}
			if (r != null) typeCache[name] = r;
			return r;
		}
	}
}
