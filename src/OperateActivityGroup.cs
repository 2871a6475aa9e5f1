/*
 * Wraps one server group record. Update turns its millisecond start and end stamps into a
 * TimeRange and parses its condition text into an ExpressionTree. The manager then adds the
 * group's activities as children through AddChild. Callers ask whether the current time lies in
 * the range, whether the group is out of date, and whether its level and expression conditions
 * hold. The group also counts its children by state and forwards reload and cycle calls to every
 * child. Many read-only properties return the same few values under other names, so each read of
 * those names recomputes time checks or conditions.
 */
using System;
using com.elvitix.mo.message;
using com.elvitix.mo.message.converter;
using System.Collections;
using System.Collections.Generic;
using expression.fundation;
using expression.fundation.tools;

// 运营活动分组
// 1.对应后台的分组实体
public class OperateActivityGroup
{
    /// 活动的原始数据
    private OperateActGroup m_data;
    /// 运营活动分组
    private TimeRange m_timeRange;
    /// 分组活动链表
    private List<TOperateActivity> m_children = null;
    /// 条件表达式
    private ExpressionTree m_conditionTree;
    /// 时间循环
    private TimeCycle m_cycle;
    /// 是否为满血状态
    private bool m_showCurrentStatus;

    /// <summary>
    /// Every field is set through Update, so a group built here and a group refreshed later go
    /// through the same steps.
    /// </summary>
    public OperateActivityGroup( OperateActGroup data )
    {
        Update( data );
    }

    /// <summary>
    /// Holds the server's cycle value cast to TimeCycle. The TimeRange itself is built with
    /// TimeCycle.none.
    /// </summary>
    public TimeCycle cycle
    {
        get{return m_cycle;}
        private set{m_cycle = value;}
    }

    public bool showCurrentStatus
    {
        get{return m_showCurrentStatus;}
        private set{m_showCurrentStatus = value;}
    }

    /// <summary>
    /// Accepts only an activity whose groupType equals this group's. A duplicate is not added again
    /// but still returns true, so true means the child is in the group afterwards. The list is
    /// created on the first add.
    /// </summary>
    public bool AddChild( TOperateActivity child )
    {
        if ( child == null || child.groupType != groupType )
            return false;

        if ( m_children == null )
        {
            m_children = new List<TOperateActivity>();
            m_children.Add(child);
        }
        else if( !m_children.Contains( child ))
        {
            m_children.Add(child);
        }
        
        return true;
    }

    /// <summary>
    /// Any index before the first child is added, or outside the list, gives null.
    /// </summary>
    public TOperateActivity ChildAt ( int index )
    {
        if ( m_children == null || index < 0 || index >= m_children.Count )
            return null;
        return m_children[index];
    }

    /// <summary>
    /// Appends the matching children to result in insertion order without clearing it first. A null
    /// filter takes every child.
    /// </summary>
    public void FindChildren ( ICollection<TOperateActivity> result, IFilter<TOperateActivity> filter )
    {
        if ( result == null || m_children == null || m_children.Count == 0 )
            return;

        for ( int i = 0 ; i < m_children.Count ; i++ )
        {
            TOperateActivity item = m_children[i];
            if ( filter == null || filter.FilterTarget( item ) )
            {
                result.Add( item );
            }
        }
    }

    // 活动总量
    public int childCount
    {
        get{ return ( m_children != null ) ? m_children.Count : 0; }
    }

    // 统计对应状态的个数
    public int ChildCountOfState ( TaskState st )
    {
        if ( m_children == null )
            return 0;

        int cnt = 0;
        for ( int i = m_children.Count - 1 ; i >= 0 ; i-- )
        {
            TOperateActivity opAct = m_children[i];
            if ( opAct.state == st )
                ++cnt;
        }

        return cnt;
    }

    // 统计对应状态之后的状态的总数
    public int ChildCountSinceState ( TaskState st )
    {
        if ( m_children == null )
            return 0;

        int cnt = 0;
        for ( int i = m_children.Count - 1 ; i >= 0 ; i-- )
        {
            TOperateActivity opAct = m_children[i];
            if ( (int)opAct.state >= (int)st )
                ++cnt;
        }

        return cnt;
    }

