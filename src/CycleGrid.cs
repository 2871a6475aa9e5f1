/*
 * Lays registered components out on a ring drawn in perspective. Each item keeps a fixed angle in
 * dictWidgets, spaced 360/m_MaxSize apart in join order, and _angle rotates the whole ring. The
 * item whose angle plus _angle lies nearest -90 is the front item. _drift holds rotation still to
 * apply; each Update moves part of it into _angle and calls UpdateWidgetsState to set position,
 * scale and depth. When idle, Update snaps the front item to exactly -90 and reports it through
 * the select callback.
 */
using UnityEngine;

using System.Collections.Generic;



public class CycleGrid : MonoBehaviour
{
	/**
	 * @desc_cn: 滚动完成回调
	 **/
	public delegate void SelectCallback(int index, bool isCenter);
	
	/// <summary>
	/// True after the settled callback has fired. Cleared when movement starts, so each settle
	/// reports once with isCenter true after one report with false.
	/// </summary>
	private bool _isFrist;
	private int _frontItem;
	private bool _dragging;
	/// <summary>
	/// Degrees of rotation still to add to _angle. Dragging and the FrontItem calls set it, and
	/// Update consumes it.
	/// </summary>
	private float _drift;
	private float _angle;
	private SelectCallback _selectCallback;

	public Vector2 m_Size = new Vector2(600, 300);

    public enum DepthMode { none = 0, panel = 1, widget = 2 };
	public DepthMode m_DepthMode = DepthMode.panel;

	public int m_MaxWidgetSize = 10;
	/// <summary>
	/// The slot count actually in use, at least 1. Update keeps it in step with the inspector field
	/// m_MaxWidgetSize.
	/// </summary>
	private int m_MaxSize = 10;

	public float m_DragSensitive = 1f;
	
	public float m_Distortion = 1f;
	public float m_Strength = 0.2f;
	public float m_MinAngle = 1f;
	public float m_MaxAngle = 7f;

	private int m_Depth = 1;
	/// <summary>
	/// Ordered so that an item's insertion index is the index used by frontItem, the indexer and
	/// DepthOfWidget.
	/// </summary>
	private OrderedDictionary<Component, float> dictWidgets = new OrderedDictionary<Component, float>();
	/// <summary>
	/// The distortion used in the last layout. Update compares it with m_Distortion to redraw when
	/// the inspector value changes.
	/// </summary>
	private float m_LastDistortion = 1f;

    #region private method	
	/// <summary>
	/// Depth falls with the circular distance from the front item. With m_MaxSize 10 and m_Depth 1,
	/// front item 0 gets 11, while items 1 and 9 (distance 1) both get 10.
	/// </summary>
	private int DepthOfWidget(int index)
	{
		 int offset = Mathf.Abs(index - _frontItem);
		 offset = Mathf.Min(offset, m_MaxSize - offset);
		 
		 return m_MaxSize - offset + m_Depth;
	}

    /// <summary>
    /// Changing the slot count respaces the existing items evenly from 0 in join order, then
    /// redraws.
    /// </summary>
    public void ResetMaxWidgetSize(int nNewMaxSize)
    {
        nNewMaxSize = Mathf.Max(1 , nNewMaxSize);
        if (nNewMaxSize == m_MaxSize)
        {
            return ;
        }

        m_MaxSize = nNewMaxSize;
        m_MaxWidgetSize = nNewMaxSize;
        float fOffsetAngle = 360f / m_MaxSize;

        float fPosAngle = 0;
        for ( int i = 0; i < dictWidgets.Count; ++i )
        {
            dictWidgets.SetValueAt(i, fPosAngle);
            fPosAngle += fOffsetAngle;
        }
        UpdateWidgetsState();
        
    }
	
	public bool isUseDepth
	{
        get {return isUsePanel || isUseWidget;}
	}

    public bool isUsePanel
    {
        get { return m_DepthMode == DepthMode.panel; }
    }

    public bool isUseWidget
    {
        get { return m_DepthMode == DepthMode.widget; }
    }
	
	public float OffsetAngleToFront(float angle, bool isForeward)
	{
		// DeltaAngle gives the shortest turn, from -180 to 180, that brings the item to -90. The
		// flag then forces a direction: forward results are at most 0 and backward results at
		// least 0. For example, 30 forward becomes -330.
		float offset = angle + _angle;
		float tmp = Mathf.DeltaAngle(offset, -90);
		
		if (isForeward && tmp > 0)
		{
			tmp -= 360;
		}
		else if (!isForeward && tmp < 0)
		{
			tmp += 360;
		}
		return tmp;
	}
	
