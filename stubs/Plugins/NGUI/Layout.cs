// Stand-in for NGUI: the layout containers (UIGrid, UITable) and the scroll view (UIScrollView, UIDragScrollView); they place transforms, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow;

	protected virtual void Start() { Reposition(); }
	protected virtual void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	// The children that take a cell, in cell order.
	public List<Transform> GetChildList()
	{
		List<Transform> l = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) l.Add(t);
		}
		if (sorting == Sorting.Alphabetic) l.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) l.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) l.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return l;
	}

	public void AddChild(Transform t)
	{
		if (t == null) return;
		t.parent = transform;
		Reposition();
	}

	// Fills the cells line by line from the top left: rows go right then down, columns down then right.
	public virtual void Reposition()
	{
		List<Transform> l = GetChildList();
		int x = 0, y = 0;
		foreach (Transform t in l)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UITable : UIWidgetContainer
{
	public enum Direction { Down, Up }

	public int columns;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public bool hideInactive = true;
	public bool repositionNow;

	protected virtual void Start() { Reposition(); }
	protected virtual void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public List<Transform> GetChildList()
	{
		List<Transform> l = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) l.Add(t);
		}
		if (sorted) l.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return l;
	}

	// A cell is as large as the largest widget in it; columns take their widest cell and rows their tallest.
	static Vector2 Size(Transform t)
	{
		Vector2 s = Vector2.zero;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
		{
			s.x = Mathf.Max(s.x, w.width);
			s.y = Mathf.Max(s.y, w.height);
		}
		return s;
	}

	// Lays the children out in rows of `columns` (0: a single row), each cell padded on all sides.
	public virtual void Reposition()
	{
		List<Transform> l = GetChildList();
		if (l.Count == 0) return;
		int cols = columns > 0 ? columns : l.Count;
		int rows = (l.Count + cols - 1) / cols;
		float[] colW = new float[cols], rowH = new float[rows];
		for (int i = 0; i < l.Count; ++i)
		{
			Vector2 s = Size(l[i]);
			colW[i % cols] = Mathf.Max(colW[i % cols], s.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], s.y);
		}
		float sign = direction == Direction.Down ? -1f : 1f;
		for (int i = 0; i < l.Count; ++i)
		{
			float x = padding.x, y = padding.y;
			for (int c = 0; c < i % cols; ++c) x += colW[c] + padding.x * 2f;
			for (int r = 0; r < i / cols; ++r) y += rowH[r] + padding.y * 2f;
			l[i].localPosition = new Vector3(x, sign * y, l[i].localPosition.z);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public Vector2 customMovement = new Vector2(1f, 0f);
	UIPanel mPanel;
	bool mStarted;
	Vector3 mStartPos;
	Vector2 mStartOffset;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) { mPanel = GetComponent<UIPanel>(); if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>(); }
			return mPanel;
		}
	}

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }

	void Awake() { Remember(); }

	void Remember()
	{
		if (mStarted) return;
		mStarted = true;
		mStartPos = transform.localPosition;
		mStartOffset = panel.clipOffset;
	}

	// The content moves by the offset and the clip window the other way, so the window stays on screen.
	public void MoveRelative(Vector3 relative)
	{
		Remember();
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 a = transform.InverseTransformPoint(absolute);
		Vector3 b = transform.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	// Back to where the content first was.
	public void ResetPosition()
	{
		Remember();
		transform.localPosition = mStartPos;
		panel.clipOffset = mStartOffset;
	}

	// Nothing springs back here: the moves are immediate.
	public void DisableSpring() { }

	// No bounds are known without rendering, so the content is never out of them.
	public bool RestrictWithinBounds(bool instant, bool horizontal = true, bool vertical = true) { return false; }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta)
	{
		if (scrollView == null || !enabled) return;
		scrollView.MoveRelative(new Vector3(scrollView.canMoveHorizontally ? delta.x : 0f, scrollView.canMoveVertically ? delta.y : 0f, 0f));
	}
}
