/*
 * Lists the visible operating-activity groups in a RealTimeGrid and shows the selected group's
 * custom detail prefab beside it. Start registers two schema listeners and fills the grid through
 * VisibleFilter and SortIndex around a fixed separator row. It then selects the remembered default
 * group or the first row. OnActStateChanged and OnDailyReload keep the rows in step with the
 * manager afterwards. The default group id lives in UIStat under one key: it is written on
 * selection or by a message, and cleared by the close button. DisplayHeroReward overlays a single
 * hero card above the window.
 */
using System.Collections.Generic;
using UnityEngine;


public class ActivityWindow : WindowActor
{
    public const string sCacheKey = "ActivityWindow";
    public override string CacheKey { get { return sCacheKey; } }
    // This window's panel depth, above which its cards are placed.
    int _baseDepth { get { return _topLayer; } }
    public RealTimeGrid m_rectGrid;
    public Transform m_detailsTrans;
    public ButtonAgent m_closeThisAgent;

    [SerializeField]
    private int _defType = 0;

    string m_sCurrentDetailView;
    TOperateActView m_currentDetailView;
    bool m_bStarted;
    
    VisibleFilter m_filter = new VisibleFilter();

    /// <summary>
    /// Decides whether a group gets a row. Group id 1 never shows, nor do groups without a usable
    /// prefab or marked ignored. Bit 1 of mDispCond hides groups whose done count reaches mCount,
    /// and one-key-all groups with any done child. Bit 2 hides groups outside their open time.
    /// </summary>
    class VisibleFilter : IFilter<OperateActivityGroup>
    {
        public bool FilterTarget(OperateActivityGroup group)
        {
            if (group == null)
                return false;
            if (group.mId == 1)
                return false;
                        
            if (!HasPrefabVisual(group) || group.mIgnore)
                return false;

            int iComplishNum = group.ChildCountOfState(TaskState.done);

            if ((group.mDispCond & 1) != 0)
            {
                if (iComplishNum == group.mCount)
                    return false;
                if (group.mIsOneKeyAll && iComplishNum > 0)
                    return false;
            }

            if ((group.mDispCond & 2) != 0)
            {
                if (!group.mInOpenTime)
                    return false;
            }

            return true;
        }
    }

    protected override void OnRecievedMsg(string recvmsg)
    {
        int outGroupId;

        // Non-numeric messages are ignored. Before Start has run the grid is still empty, so the
        // id is only stored and Start picks it up as the default selection.
        if (int.TryParse(recvmsg, out outGroupId))
        {
            OperateActivityGroup group = OperateActivityManager.Instance.FindGroup(outGroupId);
            if (group == null)
                return;

            if (m_bStarted)
                m_rectGrid.SelectDataLater(group, 10);
            else
                SaveDefaultGroup(true, outGroupId);
        }
    }
    void SaveDefaultGroup(bool bEnable, int iGroupId)
    {
        if (bEnable)
            UIStat.Instance.SetValue("actWin.defaultGroup", iGroupId);
        else
            UIStat.Instance.RemoveValueByName("actWin.defaultGroup");
    }
    int DefaultGroupId
    {
        get { return UIStat.Instance.GetValue<int>("actWin.defaultGroup"); }
    }
    protected override bool OnCloseThisClick()
    {
        SaveDefaultGroup(false, 0);
        return true;
    }