	/*
	 * @desc_cn: 返回最小角度 -360 ~ 360
	 */
	public float MinOffsetAngleToFront(float angle)
	{
		float offset = angle + _angle;
		float tmp = Mathf.DeltaAngle(offset, -90);

		return tmp;
	}
	
	/*
	 * @desc_cn: 把指数素引的item滚动到前面
	 */
	public void FrontItem(int nIndex)
	{
		// An index past the end is ignored.
		if (nIndex < dictWidgets.Count)
		{
			float offset = dictWidgets.ValueAt(nIndex) + _angle;
			offset = Mathf.DeltaAngle(offset, -90);
			
			_drift = offset;
		}
	}
	
	public void FrontItem(int nIndex, bool isForeward)
	{
		_drift = OffsetAngleToFront(dictWidgets.ValueAt(nIndex), isForeward);
	}
	
	public void FrontItem(Component item)
	{
		if (dictWidgets.ContainsKey(item))
		{
			float offset = dictWidgets[item] + _angle;
			offset = Mathf.DeltaAngle(offset, -90);
			
			_drift = offset;
		}
	}
	
	/*
	 * @desc_cn: 缩放 1为不变 大于1缩小
	 */
	private float DepthProjection(float angle)
	{
		 // An angle of -90 (front) gives depth 1, and 90 (back) gives 0.
		 return (1 - Mathf.Sin(angle * Mathf.Deg2Rad)) * 0.5f;
	}
	
	private float ScaleProjection(float depth)
	{
		// With distortion at or below 1, scale stays 1. With distortion 2 or more, the back item
		// (depth 0) shrinks to 1 - 0.83 = 0.17.
		return 1 - (1 - depth) * Mathf.Clamp01(m_LastDistortion - 1) * 0.83f;
	}
	
	/*
	 * @desc_cn: 每个项的偏移角度 angle
	 */
	public float Angle
	{
		get {return (360f / m_MaxSize);}
	}
	
	private Vector3 PositionProjection(float hAngle, float depth)
	{
		 Vector3 pos = Vector3.zero;

		 // k, from 0 to 1, is how strongly distortion bends the ring. Items toward the back are
		 // pulled toward 90 by up to 62% of their angular distance from it, while the front item
		 // (depth 1) is not shifted.
		 float k = Mathf.Clamp01(m_LastDistortion - 1);
		 float tmp = Mathf.DeltaAngle(hAngle, 90);
		 float offset = tmp * (1 - depth) * k * 0.62f;
		 offset = (hAngle + offset) * Mathf.Deg2Rad;
		 

		 pos.x = m_Size.x * Mathf.Cos(offset) * 0.5f;
		 // At depth 1 y is -0.5*m_Size.y, and at depth 0 it is +0.5*m_Size.y. The k term bends the
		 // middle depths.
		 pos.y = m_Size.y*(0.5f - (depth - k * (1 - depth) * depth));
		 pos.z = m_Size.x * Mathf.Sin(offset) * 0.5f;
		 return pos;
	}
    #endregion

    public SelectCallback onSelectCallback
    {
        get { return _selectCallback; }
        set { _selectCallback = value; }
    }

	/*
	 * @desc_cn: 多个CycleGrid有相互关系时，调整此值
	 *
	 */
	public int baseDepth
	{
		get
		{
			return m_Depth;
		}
		
		set
		{
			if (m_Depth == value)
			{
				return;
			}
			
			m_Depth = value;
			
			if (this.isUseDepth)
			{
				List<Component> arrayComp = dictWidgets.ListOfKeys;
				UpdateWidgetDepth(arrayComp);
			}
		}
	}
	
	public bool hasDrift
	{
		get {return (_drift != 0);}
	}
	// Under the names callers use.
	public SelectCallback onItemSwitch { get { return onSelectCallback; } set { onSelectCallback = value; } }
	public SelectCallback SelectCallback_ { get { return onSelectCallback; } set { onSelectCallback = value; } }
	public int WidgetCount_ { get { return baseDepth; } set { baseDepth = value; } }
	public bool Rotating_ { get { return hasDrift; } }
	public int m_CurItemIndex { get { return frontItem; } }

    #region public method
	public void Rotaion(float fPosAngle)
	{
		_drift = fPosAngle;
	}
	
