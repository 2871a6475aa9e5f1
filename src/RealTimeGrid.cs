/*
 * Lays out a scrollable grid of cells from ItemData records, and builds GridItem views only for
 * records whose cells fall inside a cache-sized window of the scroll panel. Records enter through
 * AddItem, which appends them at once, or through queues filled by InsertItem,
 * RemoveItemByID/ByData and the UpdateItemBy methods, while Reposition marks the whole grid for
 * relayout. Each Update first moves the shown index window by one step per edge, and only when
 * nothing more changes does it apply one queued remove, add or update. Once the grid is idle it
 * runs one pending scroll action, then any deferred selection, and LateUpdate moves the selector
 * onto the selected cell.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

/// <summary>
/// 实时排列容器
/// v0.0.6
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class RealTimeGrid : MonoBehaviour
{
    /// <summary>
    /// 逻辑类型
    /// </summary>
    public enum SpringAction
    {
        /// <summary>
        /// The idle value. Update runs a scroll action only while this is not none, and sets it
        /// back to none after running one. A newer request overwrites one that has not run yet.
        /// </summary>
        none,
        /// <summary>
        /// 滚动到顶部
        /// </summary>
        toTop,
        /// <summary>
        /// 滚动到末尾
        /// </summary>
        toBottom,
        /// <summary>
        /// 调整列表到上沿（垂直滚动列表才有效）
        /// </summary>
        fillTop,
        /// <summary>
        /// 调整列表到下沿（垂直滚动列表才有效）
        /// </summary>
        fillBottom,
        /// <summary>
        /// 滚动到可以看到指定格子的位置
        /// </summary>
        visibleItem,
    }

    /// <summary>
    /// 格子内容设置委托
    /// </summary>
    /// <remarks>
    /// uint ：格子唯一标识
    /// int  ：格子序号
    /// GridItem ：格子对象
    /// object ：格子对应数据
    /// bool：是否作为默认数据的格子
    /// </remarks>
    public delegate void DataSetter(uint key, int index, GridItem item, object data, bool unchange);

    /// <summary>
    /// 当前选择改变的通知
    /// </summary>
    public delegate void ItemListener(int current);

    /// <summary>
    /// 格子模板列表
    /// </summary>
    public List<UnityEngine.Object> m_Originals = new List<UnityEngine.Object>();

    /// <summary>
    /// 格子缓存处理尺寸
    /// </summary>
    public Vector2 m_CacheSize;

    /// <summary>
    /// 单轴最多格子数
    /// </summary>
    public int m_MaxPerLine;

    /// <summary>
    /// 每帧更新格子数
    /// </summary>
    public float m_UpdateRate = 1.0f;

    /// <summary>
    /// 标记格子的尺寸
    /// </summary>
    public Vector2 m_CellSize;

    /// <summary>
    /// 格子尺寸
    /// </summary>
    private Vector2[] m_ItemCell;

    /// <summary>
    /// 格子选择标记
    /// </summary>
    public Transform m_Selector;

    /// <summary>
    /// 删除队列
    /// </summary>
    private List<RealTimeGrid.ItemData> m_RemoveList = new List<RealTimeGrid.ItemData>();

    /// <summary>
    /// 增加列表
    /// </summary>
    private List<RealTimeGrid.ItemData> m_AddList = new List<RealTimeGrid.ItemData>();

    /// <summary>
    /// 更新队列
    /// </summary>
    private List<RealTimeGrid.ItemData> m_UpdateList = new List<RealTimeGrid.ItemData>();

    /// <summary>
    /// 被过滤隐藏的数据
    /// </summary>
    private List<RealTimeGrid.ItemData> m_HiddenData = new List<RealTimeGrid.ItemData>();

    /// <summary>
    /// 缓存的格子
    /// </summary>
    private Dictionary<uint, GridItem> m_CacheItems = new Dictionary<uint, GridItem>();

    /// <summary>
    /// 实际格子数代
    /// </summary>
    private List<RealTimeGrid.ItemData> m_ActiveData = new List<RealTimeGrid.ItemData>();

    /// <summary>
    /// 标记普通格子下标
    /// </summary>
    private int m_SelectedIndex = -1;

    /// <summary>
    /// Index resolved by Select and handed to OnItemSelected, which copies it into m_SelectedIndex;
    /// -1 means nothing.
    /// </summary>
    private int m_SelectTarget = -1;
    /// <summary>
    /// Index waiting to be selected, with -1 meaning nothing is pending. Update applies it once the
    /// grid is idle and clamps it to the last record. Queue processing sets it to the current
    /// selection when a queue empties, so the listener hears the selection again after the edits.
    /// </summary>
    private int m_Select_Edit = -1;

    /// <summary>
    /// 是否可以选择格子
    /// </summary>
    public bool m_EnableSelect = true;

    /// <summary>
    /// 格子当前更新延时
    /// </summary>
    private float m_Timer;

    /// <summary>
    /// 选择标记的动画控制
    /// </summary>
    private TweenCtrl m_SelectCtrl;

    /// <summary>
    /// UI内容组件
    /// </summary>
    private GridSupport.UIContent m_Container;

    /// <summary>
    /// 默认数据
    /// </summary>
    private RealTimeGrid.ItemData m_DefaultData;

    /// <summary>
    /// 最大格子数
    /// </summary>
    private int m_MaxCount;

    /// <summary>
    /// 控制整体列表行高
    /// </summary>
    private int m_MaxRowIndex;

    /// <summary>
    /// 内容尺寸
    /// </summary>
    private Vector2 m_GridCurrentSize;

    /// <summary>
    /// 控制逻辑列数量
    /// </summary>
    private int m_ColumnCount;

    /// <summary>
    /// 第一个显示的下标
    /// </summary>
    private int m_ShowIndex;

    /// <summary>
    /// 可见内容数量
    /// </summary>
    private int m_ShowCount;

    /// <summary>
    /// 缓存格子的父节点
    /// </summary>
    private GameObject m_CacheRoot;

    /// <summary>
    /// 等待选择的数据
    /// </summary>
    private object m_DefaultData_Select;

    /// <summary>
    /// 标记可见范围
    /// </summary>
    private Vector3 m_VisibleRect;

    /// <summary>
    /// 可见区域
    /// </summary>
    private Vector3 m_VisibleRectRight;

    /// <summary>
    /// 视野范围（本地坐标）
    /// </summary>
    private Vector4 m_PositionRect;

    /// <summary>
    /// 生成元素的断言函数
    /// </summary>
    private RealTimeGrid.ItemCompare m_ItemCompare;

    /// <summary>
    /// 当前内容过滤器
    /// </summary>
    private Filter<object> m_ContentFilter;

    // How the grid's rows are bound to its content filter, as set by the window that owns it.
    public enum AutoBinding { None, BelongToFilter }
    public AutoBinding BindingMode { get; set; }

    /// <summary>
    /// 重排数据
    /// </summary>
    private bool m_TryReapert;

    /// <summary>
    /// 控制从列表头部开始重新排列
    /// </summary>
    private bool m_JustFill;

    /// <summary>
    /// 内容是否更新完成
    /// </summary>
    private bool m_Inited;

    /// <summary>
    /// 排列完成标记
    /// </summary>
    private bool m_Completed;

    /// <summary>
    /// 重新填充（根据数据容器最大尺寸）
    /// </summary>
    private bool m_Refill;

    /// <summary>
    /// 重置位置标记
    /// </summary>
    private bool m_Reset;

    /// <summary>
    /// 数据更新事件
    /// </summary>
    private bool m_Dirty;

    /// <summary>
    /// 当前窗口大小
    /// </summary>
    private UIWidget m_Widget;

    /// <summary>
    /// 初始化标记
    /// </summary>
    private bool m_Prepared;

    /// <summary>
    /// 格子位置是否不需要缓动
    /// </summary>
    private bool m_UnchangedPosition;

    /// <summary>
    /// 延时逻辑类型
    /// </summary>
    private RealTimeGrid.SpringAction m_SpringAction;

    /// <summary>
    /// 延时逻辑参数
    /// </summary>
    private int m_SpringParam;

    /// <summary>
    /// 延时逻辑参数
    /// </summary>
    private float m_SpringSpeed;

    /// <summary>
    /// 弹簧碰撞
    /// </summary>
    private SpringPanel m_SpringPanel;

    /// <summary>
    /// 格子的尾部
    /// </summary>
    private RealTimeGrid.ItemData m_TailData;

    /// <summary>
    /// 格子的头部
    /// </summary>
    private RealTimeGrid.ItemData m_HeadData;

    /// <summary>
    /// 当前选择改变通知
    /// </summary>
    private ItemListener m_SelectChanged;

    /// <summary>
    /// 格子点击的通知
    /// </summary>
    private UIEventListener.VoidDelegate m_PressClick;

    /// <summary>
    /// Scroll content found from the parent transform in TryInit; it stays null until TryInit or
    /// UpdateThisWidget has run.
    /// </summary>
    public GridSupport.UIContent content
    {
        get { return m_Container; }
    }

    public int maxCount
    {
        get { return m_MaxCount; }
        set
        {
            // The flag is overwritten rather than combined, so assigning the value maxCount
            // already has clears a pending refill. A real change makes RefillDefault pad or trim
            // placeholder records once the grid settles.
            m_Refill = m_MaxCount != value;
            m_MaxCount = value;
        }
    }

    /// <summary>
    /// 当前选择改变通知
    /// </summary>
    public ItemListener SelectChanged
    {
        get { return m_SelectChanged; }
        set { m_SelectChanged = value; }
    }

    /// <summary>
    /// 格子点击的通知
    /// </summary>
    public UIEventListener.VoidDelegate PressClick
    {
        get { return m_PressClick; }
        set { m_PressClick = value; }
    }

    /// <summary>
    /// 排列完成且没有在调整位置
    /// </summary>
    public bool isGameSurpported
    {
        // Gate for clicks, head and tail display, and deferred selection. It is true once the last
        // incremental pass found nothing left to show, hide or apply, and no scroll is pending or
        // springing.
        get { return m_Completed && !isAdjustingPosition; }
    }

    /// <summary>
    /// 是否等待重新排列
    /// </summary>
    public bool isDirty
    {
        get { return m_Dirty; }
    }
    // Under the names callers use: the select and click listeners, the selection (index, item,
    // data), the item count, the load and arrange states, the scroll content.
    public ItemListener onItemSelect { get { return SelectChanged; } set { SelectChanged = value; } }
    public ItemListener onSelect { get { return SelectChanged; } set { SelectChanged = value; } }
    public ItemListener SelectCB { get { return SelectChanged; } set { SelectChanged = value; } }
    public ItemListener onSelected { get { return SelectChanged; } set { SelectChanged = value; } }
    public ItemListener m_onItemSelect { get { return SelectChanged; } set { SelectChanged = value; } }
    public ItemListener evReposition { get { return SelectChanged; } set { SelectChanged = value; } }
    public UIEventListener.VoidDelegate onClick { get { return PressClick; } set { PressClick = value; } }
    public UIEventListener.VoidDelegate m_selectDelegate { get { return PressClick; } set { PressClick = value; } }
    public UIEventListener.VoidDelegate HandleSelectChange { get { return PressClick; } set { PressClick = value; } }
    public UIEventListener.VoidDelegate onItemOnClick { get { return PressClick; } set { PressClick = value; } }
    public UIEventListener.VoidDelegate onItemClick { get { return PressClick; } set { PressClick = value; } }
    public UIEventListener.VoidDelegate ev_drag_click { get { return PressClick; } set { PressClick = value; } }
    public int LastSelected { get { return selectedIndex; } }
    public int curSelectedIndex { get { return selectedIndex; } }
    public int ActiveIndex { get { return selectedIndex; } }
    public int m_selectID { get { return selectedIndex; } }
    public int mouseEnter { get { return selectedIndex; } }
    public int SelectedRow { get { return selectedIndex; } }
    public int curSelectIndex { get { return selectedIndex; } }
    public GridItem CurMouseEnterItem { get { return selectItem; } }
    public GridItem CurSelectedSlot { get { return selectItem; } }
    public object SelectedItem { get { return selectData; } }
    public object SelectedItemData { get { return selectData; } }
    public object data { get { return selectData; } }
    public int ActiveDataCount { get { return activeCount; } }
    public int count { get { return activeCount; } }
    public int ItemsCount { get { return activeCount; } }
    public int itemCount { get { return activeCount; } }
    public bool IsInited { get { return m_Inited; } }
    public bool isInited { get { return m_Inited; } }
    public bool isLoaded { get { return m_Inited; } }
    public bool isActive { get { return isGameSurpported; } }
    public bool reposDone { get { return isGameSurpported; } }
    public bool IsLockInput { get { return !isGameSurpported; } }
    public bool IsRepositioning { get { return isAdjustingPosition; } }
    public GridSupport.UIContent Scroller { get { return content; } }
    public GridSupport.UIContent m_Scroll { get { return content; } }
    // The first data id the bag grid shows; set by the bag window from its capacity.
    public int m_DataBeginID;

    /// <summary>
    /// Passing null turns sorting off, so later inserts and relayouts keep list order. Otherwise
    /// records are ordered by this comparer on their data, then by name, then by creation key.
    /// </summary>
    public void SetGeneralSortCompare(IComparer<object> compare)
    {
        if (compare == null)
            m_ItemCompare = null;
        else
            m_ItemCompare = new ItemCompare(compare);
    }

    public void SetSortCompare<T>(IComparer<T> compare)
    {
        if (compare == null)
        {
            m_ItemCompare = null;
        }
        else
        {
            // CastCompare adapts the typed comparer so that ItemCompare can hold it as a comparer
            // over object; ties break as in SetGeneralSortCompare.
            CastCompare<T> castCompare = new CastCompare<T>(compare);
            m_ItemCompare = new ItemCompare(castCompare);
        }
    }

    /// <summary>
    /// 设置是否按创建顺序排序
    /// </summary>
    /// <param name="is_create">是否</param>
    public void SetDefaultCompare(bool is_create)
    {
        // An ItemCompare with no inner comparer orders records by their sort value, then by key,
        // which grows with creation order. Passing false leaves records unsorted.
        if (is_create)
        {
            m_ItemCompare = new ItemCompare(null);
        }
        else
        {
            m_ItemCompare = null;
        }
    }

    public void SetFilter(Filter<object> filter)
    {
        // Existing records are not refiltered here. The active and hidden lists are split again
        // when Reposition runs with fromStart, and single records are checked when they are
        // inserted or updated.
        m_ContentFilter = filter;
    }

    public Filter<object> GetFilter()
    {
        return m_ContentFilter;
    }

    private void TryInit()
    {
        // Guarded so that AddItem, InsertItem and Awake can all call it. AddItem may run before
        // Awake on an inactive object, and it needs m_ItemCell.
        if (m_Prepared)
        {
            return;
        }
        m_Container = GridSupport.UIContent.GetScrollContent(transform.parent);
        if (m_Selector)
            m_SelectCtrl = m_Selector.GetComponent<TweenCtrl>();
        m_Widget = GetComponent<UIWidget>();
        m_ItemCell = new Vector2[m_Originals.Count];
        // Each template is hidden, given a GridItem if it lacks one and wired to OnGridItemClick.
        // Its colspan and rowspan are stored at the same index in m_ItemCell, which AddItem reads
        // by template number; entries that are not GameObjects keep a zero span.
        for (int i = m_Originals.Count - 1; i >= 0; i--)
        {
            GameObject go = m_Originals[i] as GameObject;
            if (go)
            {
                go.SetActive(false);
                GridItem item = go.GetComponent<GridItem>();
                if (!item)
                    item = go.AddComponent<GridItem>();
                item.PressClick = OnGridItemClick;
                m_ItemCell[i] = new Vector2(item.colspan, item.rowspan);
            }
        }
        m_Prepared = true;
    }

    private void Awake()
    {
        TryInit();
    }

    private void Update()
    {
        // A pending relayout is handled alone this frame: the full Reposition runs, head and tail
        // are placed under the new row count, and scroll and selection work waits for the next
        // frame.
        if (m_Dirty)
        {
            //重新更新数据
            m_Inited = false;
            Reposition();
            m_Dirty = false;
            UpdateTail();
            UpdateHead();
            return;
        }
        // m_TryReapert is set by Reposition() and by the public InsertItem, and cleared by
        // AddItem. Records added with AddItem therefore wait for a relayout before any view is
        // built.
        if (m_TryReapert)
        {
            // m_UpdateRate paces the work. The timer gains the rate every frame and a pass runs
            // when it reaches 1, doing up to the rate's number of steps, rounded up. A rate of 0.5
            // runs one step every second frame; a rate of 3 runs up to three steps each frame.
            m_Timer += m_UpdateRate;
            if (m_Timer >= 1.0f)
            {
                m_Inited = false;
                m_Timer = 0;
                // The visible rectangle is recomputed on every pass, because scrolling moves the
                // panel without telling the grid.
                UpdateVisibleRect();
                for (int i = 0; i < m_UpdateRate; i++)
                {
                    // A false return means the shown window no longer changes, so the views match
                    // the scroll position and queued edits may be applied.
                    if (!UpdateNextVisibleItem())
                    {
                        //没有新的格子创建或引用
                        m_Inited = true;
                        break;
                    }
                }
                // Only one queued edit runs per pass, and only after the window settles, in the
                // order removes, adds, updates. Each edit clears m_Inited, so the next pass
                // rechecks the window before the next edit. When a queue empties and no selection
                // is pending, the current selection is queued again so listeners hear it after the
                // edits.
                if (m_RemoveList.Count > 0 && m_Inited)
                {
                    RealTimeGrid.ItemData d = m_RemoveList[0];
                    m_RemoveList.RemoveAt(0);
                    RemoveItem(d);
                    m_Inited = false;
                    if (m_Select_Edit < 0 && m_RemoveList.Count == 0)
                    {
                        m_Select_Edit = m_SelectedIndex;
                    }
                }
                else if (m_AddList.Count > 0 && m_Inited)
                {
                    RealTimeGrid.ItemData d = m_AddList[0];
                    m_AddList.RemoveAt(0);
                    InsertItem(d);
                    m_Inited = false;
                    if (m_Select_Edit < 0 && m_AddList.Count == 0)
                    {
                        m_Select_Edit = m_SelectedIndex;
                    }
                }
                else if (m_UpdateList.Count > 0 && m_Inited)
                {
                    RealTimeGrid.ItemData d = m_UpdateList[0];
                    m_UpdateList.RemoveAt(0);
                    UpdateItem(d);
                    m_Inited = false;
                    if (m_Select_Edit < 0 && m_UpdateList.Count == 0)
                    {
                        m_Select_Edit = m_SelectedIndex;
                    }
                }
                // Still settled after the queues were checked. Clearing m_Reset makes ShowItem
                // pass true as the skip flag to SetPosition for later shows.
                if (m_Inited)
                {
                    //位置重置完成
                    m_Reset = false;
                }
            }
            // Placeholder padding is corrected only once everything else has settled.
            // RefillDefault clears m_Inited when it queues work, so m_Completed stays false until
            // those edits finish.
            if (m_Inited && m_Refill)
            {
                m_Refill = false;
                RefillDefault();
            }
            // On frames where the timer did not reach 1, m_Completed keeps the result of the last
            // pass.
            m_Completed = m_Inited;
        }
        // Scroll actions wait for the layout to settle, because they read record positions and the
        // content size. A speed of zero or less is replaced with 10 here before the action runs.
        if (m_Completed && m_SpringAction != SpringAction.none)
        {
            if (m_SpringSpeed <= 0)
                m_SpringSpeed = 10;
            switch (m_SpringAction)
            {
                case SpringAction.toTop:
                    ToTop(m_SpringParam, m_SpringSpeed);
                    break;
                case SpringAction.toBottom:
                    ToBottom(m_SpringParam, m_SpringSpeed);
                    break;
                case SpringAction.fillTop:
                    FillGridVertical( true, m_SpringSpeed );
                    break;
                case SpringAction.fillBottom:
                    FillGridVertical(false, m_SpringSpeed);
                    break;
                case SpringAction.visibleItem:
                    ToVisible(m_SpringParam, m_SpringSpeed);
                    break;
            }
            m_SpringAction = SpringAction.none;
        }
        else if (isGameSurpported && m_ActiveData.Count > 0)
        {
            if (m_Select_Edit >= 0)
            {
                // Clamped so that a pending index past the end after removals selects the last
                // cell. Example: a pending 9 with 6 records selects 5.
                m_Select_Edit = Mathf.Min(m_Select_Edit, m_ActiveData.Count - 1);
                Select(m_Select_Edit);
            }
            else if (m_DefaultData_Select != null)
            {
                // A data search becomes an index only now, after queued adds have landed. The cell
                // is scrolled into view and selected on a later frame, after the spring ends. Data
                // that is not among the active records is dropped without a selection.
                int index = FindActiveDataIndex(m_DefaultData_Select);
                m_DefaultData_Select = null;
                if (index >= 0)
                {
                    SpringItemToVisible(index, m_SpringSpeed);
                    SelectLater(index);
                }
            }
        }
    }

    private void LateUpdate()
    {
        // Runs after Update, so the selector follows a cell that was placed or moved this frame.
        UpdateSelector();
    }

    /// <summary>
    /// 更新大小
    /// </summary>
    [ContextMenu("Update This Widget")]
    private void UpdateThisWidget()
    {
        if (!m_Widget)
        {
            m_Widget = transform.GetComponent<UIWidget>();
        }
        if (!m_Container)
        {
            m_Container = GridSupport.UIContent.GetScrollContent(transform.parent);
        }
        // Widget size is the larger of the clipped view size and the content size on each axis,
        // and both axes subtract twice the horizontal softness. Example: clip 400 by 300 with
        // softness 4 and content 200 by 600 give a width of 392 and a height of 600.
        m_Widget.width = Mathf.CeilToInt(Mathf.Max(m_Container.panel.clipRange.z - m_Container.panel.clipSoftness.x * 2f, m_GridCurrentSize.x));
        m_Widget.height = Mathf.CeilToInt(Mathf.Max(m_Container.panel.clipRange.w - m_Container.panel.clipSoftness.x * 2f, m_GridCurrentSize.y));
    }

    [ContextMenu("Add Drag Component")]
    private void AddDragComponent()
    {
        if (!m_Widget)
        {
            m_Widget = GetComponent<UIWidget>();
        }
        // The box collider follows the widget, which SetItemRowCol resizes after every layout, so
        // the drag area tracks the grid's size.
        m_Widget.autoResizeBoxCollider = true;
        if (!collider)
        {
            gameObject.AddComponent<BoxCollider>();
            m_Widget.ResizeCollider();
        }
        UIDragScrollView drag = GetComponent<UIDragScrollView>();
        if (!drag)
        {
            drag = gameObject.AddComponent<UIDragScrollView>();
        }
    }

    private void UpdateSelector()
    {
        // selectItem is null when nothing is selected or when the selected record has no view. The
        // selector therefore hides while its cell is out of the shown window and comes back when
        // the cell is shown again.
        if (m_Selector)
        {
            if (selectItem)
            {
                if (!m_Selector.gameObject.activeSelf)
                {
                    m_Selector.gameObject.SetActive(true);
                }
                if (m_Selector.transform.position != selectItem.transform.position)
                {
                    if (m_SelectCtrl)
                    {
                        // A position curve on the TweenCtrl is retargeted at the selected cell and
                        // replayed; without such a curve the selector moves there at once.
                        TweenCtrl.Tweener curve = m_SelectCtrl.GetCurve(TweenCtrl.TweenType.position, null);
                        if (curve == null)
                        {
                            m_Selector.transform.position = selectItem.transform.position;
                        }
                        else
                        {
                            curve.m_IgnoreStart = true;
                            curve.toT = selectItem.transform;
                        }
                        m_SelectCtrl.Play(default(TweenCtrl.PlayMode));
                    }
                    else
                    {
                        // No TweenCtrl was cached yet: it is looked up for the next move, and this
                        // move snaps.
                        m_SelectCtrl = m_Selector.GetComponent<TweenCtrl>();
                        m_Selector.transform.position = selectItem.transform.position;
                    }
                }
            }
            else
            {
                if (m_SelectCtrl)
                {
                    m_SelectCtrl.Interrupt();
                }
                m_Selector.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 是否有选择或等待选择的格子
    /// </summary>
    public bool hasSelection
    {
        // Also counts an index queued with SelectLater before Update applies it. A pending data
        // search from SelectDataLater is not counted.
        get { return m_SelectedIndex >= 0 || m_Select_Edit >= 0; }
    }

    /// <summary>
    /// 获取选择的元素
    /// </summary>
    public int selectedIndex
    {
        get { return m_SelectedIndex; }
    }

    /// <summary>
    /// 当前选择格子
    /// </summary>
    public GridItem selectItem
    {
        get { return GetItem(m_SelectedIndex); }
    }

    /// <summary>
    /// 获取当前选择的格子组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns>选择的格子或节点</returns>
    public T GetSelectedComponent<T>() where T : Component
    {
        GridItem item = selectItem;
        if (item)
        {
            return item.GetComponent<T>();
        }
        return default(T);
    }

    /// <summary>
    /// 当前选择的格子对应的数据
    /// </summary>
    public object selectData
    {
        // Null both when nothing is selected and when the index was left past the end by removals.
        get { return m_SelectedIndex < 0 || m_SelectedIndex >= m_ActiveData.Count ? null : m_ActiveData[m_SelectedIndex].data; }
    }

    public GridItem GetItem(int index)
    {
        // Returns null for out-of-range indexes and for records outside the shown window, because
        // only shown records hold a view.
        if (index < activeCount && index >= 0)
        {
            return m_ActiveData[index].item;
        }
        return null;
    }

    /// <summary>
    /// 获取格子对应的数据
    /// </summary>
    /// <param name="index">格子序号</param>
    /// <returns>格子对应的数据</returns>
    public object GetItemData(int index)
    {
        if (index < activeCount && index >= 0)
        {
            ItemData d = m_ActiveData[index];
            return d.data;
        }
        return null;
    }

    /// <summary>
    /// 获取指定格子上的组件
    /// </summary>
    /// <param name="index">格子序号</param>
    /// <returns>格子上的组件</returns>
    public T GetItemComponent<T>(int index) where T : MonoBehaviour
    {
        GridItem item = GetItem(index);
        if (item)
        {
            return item.GetComponent<T>();
        }
        return default(T);
    }

    /// <summary>
    /// 当前格子数
    /// </summary>
    public int activeCount
    {
        get { return m_ActiveData.Count; }
    }

    /// <summary>
    /// 第一个显示的格子序号
    /// </summary>
    public int showIndex
    {
        get { return m_ShowIndex; }
    }

    /// <summary>
    /// 显示的格子数
    /// </summary>
    public int showCount
    {
        get { return m_ShowCount; }
    }

    /// <summary>
    /// 待排列队列
    /// </summary>
    public int waitingCount
    {
        get { return m_AddList.Count; }
    }

    /// <summary>
    /// 被过滤隐藏的格子数
    /// </summary>
    public int hiddenCount
    {
        get { return m_HiddenData.Count; }
    }

    /// <summary>
    /// 延时设置，等待到搜索到的数据条目
    /// </summary>
    /// <param name="search">搜索的内容</param>
    public void SelectDataLater(object search, float speed)
    {
        // Kept until Update finds the data among the active records. A non-null search cancels a
        // pending index, so the two never both apply. Passing null cancels a pending search but
        // keeps the speed and any pending index.
        m_DefaultData_Select = search;
        if (search != null)
        {
            m_Select_Edit = -1;
            m_SpringSpeed = speed;
        }
    }

    /// <summary>
    /// 延时设置，等待到现在的格子集合中获取
    /// </summary>
    /// <param name="index">格子的索引</param>
    public void SelectLater(int index)
    {
        // Cancels any pending data search. The index is checked and clamped only when Update
        // applies it.
        m_Select_Edit = index;
        m_DefaultData_Select = null;
    }

    /// <summary>
    /// 优先选择现在正在显示的格子里的索引
    /// </summary>
    /// <param name="index">独享索引</param>
    public void SelectClosestVisible(int index)
    {
        // The request is pulled into the shown window: an index before it selects the first shown
        // record, and one after it the last. Example: a window starting at 10 with 6 cells covers
        // 10 to 15, so 3 selects 10 and 20 selects 15.
        int start = Mathf.Clamp(m_ShowIndex, 0, activeCount - 1);
        int end = Mathf.Clamp(m_ShowIndex + m_ShowCount - 1, 0, activeCount - 1);
        if (index <= end && index >= start)
        {
            SelectLater(index);
        }
        else
        {
            SelectLater(index >= start ? end : start);
        }
    }

    /// <summary>
    /// 直接设置，选中知道的索引
    /// </summary>
    /// <param name="index">索引</param>
    public void Select(int index)
    {
        // A record added with showing false cannot be selected. The call clears every pending
        // selection and returns without changing the current one or notifying. Out-of-range
        // indexes deselect and notify with -1.
        if (index < activeCount && index >= 0)
        {
            if (!m_ActiveData[index].showing)
            {
                m_SelectTarget = -1;
                m_Select_Edit = -1;
                m_DefaultData_Select = null;
                return;
            }
            m_SelectTarget = index;
        }
        else
        {
            m_SelectTarget = -1;
        }
        OnItemSelected();
        m_Select_Edit = -1;
        m_DefaultData_Select = null;
    }

    /// <summary>
    /// The listener is called on every call, even when the index did not change.
    /// </summary>
    private void OnItemSelected()
    {
        if (m_SelectTarget >= activeCount)
        {
            m_SelectTarget = -1;
        }
        m_SelectedIndex = m_SelectTarget;
        if (SelectChanged != null)
            SelectChanged(m_SelectedIndex);
    }

    /// <summary>
    /// 刷新格子数据
    /// </summary>
    /// <param name="data">格子数据</param>
    private void UpdateItem(ItemData data)
    {
        int old = m_ActiveData.IndexOf(data), len;
        int index = -1;
        // changeData is set first, so that if the record has no view now, its handler runs when
        // ShowItem next builds one.
        data.changeData = true;
        // The new place is found against the list without this record: before the first record the
        // comparer ranks after it, or at the end when no comparer is set. A record that fails the
        // filter gets -1. Example: sorts 1, 3 and 5 with a record of sort 4 give index 2.
        if (FilterItem(data))
        {
            List<ItemData> check = new List<ItemData>(m_ActiveData);
            check.Remove(data);
            len = check.Count;
            index = len;
            if (m_ItemCompare != null && len > 0)
            {
                for (int i = 0; i <= len; i++)
                {
                    index = i;
                    if (i == len || m_ItemCompare.Compare(check[i], data) > 0)
                    {
                        break;
                    }
                }
            }
        }
        // Same place and still passing the filter: only the handler is rerun, and only when the
        // record has a view.
        if (old == index)
        {
            //位置不变
            if (data.item && data.handler != null)
            {
                data.handler(data.key, index, data.item, data.data, data.isStatic);
                data.changeData = false;
            }
            return;
        }
        // The selected record is remembered by key, not by index, so the selection can follow it
        // after the move. Key 0 never belongs to a record, because keys start at 1.
        uint key = m_SelectedIndex < 0 || m_SelectedIndex >= m_ActiveData.Count ? 0 : m_ActiveData[m_SelectedIndex].key;
        if (old >= 0 && index < 0)
        {
            // Filtered out: the view is parked in the cache, the record moves to the hidden list,
            // and the shown cells after it are placed again at their new positions.
            RevokeItem(data, old, false);
            m_ActiveData.RemoveAt(old);
            m_HiddenData.Add(data);
            SetItemRowCol();
            if (old >= m_ShowIndex && old < m_ShowIndex + m_ShowCount)
            {
                m_ShowCount--;
            }
            for (int i = old; i < m_ShowIndex + m_ShowCount && i < m_ActiveData.Count; i++)
            {
                ItemData value = m_ActiveData[i];
                if (value.item)
                    value.item.SetPosition(value.position, false);
            }

            // A selection at or after the removed place is selected again by index, which notifies
            // the listener. The key is then dropped, so the reselect by key below is skipped.
            if (m_SelectedIndex >= old)
            {
                Select(m_SelectedIndex);
            }
            key = 0;
        }
        else if (old < 0 && index >= 0)
        {
            // Newly passing the filter: the record is inserted at its sorted place and shown only
            // if that place is inside the window.
            m_ActiveData.Insert(index, data);
            m_HiddenData.Remove(data);
            SetItemRowCol();
            if (index <= m_ShowIndex)
            {
                // Inserting before the window shifts the window by one, so it keeps covering the
                // same records. The modulo wraps the start to 0 if it would equal the count.
                m_ShowIndex = (m_ShowIndex + 1) % activeCount;
            }
            else if (index < m_ShowIndex + m_ShowCount)
            {
                m_ShowCount++;
                ItemData d = m_ActiveData[index];
                ShowItem(d, index, false);
            }
            for (int i = index; i < m_ShowIndex + m_ShowCount; i++)
            {
                ItemData value = m_ActiveData[i];
                if (value.item)
                    value.item.SetPosition(value.position, m_UnchangedPosition);
            }
        }
        else
        {
            m_ActiveData.RemoveAt(old);
            m_ActiveData.Insert(index, data);
            SetItemRowCol();
            // Moved within the active list. The window is first adjusted for the removal, then
            // grown by one if the new place falls inside it; otherwise the moved record's view is
            // parked.
            int showIndex = m_ShowIndex, showCount = m_ShowCount;
            if (old < showIndex)
            {
                showIndex--;
            }
            else if (old >= showIndex && old < showIndex + showCount)
            {
                showCount--;
            }

            if (index >= showIndex && index < showIndex + showCount)
            {
                ShowItem(data, index, false);
                showCount++;
            }
            else
            {
                RevokeItem(data, old, false);
            }

            m_ShowIndex = showIndex;
            m_ShowCount = showCount;
            // Every shown record is placed again and any without a view gets one, because the move
            // shifts all records between the old and new places.
            for (int i = m_ShowIndex; i < m_ShowIndex + m_ShowCount; i++)
            {
                ItemData d = m_ActiveData[i];
                if (d.item)
                    d.item.SetPosition(d.position, m_UnchangedPosition);
                else
                    ShowItem(d, i, false);
            }
        }
        if (data.item && data.handler != null)
        {
            data.handler(data.key, index, data.item, data.data, data.isStatic);
            data.changeData = false;
        }
        // Reselecting by key makes the selection follow its record to the new index and notifies
        // the listener.
        if (key > 0)
        {
            for (int i = m_ActiveData.Count - 1; i >= 0; i--)
            {
                if (m_ActiveData[i].key == key)
                {
                    Select(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 移除格子数据
    /// </summary>
    /// <param name="data">已移除的格子</param>
    private void RemoveItem(ItemData data)
    {
        int index = m_ActiveData.IndexOf(data);
        // Removal is final, so the record's view and any cached view are destroyed rather than
        // parked. A record that is only in the hidden list is simply dropped.
        RevokeItem(data, index, true);
        if (index < 0)
        {
            m_HiddenData.Remove(data);
            return;
        }
        m_ActiveData.RemoveAt(index);
        SetItemRowCol();
        if (index >= m_ShowIndex && index < m_ShowIndex + m_ShowCount)
        {
            m_ShowCount--;
        }
        // Cells after the removed one move up. Only those inside the window are placed now; the
        // rest get their positions when they are next shown.
        for (int i = index; i < m_ShowIndex + m_ShowCount && i < m_ActiveData.Count; i++)
        {
            ItemData value = m_ActiveData[i];
            if (value.item)
                value.item.SetPosition(value.position, false);
        }

        // Indexes above the removed one shift down without a notification. Removing the selected
        // record deselects it and notifies with -1.
        if (m_SelectedIndex > index)
        {
            m_SelectedIndex--;
        }
        else if (m_SelectedIndex == index)
        {
            m_SelectedIndex = -1;
            Select(-1);
        }
    }

    /// <summary>
    /// 用默认格子填充指定数量到满格
    /// </summary>
    private void RefillDefault()
    {
        // count is the gap between maxCount and the active records. Positive queues placeholders,
        // negative queues static records from the end for removal, and zero, a non-positive
        // maxCount or no default record does nothing. Example: maxCount 20 with 17 active records
        // queues 3 placeholders.
        int count = m_MaxCount <= 0 ? 0 : m_MaxCount - activeCount;
        if (count == 0 || m_DefaultData == null)
        {
            return;
        }
        m_Inited = false;//初始化状态无效
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                ItemData d = new ItemData();
                d.name = m_DefaultData.name;
                d.data = m_DefaultData.data;
                d.ColsCount = m_DefaultData.ColsCount;
                d.RowsCount = m_DefaultData.RowsCount;
                d.handler = m_DefaultData.handler;
                d.pixedHand = m_DefaultData.pixedHand;
                d.LayoutNo = m_DefaultData.LayoutNo;
                d.showing = m_DefaultData.showing;
                d.isStatic = m_DefaultData.isStatic;
                // A sort value of int.MaxValue - 1 places these copies after records with lower
                // sort values under the sort-value comparer.
                d.sort = int.MaxValue - 1;
                m_AddList.Add(d);
            }
        }
        else
        {
            // Walks from the end, skips records that are not static, and stops once -count static
            // records are queued. Example: maxCount 20 with 23 active records queues up to 3.
            int r = 0;
            for (int i = m_ActiveData.Count - 1; i >= 0; i--)
            {
                if (m_ActiveData[i].isStatic)
                {
                    r += 1;
                    m_RemoveList.Add(m_ActiveData[i]);
                }
                if (r >= -count) break;
            }
        }
    }

    /// <summary>
    /// 立即插入格子到格子集中
    /// </summary>
    /// <param name="data">格子数据</param>
    private void InsertItem(ItemData data)
    {
        // Same insertion rule as UpdateItem: before the first record the comparer ranks after this
        // one, or at the end without a comparer. A record that fails the filter is kept hidden.
        if (FilterItem(data))
        {
            int index = activeCount;
            if (m_ItemCompare != null && activeCount > 0)
            {
                for (int i = 0; i <= activeCount; i++)
                {
                    index = i;
                    if (i == activeCount || m_ItemCompare.Compare(m_ActiveData[i], data) > 0)
                    {
                        break;
                    }
                }
            }
            // The selected index is shifted so that it still names the same record; no
            // notification is sent.
            if (index <= m_SelectedIndex)
            {
                m_SelectedIndex++;
            }
            m_ActiveData.Insert(index, data);
            SetItemRowCol();
            if (index <= m_ShowIndex)
            {
                m_ShowIndex = (m_ShowIndex + 1) % activeCount;
            }
            else if (index < m_ShowIndex + m_ShowCount)
            {
                m_ShowCount++;
                ItemData d = m_ActiveData[index];
                // newItem set to true makes ShowItem run the handler for the new view.
                ShowItem(d, index, true);
            }
            for (int i = index; i < m_ShowIndex + m_ShowCount; i++)
            {
                ItemData value = m_ActiveData[i];
                if (value.item)
                    value.item.SetPosition(value.position, m_UnchangedPosition);
            }

            // Placeholder padding is checked again after the grid settles, because one more real
            // record may push the count past maxCount.
            m_Refill = true;
        }
        else
        {
            m_HiddenData.Add(data);
        }
    }

    /// <summary>
    /// 仅移除界面显示
    /// </summary>
    /// <param name="index">目标格子</param>
    public void RemoveActiveItem(int index, bool immediately = false)
    {
        if (index < activeCount && index >= 0)
        {
            ItemData d = m_ActiveData[index];
            if (immediately)
            {
                // Immediate removal bypasses the queue: RemoveItem re-lays out the cells after it at
                // once and moves the selection; a removal before the shown window moves it back.
                RemoveItem(d);
                if (index < m_ShowIndex)
                {
                    m_ShowIndex--;
                }
                // Clearing m_Completed lets the incremental pass refill the visible window.
                m_Completed = false;
            }
            else if(!m_RemoveList.Contains(d))
            {
                // Queued at the front, so this removal runs before older queued removals, and a
                // record already queued is not added twice. The record stays visible until Update
                // reaches it.
                m_RemoveList.Insert(0, d);
                m_Completed = false;
                m_Refill = true;
            }
        }
    }

    /// <summary>
    /// 使用标识更新格子数据
    /// </summary>
    /// <param name="index">已加入格子的标识或索引</param>
    public void UpdateItemByID(uint index, int sort)
    {
        // Active records are searched first, then hidden ones, each from the end. The new sort
        // value is stored only if the record is not already queued, so a second call before
        // processing keeps the first value. An unknown key changes nothing.
        for (int i = m_ActiveData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_ActiveData[i];
            if (d.key == index)
            {
                if (!m_UpdateList.Contains(d))
                {
                    d.sort = sort;
                    m_Completed = false;
                    m_UpdateList.Add(d);
                }
                return;
            }
        }
        for (int i = m_HiddenData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_HiddenData[i];
            if (d.key == index)
            {
                if (!m_UpdateList.Contains(d))
                {
                    d.sort = sort;
                    m_Completed = false;
                    m_UpdateList.Add(d);
                }
                return;
            }
        }
    }

    /// <summary>
    /// 使用索引更新格子数据
    /// </summary>
    /// <param name="name">已加入格子的名称或索引</param>
    public void UpdateItemByName(string name, int sort)
    {
        // Same as UpdateItemByID, matched by name. With duplicate names, the match nearest the end
        // of the active list wins.
        for (int i = m_ActiveData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_ActiveData[i];
            if (d.name == name)
            {
                if (!m_UpdateList.Contains(d))
                {
                    d.sort = sort;
                    m_Completed = false;
                    m_UpdateList.Add(d);
                }
                return;
            }
        }
        for (int i = m_HiddenData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_HiddenData[i];
            if (d.name == name)
            {
                if (!m_UpdateList.Contains(d))
                {
                    d.sort = sort;
                    m_Completed = false;
                    m_UpdateList.Add(d);
                }
                return;
            }
        }
    }

    /// <summary>
    /// 使用数据更新格子数据
    /// </summary>
    /// <param name="data">已加入格子的数据</param>
    public void UpdateItemByData(object data, int sort)
    {
        // Same as UpdateItemByID, matched by reference equality of the data object.
        for (int i = m_ActiveData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_ActiveData[i];
            if (d.data == data)
            {
                if (!m_UpdateList.Contains(d))
                {
                    d.sort = sort;
                    m_Completed = false;
                    m_UpdateList.Add(d);
                }
                return;
            }
        }
        for (int i = m_HiddenData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_HiddenData[i];
            if (d.data == data)
            {
                if (!m_UpdateList.Contains(d))
                {
                    d.sort = sort;
                    m_Completed = false;
                    m_UpdateList.Add(d);
                }
                return;
            }
        }
    }

    /// <summary>
    /// 移除内容（立即）
    /// </summary>
    public void Clear()
    {
        // Queued edits are dropped first. Shown views are destroyed at once, and the cache root is
        // destroyed along with every view parked under it. The default record, head and tail are
        // kept.
        m_RemoveList.Clear();
        m_AddList.Clear();
        RevokeAllItems(true);
        m_ActiveData.Clear();
        m_HiddenData.Clear();
        m_UpdateList.Clear();
        if (m_CacheRoot)
        {
            GameObject.Destroy(m_CacheRoot);
        }
        m_CacheItems.Clear();
    }

    /// <summary>
    /// 移除指定数据
    /// </summary>
    /// <param name="data">格子的数据</param>
    /// <param name="immediately">立即移除界面格子</param>
    public bool RemoveItemByData(object data, bool immediately = false)
    {
        // Every queued add and update for the data is purged. Then the first active match from the
        // end is removed, queued or immediate. The result is true only when an active or hidden
        // record matched, so a record that was only queued returns false.
        for (int i = m_AddList.Count - 1; i >= 0; i--)
        {
            ItemData d = m_AddList[i];
            if (d.data == data)
            {
                m_AddList.RemoveAt(i);
            }
        }
        for (int i = m_UpdateList.Count - 1; i >= 0; i--)
        {
            ItemData d = m_UpdateList[i];
            if (d.data == data)
            {
                m_UpdateList.RemoveAt(i);
            }
        }
        for (int i = m_ActiveData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_ActiveData[i];
            if (d.data == data)
            {
                RemoveActiveItem(i, immediately);
                return true;
            }
        }
        for (int i = m_HiddenData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_HiddenData[i];
            if (d.data == data)
            {
                m_HiddenData.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 移除指定编号内容
    /// </summary>
    /// <param name="id">格子的编号</param>
    /// <param name="immediately">立即移除界面格子</param>
    public bool RemoveItemByID(uint id, bool immediately = false)
    {
        // Same steps as RemoveItemByData, matched by key.
        for (int i = m_AddList.Count - 1; i >= 0; i--)
        {
            ItemData d = m_AddList[i];
            if (d.key == id)
            {
                m_AddList.RemoveAt(i);
            }
        }
        for (int i = m_UpdateList.Count - 1; i >= 0; i--)
        {
            ItemData d = m_UpdateList[i];
            if (d.key == id)
            {
                m_UpdateList.RemoveAt(i);
            }
        }
        for (int i = m_ActiveData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_ActiveData[i];
            if (d.key == id)
            {
                RemoveActiveItem(i, immediately);
                return true;
            }
        }
        for (int i = m_HiddenData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_HiddenData[i];
            if (d.key == id)
            {
                m_HiddenData.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询已加入的格子
    /// </summary>
    /// <param name="index">加入格子的标识</param>
    /// <returns>已加入格子的序列号，找不到会返回-1</returns>
    public int FindActiveIndex(uint index)
    {
        // Linear scan by key. Keys are unique, so the first match is the only one.
        for (int i = 0; i < m_ActiveData.Count; i++)
        {
            if (index == m_ActiveData[i].key)
            {
                return i;
            }
        }
        return -1;
    }

    public bool WillDataBeLoaded(object data)
    {
        // Tells whether the data will be in the active list once the queues drain. A queued
        // removal wins over a queued add, and a hidden record counts as not loaded.
        for (int i = m_RemoveList.Count - 1; i >= 0; i--)
        {
            if (data == m_RemoveList[i].data)
                return false;
        }
        for (int i = m_AddList.Count - 1; i >= 0; i--)
        {
            if (data == m_AddList[i].data)
                return true;
        }
        for (int i = m_ActiveData.Count - 1; i >= 0; i--)
        {
            if (data == m_ActiveData[i].data)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 查询已加入的数据
    /// </summary>
    /// <param name="data">查询的数据</param>
    /// <returns>已加入格子的序列号，找不到会返回-1</returns>
    public int FindActiveDataIndex(object data)
    {
        // Returns the first match from the front, whereas the remove and update searches take the
        // last.
        for (int i = 0; i < m_ActiveData.Count; i++)
        {
            if (data == m_ActiveData[i].data)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 查询是否包含数据
    /// </summary>
    /// <param name="d">格子的数据</param>
    /// <returns>是否</returns>
    public bool HasData(object d)
    {
        // Checks both active and hidden records; queued adds are not seen.
        foreach (var item in m_ActiveData)
        {
            if (item.data == d)
            {
                return true;
            }
        }
        foreach (var item in m_HiddenData)
        {
            if (item.data == d)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询是否包含格子
    /// </summary>
    /// <param name="name">格子名称</param>
    /// <returns>是否</returns>
    public bool HasData(string name)
    {
        foreach (var item in m_ActiveData)
        {
            if (item.name == name)
            {
                return true;
            }
        }
        foreach (var item in m_HiddenData)
        {
            if (item.name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询已加入的格子
    /// </summary>
    /// <param name="item">格子对象</param>
    /// <returns>已加入格子的序列号，找不到会返回-1</returns>
    public int FindActiveIndex(GridItem item)
    {
        for (int i = 0; i < m_ActiveData.Count; i++)
        {
            if (item == m_ActiveData[i].item)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 查询已加入的格子
    /// </summary>
    /// <param name="name">格子名称</param>
    /// <returns>已加入格子的序列号，找不到会返回-1</returns>
    public int FindActiveIndex(string name)
    {
        for (int i = 0; i < m_ActiveData.Count; i++)
        {
            if (name == m_ActiveData[i].name)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 查询已加入的格子
    /// </summary>
    /// <param name="targetGo">查询的资源</param>
    /// <returns>已加入格子的序列号，找不到会返回-1</returns>
    public int FindActiveIndex(GameObject targetGo)
    {
        // Only the shown window is scanned, because only those records hold views.
        int max = Mathf.Min(m_ActiveData.Count, m_ShowIndex + m_ShowCount);
        for (int i = max - 1; i >= m_ShowIndex; i--)
        {
            ItemData d = m_ActiveData[i];
            if (d.item && d.item.gameObject == targetGo)
            {
                return i;
            }
        }
        return -1;
    }

    private ItemData GetActiveItemData(int index)
    {
        if (index < activeCount && index >= 0)
        {
            return m_ActiveData[index];
        }
        return null;
    }

    public ItemInfo GetItemInfo(int index)
    {
        // castNone marks the returned info as empty when the index is out of range.
        ItemData d = GetActiveItemData(index);
        if (d == null)
        {
            return new ItemInfo() { castNone = true };
        }
        return d.info;
    }

    public uint AddItem(string tname, object data, int sort, DataSetter dataSet)
    {
        // Uses template 0 and no pixedHand handler.
        return AddItem(tname, data, sort, dataSet, null, 0);
    }

    public uint AddItem(string tname, object data, int sort, DataSetter dataSet, DataSetter pixedHand)
    {
        return AddItem(tname, data, sort, dataSet, pixedHand, 0);
    }

    /// <summary>
    /// 添加新格子
    /// </summary>
    /// <param name="tname">格子名称（可以为空）</param>
    /// <param name="data">格子数据</param>
    /// <param name="sort">格子排序依据</param>
    /// <param name="dataSet">数据设置方法</param>
    /// <param name="pixedHand">格子绑定方法</param>
    /// <param name="index">格子模板序号</param>
    /// <param name="showing">同时是否立即显示</param>
    /// <param name="defaultData">是否作为默认数据</param>
    /// <returns>新建格子标识</returns>
    public uint AddItem(string tname, object data, int sort,
        DataSetter dataSet, DataSetter pixedHand, int index, bool showing = true, bool defaultData = false)
    {
        // TryInit runs here because the span table may be needed before Awake. The template index
        // must lie within m_Originals.
        TryInit();
        ItemData d = new ItemData();
        d.name = tname;
        d.data = data;
        d.sort = sort;
        d.ColsCount = (int)m_ItemCell[index].x;
        d.RowsCount = (int)m_ItemCell[index].y;
        d.handler = dataSet;
        d.pixedHand = pixedHand;
        d.LayoutNo = index;
        d.showing = showing;
        d.isStatic = defaultData;
        // A default record is not listed. It becomes the template that RefillDefault and
        // Reposition copy to pad the grid up to maxCount.
        if (!defaultData)
        {
            if (FilterItem(d))
            {
                // Appended without sorting; sorting and layout happen at the next relayout.
                m_ActiveData.Add(d);
            }
            else
            {
                m_HiddenData.Add(d);
            }
        }
        else
        {
            m_DefaultData = d;
        }
        // Stops the incremental pass and clears the ready flags. Nothing is shown for the new
        // record until a Reposition call marks the grid dirty.
        m_TryReapert = false;
        m_Inited = false;
        m_Completed = false;
        return d.key;
    }

    /// <summary>
    /// 顺序插入一个格子
    /// </summary>
    /// <param name="tname">格子名称（可以为空）</param>
    /// <param name="data">格子数据</param>
    /// <param name="sort">格子排序依据</param>
    /// <param name="index">格子模板序号</param>
    /// <param name="dataSet">数据设置方法</param>
    /// <param name="pixedHand">格子绑定方法</param>
    /// <param name="showing">是否显示</param>
    /// <param name="unchangedPosition">是否不需要缓动</param>
    /// <returns>新建格子标识</returns>
    public uint InsertItem(string tname, object data, int sort, DataSetter dataSet, DataSetter pixedHand,
        int index, bool unchangedPosition, bool showing = true)
    {
        TryInit();
        ItemData d = new ItemData();
        d.name = tname;
        d.data = data;
        d.ColsCount = (int)m_ItemCell[index].x;
        d.RowsCount = (int)m_ItemCell[index].y;
        d.handler = dataSet;
        d.sort = sort;
        d.pixedHand = pixedHand;
        d.LayoutNo = index;
        d.showing = showing;
        d.isStatic = false;
        // The no-tween choice is shared state: it applies to every later placement until another
        // call changes it.
        m_UnchangedPosition = unchangedPosition;
        // Queued at the front, so the most recent InsertItem is processed first. The pass is
        // restarted so the edit applies once the window settles.
        m_AddList.Insert(0, d);
        m_Completed = false;
        m_TryReapert = true;
        return d.key;
    }

    /// <summary>
    /// 替换数据
    /// </summary>
    /// <param name="old">目标数据</param>
    /// <param name="data">新的数据</param>
    /// <returns>替换成功</returns>
    public bool ReplaceData(object old, object data)
    {
        // Swaps the data without filtering or sorting again. The handler reruns only when the
        // record has a view.
        int index = FindActiveDataIndex(old);
        if(index < 0)
        {
            return false;
        }
        ItemData d = m_ActiveData[index];
        d.data = data;
        if (d.handler != null && d.item)
        {
            d.handler(d.key, index, d.item, d.data, d.isStatic);
        }
        return true;
    }

    /// <summary>
    /// 替换数据
    /// </summary>
    /// <param name="key">格子的标识</param>
    /// <param name="data">新的数据</param>
    /// <returns>替换是否满足条件</returns>
    public bool ReplaceData(uint key, object data)
    {
        int index = FindActiveIndex(key);
        if (index < 0)
        {
            return false;
        }
        ItemData d = m_ActiveData[index];
        d.data = data;
        if (d.handler != null && d.item)
        {
            d.handler(d.key, index, d.item, d.data, d.isStatic);
        }
        return true;
    }

    /// <summary>
    /// 更新数据的显示
    /// </summary>
    /// <param name="data">格子的数据</param>
    public void UpdateDataView(object data)
    {
        if (data == null) return;
        // Only the shown window is visited. Shown records that hold other data are flagged
        // changeData, so their handler runs again when ShowItem next builds a view for them.
        int start = Mathf.Max(0, m_ShowIndex), end = Mathf.Min(m_ActiveData.Count, m_ShowIndex + m_ShowCount);
        for (int i = start; i < end; i++)
        {
            ItemData d = m_ActiveData[i];
            if (d.item && d.data == data && d.handler != null)
            {
                d.handler(d.key, i, d.item, d.data, d.isStatic);
            }
            else
            {
                d.changeData = true;
            }
        }
    }

    /// <summary>
    /// 使用索引替换现实数据
    /// </summary>
    /// <param name="index">格子的序列号</param>
    /// <param name="data">新的数据</param>
    public void ReplaceActiveData(int index, object data)
    {
        if (index < 0 || index >= m_ActiveData.Count)
        {
            return;
        }
        ItemData d = m_ActiveData[index];
        // The same object means nothing to do. Otherwise the handler runs now if the record is
        // shown, or is flagged to run when the record next gets a view.
        if (d.data == data) return;

        d.data = data;
        if (d.item && d.handler != null)
        {
            d.handler(d.key, index, d.item, d.data, d.isStatic);
        }
        else
        {
            d.changeData = true;
        }
    }

    /// <summary>
    /// 多数据刷新
    /// </summary>
    /// <param name="datas">需要更新的数据</param>
    public void UpdateDataView(ICollection<object> datas)
    {
        // Same as the single-data version, for a collection of data objects; matching uses the
        // collection's Contains.
        if (datas == null || datas.Count == 0) return;
        int start = Mathf.Max(0, m_ShowIndex), end = Mathf.Min(m_ActiveData.Count, m_ShowIndex + m_ShowCount);
        for (int i = start; i < end; i++)
        {
            ItemData d = m_ActiveData[i];
            if (d.item && d.handler != null && datas.Contains(d.data))
            {
                d.handler(d.key, i, d.item, d.data, d.isStatic);
            }
            else
            {
                d.changeData = true;
            }
        }
    }

    /// <summary>
    /// 缓存格子
    /// </summary>
    /// <param name="key">格子的标识</param>
    /// <param name="sort">格子的模板序号</param>
    /// <param name="item">格子的控制</param>
    private void PutItemCache(uint key, int sort, GridItem item)
    {
        if (!m_CacheRoot)
        {
            // The cache root is created inactive, so views parked under it stay hidden.
            m_CacheRoot = new GameObject("cacheroot");
            m_CacheRoot.gameObject.SetActive(false);
        }
        item.gameObject.SetActive(false);
        item.transform.parent = m_CacheRoot.transform;
        // Cached by record key, so a record later gets back its own view with its content already
        // set. Views are not handed to other records.
        m_CacheItems[key] = item;
    }

    /// <summary>
    /// 获取一个缓存好的格子
    /// </summary>
    /// <param name="data">格子数据</param>
    /// <returns>缓存好的格子</returns>
    private GridItem GetEmptyItem(ItemData data)
    {
        GridItem item = null;
        // A cached view that was destroyed fails the Unity null check, and a new one is built from
        // the template at the record's LayoutNo.
        if (!m_CacheItems.TryGetValue(data.key, out item) || !item)
        {
            GameObject itemGo = ComponentToolkit.Instantiate(transform, null, m_Originals[data.LayoutNo]);
            item = itemGo.GetComponent<GridItem>();
            if (!item)
            {
                item = itemGo.AddComponent<GridItem>();
            }
        }
        // Taken out of the cache whether it was a hit or a miss, so the record now owns the view.
        // The click handler is assigned on every handout.
        m_CacheItems.Remove(data.key);
        item.transform.parent = transform;
        item.gameObject.SetActive(true);
        item.PressClick = OnGridItemClick;
        return item;
    }

    /// <summary>
    /// 销毁一个格子缓存
    /// </summary>
    /// <param name="data">格子数据</param>
    private void RevokeItem(ItemData data, int viewIndex, bool immediately)
    {
        if (data)
        {
            // With immediately, the view or the cached one is destroyed; otherwise the view is
            // parked in the cache under the record's key. Either way the record loses its view.
            if (data.item)
            {
                if (immediately)
                {
                    Component.Destroy(data.item.gameObject);
                }
                else
                {
                    PutItemCache(data.key, data.LayoutNo, data.item);
                }
                data.item = null;
            }
            else if (immediately)
            {
                GridItem item;
                if (m_CacheItems.TryGetValue(data.key, out item))
                {
                    Component.Destroy(item.gameObject);
                }
                m_CacheItems.Remove(data.key);
            }
        }
    }

    /// <summary>
    /// 销毁所有已显示的格子
    /// </summary>
    private void RevokeAllItems(bool immediately)
    {
        // Revokes from the last shown record back to the first, clamped to the list size, then
        // empties the window.
        int max = Mathf.Min(m_ShowIndex + m_ShowCount - 1, activeCount - 1);
        for (int i = Mathf.Min(activeCount - 1, max); i >= m_ShowIndex; i--)
        {
            RevokeItem(m_ActiveData[i], i, immediately);
        }
        m_ShowCount = m_ShowIndex = 0;
    }

    /// <summary>
    /// 显示格子
    /// </summary>
    /// <param name="data">格子数据</param>
    /// <param name="index">格子索引</param>
    private void ShowItem(ItemData data, int index, bool newItem)
    {
        // Does nothing for a record that already has a view.
        if (data && !data.item)
        {
            data.item = GetEmptyItem(data);
            if (data.item)
            {
                data.item.name = data.name;
                data.item.colspan = data.ColsCount;
                data.item.rowspan = data.RowsCount;
                data.item.colIndex = data.colIndex;
                data.item.rowIndex = data.rowIndex;
                // SetPosition's second argument is true unless a relayout is in progress and the
                // no-tween flag is off.
                bool skip = m_UnchangedPosition || !m_Reset;
                data.item.SetPosition(data.position, skip);

                data.item.gameObject.SetActive(true);
                if (data.handler != null)
                {
                    // The handler runs only for a new record or for changed data; a view returned
                    // from the cache already shows its data and is left as it is.
                    if (newItem || data.changeData)
                    {
                        data.handler(data.key, index, data.item, data.data, data.isStatic);
                        data.changeData = false;
                    }
                }

                // hash becomes non-zero once a view has been built. Callers pass hash == 0 as
                // newItem, so the handler runs on a record's first show.
                data.hash = data.item.GetInstanceID();
            }
        }
    }

    private void UpdateVisibleRect()
    {
        // Without a positive cache size the rect keeps its last value, and IsGridItemInRect then
        // treats every record as visible.
        if (m_CacheSize.x > 0 && m_CacheSize.y > 0)
        {
            Vector2 localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
            // rect is a cache-sized box whose top-left corner sits at the grid's local position.
            // Its difference from the panel's clip region feeds the constrain offset, which tells
            // how far the view has scrolled away from that box.
            Vector4 rect = new Vector4(0, -m_CacheSize.y, m_CacheSize.x, m_CacheSize.y) + new Vector4(localPosition.x, localPosition.y);
            Vector4 out4 = m_Container.panel.finalClipRegion - rect;
            float offsetX = Mathf.Min(0f, out4.z * 0.5f);
            float offsetY = Mathf.Min(0f, out4.w * 0.5f);
            Vector2 min = new Vector2(rect.x - out4.z + offsetX, rect.y - out4.w + offsetY);
            Vector2 max = min + new Vector2(m_Container.panel.finalClipRegion.z, m_Container.panel.finalClipRegion.w);
            m_VisibleRect = m_Container.panel.CalculateConstrainOffset(min, max);
            m_VisibleRectRight = m_VisibleRect + new Vector3(offsetX - 2f * m_Container.panel.clipSoftness.x, offsetY - 2f * m_Container.panel.clipSoftness.y);
            Vector3 mainSize = Vector3.zero;
            if (!m_Container.scrollView.canMoveHorizontally)
            {
                m_VisibleRect.x = 0;
                m_VisibleRectRight.x = 0;
            }
            else
            {
                // The offset is clamped so the box stays inside the content. Example: a cache
                // height of 300 and a content height of 1200 allow a vertical offset from -900 to
                // 0, so the box ranges from y -300..0 down to -1200..-900.
                mainSize.x = Mathf.Clamp(m_VisibleRect.x, m_CacheSize.x - m_GridCurrentSize.x, 0);
            }

            if (!m_Container.scrollView.canMoveVertically)
            {
                m_VisibleRect.y = 0;
                m_VisibleRectRight.y = 0;
            }
            else
            {
                mainSize.y = Mathf.Clamp(m_VisibleRect.y, m_CacheSize.y - m_GridCurrentSize.y, 0);
            }
            // m_PositionRect holds x, y, width and height in the grid's local space. y is the
            // bottom edge, because cells extend downward into negative y.
            m_PositionRect = new Vector4(mainSize.x, mainSize.y - m_CacheSize.y, m_CacheSize.x, m_CacheSize.y);
        }
    }

    /// <summary>
    /// </summary>
    /// <returns><c>true</c>, if next visible item was updated, <c>false</c> otherwise.</returns>
    private bool UpdateNextVisibleItem()
    {
        // One step per call. With an empty window, it scans from m_ShowIndex for the first record
        // inside the rect, wrapping at the end, and reports a change on every call.
        if (activeCount == 0)
        {
            return false;
        }
        if (m_ShowCount == 0)
        {
            if (m_ShowIndex < 0 || m_ShowIndex >= m_ActiveData.Count)
            {
                m_ShowIndex = 0;
            }
            else
            {
                var data = m_ActiveData[m_ShowIndex];
                if (IsGridItemInRect(data))
                {
                    ShowItem(data, m_ShowIndex, data.hash == 0);
                    m_ShowCount++;
                }
                else
                {
                    m_ShowIndex = (m_ShowIndex + 1) % activeCount;
                }
            }
            return true;
        }
        else
        {
            // With a non-empty window each edge moves by at most one record: the front first drops
            // a record that left the rect or takes in the one before, then the back does the same.
            // Scrolling by one row of 4 columns therefore needs four calls.
            int last = m_ShowIndex, oldCount = m_ShowCount;
            // A start past the end, left behind by removals, steps back by one.
            if (m_ShowIndex >= activeCount)
            {
                m_ShowIndex--;
            }
            else if (!IsGridItemInRect(m_ActiveData[m_ShowIndex]))
            {
                // A front record that left the rect returns its view to the cache, and the window
                // then starts one record later.
                RevokeItem(m_ActiveData[m_ShowIndex], m_ShowIndex, false);
                m_ShowCount--;
                m_ShowIndex++;
            }
            else if (m_ShowIndex > 0)
            {
                var data = m_ActiveData[m_ShowIndex - 1];
                if (IsGridItemInRect(data))
                {
                    m_ShowIndex--;
                    ShowItem(data, m_ShowIndex, data.hash == 0);
                    m_ShowCount++;
                }
            }

            int max = m_ShowIndex + m_ShowCount;
            // An end past the list, left behind by removals, shrinks the window without revoking
            // anything, because no record is there.
            if (max > m_ActiveData.Count && m_ShowCount > 0)
            {
                m_ShowCount--;
            }
            else if (!IsGridItemInRect(m_ActiveData[max - 1]) && m_ShowCount > 0)
            {
                RevokeItem(m_ActiveData[max - 1], m_ShowIndex, false);
                m_ShowCount--;
            }
            else if (max < m_ActiveData.Count)
            {
                // The back grows only when the next record has come into the rect.
                var data = m_ActiveData[max];
                if (IsGridItemInRect(data))
                {
                    ShowItem(data, max, data.hash == 0);
                    m_ShowCount++;
                }
            }

            // The return is true if either edge moved. An empty window is reset to start at 0.
            bool newAction = m_ShowCount != oldCount || m_ShowIndex != last;
            if (m_ShowCount == 0)
            {
                m_ShowIndex = 0;
            }
            return newAction;
        }
    }

    /// <summary>
    /// 判断指定格子是否在可视范围内
    /// </summary>
    /// <param name="data">格子数据</param>
    /// <returns>是否</returns>
    private bool IsGridItemInRect(ItemData data)
    {
        return IsGridItemInRect(data, m_PositionRect);
    }

    /// <summary>
    /// 判断指定格子是否在可视范围内
    /// </summary>
    /// <param name="data">格子数据</param>
    /// <param name="rect">可视范围（相对格子排列容器的本地坐标）</param>
    /// <returns>是否</returns>
    private bool IsGridItemInRect(ItemData data, Vector4 rect)
    {
        if (data)
        {
            // A cell counts as visible when its bottom-left or top-right corner lies in the rect.
            // Example: with a cell size of 100 by 100, a 1 by 1 cell at (50, -150) has corners (0,
            // -200) and (100, -100), both inside the rect (0, -300, 400, 300).
            if (m_PositionRect.z > 0 && m_PositionRect.w > 0)
            {
                Vector2 subXY = new Vector2(data.ColsCount * m_CellSize.x, data.RowsCount * m_CellSize.y);
                subXY *= 0.5f;
                Vector2 sub, add;
                sub = new Vector2(data.position.x - subXY.x, data.position.y - subXY.y);
                add = new Vector2(data.position.x + subXY.x, data.position.y + subXY.y);
                return IsPointIn(sub, rect) || IsPointIn(add, rect);
            }
            // With no usable visible rect, every record is treated as visible, so all of them get
            // views.
            return true;
        }
        return false;
    }

    private void OnDrawGizmosSelected()
    {
        if (m_Container)
        {
            UpdateVisibleRect();
        }
        else
        {
            UpdateThisWidget();
        }
        // Draws the visible rect in the parent's space, offset by the grid's local position,
        // showing the area in which records keep views.
        Gizmos.matrix = transform.parent.localToWorldMatrix;
        Vector3 pos = Vector3.zero;
        pos.x = m_PositionRect.x + m_PositionRect.z * 0.5f;
        pos.y = m_PositionRect.y + m_PositionRect.w * 0.5f;
        pos += transform.localPosition;
        Vector3 size = new Vector3(m_CacheSize.x, m_CacheSize.y, 1);
        Gizmos.color = new Color(0.5f, 0.5f, 0, 0.6f);
        Gizmos.DrawCube(pos, size);
    }

    private bool IsPointIn(Vector2 point, Vector4 rect)
    {
        if (point.x <= rect.x + rect.z && point.x >= rect.x && point.y <= rect.y + rect.w && point.y >= rect.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 带动画的重排
    /// </summary>
    /// <param name="fromStart">从头开始重新排列格子</param>
    public bool Reposition(System.Collections.Generic.IComparer<object> comp, bool fromStart, bool unchanged)
    {
        // Refused while a relayout is already pending: the caller gets false and the earlier
        // request's settings stand.
        if (m_Dirty)
        {
            return false;
        }
        // fromStart makes the relayout run the filter again over all records. The comparer is
        // replaced, and null turns sorting off.
        m_JustFill = fromStart;
        if (comp == null)
            m_ItemCompare = null;
        else
            m_ItemCompare = new ItemCompare(comp);
        m_Completed = false;
        m_UnchangedPosition = unchanged;
        m_Dirty = true;
        m_Reset = true;
        return true;
    }

    public bool Reposition(bool fromStart)
    {
        return Reposition(fromStart, false);
    }

    /// <summary>
    /// 带动画的重排
    /// </summary>
    /// <param name="fromStart">从头开始重新排列格子</param>
    public bool Reposition( bool fromStart, bool unchanged)
    {
        // Same as the comparer overload, but keeps the current comparer.
        if (m_Dirty)
        {
            return false;
        }
        m_JustFill = fromStart;
        m_Completed = false;
        m_UnchangedPosition = unchanged;
        m_Dirty = true;
        m_Reset = true;
        return true;
    }

    /// <summary>
    /// 重新排列格子
    /// </summary>
    public void Reposition()
    {
        // Called from Update when the grid is dirty. The scroll view is reset and every shown view
        // is parked with the window emptied, so the incremental pass rebuilds the views from the
        // start.
        m_Container.scrollView.ResetPosition();
        RevokeAllItems(false);

        // A refilter also drops queued adds and removals and every static placeholder; the padding
        // below adds placeholders back.
        if (m_JustFill)
        {
            FilterItems();
            m_JustFill = false;
        }

        // Pads the active list with copies of the default record up to maxCount. Unlike
        // RefillDefault, these copies keep a sort value of 0. Example: maxCount 12 with 9 active
        // records adds 3.
        if (m_MaxCount > 0 && m_DefaultData != null && activeCount < m_MaxCount)
        {
            for (int i = m_MaxCount - m_ActiveData.Count; i > 0; i--)
            {
                ItemData d = new ItemData();
                d.name = m_DefaultData.name;
                d.data = m_DefaultData.data;
                d.ColsCount = m_DefaultData.ColsCount;
                d.RowsCount = m_DefaultData.RowsCount;
                d.handler = m_DefaultData.handler;
                d.pixedHand = m_DefaultData.pixedHand;
                d.LayoutNo = m_DefaultData.LayoutNo;
                d.showing = m_DefaultData.showing;
                d.isStatic = m_DefaultData.isStatic;
                m_ActiveData.Add(d);
            }
        }

        if (m_ItemCompare != null)
        {
            // Sorting happens only here and on single-record inserts; AddItem appends without
            // sorting.
            m_ActiveData.Sort(m_ItemCompare);
        }
        SetItemRowCol();
        // The padding above already matches maxCount, so a pending refill is dropped, and the
        // incremental pass starts on the next Update.
        m_Refill = false;
        m_TryReapert = true;
    }

    /// <summary>
    /// 过滤一个格子
    /// </summary>
    /// <param name="d">格子的数据</param>
    /// <returns>是否通过</returns>
    private bool FilterItem(ItemData d)
    {
        // With no filter, every record passes.
        return m_ContentFilter == null || m_ContentFilter.FilterTarget(d.data);
    }

    /// <summary>
    /// 计算符合过滤器的数据条目总数
    /// </summary>
    /// <param name="filter">过滤器</param>
    /// <returns>符合的数量</returns>
    public int CountItems(Filter<object> filter)
    {
        // Counts active and hidden records that are not queued for removal and that pass the given
        // filter; a null filter counts them all. Queued adds are not counted.
        int count = 0;
        foreach (var item in m_ActiveData)
        {
            bool valid = !m_RemoveList.Contains(item);
            if (valid && filter != null)
            {
                valid = filter.FilterTarget(item.data);
            }
            if (valid)
            {
                count++;
            }
        }
        foreach (var item in m_HiddenData)
        {
            bool valid = !m_RemoveList.Contains(item);
            if (valid && filter != null)
            {
                valid = filter.FilterTarget(item.data);
            }
            if (valid)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 过滤已活跃的格子
    /// </summary>
    private void FilterItems()
    {
        List<ItemData> active = new List<ItemData>();
        List<ItemData> hidden = new List<ItemData>();
        // Both lists are walked from the end. The new active list therefore holds previously
        // active records in reverse order, followed by newly passing hidden ones, and the
        // relayout's sort decides the final order when a comparer is set. Records queued for
        // removal and static placeholders are dropped, and their views are parked.
        for (int i = m_ActiveData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_ActiveData[i];
            bool removing = m_RemoveList.Contains(d);
            if (!removing && !d.isStatic && FilterItem(d))
            {
                active.Add(d);
            }
            else
            {
                RevokeItem(d, i, false);
                if (!removing && !d.isStatic)
                {
                    hidden.Add(d);
                }
            }
        }
        for (int i = m_HiddenData.Count - 1; i >= 0; i--)
        {
            ItemData d = m_HiddenData[i];
            bool removing = m_RemoveList.Contains(d);
            if (!removing && !d.isStatic && FilterItem(d))
            {
                active.Add(d);
            }
            else
            {
                RevokeItem(d, i, false);
                if (!removing && !d.isStatic)
                {
                    hidden.Add(d);
                }
            }
        }
        // The remove and add queues are emptied here; queued updates stay.
        m_RemoveList.Clear();
        m_AddList.Clear();
        m_ActiveData = active;
        m_HiddenData = hidden;
    }

    /// <summary>
    /// 计算格子节点尺寸
    /// </summary>
    private void SetItemRowCol()
    {
        //检测所有元素铺设的最大尺寸
        int col = 0, row = 0, height = 0;
        // Flow layout: records go left to right in rows of m_ColumnCount columns, wrap when the
        // next span does not fit, and each row advances by its tallest record. A record wider than
        // the column count is skipped and keeps its previous position.
        m_ColumnCount = Mathf.Max(1, m_MaxPerLine);
        for (int i = 0; i < m_ActiveData.Count; i++)
        {
            ItemData d = m_ActiveData[i];
            if (d.ColsCount > m_ColumnCount)
            {
                continue;
            }
            // Example with 4 columns and spans 2x1, 1x2, 2x1, 1x1: the first goes to column 0 row
            // 0 and the second to column 2 row 0. The third wraps to column 0 row 2, because row 0
            // is 2 tall. The fourth goes to column 2 row 2, and the grid is 3 rows tall.
            if (col + d.ColsCount > m_ColumnCount)
            {
                col = 0;
                row += height;
                height = 0;
            }
            height = Mathf.Max(height, d.RowsCount);
            d.colIndex = col;
            d.rowIndex = row;
            col += d.ColsCount;
            // A full row wraps at once, so the next record starts on a new row without first
            // overflowing.
            if (col >= m_ColumnCount)
            {
                col = 0;
                row += height;
                height = 0;
            }
            SetItemPosition(d);
        }
        m_MaxRowIndex = row + height;
        // The content size is the full column width times the row count, and the widget is resized
        // to it right away.
        m_GridCurrentSize = new Vector2(m_CellSize.x * m_ColumnCount, m_CellSize.y * m_MaxRowIndex);
        UpdateThisWidget();
    }

    /// <summary>
    /// 设置单个格子排列位置
    /// </summary>
    /// <param name="d">格子数据</param>
    private void SetItemPosition(ItemData d)
    {
        Vector3 pos = default(Vector3);
        // Positions are cell centres, with y going downward. Example: a cell size of 100 by 80
        // with column 2, row 2 and a 1 by 1 span gives (250, -200).
        float x = m_CellSize.x * (d.colIndex + d.ColsCount * 0.5f);
        float y = m_CellSize.y * (d.rowIndex + d.RowsCount * 0.5f);
        pos.x = x;
        pos.y = -y;
        d.position = pos;
    }

    /// <summary>
    /// 格子自身的处理
    /// </summary>
    /// <param name="data">格子对象</param>
    public void OnGridItemClick(GameObject data)
    {
        // Clicks are ignored until the grid has settled and is not springing, so indexes are read
        // only from a settled layout.
        if (!isGameSurpported)
        {
            return;
        }
        if (m_EnableSelect)
        {
            int index = FindActiveIndex(data);
            if(index >= 0)
                Select(index);
        }
        // Once the grid has settled, the click listener hears every click, whether or not the cell
        // was found and whether or not selection is enabled.
        if (PressClick != null)
        {
            PressClick(data);
        }
    }

    private void OnDestroy()
    {
        // Parked views go with the destroyed cache root.
        m_CacheItems.Clear();
        m_ActiveData.Clear();
        m_HiddenData.Clear();
        m_AddList.Clear();
        m_RemoveList.Clear();
        m_UpdateList.Clear();
        if (m_CacheRoot)
        {
            GameObject.Destroy(m_CacheRoot);
            m_CacheRoot = null;
        }
    }

    /// <summary>
    /// 获取格子容器的上面内容剩余尺寸
    /// </summary>
    public float viewTopSize
    {
        get
        {
            if (!m_Widget || !content || !content.panel)
            {
                return 0;
            }
            Vector4 rect = content.panel.clipRange;
            // Difference between the grid's lower edge and the clip region's lower edge, in panel
            // space. Example: a grid at y 100 with height 500 and a clip centred at 0 with height
            // 600 give -400 - (-300) = -100.
            float position = transform.localPosition.y - m_Widget.height;
            return position - (rect.y - rect.w * 0.5f);
        }
    }

    /// <summary>
    /// 获取格子可视范围的下面剩余尺寸
    /// </summary>
    public float viewBottomSize
    {
        get
        {
            if (!m_Widget || !content || !content.panel)
            {
                return 0;
            }
            Vector4 rect = content.panel.clipRange;
            // Difference between the grid's top edge and the clip region's top edge; with the
            // numbers above, 100 - 300 = -200.
            float position = transform.localPosition.y;
            return position - (rect.y + rect.w * 0.5f);
        }
    }

    /// <summary>
    /// 检测自动重排是否正在调整格子
    /// </summary>
    public bool isAdjustingPosition
    {
        get
        {
            if (!m_SpringPanel)
            {
                // The SpringPanel is looked up on the panel once and kept; the scroll methods also
                // store the spring they start.
                m_SpringPanel = m_Container.panel.GetComponent<SpringPanel>();
            }
            // Busy while a scroll action is waiting or the panel's spring is still running.
            return (m_SpringAction != SpringAction.none) || (m_SpringPanel && m_SpringPanel.enabled);
        }
    }

    public void SpringItemToTop(int index)
    {
        SpringItemToTop(index, 10f);
    }

    /// <summary>
    /// 延后将第几个格子至于顶部，并允许修改过渡的速度
    /// </summary>
    /// <param name="index">格子的序号</param>
    /// <param name="speed">时间的倒数，0为立即完成</param>
    public void SpringItemToTop(int index, float speed)
    {
        // Deferred: Update runs ToTop once the layout has settled, and clearing m_Completed makes
        // the grid report busy until then.
        m_Completed = false;
        m_SpringAction = SpringAction.toTop;
        m_SpringParam = index;
        m_SpringSpeed = speed;
    }

    /// <summary>
    /// 立即将第几个格子至于顶部，并允许修改过渡的速度
    /// </summary>
    /// <param name="index">格子的序号</param>
    /// <param name="speed">时间的倒数，0为立即完成</param>
    private void ToTop(int index, float speed)
    {
        ItemData dt = GetActiveItemData(index);
        if (dt && m_Container)
        {
            // The target box has its top at the cell's top edge and extends the clip's height
            // below it. The constrain offset is how far the panel must move to show that box, and
            // adding the panel's position gives the spring's target.
            Vector2 max = new Vector2(m_GridCurrentSize.x, dt.position.y + dt.RowsCount * m_CellSize.y * 0.5f);
            max += (Vector2)transform.localPosition;
            Vector2 min = max - new Vector2(m_Container.panel.clipRange.z, m_Container.panel.clipRange.w);
            Vector3 constraint = m_Container.panel.CalculateConstrainOffset(min, max);
            if (!m_Container.scrollView.canMoveHorizontally)
            {
                constraint.x = 0;
            }
            if (!m_Container.scrollView.canMoveVertically)
            {
                constraint.y = 0f;
            }
            constraint += m_Container.panel.transform.localPosition;

            // SpringPanel.Begin starts moving the panel toward the target at the given speed; the
            // returned spring is kept for isAdjustingPosition.
            m_SpringPanel = SpringPanel.Begin(m_Container.panel.gameObject, constraint, speed);
        }
    }

    /// <summary>
    /// 延后将第几个格子至于底部，并允许修改过渡的速度
    /// </summary>
    /// <param name="index">格子的序号</param>
    /// <param name="speed">时间的倒数，0为立即完成</param>
    public void SpringItemToBottom(int index, float speed)
    {
        // Deferred like SpringItemToTop; Update runs ToBottom once the layout has settled.
        m_Completed = false;
        m_SpringAction = SpringAction.toBottom;
        m_SpringParam = index;
        m_SpringSpeed = speed;
    }

    /// <summary>
    /// 立即将第几个格子至于底部，并允许修改过渡的速度
    /// </summary>
    /// <param name="index">格子的序号</param>
    /// <param name="speed">时间的倒数，0为立即完成</param>
    private void ToBottom(int index, float speed)
    {
        ItemData dt = GetActiveItemData(index);
        if (dt && m_Container)
        {
            // The box starts at the cell's bottom edge and extends by the clip size, and the panel
            // springs by the offset that brings the box into view.
            Vector2 min = new Vector2(m_GridCurrentSize.x, dt.position.y);
            min -= new Vector2(0, dt.RowsCount * m_CellSize.y * 0.5f);
            min += (Vector2)transform.localPosition;
            Vector2 max = min + new Vector2(m_Container.panel.clipRange.z, m_Container.panel.clipRange.w);
            Vector3 constraint = m_Container.panel.CalculateConstrainOffset(min, max);
            if (!m_Container.scrollView.canMoveHorizontally)
            {
                constraint.x = 0f;
            }
            if (!m_Container.scrollView.canMoveVertically)
            {
                constraint.y = 0f;
            }
            constraint += m_Container.panel.transform.localPosition;

            m_SpringPanel = SpringPanel.Begin(m_Container.panel.gameObject, constraint, speed);
        }
    }

    public void TryFillGridVertical(bool top)
    {
        TryFillGridVertical(top, 10f);
    }

    /// <summary>
    /// 延时调整到，视野上沿或下沿
    /// </summary>
    /// <param name="top">顶部或者底部</param>
    public void TryFillGridVertical(bool top, float speed)
    {
        // There is nothing to align when there are no records and none are queued.
        if (m_ActiveData.Count == 0 && m_AddList.Count == 0)
        {
            return;
        }
        m_Completed = false;
        m_SpringAction = top ? SpringAction.fillTop : SpringAction.fillBottom;
        m_SpringSpeed = speed;
    }

    private void FillGridVertical(bool top, float speed)
    {
        if (activeCount == 0)
        {
            return;
        }
        ItemData dt = GetActiveItemData(0);
        // The box height is the smaller of the content and clip heights, so a grid shorter than
        // the view is measured against its own height. Two offsets are found, one for a box
        // hanging from the first record's top and one for a box rising from the last record's
        // bottom, and both horizontal offsets are zeroed.
        float height = Mathf.Min(m_GridCurrentSize.y, m_Container.panel.clipRange.w);
        Vector2 max = new Vector2(m_GridCurrentSize.x, dt.position.y + dt.RowsCount * m_CellSize.y * 0.5f);
        max += (Vector2)transform.localPosition;
        Vector2 min = max - new Vector2(m_Container.panel.clipRange.z, height);
        Vector3 constraint = m_Container.panel.CalculateConstrainOffset(min, max);
        constraint.x = 0;
        dt = GetActiveItemData(activeCount - 1);
        min = new Vector2(m_GridCurrentSize.x, dt.position.y - dt.RowsCount * m_CellSize.y * 0.5f);
        min += (Vector2)transform.localPosition;
        max = min + new Vector2(m_Container.panel.clipRange.z, height);
        Vector3 constraintD = m_Container.panel.CalculateConstrainOffset(min, max);
        constraintD.x = 0;

        // The first-record offset is used when it is at least one unit and either the top was
        // asked for or the last-record offset is not below -1. Otherwise a last-record offset of
        // -1 or less is used. Offsets smaller than one unit are ignored, so an aligned grid does
        // not spring.
        if ((constraint.y >= 1 && (top || constraintD.y > (-1))))
        {
            constraint += m_Container.panel.transform.localPosition;
            m_SpringPanel = SpringPanel.Begin(m_Container.panel.gameObject, constraint, speed);
        }
        else if (constraintD.y <= (-1))
        {
            constraintD += m_Container.panel.transform.localPosition;
            m_SpringPanel = SpringPanel.Begin(m_Container.panel.gameObject, constraintD, speed);
        }
    }

    public void SpringItemToVisible(int index)
    {
        SpringItemToVisible(index, 10f);
    }

    /// <summary>
    /// 延时跳转到一个格子
    /// </summary>
    /// <param name="index">格子的下标</param>
    /// <param name="speed">时间的倒数，0为立即完成</param>
    public void SpringItemToVisible(int index, float speed)
    {
        // Also clears m_Inited, so deferred selections wait for a new pass before they run.
        m_Inited = false;
        m_Completed = false;
        m_SpringAction = SpringAction.visibleItem;
        m_SpringParam = index;
        m_SpringSpeed = speed;
    }

    private void ToVisible(int index, float speed)
    {
        ItemData dt = GetActiveItemData(index);
        if (dt && m_Container)
        {
            // The box is exactly the cell's bounds. A zero offset means the cell is already fully
            // in view, and no spring starts.
            Vector2 max = dt.position;
            max = new Vector2(max.x + dt.ColsCount * m_CellSize.x * 0.5f, dt.position.y + dt.RowsCount * m_CellSize.y * 0.5f);
            max += (Vector2)transform.localPosition;
            Vector2 min = max - new Vector2(dt.ColsCount * m_CellSize.x, dt.RowsCount * m_CellSize.y);
            Vector3 offset = m_Container.panel.CalculateConstrainOffset(min, max);
            if (!m_Container.scrollView.canMoveHorizontally)
            {
                offset.x = 0;
            }
            if (!m_Container.scrollView.canMoveVertically)
            {
                offset.y = 0;
            }
            if (offset == Vector3.zero)
                return;
            offset += m_Container.panel.transform.localPosition;
            m_SpringPanel = SpringPanel.Begin(m_Container.panel.gameObject, offset, speed);
        }
    }

    /// <summary>
    /// 是否尺寸小于显示内容
    /// </summary>
    public bool lessThanCache
    {
        get
        {
            if (!m_Container) return false;
            Vector4 rect = m_Container.panel.clipRange;
            // True when the content is at least as large as the clip region on both axes.
            return rect.z <= m_GridCurrentSize.x && rect.w <= m_GridCurrentSize.y;
        }
    }

    [ContextMenu("Reset To Top")]
    private void ResetToTop()
    {
        SpringItemToTop(0, 10f);
    }

    [ContextMenu("Reset To Bottom")]
    private void ResetToBottom()
    {
        // With no records this asks for index -1, which ToBottom ignores.
        SpringItemToBottom(activeCount - 1, 10f);
    }

    /// <summary>
    /// 更新尾部格子的位置
    /// </summary>
    private void UpdateTail()
    {
        if (m_TailData == null)
        {
            return;
        }
        // The tail sits in the middle column of the row after the last one. It is outside the
        // active list, so it is never culled or counted. Example: 5 columns and 7 rows place it at
        // column 2, row 7.
        m_TailData.colIndex = m_ColumnCount >> 1;
        m_TailData.rowIndex = m_MaxRowIndex;
        SetItemPosition(m_TailData);
        if (m_TailData.item)
        {
            m_TailData.item.position = m_TailData.position;
        }
        else
        {
            // The handler receives index -1 for the tail.
            ShowItem(m_TailData, -1, true);
        }
    }

    /// <summary>
    /// 启用尾部格子
    /// </summary>
    /// <param name="index">格子模板序号</param>
    /// <param name="handler">数据设置方法</param>
    /// <param name="data">格子数据</param>
    public void EnableTail(int index, DataSetter handler, object data)
    {
        // An existing tail with the same template keeps its data and handler. Only a template
        // change rebuilds it, and that destroys the old view.
        if (m_TailData == null)
        {
            ItemData d = new ItemData();
            d.name = "tail";
            d.data = data;
            d.ColsCount = (int)m_ItemCell[index].x;
            d.RowsCount = (int)m_ItemCell[index].y;
            d.handler = handler;
            d.pixedHand = null;
            d.LayoutNo = index;
            d.showing = false;
            d.isStatic = false;
            m_TailData = d;
        }
        else if (m_TailData.LayoutNo != index)
        {
            RevokeItem(m_TailData, -1, true);
            m_TailData.data = data;
            m_TailData.ColsCount = (int)m_ItemCell[index].x;
            m_TailData.RowsCount = (int)m_ItemCell[index].y;
            m_TailData.handler = handler;
            m_TailData.pixedHand = null;
            m_TailData.LayoutNo = index;
        }
        // The tail is placed now only when the grid is idle; otherwise the next relayout places it
        // after the rows are counted.
        if (isGameSurpported)
        {
            UpdateTail();
        }
    }

    /// <summary>
    /// 关闭尾部格子
    /// </summary>
    public void DisableTail()
    {
        if (m_TailData != null)
        {
            // The view is destroyed, not cached.
            RevokeItem(m_TailData, -1, true);
            m_TailData = null;
        }
    }

    /// <summary>
    /// 尾部格子是否显示
    /// </summary>
    public bool hasTail
    {
        // True only while the tail has a view.
        get { return m_TailData != null && m_TailData.item; }
    }

    /// <summary>
    /// 更新头部格子的位置
    /// </summary>
    private void UpdateHead()
    {
        if (m_HeadData == null)
        {
            return;
        }
        m_HeadData.colIndex = m_ColumnCount >> 1;
        // Row -1 puts the head one row above the first record; with a one-row span, its centre is
        // half a cell above y 0.
        m_HeadData.rowIndex = -1;
        SetItemPosition(m_HeadData);
        if (m_HeadData.item)
        {
            m_HeadData.item.position = m_HeadData.position;
        }
        else
        {
            ShowItem(m_HeadData, -1, true);
        }
    }

    /// <summary>
    /// 启用头部格子
    /// </summary>
    /// <param name="index">格子模板序号</param>
    /// <param name="handler">数据设置方法</param>
    /// <param name="data">格子数据</param>
    public void EnableHead(int index, DataSetter handler, object data)
    {
        // Same rules as EnableTail, with the head placed above the first row.
        if (m_HeadData == null)
        {
            ItemData d = new ItemData();
            d.name = "head";
            d.data = data;
            d.ColsCount = (int)m_ItemCell[index].x;
            d.RowsCount = (int)m_ItemCell[index].y;
            d.handler = handler;
            d.pixedHand = null;
            d.LayoutNo = index;
            d.showing = false;
            d.isStatic = false;
            m_HeadData = d;
        }
        else if (m_HeadData.LayoutNo != index)
        {
            RevokeItem(m_HeadData, -1, true);
            m_HeadData.data = data;
            m_HeadData.ColsCount = (int)m_ItemCell[index].x;
            m_HeadData.RowsCount = (int)m_ItemCell[index].y;
            m_HeadData.handler = handler;
            m_HeadData.pixedHand = null;
            m_HeadData.LayoutNo = index;
        }
        if (isGameSurpported)
        {
            UpdateHead();
        }
    }

    /// <summary>
    /// 关闭头部格子
    /// </summary>
    public void DisableHead()
    {
        if (m_HeadData != null)
        {
            RevokeItem(m_HeadData, -1, true);
            m_HeadData = null;
        }
    }

    /// <summary>
    /// 头部格子是否显示
    /// </summary>
    public bool hasHead
    {
        get { return m_HeadData != null && m_HeadData.item; }
    }

    /// <summary>
    /// 比较断言的处理类，该类主要是归类名字的排序处理
    /// </summary>
    public class NameCompare : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            return MainToolkit.Compare(x, y);
        }
    }

    /// <summary>
    /// 格子的数据处理
    /// 数据处理这种数据很方便自动化查询的处理而不需要检查场景中已经加入的对象
    /// </summary>
    private class ItemData
    {
        /// <summary>
        /// Static counter shared by every grid: keys start at 1, grow with each new record and are
        /// never reused, so 0 can mean no record.
        /// </summary>
        private static uint m_UID;
        /// <summary>
        /// 唯一ID
        /// </summary>
        private uint m_ID;

        /// <summary>
        /// 格子的名称
        /// </summary>
        private string m_Name;

        /// <summary>
        /// 数据上的缓存方法
        /// </summary>
        private DataSetter m_DHandler;

        /// <summary>
        /// 表象上的缓存
        /// </summary>
        private DataSetter m_PixedHand;

        /// <summary>
        /// 数据信息
        /// </summary>
        private object m_Data;

        /// <summary>
        /// 使用格子的行数
        /// </summary>
        private int m_RowsCount;

        /// <summary>
        /// 使用格子的列数
        /// </summary>
        private int m_ColsCount;

        /// <summary>
        /// 定位的列
        /// </summary>
        private int m_ColIndex;

        /// <summary>
        /// 定位的行
        /// </summary>
        private int m_RowIndex;

        /// <summary>
        /// 格子的下标
        /// </summary>
        private int m_LayoutNo;

        /// <summary>
        /// 格子的相对坐标
        /// </summary>
        private Vector3 m_Position;

        /// <summary>
        /// 格子对应的对象
        /// </summary>
        private GridItem m_Item;

        /// <summary>
        /// 是否立即显示
        /// </summary>
        private bool m_ImmediatelyShow;

        /// <summary>
        /// 是否作为数据上的格子
        /// </summary>
        private bool m_UnseenItem;

        /// <summary>
        /// 排序条件
        /// </summary>
        private int m_Sort;

        /// <summary>
        /// 缓存的界面格子的标识
        /// </summary>
        private int m_Hash;

        /// <summary>
        /// 数据是否改变等待刷新
        /// </summary>
        private bool m_ChangeData;

        public ItemData()
        {
            m_ID = ++m_UID;
        }
        
        /// <summary>
        /// 格子的引用标识
        /// </summary>
        public uint key
        {
            get { return m_ID; }
        }

        /// <summary>
        /// 格子的名称
        /// </summary>
        public string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// 数据设置的方法
        /// </summary>
        public DataSetter handler
        {
            get { return m_DHandler; }
            set { m_DHandler = value; }
        }

        /// <summary>
        /// 视图缓存的方法
        /// </summary>
        public DataSetter pixedHand
        {
            get { return m_PixedHand; }
            set { m_PixedHand = value; }
        }

        /// <summary>
        /// 格子的数据缓存
        /// </summary>
        public object data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
        
        /// <summary>
        /// 使用的行数
        /// </summary>
        public int RowsCount
        {
            get { return m_RowsCount; }
            set { m_RowsCount = value; }
        }

        /// <summary>
        /// 使用的列数
        /// </summary>
        public int ColsCount
        {
            get { return m_ColsCount; }
            set { m_ColsCount = value; }
        }

        /// <summary>
        /// 定位的列数
        /// </summary>
        public int colIndex
        {
            get { return m_ColIndex; }
            set { m_ColIndex = value; }
        }

        /// <summary>
        /// 定位的行数
        /// </summary>
        public int rowIndex
        {
            get { return m_RowIndex; }
            set { m_RowIndex = value; }
        }

        /// <summary>
        /// 格子模板编号
        /// </summary>
        public int LayoutNo
        {
            get { return m_LayoutNo; }
            set { m_LayoutNo = value; }
        }

        /// <summary>
        /// 格子的相对位置
        /// </summary>
        public Vector3 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        /// <summary>
        /// 格子的界面缓存
        /// </summary>
        public GridItem item
        {
            get { return m_Item; }
            set { m_Item = value; }
        }

        /// <summary>
        /// 是否立即生成界面格子
        /// </summary>
        public bool showing
        {
            get { return m_ImmediatelyShow; }
            set { m_ImmediatelyShow = value; }
        }

        /// <summary>
        /// 是否作为数据格子
        /// </summary>
        public bool isStatic
        {
            get { return m_UnseenItem; }
            set { m_UnseenItem = value; }
        }

        /// <summary>
        /// 排序条件
        /// </summary>
        public int sort
        {
            get { return m_Sort; }
            set { m_Sort = value; }
        }

        /// <summary>
        /// 缓存的界面格子的标识
        /// </summary>
        public int hash
        {
            get { return m_Hash; }
            set { m_Hash = value; }
        }

        /// <summary>
        /// 数据是否改变等待刷新
        /// </summary>
        public bool changeData
        {
            get { return m_ChangeData; }
            set { m_ChangeData = value; }
        }

        /// <summary>
        /// 导出外部数据
        /// </summary>
        public ItemInfo info
        {
            // A copy of the record's fields at call time; later changes to the record do not
            // appear in it.
            get
            {
                ItemInfo info;
                info.key = key;
                info.name = name;
                info.data = data;
                info.rowspan = RowsCount;
                info.colspan = ColsCount;
                info.rowIndex = rowIndex;
                info.colIndex = colIndex;
                info.cellIndex = LayoutNo;
                info.position = position;
                info.showing = showing;
                info.isDefault = isStatic;
                info.item = item;
                info.castNone = false;
                return info;
            }
        }

        /// <summary>
        /// Lets code test a record for null with if (data), the same way GridItem and other Unity
        /// objects are tested.
        /// </summary>
        public static implicit operator bool(ItemData v)
        {
            return v != null;
        }
    }

    /// <summary>
    /// 格子查询排列的比对类
    /// </summary>
    private class ItemCompare : IComparer<ItemData>
    {
        /// <summary>
        /// 比对所用的断言对象
        /// </summary>
        private IComparer<object> m_Comparer;

        public ItemCompare(IComparer<object> comparer)
        {
            m_Comparer = comparer;
        }

        /// <summary>
        /// 当所注入的断言为空的时候则使用排序条件和插入时间优先级
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(ItemData x, ItemData y)
        {
            // Null records sort first, and two nulls compare as -1.
            if (x == null || y == null)
                return x != null ? 1 : -1;
            if (m_Comparer != null)
            {
                int res = m_Comparer.Compare(x.data, y.data);
                if (res != 0)
                    return res;
                // Ties on data break by name, then by key, so otherwise equal records keep
                // creation order.
                res = string.Compare(x.name, y.name);
                if (res != 0)
                    return res;
                // The unsigned difference is cast back to int. Keys 3 and 5 give 3 - 5 =
                // 4294967294 as a uint, which becomes -2; the sign is correct while keys differ by
                // less than 2^31.
                return (int)(x.key - y.key);
            }
            // Without an inner comparer, records are ordered by ascending sort value, then by
            // creation.
            int r = x.sort - y.sort;
            if (r != 0)
                return r;

            return (int)(x.key - y.key);
        }
    }

    /// <summary>
    /// 格子的参数信息
    /// </summary>
    public struct ItemInfo
    {
        /// <summary>
        /// 是否无效数据
        /// </summary>
        public bool castNone;

        /// <summary>
        /// 格子的标识
        /// </summary>
        public uint key;

        /// <summary>
        /// 格子的名称
        /// </summary>
        public string name;

        /// <summary>
        /// 格子的数据
        /// </summary>
        public object data;

        /// <summary>
        /// 格子的模板序号
        /// </summary>
        public int cellIndex;
        
        /// <summary>
        /// 容器使用的行数
        /// </summary>
        public int rowspan;

        /// <summary>
        /// 容器使用的列数
        /// </summary>
        public int colspan;
        
        /// <summary>
        /// 定位的行
        /// </summary>
        public int rowIndex;

        /// <summary>
        /// 定位的列
        /// </summary>
        public int colIndex;

        /// <summary>
        /// 相对位置
        /// </summary>
        public Vector3 position;

        /// <summary>
        /// 是否立即显示界面上的内容
        /// </summary>
        public bool showing;

        /// <summary>
        /// 是否作为数据格子
        /// </summary>
        public bool isDefault;

        /// <summary>
        /// 相应视图的格子
        /// </summary>
        public GridItem item;
        /// <summary>
        /// uid, sign and itemID all return key, wrap returns showing, and listIndex returns the
        /// template index.
        /// </summary>
        public uint uid { get { return key; } }
        public uint sign { get { return key; } }
        public bool wrap { get { return showing; } }
        public uint itemID { get { return key; } }
        public int listIndex { get { return cellIndex; } }
    }
}
