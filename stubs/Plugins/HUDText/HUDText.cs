// Stand-in for NGUI HUD Text: HUDText (floating numbers that expire), HUDRoot (where they live) and UIFollowTarget (keeps a UI object over a world object).
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	class Entry { public float time; public float stay; public UILabel label; }

	public Color defaultColor = Color.white;
	public float stayDuration = 1f;
	// Seconds an entry stays after its stay time while it fades out.
	public float fadeDuration = 1f;
	readonly List<Entry> mList = new List<Entry>();

	public void Add(object obj) { Add(obj, defaultColor, stayDuration); }

	// Each entry is a label under this object, so the player loop's `show` lists it until it expires.
	public void Add(object obj, Color c, float stay)
	{
		if (!enabled || obj == null) return;
		GameObject go = new GameObject("hud");
		go.layer = gameObject.layer;
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		UILabel lbl = go.AddComponent<UILabel>();
		lbl.text = obj.ToString();
		lbl.color = c;
		mList.Add(new Entry { time = RealTime.time, stay = stay, label = lbl });
	}

	void Update()
	{
		float now = RealTime.time;
		for (int i = mList.Count - 1; i >= 0; --i)
		{
			Entry e = mList[i];
			float age = now - e.time - e.stay;
			if (e.label != null && age < fadeDuration)
			{
				if (age > 0f) e.label.alpha = 1f - age / fadeDuration;
				continue;
			}
			if (e.label != null) Destroy(e.label.gameObject);
			mList.RemoveAt(i);
		}
	}
}

public class HUDRoot : MonoBehaviour
{
	public static GameObject go;
	static readonly Dictionary<Transform, HUDText>[] mHuds = { new Dictionary<Transform, HUDText>(), new Dictionary<Transform, HUDText>(), new Dictionary<Transform, HUDText>() };
	static readonly Color[] mColors = { Color.white, Color.yellow, Color.green };

	void Awake() { go = gameObject; }

	public static HUDText AddNormalHarmNFollow(Transform target) { return Get(0, target); }
	public static HUDText AddCritHarmNFollow(Transform target) { return Get(1, target); }
	public static HUDText AddRecoverFollow(Transform target) { return Get(2, target); }

	// One HUD text of each kind per followed object, under the HUD root; those of destroyed objects go with them.
	static HUDText Get(int kind, Transform target)
	{
		foreach (Dictionary<Transform, HUDText> d in mHuds)
		{
			foreach (Transform t in new List<Transform>(d.Keys))
			{
				if (t != null) continue;
				if (d[t] != null) Destroy(d[t].gameObject);
				d.Remove(t);
			}
		}
		if (target == null) return null;
		Dictionary<Transform, HUDText> huds = mHuds[kind];
		HUDText hud;
		if (huds.TryGetValue(target, out hud) && hud != null) return hud;
		GameObject obj = new GameObject(kind == 0 ? "hudNormal" : kind == 1 ? "hudCrit" : "hudRecover");
		if (go != null) { obj.transform.parent = go.transform; obj.layer = go.layer; }
		obj.transform.localScale = Vector3.one;
		hud = obj.AddComponent<HUDText>();
		hud.defaultColor = mColors[kind];
		obj.AddComponent<UIFollowTarget>().target = target;
		huds[target] = hud;
		return hud;
	}
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;

	// Puts this object where the target shows on screen, as seen by the UI camera.
	void LateUpdate()
	{
		if (target == null) return;
		if (gameCamera == null) gameCamera = Camera.main;
		if (uiCamera == null) uiCamera = UICamera.mainCamera;
		if (gameCamera == null || uiCamera == null) return;
		Vector3 vp = gameCamera.WorldToViewportPoint(target.position);
		if (vp.z <= 0f || vp.x < 0f || vp.x > 1f || vp.y < 0f || vp.y > 1f) return;
		transform.position = uiCamera.ViewportToWorldPoint(vp);
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), 0f);
	}
}
