// Stand-in for NGUI: EventDelegate, the callback lists of buttons, toggles, inputs and tweens.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Serializable as in NGUI: a prefab's copy keeps its inspector-set calls (target and method).
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	public bool oneShot;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public bool isValid { get { return mCallback != null || (target != null && !string.IsNullOrEmpty(methodName)); } }

	public bool Execute()
	{
		if (mCallback != null)
		{
			// A callback whose component was destroyed is dropped, as NGUI resolves it through that component.
			if (mCallback.Target is Object && (mCallback.Target as Object) == null) return false;
			mCallback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			// Only a method with no parameters is found; NGUI also calls methods given parameters
			// in the inspector.
			MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null) { m.Invoke(target, null); return true; }
		}
		Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
		return false;
	}

	public override bool Equals(object obj)
	{
		EventDelegate d = obj as EventDelegate;
		if (d != null) return mCallback != null || d.mCallback != null ? Equals(mCallback, d.mCallback) : target == d.target && methodName == d.methodName;
		Callback c = obj as Callback;
		return c != null && c.Equals(mCallback);
	}

	public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : (methodName ?? "").GetHashCode(); }

	public override string ToString() { return mCallback != null ? mCallback.Method.Name : target != null ? target.GetType().Name + "/" + methodName : "[delegate]"; }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del == null) continue;
			// An exception thrown here stops the rest of the list, whereas NGUI logs it and goes
			// on.
			del.Execute();
			// The callback may have changed the list; a one-shot delegate is dropped only if still in place.
			if (i >= list.Count) break;
			if (list[i] == del && del.oneShot) list.RemoveAt(i--);
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list != null) foreach (EventDelegate d in list) if (d != null && d.isValid) return true;
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		Set(list, d);
		return d;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		EventDelegate d = new EventDelegate(callback);
		return Add(list, d, oneShot);
	}

	public static EventDelegate Add(List<EventDelegate> list, EventDelegate del, bool oneShot = false)
	{
		if (list == null || del == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Equals(del)) return d;
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		return Remove(list, new EventDelegate(callback));
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(del)) { list.RemoveAt(i); return true; }
		}
		return false;
	}
}
