// Stand-in for the Unity engine: legacy Animation (named clips with a length, playing with game time), AnimationClip/State, Animator.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public const float DefaultLength = 1f;
		public float length = DefaultLength;
		public WrapMode wrapMode;
	}

	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists) { return exists != null; }
	}

	public class AnimationState : TrackedReference
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f, time, weight = 1f;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		WrapMode mode;
		[NonSerialized] List<AnimationState> states = new List<AnimationState>();
		[NonSerialized] List<string> queue = new List<string>();
		// An Animation of a prefab (or a copy of one) held the clips of the missing model asset: any clip asked for is there.
		[NonSerialized] bool assetClips = Engine.buildingAsset > 0;

		public WrapMode wrapMode
		{
			get { return mode; }
			set { mode = value; foreach (var s in states) s.wrapMode = value; }
		}
		public AnimationState this[string name] { get { return State(name, true); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		AnimationState State(string name, bool create)
		{
			foreach (var s in states) if (s.name == name) return s;
			if (!create) return null;
			var c = name == clip?.name ? clip : new AnimationClip { name = name };
			return Add(c, name);
		}
		AnimationState Add(AnimationClip c, string name)
		{
			states.RemoveAll(s => s.name == name);
			var st = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : mode };
			states.Add(st);
			return st;
		}

		public void AddClip(AnimationClip clip, string newName) { Add(clip ?? new AnimationClip { name = newName }, newName); }
		public AnimationClip GetClip(string name) { return State(name, assetClips)?.clip; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// Any name plays here: a clip that is missing is made with a length of one second, and
		/// true always comes back. Unity returns false for a clip the Animation doesn't have.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			var st = State(animation, true);
			foreach (var s in states)
				if (s != st && (mode == PlayMode.StopAll || s.layer == st.layer)) { s.enabled = false; s.time = 0; }
			if (!st.enabled) { st.enabled = true; st.time = 0; }
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// fadeLength is ignored, so the clip starts at once. Unity blends over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			var st = State(animation, true);
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation);
			else this.queue.Add(animation);
			return st;
		}
		public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } queue.Clear(); }
		public void Stop(string name) { var s = State(name, false); if (s != null) { s.enabled = false; s.time = 0; } }
		public bool IsPlaying(string name) { var s = State(name, false); return s != null && s.enabled; }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		internal void Activated() { if (playAutomatically && clip != null && !isPlaying) Play(); }

		// Once a frame: playing states advance; Once/Default/Clamp stop at their end, then the queue goes on.
		internal void Advance(float dt)
		{
			foreach (var s in states.ToArray())
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				var w = s.wrapMode;
				if (s.time < s.length || w == WrapMode.Loop || w == WrapMode.PingPong) continue;
				if (w == WrapMode.ClampForever) s.time = s.length;
				else { s.enabled = false; s.time = 0; }
			}
			if (queue.Count > 0 && !isPlaying) { var next = queue[0]; queue.RemoveAt(0); Play(next); }
		}

		internal override void OnCloned(Component source)
		{
			var src = (Animation)source;
			assetClips = src.assetClips;
			states = new List<AnimationState>();
			queue = new List<string>();
			foreach (var s in src.states) Add(s.clip, s.name).speed = s.speed;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		/// <summary>
		/// This does nothing here. Unity's Animator.Update evaluates the controller by deltaTime.
		/// </summary>
		public void Update(float deltaTime) { }
	}
}
