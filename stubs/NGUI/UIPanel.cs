// Stands in for NGUI's UIPanel (depth, alpha and clip region of a group of widgets) and UIRoot (the UI's root).
using System.Collections.Generic;
using UnityEngine;

public partial class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Clipping mClipping = Clipping.None;

	public Vector2 clipSoftness = new Vector2(4f, 4f);
	public int sortingOrder = 0;
	public int startingRenderQueue = 3000;
	public bool widgetsAreStatic = false;
	public Vector4 panelOffset;

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	public bool hasClipping { get { return mClipping == Clipping.SoftClip || mClipping == Clipping.TextureMask; } }
	public bool IsVisibled { get { return hasClipping; } }

	/// <summary>Clip area as centre x, y and size z, w.</summary>
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	public Vector4 finalClipRegion
	{
		get
		{
			if (mClipping == Clipping.None) return new Vector4(0f, 0f, Screen.width, Screen.height);
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}
	public Vector4 drawRegion { get { return finalClipRegion; } }
	public Vector2 clipPosition { get { Vector4 r = finalClipRegion; return new Vector2(r.x, r.y); } }

	public float width { get { return finalClipRegion.z; } }
	public float height { get { return finalClipRegion.w; } }

	public Vector3 worldPosition { get { return transform.position; } }
	public Matrix4x4 worldToLocal { get { return transform.worldToLocalMatrix; } }
	public Matrix4x4 mat { get { return worldToLocal; } }

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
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

	protected override void OnEnable() { base.OnEnable(); if (!list.Contains(this)) list.Add(this); }
	protected override void OnDisable() { list.Remove(this); base.OnDisable(); }

	/// <summary>Drops cached geometry; nothing is drawn here, so there is nothing to drop.</summary>
	public static void clearVertexCach() { }

	/// <summary>
	/// These methods and clearVertexCach do nothing in this stub. In NGUI, Refresh, SetDirty and
	/// RebuildAllDrawCalls make the panel rebuild its draw calls.
	/// </summary>
	public void Refresh() { }
	public void SetDirty() { }
	public void RebuildAllDrawCalls() { }

	public bool IsVisible(Vector3 worldPos)
	{
		// The panel's alpha is not checked here, so a point inside the clip area counts as visible
		// even on a fully transparent panel. NGUI returns false when the panel's alpha is near
		// zero.
		if (!hasClipping) return true;
		Vector3 p = worldToLocal.MultiplyPoint(worldPos);
		Vector4 r = finalClipRegion;
		return Mathf.Abs(p.x - r.x) <= r.z * 0.5f && Mathf.Abs(p.y - r.y) <= r.w * 0.5f;
	}

	public bool IsVisible(UIWidget w)
	{
		if (w == null || !w.enabled || !w.gameObject.activeInHierarchy) return false;
		return IsVisible(w.transform.position);
	}

	/// <summary>Offset that moves the area (min, max) inside the clip region.</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 r = finalClipRegion;
		float ox = r.z * 0.5f, oy = r.w * 0.5f;
		Vector2 cmin = new Vector2(min.x, min.y), cmax = new Vector2(max.x, max.y);
		Vector2 rmin = new Vector2(r.x - ox, r.y - oy), rmax = new Vector2(r.x + ox, r.y + oy);
		return NGUIMath.ConstrainRect(cmin, cmax, rmin, rmax);
	}

	public bool ConstrainTargetToBounds(Transform target, bool immediate)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target);
		Vector3 offset = CalculateConstrainOffset(b.min, b.max);
		// The immediate flag is ignored, and the target always jumps by the offset. When immediate
		// is false, NGUI starts a SpringPosition towards the target instead.
		if (offset.sqrMagnitude > 0f)
		{
			target.localPosition += offset;
			return true;
		}
		return false;
	}

	public static UIPanel Find(Transform trans) { return NGUITools.FindInParents<UIPanel>(trans); }
}

public partial class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.FixedSize;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool adjustByDPI = false;

	public int activeHeight { get { return scalingStyle == Scaling.PixelPerfect ? Screen.height : manualHeight; } }

	public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }

	public float GetPixelSizeAdjustment(int height)
	{
		height = Mathf.Max(2, height);
		// This stub never uses minimumHeight or maximumHeight, so PixelPerfect always gives 1
		// here. NGUI adjusts screen heights that fall outside that range.
		if (scalingStyle == Scaling.FixedSize) return (float)manualHeight / height;
		return 1f;
	}

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}

	protected virtual void Awake() { }
	protected virtual void OnEnable() { list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }
}
