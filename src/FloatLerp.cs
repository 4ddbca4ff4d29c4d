using UnityEngine;
using System;
using System.Collections.Generic;

// 数值插值动画：每帧把 from 插值到 to，结束时回调
public class FloatLerp : MonoBehaviour
{
	public enum LerpType
	{
		Once,
	}

	public class Element
	{
		public float from;
		public float to;
		public float time;
		public bool ignoreTimeScale;
		public LerpType type;
		public float elapsed;

		public Element(float from, float to, float time, bool ignoreTimeScale = false, LerpType type = LerpType.Once)
		{
			this.from = from;
			this.to = to;
			this.time = time;
			this.ignoreTimeScale = ignoreTimeScale;
			this.type = type;
		}
	}

	class Item
	{
		public Element element;
		public Action<float, Color> onUpdate;
		public Action onFinish;
	}

	private List<Item> m_items = new List<Item>();
	private float m_lastRealTime;

	public static FloatLerp instance
	{
		get { return MonoInstancePool.getInstance<FloatLerp>(); }
	}

	public void AddElement(Element element, Action<float, Color> onUpdate, Action onFinish)
	{
		m_items.Add(new Item { element = element, onUpdate = onUpdate, onFinish = onFinish });
	}

	void Start()
	{
		// Baseline for the real-time delta of the first Update.
		m_lastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float realDelta = Time.realtimeSinceStartup - m_lastRealTime;
		m_lastRealTime = Time.realtimeSinceStartup;
		// 回调里可能再加新的插值，遍历副本
		foreach (Item item in m_items.ToArray())
		{
			Element e = item.element;
			// Real time keeps the tween running when timeScale is 0.
			e.elapsed += e.ignoreTimeScale ? realDelta : Time.deltaTime;
			// A time of 0 or less finishes in the first frame at the target value.
			float t = e.time > 0 ? Mathf.Clamp01(e.elapsed / e.time) : 1f;
			if (item.onUpdate != null)
				item.onUpdate(Mathf.Lerp(e.from, e.to, t), Color.white);
			if (t >= 1f)
			{
				// Removed before onFinish, so the callback can add a new element without it being
				// finished too.
				m_items.Remove(item);
				if (item.onFinish != null)
					item.onFinish();
			}
		}
	}
}
