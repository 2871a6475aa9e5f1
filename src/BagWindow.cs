/*
 * Runs a bag window: every bag item is gathered from DataManager.Instance.DataBag, split into up
 * to eight tab lists cached in m_TabPageData, and the chosen tab's list is fed into a RealTimeGrid
 * whose cells are filled and released through SetItemData and ClearItemData. Other code picks the
 * starting tab, the selected item and a bitmask of allowed tabs through the static fields and
 * Reset overloads, and these are then read by the InitBag coroutine. Tab switches and bag
 * add/remove notifications are acted on only after InitBag sets m_Inited. Selecting a slot goes
 * through OnBagSlotSelected to UpdateRightContent, which fills a detail panel for the item's class
 * and sets the three action buttons. Button clicks dispatch on those stored states to server
 * requests or to other windows.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using ItemBase = ElviTix.TableUtility.ItemBase;
using HeroAttType = com.elvitix.mo.message.HeroAttType;

public class BagWindow : WindowActor
{
    /// <summary>
    /// Tab indices. They index m_TabToggles and the eight-entry m_TabPageData, and they are the bit
    /// positions tested in ms_filter, so tab i is allowed when bit i is set.
    /// </summary>
    public const int BT_SystemList = 0;
    public const int BT_Equipment = 1;
    public const int BT_EquipChip = 2;
    public const int BT_HeroChip = 3;
    public const int BT_Special = 4;
    public const int BT_Reserved = 5;
    public const int BT_CoopBox = 6;
    public const int BT_Gem = 7;

    /// <summary>
    /// Name returned by WindowName and used by the static Reset overloads to find the live window
    /// through UIStat.Instance.GetWindow.
    /// </summary>
    public const string ST_NAME = "BagWindow";
    /// <summary>
    /// UseItem stores the pending UsingItem under this key in DataManager.Instance.Params, and
    /// OnItemUsed removes it once the server replies.
    /// </summary>
    public const string USING_ITEM_KEY = "USING_ITEM";
    public const string USING_ITEM = USING_ITEM_KEY;
    /// <summary>
    /// Pending item use. UseItem fills using_item and sets using_num to the lower of the stack
    /// count and the item's third function parameter, and it sets temp_using_num to 0.
    /// </summary>
    public class UsingItem
    {
        public BagData.Item using_item;
        public int using_num;
        public int temp_using_num;

        // The fields above under the names callers use.
        public BagData.Item item { get { return using_item; } set { using_item = value; } }
        public BagData.Item Item { get { return using_item; } set { using_item = value; } }
        public BagData.Item mItem { get { return using_item; } set { using_item = value; } }
        public BagData.Item usingitem { get { return using_item; } set { using_item = value; } }
        public int count { get { return using_num; } set { using_num = value; } }
        public int Count { get { return using_num; } set { using_num = value; } }
        public int usenum { get { return using_num; } set { using_num = value; } }
        public int index { get { return using_num; } set { using_num = value; } }
        /// <summary>
        /// Unlike the other int aliases, amount maps to temp_using_num rather than using_num.
        /// </summary>
        public int amount { get { return temp_using_num; } set { temp_using_num = value; } }
        public BagData.Item GoodsInfo { get { return using_item; } set { using_item = value; } }
        // Hero the item is used on (sent as the request's heroid).
        public int usingid;
        public int Remain;
    }

    /// <summary>
    /// Tab that InitBag opens. SelectPage updates it on every switch, so a later InitBag reopens
    /// the same tab. The parameterless Reset sets it back to 0.
    /// </summary>
    public static int init_cur_tab;
    /// <summary>
    /// Slot that InitBag focuses when ms_last_selected_data is not found in the grid.
    /// OnBagSlotSelected updates it.
    /// </summary>
    public static int init_cur_slot;

    /// <summary>
    /// Item that InitBag tries to focus. If the grid holds it, its index is used instead of
    /// init_cur_slot.
    /// </summary>
    public static BagData.Item ms_last_selected_data;
    /// <summary>
    /// Bitmask of allowed tabs, tested by OpenPage. The parameterless Reset sets it to 0xFF, which
    /// opens all eight tabs (bits 0 to 7).
    /// </summary>
    public static int ms_filter;

    public float m_BtnWidth = 180;
    public float m_BtnOffset = 220;
    public float m_BtnY = -205;

    /// <summary>
    /// Each value is the dictionary string id that SetBtns passes to Strings.LookUpDictionary for
    /// the button label. The value 0 (none) hides the button. MidButton_Click switches on the
    /// stored state.
    /// </summary>
    public enum  MidBtn
    {
        none = 0,
        equip = 240016,
        unequip = 240017,
        decompose = 240018,
        compose = 240019,
        equipMix = 0,

        checkHero = 240029,

        useItem = 240028,
        gemequip = 40685,
        gemlevelup = 240288,
        onekeyDecompose = 240021,

        exchangeFrag = 241153
    }

    /// <summary>
    /// State last given to SetBtns. MidButton_Click reads it to decide what a click does.
    /// </summary>
    MidBtn m_MidBtnState;
    public enum LeftBtn
    {
        none = 0,
        levelupequip = 0,
        upstateequip = 0,
    }

    LeftBtn m_LeftBtnState;
    public enum RightBtn
    {
        none = 0,
        equipRecast = 0,
        detail = 240020,
    }

    RightBtn m_RightBtnState;

    /// <summary>
    /// Grid for the current tab. It is rebuilt with Clear, AddItem and Reposition, and its
    /// selection callbacks are wired in InitUIEvent.
    /// </summary>
    public RealTimeGrid m_Grid;

	/// <summary>
	/// One toggle per tab, indexed by the BT_ constants. The active state of each toggle's parent
	/// GameObject is what shows or hides the tab, and FindFirsOpenPage and IsPageEnabled read it.
	/// </summary>
	public UIToggle[]	m_TabToggles;
    public ButtonAgent m_MidBtn;
    public ButtonAgent m_LeftBtn;
    public ButtonAgent m_RightBtn;
    public UILabel m_ItemName;
    public UISprite m_ItemIcon;
    public UISprite m_ItemQuality;
    public Transform m_EquipRoot;
    public Transform m_GemRoot;
    public UILabel m_EquipAtt1Name;
    public UILabel m_EquipAtt1Value;
    public UILabel m_EquipAtt2Name;
    public UILabel m_EquipAtt2Value;
    public UILabel[] m_EquipAttOther;
    public UISprite m_EquipCapacity;
    public UILabel m_EquipCapacityLabel;
    public UILabel m_EquipLevel;
	public UILabel m_EquipType;
    public UISprite m_EquipJob;
    public UILabel m_GemPlayerTip;
    public UILabel m_GemPlayer_lv;
    public UILabel m_GemNum;
    public UILabel m_GemDetail1;
    public UILabel m_GemDetail2;
	public UISprite m_AllHeroAttr;
    public UILabel m_AllHeroAttrDetail;
    /// <summary>
    /// Parallel to m_GemSprite. UpdateGemContent shows or hides both arrays with the same index.
    /// </summary>
    public UILabel[] m_GemContent;
    public UISprite[] m_GemSprite;
    public Transform m_OtherRoot;
    public UILabel m_OtherDetail;
    public UILabel m_HadOtherNum;
    public ButtonAgent m_EquipSkill;
    public ButtonAgent m_EquipSuit;
    public GameObject m_EffectRoot1;
    public GameObject m_EffectRoot2;
	public UITable	m_TabPages;
    public ButtonAgent  m_BtnCleanUp;
    public UILabel      m_TxtBagCapacity;

    public MapChildren m_BtnMap;
    /// <summary>
    /// Gem-hole buttons. GetGemEquipMsg fills indices 0 to 2, and m_GemItemBtn_Click finds which
    /// one was clicked by comparing GameObjects.
    /// </summary>
    public ButtonAgent[] m_BtnGem;

    /// <summary>
    /// Gem found in the clicked hole. Set by m_GemItemBtn_Click before it shows that gem's reward
    /// info.
    /// </summary>
    BagData.Item m_SelectedGem;
    /// <summary>
    /// Grid slot to reselect after a decompose. MidButton_Click sets it to LastSelected for a
    /// single item and to 0 for a one-key batch, and RepositionToDecompose clamps it to the grid.
    /// </summary>
    int m_DecomposeFocus;
    /// <summary>
    /// One filter instance is shared by all tabs. m_equiplv_index selects the tab's rule, so it
    /// must be set to the tab index before each FilterTarget or FilterTargets call.
    /// </summary>
    private BagTabFilter m_TabToggleFilter;
    // Set by BatchDecompose while a batch of several items runs; cleared before the grid is repositioned.
    [NonSerialized]
    public bool m_Pause;

    /// <summary>
    /// Grid slot index of the last selection. LateUpdate keeps the grid's selection near it, and
    /// RepositionToGemLvUp returns focus to it.
    /// </summary>
    int m_LastFocusHandle;
    /// <summary>
    /// Item shown in the detail panel. The click handlers compare it with m_Grid.SelectedItemData
    /// and ignore the click when the two differ.
    /// </summary>
    BagData.Item m_LastFocusItem;
    Effect m_StuffEffect1;
    Effect m_StuffEffect2;
    Effect m_StuffEffect3;
    Effect m_StuffEffect4;
    /// <summary>
    /// Equipment accepted by m_DecomposeFilter. This is the batch that one-key decompose sends. It
    /// is recomputed at the end of InitBag, in RepositionToDecompose, and whenever equipment is
    /// added or removed.
    /// </summary>
    List<BagData.Item> m_DecomposeList;
    /// <summary>
    /// False while InitBag is running. OnTabPageStatChange, OnAddBagItem, OnRemoveBagItem and
    /// LateUpdate do nothing until it is true.
    /// </summary>
    bool m_Inited;
    /// <summary>
    /// When true, OnAddBagItem still updates the tab lists but does not insert into the grid.
    /// OnRemoveBagItem passes the flag to RemoveItemByData.
    /// </summary>
    bool m_BlockInsertRemove;

    /// <summary>
    /// Dictionary ids for the titles and bodies of the detail, skill and suit popups opened from
    /// the right button and the skill and suit links.
    /// </summary>
    int m_DetailTitleID = 240024;
    int m_DetailDescID = 240027;
    int m_SkillTitleID = 240022;
    int m_SkillDescID = 240025;
    int m_SuitTitleID = 240023;
    int m_SuitDescID = 240026;

    /// <summary>
    /// Decides the equipment middle button. An item this filter accepts gets onekeyDecompose; any
    /// other item gets single decompose.
    /// </summary>
    Filter<BagData.Item> m_DecomposeFilter = new OneKeyDecomposeFilter(false);
    /// <summary>
    /// Index of the tab shown in the grid, or -1 before the first SelectPage.
    /// </summary>
    int m_LastCategory = -1;
    /// <summary>
    /// Equipment ids for three body slots, with index equal to body type minus one.
    /// ChangeEquipmentToServer sends them as one comma-joined string.
    /// </summary>
    BagData.Item[] m_LastBodyEquipment = new BagData.Item[3];
    /// <summary>
    /// Cached item list per tab. A null entry means InitBag skipped that tab or it has had no items
    /// yet. The all-items entry is the same list object as the full bag snapshot.
    /// </summary>
    List<BagData.Item>[] m_TabPageData = new List<BagData.Item>[8];

    /// <summary>
    /// Restores defaults: the first tab, no remembered selection, all tabs allowed, and UIStat flag
    /// 144 removed. OnCloseThisClick calls this so the next opening starts fresh.
    /// </summary>
    static public void Reset()
    {
        init_cur_slot = 0;
        init_cur_tab = 0;
        ms_last_selected_data = null;
        ms_filter = 0xFF;
        UIStat.RemoveFlag(144ul);
    }

    /// <summary>
    /// Chooses a tab for an item's class. Null goes to the all-items tab, equipment to
    /// BT_Equipment, both fragment classes to BT_EquipChip, gems to BT_Gem, and every other class
    /// to BT_HeroChip.
    /// </summary>
    static public int SuggestPage(ItemBase item_base)
    {
        if (item_base == null)
            return BT_SystemList;
        if (item_base.mItemClass == (int)GameDefines.ItemType.equipment)
            return BT_Equipment;
        if (item_base.mItemClass == (int)GameDefines.ItemType.equip_fragment || item_base.mItemClass == (int)GameDefines.ItemType.hero_fragment)
            return BT_EquipChip;
        if (item_base.mItemClass == (int)GameDefines.ItemType.gem)
            return BT_Gem;
        return BT_HeroChip;
    }

    /// <summary>
    /// Sets the start state and then rebuilds the mask from scratch: the init_stage bit plus one
    /// bit per filters entry. Each index is masked with 0x1f, which keeps the shift in 0 to 31.
    /// Example: init_stage 1 and filters {7} give 2 | 128 = 130. If the window already exists,
    /// InitBag is stopped by name and started again so only one run is active.
    /// </summary>
    static public void Reset(ulong flags, int init_stage, BagData.Item sel_data, int[] filters)
    {
        init_cur_slot = 0;
        ms_last_selected_data = sel_data;

        init_cur_tab = init_stage;
        ms_filter = 0;
        ms_filter |= 1 << (init_stage & 0x1f);

        if (null != filters)
        {
            for (int i = 0; i < filters.Length; i++)
                ms_filter |= 1 << (filters[i] & 0x1f);
        }
        UIStat.RemoveFlag(144ul);
        UIStat.AddFlag(flags);

        BagWindow _win = UIStat.Instance.GetWindow(ST_NAME) as BagWindow;
        if (_win)
        {
            _win.StopCoroutine("InitBag");
            _win.StartCoroutine("InitBag");
        }
    }

    /// <summary>
    /// Same as the array overload, but render_filter is used directly as the mask and only the
    /// init_stage bit is added. Example: render_filter 0x10 with init_stage 2 gives 0x14.
    /// </summary>
    static public void Reset(ulong flags, int init_stage, BagData.Item sel_data, int render_filter)
    {
        init_cur_slot = 0;

        ms_last_selected_data = sel_data;

        init_cur_tab = init_stage;

        ms_filter = render_filter;
        ms_filter |= 1 << (init_stage & 0x1f);
        UIStat.RemoveFlag(144ul);
        UIStat.AddFlag(flags);

        BagWindow _win = UIStat.Instance.GetWindow(ST_NAME) as BagWindow;
        if (_win)
        {
            _win.StopCoroutine("InitBag");
            _win.StartCoroutine("InitBag");
        }
    }

    /// <summary>
    /// Tests bit _idx of ms_filter. Unlike the Reset overloads, this does not mask the index.
    /// </summary>
    static bool OpenPage(int _idx)
    {
        return 0 != (ms_filter & (1 << _idx));
    }

    /// <summary>
    /// Reads the pending UsingItem through UIStat.Instance under USING_ITEM_KEY.
    /// </summary>
    public static BagWindow.UsingItem usingItem
    {
        get { return UIStat.Instance.GetValue<BagWindow.UsingItem>(USING_ITEM_KEY); }
    }

    /// <summary>
    /// Stores all three states first. Each button is shown only when its state is not none, gets
    /// its label from the dictionary using the enum value, and is renamed to the enum name. The
    /// shown buttons are collected in left, middle, right order, and m_BtnMap supplies positions
    /// for that many. Example: left none with middle and right set gives _active_num 2, so the
    /// middle button takes position 0 and the right button takes position 1.
    /// </summary>
    private void SetBtns(LeftBtn left_btn, MidBtn _mid_btn, RightBtn right_btn, bool left_enable = true, bool _mid_enable = true, bool right_enable = true)
    {
        int _active_num = 0;
        Transform[] _active_array = new Transform[3];

        m_LeftBtnState = left_btn;
        m_LeftBtn.gameObject.SetActive(LeftBtn.none != m_LeftBtnState);
        m_LeftBtn.gameObject.name = left_btn.ToString();
        if (LeftBtn.none != m_LeftBtnState)
        {
            m_LeftBtn.m_label = Strings.LookUpDictionary((int)m_LeftBtnState);
            m_LeftBtn.m_isEnable = left_enable;
            _active_array[_active_num++] = m_LeftBtn.transform;
        }

        m_MidBtnState = _mid_btn;
        m_MidBtn.gameObject.SetActive(MidBtn.none != m_MidBtnState);
        m_MidBtn.gameObject.name = _mid_btn.ToString();

        if (MidBtn.none != m_MidBtnState)
        {
            m_MidBtn.m_label = Strings.LookUpDictionary((int)m_MidBtnState);
            m_MidBtn.m_isEnable = _mid_enable;
            _active_array[_active_num++] = m_MidBtn.transform;
        }

        m_RightBtnState = right_btn;
        m_RightBtn.gameObject.SetActive(RightBtn.none != m_RightBtnState);
        m_RightBtn.gameObject.name = right_btn.ToString();

        if (RightBtn.none != m_RightBtnState)
        {
            m_RightBtn.m_label = Strings.LookUpDictionary((int)m_RightBtnState);
            m_RightBtn.m_isEnable = right_enable;
            _active_array[_active_num++] = m_RightBtn.transform;
        }
        Vector3[] _positions = m_BtnMap.GetChildrenPosition(_active_num);
        for (int i = 0; i < _positions.Length; ++i)
            _active_array[i].transform.localPosition = _positions[i];
    }

    /// <summary>
    /// Grid fill callback for the extra purchasable cell. It carries no item data and is marked
    /// with m_IsAddSlot.
    /// </summary>
    void SetAddSlotItem(uint list_handler, int data_id, GridItem _grid_item, object user_data, bool is_release)
    {
        BagSlotItem _item = _grid_item as BagSlotItem;
        if (!_item)
            return;
        _item.m_Grid = m_Grid;
        _item.m_Data = null;
        _item.m_IsAddSlot = true;
    }

    /// <summary>
    /// Grid fill callback for item cells. data_id is the cell's position. A cell is locked when its
    /// position is at or past the extended capacity and that capacity is positive. Example:
    /// capacity 40 locks position 40 but not 39. Capacity 0 locks nothing.
    /// </summary>
    void SetItemData(uint list_handler, int data_id, GridItem _grid_item, object user_data, bool is_release)
    {
        BagSlotItem _item = _grid_item as BagSlotItem;
        if (!_item)
            return;
        _item.m_Grid = m_Grid;
        BagData.Item _data = user_data as BagData.Item;
        _item.m_Data = _data;
        _item.m_Visible = true;
		_item.m_Locked = data_id >= PlayerManager.GetInstance().ExtendedBagCapacity && PlayerManager.GetInstance().ExtendedBagCapacity > 0;
    }

    /// <summary>
    /// Grid release callback. It clears the item's slot reference and notify hook, so the item no
    /// longer points at a cell the grid is reusing.
    /// </summary>
    void ClearItemData(uint _list_handler, int data_id, GridItem _grid_item, object user_data, bool is_release)
    {
        BagData.Item _data = user_data as BagData.Item;
        if (_data)
        {
            _data.m_SlotRef = null;
            _data.m_Notify = null;
        }
    }

    /// <summary>
    /// Works only while the gem tab is shown. It rebuilds the grid from the cached gem list without
    /// a comparer, then scrolls to m_LastFocusHandle clamped to the active count. Example: handle
    /// 12 with 10 items gives slot 9.
    /// </summary>
    public void RepositionToGemLvUp()
    {
        if (m_LastCategory != BT_Gem)
            return;
        m_Grid.Clear();
        if (m_LastCategory >= 0 && m_TabPageData[m_LastCategory] != null)
        {
            for (int i = 0; i < m_TabPageData[m_LastCategory].Count; ++i)
                AddItem(m_TabPageData[m_LastCategory][i]);
        }
        m_Grid.Reposition(true, true);
        int t_target_slot = Mathf.Clamp(m_LastFocusHandle, 0, m_Grid.ActiveDataCount - 1);
        m_Grid.SpringItemToVisible(t_target_slot, 10f);
        m_Grid.SelectLater(t_target_slot);
    }

    public bool BlockInsertRemove
    {
        set { m_BlockInsertRemove = value; }
        get { return m_BlockInsertRemove; }
    }

    /// <summary>
    /// Recomputes the one-key batch first, then refills the grid from the current tab's cached list
    /// and returns focus to m_DecomposeFocus clamped to the grid. Example: focus 6 with 4 items
    /// left gives slot 3.
    /// </summary>
    public void RepositionToDecompose()
    {
        m_DecomposeList = BagData.Instance.FindEquipments(new Filter<BagData.Item>[] { m_DecomposeFilter });

        m_Grid.Clear();
        if (m_LastCategory >= 0 && m_TabPageData[m_LastCategory] != null)
        {
            for (int i = 0; i < m_TabPageData[m_LastCategory].Count; ++i)
                AddItem(m_TabPageData[m_LastCategory][i]);
        }
        m_Grid.Reposition(false, true);

        int t_target_slot = Mathf.Clamp(m_DecomposeFocus, 0, m_Grid.ActiveDataCount - 1);
        m_Grid.SpringItemToVisible(t_target_slot, 10f);        
        m_Grid.SelectLater(t_target_slot);
    }

    public override string WindowName
    {
        get { return ST_NAME; }
    }

    /// <summary>
    /// Wires the UI events before InitBag starts, so the grid's selection and click callbacks
    /// already point at this window when the first page is filled.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        EffectManager.Instance.play(1026, null, m_EffectRoot1);
        EffectManager.Instance.play(1026, null, m_EffectRoot2);
        m_AutoUnload = true;
        InitUIEvent();
        StartCoroutine("InitBag");
    }

    #region
    /// <summary>
    /// Grid reposition and selection events go to OnBagSlotSelected, and drag clicks go to
    /// OnBagSlotClick. All gem buttons share m_GemItemBtn_Click, which finds the clicked hole from
    /// the sender.
    /// </summary>
    void InitUIEvent()
    {
        m_Grid.evReposition = OnBagSlotSelected;
        m_Grid.ev_drag_click = OnBagSlotClick;
        m_MidBtn.eventDelegate = MidButton_Click;
        m_RightBtn.eventDelegate = RightButton_Click;
        m_LeftBtn.eventDelegate = LeftButton_Click;

        m_EquipSkill.eventDelegate = EquipSkill_Click;
        m_EquipSuit.eventDelegate = EquipSuit_Click;
        
        if (null != m_BtnGem)
        {
            for (int i = 0; i < m_BtnGem.Length; i++)
            {
                if (m_BtnGem[i])
                {
                    m_BtnGem[i].eventDelegate = m_GemItemBtn_Click;
                }
            }
        }

        if (m_BtnCleanUp)
        {
            m_BtnCleanUp.eventDelegate = BtnCleanUp_Click;
        }
    }
#endregion
    /// <summary>
    /// Shows or hides a tab by its toggle's parent, the same state that InitBag and the add/remove
    /// handlers change.
    /// </summary>
    void EnablePage(int page_num, bool enabled)
    {
        if (m_TabToggles[page_num])
        {
            m_TabToggles[page_num].transform.parent.gameObject.SetActive(enabled);
        }
    }

    /// <summary>
    /// A tab counts as enabled only when its mask bit is set and its toggle's parent is active.
    /// </summary>
    bool IsPageEnabled(int page_num)
    {
        return OpenPage(page_num) && m_TabToggles[page_num] && m_TabToggles[page_num].transform.parent.gameObject.activeSelf;
    }

    /// <summary>
    /// Rebuilds the whole window over several frames. It clears the grid and caches, builds per-tab
    /// lists, shows only allowed non-empty tabs, subscribes to bag changes, opens the start tab,
    /// waits for the grid, focuses the remembered slot, and then re-enables input. While it runs,
    /// ButtonAgent clicks, tab colliders, grid centering and grid selection are all switched off.
    /// </summary>
    IEnumerator InitBag()
    {
        // Global switch that blocks click delegates on every ButtonAgent until the end of this
        // coroutine turns them back on.
        ButtonAgent.eventDelegatesEnable = false;
        m_Grid.Clear();
        m_Inited = false;
        for (int i = 0; i < m_TabPageData.Length; ++i)
            m_TabPageData[i] = null;

        BagData.Instance.CountSlot();
        UpdateBagCapacity();
        
        m_Grid.m_Scroll.m_center_cards.enabled = false;
        m_Grid.m_EnableSelect = false;
        // A fresh tab filter for this run. m_show_ok is set on it before the tab lists are
        // filtered.
        m_TabToggleFilter = new BagTabFilter("BagFilter");
        m_TabToggleFilter.m_show_ok = true;

        // When UIStat flag 16 is set, the tab filter also restricts by the body type and job
        // stored in UIStat and by the hero from HeroDetailWindow. UpdateEquipContent checks the
        // same flag when it chooses equip or unequip.
        if (UIStat.HasAnyFlags(16ul))
        {
            EquipFilter _equip_filter = new EquipFilter();
            _equip_filter.body_type = UIStat.Instance.GetValue<GameDefines.BodyType>("EQUIP_BODY");
            _equip_filter.job_type = UIStat.Instance.GetValue<JobType>("EQUIP_JOB");
            _equip_filter.equipper_on_hero = HeroDetailWindow.hero_detail_last;
            m_TabToggleFilter.filter_on_equip = _equip_filter;
        }
        // Flattens every content list in DataBag.m_Content into one list, which the tabs filter.
        List<BagData.Item> _allData = new List<BagData.Item>();
        Dictionary<int, List<BagData.Item>> t_mem = DataManager.Instance.DataBag.m_Content;
        foreach (List<BagData.Item> _toggleData in t_mem.Values)
            _allData.AddRange(_toggleData);

        // Tabs that the mask does not allow and whose toggle is inactive at this point are skipped
        // and keep a null list. The all-items tab shares _allData itself instead of a filtered copy.
        for (int i = 0; i < m_TabPageData.Length; i++)
        {
            if (!OpenPage(i) && !m_TabToggles[i].transform.parent.gameObject.activeSelf)
            {
                continue;
            }

            if (i == BT_SystemList)
            {
                m_TabPageData[i] = _allData;
            }
            else if (OpenPage(i))
            {
                // The shared filter's tab index must match i before this tab's list is built.
                m_TabToggleFilter.m_equiplv_index = i;
                m_TabPageData[i] = Filter<BagData.Item>.FilterTargets(_allData, new Filter<BagData.Item>[] { m_TabToggleFilter });
            }
        }
        
        // A tab is visible only when allowed and non-empty. onChange is cleared before the handler
        // is added, so repeated runs keep a single handler. Colliders stay off until the grid is
        // ready.
        for (int i = 0; i < m_TabToggles.Length; ++i)
        {
            if (m_TabToggles[i])
            {
                m_TabToggles[i].transform.parent.gameObject.SetActive(OpenPage(i) && null != m_TabPageData[i] && m_TabPageData[i].Count > 0);
                m_TabToggles[i].onChange.Clear();
                m_TabToggles[i].onChange.Add(new EventDelegate(this, "OnTabPageStatChange"));
                m_TabToggles[i].GetComponent<Collider>().enabled = false;
            }
        }
        yield return null;

        // Bag add and remove notifications are registered only after the first frame. Both
        // handlers still ignore events until m_Inited is true.
        DataManager.Instance.DataBag.m_ItemAdding.Add(new BagData.ItemNotify(this.OnAddBagItem));
        BagData.Instance.m_ItemRemove.Add(new BagData.ItemNotify(this.OnRemoveBagItem));

        // UIStat flag 144 forces the equipment tab. Otherwise the remembered init_cur_tab is
        // opened, with fallback to another tab if it is empty.
        if (UIStat.HasAnyFlags(144ul))
        {
            SelectPage(BT_Equipment, true);
        }
        else
        {
            SelectPage(init_cur_tab, true);
        }

        if (m_TabPages)
            m_TabPages.repositionNow = true;

        // Waits for the sort to finish so that grid indices are final before the remembered item
        // is looked up.
        while (m_Grid.IsRepositioning)
        {
            yield return null;
        }

        int t_target_slot = init_cur_slot;
        if (ms_last_selected_data)
        {
            int cur_focus_idx = m_Grid.FindActiveDataIndex(ms_last_selected_data);
            if (cur_focus_idx >= 0)
                t_target_slot = cur_focus_idx;
        }

        // Grid selection is still disabled here, so the focus item and detail panel are set
        // directly instead of through OnBagSlotSelected.
        m_LastFocusItem = m_Grid.GetItemData(t_target_slot) as BagData.Item;
        UpdateRightContent();
        m_Grid.SpringItemToVisible(t_target_slot, 10f);
        m_Grid.SelectLater(t_target_slot);

        // Waits for the grid to finish setup, unless the grid has no data.
        while (!m_Grid.IsInited && m_Grid.ActiveDataCount > 0)
        {
            yield return null;
        }

        m_Grid.m_Scroll.m_center_cards.enabled = true;
        m_Grid.m_EnableSelect = true;
        m_Grid.TryFillGridVertical(true, 10f);

        m_Inited = true;
        ButtonAgent.eventDelegatesEnable = true;
        // Tab colliders are turned back on only for tabs whose mask bit is set.
        for (int i = 0; i < m_TabToggles.Length; ++i)
        {
            if (m_TabToggles[i])
                m_TabToggles[i].GetComponent<Collider>().enabled = OpenPage(i);
        }

        m_DecomposeList = BagData.Instance.FindEquipments(new Filter<BagData.Item>[] { m_DecomposeFilter });
    }

    /// <summary>
    /// Once init is done and the grid is ready, unlocked and not empty, keeps a selection on the
    /// visible slot closest to m_LastFocusHandle every frame.
    /// </summary>
    void LateUpdate()
    {
        if (m_Inited && m_Grid.IsInited && !m_Grid.IsLockInput && m_Grid.ActiveDataCount > 0)
            m_Grid.SelectClosestVisible(m_LastFocusHandle);
    }

    /// <summary>
    /// If the requested tab's list is null or empty and select_first is true, falls back to
    /// FindFirsOpenPage. When that finds nothing, returns false and leaves the grid alone.
    /// Otherwise it records the tab, fills the grid from the cached list, and sorts with
    /// GuideCompare while a guide runs or BagItemCompare otherwise. With select_first false, an
    /// empty tab is still opened.
    /// </summary>
    bool SelectPage(int cur_category, bool select_first)
    {
        if (null == m_TabPageData[cur_category] || m_TabPageData[cur_category].Count == 0)
        {
            if (select_first)
                cur_category = FindFirsOpenPage(cur_category);
        }
        if (cur_category < 0)
            return false;
        init_cur_tab = cur_category;
        m_LastCategory = cur_category;

        m_Grid.Clear();

        if (null != m_TabPageData[cur_category])
        {
            for (int i = 0; i < m_TabPageData[cur_category].Count; ++i)
                AddItem(m_TabPageData[cur_category][i]);
        }

        m_Grid.Reposition(!GuideSystem.Instance.isGuiding() ? new BagItemCompare() : new BagWindow.GuideCompare(), false, true);

        // Setting the toggle fires OnTabPageStatChange. That handler finds this tab equal to
        // m_LastCategory, so it does not call SelectPage again.
        if (m_TabToggles[cur_category] && !m_TabToggles[cur_category].value)
            m_TabToggles[cur_category].value = true;
        return true;
    }

    /// <summary>
    /// Picks the first tab whose toggle is on and whose parent is visible. It switches only when
    /// that tab differs from the current one, then selects slot 0 in both cases.
    /// </summary>
    void OnTabPageStatChange()
    {
        if (!m_Inited)
            return;
        int cure_idx = -1;
        for (int i = 0; i < m_TabToggles.Length; i++)
        {
            if (m_TabToggles[i] && m_TabToggles[i].value && m_TabToggles[i].transform.parent.gameObject.activeSelf)
            {
                cure_idx = i;
                break;
            }
        }
        if (cure_idx >= 0 && cure_idx != m_LastCategory)
        {
            SelectPage(cure_idx, true);
        }
        m_Grid.SelectLater(0);
    }
    #region
    /// <summary>
    /// Handles focus gained and lost and returns true for every event.
    /// </summary>
    protected override bool OnWindowEvent(WindowEvent param)
    {
        switch (param)
        {
            case WindowEvent.onGainedFocus:
                OnGainedFocus();
                break;
            case WindowEvent.onLostFocus:
                OnLostFocus();
                break;
        }
        return true;
    }

    /// <summary>
    /// On regaining focus, refreshes the detail panel only when the focused item is equipment or a
    /// gem.
    /// </summary>
    protected void OnGainedFocus()
    {
        if (m_LastFocusItem)
        {
            if (m_LastFocusItem.m_Attribute.mItemClass == (int)GameDefines.ItemType.equipment ||
                m_LastFocusItem.m_Attribute.mItemClass == (int)GameDefines.ItemType.gem)
                UpdateRightContent();
        }
    }

    protected void OnLostFocus()
    {

    }
#endregion
    /// <summary>
    /// Clears the static start state on close, so later openings do not restore this tab or
    /// selection.
    /// </summary>
    protected override bool OnCloseThisClick()
    {
        Reset();
        return true;
    }

    /// <summary>
    /// Grid object name made from the item class enum name and the item id. Example: a gem with _ID
    /// 5 gives "gem[5]".
    /// </summary>
    string NameItemObject(BagData.Item _data)
    {
        return string.Format("{0}[{1}]", (GameDefines.ItemType)_data.m_Attribute.mItemClass, _data.m_Attribute._ID);
    }

    /// <summary>
    /// Inserts one item into a live grid. It uses the same fill and release callbacks as AddItem,
    /// but the last two flags are reversed.
    /// </summary>
    uint InsertItem(BagData.Item _data)
    {
        return m_Grid.InsertItem(NameItemObject(_data), _data, 0, SetItemData, ClearItemData, 0, false, true);
    }

    /// <summary>
    /// Appends during a bulk rebuild. A Reposition call is expected afterwards.
    /// </summary>
    void AddItem(BagData.Item _data)
    {
        m_Grid.AddItem(NameItemObject(_data), _data, 0, SetItemData, ClearItemData, 0, true, false);
    }

    /// <summary>
    /// For each tab whose rule accepts the item, adds it to that tab's list, creating the list if
    /// needed. An allowed but hidden tab is shown unselected and the tab table is re-laid out. The
    /// item goes straight into the grid only for the current tab when insertion is not blocked.
    /// </summary>
    void OnAddBagItem(BagData.Item _data)
    {
        if (!m_Inited)
            return;
        if (_data.m_IsEquip)
        {
            m_DecomposeList = BagData.Instance.FindEquipments(new Filter<BagData.Item>[] { m_DecomposeFilter });
        }

        for (int i = 0; i < m_TabPageData.Length; ++i)
        {
            m_TabToggleFilter.m_equiplv_index = i;
            if (!m_TabToggleFilter.FilterTarget(_data))
                continue;
            if (null == m_TabPageData[i])
                m_TabPageData[i] = new List<BagData.Item>();

            m_TabPageData[i].Add(_data);
            if (OpenPage(i) && !m_TabToggles[i].transform.parent.gameObject.activeSelf)
            {
                m_TabToggles[i].transform.parent.gameObject.SetActive(true);
                m_TabPages.repositionNow = true;
                m_TabToggles[i].value = false;
            }

            if (m_LastCategory == i && !BlockInsertRemove)
            {
                InsertItem(_data);
            }
        }
        UpdateBagCapacity();
        // A new stack of the focused item's id changes its displayed count, so the detail panel is
        // refreshed.
        if (m_LastFocusItem && m_LastFocusItem.m_Attribute._ID == _data.m_Attribute._ID)
        {
            UpdateRightContent();
        }
    }

    #region

    /// <summary>
    /// Scans tabs in index order and skips cure_idx. The all-items tab is returned whenever its bit
    /// is set, even if it is empty. Other tabs need a non-empty list, a set bit and a visible
    /// toggle. Returns -1 if none qualifies. Example: cure_idx 0, mask bits 0 and 2, and tab 2
    /// non-empty and visible gives 2.
    /// </summary>
    int FindFirsOpenPage(int cure_idx)
    {
        for (int i = 0; i < m_TabToggles.Length; ++i)
        {
            if (i == cure_idx)
                continue;
            if (i == BT_SystemList && OpenPage(BT_SystemList))
            {
                return i;
            }	
            if (null == m_TabPageData[i] || m_TabPageData[i].Count == 0)
                continue;
            if (OpenPage(i) && m_TabToggles[i].transform.parent.gameObject.activeSelf)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Removes the item from the grid first, then from every cached list. A non-system tab that
    /// becomes empty and allowed is hidden, and if it was the current tab another tab is opened
    /// before it is hidden.
    /// </summary>
    void OnRemoveBagItem(BagData.Item _data)
    {
        if (!m_Inited)
            return;
        if (_data.m_IsEquip)
        {
            m_DecomposeList = BagData.Instance.FindEquipments(new Filter<BagData.Item>[] { m_DecomposeFilter });
        }

        m_Grid.RemoveItemByData(_data, BlockInsertRemove);

		for (int i = 0; i < m_TabPageData.Length; i++)
        {
            if (null != m_TabPageData[i])
            {
                m_TabPageData[i].Remove(_data);
                if (i != BT_SystemList && OpenPage(i) && m_TabPageData[i].Count == 0)
                {
                    if (m_TabToggles[i].value && m_LastCategory == i)
                    {
                        int _next_page = FindFirsOpenPage(i);
                        if (_next_page >= 0)
                            SelectPage(_next_page, true);
                    }
                    m_TabToggles[i].transform.parent.gameObject.SetActive(false);
                    m_TabPages.repositionNow = true;
                }
            }
        }
        UpdateBagCapacity();
        // After the capacity label is refreshed, the grid is refilled vertically.
        m_Grid.TryFillGridVertical(true, 10f);

        // When the removed item shares the focused item's id, the selection is clamped to two
        // below the new count. Example: LastSelected 7 with 5 items left gives slot 3.
        if (m_LastFocusItem && m_LastFocusItem.m_Attribute._ID == _data.m_Attribute._ID)
        {
            m_Grid.SelectLater(Mathf.Clamp(m_Grid.LastSelected, 0, m_Grid.ActiveDataCount - 2));
        }
    }
#endregion
#region

    /// <summary>
    /// The cell named "more" opens a confirmation for buying 8 more slots, using the diamond price
    /// of goods 1 as a template parameter. Any other click plays a sound chosen by item kind. The
    /// fragment test comes first, so an item that is both a fragment and equipment plays the
    /// fragment sound.
    /// </summary>
    void OnBagSlotClick(GameObject _obj)
    {
        if (_obj && _obj.name == "more")
        {
            ElviTix.Manager.Goods _Good = ElviTix.Manager.GoodsManager.Instance.FindGoods(1, true);
            if (_Good != null)
            {
                UIParamsPool.InParams.Declare("costDiam", _Good.m_RealPrice.m_NeedDiam);
                UIParamsPool.InParams.Declare("buyBagNum", 8);
                MsgCenter.ShowMessage(60, new MsgCenter.MsgResult(BuyBagSlotConfirm), new string[0]);
            }
        }
        else
        {
            if (m_Grid.CurSelectedSlot && m_LastFocusItem)
            {
                if (m_LastFocusItem.m_IsFragment)
                    AudioSystem.Instance.play(554, null, AudioSystem.SwitchType.Fade, null);
                else if (m_LastFocusItem.m_IsGem)
                    AudioSystem.Instance.play(556, null, AudioSystem.SwitchType.Fade, null);
                else if (m_LastFocusItem.m_IsEquip)
                    AudioSystem.Instance.play(555, null, AudioSystem.SwitchType.Fade, null);
                else
                    AudioSystem.Instance.play(553, null, AudioSystem.SwitchType.Fade, null);
            }
        }

    }

    /// <summary>
    /// Buys only on button 1. If the player's diamonds are below the price, a message is shown
    /// instead. Returns true in all cases.
    /// </summary>
    bool BuyBagSlotConfirm(int buttonID)
    {
        if (buttonID == 1)
        {
            ElviTix.Manager.Goods _Good = ElviTix.Manager.GoodsManager.Instance.FindGoods(1, true);
            if ((int)PlayerManager.GetInstance().Diamond < _Good.m_RealPrice.m_NeedDiam)
            {
                MsgCenter.ShowMessage(5207, new string[0]);
            }
            else
            {
                ElviTix.Manager.GoodsManager.Instance.BuySpecialGoods(1, 1, new MainToolkit.RecieveNetMsgBrodcast(OnBuyBagRet));
            }
        }
        return true;
    }
    /// <summary>
    /// On success, refreshes the capacity label. On the all-items tab, it moves the grid's
    /// m_DataBeginID to one past the new capacity. It then scrolls to the slot at the capacity
    /// index.
    /// </summary>
    void OnBuyBagRet(int ret_err, object ret_info)
    {
        if (ret_err == 0)
        {
            MsgCenter.ShowMessage(65, new string[0]);
            UpdateBagCapacity();
            if (m_LastCategory == BT_SystemList)
            {
                m_Grid.m_DataBeginID = PlayerManager.GetInstance().ExtendedBagCapacity + 1;
            }
            m_Grid.SpringItemToVisible(PlayerManager.GetInstance().ExtendedBagCapacity, 10f);
        }

    }
#endregion
    /// <summary>
    /// A negative slot keeps the previous handle. The static resume state and m_LastFocusItem are
    /// updated only when the cell at the handle holds data. Empty or add-slot cells clear the focus
    /// item, and the detail panel is then refreshed in all cases.
    /// </summary>
    public void OnBagSlotSelected(int _slot)
    {
        if (_slot >= 0)
        {
            m_LastFocusHandle = _slot;
        }

        BagSlotItem _item = m_Grid.GetItem(m_LastFocusHandle) as BagSlotItem;
        if (_item && _item.m_Data)
        {
            init_cur_slot = _slot;
            ms_last_selected_data = _item.m_Data;
            m_LastFocusItem = ms_last_selected_data;
        }
        else
        {
            m_LastFocusItem = null;
        }
        UpdateRightContent();

        // Marks the "BagTips" tip condition with the focused item's id.
        TipView.TipCondition _cond = TipView.TipManager.GetTipCondition("BagTips");
        if (_cond != null && m_LastFocusItem != null)
        {
            _cond.TouchThis(2, m_LastFocusItem.m_Attribute._ID);
        }
    }

    /// <summary>
    /// Fills the header with name, icon and quality frame, or hides them when nothing is focused.
    /// For real items with a non-zero enchant quality, a formatted suffix is appended after the
    /// quality is declared as a template parameter. The class-specific panel comes next.
    /// </summary>
    public void UpdateRightContent()
    {
        BagData.Item _data = null;
        if (m_LastFocusItem)
        {
            _data = m_LastFocusItem;

            if (m_LastFocusItem.m_IsReal && m_LastFocusItem.m_EquipData.m_EnchantQuality != 0)
            {
                UIParamsPool.InParams.Declare("enchant_quality", m_LastFocusItem.m_EquipData.m_EnchantQuality);
                m_ItemName.text = m_LastFocusItem.m_ItemName + Strings.DefaultComplateStr(Strings.LookUpDictionary(240242));
            }
            else
            {
                m_ItemName.text = m_LastFocusItem.m_ItemName;
            }

            m_ItemName.gameObject.SetActive(true);
            GHelper.setSprite(m_ItemIcon, _data.m_Attribute.mIconName);
            m_ItemIcon.gameObject.SetActive(true);
            GHelper.setSprite(m_ItemQuality, Formatter.ReflectItemBoxSpr(_data));
            m_ItemQuality.gameObject.SetActive(true);
        }
        else
        {
            m_ItemName.gameObject.SetActive(false);
            m_ItemIcon.gameObject.SetActive(false);
            m_ItemQuality.gameObject.SetActive(false);
        }

        UpdateSubDetailContent(_data);
    }

    /// <summary>
    /// Chooses the panel by item class. Both fragment classes share UpdateFragmentContent, and
    /// unlisted classes use UpdateOtherContent. Null hides all three panel roots and all buttons.
    /// </summary>
    void UpdateSubDetailContent(BagData.Item _data)
    {
        if (_data)
        {
            switch ((GameDefines.ItemType)_data.m_Attribute.mItemClass)
            {
                case GameDefines.ItemType.equipment:
                    UpdateEquipContent(_data);
                    break;
                case GameDefines.ItemType.equip_fragment:
                    UpdateFragmentContent(_data);
                    break;
                case GameDefines.ItemType.hero_fragment:
                    UpdateFragmentContent(_data);
                    break;
                case GameDefines.ItemType.gem:
                    UpdateGemContent(_data);
                    break;
                case GameDefines.ItemType.citta_fragment:
                    UpdateCitta(_data);
                    break;
                case GameDefines.ItemType.coopbox:
                    UpdateCoopBox(_data);
                    break;
                default:
                    UpdateOtherContent(_data);
                    break;
            }
        }
        else
        {
            m_EquipRoot.gameObject.SetActive(false);
            m_OtherRoot.gameObject.SetActive(false);
            m_GemRoot.gameObject.SetActive(false);
            SetBtns(LeftBtn.none, MidBtn.none, RightBtn.none, true, true, true);
        }
    }

    /// <summary>
    /// True only for a real item that is not already in the hero's body slot at equipBody minus
    /// one. Example: equipBody 2 is compared with slot index 1. False leads to the unequip button.
    /// </summary>
    bool ShouldEquip(ActorData _hero, BagData.Item _data)
    {
        if (_data)
        {
            if (_data.m_IsReal)
            {
                return _data != _hero.m_BodyEquip[(int)_data.m_EquipData.equipBody - 1];
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    #region

    /// <summary>
    /// Shows the equipment panel and picks buttons. The left button is upstateequip when function
    /// 0x400 is open and the item can be upgraded. The middle button is equip or unequip when
    /// UIStat flag 16 is set, and otherwise single or one-key decompose by m_DecomposeFilter. The
    /// right button is recast when item level is above 1 and function 0x800 is open. SetBtns runs
    /// last, after attributes and gem holes are filled.
    /// </summary>
    void UpdateEquipContent(BagData.Item _data)
    {
        if (!_data) return;

        m_EquipRoot.gameObject.SetActive(true);
        m_OtherRoot.gameObject.SetActive(false);
        m_GemRoot.gameObject.SetActive(false);

        ActorData _hero = _data.m_BelongedHero;

        LeftBtn _leftButton = PlayerManager.GetInstance().HasAnyFunc(0x400) && _data.m_upgradeEnabled ? LeftBtn.upstateequip : LeftBtn.none;

        bool _left_enable = true;
        if (_leftButton == LeftBtn.none)
        {
            _left_enable = true;
        }

        MidBtn _middleButton = MidBtn.none;
        RightBtn _rightButton = RightBtn.none;
        bool _mid_enable = true;
        bool _right_enable = true;

        if (UIStat.HasAnyFlags(16ul))
        {
            int _hero_id = HeroDetailWindow.hero_detail_last;
            ActorData _informed = HeroManager.GetInstance().GetUnlockedActor(_hero_id);
            bool _should_equip = ShouldEquip(_informed, _data);
            _middleButton = _should_equip ? MidBtn.equip : MidBtn.unequip;
        }
        else
        {
            if (!m_DecomposeFilter.FilterTarget(_data))
            {
                _middleButton = MidBtn.decompose;
            }
            else
            {
                _middleButton = MidBtn.onekeyDecompose;
            }                    
        }

        _rightButton = _data.m_Attribute.m_Lv > 1 && PlayerManager.GetInstance().HasAnyFunc(0x800) ? RightBtn.equipRecast : RightBtn.none;

        m_MidBtn.m_isEnable = true;
        m_RightBtn.m_isEnable = true;

        BagData.Item _item = _data;
        m_EquipSkill.gameObject.SetActive(_item.m_ExclusiveSkill);
        m_EquipSkill.m_label ="[u]"+ _item.m_ExclusiveSkillName;
        m_EquipSuit.gameObject.SetActive(_item.m_ChildSuit);

        m_EquipLevel.gameObject.SetActive(true);
        if (m_EquipLevel.gameObject.activeSelf)
            m_EquipLevel.text = Strings.LookUpDictionary(240272) + _item.m_EquipData.mRequireLevel.ToString();

        GHelper.setSprite(m_EquipJob, Formatter.ReflectJobIconSpr(_item.m_EquipData.job_type));
        // equiperName is declared on both branches, so the body-type template always gets a value
        // for it.
        if (_hero == null)
        {
            UIParamsPool.InParams.Declare("equiperName", string.Empty);
        }
        else
        {
            UIParamsPool.InParams.Declare("equiperName", _hero.m_Name);
        }

        UIParamsPool.InParams.Declare("bodyType", (int)_item.m_EquipData.equipBody);
        m_EquipType.text = Strings.DefaultComplateStr(MainToolkit.LookUpDictionary(240037));

        m_EquipCapacity.gameObject.SetActive(true);
        // The capacity label shows the item's fight power.
        m_EquipCapacityLabel.text = _item.m_FightPower.ToString();

        GetEquipAttrs(_item);
        GetGemEquipMsg(_item);

        SetBtns(_leftButton, _middleButton, _rightButton, _left_enable, _mid_enable, _right_enable);
    }

    /// <summary>
    /// Shows the gem panel for gems that have a TableGem row, keyed by mIgnoreAdjust. The required
    /// level gets one color tag when the player meets it and another when not. The owned count and
    /// hole-color text follow. Type 4 gems show a single all-hero attribute line computed at level
    /// 1. Other gems show one line per m_GemContent entry, with entry i computed at level i+1.
    /// </summary>
    void UpdateGemContent(BagData.Item _data)
    {
        if (!_data) return;
        if (_data.m_Attribute.mItemClass != (int)GameDefines.ItemType.gem)
        {
            return;
        }
        m_GemRoot.gameObject.SetActive(true);
        m_EquipRoot.gameObject.SetActive(false);
        m_OtherRoot.gameObject.SetActive(false);
        ElviTix.TableUtility.TableGem item_gem = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableGem>(_data.m_Attribute.mIgnoreAdjust);
        if (item_gem == null)
            return;

        m_GemPlayerTip.gameObject.SetActive(true);
        m_GemPlayer_lv.gameObject.SetActive(true);
        if (m_GemPlayerTip.gameObject.activeSelf && m_GemPlayer_lv.gameObject.activeSelf)
        {
            string mTip2 = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120327).m_string;
            m_GemPlayerTip.text = mTip2.ToString();
            if ((int)PlayerManager.GetInstance().Level >= item_gem.m_HeroLvEquip)
            {
                m_GemPlayer_lv.text = string.Format("[1fadd2]{0}", item_gem.m_HeroLvEquip.ToString());
            }
            else 
            {
                m_GemPlayer_lv.text = string.Format("[FF0000]{0}", item_gem.m_HeroLvEquip.ToString());
            }
        }
        UIParamsPool.InParams.Declare("itemNum", DataManager.Instance.DataBag.CountItem(_data.m_Attribute._ID));
        string itemnum = MainToolkit.LookUpDictionary(240038);
        m_GemNum.text = Strings.DefaultComplateStr(itemnum);

        m_GemDetail1.gameObject.SetActive(true);
        if (m_GemDetail1.gameObject.activeSelf)
        {
            string mTip1 = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(ShowGemColorContent(_data.m_EquipHoleColor)).m_string;
            m_GemDetail1.text = mTip1.ToString();
        }


        if (item_gem.m_GemType == 4)
        {
            m_GemDetail2.gameObject.SetActive(false);
            for (int i = 0; i < m_GemSprite.Length; i++)
            {
                m_GemSprite[i].gameObject.SetActive(false);
                m_GemContent[i].gameObject.SetActive(false);
            }
            m_AllHeroAttr.gameObject.SetActive(true);
            m_AllHeroAttrDetail.gameObject.SetActive(true);
            m_AllHeroAttrDetail.text = string.Format("{0}: +{1}",Strings.LookUpDictionary(item_gem.m_EquipAttr[0]),Formatter.FormatAttValue((HeroAttType)item_gem.m_EquipAttr[0], ActorData.GetGrowAttributeValue((HeroAttType)item_gem.m_EquipAttr[0],item_gem.m_EquipAttrSpeed[0], 1)));

        }
        else
        {
            m_GemDetail2.gameObject.SetActive(true);
            if (m_GemDetail2.gameObject.activeSelf)
            {
                string mTip2 = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Dictionary>(120329).m_string;
                m_GemDetail2.text = mTip2.ToString();
            }

            for (int i = 0; i < m_GemContent.Length; i++)
            {
                m_GemSprite[i].gameObject.SetActive(true);
                m_GemContent[i].gameObject.SetActive(true);
            }
            m_AllHeroAttr.gameObject.SetActive(false);
            m_AllHeroAttrDetail.gameObject.SetActive(false);

            for (int i = 0; i < m_GemContent.Length; i++)
            {
                m_GemContent[i].text = string.Format("{0}: +{1}",Strings.LookUpDictionary(item_gem.m_EquipAttr[i]),Formatter.FormatAttValue((HeroAttType)item_gem.m_EquipAttr[i], ActorData.GetGrowAttributeValue((HeroAttType)item_gem.m_EquipAttr[i], item_gem.m_EquipAttrSpeed[i], i + 1)));
            }
        }

        // Gem level-up is offered but disabled when the table gives no next gem (m_NextGemID below
        // zero).
        SetBtns(LeftBtn.none, MidBtn.gemlevelup, RightBtn.none, true, true, true);
        if (item_gem.m_NextGemID < 0)
        {
            m_MidBtn.m_isEnable = false;
        }
        else
        {
            m_MidBtn.m_isEnable = true;
        }
    }

    /// <summary>
    /// Maps hole colors 1 to 5 to their dictionary ids. Any other value, including 0, uses the
    /// default id.
    /// </summary>
    int ShowGemColorContent(int colorid)
    {
        switch (colorid)
        {
            case 1:
                return 120557;
            case 2:
                return 120558;
            case 3:
                return 120559;
            case 4:
                return 120560;
            case 5:
                return 120561;
            default:
                return 120328;
        }
    }
    /// <summary>
    /// For hero fragments, follows the first debris entry to a Compose row of type 1 and its target
    /// hero. The middle button is compose while the hero is locked. It is exchangeFrag when the
    /// hero is at max star level and the fragment count reaches the HeroSoul compose number, and
    /// none otherwise. For other fragments, the equipment panel shows the m_Synthesis target, and
    /// compose is offered only when that target exists.
    /// </summary>
    void UpdateFragmentContent(BagData.Item _data)
    {
        if (!_data) return;
        if (_data.m_Attribute.mItemClass == (int)GameDefines.ItemType.hero_fragment)
        {
            m_EquipRoot.gameObject.SetActive(false);
            m_OtherRoot.gameObject.SetActive(true);
            m_GemRoot.gameObject.SetActive(false);

            UIParamsPool.InParams.Declare("itemNum", DataManager.Instance.DataBag.CountItem(_data.m_Attribute._ID));
            string mTip = MainToolkit.LookUpDictionary(240038);
            m_HadOtherNum.text = Strings.DefaultComplateStr(mTip);

            ElviTix.TableUtility.Compose _elem = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.Compose), 
                _data.m_Attribute._HeroDebrisData[0]) as ElviTix.TableUtility.Compose;
            if (_elem != null && _elem.m_ComposeType == 1)
            {
                ElviTix.TableUtility.HeroBase _hero = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.HeroBase), _elem.m_TargetID) as ElviTix.TableUtility.HeroBase;
                if (_hero == null)
                {
                    SetBtns(LeftBtn.none, MidBtn.none, RightBtn.none, true, true, true);
                    return;
                }
                string _protoName = Strings.LookUpDictionary(_hero.m_ProtoName);
                // Prototype name is cut by Strings.WrapString at 130 with an ellipsis suffix.
                m_OtherDetail.text = Strings.WrapString(_protoName, 130, "……");
                MidBtn upgradeState = MidBtn.none;
                ActorData unlock_hero = HeroManager.GetInstance().GetUnlockedActor(_hero._ID);
                if (unlock_hero == null)
                {
                    upgradeState = MidBtn.compose;
                }
                else
                {
                    if (unlock_hero.m_HeroLv >= GameDefines.HeroStarLvMax)
                    {
                        ElviTix.TableUtility.HeroSoul _target_Necessity = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.HeroSoul>(_elem.m_TargetID);
                        if (_target_Necessity != null && BagData.Instance.CountItem(_data.m_BagItemID) >= _target_Necessity.m_ComposeNum)
                        {
                            upgradeState = MidBtn.exchangeFrag;
                        }
                        else
                        {
                            upgradeState = MidBtn.none;
                        }
                    }
                    else
                    {
                        upgradeState = MidBtn.none;
                    }
                }

                SetBtns(LeftBtn.none, upgradeState, RightBtn.none, true, true, true);
            }
        }
        else
        {
            // Equipment fragments show their synthesis target with level hidden and no equipper
            // name.
            BagData.Item _other = _data.m_Synthesis;
            m_EquipRoot.gameObject.SetActive((bool)_other);
            m_OtherRoot.gameObject.SetActive(false);
            m_GemRoot.gameObject.SetActive(false);

            SetBtns(LeftBtn.none, _other ? MidBtn.compose : MidBtn.none, RightBtn.none, true, true, true);

            if (_other)
            {
                m_EquipSkill.gameObject.SetActive(_other.m_ExclusiveSkill);
                m_EquipSuit.gameObject.SetActive(_other.m_ChildSuit);
                m_EquipSkill.m_label ="[u]"+ _other.m_ExclusiveSkillName;

                m_EquipLevel.gameObject.SetActive(false);

                GHelper.setSprite(m_EquipJob, Formatter.ReflectJobIconSpr(_other.m_EquipData.job_type));
                UIParamsPool.InParams.Declare("equiperName", string.Empty);
                UIParamsPool.InParams.Declare("bodyType", (int)_other.m_EquipData.equipBody);
                m_EquipType.text = Strings.DefaultComplateStr(MainToolkit.LookUpDictionary(240037));

                m_EquipCapacity.gameObject.SetActive(true);
                m_EquipCapacityLabel.text = _other.m_FightPower.ToString();

                GetEquipAttrs(_other);
            }
        }
    }

    /// <summary>
    /// Generic items show owned count and description. The use button appears unless all function
    /// parameters are zero.
    /// </summary>
    void UpdateOtherContent(BagData.Item _data)
    {
        if (_data)
        {
            m_EquipRoot.gameObject.SetActive(false);
            m_OtherRoot.gameObject.SetActive(true);
            m_GemRoot.gameObject.SetActive(false);

            UIParamsPool.InParams.Declare("itemNum", DataManager.Instance.DataBag.CountItem(_data.m_Attribute._ID));
            string mTip = MainToolkit.LookUpDictionary(240038);
            m_HadOtherNum.text = Strings.DefaultComplateStr(mTip);

            string mDetail = MainToolkit.LookUpDictionary(_data.m_Attribute.mParentIDList);
            m_OtherDetail.text = mDetail;

            SetBtns(LeftBtn.none, MainToolkit.IsAllZero(_data.m_Attribute.m_FuncParams) ? MidBtn.none : MidBtn.useItem, RightBtn.none, true, true, true);
        }
    }

    /// <summary>
    /// For a citta fragment, follows its Compose row of type 3 to the citta and the hero it belongs
    /// to. Compose is offered unless that unlocked hero's m_TabCittaData already holds the target.
    /// If the hero row is missing, all buttons are hidden.
    /// </summary>
    void UpdateCitta(BagData.Item _data)
    {
        if (_data)
        {
            m_EquipRoot.gameObject.SetActive(false);
            m_OtherRoot.gameObject.SetActive(true);
            m_GemRoot.gameObject.SetActive(false);

            UIParamsPool.InParams.Declare("itemNum", DataManager.Instance.DataBag.CountItem(_data.m_Attribute._ID));
            string mTip = MainToolkit.LookUpDictionary(240038);
            m_HadOtherNum.text = Strings.DefaultComplateStr(mTip);

            string mDetail = MainToolkit.LookUpDictionary(_data.m_Attribute.mParentIDList);
            m_OtherDetail.text = mDetail;
            ElviTix.TableUtility.Compose _elem = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.Compose), _data.m_Attribute._HeroDebrisData[0]) as ElviTix.TableUtility.Compose;
            if (_elem != null && _elem.m_ComposeType == 3)
            {
                ElviTix.TableUtility.CittaBase _citta = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.CittaBase), _elem.m_TargetID) as ElviTix.TableUtility.CittaBase;
                ElviTix.TableUtility.HeroBase _hero = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.HeroBase), _citta.m_BelongToHero) as ElviTix.TableUtility.HeroBase;
                if (_hero == null)
                {
                    SetBtns(LeftBtn.none, MidBtn.none, RightBtn.none, true, true, true);
                    return;
                }

                MidBtn midbtn = MidBtn.compose;
                ActorData unlock_hero = HeroManager.GetInstance().GetUnlockedActor(_hero._ID);
                if (unlock_hero != null)
                {
                    if (unlock_hero.m_TabCittaData != null)
                    {
                        for (int i = 0; i < unlock_hero.m_TabCittaData.Length; i++)
                        {
                            if (unlock_hero.m_TabCittaData[i] == _elem.m_TargetID)
                            {
                                midbtn = MidBtn.none;
                            }
                        }
                    }
                }
                else
                {
                    midbtn = MidBtn.compose;
                }
                SetBtns(LeftBtn.none, midbtn, RightBtn.none, true, true, true);
            }

        }
    }


    /// <summary>
    /// Coop boxes always show a count of 1 and the use button.
    /// </summary>
    void UpdateCoopBox(BagData.Item _data)
    {
        if (_data)
        {
            m_EquipRoot.gameObject.SetActive(false);
            m_OtherRoot.gameObject.SetActive(true);
            m_GemRoot.gameObject.SetActive(false);

            UIParamsPool.InParams.Declare("itemNum", 1);
            string mTip = MainToolkit.LookUpDictionary(240038);
            m_HadOtherNum.text = Strings.DefaultComplateStr(mTip);

            string mDetail = MainToolkit.LookUpDictionary(_data.m_Attribute.mParentIDList);
            m_OtherDetail.text = mDetail;

            SetBtns(LeftBtn.none, MidBtn.useItem, RightBtn.none, true, true, true);
        }
    }

#endregion

    #region

    /// <summary>
    /// Reads the body slot from the "EQUIP_BODY" parameter and puts the focused item there when
    /// ShouldEquip is true, or empties the slot otherwise. Sends the three slots for the hero shown
    /// in HeroDetailWindow.
    /// </summary>
    void ChangeEquipment()
    {
        int current_hero_id = HeroDetailWindow.hero_detail_last;
        ActorData _hero = HeroManager.GetInstance().GetUnlockedActor(current_hero_id);
        BagData.Item _data = m_LastFocusItem;
        if (!_data)
            return;

        m_LastBodyEquipment = _hero.m_EquipSlots;

        GameDefines.BodyType _body_type = DataManager.Instance.Params.GetValue<GameDefines.BodyType>("EQUIP_BODY");
        if (ShouldEquip(_hero, _data))
        {
            m_LastBodyEquipment[(int)_body_type - 1] = _data;
        }
        else
        {
            m_LastBodyEquipment[(int)_body_type - 1] = null;
        }
        ChangeEquipmentToServer(current_hero_id);
    }

    /// <summary>
    /// Sends the hero id and the three slot strings joined as "a,b,c". The reply goes to
    /// OnChangeEquipOver.
    /// </summary>
    void ChangeEquipmentToServer(int _heroUniqID)
    {
        string[] _equips = MainToolkit.EquipmentsStr(m_LastBodyEquipment);
        com.elvitix.mo.message.CSChangeEquip _req = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSChangeEquip) as com.elvitix.mo.message.CSChangeEquip;
        _req.heroid = _heroUniqID;
        _req.equipmentids = string.Format("{0},{1},{2}", _equips[0], _equips[1], _equips[2]);
        MainToolkit.Instance.Request(_req,
                com.elvitix.mo.message.MessageID.SCChangeEquipRet, new MainToolkit.RecieveNetMsgBrodcast(OnChangeEquipOver));
    }

    /// <summary>
    /// On success, reselects the focused slot and, when UIStat flag 16 is set, jumps back to the
    /// previous window. On failure, shows the server error code as a message.
    /// </summary>
    void OnChangeEquipOver(int _errNum, object _ret)
    {
        if (_errNum == 0)
        {
            m_Grid.Select(m_LastFocusHandle);
            if (UIStat.HasAnyFlags(16ul))
            {
                UIStat.Instance.JumpToWindow(null, WindowActor.JumpType.forback);
            }
        }
        else
        {
            MsgCenter.ShowMessage(_errNum);
        }
    }

#endregion
    /// <summary>
    /// Stores the pending use before branching. The count is the lower of stack size and the third
    /// function parameter, e.g. stack 30 with parameter 10 gives 10. Class 8 needs function bit 17
    /// and sends a coop-box sync with no reply handler. Otherwise the first function parameter
    /// decides: five kinds send CSUseItem with id and count, hero experience opens the hero list
    /// with flag 0x800, and bloodstone opens DrawWindow.
    /// </summary>
    void UseItem(BagData.Item _item)
    {
        if (_item)
        {
            UsingItem theItem = new UsingItem();
            theItem.using_item = _item;
            theItem.using_num = Mathf.Min((int)theItem.using_item.m_BagCountUnit, theItem.using_item.m_Attribute.m_FuncParams[2]);
            theItem.temp_using_num = 0;
            DataManager.Instance.Params.SetValue<UsingItem>(USING_ITEM_KEY, theItem);

            if (_item.m_Attribute.mItemClass == 8)
            {
                if (!PlayerManager.GetInstance().HasAnyFunc((uint)1 << 17))
                {
                    MsgCenter.ShowMessage(1022, new string[0]);
                }
                else
                {
                    com.elvitix.mo.message.CSCoopBoxSync _req = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSCoopBoxSync) as com.elvitix.mo.message.CSCoopBoxSync;
                    _req.itemid = _item.m_BagItemID;
                    MainToolkit.Instance.Request(_req,
                                com.elvitix.mo.message.MessageID.SCCoopBoxSyncRet
                                );
                }
                return;
            }

            GameDefines.ItemFunction _function = (GameDefines.ItemFunction)theItem.using_item.m_Attribute.m_FuncParams[0];

            switch (_function)
            {
                case GameDefines.ItemFunction.raise_coin:
                case GameDefines.ItemFunction.raise_diamond:
                case GameDefines.ItemFunction.raise_energy:
                case GameDefines.ItemFunction.item_package:
                case GameDefines.ItemFunction.pet_package:
                    {

                        com.elvitix.mo.message.CSUseItem _req = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSUseItem) as com.elvitix.mo.message.CSUseItem;
                        com.elvitix.mo.message.ItemInfo _sumItem = new com.elvitix.mo.message.ItemInfo();
                        _sumItem.itemid = theItem.using_item.m_Attribute._ID;
                        _sumItem.count = theItem.using_num;
                        _req.item = _sumItem;
                        MainToolkit.Instance.Request(_req,
                            com.elvitix.mo.message.MessageID.SCUseItemRet,
                            new MainToolkit.RecieveNetMsgBrodcast(OnItemUsed));
                    }
                    break;
                case GameDefines.ItemFunction.raise_hero_exp:
                    {
                        UIStat.AddFlag(0x800);
                        HeroListWindow.SetNormalFilter();
						UIStat.Instance.JumpToWindow("HeroListWindow", WindowActor.JumpType.forward, this);
                    }
                    break;
                case GameDefines.ItemFunction.bloodstone:
				{
					UIStat.Instance.JumpToWindow("DrawWindow", WindowActor.JumpType.forward, this);
					break;
                    }
            }
        }
    }

    /// <summary>
    /// Shows the error code on failure. The pending entry is removed whether the request succeeded
    /// or not.
    /// </summary>
    void OnItemUsed(int _errcode, object ret_info)
    {
        if (_errcode != 0)
        {
            MsgCenter.ShowMessage(_errcode);
        }
        DataManager.Instance.Params.RemoveValue<UsingItem>(USING_ITEM_KEY);
    }

    /// <summary>
    /// Stops each of the four effects that is present and clears its reference.
    /// </summary>
    void StopStuffEffect()
    {
        if (m_StuffEffect1 != null)
        {

            m_StuffEffect1.stop();
            m_StuffEffect1 = null;
        }

        if (m_StuffEffect2 != null)
        {

            m_StuffEffect2.stop();
            m_StuffEffect2 = null;
        }

        if (m_StuffEffect3 != null)
        {

            m_StuffEffect3.stop();
            m_StuffEffect3 = null;
        }

        if (m_StuffEffect4 != null)
        {

            m_StuffEffect4.stop();
            m_StuffEffect4 = null;
        }
    }

    /// <summary>
    /// Fills the capacity template with the occupied slot count and the extended capacity. Does
    /// nothing when the label is not assigned.
    /// </summary>
    public void UpdateBagCapacity()
    {
        if (m_TxtBagCapacity)
        {
            string bagCapacity = Strings.LookUpDictionary(240101);
            UIParamsPool.InParams.Declare("bagCapacityUsed", BagData.Instance.m_SlotOccupiedNumber);
            UIParamsPool.InParams.Declare("bagCapacity", PlayerManager.GetInstance().ExtendedBagCapacity);
            m_TxtBagCapacity.text = Strings.DefaultComplateStr(bagCapacity);
        }
    }

    void BtnCleanUp_Click(GameObject _go)
    {
        BagData.Instance.Arrangement();
    }

    /// <summary>
    /// Acts only when the focused item is still the grid's selected data, then dispatches on
    /// m_MidBtnState. Equip, unequip and decompose need a real item. Decompose refuses items worn
    /// by a hero and remembers the selected slot. One-key decompose shows message 113 when
    /// DecomposeEquipments returns false. Compose needs a fragment. Gem level-up saves the slot in
    /// m_LastFocusHandle, which RepositionToGemLvUp later uses.
    /// </summary>
    void MidButton_Click(GameObject _go)
    {
        if (m_LastFocusItem != m_Grid.SelectedItemData)
        {
            return;
        }

        if (m_LastFocusItem)
        {

            BagData.Item _data = m_LastFocusItem;
            MidBtn _middle_button_state = m_MidBtnState;
            if (!_data)
            {
                return;
            }
            switch (_middle_button_state)
            {
                case MidBtn.equip:
                case MidBtn.unequip:
                    if (!_data.m_IsReal)
                        return;
                    ChangeEquipment();
                    break;
                case MidBtn.decompose:
                    {
                        if (!_data.m_IsReal)
                            return;
                        if (_data.m_BelongedHero != null)
                        {
                            MsgCenter.ShowMessageIgnoreSame(243, new string[0]);
                            return;
                        }
                        List<BagData.Item> _target_list = new List<BagData.Item>();
                        _target_list.Add(_data);

                        m_DecomposeFocus = m_Grid.LastSelected;

                        DecomposeEquipments(_target_list, false);
                        break;
                    }

                case MidBtn.onekeyDecompose:
                    {
                        m_DecomposeFocus = 0;

						if (!DecomposeEquipments(m_DecomposeList, true))
						{
							MsgCenter.ShowMessage(113, new string[0]);
						}
						break;
                    }

                case MidBtn.compose:

                    if (!_data.m_IsFragment)
                        return;
                    UpGradeWindow.m_CurrentRet = string.Empty;
                    UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Compose, _data.m_Attribute._ID, _data, false);
                    break;
                case MidBtn.equipMix:
                    if (!_data.m_IsEquip || _data.m_IsReal)
                        return;
                    UpGradeWindow.m_CurrentRet = string.Empty;
                    UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Synthesis, _data.m_Attribute._ID, _data, false);
                    break;
                case MidBtn.gemlevelup:
                    {
                        if (!_data.m_IsGem)
                            return;
                        m_LastFocusHandle = m_Grid.LastSelected;
                        UpGradeWindow.m_CurrentRet = string.Empty;
                        UIStat.Instance.JumpToWindow("UpGradeGemWindow", WindowActor.JumpType.forward, null);
                    }
                    break;
                case MidBtn.useItem:

                    UseItem(_data);
                    break;
                // Opens hero detail only when the first debris Compose row has type 1 and its
                // target is in the hero table.
                case BagWindow.MidBtn.checkHero:
                    if (!_data.m_EquipmentHeroExist)
                        return;
                    {
                        ElviTix.TableUtility.Compose _elem = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.Compose), _data.m_Attribute._HeroDebrisData[0]) as ElviTix.TableUtility.Compose;
                        if (_elem != null && _elem.m_ComposeType == 1 && HeroManager.GetInstance().m_AllHeroContent.ContainsKey(_elem.m_TargetID))
                        {
                            HeroDetailWindow.ShowHeroDetail(HeroManager.GetInstance().GetUnlockedActor(_elem.m_TargetID),
                                WindowActor.JumpType.forward);
                        }
                    }
                    break;
                // Opens "HeroRedeem" and then passes it this stack's bag item id as a string
                // message.
                case BagWindow.MidBtn.exchangeFrag:
                    UIStat.Instance.RedirectToWindow("HeroRedeem", WindowActor.JumpType.forward, _go);
                    UIStat.Instance.SendMessage("HeroRedeem", _data.m_BagItemID.ToString(), false);
                    break;
            }
        }
    }

    /// <summary>
    /// Sums bag counts, keyed by mIgnoreAdjust, for all-items entries accepted by GemLevelFilter at
    /// this item's hole level index. True once the total reaches 3. Each matching entry adds its
    /// own count, so entries with counts 2 and 1 give 3 and true.
    /// </summary>
    bool IsGemLevelUp(BagData.Item _data)
    {
		GemLevelFilter _lvuup_filter = new GemLevelFilter(_data.m_CurrHoleLvIndex);
		
        List<BagData.Item> _all_gems = Filter<BagData.Item>.FilterTargets(m_TabPageData[BT_SystemList], new Filter<BagData.Item>[] { _lvuup_filter });
        int countItemTotal = 0;
		for (int j = 0; j < _all_gems.Count; j++)
        {
             if (BagData.Instance.CountItem(_all_gems[j].m_Attribute.mIgnoreAdjust) != 0)
             {
                countItemTotal += BagData.Instance.CountItem(_all_gems[j].m_Attribute.mIgnoreAdjust);
             }
        }
        if (countItemTotal >= 3)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Acts only on a selected, matching focus item. Detail shows the skill popup when there is no
    /// suit, the suit popup when there is no skill, and otherwise one combined popup built from
    /// cleared parameters. Recast needs a real item and records ST_NAME in
    /// UpGradeWindow.m_CurrentRet before opening the recast view.
    /// </summary>
    void RightButton_Click(GameObject _go)
    {
        if (m_LastFocusItem != m_Grid.SelectedItemData || !m_LastFocusItem)
        {
            return;
        }

        switch (m_RightBtnState)
        {
            case BagWindow.RightBtn.detail:

                if (!m_LastFocusItem.m_ChildSuit)
                    EquipSkill_Click(m_EquipSkill.gameObject);
                else if (!m_LastFocusItem.m_ExclusiveSkill)
                    EquipSuit_Click(m_EquipSuit.gameObject);
                else
                {
                    string _sure_title = MainToolkit.LookUpDictionary(m_DetailTitleID);
                    string _sure_desc = MainToolkit.LookUpDictionary(m_DetailDescID);
                    UIParamsPool.InParams.Clear();
                    UIParamsPool.InParams.Declare("SkillName", m_LastFocusItem.m_ExclusiveSkillName);
                    UIParamsPool.InParams.Declare("SkillDetail", m_LastFocusItem.m_ExclusiveSkillDetail);
                    string[] _suitSkillDescs = m_LastFocusItem.m_ChildSuitDesc;
                    UIParamsPool.InParams.Declare("Suit2", _suitSkillDescs[0]);
                    UIParamsPool.InParams.Declare("Suit3", _suitSkillDescs[1]);
                    _sure_desc = Strings.DefaultComplateStr(_sure_desc);
                    ItemDetailPopup.ShowItem(_sure_title, _sure_desc, WindowActor.JumpType.popup);
                }
                break;
            case BagWindow.RightBtn.equipRecast:
                if (!m_LastFocusItem.m_IsReal)
                    return;
                UpGradeWindow.m_CurrentRet = ST_NAME;
                UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.EquipRecast, m_LastFocusItem.m_Attribute._ID, m_LastFocusItem, false);
                break;
          }
    }

    /// <summary>
    /// For levelupequip on a real item, UpGradeWindow.CheckEquipLvUp runs first. A result code of
    /// 228 shows that message. Any other result opens the equipment upgrade view.
    /// </summary>
    void LeftButton_Click(GameObject _go)
    {
        if (m_LastFocusItem != m_Grid.SelectedItemData)
        {
            return;
        }
        if (m_LastFocusItem)
        {
            BagData.Item _data = m_LastFocusItem;
            LeftBtn m_left_btn_state = m_LeftBtnState;
            if (!_data)
            {
                return;
            }
            switch (m_left_btn_state)
            {
                case LeftBtn.levelupequip:
                    if (!m_LastFocusItem.m_IsReal)
                        return;
                    UpGradeWindow.CheckEquipLvUp(_data);
                    if (UpGradeWindow.m_checkEquipsuccess == 228)
                    {
                        MsgCenter.ShowMessageIgnoreSame(228, new string[0]);
                    }
                    else
                    {
                        UpGradeWindow.m_CurrentRet = ST_NAME;
                        UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Equip, _data.m_Attribute._ID, _data, false);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Needs a non-empty list and BatchDecompose.DecomposeProcess.GetOnekeyDecompose(targets, 5) to
    /// return true. It then declares whether this is a batch and shows message 28. Returns true
    /// only when that message is shown. If not shown, the prepared decompose process is destroyed
    /// and false is returned.
    /// </summary>
    bool DecomposeEquipments(List<BagData.Item> _targets, bool _one_key)
    {
        if (null != _targets && _targets.Count > 0 && BatchDecompose.DecomposeProcess.GetOnekeyDecompose(_targets, 5))
        {
            UIParamsPool.InParams.Declare("mulDecompose", _one_key ? 1 : 0);
            if (MsgCenter.ShowMessage(28, new string[0]))
            {
                return true;
            }
            else
            {
                BatchDecompose.DecomposeProcess.Destroy();
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// For a non-equipment focus such as a fragment, uses its m_Synthesis equipment. Does nothing
    /// if neither exists, and otherwise shows the exclusive skill name and detail in a popup.
    /// </summary>
    void EquipSkill_Click(GameObject _go)
    {
        if (m_LastFocusItem != m_Grid.SelectedItemData)
        {
            return;
        }
        BagData.Item _data = m_LastFocusItem;
        if (!_data)
        {
            return;
        }
        
        if (!_data.m_IsEquip)
        {
            _data = _data.m_Synthesis;
        }   

        if (!_data)
        {
            return;
        }

        UIParamsPool.InParams.Declare("SkillName", _data.m_ExclusiveSkillName);
        UIParamsPool.InParams.Declare("SkillDetail", _data.m_ExclusiveSkillDetail);
        string _sure_title = MainToolkit.LookUpDictionary(m_SkillTitleID);
        string _sure_desc = MainToolkit.LookUpDictionary(m_SkillDescID);
        _sure_desc = Strings.DefaultComplateStr(_sure_desc);
        ItemDetailPopup.ShowItem(_sure_title, _sure_desc, WindowActor.JumpType.forward);
    }

    /// <summary>
    /// Same fallback as EquipSkill_Click. The first two suit descriptions fill the Suit2 and Suit3
    /// template parameters.
    /// </summary>
    void EquipSuit_Click(GameObject _go)
    {
        if (m_LastFocusItem != m_Grid.SelectedItemData)
        {
            return;
        }
        BagData.Item _data = m_LastFocusItem;
        if (!_data)
        {
            return;
        }

        if (!_data.m_IsEquip)
        {
            _data = _data.m_Synthesis;
        }

        if (!_data)
        {
            return;
        }
        String[] _suitSkillDescs = _data.m_ChildSuitDesc;
        UIParamsPool.InParams.Declare("Suit2", _suitSkillDescs[0]);
        UIParamsPool.InParams.Declare("Suit3", _suitSkillDescs[1]);
        string _sure_title = MainToolkit.LookUpDictionary(m_SuitTitleID);
        string _sure_desc = MainToolkit.LookUpDictionary(m_SuitDescID);
        _sure_desc = Strings.DefaultComplateStr(_sure_desc);
        ItemDetailPopup.ShowItem(_sure_title, _sure_desc, WindowActor.JumpType.forward);
    }

    /// <summary>
    /// Buttons 1 and 3 start the decompose request, and any other button does nothing. Returns true
    /// in all cases.
    /// </summary>
    bool DecomposeConfirm(int buttonID)
    {
        switch (buttonID)
        {
            case 1:
            case 3:
                StartDecompose();
                break;

            default:
                break;
        }
        return true;
    }

    /// <summary>
    /// Sends the focused item's equipment record id. The reply goes to OnDecomposeOver.
    /// </summary>
    void StartDecompose()
    {
       BagData.Item item = m_LastFocusItem;

        if (!item)
        {
            return;
        }
        com.elvitix.mo.message.CSDecompose _req = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSDecompose) as com.elvitix.mo.message.CSDecompose;
        _req.uniqid = item.m_EquipData.m_EquipDataID;
        MainToolkit.Instance.Request(_req,
                com.elvitix.mo.message.MessageID.SCDecomposeRet, new MainToolkit.RecieveNetMsgBrodcast(OnDecomposeOver));
    }

    /// <summary>
    /// On success, plays an effect on the item icon and removes the item after that effect's
    /// lifetime. Errors are shown as messages.
    /// </summary>
    void OnDecomposeOver(int errCode, object _ret)
    {

        if (errCode != 0)
        {
            MsgCenter.ShowMessage(errCode);
        }
        else
        {
            BagData.Item _all = m_LastFocusItem;

            Effect _stuffEffect = EffectManager.Instance.play(1019, null, m_ItemIcon.gameObject);
            StartCoroutine(DoDecomposeResult(_all, _stuffEffect.actLifeTime));
        }
    }

    /// <summary>
    /// After the delay, removes one of the item from the bag and shows a message whose BaseId
    /// parameter is the item's localized name.
    /// </summary>
    IEnumerator DoDecomposeResult(BagData.Item _other, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        DataManager.Instance.DataBag.UseItem(_other.m_Attribute._ID, _other, 1, false);

        MsgCenter.ShowMessage(308, new string[] { "BaseId=" + Strings.LookUpDictionary(_other.m_Attribute.mNameID) });
    }

    /// <summary>
    /// Removes the bag add and remove handlers registered by InitBag, then clears the vertex cache
    /// and interrupts pending message notifications.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        DataManager.Instance.DataBag.m_ItemAdding.Remove(new BagData.ItemNotify(this.OnAddBagItem));
        BagData.Instance.m_ItemRemove.Remove(new BagData.ItemNotify(this.OnRemoveBagItem));
        clearVertexCach();
        MsgCenter.InterruptNTF(null);
    }
#region
    /// <summary>
    /// Returns early for non-equipment or when no AffixModel row exists. The first two base
    /// attributes fill the fixed labels, named from the model's m_Fix1Att and m_Fix2Att. Other
    /// attributes are spread round-robin over the m_EquipAttOther columns: with 3 columns and 5
    /// attributes, column 0 gets the 1st and 4th, column 1 the 2nd and 5th, and column 2 the 3rd.
    /// </summary>
    void GetEquipAttrs(BagData.Item _item)
    {
        if (_item.m_Attribute.mItemClass != (int)GameDefines.ItemType.equipment)
        {
            return;
        }

        ElviTix.TableUtility.AffixModel _model = ElviTix.TableUtility.TableManager.GetInstance()
            .GetDataByKey(
            typeof(ElviTix.TableUtility.AffixModel),
            _item.m_Attribute._ID) as ElviTix.TableUtility.AffixModel;

        if (_model == null)
        {
            return;
        }

        bool _first = false;
        bool _second = false;

        foreach (BagData.EquipAttributeValue att in _item.m_EquipData.mBaseAtt.Values)
        {
            if (!_first)
            {
                _first = true;
                m_EquipAtt1Name.text = Strings.LookUpDictionary(_model.m_Fix1Att);
                m_EquipAtt1Value.text = Formatter.FormatAttValue(att._attId, (float)att._value);
                m_EquipAtt1Value.color = Formatter.AttColor(1f);
            }
            else if (!_second)
            {
                _second = true;
                m_EquipAtt2Name.text = Strings.LookUpDictionary(_model.m_Fix2Att);
                m_EquipAtt2Value.text = Formatter.FormatAttValue(att._attId, (float)att._value);
                m_EquipAtt2Value.color = Formatter.AttColor(1f);
            }
        }

        string[] _otherEquipAtts = new string[m_EquipAttOther.Length];
        int _cur_disp = 0;
        if (_otherEquipAtts.Length > 0)
        {
            foreach (BagData.EquipAttributeValue att in _item.m_EquipData.mOtherAtt.Values)
            {
                _otherEquipAtts[_cur_disp++ % _otherEquipAtts.Length] += string.Format("{0}:{1}\n",
                    Strings.LookUpDictionary((int)att._attId),
                    Formatter.FormatAttValueWithColor(att._attId, (float)att._value, 1f));

            }

            // Items that are not real add mix requirements on the coop-box tab. On other tabs they
            // replace the next column with a single dictionary line. Real items have every column
            // wrapped in a color tag closed by "[-]".
            if (!_item.m_IsReal)
            {
                if (m_LastCategory == BT_CoopBox)
                {
                    string[] temp = UnrealEquipTxt(_item);
                    for (int i = 0; i < temp.Length; i++)
                    {
                        _otherEquipAtts[_cur_disp++ % _otherEquipAtts.Length] += temp[i] + "\n";
                    }
                }
                else
                {
                    _otherEquipAtts[_cur_disp++ % _otherEquipAtts.Length] = Strings.LookUpDictionary(240142);
                }
            }
            else
            {
                for (int i = 0; i < _otherEquipAtts.Length; i++)
                {
                    _otherEquipAtts[i] = Formatter.AttColorHX(0f) + _otherEquipAtts[i] + "[-]";
                }
            }
        }
        for (int i = 0; i < _otherEquipAtts.Length; ++i)
        {
            if (m_EquipAttOther[i])
                m_EquipAttOther[i].text = _otherEquipAtts[i] != null ? _otherEquipAtts[i] : string.Empty;
        }

        // When a base attribute is missing, its label shows the model's attribute name with value
        // 0.
        if (!_first)
        {
            m_EquipAtt1Name.text = Strings.LookUpDictionary(_model.m_Fix1Att);
            m_EquipAtt1Value.text = Formatter.FormatHeroAttrAuto(_model.m_Fix1Att, "value0", new float[] { 0 });
        }

        if (!_second)
        {
            m_EquipAtt2Name.text = Strings.LookUpDictionary(_model.m_Fix2Att);
            m_EquipAtt2Value.text = Formatter.FormatHeroAttrAuto(_model.m_Fix2Att, "value0", new float[] { 0 });
        }
    }

    /// <summary>
    /// Repeats one block for holes 0, 1 and 2 while m_BtnGem is long enough. A hole color of 0
    /// hides the button. A filled hole shows its gem icon and the attribute at index job_type minus
    /// one, and job_type is also passed as the growth argument. An empty hole shows a placeholder
    /// text. Afterwards, the buttons' parent is re-centered if any button is active.
    /// </summary>
    void GetGemEquipMsg(BagData.Item _wearingItem)
    {
        ElviTix.TableUtility.AffixModel _model = ElviTix.TableUtility.TableManager.GetInstance()
            .GetDataByKey(
            typeof(ElviTix.TableUtility.AffixModel),
            _wearingItem.m_Attribute._ID) as ElviTix.TableUtility.AffixModel;

        if (_model == null)
        {
            return;
        }
        int j = 0;
        if (j >= 0 && j < m_BtnGem.Length)
        {
            if (_model.m_GemHolesColor[j] != 0)
            {
                m_BtnGem[j].gameObject.SetActive(true);
                m_BtnGem[j].m_isEnable = true;
                m_BtnGem[j].m_SubIcon.gameObject.SetActive(true);
                m_BtnGem[j].m_SubIcon.color = Formatter.GemColor(_model.m_GemHolesColor[j]);

                if (_wearingItem.m_EquipData.m_gemHoleAttr[j] != null)
                {
                    m_BtnGem[j].m_Icon.gameObject.SetActive(true);
                    m_BtnGem[j].m_icon = _wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIconName;
                    GHelper.setSprite(m_BtnGem[j].m_Icon, _wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIconName);

                    ElviTix.TableUtility.TableGem _gemTableAttr = ElviTix.TableUtility.TableManager.GetInstance()
                        .GetData<ElviTix.TableUtility.TableGem>(_wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIgnoreAdjust);

                    m_BtnGem[j].m_Label.text = string.Format("[ff2850]{0}\n+{1}",
                        Strings.LookUpDictionary(_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1]),
                        Formatter.FormatAttValue((HeroAttType)_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1],
                        ActorData.GetGrowAttributeValue((HeroAttType)_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1], _gemTableAttr.m_EquipAttrSpeed[(int)_wearingItem.m_EquipData.job_type - 1], (int)_wearingItem.m_EquipData.job_type)));
                }
                else
                {
                    m_BtnGem[j].m_Icon.gameObject.SetActive(false);
                    m_BtnGem[j].m_Label.text = string.Format("[fdfab0]{0}", MainToolkit.LookUpDictionary(120332));
                }
            }
            else
            {
                m_BtnGem[j].m_isEnable = false;
                m_BtnGem[j].gameObject.SetActive(false);
            }
        }


        ++j;
        if (j >= 0 && j < m_BtnGem.Length)
        {
            if (_model.m_GemHolesColor[j] != 0)
            {
                m_BtnGem[j].gameObject.SetActive(true);
                m_BtnGem[j].m_isEnable = true;
                m_BtnGem[j].m_SubIcon.gameObject.SetActive(true);
                m_BtnGem[j].m_SubIcon.color = Formatter.GemColor(_model.m_GemHolesColor[j]);

                if (_wearingItem.m_EquipData.m_gemHoleAttr[j] != null)
                {
                    m_BtnGem[j].m_Icon.gameObject.SetActive(true);
                    m_BtnGem[j].m_icon = _wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIconName;
                    GHelper.setSprite(m_BtnGem[j].m_Icon, _wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIconName);

                    ElviTix.TableUtility.TableGem _gemTableAttr = ElviTix.TableUtility.TableManager.GetInstance()
                        .GetData<ElviTix.TableUtility.TableGem>(_wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIgnoreAdjust);

                    m_BtnGem[j].m_Label.text = string.Format("[ff2850]{0}\n+{1}",
                        Strings.LookUpDictionary(_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1]),
                        Formatter.FormatAttValue((HeroAttType)_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1],
                        ActorData.GetGrowAttributeValue((HeroAttType)_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1], _gemTableAttr.m_EquipAttrSpeed[(int)_wearingItem.m_EquipData.job_type - 1], (int)_wearingItem.m_EquipData.job_type)));
                }
                else
                {
                    m_BtnGem[j].m_Icon.gameObject.SetActive(false);
                    m_BtnGem[j].m_Label.text = string.Format("[fdfab0]{0}", MainToolkit.LookUpDictionary(120332));
                }
            }
            else
            {
                m_BtnGem[j].m_isEnable = false;
                m_BtnGem[j].gameObject.SetActive(false);
            }
        }
        ++j;
        if (j >= 0 && j < m_BtnGem.Length)
        {
            if (_model.m_GemHolesColor[j] != 0)
            {
                m_BtnGem[j].gameObject.SetActive(true);
                m_BtnGem[j].m_isEnable = true;
                m_BtnGem[j].m_SubIcon.gameObject.SetActive(true);
                m_BtnGem[j].m_SubIcon.color = Formatter.GemColor(_model.m_GemHolesColor[j]);

                if (_wearingItem.m_EquipData.m_gemHoleAttr[j] != null)
                {
                    m_BtnGem[j].m_Icon.gameObject.SetActive(true);
                    m_BtnGem[j].m_icon = _wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIconName;
                    GHelper.setSprite(m_BtnGem[j].m_Icon, _wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIconName);

                    ElviTix.TableUtility.TableGem _gemTableAttr = ElviTix.TableUtility.TableManager.GetInstance()
                        .GetData<ElviTix.TableUtility.TableGem>(_wearingItem.m_EquipData.m_gemHoleAttr[j].m_Attribute.mIgnoreAdjust);

                    m_BtnGem[j].m_Label.text = string.Format("[ff2850]{0}\n+{1}",
                        Strings.LookUpDictionary(_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1]),
                        Formatter.FormatAttValue((HeroAttType)_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1],
                        ActorData.GetGrowAttributeValue((HeroAttType)_gemTableAttr.m_EquipAttr[(int)_wearingItem.m_EquipData.job_type - 1], _gemTableAttr.m_EquipAttrSpeed[(int)_wearingItem.m_EquipData.job_type - 1], (int)_wearingItem.m_EquipData.job_type)));
                }
                else
                {
                    m_BtnGem[j].m_Icon.gameObject.SetActive(false);
                    m_BtnGem[j].m_Label.text = string.Format("[fdfab0]{0}", MainToolkit.LookUpDictionary(120332));
                }

            }
            else
            {
                m_BtnGem[j].m_isEnable = false;
                m_BtnGem[j].gameObject.SetActive(false);
            }
        }

        bool _hasActiveGem = false;
        for (int i = 0; i < m_BtnGem.Length; i++)
        {
            if (m_BtnGem[i].gameObject.activeSelf)
                _hasActiveGem = true;
        }
        if (_hasActiveGem)
        {
            // j is 2 at this point, so the CenterChildren is taken from the parent of the third
            // gem button.
            CenterChildren _map = m_BtnGem[j].transform.parent.GetComponent<CenterChildren>();
            if (_map)
                _map.reCenter();
        }
    }

    /// <summary>
    /// Builds one line per mix requirement. A missing component shows 0/1. A component that exists
    /// shows its level in one color when GetItemHasLvCount returns true, and otherwise its level
    /// against the player's level in another color.
    /// </summary>
    private string[] UnrealEquipTxt(BagData.Item _item)
    {
        ElviTix.TableUtility.EquipmentMix _equipMix = _item.m_EquipData.m_MixData;
        bool needed_item_exist = false;
        int needed_item_hero_lv = 0;
        string[] UnrealEquiptxt = new string[_equipMix.needEquipment.Length];
        for (int index = 0; index < _equipMix.needEquipment.Length; index++)
        {
            bool i = UpGradeWindow.GetItemHasLvCount(_equipMix.mItemID[index], (int)PlayerManager.GetInstance().Level, out needed_item_exist, out needed_item_hero_lv);
            if (!needed_item_exist)
            {
                UnrealEquiptxt[index] = string.Format("{0} [f3586e]{1}/{2}[-]",
                    MainToolkit.FoundItemName(_equipMix.mItemID[index]), 0, 1);
            }
            else
            {
                if (i)
                {
                    UnrealEquiptxt[index] = string.Format("{0} [14ff99]Lv{1}[-]",
                        MainToolkit.FoundItemName(_equipMix.mItemID[index]), needed_item_hero_lv);
                }
                else
                {
                    UnrealEquiptxt[index] = string.Format("{0} [f3586e]Lv{1}/Lv{2}[-]",
                        MainToolkit.FoundItemName(_equipMix.mItemID[index]), needed_item_hero_lv, PlayerManager.GetInstance().Level);
                }
            }

        }
        return UnrealEquiptxt;
    }
#endregion

    /// <summary>
    /// Opens the special tab, waits until the grid is ready and contains cur_lastitem, then scrolls
    /// to and selects that slot and marks the window initialized.
    /// </summary>
    IEnumerator UpdateInfo(BagData.Item cur_lastitem)
    {
        m_TabToggleFilter.m_equiplv_index = BT_Special;
        SelectPage(BT_Special, true);

        if (m_TabPages)
            m_TabPages.repositionNow = true;

        while (!(m_Grid.IsInited && m_Grid.FindActiveDataIndex(cur_lastitem) != -1))
        {
			yield return null;
		}

        int t_target_slot = 0;
        if (cur_lastitem)
        {
            int _nexttarget_slot = m_Grid.FindActiveDataIndex(cur_lastitem);
            if (_nexttarget_slot >= 0)
                t_target_slot = _nexttarget_slot;
        }

        m_LastFocusHandle = t_target_slot;
        m_Grid.SpringItemToVisible(t_target_slot, 10f);

        while (!m_Grid.IsInited)
        {
            yield return null;
        }
        m_Grid.SelectLater(t_target_slot);
        m_Inited = true;
    }

    /// <summary>
    /// Hole numbers are 1-based here. With function 0x1000 closed, shows message 211 naming the
    /// dungeon from the function-open row, if one is found. A filled hole shows reward info for its
    /// gem. An empty hole builds item-source paths from the ids in const row 136, tagged with the
    /// hole's color.
    /// </summary>
    void m_GemItemBtn_Click(GameObject _go)
    {
        int _hole = -1;
        for (int i = 0; i < m_BtnGem.Length; i++)
        {
            if (m_BtnGem[i] && m_BtnGem[i].gameObject == _go)
            {
                _hole = i + 1;
                break;
            }
        }
        if (_hole < 0)
            return;

        BagData.Item _data = m_LastFocusItem;
        if (!_data)
            return;

        if (!PlayerManager.GetInstance().HasAnyFunc(0x1000))
        {
            ElviTix.TableUtility.FunctionOpen _open = MainToolkit.FoundFuncIDCondition(0x1000);
            if (_open != null)
            {
                ElviTix.TableUtility.DungeonSchedule _dungeon = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>(_open._ID);
                if (_dungeon != null)
                {
                    UIParamsPool.InParams.Declare("fbName", Strings.LookUpDictionary(_dungeon.m_NameID));
                    MsgCenter.ShowMessageIgnoreSame(211, new string[0]);
                    return;
                }
            }
        }

        ElviTix.TableUtility.AffixModel _model = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.AffixModel>(_data.m_Attribute.mIgnoreAdjust);
        if (_data.m_EquipData.m_gemHoleAttr[_hole - 1] != null)
        {
            m_SelectedGem = _data.m_EquipData.m_gemHoleAttr[_hole - 1];
            ItemBase _gem_base = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(m_SelectedGem.m_Attribute._ID);
            RuinsShowReward _show = NGUITools.AddMissingComponent<RuinsShowReward>(m_BtnGem[_hole - 1].gameObject);
            if (null != _show)
            {
                _show.ShowRewardInfo(TaskReward.NewReward(_gem_base._ID, 0));
            }
            return;
        }

        BagData.Item _gem_item = new BagData.Item(753);
        ElviTix.TableUtility.ConstDefinition _const = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ConstDefinition>(136);
        if (_const == null)
            return;

        int[] _path_ids = GHelper.toIntArray(_const.m_Value);
        ItemPathWindow.SrcInfo _src = new ItemPathWindow.SrcInfo(_gem_item);
        _src.m_GemColor = _model.m_GemHolesColor[_hole - 1];
        List<ItemPathWindow.LeadPathExecutor> _paths = new List<ItemPathWindow.LeadPathExecutor>();
        for (int i = 0; i < _path_ids.Length; i++)
        {
            ItemPathWindow.LeadPathExecutor _path = new ItemPathWindow.LeadPathExecutor(_path_ids[i], _src);
            _paths.Add(_path);
        }
        ItemPathWindow.ShowPath(_paths, WindowActor.JumpType.forward, null);
    }

    /// <summary>
    /// Sort used while a guide runs. Items with bag item id 1017 go first and nulls go last.
    /// Example: left 1017 and right another id gives -1. Two 1017 entries give 0. All other pairs
    /// use BagItemCompare.
    /// </summary>
    public class GuideCompare : BagItemCompare
    {
        public override int Compare(object left, object right)
        {
            if (null == left || null == right)
            {
                return (null == left) ? 1 : -1;
            }
            BagData.Item leftValue = left as BagData.Item;
            BagData.Item rightValue = right as BagData.Item;
            if (leftValue.m_BagItemID == 1017)
            {
                return (leftValue.m_BagItemID == rightValue.m_BagItemID) ? 0 : -1;
            }
            if (rightValue.m_BagItemID == 1017)
            {
                return 1;
            }
            return base.Compare(left, right);
        }
    }

    /// <summary>
    /// Puts the updated equipment into its grid cell, if that cell is present, and refreshes the
    /// detail panel when that cell is the selected one.
    /// </summary>
    public void NotifyEquipUpdate(BagData.Item equip)
    {
        if (!equip)
            return;
        int the_index = m_Grid.FindActiveDataIndex(equip);
        if (the_index >= 0)
        {
            BagSlotItem _item = m_Grid.GetItem(the_index) as BagSlotItem;
            if (_item)
                _item.m_Data = equip;
            if (the_index == m_Grid.LastSelected)
                UpdateRightContent();
        }
    }


    /// <summary>
    /// Requires function 0x1000. Collects gems with GemFilter(0), then for each hero in the hero
    /// manager's bag set checks every worn item's holes. Returns true as soon as an empty hole with
    /// a non-zero color has at least one gem matching that color.
    /// </summary>
    public static bool IsCanInsetGem()
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(0x1000))
            return false;
        List<BagData.Item> items = new List<BagData.Item>();
        foreach (List<BagData.Item> itemlist in DataManager.Instance.DataBag.m_Content.Values)
        {
            items.AddRange(itemlist);
        }
        List<BagData.Item> egems = null;
        GemFilter _gemFilter2 = new GemFilter(0);
        egems = Filter<BagData.Item>.FilterTargets(items, new Filter<BagData.Item>[] { _gemFilter2 });
        foreach (ActorData _upmem in HeroManager.GetInstance().m_AllHeroContent.Values)
        {
            if (!HeroManager.GetInstance().bag.Contains(_upmem.m_ActorID))
                continue;
            foreach (BagData.Item i in _upmem.m_BodyEquip)
            {
                if (i != null)
                {
                    for (int j = 0; j < i.m_EquipData.m_Affix.m_GemHolesColor.Length; j++)
                    {
                        if (i.m_EquipData.m_gemHoleAttr[j] == null
                            && i.m_EquipData.m_Affix.m_GemHolesColor[j] != 0)
                        {
                            GemFilter filter = new GemFilter(i.m_EquipData.m_Affix.m_GemHolesColor[j]);
                            List<BagData.Item> selectedgem = Filter<BagData.Item>.FilterTargets(egems, new Filter<BagData.Item>[] { filter });
                            if (selectedgem.Count != 0)
                                return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Requires function 0x800. Returns true at the first item worn by a hero in the bag set for
    /// which EquipRecast.CheckAnyEquipRecast(item, true) is true, and false otherwise.
    /// </summary>
    public static bool IsCanEquipRecast()
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(0x800))
            return false;
        bool include = false;
        foreach (ActorData _upmem in HeroManager.GetInstance().m_AllHeroContent.Values)
        {
            if (!HeroManager.GetInstance().bag.Contains(_upmem.m_ActorID))
                continue;
            for (int i = 0; i < _upmem.m_BodyEquip.Length; i++)
            {
                if (_upmem.m_BodyEquip[i] != null)
                {
                    include = EquipRecast.CheckAnyEquipRecast(_upmem.m_BodyEquip[i],true);
                    if (include)
                        return true;
                }
            }
        }
        return false;
    }
}
