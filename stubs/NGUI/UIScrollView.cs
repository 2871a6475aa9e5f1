// Stands in for NGUI's UIScrollView, UIDragScrollView, SpringPanel and SpringPosition. There is no dragging on
// this screen: scroll views hold their settings and move only when code asks (ResetPosition, SpringPanel).
using UnityEngine;

public partial class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }

	public delegate void OnDragNotification();

	public static BetterList<UIScrollView> list = new BetterList<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public bool smoothDragStart = true;
	public float momentumAmount = 35f;
	public Vector2 relativePositionOnReset = Vector2.zero;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	protected UIPanel mPanel;
	protected bool mPressed = false;
	protected bool mShouldMove = false;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
	public bool isDragging { get { return mPressed; } }
	public SpringPanel springPanel { get { return GetComponent<SpringPanel>(); } }
	/// <summary>The component whose enabled state lets the list scroll: the scroll view itself.</summary>
	public UIScrollView SliderItem { get { return this; } }

	public virtual bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public virtual bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }

	/// <summary>Bounds of the content relative to the scroll view.</summary>
	public virtual Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	/// <summary>Whether the content is larger than the clip area.</summary>
	public virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			if (panel == null) return false;
			Vector4 clip = panel.finalClipRegion;
			Bounds b = bounds;
			return (canMoveHorizontally && b.size.x > clip.z) || (canMoveVertically && b.size.y > clip.w);
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

	/// <summary>Moves the content back inside the clip area.</summary>
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		if (panel == null) return false;
		Bounds b = bounds;
		Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal) constraint.x = 0f;
		if (!vertical) constraint.y = 0f;
		if (constraint.sqrMagnitude > 0.1f)
		{
			MoveRelative(constraint);
			return true;
		}
		return false;
	}

	public void DisableSpring() { SpringPanel sp = GetComponent<SpringPanel>(); if (sp != null) sp.enabled = false; }

	public virtual void UpdateScrollbars() { }
	public virtual void UpdateScrollbars(bool recalculateBounds) { }
	public void UpdatePosition() { }
	public virtual void InvalidateBounds() { }

	/// <summary>Moves the content to relativePositionOnReset (0,0 = top left of the content).</summary>
	public void ResetPosition()
	{
		if (panel == null) return;
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
	}

	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		DisableSpring();
		Bounds b = bounds;
		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx, top = b.max.y - hy, bottom = b.min.y + hy;
		float cx = right > left ? Mathf.Lerp(left, right, x) : clip.x;
		float cy = top > bottom ? Mathf.Lerp(top, bottom, y) : clip.y;
		Vector3 delta = new Vector3(canMoveHorizontally ? clip.x - cx : 0f, canMoveVertically ? clip.y - cy : 0f, 0f);
		MoveRelative(delta);
	}

	/// <summary>Moves the panel by the offset, keeping the clip area over the same place of the screen.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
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

	public void Press(bool pressed) { mPressed = pressed; }
	public void Drag() { }
	public void Scroll(float delta) { }
}

public partial class UIDragScrollView : MonoBehaviour
{
	UIScrollView mScroll;

	/// <summary>The scroll view this object drags: set, or the one found above it.</summary>
	public UIScrollView scrollView
	{
		get { if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(transform); return mScroll; }
		set { mScroll = value; }
	}

	void OnPress(bool pressed) { if (scrollView != null && enabled) scrollView.Press(pressed); }
}

/// <summary>Moves a panel (scroll view) towards a target position over frames, keeping its clip area in place.</summary>
public partial class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;
	UIScrollView mDrag;

	void Start()
	{
		mPanel = GetComponent<UIPanel>();
		mDrag = GetComponent<UIScrollView>();
	}

	void Update()
	{
		AdvanceTowardsPosition();
	}

	protected virtual void AdvanceTowardsPosition()
	{
		float delta = Time.deltaTime;
		Transform trans = transform;
		Vector3 before = trans.localPosition;
		Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * delta));
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		trans.localPosition = after;
		Vector3 offset = after - before;
		if (mPanel != null)
		{
			Vector2 cr = mPanel.clipOffset;
			cr.x -= offset.x;
			cr.y -= offset.y;
			mPanel.clipOffset = cr;
		}
		if (!enabled && onFinished != null)
		{
			current = this;
			onFinished();
			current = null;
		}
	}

	/// <summary>Starts the spring on the object (added when missing) towards pos.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>Moves an object towards a target position over frames (NGUI's SpringPosition).</summary>
public partial class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();
	public static SpringPosition current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 pos = worldSpace ? transform.position : transform.localPosition;
		pos = Vector3.Lerp(pos, target, Mathf.Clamp01(strength * Time.deltaTime));
		if ((pos - target).sqrMagnitude < 0.01f) { pos = target; enabled = false; }
		if (worldSpace) transform.position = pos; else transform.localPosition = pos;
		if (!enabled && onFinished != null) { current = this; onFinished(); current = null; }
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
