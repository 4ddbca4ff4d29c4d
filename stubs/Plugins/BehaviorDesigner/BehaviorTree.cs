// Stand-in for the Behavior Designer runtime: Behavior/BehaviorTree run a tree of the game's tasks each frame; ExternalBehavior names a tree file.
//
// The tree assets are missing, so a tree is the text file Resources/BehaviorTrees/<name>.txt, one node a line,
// children indented deeper than their parent ('#' starts a comment line):
//   Selector                          runs its children in order until one succeeds
//   Sequence                          runs its children in order until one fails
//   Parallel                          runs all children at once; fails when one fails, succeeds when all did
//   Inverter                          one child; swaps success and failure
//   TaskClass field=value ...         a task of the game by class name; a field gets a plain value,
//                                     a shared variable field gets its Value (a Vector3 as x,y,z),
//                                     field=@name binds the tree's shared variable "name" (one instance per tree)
// <name> is the ExternalBehavior's object name when one is set, else the tree's GameObject name without "(Clone)".
// The root starts again the frame after it completes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	// The tree asset; its object name picks the file (a prefab field's placeholder is named after the field).
	public class ExternalBehavior : MonoBehaviour
	{
	}

	public abstract class Behavior : MonoBehaviour
	{
		ExternalBehavior external;
		Node root;
		bool running;

		public ExternalBehavior ExternalBehavior
		{
			get { return external; }
			set
			{
				bool wasRunning = running;
				DisableBehavior(false);
				external = value;
				root = null;
				if (wasRunning) EnableBehavior();
			}
		}

		public void EnableBehavior()
		{
			if (root == null)
			{
				string name = external != null ? external.name : gameObject.name.Replace("(Clone)", "").Trim();
				root = TreeFile.Build(name, this);
			}
			running = root != null;
		}

		// A pause keeps the running tasks where they are; a stop ends them and starts over on the next enable.
		public void DisableBehavior(bool pause)
		{
			if (!pause && root != null) root.Abort();
			running = false;
		}

		void Update()
		{
			if (running) root.Tick();
		}

		void OnCollisionEnter(Collision collision)
		{
			if (running) root.Collide(collision);
		}
	}

	public class BehaviorTree : Behavior
	{
	}

	abstract class Node
	{
		public abstract TaskStatus Tick();
		public abstract void Abort();
		public abstract void Collide(Collision c);
	}

	class Leaf : Node
	{
		readonly Task task;
		bool started;
		public Leaf(Task t) { task = t; }

		public override TaskStatus Tick()
		{
			if (!started) { started = true; task.OnStart(); }
			TaskStatus s = task.OnUpdate();
			if (s != TaskStatus.Running) { started = false; task.OnEnd(); }
			return s;
		}

		public override void Abort()
		{
			if (started) { started = false; task.OnEnd(); }
		}

		public override void Collide(Collision c)
		{
			if (started) task.OnCollisionEnter(c);
		}
	}

	class Composite : Node
	{
		readonly string kind;
		public readonly List<Node> children = new List<Node>();
		int index;
		bool[] done;
		public Composite(string k) { kind = k; }

		public override TaskStatus Tick()
		{
			switch (kind)
			{
				case "Inverter":
					TaskStatus s = children[0].Tick();
					return s == TaskStatus.Success ? TaskStatus.Failure : s == TaskStatus.Failure ? TaskStatus.Success : s;
				case "Parallel":
					if (done == null) done = new bool[children.Count];
					bool all = true;
					for (int i = 0; i < children.Count; i++)
					{
						if (done[i]) continue;
						TaskStatus cs = children[i].Tick();
						if (cs == TaskStatus.Failure) { Abort(); return TaskStatus.Failure; }
						if (cs == TaskStatus.Running) all = false; else done[i] = true;
					}
					if (!all) return TaskStatus.Running;
					done = null;
					return TaskStatus.Success;
				default:
					TaskStatus stop = kind == "Sequence" ? TaskStatus.Failure : TaskStatus.Success;
					for (; index < children.Count; index++)
					{
						TaskStatus r = children[index].Tick();
						if (r == TaskStatus.Running) return r;
						if (r == stop) { index = 0; return stop; }
					}
					index = 0;
					return stop == TaskStatus.Failure ? TaskStatus.Success : TaskStatus.Failure;
			}
		}

		public override void Abort()
		{
			foreach (Node n in children) n.Abort();
			index = 0;
			done = null;
		}

		public override void Collide(Collision c)
		{
			foreach (Node n in children) n.Collide(c);
		}
	}

	static class TreeFile
	{
		class Line { public int indent; public string[] words; public List<Line> children = new List<Line>(); }

		static readonly Dictionary<string, Line> cache = new Dictionary<string, Line>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static Node Build(string name, Behavior owner)
		{
			Line top;
			if (!cache.TryGetValue(name, out top))
			{
				TextAsset asset = Resources.Load("BehaviorTrees/" + name, typeof(TextAsset)) as TextAsset;
				if (asset == null) Debug.LogWarning("BehaviorTree: no tree file BehaviorTrees/" + name);
				cache[name] = top = asset == null ? null : Parse(asset.text, name);
			}
			if (top == null) return null;
			var tasks = new List<Task>();
			Node root = Make(top, owner, new Dictionary<string, SharedVariable>(), tasks);
			foreach (Task t in tasks) t.OnAwake();
			return root;
		}

		static Line Parse(string text, string name)
		{
			var stack = new List<Line>();
			Line top = null;
			foreach (string raw in text.Split('\n'))
			{
				string trimmed = raw.Trim();
				if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
				int indent = 0;
				foreach (char ch in raw) { if (ch == ' ') indent++; else if (ch == '\t') indent += 4; else break; }
				var line = new Line { indent = indent, words = trimmed.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) };
				while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
				if (stack.Count > 0) stack[stack.Count - 1].children.Add(line);
				else if (top == null) top = line;
				else throw new FormatException("BehaviorTrees/" + name + ": more than one root");
				stack.Add(line);
			}
			return top;
		}

		static Node Make(Line line, Behavior owner, Dictionary<string, SharedVariable> shared, List<Task> tasks)
		{
			string head = line.words[0];
			if (head == "Selector" || head == "Sequence" || head == "Parallel" || head == "Inverter")
			{
				var c = new Composite(head);
				foreach (Line child in line.children) c.children.Add(Make(child, owner, shared, tasks));
				if (c.children.Count == 0 || (head == "Inverter" && c.children.Count != 1))
					throw new FormatException("BehaviorTree: " + head + " with a wrong number of children");
				return c;
			}
			Task task = (Task)Activator.CreateInstance(FindTask(head));
			task.Bind(owner);
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = task.GetType(); t != typeof(Task); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(all | BindingFlags.DeclaredOnly))
					if (typeof(SharedVariable).IsAssignableFrom(f.FieldType) && f.GetValue(task) == null && !f.FieldType.IsAbstract)
						f.SetValue(task, Activator.CreateInstance(f.FieldType));
			for (int i = 1; i < line.words.Length; i++)
			{
				string[] kv = line.words[i].Split(new[] { '=' }, 2);
				FieldInfo f = null;
				for (Type t = task.GetType(); f == null && t != null; t = t.BaseType) f = t.GetField(kv[0], all);
				if (f == null || kv.Length < 2) throw new FormatException("BehaviorTree: " + head + " has no field " + line.words[i]);
				if (kv[1].StartsWith("@"))
				{
					SharedVariable v;
					if (!shared.TryGetValue(kv[1], out v)) shared[kv[1]] = v = (SharedVariable)Activator.CreateInstance(f.FieldType);
					f.SetValue(task, v);
				}
				else if (typeof(SharedVariable).IsAssignableFrom(f.FieldType))
				{
					var v = (SharedVariable)f.GetValue(task);
					v.SetValue(Convert(kv[1], f.FieldType.BaseType.GetGenericArguments()[0]));
				}
				else f.SetValue(task, Convert(kv[1], f.FieldType));
			}
			tasks.Add(task);
			return new Leaf(task);
		}

		static object Convert(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s);
			if (t == typeof(Vector3))
			{
				string[] p = s.Split(',');
				return new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
			}
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		static Type FindTask(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null && typeof(Task).IsAssignableFrom(t) && !t.IsAbstract) { found = t; break; }
			}
			if (found == null) throw new TypeLoadException("BehaviorTree: no task class " + name);
			return types[name] = found;
		}
	}
}
