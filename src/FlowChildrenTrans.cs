/*
 * Lays out this transform's active children one after another from a corner of a box of size
 * m_RangeSize centred at m_Offset, along x or, in vertical mode, along y, and can wrap them onto
 * new lines. Remap or enabling the component sets m_mark. The next Update, after any delay that
 * was requested, rebuilds the filtered child list and sorts it by name if asked. The Update after
 * that moves the children and disables the component, so a layout takes at least two frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Vertical, from top to bottom, from left to right

public class FlowChildrenTrans : MonoBehaviour
{

	public class TransCompare : IComparer<Transform>
	{
		private int m_Index = 1;

		public TransCompare (SortType sortType)
		{
			if (sortType == SortType.desc) {
				m_Index = -1;
			} else {
				m_Index = 1;
			}
		}

		public int Compare (Transform x, Transform y)
		{
			if (y == null) {
				return -1;
			}
			if (x == null) {
				return 1;
			}
			return x.gameObject.name.CompareTo (y.gameObject.name) * m_Index;
		}
	}

	public Vector2 m_Direction = new Vector2 (1, -1);
	public bool m_VerticalMode = false;
	public SortType m_SortType = SortType.none;
	public string m_IgnoreTrans;
	public bool m_AutoNextLine = false;
	public Vector2 m_RangeSize = Vector2.zero;
	public Vector2 m_Pandding = Vector2.zero;
	public Vector3 m_Offset = Vector3.zero;

	public enum SortType
	{
		none,
		asce,
		desc
	}

	List<Transform> m_Childrens;

	bool m_mark;

	int m_Delay = 0;

	public void Remap ()
	{
		enabled = true;
		m_mark = true;
		m_Delay = 1;
	}

	void OnEnable ()
	{
		if (!m_mark) {
			m_mark = true;
		}
	}

	void Update ()
	{
		if (m_Delay-- > 0) {
			return;
		}

		// Until a child list has been built, this branch runs again every frame until an eligible
		// child appears. A rebuild that finds no eligible child keeps the previous list.
		if (m_mark || m_Childrens == null) {
			m_mark = false;
			ValidateChildren ();
		} else {
			ValidatePosition (m_VerticalMode);
			enabled = false;
		}
	}

	void ValidateChildren ()
	{
		var childList = new List<Transform> ();
		for (int j = 0; j < transform.childCount; ++j) {
			Transform trans = transform.GetChild (j);
			if (!string.IsNullOrEmpty (m_IgnoreTrans)) {
				if (trans.gameObject.name.Contains (m_IgnoreTrans)) { 
					continue;
				}
			}
			if (!trans.gameObject.activeSelf) {
				continue;
			}
			childList.Add (trans);
		}

		if (childList.Count == 0) {
			return;
		}

		if (m_SortType != SortType.none) {
			childList.Sort (new TransCompare (m_SortType));
		}
		m_Childrens = childList;
	}

	void ValidatePosition (bool isVertical)
	{
		if (m_Childrens != null) {
			Bounds parentBounds = new Bounds (m_Offset, m_RangeSize);

			float maxSize = isVertical ? m_RangeSize.y : m_RangeSize.x;

			// An x direction of -1 starts at the right edge and a y direction of 1 starts at the
			// bottom; otherwise the start is left and top. Example: box 200x100 at the origin,
			// default direction (1, -1), first child 40x20. The start is (-100, 50) and offsetW is
			// (20, -10), so the child's centre lands at (-80, 40).
			Vector3 startPos = new Vector3 ((m_Direction.x == -1 ? parentBounds.max.x : parentBounds.min.x),
			                      (m_Direction.y == 1 ? parentBounds.min.y : parentBounds.max.y));

			Vector3 offsetPosition = Vector3.zero;

			Vector3 maxRect = Vector3.zero;

			for (int i = 0; i < m_Childrens.Count; i++) {
				Transform child = m_Childrens [i];
				if (!child) {
					continue;
				}
				Bounds childBounds = NGUIMath.CalculateRelativeWidgetBounds (transform, child);
				Vector3 childSize = childBounds.size;

				if (i != 0) {
					if (isVertical) {
						offsetPosition.y += m_Pandding.y;
					} else {
						offsetPosition.x += m_Pandding.x;
					}
				}

				// If this child would pass the box length on the current line, the main offset
				// resets to 0. The cross offset then grows by this child's own cross size plus
				// padding.
				Vector2 nextSize = offsetPosition + childSize;
				// auto next line
				if (m_AutoNextLine) {
					// turn line
					if (isVertical) {
						if (nextSize.y > maxSize) {
							offsetPosition.y = 0;
							offsetPosition.x += (childBounds.size.x + m_Pandding.x);
						}
					} else {
						if (nextSize.x > maxSize) {
							offsetPosition.x = 0;
							offsetPosition.y += (childBounds.size.y + m_Pandding.y);
						}
					}

				}
				maxRect.x = Mathf.Max (nextSize.x, maxRect.x);
				maxRect.y = Mathf.Max (nextSize.y, maxRect.y);

				Vector3 offsetW = (offsetPosition + childSize * 0.5f);
				offsetW.x *= m_Direction.x;
				offsetW.y *= m_Direction.y;
				// adjust position with local anchor
				Vector3 scrollOffset = startPos + offsetW - childBounds.center;
				// childBounds is measured relative to this transform, with the child where it
				// currently sits, so target minus its centre is a relative move. Zeroing z leaves
				// depth untouched.
				scrollOffset.z = 0;
				child.localPosition += scrollOffset;

				if (isVertical) {
					offsetPosition.y += childSize.y;
				} else {
					offsetPosition.x += childSize.x;
				}
			}
		}
	}
}
