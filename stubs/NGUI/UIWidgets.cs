// Part of the stand-in for the NGUI toolkit: the rectangles that make up a UI (UIRect with its anchors, UIWidget,
// UILabel, UISprite, UI2DSprite, UIPanel, UIRoot) and the sprite atlas. Nothing is drawn: they hold what the game
// sets and reads back (text, sprite names, colour, size, depth, anchors).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: a point at `relative` (0 = left/bottom, 1 = right/top) of the target, plus `absolute` pixels.</summary>
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	/// <summary>
	/// Where both sides of a direction are anchored to the same target of known size, sets this rect's size
	/// on that axis from the anchors. Positions are not laid out.
	/// </summary>
	public void UpdateAnchors()
	{
		UIWidget self = this as UIWidget;
		if (self == null) return;
		float size;
		if (leftAnchor.target != null && leftAnchor.target == rightAnchor.target && SizeOf(leftAnchor.target, true, out size))
			self.width = (int)System.Math.Round(size * (rightAnchor.relative - leftAnchor.relative) + rightAnchor.absolute - leftAnchor.absolute);
		if (bottomAnchor.target != null && bottomAnchor.target == topAnchor.target && SizeOf(bottomAnchor.target, false, out size))
			self.height = (int)System.Math.Round(size * (topAnchor.relative - bottomAnchor.relative) + topAnchor.absolute - bottomAnchor.absolute);
	}

	static bool SizeOf(Transform t, bool horizontal, out float size)
	{
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null) { size = horizontal ? w.width : w.height; return true; }
		UIPanel p = t.GetComponent<UIPanel>();
		if (p != null) { Vector2 v = p.GetViewSize(); size = horizontal ? v.x : v.y; return true; }
		size = 0f;
		return false;
	}
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }
	public delegate void OnDimensionsChanged();

	/// <summary>Which side follows the other when one is set; while Free, aspectRatio follows the size.</summary>
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;
	/// <summary>Called in LateUpdate after a change: the widget's first frame, a new size, or MarkAsChanged.</summary>
	public OnDimensionsChanged onChange;

	Color mColor = Color.white;
	int mWidth = 100;
	int mHeight = 100;
	int mDepth;
	bool mChangePending = true;
	int mNotifiedWidth = -1, mNotifiedHeight = -1;

	public virtual Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = System.Math.Max(0, value);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = (int)System.Math.Round(mWidth / aspectRatio);
			else if (keepAspectRatio == AspectRatioSource.Free && mHeight > 0) aspectRatio = (float)mWidth / mHeight;
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = System.Math.Max(0, value);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = (int)System.Math.Round(mHeight * aspectRatio);
			else if (keepAspectRatio == AspectRatioSource.Free && mHeight > 0) aspectRatio = (float)mWidth / mHeight;
		}
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>Asks for the widget to be refreshed: onChange runs at the end of the frame.</summary>
	public virtual void MarkAsChanged() { mChangePending = true; }

	/// <summary>Snaps the widget to whole pixels. Without art there is no native size, so the size stays as it is.</summary>
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		p.x = (float)System.Math.Round(p.x);
		p.y = (float)System.Math.Round(p.y);
		transform.localPosition = p;
	}

	protected virtual void LateUpdate()
	{
		if (onChange == null || (!mChangePending && mWidth == mNotifiedWidth && mHeight == mNotifiedHeight)) return;
		mChangePending = false;
		onChange();
		mNotifiedWidth = mWidth;
		mNotifiedHeight = mHeight;
	}
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
	/// <summary>Whether [RRGGBB] colour codes in the text are read as markup (not shown) or as plain text.</summary>
	public bool supportEncoding = true;
	public Overflow overflowMethod = Overflow.ShrinkContent;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

/// <summary>A sprite sheet; the game only passes atlases around and assigns them to sprites.</summary>
public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
	public int depth;
	/// <summary>The panel shows the whole screen.</summary>
	public Vector2 GetViewSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}

	public float width { get { return GetViewSize().x; } }

	/// <summary>Brings every anchored rect under the panel up to date.</summary>
	public void Refresh()
	{
		foreach (UIRect rect in GetComponentsInChildren<UIRect>()) rect.UpdateAnchors();
	}
}

public class UIRoot : MonoBehaviour
{
	/// <summary>Every enabled UI root (roots destroyed without OnDisable, by PlayerLoop.Reset, are dropped on the next enable).</summary>
	public static List<UIRoot> list = new List<UIRoot>();
	/// <summary>The virtual screen width the UI is designed for.</summary>
	public int manualWidth = 1280;

	protected void OnEnable() { list.RemoveAll(r => r == null); list.Add(this); }
	protected void OnDisable() { list.Remove(this); }
}