    protected override void Start()
    {
        base.Start();

        // Each listener added here is removed in OnDestroy with the same schema event number.
        OperateActivityManager.Instance.schema.AddEventListener( OnDailyReload, 6 );
        OperateActivityManager.Instance.schema.AddEventListener( OnActStateChanged, 4 );

        List<OperateActivityGroup> groupList =
            OperateActivityManager.Instance.FindGroups(null);

        m_rectGrid.m_onItemSelect = OnActGroupSelected;
        m_rectGrid.SetDefaultCompare(true);
        // The separator gets an integer key from SortIndexOfSeparate, so it is ordered against
        // group rows by the same kind of key.
        m_rectGrid.AddItem("separate", null, SortIndexOfSeparate(), null, null, 1, false, false);

        OperateActivityGroup theSelectedOne = null;
        int iDefaultGroupId = DefaultGroupId;

        for (int i = 0; i < groupList.Count; i++)
        {
            OperateActivityGroup theGroup = groupList[i];

            if (!m_filter.FilterTarget(theGroup))
                continue;

            m_rectGrid.AddItem("oag" + theGroup.mId, theGroup, SortIndex(theGroup), 
                SetActGroup, null, 0, true, false);

            // The remembered id is only honored when that group passes the filter; otherwise row 0
            // is selected.
            if (theGroup.mId == iDefaultGroupId)
                theSelectedOne = theGroup;
        }
        m_rectGrid.Reposition(false, true);

        if (theSelectedOne != null)
            m_rectGrid.SelectDataLater(theSelectedOne, 10);
        else
            m_rectGrid.SelectLater(0);
                
        m_bStarted = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        OperateActivityManager.Instance.schema.RemoveEventListener( OnActStateChanged, 4 );
        OperateActivityManager.Instance.schema.RemoveEventListener( OnDailyReload, 6 );
        m_dcCard = null;
        _uiDCCard = null;
        MsgCenter.InterruptNTF(null);
    }
    int SortIndexOfSeparate()
    {
        // Equals 2 << 24, the key of completion level 2 with all lower bytes zero, so the
        // separator sits at the start of the band for groups that are not one-key-all.
        return 33554432;
    }
    int SortIndex(OperateActivityGroup group)
    {
        if (group == null)
            return int.MaxValue;

        // Packs a key into four bytes. The top byte is the completion level: one-key-all groups
        // get 0, others 2, plus 1 when done reaches mCount. Next come 255 minus the complish
        // count, 255 minus the doing count, then mId. Example: a fully done group that is not
        // one-key-all, with 2 complish, 1 doing and id 7, gives (3<<24)|(253<<16)|(254<<8)|7 =
        // 66977287.
        int iComplishLevel = group.IsOneKeyAll ? 0 : 2;

        iComplishLevel |=
            (group.ChildCountOfState(TaskState.done) >= group.mCount)
                ? 1 : 0;

        int iComplishLevelMask = 0;

        iComplishLevelMask |= iComplishLevel;
        iComplishLevelMask <<= 8;
        iComplishLevelMask |= 255 - group.ChildCountOfState(TaskState.complish);
        iComplishLevelMask <<= 8;
        iComplishLevelMask |= 255 - group.ChildCountOfState(TaskState.doing);
        iComplishLevelMask <<= 8;
        iComplishLevelMask |= group.mId;
        return iComplishLevelMask;
    }
    void SetActGroup(uint frame, int index, GridItem gridItem, object data, bool IsTouchHint)
    {
        ActivityShortInfo shortInfo = gridItem as ActivityShortInfo;
        if (!shortInfo)
            return;

        shortInfo.m_group = data as OperateActivityGroup;

        // When the row being bound is the selected one, the detail view is rebuilt from the new
        // data.
        if (index == m_rectGrid.curSelectedIndex)
            OnActGroupSelected(index);
    }

    // 用动画效果从当前位置变化到最开始处查看下一页面。
    public void SpringDetailToBegin(float iDuring)
    {
        // Resizes the detail view's box collider to its widget bounds. It then treats the content
        // as one clip height tall from its top edge, so the constrain offset moves the panel to
        // show the top of the content.
        Bounds totalBounds = NGUIMath.CalculateRelativeWidgetBounds(m_currentDetailView.transform);

        BoxCollider holderCollider = m_currentDetailView.collider as BoxCollider;
        if (holderCollider)
        {
            holderCollider.center = totalBounds.center;
            holderCollider.size = totalBounds.size;
        }

        Vector3 _max = totalBounds.max;
        Vector3 _min = totalBounds.min;

        UIPanel holderPanel = m_detailsTrans.GetComponent<UIPanel>();

        _min.y = _max.y - holderPanel.clipRange.w;

        Vector3 vConstrainOffset = holderPanel.CalculateConstrainOffset(new Vector2(_min.x, _min.y), new Vector2(_max.x, _max.y));

        SpringPanel.Begin(holderPanel.gameObject, holderPanel.transform.localPosition + vConstrainOffset, iDuring);
    }