	/*
	 * @desc_cn: 手动设置相对于0度正前方角度的偏移
	 */
	public void SetFrontAngle(float fAngle)
	{
		// Puts the item stored at fAngle straight at -90. For example, fAngle 36 gives _angle
		// -126, and 36 - 126 = -90. The change is immediate, with no easing.
		_angle = -fAngle - 90;
		_drift = 0;
		UpdateWidgetsState();
	}
	
	/*
	 * @desc_cn: 返回最靠前的Widget索引
	 */
	public int frontItem
	{
		get {return _frontItem;}
	}
	
	/*
	 * @desc_cn: 添加一个 -90度正前方的Widget
	 */
	public int JoinWidget(Component item)
	{
		// Rejects null and already-joined items, returns -1 for them, and otherwise returns the
		// new item's index.
		if (!item || dictWidgets.Count > m_MaxSize || dictWidgets.ContainsKey(item))
		{
			return -1;
		}

        if (isUsePanel)
        {
            UIPanel panel = item as UIPanel;
            if (!panel)
            {
                return -1;
            }
            // A base depth of 0 is replaced by the first joined item's own depth.
            if (baseDepth == 0)
            {
                baseDepth = panel.depth;
            }

            // The first item sits at 0 and each later one one slot past the last. _drift then
            // turns the ring forward to bring the newest item to the front.
            float fAngle = (dictWidgets.Count <= 0) ? 0f : dictWidgets.ValueAt(dictWidgets.Count - 1) + 360f / m_MaxSize;
            dictWidgets[item] = fAngle;
            _drift = OffsetAngleToFront(fAngle, true);
            panel.depth = DepthOfWidget(dictWidgets.Count - 1);
            // When no turn is needed, the layout is drawn here, since Update redraws only while
            // _drift is nonzero.
            if (_drift == 0)
            {
                UpdateWidgetsState();
            }

            return dictWidgets.Count - 1;
        }
        else if (isUseWidget)
        {
            UIWidget widget = item as UIWidget;
            if (!widget)
            {
                return -1;
            }

            if (baseDepth == 0)
            {
                baseDepth = widget.depth;
            }

            float fAngle = (dictWidgets.Count <= 0) ? 0f : dictWidgets.ValueAt(dictWidgets.Count - 1) + 360f / m_MaxSize;
            _drift = OffsetAngleToFront(fAngle, true);
            dictWidgets[item] = fAngle;
            widget.depth = DepthOfWidget(dictWidgets.Count - 1);
            if (_drift == 0)
            {
                UpdateWidgetsState();
            }

            return dictWidgets.Count - 1;
        }
        else
        {
            float fAngle = (dictWidgets.Count <= 0) ? 0f : dictWidgets.ValueAt(dictWidgets.Count - 1) + 360f / m_MaxSize;
            
            dictWidgets[item] = fAngle;
            _drift = OffsetAngleToFront(fAngle, true);
            if (_drift == 0)
            {
                UpdateWidgetsState();
            }

            return dictWidgets.Count - 1;
        }
	}

	public void ClearWidget()
	{
		// Only forgets the entries. Transforms keep their last layout, and _frontItem is not
		// reset, which Update tolerates through its _frontItem < Count check.
		dictWidgets.Clear();
	}

	private void UpdateWidgetsState()
	{
		m_LastDistortion = m_Distortion;

        float offset;
		float depth;
		float scale;
		Vector3 pos;
		
		int minFrontItem = 0;
        // Seeded as if item 0 sat at angle 0, as the first joined item does. The strict < keeps
        // the earliest item on ties.
        float minAngle = Mathf.Abs(Mathf.DeltaAngle(_angle, -90f));
		
		List<Component> arrayComp = dictWidgets.ListOfKeys;
		for (int i = 0; i < arrayComp.Count; ++i)
		{
			Component comp = arrayComp[i];
			
			offset = dictWidgets[comp] + _angle;
			
			depth = DepthProjection(offset);
			scale = ScaleProjection(depth);
			pos = PositionProjection(offset, depth);
			
			comp.transform.localScale = new Vector3(scale, scale, scale);
			comp.transform.localPosition = pos;
			
			float angle = Mathf.Abs(Mathf.DeltaAngle(offset, -90));
			if (angle < minAngle)
			{
				minFrontItem = i;
				minAngle = angle;
			}
		}
		
		// Depths are rewritten only when the front item changes, not every frame.
		if (_frontItem != minFrontItem)
		{
			_frontItem = minFrontItem;
			if (this.isUseDepth)
			{
				UpdateWidgetDepth(arrayComp);
			}
		}
	}
	