    public void Update( OperateActGroup data )
    {
        m_data = data;

        cycle = (TimeCycle)data.cycle;
        // The configured value is divided by 60 to give the period passed to TimeRange. For
        // example, 1800 gives 30.
        int anti_gm_sec = MainToolkit.ConstInteger(25);
        float period = anti_gm_sec/60f;

        // A stamp of zero or less means unbounded, so the start becomes DateTime.MinValue or the
        // end becomes DateTime.MaxValue and the range stays open on that side.
        DateTime startTime  
            = ( data.groupStartTime <= 0 ) 
            ? DateTime.MinValue : JDateTime.MillisecondsToLocalTime(data.groupStartTime);

        DateTime endTime    
            = ( data.groupEndTime <= 0 ) 
            ? DateTime.MaxValue : JDateTime.MillisecondsToLocalTime(data.groupEndTime);

        // The local stamps describe the first window and follow the same rule: zero or less means
        // unset.
        DateTime firstStarTime    
            = ( data.localGroupStartTime <= 0 ) 
            ? DateTime.MinValue : JDateTime.MillisecondsToLocalTime( data.localGroupStartTime );

        DateTime firstEndTime
            = ( data.localGroupEndTime <= 0 ) 
            ? DateTime.MaxValue : JDateTime.MillisecondsToLocalTime( data.localGroupEndTime );

        float localDurationHours, firstTimeSpanHours;
        // localDurationHours is the length of the first window, or -1 when no local end is set.
        // For example, a local window from 10:00 to 16:00 gives 6.
        if ( data.localGroupEndTime > 0 )
        {
            TimeSpan durationTime
                = firstEndTime - firstStarTime;
            localDurationHours  = (float)durationTime.TotalHours;
        }
        else
        {
            localDurationHours = -1f;
        }

        {
            // When there is no local start, the span is 0.
            firstTimeSpanHours = ( data.localGroupStartTime > 0 ) ? (float)(firstStarTime-startTime).TotalHours : 0f;
        }
        // The range gets the period, the overall bounds, the first window's offset from the group
        // start and its duration. For example, a group start of 08:00 with a local start of 14:00
        // gives an offset of 6 hours.
        m_timeRange 
            = new TimeRange( period, startTime, endTime, firstTimeSpanHours, localDurationHours, TimeCycle.none );

        // 构建表达式
        if ( data == null || string.IsNullOrEmpty( data.mExpression ) )
        {
            m_conditionTree = null;
        }
        else
        {
            // The tree is parsed once here and evaluated on every read of openCondition, so its
            // value follows the current task data.
            m_conditionTree  = TaskDataProvider.instance.parser.buildExpressionTree( data.mExpression );
        }

        m_showCurrentStatus = data.groupType == 20;
    }

    // The group's values under the names callers use.
    public int ChildLength { get { return childCount; } }
    public int mCount { get { return childCount; } }
    public int groupId { get { return groupType; } }
    public int mId { get { return groupType; } }
    public int m_GroupId { get { return groupType; } }
    public int type { get { return groupType; } }
    public int ActivityKindID { get { return groupType; } }
    public string title { get { return name; } }
    public string m_GroupTitle { get { return name; } }
    public TimeRange Range { get { return timeRange; } }
    public TimeRange time { get { return timeRange; } }
    public OperateActivityGroup m_ActivityData { get { return this; } }
    /// <summary>
    /// These names read isCurrInTimeRange, so each access checks the clock again.
    /// </summary>
    public bool IsInDuration { get { return isCurrInTimeRange; } }
    public bool isIn { get { return isCurrInTimeRange; } }
    public bool mInOpenTime { get { return isCurrInTimeRange; } }
    public bool mIsOpen { get { return isCurrInTimeRange; } }
    /// <summary>
    /// These names evaluate openCondition, including its expression tree, on each read.
    /// </summary>
    public bool IsJoined { get { return openCondition; } }
    public bool admitted { get { return openCondition; } }
    public bool isOpen { get { return openCondition; } }
    public bool isSwitchOpen { get { return openCondition; } }
    public bool isSupported { get { return openCondition; } }
    public bool isGuildOk { get { return openCondition; } }
    public bool external { get { return isCurrInTimeRange; } }
    /// <summary>
    /// Resource names fall back to an empty string when no server data is set.
    /// </summary>
    public string icon { get { return ( m_data != null ) ? m_data.Group_icon : string.Empty; } }
    public string iconName { get { return icon; } }
    public string scName { get { return ( m_data != null ) ? m_data.Banner_resource : string.Empty; } }
    public string mPrefabName { get { return ( m_data != null ) ? m_data.Act_prefab : string.Empty; } }
    public string dayReportstatus { get { return name; } }
    public string weekReportstatus { get { return desc; } }
    // The group came from this server's list and this package can show it.
    public bool hasServer { get { return m_data != null; } }
    public bool isSupportedPackage { get { return m_data != null; } }
    // A group with its own prefab is shown in the activity window.
    public bool mStyleCustomPrefab { get { return m_data != null && m_data.HasAct_prefab; } }
    // Display flags (bit 1: hide when done, bit 2: hide outside open time); the server sends none.
    public int mDispCond;
    public bool mIgnore;
    public bool mIsOneKeyAll;
    public bool IsOneKeyAll { get { return mIsOneKeyAll; } }

