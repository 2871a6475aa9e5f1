/*
 * Sizes the back sprite to enclose the other enabled widgets under this object, adding padding and
 * keeping minimum sizes. It then moves up to eight edge and corner transforms onto the sprite's
 * outline and can re-centre the content. This work runs in Update only while the dirty flag is
 * set. Start sets the flag, every alias property can only raise it, and each resize also raises it
 * on m_Referenced so that a linked layout follows. bounds returns the box measured by the last
 * resize.
 */
using System;
using UnityEngine;

public class UIResize : MonoBehaviour
{
	public bool autoCenter;

	public int HPadding;

	public int VPadding;

	public int minWidth;

	public int minHeight;

	public UISprite back;

	public Transform TopLeft;

	public Transform Top;

	public Transform TopRight;

	public Transform Left;

	public Transform Right;

	public Transform BottomLeft;

	public Transform Bottom;

	public Transform BottomRight;

	public UIResize m_Referenced;

	private bool _dirty;

	/// <summary>
	/// This is the local position at Start; center offsets from it, so repeated centring does not
	/// accumulate.
	/// </summary>
	private Vector3 _oldPosition;

	private Bounds m_OldBounds;

	public bool Dirty
	{
		// This setter only raises the flag; assigning false leaves a pending resize in place.
		set
		{
			if (value)
			{
				_dirty = true;
			}
		}
	}

	// Under the names callers use to ask for a new layout.
	public bool isDirty { get { return _dirty; } set { Dirty = value; } }
	public bool m_bBegin { set { Dirty = value; } }
	public bool UpdateSizeImmediately { set { Dirty = value; } }
	public bool needUpdate { set { Dirty = value; } }
	public bool m_Reposition { set { Dirty = value; } }
	public bool ForceResize { set { Dirty = value; } }
	public bool m_Relayout { set { Dirty = value; } }

	public Bounds bounds
	{
		get
		{
			return m_OldBounds;
		}
	}

	private void Start()
	{
		_oldPosition = base.transform.localPosition;
		_dirty = true;
	}

	private void Update()
	{
		if (_dirty)
		{
			resize();
			if ((bool)m_Referenced)
			{
				m_Referenced.Dirty = true;
			}
		}
		// The flag is cleared after resize, so a request raised while resize runs in this Update
		// is dropped.
		_dirty = false;
	}

	public void resize()
	{
		// Bounds are measured in this object's own space and skip back itself, so the sprite does
		// not size itself to its own previous outline.
		Bounds bounds = CalculateRelativeWidgetBounds(base.transform, base.transform, false);
		m_OldBounds = bounds;
		switch (back.pivot)
		{
		case UIWidget.Pivot.TopLeft:
		case UIWidget.Pivot.TopRight:
		case UIWidget.Pivot.BottomLeft:
		case UIWidget.Pivot.BottomRight:
			back.width = (int)bounds.size.x + HPadding;
			back.height = (int)bounds.size.y + VPadding;
			break;
		// Non-corner pivots add twice the gap between the content centre and the sprite's position
		// on that axis. The gap is truncated before doubling: with size 100, HPadding 20 and a gap
		// of 5.7, the width is 100 + 20 + 5 * 2 = 130.
		case UIWidget.Pivot.Center:
			back.width = (int)bounds.size.x + HPadding + (int)Math.Abs(bounds.center.x - back.transform.position.x) * 2;
			back.height = (int)bounds.size.y + VPadding + (int)Math.Abs(bounds.center.y - back.transform.position.y) * 2;
			break;
		case UIWidget.Pivot.Left:
		case UIWidget.Pivot.Right:
			back.width = (int)bounds.size.x + HPadding;
			back.height = (int)bounds.size.y + VPadding + (int)Math.Abs(bounds.center.y - back.transform.position.y) * 2;
			break;
		case UIWidget.Pivot.Top:
		case UIWidget.Pivot.Bottom:
			back.width = (int)bounds.size.x + HPadding + (int)Math.Abs(bounds.center.x - back.transform.position.x) * 2;
			back.height = (int)bounds.size.y + VPadding;
			break;
		}
		if (back.width < minWidth)
		{
			back.width = minWidth;
		}
		if (back.height < minHeight)
		{
			back.height = minHeight;
		}
		// Anchors follow the final clamped size, so this call comes after the minimum checks.
		reposeAnchorWidght();
		if (autoCenter)
		{
			center();
		}
	}