	/// <summary>
	/// Casts each item to the type of the current mode, so every joined item must match that mode.
	/// The else branch serves widget mode, because callers only get here when depth is in use.
	/// </summary>
	private void UpdateWidgetDepth(List<Component> arrayComp)
	{
        if (isUsePanel)
        {
            for ( int i = 0; i < arrayComp.Count; ++i )
            {
                UIPanel panel = arrayComp[i] as UIPanel;
                panel.depth = DepthOfWidget(i);
            }
        }
        else
        {
            for ( int i = 0; i < arrayComp.Count; ++i )
            {
                UIWidget widget = arrayComp[i] as UIWidget;
                widget.depth = DepthOfWidget(i);
            }
        }
	}
    #endregion

    #region event
	void Awake()
	{
        // Clamps the slot count to at least 1 before anything divides 360 by it.
        m_MaxSize = Mathf.Max(1, m_MaxWidgetSize);
        m_MaxWidgetSize = m_MaxSize;
	}

	private void Update()
	{
		if (m_MaxSize != this.m_MaxWidgetSize)
        {
            ResetMaxWidgetSize(this.m_MaxWidgetSize);
		}
		
		// When idle and not dragged, the remaining offset of the front item becomes new drift,
		// snapping it exactly onto -90.
		if (_drift == 0 && _frontItem < dictWidgets.Count && !_dragging)
		{
			float offset = dictWidgets.ValueAt(_frontItem) + _angle;
			offset = Mathf.DeltaAngle(offset, -90);
			_drift = offset;
		}
		if (_drift != 0)
		{
			// The first moving frame after a settle reports the current front item with isCenter
			// false.
			if (_isFrist)
			{
				_isFrist = false;
				OnSelected(_frontItem, false);
			}
			// The step is _drift * m_Strength, clamped to limits. For example, drift 50 at
			// strength 0.2 gives 10, capped to 7 by m_MaxAngle. Drift 3 gives 0.6, below
			// m_MinAngle, so the whole 3 is taken and the turn ends.
			float delta = Mathf.Lerp(0, _drift, m_Strength);

			if (Mathf.Abs(delta) < m_MinAngle)
			{
				delta = _drift;
			}
			else
			if (Mathf.Abs(delta) > m_MaxAngle)
			{
				delta = _drift > 0 ? Mathf.Abs(m_MaxAngle) : -Mathf.Abs(m_MaxAngle);
			}
			
			
			_angle += delta;
			_drift -= delta;

			UpdateWidgetsState();
		}
		else if (m_LastDistortion != m_Distortion)
		{
			UpdateWidgetsState();
		}
		else if (!_dragging && !_isFrist)
		{
			_isFrist = true;
			OnSelected(_frontItem,true);
		}
	}

    private void OnSelected(int nIndex , bool isCenter)
    {
        if (onSelectCallback != null)
        {
            onSelectCallback(nIndex , isCenter);
        }
    }
	/*
	 * @desc_cn: 返回子项中的第N项引用
	 */
	public int count
	{
		get {return dictWidgets.Count;}
	}
	
	public Component this[int index]
	{
		get {return dictWidgets.KeyAt(index);}
	}
	 #endregion
    #region handle event
	public void OnDrag(Vector2 delta)
	{
		_dragging = true;
		// Each drag event replaces the pending drift with the scaled horizontal delta, and
		// _dragging blocks the idle snap until EndDrag or release.
		_drift = delta.x * m_DragSensitive;
	}
	
	public void EndDrag()
	{
		_dragging = false;
	}

	private void OnPress(bool pressed)
	{
		_dragging = pressed;
	}

	#endregion

	[ContextMenu("Join Children")]
	public void JoinChildren()
	{
		// A child without the required component yields null, which JoinWidget rejects.
		ClearWidget();
		for (int i = 0; i < transform.childCount; ++i)
		{
            if ( isUsePanel )
            {
                JoinWidget(transform.GetChild(i).GetComponent<UIPanel>());
            }
		    else if (isUseWidget)
		    {
                JoinWidget(transform.GetChild(i).GetComponent<UIWidget>());
		    }
		    else
		    {
		        JoinWidget(transform.GetChild(i));
		    }
		}
	}
}
