// Stand-in for NGUI: the widgets (UIRect, UIWidget, UISprite, UITexture, UILabel), UIPanel and the UIAtlas/UIFont assets; they hold their state and draw nothing.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; }
}

public class UIWidget : UIRect
{
	protected Color mColor = Color.white;
	protected Material mMat;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth;

	public Color color { get { return mColor; } set { if (mColor != value) { mColor = value; MarkAsChanged(); } } }
	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; color = c; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
	public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }
	public virtual Material material { get { return mMat; } set { mMat = value; MarkAsChanged(); } }
	/// <summary>
	/// This is always null here; NGUI gives the main texture of the widget's material.
	/// </summary>
	public virtual Texture mainTexture { get { return null; } set { } }

	public void SetDimensions(int w, int h)
	{
		if (w == mWidth && h == mHeight) return;
		mWidth = Mathf.Max(w, 2);
		mHeight = Mathf.Max(h, 2);
		MarkAsChanged();
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
		// A mirrored widget loses its flip here; NGUI keeps the sign of the x and y scale.
		transform.localScale = Vector3.one;
	}

	// Nothing is drawn, so there is nothing to rebuild.
	public virtual void MarkAsChanged() { }
	public void SetDirty() { MarkAsChanged(); }
}

public class UISprite : UIWidget
{
	UIAtlas mAtlas;
	string mSpriteName;
	float mFill = 1f;

	public UIAtlas atlas { get { return mAtlas; } set { if (mAtlas != value) { mAtlas = value; MarkAsChanged(); } } }
	public string spriteName { get { return mSpriteName; } set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } } }
	public float fillAmount { get { return mFill; } set { float v = Mathf.Clamp01(value); if (mFill != v) { mFill = v; MarkAsChanged(); } } }
}

public class UITexture : UIWidget
{
	Texture mTexture;

	public override Texture mainTexture { get { return mTexture; } set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } } }
}

public class UILabel : UIWidget
{
	string mText = "";
	Color mEffectColor = Color.black;
	int mFontSize = 16;
	UIFont mFont;

	public string text { get { return mText; } set { string v = value ?? ""; if (mText != v) { mText = v; MarkAsChanged(); } } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; MarkAsChanged(); } }
	public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); MarkAsChanged(); } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; MarkAsChanged(); } }
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	// Clip rectangle: x, y = centre, z, w = size (none: the screen); clipOffset is how far the scroll view moved it.
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public Vector4 finalClipRegion { get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); } }
	public float width { get { return baseClipRegion.z > 0f ? baseClipRegion.z : Screen.width; } }
	public float height { get { return baseClipRegion.w > 0f ? baseClipRegion.w : Screen.height; } }

	public Vector2 GetViewSize() { return new Vector2(width, height); }
}

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}
