/*
 * Runs a popup menu that opens at a point on a ButtonAgent, shows a chosen set of its item buttons
 * and keeps itself on screen. OpenWith records the anchor in _posCache and sets _bToScreen. The
 * next Update lets showItem choose which items are visible, lays them out with TableTool, fits the
 * background with ResizeTool, then moves the menu so its adsorb point sits on the anchor while
 * staying inside the screen bounds. A clicked item fires clickItem and either opens its own
 * context menu as a linked child or closes this one. loseMenu can veto both opening and closing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PopupMenu : Popup {
	/// <summary>
	/// Return false to veto the change; bOpen is true from OpenWith and false from CloseMenu.
	/// </summary>
	public delegate bool MenuStatChange(PopupMenu menu, bool bOpen);
	/// <summary>
	/// index is the position of agent in the item array.
	/// </summary>
	public delegate void MenuItemEvent(int index, ButtonAgent agent);

	[Serializable]
	public class ResizeTool {
		public int	leftSpace	= 5;
		public int	rightSpace	= 5;
		public int	topSpace	= 5;
		public int  bottomSpace	= 5;
		/// <summary>
		/// Cached by resize in the space of the background's parent; GetMenuBounds reads it, so
		/// resize must run first.
		/// </summary>
		Bounds		bounds		= new Bounds();
		public Bounds GetMenuBounds(PopupMenu menu)
		{
			Bounds result	= bounds;
			// When the background sits under another transform, the cached min and max corners are
			// carried from the background's parent space through world space into the menu
			// parent's space, so FitPosition can compare them with the menu's localPosition.
			if( menu.background && menu.background.transform !=  menu.transform )
			{
				Matrix4x4 matrix= (menu.transform.parent ? menu.transform.parent.worldToLocalMatrix : Matrix4x4.identity) *(menu.background.transform.parent ? menu.background.transform.parent.localToWorldMatrix : Matrix4x4.identity);
				Vector3 min     = result.min;
				min				= matrix.MultiplyPoint(min);
				Vector3 max		= result.max;
				max				= matrix.MultiplyPoint(max);
				result			= new Bounds((min + max)*0.5f, max - min);
			}
			return result;
		}
		public void resize(PopupMenu menu)
		{
			// Without a background nothing is measured, and the cached bounds keep their last
			// value.
			if(!menu.background) return;
			bounds          = CalculateRelativeWidgetBounds(menu, false);
			menu.background.width	= (int)bounds.size.x;
			menu.background.height= (int)bounds.size.y;
			Vector2 Pivot   = menu.background.pivotOffset;
			Vector3 pos     = menu.background.transform.localPosition;
			// pivotOffset is a 0..1 fraction of the size, so the sprite's pivot lands on the
			// matching point of the bounds: centre (0,0), size (100,40) and pivot (0,1) give (-50,
			// 20), the top-left corner.
			pos.x			= bounds.center.x + (Pivot.x - 0.5f)*bounds.size.x;
			pos.y			= bounds.center.y + (Pivot.y - 0.5f)*bounds.size.y;
			menu.background.transform.localPosition = pos;
		}
		public Bounds CalculateRelativeWidgetBounds(PopupMenu menu, bool includeChildren)
		{
			if(menu != null)
			{
				// The bool passed to GetComponentsInChildren is its includeInactive flag, so false
				// leaves out widgets on inactive objects.
				UIWidget[] widgets = menu.GetComponentsInChildren<UIWidget>(includeChildren);
				if(widgets.Length > 0)
				{
					Vector3 minBounds = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
					Vector3 maxBounds = new Vector3(float.MinValue, float.MinValue, float.MinValue);
					// Corners are measured in the background's parent space, which is the space
					// the background is then sized and placed in.
					Matrix4x4 panelMatrix = menu.background.transform.parent ? menu.background.transform.parent.worldToLocalMatrix : Matrix4x4.identity;
					bool found = false;
					foreach (UIWidget widget in widgets) 
					{
						if(!includeChildren && !widget.enabled) continue;
						// The background is skipped so its old size cannot widen the area it is
						// being fitted to.
						if(widget == menu.background)continue;
						Vector3[] pColors = widget.worldCorners;
						for (int i = 0; i < 4; ++i) 
						{
							Vector3 v = panelMatrix.MultiplyPoint3x4(pColors[i]);
							maxBounds = Vector3.Max(v, maxBounds);
							minBounds = Vector3.Min(v, minBounds);
						}
						found = true;
					}
					if(found)
					{
						// Margins widen the box: widgets spanning x -40..40 with leftSpace and
						// rightSpace of 5 give -45..45.
						minBounds.x -= leftSpace;
						minBounds.y -= bottomSpace;
						maxBounds.x += rightSpace;
						maxBounds.y += topSpace;
						Bounds bounds = new Bounds(minBounds, Vector3.zero);
						bounds.Encapsulate(maxBounds);
						return bounds;
					}
				}
			}
			// No measured widgets give zero-size bounds at the origin.
			return new Bounds(Vector3.zero, Vector3.zero);
		}
	}

	[Serializable]
	public class TableTool {
		public bool							hideInactive = true;
		public int							columns = 0;
		public UITable.Direction			direction = UITable.Direction.Down;
		public Vector2						padding = Vector2.zero;
		public Transform					tableRoot = null;
		public bool							sorted = false;
		public bool							keepWithinPanel = false;
		protected UIPanel					mPanel;
		protected bool						mInitDone = false;
		protected bool						mReposition = false;
		protected List<Transform>			_children = new List<Transform>();
		public List<Transform> children(PopupMenu menu)
		{
			// The list is built only when it is empty; Reposition clears it first, so every layout
			// pass rescans the children.
			if( _children.Count == 0)
			{
				Transform trans = tableRoot == null ? menu.transform : tableRoot;
				_children.Clear();
				for (int i = 0; i < trans.childCount; ++i)
				{
					Transform t = trans.GetChild(i);
					// The background is never laid out as a table cell.
					if(menu.background && t == menu.background.transform)continue;
					if(t != null && t.gameObject != null)
					{
						if(!hideInactive || NGUITools.GetActive(t.gameObject))
						{
							_children.Add(t);
						}
					}
				}
				if (sorted)
				{
					Sort(_children);
				}
			}
			return _children;
		}
		protected static int SortByName (Transform left, Transform right)
		{
			return string.Compare(left.name, right.name);
		}

		protected virtual void Sort(List<Transform> list)
		{
			list.Sort(SortByName);
		}

		protected void RepositionVariableSize (List<Transform> list)
		{
			float x = 0f;
			float y = 0f;

			// One row more than full rows is allocated: 5 items in 2 columns give 3 rows, and 0
			// columns put every item in one row.
			int rows = columns > 0 ? list.Count / columns + 1 : 1;
			int cols = columns > 0 ? columns : list.Count;

			Bounds[,] bounds = new Bounds[rows, cols];
			Bounds[] boundsCol = new Bounds[cols];
			Bounds[] boundsRow = new Bounds[rows];

			int cw = 0;
			int ch = 0;

			for (int i = 0, imax = list.Count; i < imax; ++i)
			{
				Transform t = list[i];
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
				bounds[ch, cw] = b;

				// Per-column and per-row unions let each column share one left edge and each row
				// share one height.
				boundsCol[cw].Encapsulate(b);

				boundsRow[ch].Encapsulate(b);

				if (++cw >= columns && columns > 0)
				{
					cw = 0;
					++ch;
				}
			}

			cw = 0;
			ch = 0;
			for (int i = 0, imax = list.Count; i < imax; ++i)
			{
				Transform t = list[i];
				Bounds b = bounds[ch, cw];
				Bounds cb = boundsCol[cw];
				Bounds rb = boundsRow[ch];
				Vector3 v = t.localPosition;
				// Because b.min.x equals b.center.x minus b.extents.x, these two lines reduce to x
				// - cb.min.x + padding.x, which puts the column's left edge at x + padding.x for
				// each item in that column.
				v.x = x + b.extents.x - b.center.x;
				v.x += b.min.x - cb.min.x + padding.x;

				if (direction == UITable.Direction.Down)
				{
					// This puts the child's top edge at -y - padding.y, then lowers it by half the
					// gap between its height and the row's height so it sits centred in the row.
					v.y = -y - b.extents.y - b.center.y;
					v.y += ((b.max.y - b.min.y) - (rb.max.y - rb.min.y)) * 0.5f  - padding.y;
				}
				else
				{
					v.y = y + (b.extents.y - b.center.y);
					v.y -= ((b.max.y - b.min.y) - (rb.max.y - rb.min.y)) * 0.5f - padding.y;
				}

				// The next column starts after this column's full width plus padding on both
				// sides.
				x += cb.max.x - cb.min.x + padding.x * 2f;
				t.localPosition = v;

				if (++cw >= columns && columns > 0)
				{
					cw = 0;
					++ch;
					x = 0f;
					// At the end of a row x returns to 0 and y moves past the row height plus two
					// paddings.
					y += rb.size.y + padding.y * 2f;
				}
			}
		}

		/// <summary>
		/// Recalculate the position of all elements within the table, sorting them alphabetically if necessary.
		/// </summary>
		public virtual void Reposition(PopupMenu menu) 
		{
			// The panel lookup happens once, on the first layout.
			if(!mInitDone)Init(menu.gameObject);
			mReposition = false;
			Transform t = menu.transform;
			_children.Clear();
			List<Transform> list = children(menu);
			if(list.Count > 0)RepositionVariableSize(list);
			if(keepWithinPanel && mPanel != null)
			{
				mPanel.ConstrainTargetToBounds(t, true);
				UIScrollView ScrollView = mPanel.GetComponent<UIScrollView>();
				if(ScrollView != null)
				{
					ScrollView.UpdateScrollbars(true);
				}
			}
		}
		protected virtual void Init(GameObject go)
		{
			mInitDone = true;
			mPanel = NGUITools.FindInParents<UIPanel>(go);
		}
	}

	public ButtonAgent[] item;
	public UISprite	     background;
	public TableTool	 tableTool;
	public ResizeTool    resizeTool;
	public bool			 adsorbToScreen = false;
	/// <summary>
	/// True until a layout pass runs; set by Awake and by each OpenWith.
	/// </summary>
	bool				 _bToScreen;
	/// <summary>
	/// Count of visible items from the last layout pass; Update closes the menu while it is zero.
	/// </summary>
	int					 _nNumOfActiveBtn;
	ButtonAgent			 _openOwner;
	PopupMenu			 _parent;
	PopupMenu			 _child;
	/// <summary>
	/// Anchor point in the menu parent's local space that the adsorb point is moved onto.
	/// </summary>
	Vector3				 _posCache;
	MenuStatChange		 _changeStat;
	MenuItemEvent        _showItem;
	MenuItemEvent        _clickItem;
	object				 _refObject;

	////////////////////////////////////////////////////////////////
	#region interface

	public Vector2 adsorb = new Vector2(0.0f, 1.0f);

	/// <summary>
	/// Also decides whether a BoxCollider is added and whether clicks close the menu.
	/// </summary>
	public bool isAdsorbX = true;

	/// <summary>
	/// Lets FitPosition flip the vertical anchor when the menu would spill past the screen.
	/// </summary>
	public bool isAdsorbY = true;

	public MenuStatChange loseMenu
	{
		get{return _changeStat;}
		set{_changeStat = value;}
	}

	public MenuItemEvent onContextMenu { get { return showItem; } set { showItem = value; } }
	public MenuItemEvent onItemSelected { get { return clickItem; } set { clickItem = value; } }
	public MenuItemEvent showItem
	{
		get{return _showItem;}
		set{_showItem = value;}
	}

	public MenuItemEvent clickItem
	{
		get{return _clickItem;}
		set{_clickItem = value;}
	}

	public object refObject {
		get{ return _refObject; }
	}

		
	#endregion

	void Awake()
	{
		_bToScreen		= true;
	}

	void Update()
	{

		if(_bToScreen)
		{
			_nNumOfActiveBtn	= 0;
			for (int i = 0; i < item.Length; ++i)
			{
				ButtonAgent agent = item[i];
				if( agent )
				{
					// showItem decides each item's visibility; without it every assigned item is
					// shown.
					if(showItem != null) showItem(i, agent);
					else agent.gameObject.SetActive(true);
					
					if(agent.gameObject.activeSelf)
					{
						++_nNumOfActiveBtn;
					}
				}
			}
			if(_nNumOfActiveBtn > 0)
			{
				if(background) background.gameObject.SetActive(true);
				// Layout must come before FitPosition, which reads the bounds that resize caches.
				Relayout();
				Bounds screenBounds	= MainToolkit.UIScreenBounds(transform.parent);
				FitPosition(screenBounds);
				
				// The collider is sized to the menu's own screen bounds so clicks on it reach
				// OnClick.
				UpdateBox(MainToolkit.UIScreenBounds(transform), isAdsorbX);
			}
			_bToScreen			= false;
		}
		// Runs each frame, so a layout pass that finds no visible item closes the menu at once.
		if(_nNumOfActiveBtn == 0) CloseMenu();
	}

	[ContextMenu("Update Layout")]
	void Relayout()
	{
		tableTool.Reposition(this);
		resizeTool.resize(this);
	}

	public void UpdateBox(Bounds bounds, bool useCollider)
	{
		BoxCollider box = collider as BoxCollider;
		if(!box)
		{
			// A collider is only created when asked for; an existing BoxCollider is resized either
			// way.
			if(useCollider)box = gameObject.AddComponent<BoxCollider>();
		}
		if(box)
		{
			box.size = bounds.size;
			box.center= bounds.center;
		}
	}

	[ContextMenu("Keep in screen")]
	void KeepThisInScreen()
	{
		Bounds bounds		= resizeTool.GetMenuBounds(this);
		Vector3 min			= bounds.min;
		Vector3 max			= bounds.max;
		Vector3 pos			= transform.localPosition;
		pos.x				= Mathf.Lerp(min.x, max.x, adsorb.x);
		pos.y				= Mathf.Lerp(min.y, max.y, adsorb.y);
		// The anchor becomes the current adsorb point, so the menu stays where it is and is only
		// clamped to the screen.
		_posCache			= pos;
		FitPosition( MainToolkit.UIScreenBounds(transform.parent) );
	}

	void FitPosition(Bounds screenBounds) 
	{
		// Empty screen bounds skip all fitting and place the menu at the anchor.
		if(screenBounds.size == Vector3.zero)
		{
			transform.localPosition		= _posCache;
			return;
		}
		Vector3  screenMin		= screenBounds.min;
		Vector3  screenMax		= screenBounds.max;
		Bounds   objBounds		= resizeTool.GetMenuBounds(this);
		Vector3  min            = objBounds.min;
		Vector3  max            = objBounds.max;
		
		Vector3  pos			= transform.localPosition;
		pos.x					= Mathf.Lerp(min.x, max.x, adsorb.x);
		pos.y					= Mathf.Lerp(min.y, max.y, adsorb.y);
		
		// Adding this offset moves the adsorb point onto the anchor.
		Vector3  offset			= _posCache - pos;
		bool     bTrans			= false;
		if(adsorbToScreen)
		{
			// A left anchor that pushes the menu past the right edge while sitting right of screen
			// centre swaps to the opposite fraction, so the menu opens toward the left.
			bool  bad1			= adsorb.x < 0.5f && max.x + offset.x > screenMax.x && pos.x + offset.x > screenBounds.center.x;
			bool  bad2			= adsorb.x > 0.5f && min.x + offset.x < screenMin.x && pos.x + offset.x < screenBounds.center.x;
			if( bad1 || bad2)
			{
				pos.x			= Mathf.Lerp(min.x, max.x, 1.0f-adsorb.x);
				bTrans			= true;
			}
		}
		if(isAdsorbY)
		{
			bool  bad1			= adsorb.y < 0.5f && max.y + offset.y > screenMax.y && pos.y + offset.y > screenBounds.center.y;
			bool  bad2			= adsorb.y > 0.5f && min.y + offset.y < screenMin.y && pos.y + offset.y < screenBounds.center.y;
			if( bad1 || bad2 )
			{
				pos.y			= Mathf.Lerp(min.y, max.y, 1.0f-adsorb.y);
				bTrans			= true;
			}
		}
		// After a flip the offset is recomputed for the new adsorb point.
		if( bTrans ) offset		= _posCache - pos;
		offset.z				= 0;
		max 				   += offset;
		min 				   += offset;
		
		if( max.x > screenMax.x) // right edge
		{		
			// Right overflow wins over left: with screenMax.x 400 and moved max.x 430, the menu
			// shifts 30 left.
			offset.x			+= screenMax.x - max.x;
		}
		else if( min.x < screenMin.x ) 
		{
			offset.x			+= screenMin.x - min.x;
		}
		if( max.y > screenMax.y ) // top edge
		{		
			offset.y			+= screenMax.y - max.y;
		}
		else if( min.y < screenMin.y ) //bottom edge
		{
			offset.y			+= screenMin.y - min.y;
		}
		
		transform.localPosition += offset;
	}

	public bool OpenWith(ButtonAgent owner, object obj = null)
	{
		if(!gameObject.activeSelf && owner)
		{
			if( loseMenu != null && loseMenu(this, true) == false) return false;
			// The owner's world position becomes the anchor in the menu parent's space.
			_posCache			= WorldToLocalPos(owner.transform.position);
			ActiveThis(false);
			_bToScreen			= true;
			_openOwner			= owner;
			_refObject			= obj;
			// A toggle on the owner is checked while the menu is open; OnThisClosed unchecks it.
			if( _openOwner.m_Toggle ) _openOwner.m_Toggle.isChecked = true;
			return true;
		}
		return false;
	}

	public bool OpenWith(ButtonAgent owner, Vector3 offset, object obj)
	{
		if(!gameObject.activeSelf && owner)
		{
			if( loseMenu != null && loseMenu(this, true) == false) return false;
			// offset is taken in the owner's local space before conversion to the anchor.
			Vector3 pos			= owner.transform.localToWorldMatrix.MultiplyPoint(offset);
			_posCache			= WorldToLocalPos(pos);
			ActiveThis(false);
			_bToScreen			= true;
			_openOwner			= owner;
			_refObject			= obj;
			if( _openOwner.m_Toggle ) _openOwner.m_Toggle.isChecked = true;
			return true;
		}
		return false;
	}

	Vector3 WorldToLocalPos( Vector3 worldPos )
	{
		return transform.parent ? transform.parent.worldToLocalMatrix.MultiplyPoint(worldPos) : worldPos;
	}

	Vector3 LocalToWorldPos( Vector3 localPos )
	{
		return transform.parent ? transform.parent.localToWorldMatrix.MultiplyPoint(localPos) : localPos;
	}

	public void CloseMenu()
	{
		if(gameObject.activeSelf)
		{
			if( loseMenu != null && loseMenu(this, false) == false) return;
			// The link is cleared on both sides only when the parent still points at this menu.
			if(_parent != null && _parent._child == this)
			{
				_parent._child		= null;
				_parent				= null;
			}
			// Closing cascades down the chain of open child menus.
			if(_child != null)
			{
				_child.CloseMenu();
				_child				= null;
			}
			InactiveThis();
		}
	}

	protected override void OnThisClosed()
	{
		if(_parent != null && _parent._child == this)
		{
			_parent._child		= null;
			_parent				= null;
		}
		if(_child != null)
		{
			// The child is hidden directly, without its loseMenu callback.
			_child.gameObject.SetActive(false);
			_child				= null;
		}
		if( _openOwner )
		{
			if( _openOwner.m_Toggle ) _openOwner.m_Toggle.isChecked = false;
			_openOwner			= null;
		}
		_refObject				= null;
		// All items and the background are hidden so the next opening starts blank and Update
		// shows only what showItem chooses.
		for(int i = 0; i < item.Length; ++i)
		{
			if(item[i]) item[i].gameObject.SetActive(false);
		}
		if( background ) background.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	protected override void OnInit()
	{
		for(int i = 0; i < item.Length; ++i)
		{
			if(!item[i]) continue;
			item[i].gameObject.SetActive(false);
			// Every item click is routed through OnMenuItemClick.
			item[i].onClick	= OnMenuItemClick;
		}
		if( background ) background.gameObject.SetActive(false);
	}
	
	void OnClick()
	{
		// Clicks reaching the menu's own object close it only when isAdsorbX is set.
		if(isAdsorbX)
		{
		         CloseMenu();
		}
	}

	void OnMenuItemClick(GameObject go)
	{
		int dex		= -1;
		int count;
		for(count = 0; count < item.Length; ++count)
		{
			// The index is the first item whose GameObject is the clicked one; unknown objects are
			// ignored.
			if( item[count] && item[count].gameObject == go)
			{
				dex		= count;
				break;
			}
		}
		if(dex < 0)return;
		ButtonAgent btn	= item[count];

		if(clickItem != null) clickItem(dex, btn);

		// A button with its own context menu opens it as the linked child at that button, keeping
		// this menu open.
		if(btn.m_ContextMenu)
		{
			_child		= btn.m_ContextMenu;
			_child._parent	= this;
			_child.OpenWith(btn);
		}
		else if(isAdsorbX)
		{
			CloseMenu();
		}
	}

}
