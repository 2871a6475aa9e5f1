/*
 * Lays out child GridItem objects of an NGUI widget as a grid inside the UIScrollView on its
 * parent, keeping them in an active list and a disabled list and tracking one selected item by its
 * index in the active list. Items come from existing children at Awake or from a template through
 * AddItem, and the registered filters decide which list each one joins. Reposition refilters,
 * sorts, gives each item a row and column from its spans, positions it and resizes the widget to
 * fit. Select calls the select listener, LateUpdate moves an optional selector onto the selected
 * item, and the Spring and TryFill methods start a SpringPanel on the scroll panel using the
 * laid-out positions.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (UIWidget))]
public class GridSupport : UIWidgetContainer {
	
	/// <summary>
	/// When set, Awake deactivates the template if it is a direct child, so UpdateChildren then
	/// files it in the disabled list instead of laying it out.
	/// </summary>
	public bool hideTemplate = true;
	
	public UnityEngine.Object itemTemplate;
	/// <summary>
	/// Marker moved onto the selected item every LateUpdate and hidden while nothing is selected.
	/// </summary>
	public UnityEngine.Transform selector;
	
	/// <summary>
	/// Kept only if the selector's TweenCtrl has at least one position curve; otherwise Awake
	/// destroys it and the selector snaps instead of tweening.
	/// </summary>
	TweenCtrl selectorTween;
	public GridSupport.ArrangeMode arrangeMode;
	/// <summary>
	/// Items per row in horizontal_previours mode and per column otherwise; values below 1 are
	/// treated as 1.
	/// </summary>
	public int maxPerLine;
	/// <summary>
	/// Size of one grid cell; an item covering itemCol by itemRow cells takes that multiple of it.
	/// </summary>
	public Vector2 cellSize;
	
	/// <summary>
	/// Items that are hidden or rejected by a filter; they stay children and can be reused by the
	/// Enable methods without instantiating again.
	/// </summary>
	List<GridItem> disabledItems =  new List<GridItem>();
	/// <summary>
	/// Order here is the layout order, and selectedIndex, Select and every index parameter refer to
	/// positions in this list.
	/// </summary>
	List<GridItem> activeItems =  new List<GridItem>();
	
	GridSupport.UIContent content;
	
	/// <summary>
	/// Keyed so callers can replace or remove a filter; an item is active only if every enabled
	/// filter accepts it.
	/// </summary>
	Dictionary<string, Filter<GridItem>> filters = new Dictionary<string, Filter<GridItem>> ();
	
	int rowCount;
	int columnCount;
	
	/// <summary>
	/// -1 means no selection; the index follows the item when earlier active items are disabled.
	/// </summary>
	int selectedIndex = -1;
	int pendingIndex = -1;
	
	/// <summary>
	/// Width and height of the laid-out grid in units, set by SetItemRowCol and used to size the
	/// widget and to build the spring targets.
	/// </summary>
	Vector2 contentSize;
	
	/// <summary>
	/// Remembered so Reposition overloads without a comparer sort the same way; passing null clears
	/// it.
	/// </summary>
	System.Collections.Generic.IComparer<GridItem> comparer;
	
	UIWidget widget;
	
	/// <summary>
	/// The SpringPanel started last; IsSpringing reads its enabled state.
	/// </summary>
	SpringPanel springPanel;
	
	public bool selectOnClick = true;
	[UnityEngine.SerializeField]
	bool listenClick=true;
	
	RealTimeGrid.ItemListener selectListener;
	public RealTimeGrid.ItemListener SelectListener {
		get {  return selectListener; }
		set {  selectListener = value; }
	}
	
	UIEventListener.VoidDelegate clickListener;

	public GridSupport.UIContent ScrollContent
	{
		get
		{
			return content;
		}
	}

	public UIEventListener.VoidDelegate ClickListener {
		get {  return clickListener; }
		set {  clickListener = value; }
	}
	public UIEventListener.VoidDelegate onItemClick {
		get {  return clickListener; }
		set {  clickListener = value; }
	}
	// Under the names callers use: the select listener (index), the click listener (item object),
	// the selected item and index, the active count, cell size, items per line, the scroll view.
	public RealTimeGrid.ItemListener mOnItemChoosed { get { return SelectListener; } set { SelectListener = value; } }
	public RealTimeGrid.ItemListener onSelected { get { return SelectListener; } set { SelectListener = value; } }
	public RealTimeGrid.ItemListener selectedListener { get { return SelectListener; } set { SelectListener = value; } }
	public RealTimeGrid.ItemListener mSelectionCallback { get { return SelectListener; } set { SelectListener = value; } }
	public RealTimeGrid.ItemListener OnChildClick { get { return SelectListener; } set { SelectListener = value; } }
	public RealTimeGrid.ItemListener onItemSelected { get { return SelectListener; } set { SelectListener = value; } }
	public RealTimeGrid.ItemListener onItemListener { get { return SelectListener; } set { SelectListener = value; } }
	public RealTimeGrid.ItemListener mItemListenerEvent { get { return SelectListener; } set { SelectListener = value; } }
	public RealTimeGrid.ItemListener onItemActiveItem { get { return SelectListener; } set { SelectListener = value; } }
	public UIEventListener.VoidDelegate OnSelectionChange { get { return clickListener; } set { clickListener = value; } }
	public UIEventListener.VoidDelegate onClick { get { return clickListener; } set { clickListener = value; } }
	public UIEventListener.VoidDelegate OnItemClick { get { return clickListener; } set { clickListener = value; } }
	public UIEventListener.VoidDelegate onItemClicked { get { return clickListener; } set { clickListener = value; } }
	public GridItem mCurTarget { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem SelectItem { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem CurSelection { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem CurItem { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem mSelectedGrid { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem activeItem { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem selectItem { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem LastFocus { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem getSelected { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem m_curComponent { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem currentItem { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem currentSelect { get { return SelectedItem; } set { SelectedItem = value; } }
	public GridItem additionGride { get { return SelectedItem; } set { SelectedItem = value; } }
	public int activeIndex { get { return SelectedIndex; } }
	public int ItemCount { get { return ActiveCount; } }
	public int Count { get { return ActiveCount; } }
	public int itemCount { get { return ActiveCount; } }
	public int size { get { return ActiveCount; } }
	public int currentCount { get { return ActiveCount; } }
	public int ShowItemCount { get { return ActiveCount; } }
	public int groupsize { get { return ActiveCount; } }
	public int maxShowItem { get { return ActiveCount; } }
	public int childCount { get { return ActiveCount; } }
	public bool IsInSpring { get { return IsSpringing; } }
	public bool isSpringing { get { return IsSpringing; } }
	public bool IsUpdating { get { return IsSpringing; } }
	public Vector2 mCellSize { get { return cellSize; } set { cellSize = value; } }
	public Vector2 cellHeight { get { return cellSize; } set { cellSize = value; } }
	public Vector2 grids { get { return cellSize; } set { cellSize = value; } }
	public int mMaxPerLine { get { return maxPerLine; } set { maxPerLine = value; } }
	public int mCenterIndex { get { return maxPerLine; } set { maxPerLine = value; } }
	public bool selectable { get { return selectOnClick; } set { selectOnClick = value; } }
	public UnityEngine.Object DefaultItem { get { return itemTemplate; } set { itemTemplate = value; } }
	/// <summary>
	/// Null when no UIScrollView was found on the parent.
	/// </summary>
	public UIScrollView ScrollView { get { return content ? content.ScrollView : null; } }
	public UIScrollView scrollView { get { return ScrollView; } }
	public UIScrollView mWrap { get { return ScrollView; } }
	public UIScrollView UIScrollView { get { return ScrollView; } }
	public GridSupport BaseGridDisplay { get { return this; } }
	public GridSupport gridCtrl { get { return this; } }
	public GridSupport grid { get { return this; } }
	public GridSupport m_RealTimeGrid { get { return this; } }
	public GridSupport mScrollScaleIcon { get { return this; } }
	// Shown by callers when the grid holds no item; a flag callers set to hold refreshes.
	public GameObject mNoneTip { get { return emptyObject; } }
	public GameObject mEmptyObject { get { return emptyObject; } }
	public UIEventListener.VoidDelegate gridClickFun { get { return clickListener; } set { clickListener = value; } }
	public UIEventListener.VoidDelegate OnClickCallback { get { return clickListener; } set { clickListener = value; } }
	public RealTimeGrid.ItemListener onItemSelect { get { return SelectListener; } set { SelectListener = value; } }
	public GridItem selection { get { return SelectedItem; } }
	public GridItem m_SelectedItem { get { return SelectedItem; } }
	public RealTimeGrid.ItemListener ItemCallback { get { return SelectListener; } set { SelectListener = value; } }
	public GridItem mCurItem { get { return SelectedItem; } }
	public GridItem SelectedData { get { return SelectedItem; } }
	public int index { get { return SelectedIndex; } }
	public int itemLength { get { return ActiveCount; } }
	public int MaxCount { get { return ActiveCount; } }
	/// <summary>
	/// Null when the template is not a GameObject, for example a component reference.
	/// </summary>
	public GameObject ScrollViewItemPrefab { get { return itemTemplate as GameObject; } }
	public GameObject emptyObject;
	public bool mNeedUpdate;
	
	UIWidget Widget
	{
		get
		{
			if (!widget)
			{
				widget = GetComponent<UIWidget>();
			}
			return widget;
		}
	}

	void Awake()
	{
		content = GridSupport.UIContent.GetScrollContent (transform.parent);
		GameObject temple = itemTemplate as GameObject;
		if(hideTemplate && temple != null && temple.transform.parent == transform)
		{
			temple.SetActive(false);
		}
		if (selector != null) {
			selectorTween = selector.GetComponent<TweenCtrl> ();
			if (selectorTween != null && selectorTween.GetCurves (TweenCtrl.TweenType.position).Count == 0) {
				Destroy (selectorTween);
				selectorTween = null;
			}
		}
		widget = GetComponent<UIWidget> ();
		UpdateChildren ();
	}
	
	void OnDestroy()
	{
		activeItems.Clear ();
		disabledItems.Clear ();
	}
	
	void Update()
	{
	}

	void LateUpdate()
	{
		UpdateSelector ();
	}

	public int SelectedIndex
	{
		get { return selectedIndex; }
	}
	public GridItem SelectedItem
	{
		// Gives null when nothing is selected or the stored index no longer fits the active list.
		get { return GetActiveItem(selectedIndex); }
		// Passing null, or an item that is not in the active list, finds index -1 and clears the
		// selection through Select.
		set { int index = value == null ? -1 : FindActiveIndex(value.gameObject); Select(index); }
	}

	public GridItem GetActiveItem(int index)
	{
		if (index < ActiveCount && index >= 0) {
			return activeItems[index];
		}
		return null;
	}
	
	public T GetItemComponent<T>(int index) where T:MonoBehaviour
	{
		GridItem item = GetActiveItem(index);
		if(item != null)
		{
			return item.GetComponent<T>();
		}
		return null;
	}

	public int ActiveCount {
		get { return activeItems.Count; }
	}
	
	public int DisabledCount {
		get { return disabledItems.Count; }
	}
	
	/// <summary>
	/// Any out-of-range index, including -1, clears the selection; the listener is called every
	/// time, even when the index is unchanged.
	/// </summary>
	public void Select(int index) //0 base
	{
		if (index < ActiveCount && index >= 0) {
			pendingIndex = index;
		}
		else {
			pendingIndex = -1;
		}
		OnItemSelected ();
	}

	void OnItemSelected()
	{
		// Guards again in case the active list shrank between setting pendingIndex and applying
		// it.
		if (pendingIndex >= ActiveCount) pendingIndex = -1;
		selectedIndex = pendingIndex;
		if(SelectListener != null)
		{
			SelectListener(selectedIndex);
		}
	}
	
	public T GetSelectedComponent<T>() where T:MonoBehaviour
	{
		if(SelectedItem != null)
		{
			return SelectedItem.GetComponent<T>();
		}
		return null;
	}
	
	/// <summary>
	/// Returns false for an out-of-range index. A selection after the removed slot shifts down by
	/// one so it still names the same item, for example selected 5 and disabling 2 leaves 4, and
	/// that shift does not call the listener.
	/// </summary>
	public bool DisableGridItem(int index)
	{
		if (index < 0 || index >= ActiveCount) {
			return false;
		}
		GridItem item = activeItems[index];
		activeItems.RemoveAt(index);
		item.gameObject.SetActive (false);
		disabledItems.Add (item);
		// Disabling the selected item clears the selection and notifies the listener with -1.
		if (selectedIndex == index) {
			Select(-1);
		} else if (index < selectedIndex) {
			--selectedIndex;
		}
		return true;
	}

	/// <summary>
	/// Also accepts an item that is not active: it is still hidden and added once to the disabled
	/// list, and the selection only changes when the item was active.
	/// </summary>
	public void DisableGridItem (GridItem item)
	{
		if (item == null) {
			return;
		}
		item.gameObject.SetActive (false);
		int index = activeItems.IndexOf (item);
		if (index >= 0) {
			activeItems.RemoveAt (index);
		}
		if (!disabledItems.Contains (item)) {
			disabledItems.Add (item);
		}
		if (index >= 0) {
			if (selectedIndex == index) {
				Select(-1);
			} else if (index < selectedIndex) {
				--selectedIndex;
			}
		}

	}

	public void DisableAllGridItem()
	{
		// Walks backwards, so the disabled list receives the items in reverse layout order.
		for (int i = activeItems.Count - 1; i >= 0; --i) {
			GridItem item = activeItems[i];
			item.gameObject.SetActive (false);
			disabledItems.Add (item);
		}
		activeItems.Clear ();
		Select (-1);
	}

	/// <summary>
	/// Destroys only active items; disabled ones remain. The loop runs backwards because
	/// DestroyItem removes each entry from the list.
	/// </summary>
	public void Clear()
	{
		for (int i = activeItems.Count - 1; i >= 0; --i) {
			DestroyItem(activeItems[i]);
		}
	}

	/// <summary>
	/// Scans the disabled list from its end, so the most recently disabled item with a T component
	/// is reused first. Destroyed entries met on the way are pruned. The reused item is appended to
	/// the active list without filtering or positioning, so call Reposition afterwards. It returns
	/// null when no disabled item has a T component.
	/// </summary>
	public T EnableAnyItemComponent<T>(string name) where T:MonoBehaviour
	{
		T ret = null;
		for (int i = disabledItems.Count - 1; i >= 0; --i) {
			GridItem item = disabledItems[i];
			if(!item)
			{
				disabledItems.RemoveAt(i);
				continue;
			}
			ret = item.GetComponent<T>();
			if (ret != null) {
				// An empty name keeps the object's current name.
				if(!string.IsNullOrEmpty(name)) 
				{
					ret.gameObject.name = name;
				}
				ret.gameObject.SetActive (true);
				disabledItems.RemoveAt(i);
				activeItems.Add(item);
				break;
			}
		}
		return ret;
	}

	/// <summary>
	/// Looks up a disabled item by GameObject name without enabling it; if several share the name,
	/// the one nearest the end of the list wins.
	/// </summary>
	public GridItem GetDisableItem(string name)
	{
		for (int i = disabledItems.Count - 1; i >= 0; --i) {
			GridItem ret = disabledItems[i];
			if(ret != null)
			{
				if(ret.gameObject.name == name)
				{
					return ret;
				}
			}
		}
		return null;		
	}

	/// <summary>
	/// Reuses the last live disabled item whatever its components, prunes destroyed entries, and
	/// returns null when none is left.
	/// </summary>
	public GridItem EnableAnyGridItem(string name)
	{
		for (int i = disabledItems.Count - 1; i >= 0; --i) {
			GridItem item = disabledItems[i];
			if (item) {
				EnableGridItem(name, item);
				return item;
			} else {
				disabledItems.RemoveAt(i);
			}
		}
		return null;
	}
	
	/// <summary>
	/// Ignores filters and position, so the item joins the end of the active list until the next
	/// Reposition; the Contains check keeps it from being listed twice.
	/// </summary>
	public void EnableGridItem(string name, GridItem item)
	{
		if(item == null)
		{
			return;
		}
		disabledItems.Remove (item);
		item.gameObject.name = name;
		item.gameObject.SetActive (true);
		if (!activeItems.Contains (item)) {
			activeItems.Add(item);
		}
	}

	/// <summary>
	/// Instantiates itemTemplate under this transform, adds a GridItem if the copy has none, and
	/// files it as active or disabled by the current filters. It is not positioned until Reposition
	/// runs. It returns null when no template is set.
	/// </summary>
	public GridItem AddItem(string name)
	{
		if(itemTemplate)
		{
			GameObject item = ComponentToolkit.Instantiate(transform,name, itemTemplate);
			GridItem gridItem = item.GetComponent<GridItem>();
			if(gridItem == null)
			{
				gridItem = item.AddComponent<GridItem>();
			}
			if(listenClick)gridItem.onClick = OnGridItemClick;
			if(FilterItem(gridItem))
			{
				gridItem.gameObject.SetActive(true);
				activeItems.Add(gridItem);
			}
			else
			{
				gridItem.gameObject.SetActive(false);
				disabledItems.Add(gridItem);
			}
			return gridItem;
		}
		return null;
	}

	/// <summary>
	/// Same as AddItem(name) but clones the given template, so one grid can hold items built from
	/// different prefabs.
	/// </summary>
	public GridItem AddItem(string name, UnityEngine.Object template)
	{
		if (template) {
			GameObject item = ComponentToolkit.Instantiate(transform, name, template);
			GridItem gridItem = item.GetComponent<GridItem>();
			if(gridItem == null)
			{
				gridItem = item.AddComponent<GridItem>();
			}
			if(listenClick)gridItem.onClick = OnGridItemClick;
			if(FilterItem(gridItem))
			{
				gridItem.gameObject.SetActive(true);
				activeItems.Add(gridItem);
			}
			else
			{
				gridItem.gameObject.SetActive(false);
				disabledItems.Add(gridItem);
			}
			return gridItem;
		}
		return null;
	}
	
	public T GetActiveComponent<T>(int index) where T:MonoBehaviour
	{
		if (index >= 0 && index < activeItems.Count) {
			return activeItems[index].GetComponent<T>();
		}
		return null;
	}

	/// <summary>
	/// Clears the selection first when the item is the selected one, then removes it from both
	/// lists before destroying its GameObject, so no list keeps a dead reference.
	/// </summary>
	public void DestroyItem(GridItem item)
	{
		if (item) {
			if(SelectedItem == item)
			{
				Select(-1);
			}
			activeItems.Remove(item);
			disabledItems.Remove(item);
			Destroy(item.gameObject);
		}
	}

	/// <summary>
	/// Items the filter accepts are kept and every other item, active or disabled, is destroyed; a
	/// null filter destroys all of them. Both loops run backwards because DestroyItem shrinks the
	/// list being walked.
	/// </summary>
	public void DestroyItem(Filter<GridItem> keepFilter)
	{
		for(int i = activeItems.Count - 1; i >= 0; --i)
		{
			if(keepFilter != null && keepFilter.FilterTarget(activeItems[i]))
				continue;
			DestroyItem(activeItems[i]);
		}
		for(int i = disabledItems.Count - 1; i >= 0; --i)
		{
			if(keepFilter != null && keepFilter.FilterTarget(disabledItems[i]))
				continue;
			DestroyItem(disabledItems[i]);
		}
	}

	/// <summary>
	/// A null filter removes the key and a non-null one adds or replaces it. Items are not
	/// refiltered until Reposition is called with refilter set.
	/// </summary>
	public void AddFilter (string key, Filter<GridItem> filter) {
		if (filters.ContainsKey (key)) {
			if(filter == null)filters.Remove(key);
			else filters[key] = filter;
		}
		else if (filter != null) {
			filters.Add (key, filter);
		}
	}
	public Filter<GridItem> GetFilter (string key) {
		if (filters.ContainsKey (key)) {
			return filters [key];
		}
		return null;
	}
	
	public Dictionary<string, Filter<GridItem>> Filters {
		get { return filters; }
	}
		
	/// <summary>
	/// Order of steps: refiltering first means the sort sees only the items that stay active, and
	/// sorting before SetItemRowCol makes the list order become the grid order. immediate and
	/// resetFirst are passed through to each item's SetPosition.
	/// </summary>
	public void Reposition (bool refilter, System.Collections.Generic.IComparer<GridItem> sortComparer, bool immediate, bool resetFirst)
	{
		if (refilter) {
			FilterItems ();
		}
		comparer = sortComparer;
		if (comparer != null) {
			activeItems.Sort (sortComparer);
		}
		SetItemRowCol (immediate, resetFirst);
	}
	
	public void Reposition (bool refilter, System.Collections.Generic.IComparer<GridItem> sortComparer, bool immediate) {
		Reposition(refilter, sortComparer, immediate, false);
	}
	public void Reposition (bool refilter, System.Collections.Generic.IComparer<GridItem> sortComparer) {
		Reposition(refilter, sortComparer, false, false);
	}
	/// <summary>
	/// Keeps the stored comparer, so a grid sorted once stays sorted on later calls that pass no
	/// comparer.
	/// </summary>
	public void Reposition (bool immediate, bool resetFirst) {
		Reposition(false, comparer, immediate, resetFirst);
	}
	public void Reposition (bool immediate) {
		Reposition(immediate, false);
	}
	public void Reposition () {
		Reposition(false, false);
	}

	/// <summary>
	/// Rebuilds both lists from scratch so items can move either way. Active items are walked
	/// backwards and then disabled items, so without a sort the new active order is reversed.
	/// </summary>
	void FilterItems()
	{
		List<GridItem> list1 = new List<GridItem> ();
		List<GridItem> list2 = new List<GridItem> ();
		for (int i = activeItems.Count - 1; i >= 0; --i) {
			GridItem item = activeItems[i];
			activeItems.RemoveAt(i);
			if (FilterItem(item)) {
				item.gameObject.SetActive(true);
				list1.Add(item);
			}
			else {
				item.gameObject.SetActive(false);
				list2.Add(item);
			}
		}
		for (int i = disabledItems.Count - 1; i >= 0; --i) {
			GridItem item = disabledItems[i];
			disabledItems.RemoveAt(i);
			if (FilterItem(item)) {
				item.gameObject.SetActive(true);
				list1.Add(item);
			}
			else {
				item.gameObject.SetActive(false);
				list2.Add(item);
			}
		}
		activeItems = list1;
		disabledItems = list2;
	}

	/// <summary>
	/// Filters whose isEnabled is false are skipped; a null item and a grid with no filters pass.
	/// </summary>
	bool FilterItem(GridItem item)
	{
		if (item) {
			foreach (Filter<GridItem> filter in filters.Values) {
				if (filter.isEnabled && !filter.FilterTarget(item)) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Editor context-menu helper that adds one item named after the current active count and lays
	/// the grid out immediately.
	/// </summary>
	[UnityEngine.ContextMenu("Add Item")]
	void AddGridItem()
	{
		AddItem ("Item" + ActiveCount);
		Reposition (true, false);
	}
	
	/// <summary>
	/// Reads every direct child, adding a GridItem component where one is missing. A child is
	/// active only when it is active itself and passes the filters; everything else, including the
	/// hidden template, is disabled. The previous selection index is not touched.
	/// </summary>
	void UpdateChildren ()
	{
		activeItems.Clear();
		disabledItems.Clear ();
		for (int i = 0; i < transform.childCount; ++i) {
			Transform child = transform.GetChild (i);
			GridItem item = child.GetComponent<GridItem>();
			if(item == null)
			{
				item = child.gameObject.AddComponent<GridItem>();
			}
			if(FilterItem(item) && item.gameObject.activeSelf)
			{
				activeItems.Add(item);
			}
			else
			{
				disabledItems.Add(item);
			}
			if(listenClick)item.onClick = OnGridItemClick;
		}
	}

	/// <summary>
	/// Editor context-menu helper that rebuilds from the children, refreshes the scroll view lookup
	/// and relays out, sorting items by name.
	/// </summary>
	[UnityEngine.ContextMenu("Reposition")]
	void RepositionImmediately()
	{
		UpdateChildren ();
		UpdateThisWidget(true);
		// Places the selector on the centre of the first cell: a cellSize of (100, 80) gives local
		// (50, -40), converted to world space.
		if (selector) {
			Vector3 position = cellSize;
			position.y = -position.y;
			selector.transform.position = transform.localToWorldMatrix.MultiplyPoint(position * 0.5f);
		}
		// Moves are immediate outside play mode, so layout happens in the editor without
		// animation.
		Reposition(true, new GridSupport.DefaultCompare(), !Application.isPlaying, false);
	}

	void UpdateSelector()
	{
		if (selector) {
			GridItem item = SelectedItem;
			if (item != null) {
				if (!selector.gameObject.activeSelf) {
					selector.gameObject.SetActive(true);
				}
				// Only acts when positions differ, so a settled selector does no work each frame.
				if (selector.transform.position != item.transform.position) {
					if (selectorTween != null) {
						// With a position curve, its start is ignored and its target becomes the
						// item, so the tween runs from wherever the selector currently is.
						TweenCtrl.Tweener it = selectorTween.GetCurve(TweenCtrl.TweenType.position, null);
						if (it == null) {
							selector.transform.position = item.transform.position;
						}
						else {
							it.m_IgnoreStart = true;
							it.toT = item.transform;
						}
						selectorTween.Play(default(TweenCtrl.PlayMode));
					} else {
						// Without a tween the selector snaps; the component is fetched again for
						// later frames.
						selectorTween = selector.GetComponent<TweenCtrl>();
						selector.transform.position = item.transform.position;
					}
				}
			} else {
				if(selectorTween != null)
				{
					selectorTween.Interrupt();
				}
				selector.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Places items in list order, filling each line up to maxPerLine cells before starting the
	/// next. A line's depth is the largest span among its items. Items whose span along the line
	/// exceeds maxPerLine are skipped, keeping their old row, column and position. Example,
	/// horizontal with maxPerLine 3 and spans (1x1), (2x1), (1x2), (1x1): the first two fill row 0,
	/// the third starts row 1 at column 0 and the fourth sits at column 1, giving rowCount 1 + 2 =
	/// 3.
	/// </summary>
	void SetItemRowCol(bool immediate, bool resetFirst)
	{
		int col = 0;
		int row = 0;
		int span = 0;
		if (arrangeMode == GridSupport.ArrangeMode.horizontal_previours) {
			columnCount = Mathf.Max (1, maxPerLine);
			for (int k = 0; k < activeItems.Count; ++k) {
				GridItem item = activeItems[k];
				if(item.itemCol > columnCount)
				{
					continue;
				}
				// Wraps before placing when the item would overflow the current line.
				if (col + item.itemCol > columnCount) {
					col = 0;
					row += span;
					span = 0;
				}
				span = Mathf.Max (span, item.itemRow);
				item.col = col;
				item.row = row;
				SetItemPosition(item, immediate, resetFirst);
				col += item.itemCol;
				// Wraps after placing when the line is exactly full.
				if (col >= columnCount) {
					col = 0;
					row += span;
					span = 0;
				}
			}
			// The last line is counted only through span, which is zero if the final item ended
			// the line exactly.
			rowCount = row + span;
		} else {
			rowCount = Mathf.Max (1, maxPerLine);
			for (int i = 0; i < activeItems.Count; ++i) {
				GridItem item = activeItems[i];
				if(item.itemRow > rowCount)
				{
					continue;
				}
				if (row + item.itemRow > rowCount) {
					row = 0;
					col += span;
					span = 0;
				}
				span = Mathf.Max (span, item.itemCol);
				item.row = row;
				item.col = col;
				SetItemPosition(item, immediate, resetFirst);
				row += item.itemRow;
				if (row >= rowCount) {
					row = 0;
					col += span;
					span = 0;
				}
			}
			columnCount = col + span;
		}
		// Example: cellSize (100, 80) with 3 columns and 3 rows gives contentSize (300, 240).
		contentSize = new Vector2 (cellSize.x * columnCount, cellSize.y * rowCount);
		UpdateThisWidget (false);
	}

	/// <summary>
	/// Sizes the widget to the larger of the content and the panel's visible clip area minus its
	/// softness on both sides, rounded up. Example: clip width 400 with softness 4 gives 392, which
	/// wins over a content width of 300. refresh forces the scroll view to be looked up again.
	/// </summary>
	void UpdateThisWidget(bool refresh)
	{
		if (!content || refresh) {
			content = GridSupport.UIContent.GetScrollContent(transform.parent);
		}
		if (content) {
			Widget.width = Mathf.CeilToInt (Mathf.Max(content.Panel.finalClipRegion.z - content.Panel.clipSoftness.x * 2f, contentSize.x));
			Widget.height = Mathf.CeilToInt (Mathf.Max(content.Panel.finalClipRegion.w - content.Panel.clipSoftness.y * 2f, contentSize.y));
		} else {
			Widget.width = Mathf.CeilToInt (contentSize.x);
			Widget.height = Mathf.CeilToInt (contentSize.y);
		}
	}

	/// <summary>
	/// Uses the centre of the item's block of cells: col 1, row 1, span 2x1 with cellSize (100, 80)
	/// gives x 200 and y 120. Each pivot case then sets the signs, with TopLeft placing it at (200,
	/// -120).
	/// </summary>
	void SetItemPosition(GridItem item, bool immediate, bool resetFirst)
	{
		Vector2 v;
		v = new Vector2 ();
		float x = cellSize.x * (item.col + item.itemCol * 0.5f);
		float y = cellSize.y * (item.row + item.itemRow * 0.5f);
		switch (Widget.pivot) {
		case UIWidget.Pivot.TopLeft:
			v.x = x;
			v.y = -y;
			break;
		case UIWidget.Pivot.Left:
			v.x = x;
			v.y = -y;
			break;
		case UIWidget.Pivot.BottomLeft:
			v.x = x;
			v.y = y;
			break;
		case UIWidget.Pivot.Bottom:
			v.x = x;
			v.y = y;
			break;
		case UIWidget.Pivot.BottomRight:
			v.x = -x;
			v.y = y;
			break;
		case UIWidget.Pivot.Right:
			v.x = x;
			v.y = -y;
			break;
		case UIWidget.Pivot.Center:
			v.x = x;
			v.y = -y;
			break;
		case UIWidget.Pivot.Top:
			v.x = x;
			v.y = -y;
			break;
		case UIWidget.Pivot.TopRight:
			v.x = -x;
			v.y = -y;
			break;
		}
		
		// For an animated move with resetFirst, the item is set to the local origin before
		// SetPosition is called.
		if (!immediate) {
			if (resetFirst) {
				item.transform.localPosition = Vector3.zero;
			}
		}
		
		item.SetPosition (v, immediate);
	}

	/// <summary>
	/// Wired as each item's onClick. With selectOnClick it selects the clicked item, and an object
	/// not in the active list gives -1 and clears the selection. The click listener then receives
	/// the clicked object in every case.
	/// </summary>
	void OnGridItemClick(GameObject go)
	{
		if (selectOnClick) {
			Select(FindActiveIndex(go));
		}
		if (ClickListener != null) {
			ClickListener(go);
		}
	}
	public int FindActiveIndex(GameObject go)
	{
		// Linear search that skips destroyed entries; -1 when not found.
		for (int i = 0; i < activeItems.Count; ++i) {
			if (activeItems[i] && activeItems[i].gameObject==go) {
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Returns the first active item with that exact GameObject name, or -1.
	/// </summary>
	public int FindActiveIndexByName(string name)
	{
		for (int i = 0; i < activeItems.Count; ++i) {
			if (activeItems[i] && activeItems[i].gameObject.name==name) {
				return i;
			}
		}
		return -1;
	}

	public bool IsSpringing {
		get {  return springPanel != null && springPanel.enabled; }
	}
	/// <summary>
	/// position is the panel's absolute local target, not an offset; nothing happens without a
	/// scroll view.
	/// </summary>
	public void SpringTo (Vector3 position, float strength)
	{
		if(content)springPanel = SpringPanel.Begin (content.Panel.gameObject, position, strength);
	}

	public void SpringItemToTop(int index)
	{
		SpringItemToTop(index, 15f);
	}

	/// <summary>
	/// Builds a window the size of the clip region whose top edge is half the item's height above
	/// its targetPosition, and takes from the panel the offset that would bring that window into
	/// the clip. Axes the scroll view cannot move are zeroed, a zero offset starts no spring, and
	/// otherwise the offset is added to the panel's current local position to give SpringPanel an
	/// absolute target.
	/// </summary>
	public void SpringItemToTop(int index, float strength)
	{
		GridItem gridItem = GetActiveItem (index);
		if (gridItem && content) {
			Vector2 temp = new Vector2(contentSize.x, gridItem.targetPosition.y + gridItem.itemRow * cellSize.y * 0.5f);
			temp += (Vector2)base.transform.localPosition;
			Vector2 min = temp - new Vector2(content.Panel.finalClipRegion.z, content.Panel.finalClipRegion.w);
			Vector3 offset = content.Panel.CalculateConstrainOffset(min , temp);
			if(!content.ScrollView.canMoveHorizontally)
			{
				offset.x = 0f;
			}
			if(!content.ScrollView.canMoveVertically)
			{
				offset.y = 0f;
			}
			if(offset == Vector3.zero)
			{
				return;
			}
			offset+= content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin (content.Panel.gameObject , offset ,strength);
		}
	}

	/// <summary>
	/// Mirrors SpringItemToTop along x: the window's right edge is half the item's width past its
	/// targetPosition.
	/// </summary>
	public void SpringItemToRight(int index, float strength)
	{
		GridItem gridItem = GetActiveItem (index);
		if (gridItem && content) {
			Vector2 temp = new Vector2(gridItem.targetPosition.x + gridItem.itemCol * cellSize.x * 0.5f, contentSize.y);
			temp += (Vector2)base.transform.localPosition;
			Vector2 min = temp - new Vector2(content.Panel.finalClipRegion.z, content.Panel.finalClipRegion.w);
			Vector3 offset = content.Panel.CalculateConstrainOffset(min , temp);
			if(!content.ScrollView.canMoveHorizontally)
			{
				offset.x = 0f;
			}
			if(!content.ScrollView.canMoveVertically)
			{
				offset.y = 0f;
			}
			if(offset == Vector3.zero)
			{
				return;
			}
			offset+= content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin (content.Panel.gameObject , offset ,strength);
		}
	}
	
	/// <summary>
	/// Here the item edge is the window's minimum corner: its bottom lies half the item's height
	/// below targetPosition and the window extends one clip size from it.
	/// </summary>
	public void SpringItemToBottom(int index, float strength)
	{
		GridItem gridItem = GetActiveItem (index);
		if (gridItem && content) {
			Vector2 temp = new Vector2(contentSize.x, gridItem.targetPosition.y - gridItem.itemRow * cellSize.y * 0.5f);
			temp += (Vector2)base.transform.localPosition;
			Vector2 max = temp + new Vector2(content.Panel.finalClipRegion.z, content.Panel.finalClipRegion.w);
			Vector3 offset = content.Panel.CalculateConstrainOffset(temp , max);
			if(!content.ScrollView.canMoveHorizontally)
			{
				offset.x = 0f;
			}
			if(!content.ScrollView.canMoveVertically)
			{
				offset.y = 0f;
			}
			if(offset == Vector3.zero)
			{
				return;
			}
			offset+= content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin (content.Panel.gameObject , offset ,strength);
		}
	}

	/// <summary>
	/// Same as SpringItemToBottom along x: the window's left edge is half the item's width before
	/// targetPosition.
	/// </summary>
	public void SpringItemToLeft(int index, int strength)
	{
		GridItem gridItem = GetActiveItem (index);
		if (gridItem && content) {
			Vector2 temp = new Vector2(gridItem.targetPosition.x - gridItem.itemCol * cellSize.x * 0.5f, contentSize.y);
			temp += (Vector2)base.transform.localPosition;
			Vector2 max = temp + new Vector2(content.Panel.finalClipRegion.z, content.Panel.finalClipRegion.w);
			Vector3 offset = content.Panel.CalculateConstrainOffset(temp , max);
			if(!content.ScrollView.canMoveHorizontally)
			{
				offset.x = 0f;
			}
			if(!content.ScrollView.canMoveVertically)
			{
				offset.y = 0f;
			}
			if(offset == Vector3.zero)
			{
				return;
			}
			offset+= content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin (content.Panel.gameObject , offset ,strength);
		}
	}

	public void SpringItemToVisible(int index)
	{
		SpringItemToVisible(index, 10f);
	}

	/// <summary>
	/// The window is just the item's own block: the corner is half its size past targetPosition and
	/// min is one full item size back, so the panel moves only as far as needed to show the item.
	/// </summary>
	public void SpringItemToVisible(int index, float strength)
	{
		GridItem gridItem = GetActiveItem(index);
		if (gridItem && content) {
			Vector2 center;
			Vector2 min;
			Vector3 offset;
			Vector2 temp = gridItem.targetPosition;
			center = new Vector2(temp.x + gridItem.itemCol * cellSize.x * 0.5f,gridItem.targetPosition.y + gridItem.itemRow * cellSize.y * 0.5f);
			center+= (Vector2)base.transform.localPosition;
			min =  center - new Vector2(gridItem.itemCol * cellSize.x,gridItem.itemRow * cellSize.y);
			offset = content.Panel.CalculateConstrainOffset(min , center);
			if(!content.ScrollView.canMoveHorizontally)
			{
				offset.x = 0f;
			}
			if(!content.ScrollView.canMoveVertically)
			{
				offset.y = 0f;
			}
			if(offset == Vector3.zero)
			{
				return;
			}
			offset+= content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin (content.Panel.gameObject , offset ,strength);
		}
	}

	public void TryFillGridVertical(bool preferTop)
	{
		TryFillGridVertical(preferTop, 10f);
	}

	/// <summary>
	/// Builds two candidate offsets: offset1 lines the window's top up with the first item's top
	/// and offset2 lines its bottom up with the last item's bottom. The window height is capped at
	/// contentSize.y so a short grid is not pushed past its end. Moves under one unit are ignored,
	/// and preferTop picks offset1 when both apply. The call assumes a scroll view was found.
	/// </summary>
	public void TryFillGridVertical(bool preferTop, float strength)
	{
		if (activeItems.Count == 0) {
			return;
		}
		GridItem item = GetActiveItem (0);
		float panelHight = Mathf.Min (contentSize.y , content.Panel.finalClipRegion.w);
		Vector2 center = new Vector2(contentSize.x, item.targetPosition.y + item.itemRow * cellSize.y * 0.5f);
		center += (Vector2)base.transform.localPosition;
		Vector2 min = center - new Vector2(content.Panel.finalClipRegion.z, panelHight);
		Vector3 offset1 = content.Panel.CalculateConstrainOffset(min , center);
		offset1.x = 0f;
		item = GetActiveItem (ActiveCount - 1);
		min = new Vector2 (contentSize.x, item.targetPosition.y - item.itemRow * cellSize.y * 0.5f);
		min += (Vector2)base.transform.localPosition;
		center = min + new Vector2(content.Panel.finalClipRegion.z, panelHight);
		Vector3 offset2 = content.Panel.CalculateConstrainOffset(min , center);
		offset2.x = 0f;
		if (offset1.y >= 1f && (preferTop || offset2.y > -1f)) {
			offset1 +=  content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin(content.Panel.gameObject , offset1 ,strength);
		} else if (offset2.y <= -1f) {
			offset2 +=  content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin(content.Panel.gameObject , offset2 ,strength);
		}		
	}
	
	/// <summary>
	/// Horizontal counterpart of TryFillGridVertical: offset1 lines the window's left edge up with
	/// the first item and offset2 lines its right edge up with the last item, both using the full
	/// clip size. preferLeft favours offset1 and moves under one unit are ignored.
	/// </summary>
	public void TryFillGridHorizontal(bool preferLeft, float strength)
	{
		if (activeItems.Count == 0) {
			return;
		}
		GridItem item = GetActiveItem (0);
		Vector2 min,center;
		Vector3 offset1,offset2;
		Vector2 temp = item.targetPosition;
		min = new Vector2(temp.x - item.itemCol * cellSize.x * 0.5f, contentSize.y);
		min += (Vector2)base.transform.localPosition;
		center = min + new Vector2(content.Panel.finalClipRegion.z, content.Panel.finalClipRegion.w);
		offset1 = content.Panel.CalculateConstrainOffset(min , center);
		offset1.y = 0f;
		item = GetActiveItem (ActiveCount - 1);
		center = new Vector2(item.targetPosition.x + item.itemCol * cellSize.x * 0.5f, contentSize.y);
		center += (Vector2)base.transform.localPosition;
		min = center - new Vector2(content.Panel.finalClipRegion.z, content.Panel.finalClipRegion.w);
		offset2 = content.Panel.CalculateConstrainOffset(min , center);
		offset2.y = 0f;
		if (offset1.x <= -1f && (preferLeft || offset2.x < 1)) {
			offset1 +=  content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin(content.Panel.gameObject , offset1 ,strength);
		} else if (offset2.x >= 1f) {
			offset2 +=  content.Panel.transform.localPosition;
			springPanel = SpringPanel.Begin(content.Panel.gameObject , offset2 ,strength);
		}		
	}

	/// <summary>
	/// Wraps the parent's UIScrollView and its UIPanel; one instance is created on each lookup.
	/// </summary>
	public class UIContent
	{
		public UIScrollView scrollView;
		public UIPanel panel;
		Vector3 lastPosition;

		UIContent (UIScrollView view)
		{
			scrollView = view;
			panel = view.GetComponent<UIPanel>();
			lastPosition = panel.transform.localPosition;
		}
		
		/// <summary>
		/// Returns how far the panel moved since the previous read and resets the baseline, so each
		/// read consumes the movement.
		/// </summary>
		public Vector3 Delta {
			get {  Vector3 value = panel.transform.localPosition - lastPosition; lastPosition = panel.transform.localPosition; return value; }
		}
		
		public UIScrollView ScrollView {
			get {  return scrollView; }
		}
		public UIScrollView m_center_cards { get { return scrollView; } }
		
		public UIPanel Panel {
			get {  return panel; }
		}
		
		/// <summary>
		/// Returns null when there is no parent or the parent has no UIScrollView.
		/// </summary>
		public static GridSupport.UIContent GetScrollContent(Transform parent)
		{
			if(parent)
			{
				UIScrollView ret = parent.GetComponent<UIScrollView>();
				if(ret)
				{
					return new GridSupport.UIContent(ret);
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Lets callers write if (content): a null reference reads as false.
		/// </summary>
		public static implicit operator bool(GridSupport.UIContent content)
		{
			return !(content == null);
		}
	}

	public class DefaultCompare : IComparer<GridItem> {
		bool descending;
		public DefaultCompare ()
		{
			Descending = false;
		}
		public DefaultCompare (bool descending)
		{
			Descending = descending;
		}
		
		public bool Descending {
			get { return descending; }
			set { descending = value; }
		}
		
		/// <summary>
		/// Orders items by GameObject name through MainToolkit.Compare, swapping the arguments to
		/// reverse the order when Descending is set.
		/// </summary>
		public int Compare (GridItem a,GridItem b)
		{
			if (Descending) {
				return MainToolkit.Compare(b.gameObject.name, a.gameObject.name);	
			}
			return MainToolkit.Compare(a.gameObject.name, b.gameObject.name);
		}
	}

	/// <summary>
	/// Selects which axis SetItemRowCol fills first: horizontal_previours fills rows up to
	/// maxPerLine columns, and the other value fills columns up to maxPerLine rows.
	/// </summary>
	public enum ArrangeMode {
		horizontal_previours,
		vertical_previours,
	}
	
	public delegate void SelectCallBack(GridItem item);
}