	private void center()
	{
		Bounds bounds = CalculateRelativeWidgetBounds(base.transform, base.transform, false);
		Vector3 center = bounds.center;
		// This puts the content's centre at the start position: with _oldPosition (0,0) and a
		// bounds centre of (10,-4), localPosition becomes (-10,4).
		base.transform.localPosition = _oldPosition - center;
	}

	private void reposeAnchorWidght()
	{
		// Corners are read as indexed here: 0 bottom-left, 1 top-left, 2 top-right, 3
		// bottom-right. Edge anchors take only one coordinate, and every anchor keeps its z.
		Vector3[] worldCorners = back.worldCorners;
		if (TopLeft != null)
		{
			Vector3 position = TopLeft.position;
			position.x = worldCorners[1].x;
			position.y = worldCorners[1].y;
			TopLeft.position = position;
		}
		if (Top != null)
		{
			Vector3 position2 = Top.position;
			position2.y = worldCorners[1].y;
			Top.position = position2;
		}
		if (TopRight != null)
		{
			Vector3 position3 = TopRight.position;
			position3.x = worldCorners[2].x;
			position3.y = worldCorners[2].y;
			TopRight.position = position3;
		}
		if (Left != null)
		{
			Vector3 position4 = Left.position;
			position4.x = worldCorners[1].x;
			Left.position = position4;
		}
		if (Right != null)
		{
			Vector3 position5 = Right.position;
			position5.x = worldCorners[2].x;
			Right.position = position5;
		}
		if (BottomLeft != null)
		{
			Vector3 position6 = BottomLeft.position;
			position6.x = worldCorners[0].x;
			position6.y = worldCorners[0].y;
			BottomLeft.position = position6;
		}
		if (Bottom != null)
		{
			Vector3 position7 = Bottom.position;
			position7.y = worldCorners[0].y;
			Bottom.position = position7;
		}
		if (BottomRight != null)
		{
			Vector3 position8 = BottomRight.position;
			position8.x = worldCorners[3].x;
			position8.y = worldCorners[3].y;
			BottomRight.position = position8;
		}
	}

	/// <summary>
	/// The search includes parent itself. When considerInactive is true it also includes inactive
	/// objects and disabled widgets. Each widget's four world corners are turned into tran's local
	/// space and folded into a min/max box. If no widget counts, the result is an empty box at the
	/// origin.
	/// </summary>
	public Bounds CalculateRelativeWidgetBounds(Transform tran, Transform parent, bool considerInactive)
	{
		if (parent != null)
		{
			UIWidget[] componentsInChildren = parent.GetComponentsInChildren<UIWidget>(considerInactive);
			if (componentsInChildren.Length > 0)
			{
				Vector3 vector = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 vector2 = new Vector3(float.MinValue, float.MinValue, float.MinValue);
				Matrix4x4 worldToLocalMatrix = tran.worldToLocalMatrix;
				bool flag = false;
				int i = 0;
				for (int num = componentsInChildren.Length; i < num; i++)
				{
					UIWidget uIWidget = componentsInChildren[i];
					if (considerInactive || uIWidget.enabled)
					{
						if (uIWidget == back)
						{
							continue;
						}
						Vector3[] worldCorners = uIWidget.worldCorners;
						for (int j = 0; j < 4; j++)
						{
							Vector3 rhs = worldToLocalMatrix.MultiplyPoint3x4(worldCorners[j]);
							vector2 = Vector3.Max(rhs, vector2);
							vector = Vector3.Min(rhs, vector);
						}
						flag = true;
					}
				}
				if (flag)
				{
					// Starting from a zero-size box at the minimum and encapsulating the maximum
					// spans exactly from min to max.
					Bounds result = new Bounds(vector, Vector3.zero);
					result.Encapsulate(vector2);
					return result;
				}
			}
		}
		return new Bounds(Vector3.zero, Vector3.zero);
	}
}