    void OnActGroupSelected(int itemIndex)
    {
        ActivityShortInfo act = m_rectGrid.selectItem as ActivityShortInfo;
        if (!act)
            return;

        act.Select();

        if (act.m_group == null)
            return;

        // Groups without a custom prefab are still highlighted, but they change neither the detail
        // view nor the remembered default.
        if (!act.m_group.mStyleCustomPrefab)
            return;

        SaveDefaultGroup(true, act.m_group.mId);

        string sPrefab = act.m_group.mPrefabName;

        // The prefab is reloaded only when the name changes or the previous view was destroyed; an
        // empty name keeps whatever view is already shown.
        if (sPrefab != m_sCurrentDetailView || !m_currentDetailView)
        {
            if (!string.IsNullOrEmpty(sPrefab))
            {
                if (m_currentDetailView)
                {
                    GameObject.Destroy(m_currentDetailView.gameObject);
                    m_currentDetailView = null;
                }

                m_sCurrentDetailView = sPrefab;
                Object vo = ResManager.Instance.loadAssetSync(sPrefab, ResManager.ResideType.None);
                GameObject goDetail = ComponentToolkit.Instantiate(m_detailsTrans, "actDetail", vo);
                m_currentDetailView = goDetail.GetComponent<TOperateActView>();
            }
        }

        if (m_currentDetailView)
        {
            // The view is handed this window and the group on every selection, even when the
            // prefab was reused.
            m_currentDetailView.m_uiScrollView = this;
            m_currentDetailView.SetActivity(act.m_group);            
        }

        TipView.TipCondition tipCondi = TipView.TipManager.GetTipCondition("ActivityTips");
        if (tipCondi != null)
            tipCondi.TouchThis(act.m_group.mId);
    }

    public static bool HasPrefabVisual(OperateActivityGroup group)
    {
        if (group == null)
            return false;

        if ( !group.mStyleCustomPrefab )
            return false;

        // A prefab name made only of two double-quote characters counts as empty.
        return !string.IsNullOrEmpty(group.mPrefabName) && group.mPrefabName != "\"\"";
    }

    void OnActStateChanged(int nSchemaID, object who, params object[] args)
    {
        TOperateActivity actTask = who as TOperateActivity;
        if (actTask == null || actTask.OwnerGroup == null)
            return;

        // A group that no longer passes the filter loses its row, and selection moves to row 0
        // only if a row was actually removed. Otherwise an existing row is re-sorted or a new one
        // is inserted.
        if ( !m_filter.FilterTarget(actTask.OwnerGroup) )
        {
            if (m_rectGrid.RemoveItemByData(actTask.OwnerGroup, false))
                m_rectGrid.SelectLater(0);
        }
        else if (m_rectGrid.WillDataBeLoaded(actTask.OwnerGroup))
        {
            m_rectGrid.UpdateItemByData( actTask.OwnerGroup, SortIndex(actTask.OwnerGroup) );
        }
        else
        {
            m_rectGrid.InsertItem("oag" + actTask.OwnerGroup.mId, actTask.OwnerGroup, SortIndex(actTask.OwnerGroup), SetActGroup, null, 0, false, true);
        }
    }

    SpecialDrawCard m_dcCard;
    Object _uiDCCard;

    public void DisplayHeroReward(ActorData heroSpr)
    {
        // Only one hero card exists at a time; a call while m_dcCard is alive is ignored. The
        // prefab is loaded once and kept in _uiDCCard.
        if (heroSpr == null || m_dcCard)
            return;

        if (!_uiDCCard)
        {
            _uiDCCard = ResManager.Instance.loadAssetSync("UI/UI_DrawShow", ResManager.ResideType.None);
        }

        if (!_uiDCCard) return;

        GameObject goCard = ComponentToolkit.Instantiate(transform, "hero", _uiDCCard);
        m_dcCard = goCard.GetComponent<SpecialDrawCard>();

        PanelLayer panelLayer = new PanelLayer(goCard.transform);
        // One above the window's depth so the card draws over it.
        panelLayer.SetPanelDepth(_baseDepth + 1);

        m_dcCard.Display(heroSpr);
    }

    void OnDailyReload( int nSchemaID, object who, params object[] args )
    {
        // Walks backwards so removing row i does not shift the rows still to be visited. Each
        // row's data is swapped for the manager's current instance of the same id. If FindGroup
        // returns null, the filter rejects it and the row is removed.
        for (int i = m_rectGrid.itemCount - 1; i >= 0; i--)
        {
            RealTimeGrid.ItemInfo item = m_rectGrid.GetItemInfo(i);

            OperateActivityGroup group = item.data as OperateActivityGroup;
            if (group == null)
                continue;

            OperateActivityGroup latest_group =
                OperateActivityManager.Instance.FindGroup(group.mId);

            if ( m_filter.FilterTarget(latest_group) )
            {
                m_rectGrid.ReplaceActiveData(i, latest_group);
            }
            else
            {
                m_rectGrid.RemoveActiveItem(i, false);
                if ( m_rectGrid.curSelectedIndex == i )
                    m_rectGrid.SelectLater(0);
            }
        }
    }
}
