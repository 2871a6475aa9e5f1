// Stands in for NGUI's UIGrid and UITable: they lay out their (active) children in order, in cells or by size.
using System.Collections.Generic;
using UnityEngine;

public partial class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// Neither animateSmoothly nor keepWithinPanel is read by this stub's Reposition, which sets
	/// each position at once; NGUI's grid springs children into place and keeps them inside the
	/// panel when these are set.
	/// </summary>
	public bool animateSmoothly = false;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public bool sorted = false;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	bool mReposition = false;
	/// <summary>Asks for a reposition on the next update (re-enables the grid).</summary>
	public bool repositionNow { get { return mReposition; } set { if (value) { mReposition = true; enabled = true; } else mReposition = false; } }

	protected bool mStarted = false;

	/// <summary>The children that take part in the layout, sorted as the grid sorts them.</summary>
	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorting != Sorting.None || sorted)
		{
			if (sorting == Sorting.Alphabetic || (sorting == Sorting.None && sorted)) Sort(list, SortByName);
			else if (sorting == Sorting.Horizontal) Sort(list, SortHorizontal);
			else if (sorting == Sorting.Vertical) Sort(list, SortVertical);
			else if (onCustomSort != null) Sort(list, onCustomSort);
		}
		return list;
	}

	/// <summary>
	/// An insertion sort that keeps children which compare equal in hierarchy order; NGUI's grid
	/// sorts with List.Sort, which does not promise that.
	/// </summary>
	static void Sort(List<Transform> list, System.Comparison<Transform> cmp)
	{
		// stable, as the order of equal children must stay the hierarchy's
		List<Transform> copy = new List<Transform>(list);
		list.Clear();
		foreach (Transform t in copy)
		{
			int at = list.Count;
			while (at > 0 && cmp(list[at - 1], t) > 0) --at;
			list.Insert(at, t);
		}
	}

	/// <summary>
	/// Ordinal comparison here, whereas NGUI compares names with string.Compare, which follows the
	/// current culture, so mixed-case or accented names may come out in another order.
	/// </summary>
	public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	public int GetIndex(Transform trans) { return GetChildList().IndexOf(trans); }

	public void AddChild(Transform trans) { AddChild(trans, true); }
	public void AddChild(Transform trans, bool sort)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	public bool RemoveChild(Transform t)
	{
		if (t == null || t.parent != transform) return false;
		t.parent = null;
		Reposition();
		return true;
	}

	protected virtual void Start()
	{
		mStarted = true;
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		if (mReposition) { mReposition = false; Reposition(); }
		enabled = false;
	}

	/// <summary>Places each child in its cell, row by row (or column by column), then calls onReposition.</summary>
	public virtual void Reposition()
	{
		if (Application.isPlaying && !mStarted) { repositionNow = true; return; }
		List<Transform> list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (pivot != UIWidget.Pivot.TopLeft && list.Count > 0)
		{
			int cx = (int)pivot % 3, cy = (int)pivot / 3;
			float w = arrangement == Arrangement.Horizontal ? maxX * cellWidth : maxY * cellWidth;
			float h = arrangement == Arrangement.Horizontal ? maxY * cellHeight : maxX * cellHeight;
			Vector3 shift = new Vector3(-w * 0.5f * cx, h * 0.5f * cy, 0f);
			foreach (Transform t in list) t.localPosition += shift;
		}
		mReposition = false;
		if (onReposition != null) onReposition();
	}
}

public partial class UITable : UIWidgetContainer
{
	public delegate void OnReposition();
	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	/// <summary>
	/// keepWithinPanel is not read by this stub; NGUI's table constrains itself to its panel when
	/// it is set.
	/// </summary>
	public bool keepWithinPanel = false;
	public bool sorted = false;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	bool mReposition = false;
	/// <summary>Asks for a reposition on the next late update (re-enables the table).</summary>
	public bool repositionNow { get { return mReposition; } set { if (value) { mReposition = true; enabled = true; } else mReposition = false; } }
	public bool reposition { get { return repositionNow; } set { repositionNow = value; } }

	protected bool mStarted = false;

	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic || (sorting == Sorting.None && sorted)) list.Sort(UIGrid.SortByName);
		else if (sorting == Sorting.Horizontal) list.Sort(UIGrid.SortHorizontal);
		else if (sorting == Sorting.Vertical) list.Sort(UIGrid.SortVertical);
		else if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	protected virtual void Start()
	{
		mStarted = true;
		Reposition();
		enabled = false;
	}

	protected virtual void LateUpdate()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	/// <summary>Stacks the children by their widget bounds, in columns when columns is above 0.</summary>
	public virtual void Reposition()
	{
		if (Application.isPlaying && !mStarted) { repositionNow = true; return; }
		mReposition = false;
		List<Transform> children = GetChildList();
		int cols = columns > 0 ? columns : 1;
		int rows = (children.Count + cols - 1) / cols;
		Bounds[] bounds = new Bounds[children.Count];
		float[] colW = new float[cols];
		float[] rowH = new float[rows];
		for (int i = 0; i < children.Count; ++i)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i]);
			colW[i % cols] = Mathf.Max(colW[i % cols], bounds[i].size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], bounds[i].size.y);
		}
		float yOffset = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float xOffset = 0f;
			for (int c = 0; c < cols; ++c)
			{
				int i = r * cols + c;
				if (i >= children.Count) break;
				Transform t = children[i];
				Bounds b = bounds[i];
				Vector3 pos = t.localPosition;
				pos.x = xOffset + b.extents.x - b.center.x + padding.x;
				if (direction == Direction.Down) pos.y = -yOffset - b.extents.y - b.center.y - padding.y;
				else pos.y = yOffset + b.extents.y - b.center.y + padding.y;
				t.localPosition = pos;
				xOffset += colW[c] + padding.x * 2f;
			}
			yOffset += rowH[r] + padding.y * 2f;
		}
		if (onReposition != null) onReposition();
	}
}
