// Stands in for NGUI's UIWidget: size, depth, colour, alpha and pivot of a drawn element (nothing is drawn).
using UnityEngine;

public partial class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public delegate void OnDimensionsChanged();
	public OnDimensionsChanged onChange;
	protected OnDimensionsChanged mOnDimensionsChanged;

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public bool autoResizeBoxCollider = false;
	public bool hideIfOffScreen = false;
	public bool fitAdjust = false;
	public bool isVisible = true;
	UIPanel mPanel;
	public UIPanel panel { get { if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject); return mPanel; } set { mPanel = value; } }
	/// <summary>
	/// Always null in this stub, unlike NGUI, where it gives the draw call that renders the widget.
	/// </summary>
	public UIDrawCall drawCall { get { return null; } }
	public Vector3[] corners { get { return localCorners; } }
	[SerializeField] protected Material mMat;
	protected Texture mTex;

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
	}
	public Color colour { get { return color; } set { color = value; } }

	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = Mathf.Clamp01(value); color = c; } }

	/// <summary>
	/// Only stores the value in this stub; NGUI's pivot setter also moves the widget so it stays in
	/// place, which rawPivot does not.
	/// </summary>
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public Pivot rawPivot { get { return mPivot; } set { mPivot = value; } }

	public Vector2 pivotOffset
	{
		get
		{
			int x = (int)mPivot % 3, y = (int)mPivot / 3;
			return new Vector2(x * 0.5f, 1f - y * 0.5f);
		}
	}

	public int width
	{
		get { return mWidth; }
		set { if (mWidth != value) { mWidth = value; DimensionsChanged(); } }
	}
	public int height
	{
		get { return mHeight; }
		set { if (mHeight != value) { mHeight = value; DimensionsChanged(); } }
	}
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int raycastDepth { get { return mDepth; } }

	public virtual Material material { get { return mMat; } set { mMat = value; } }
	public virtual Texture mainTexture { get { return mTex; } set { mTex = value; } }

	protected void DimensionsChanged()
	{
		if (autoResizeBoxCollider) ResizeCollider();
		if (mOnDimensionsChanged != null) mOnDimensionsChanged();
		if (onChange != null) onChange();
	}

	/// <summary>
	/// Empty in this stub; in NGUI it flags the widget to be rebuilt by its panel.
	/// </summary>
	public virtual void MarkAsChanged() { }

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; DimensionsChanged(); }

	/// <summary>Matches the box collider to the widget's size.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector2 o = pivotOffset;
		box.center = new Vector3((0.5f - o.x) * mWidth, (0.5f - o.y) * mHeight, 0f);
		box.size = new Vector3(mWidth, mHeight, 0f);
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 o = pivotOffset;
			float x0 = -o.x * mWidth, y0 = -o.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	protected override void Awake() { base.Awake(); }
}

/// <summary>Marks an object that holds widgets (NGUI's UIWidgetContainer).</summary>
public abstract partial class UIWidgetContainer : MonoBehaviour { }
