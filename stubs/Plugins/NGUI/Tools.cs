// Stand-in for NGUI: the helpers NGUITools, NGUIText and RealTime (unscaled time).
using UnityEngine;

public static class NGUITools
{
	// No sound is played; there is no audio output.
	public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

public static class NGUIText
{
	// "RRGGBB" in hex, for the [RRGGBB] colour tags of label text.
	public static string EncodeColor(Color c)
	{
		int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
		int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
		int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
		return r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
	}
}

public class RealTime : MonoBehaviour
{
	static int mFrame = -1;
	static float mLast;
	static float mDelta;

	public static float time { get { return Time.realtimeSinceStartup; } }

	// Real seconds per frame: the first read in a frame measures it, spread evenly over frames nobody read.
	public static float deltaTime
	{
		get
		{
			int frame = Time.frameCount;
			if (frame != mFrame)
			{
				float now = Time.realtimeSinceStartup;
				mDelta = mFrame < 0 || frame < mFrame ? 0f : (now - mLast) / (frame - mFrame);
				mFrame = frame;
				mLast = now;
			}
			return mDelta;
		}
	}
}
