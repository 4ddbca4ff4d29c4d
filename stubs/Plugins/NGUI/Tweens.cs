// Stand-in for NGUI: the tweens (UITweener, TweenPosition, TweenAlpha, TweenScale, TweenRotation, TweenTransform) and UIPlayTween; they run over game time.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mFactor;
	float mSign = 1f;

	public float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mSign; } }
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }
	public Direction direction { get { return mSign < 0f ? Direction.Reverse : Direction.Forward; } }

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		if (!mStarted) { mStarted = true; mStartTime = time + delay; }
		if (time < mStartTime) return;

		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			// At either end the tween turns round and goes back by what it overshot.
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mSign = -mSign; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mSign = -mSign; }
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finish();
		}
		else Sample(mFactor, false);
	}

	// Runs the finish callbacks with this tween as current; a callback may add, replace or remove callbacks.
	void Finish()
	{
		if (current == this) return;
		UITweener before = current;
		current = this;
		try
		{
			List<EventDelegate> run = new List<EventDelegate>(onFinished);
			foreach (EventDelegate d in run)
			{
				if (d == null) continue;
				d.Execute();
				if (d.oneShot) onFinished.Remove(d);
			}
		}
		finally { current = before; }
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
	public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }
	public void RemoveOnFinished(EventDelegate del) { EventDelegate.Remove(onFinished, del); }

	public void Sample(float factor, bool isFinished)
	{
		float v = Mathf.Clamp01(factor);
		const float pi2 = Mathf.PI * 2f;
		switch (method)
		{
			case Method.EaseIn: v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v)); break;
			case Method.EaseOut: v = Mathf.Sin(0.5f * Mathf.PI * v); break;
			case Method.EaseInOut: v = v - Mathf.Sin(v * pi2) / pi2; break;
			case Method.BounceIn: v = 1f - Bounce(1f - v); break;
			case Method.BounceOut: v = Bounce(v); break;
		}
		// NGUI also passes the eased value through the tweener's animationCurve, which this stub
		// does not have.
		OnUpdate(v, isFinished);
	}

	// Three ever smaller hops that end at 1.
	static float Bounce(float v)
	{
		if (v < 1f / 2.75f) return 7.5625f * v * v;
		if (v < 2f / 2.75f) { v -= 1.5f / 2.75f; return 7.5625f * v * v + 0.75f; }
		if (v < 2.5f / 2.75f) { v -= 2.25f / 2.75f; return 7.5625f * v * v + 0.9375f; }
		v -= 2.625f / 2.75f;
		return 7.5625f * v * v + 0.984375f;
	}

	protected virtual void OnUpdate(float factor, bool isFinished) { }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	// The tween moves on from its current factor at the next frame.
	public void Play(bool forward = true)
	{
		mSign = forward ? 1f : -1f;
		// A disabled tween keeps its old start time, so its delay is not waited out again; NGUI
		// restarts the delay and samples at once.
		enabled = true;
	}

	public void Toggle() { Play(mSign < 0f); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mSign < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		// This takes the first tween of this type whatever its group; NGUI prefers one in group 0
		// and adds one if none is.
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mSign = 1f;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}

	// A zero-length tween lands on its end value at once.
	protected static T Finished<T>(T comp, float duration) where T : UITweener
	{
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		return Finished(comp, duration);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		return Finished(comp, duration);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	// Euler angles are blended one by one, so 0 to 270 turns the long way, as in NGUI.
	protected override void OnUpdate(float f, bool isFinished)
	{
		value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, f), Mathf.Lerp(from.y, to.y, f), Mathf.Lerp(from.z, to.z, f)));
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		return Finished(comp, duration);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIRect mRect;
	float mAlpha = 1f;

	// The alpha of the widget or panel on this object, else of the first one below it.
	UIRect rect
	{
		get
		{
			if (mRect == null) { mRect = GetComponent<UIRect>(); if (mRect == null) mRect = GetComponentInChildren<UIRect>(); }
			return mRect;
		}
	}

	public float value
	{
		get { return rect != null ? rect.alpha : mAlpha; }
		set { mAlpha = value; if (rect != null) rect.alpha = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return Finished(comp, duration);
	}
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;
	public bool includeScale;
	bool mHaveStart;
	Vector3 mStartPos, mStartScale;
	Quaternion mStartRot;

	// Without a `from` the tween starts where the object stood when it first ran.
	protected override void OnUpdate(float f, bool isFinished)
	{
		if (to == null) return;
		if (!mHaveStart) { mHaveStart = true; mStartPos = transform.position; mStartRot = transform.rotation; mStartScale = transform.localScale; }
		Vector3 p0 = from != null ? from.position : mStartPos;
		Quaternion r0 = from != null ? from.rotation : mStartRot;
		transform.position = p0 * (1f - f) + to.position * f;
		transform.rotation = Quaternion.Slerp(r0, to.rotation, f);
		if (includeScale) transform.localScale = Vector3.Lerp(from != null ? from.localScale : mStartScale, to.localScale, f);
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay;
	public bool resetIfDisabled;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public bool includeChildren;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	int mActive;

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(true); }

	// Plays the target's tweens of this group; onFinished runs once the last of them ends.
	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
		}
		int dir = (int)playDirection * (forward ? 1 : -1);
		List<UITweener> tweens = new List<UITweener>(includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>());
		tweens.RemoveAll(tw => tw.tweenGroup != tweenGroup);
		mActive = tweens.Count;
		foreach (UITweener tw in tweens)
		{
			bool reset = resetOnPlay || (resetIfDisabled && !tw.enabled);
			EventDelegate.Add(tw.onFinished, OnTweenFinished, true);
			if (dir == 0) tw.Toggle();
			else tw.Play(dir > 0);
			// Reset after the direction is set, so the tween starts from the beginning of the way it now goes.
			if (reset) tw.ResetToBeginning();
		}
		if (mActive == 0) EventDelegate.Execute(onFinished);
	}

	void OnTweenFinished()
	{
		if (--mActive > 0) return;
		UITweener tw = UITweener.current;
		if (tw != null && disableWhenFinished != DisableCondition.DoNotDisable && (int)tw.direction == (int)disableWhenFinished)
			tw.gameObject.SetActive(false);
		EventDelegate.Execute(onFinished);
	}
}
