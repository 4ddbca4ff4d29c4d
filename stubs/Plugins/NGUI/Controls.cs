// Stand-in for NGUI: the controls (buttons, toggles, progress bars, sliders, inputs) and the event receivers; the player loop's taps reach them as OnClick messages.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	protected Color mDefaultColor = Color.white;
	protected State mState;
	bool mInit;

	public Color defaultColor { get { Init(); return mDefaultColor; } set { mInit = true; mDefaultColor = value; if (mState == State.Normal) Tint(value); } }
	public State state { get { return mState; } set { SetState(value, false); } }

	protected GameObject target { get { return tweenTarget != null ? tweenTarget : gameObject; } }

	// The normal colour is the one the widget had before the button first tinted it.
	void Init()
	{
		if (mInit) return;
		mInit = true;
		UIWidget w = target.GetComponent<UIWidget>();
		if (w != null) mDefaultColor = w.color;
	}

	/// <summary>
	/// The instant flag is ignored, so the colour is set at once; NGUI fades it with a TweenColor
	/// unless instant is set.
	/// </summary>
	public virtual void SetState(State s, bool instant)
	{
		Init();
		mState = s;
		Tint(s == State.Hover ? hover : s == State.Pressed ? pressed : s == State.Disabled ? disabledColor : mDefaultColor);
	}

	void Tint(Color c)
	{
		UIWidget w = target.GetComponent<UIWidget>();
		if (w != null) w.color = c;
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	string mNormalSprite;
	bool mEnabled = true;

	// With a collider the button is as enabled as its collider, as NGUI's raycast sees it; without one it keeps its own flag.
	public bool isEnabled
	{
		// NGUI reports a button with no enabled collider, 3D or 2D, as disabled; this stub checks
		// no 2D collider.
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c != null ? c.enabled : mEnabled;
		}
		set
		{
			mEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set { mNormalSprite = value; if (mState == State.Normal) ShowSprite(value); }
	}

	public override void SetState(State s, bool instant)
	{
		base.SetState(s, instant);
		string sp = s == State.Hover ? hoverSprite : s == State.Pressed ? pressedSprite : s == State.Disabled ? disabledSprite : null;
		ShowSprite(string.IsNullOrEmpty(sp) ? mNormalSprite : sp);
	}

	void ShowSprite(string sp)
	{
		UISprite s = target.GetComponent<UISprite>();
		if (s == null) return;
		if (mNormalSprite == null) mNormalSprite = s.spriteName;
		if (!string.IsNullOrEmpty(sp)) s.spriteName = sp;
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); } finally { current = null; }
	}
}

public class UIToggle : UIWidgetContainer
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool optionCanBeNone;
	public UIWidget activeSprite;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;

	public bool value { get { return mIsActive; } set { Set(value); } }

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// A tap flips the toggle, but an active radio option stays on unless the group may be empty.
	void OnClick()
	{
		if (!enabled) return;
		if (mIsActive && group != 0 && !optionCanBeNone) return;
		value = !mIsActive;
	}

	public void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle t in list.ToArray()) if (t != this && t != null && t.group == group) t.Set(false);
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); } finally { current = null; }
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	protected float mValue = 1f;

	// The value stays in 0..1; with steps it snaps to the nearest of numberOfSteps evenly spaced values.
	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		// The foreground widget is never resized here, unlike NGUI, which redraws it to match the
		// value.
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (before == this.value || current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); } finally { current = null; }
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (mValue == v) return;
			mValue = v;
			// The label under the input (wired in the inspector) shows the text.
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = v;
			Fire(onChange);
		}
	}

	// What the Enter key did: hands the typed text to the submit listeners.
	public void Submit() { Fire(onSubmit); }

	void Fire(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(list); } finally { current = null; }
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public object parameter;
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	public void OnClick() { Fire(onClick); }
	public void OnPress(bool pressed) { Fire(pressed ? onPress : onRelease); }

	void Fire(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(list); } finally { current = null; }
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
		Camera mPressedCam;

		// Taps come from the player loop, so a touch that no camera took is taken by the main UI camera.
		public Camera pressedCam { get { return mPressedCam != null ? mPressedCam : mainCamera; } set { mPressedCam = value; } }
	}

	public static List<UICamera> list = new List<UICamera>();
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 lastTouchPosition;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;

	public static bool isOverUI { get { return hoveredObject != null; } }

	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in list) if (c != null && c.enabled) { Camera cam = c.GetComponent<Camera>(); if (cam != null) return cam; }
			return null;
		}
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
}