    // 活动名称
    public string name
    {
        get{ return ( m_data != null ) ? m_data.groupName : string.Empty; }
    }

    // 活动内容
    public string desc
    {
        get{ return ( m_data != null ) ? Strings.GetComplateStrWithBuilder( m_data.daGroupSummation,'`','`' ) : string.Empty; }
    }

    // 剧情背景描述
    public string background
    {
        get{ return ( m_data != null ) ? m_data.abgd : string.Empty; }
    }

    // 无分类描述文本
    public string hint
    {
        get{ return ( m_data != null ) ? m_data.hint : string.Empty; }
    }

    /// <summary>
    /// True whenever server data is present, whatever mExpression holds. The manager drops groups
    /// for which this is false.
    /// </summary>
    public bool hasCondition
    {
        get{ return (m_data!=null);}
    }

    public string expression
    {
        get{ return ( m_data != null ) ? m_data.mExpression : string.Empty; }
    }

    // 活动分组ID
    public int groupType
    {
        // The manager keys groups by this value, and AddChild requires children to match it. It is
        // 0 without data.
        get{ return ( m_data != null ) ? m_data.groupType : 0; }
    }

    // 时间范围(活动分组)
    public TimeRange timeRange
    {
        get{ return m_timeRange; }
    }

    // 检查活动组的开启条件
    public bool openCondition
    {
        // Checks the level first and the expression second, and a group without data is never
        // open. For example, actorLevel 30 with the player at level 25 returns false without
        // evaluating the tree. An actorLevel of 0 skips the level check.
        get
        {
            if ( m_data == null )
                return false;

            // 等级条件
            if ( m_data.actorLevel > 0 && m_data.actorLevel > (int)PlayerManager.GetInstance().lv )
                return false;

            return ( m_conditionTree == null ) || ( Logic.castBool ( m_conditionTree.getValue() ) );
        }
    }

    // 派发通知的条件持有者ID
    public int daConditionOwner
    {
        get{ return ( m_data != null ) ? m_data.daMatchsWhereId : 0; }
    }

    // 时间范围内? 
    public bool isCurrInTimeRange
    {
        get
        {
            // The time comes from JDateTime.current on every read, so the answer changes as time
            // passes without another Update.
            DateTime curr = JDateTime.current.time;
            return m_timeRange.IsTimeInRange ( curr );
        }
    }

    public bool isOutOfDate
    {
        get
        {
            DateTime curr = JDateTime.current.time;

            // In multi mode, a group is out of date only inside the window from dueTime to
            // newStartTime.
            if ( m_timeRange.multiMode )
            {
                return MoDateUtil.IsTimeInRange( curr, m_timeRange.dueTime, m_timeRange.newStartTime );
            }
            else
            {
                // Outside multi mode, the TimeRange decides from its own bounds.
                return m_timeRange.IsOutOfDate( curr );
            }
        }
    }

    public bool HasFirstOpenTimeCritical( DateTime curTime,out DateTime beginTime, out DateTime endTime )
    {
        // Forwards to the range's first-window check, which sets both out values.
        return m_timeRange.HasFirstTimeRange(curTime, out beginTime, out endTime);
    }

    public override string ToString()
    {
        return string.Format("OAG_{0}[Name:{1},TimeRange:{2}]\n\t OpenCondition:{3}", groupType, name, m_data!=null ? m_timeRange.naturalDescription : null, m_data.mExpression);
    }

    #region 生命周期
    /// <summary>
    /// Reloads children from last to first. When a toolkit is given, it sends actvt_updated for
    /// each child right after that child reloads.
    /// </summary>
    public void OnReload(CallbackToolkit toolit)
    {
        if (m_children != null)
        {
            for (int i = m_children.Count - 1; i >= 0; i--)
            {
                m_children[i].OnReload();
                if (toolit != null)
                    toolit.NotifyCacheEvent((int)OperateActivityDelegateType.actvt_updated, m_children[i]);
            }
        }
    }

    /// <summary>
    /// Forwards the cycle to every child, from last to first.
    /// </summary>
    public void OnCycleTask ( TimeCycle cycle )
    {
        if ( m_children != null )
        {
            for ( int i = m_children.Count-1 ; i >= 0 ; i-- )
            {
                m_children[i].OnCycleTask( cycle );
            }
        }
    }
    #endregion
}
