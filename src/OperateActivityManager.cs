/*
 * Holds every operate activity group, keyed by group type, and every activity, keyed by actID in
 * insertion order, in a singleton created on first use. A pulse registered by OnEnterGame is
 * driven by a status bitmask. While ST_INIT is set, the next pulse sends the activity, HaoTian and
 * promotion requests and switches the status to ST_CG, which holds the pulse idle. InitWith
 * rebuilds both tables from an SCGetOperateActivity message and clears both flags. After that,
 * each pulse re-evaluates one activity in turn and announces state changes. OnDailyTask sets
 * ST_INIT again so the next pulse fetches fresh data. All events go through one CallbackToolkit
 * exposed under several property names.
 */
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;
using com.elvitix.mo.message.converter;

using expression.fundation;
using ElviTix.Sociaty;

// 玩家活动数据管理关键点:
//  1.厘清数据流：
//      （1）StartTask,start
//      （2）接受到协议，运营活动的时间发生变化
//      （3）每日调度结算,调度运营活动。
//  2.厘清底层数据观察者：
//      （1）StartTask对应的map事物
//      （2）玩家等级
//      （3）地图

// 玩家活动管理
// 1.限时活动
// 2.日/周/月/永久活动
//      (1)活动遵循“按需加载、数据驱动”原则
//      (2)“运营平台” + “玩家活动”
public class OperateActivityManager
{
    /// 认维事件解决的相关标记
    private const uint ST_INIT 		= 0x00000001;   // 初始化标记
    private const uint ST_ON_EXPIRED= 0x00000002;   // 跨天事件
    private const uint ST_CG        = 0x00000004;   // 变更标记

    /// 状态标记
	private uint m_status = ST_INIT;

    private static OperateActivityManager _instance = null;
    /// <summary>
    /// Every toolkit property below returns this same instance.
    /// </summary>
    private CallbackToolkit m_cacheToolkit = new CallbackToolkit();

    // 分组链表
    private Dictionary< /*index*/int,OperateActivityGroup> m_groups = new Dictionary<int,OperateActivityGroup> ();
    // 顺序列表
    private OrderedDictionary< /*actID*/int,TOperateActivity> m_operateActivities = new OrderedDictionary<int, TOperateActivity>();

    private OperateActivityManager () {}

    public static OperateActivityManager Instance { get { return instance; } }

    public static OperateActivityManager instance
    {
        // Created on first access with ST_INIT set. After Destroy, the next access builds a new
        // manager that fetches again.
        get{ if ( _instance == null ) _instance = new OperateActivityManager (); return _instance; }
    }

    public CallbackToolkit delegateToolkits
    {
        get{return m_cacheToolkit;}
    }

    // The manager and its event toolkit under the names callers use.
    public static OperateActivityManager GetInstance() { return instance; }
    public static OperateActivityManager SingleInstance { get { return instance; } }
    public static OperateActivityManager s_Instance { get { return instance; } }
    public CallbackToolkit callbackCtor { get { return m_cacheToolkit; } }
    public CallbackToolkit eventDispatcher { get { return m_cacheToolkit; } }
    public CallbackToolkit schema { get { return m_cacheToolkit; } }
    public CallbackToolkit Event { get { return m_cacheToolkit; } }
    public CallbackToolkit groupEvent { get { return m_cacheToolkit; } }
    public CallbackToolkit CacheEventNotify { get { return m_cacheToolkit; } }

    // HaoTian tower: the explore tokens the player holds (player attribute haoTianToken) and the
    // explores left today, as the server last sent them.
    public int haoTianToken;
    public int leftTimes;
    public int ExploreTicket { get { return haoTianToken; } }
    public int costToken { get { return haoTianToken; } }

    /// <summary>
    /// The first activity of type T in the given state, or null.
    /// </summary>
    public T FindActivityWithType<T>( TaskState st ) where T : TOperateActivity
    {
        // Scans in insertion order and returns the first activity whose runtime type is T, or
        // derives from it, and whose state equals st.
        foreach( TOperateActivity item in m_operateActivities.values )
        {
            T found = item as T;
            if ( found != null && found.state == st )
                return found;
        }
        return null;
    }

    /// <summary>
    /// The first activity run by the given logic type (its class T), in any state, or null.
    /// </summary>
    public T FindActivityWithType<T>( ActivityInfo.LogicType logic ) where T : TOperateActivity
    {
        // Returns the first activity, in insertion order, whose runtime type is T or derives from
        // it.
        foreach( TOperateActivity item in m_operateActivities.values )
        {
            T found = item as T;
            if ( found != null )
                return found;
        }
        return null;
    }

    /// 消息递送参数
    public int groupCount
    {
        get{ return (m_groups!=null) ? m_groups.Count : 0; }
    }

    public int totalCount
    {
        get{ return (m_operateActivities!=null) ? m_operateActivities.count : 0; }
    }

    /// 连续登陆(唯一跨天运营活动，暂时单存)
    private long m_greenDayBeginTime = 0;
    /// <summary>
    /// These hold the ticks of the start of the current week and month, computed in InitWith.
    /// </summary>
    private long m_weeklyBeginTime = 0;
    private long m_monthlyBeginTime = 0;

    public long weeklyFirstDayStampTicks
    {
        get{return m_weeklyBeginTime;}
    }

    // 新完成数
    private int m_newCompleteNum = 0;
    public int newCompleteNum
    {
        set
        {
            // Listeners are told only when the value actually changes, and only while a
            // UI_MASK_RELOGIN flag is set.
            int oldValue = m_newCompleteNum;
            m_newCompleteNum = value;
            if ( oldValue == m_newCompleteNum ) 
                return ; 

            if ( UIStat.HasAnyFlags ( UIState.UI_MASK_RELOGIN ) )
                PlayerManager.GetInstance().NotifyValueChanged( (int)DataConstType.DC_FUNC_ACTIVITY_NEW_COMPLETE );
        }
        get{return m_newCompleteNum;}
    }

    #region interface
    /// <summary>
    /// Each activity stops listening to task data before the tables are emptied, so cleared
    /// activities no longer react to data changes.
    /// </summary>
    public void ClearActivities()
    {
        foreach (TOperateActivity activity in m_operateActivities.values)
        {
            activity.ListenDatas(false);
        }

        m_groups.Clear();
        m_operateActivities.Clear();
    }

    /// 活动服信息同步
    public void InitWith ( SCGetOperateActivity sc )
    {
        // A full sync replaces everything: old activities stop listening and both tables are
        // emptied first.
        ClearActivities ();

        // 1.收集分组信息
        for ( int i = 0 ; i < sc.size ; i++ )
        {
            OperateActGroup opGroup = sc.groups[i];
            OperateActivityGroup group = new OperateActivityGroup( opGroup );
            if ( !group.hasCondition ) // 无条件的分组是废数据
                continue;
            
            // Groups are keyed by group type, so a later group with the same type replaces an
            // earlier one.
            m_groups [ opGroup.groupType ] = group;
        }

        BitBuffer reward_state_bits = null;
        // When the reply carries reward states, they are packed in taskStates and read by actID
        // below. Without them, each task keeps the state OperateTask gave it.
        if (sc.reward_state)
        {
            byte[] bytes = sc.taskStates.ToByteArray ();
            reward_state_bits = new BitBuffer (bytes,2);
        }

        // 2.收集任务数据
        for ( int i = 0 ; i < sc.taskNum ; i++ )
        {
            OperateActivity data = sc.tasks[i];
            
            // A task whose presentDomain names no kept group is skipped, so dropping a group above
            // also drops its tasks.
            OperateActivityGroup curGroup = FindGroup( data.presentDomain );
            if( curGroup == null )
            {
                continue;
            }

            OperateTask task = new OperateTask( data );
            // Only actIDs inside the buffer get a stored state. For example, a buffer of length
            // 100 leaves actID 150 as it was built.
            if (reward_state_bits != null && task.actID < reward_state_bits.length)
            {
                task.state = (TaskState)(int)reward_state_bits.GetValue (task.actID);
            }
            
            // Only a task the group accepts is listed in the group, stored by actID and set to
            // listen to task data.
            if( task.JoinGroup( curGroup ) )
            {
                curGroup.AddChild( task );

                m_operateActivities[task.actID] = task;

                task.ListenDatas( true );
            }
        }

        // Foundation activities and the fixed activities below go through AddActivity, which needs
        // a matching group, so each one is added only if the server sent its group.
        IList<FoundationActivity> fTasks = FoundationActivity.InitFoundationActs ();
        for( int i=0; i<fTasks.Count; ++i )
        {
            AddActivity( fTasks[i] );
        }

        // 本周第一天和第一个月第一天
        {
            // The week and month starts are computed from local now, with the configured value
            // times 60 as an offset, then stored as ticks of the universal-time value.
            DateTime now = MoDateUtil.curTime.ToLocalTime ();
            int anti_gm_sec = MainToolkit.ConstInteger(25)*60;
            m_weeklyBeginTime = new JDateTime( MoDateUtil.TheWeekBegin( now, anti_gm_sec ).ToUniversalTime () ).ticks;
            m_monthlyBeginTime = new JDateTime( MoDateUtil.TheMonthBegin( now, anti_gm_sec ).ToUniversalTime () ).ticks;
        }

        AddActivity( new HaoTianTower() );
        // When the festival activity is not accepted, its saved record keys with suffixes 0 to 9
        // are deleted.
        bool hasFestivalActivity = AddActivity (new FestivalActiveManager ());
        if( !hasFestivalActivity )
        {
            for( int i=0; i<10; ++i)
            {   
                if( RecordManager.instance.record.HasKey(FestivalActiveManager.TAG + i) )
                    RecordManager.instance.record.DeleteKey(FestivalActiveManager.TAG + i);
            }   
        }
        AddActivity( new AnswerActivity() );
        AddActivity( new DrawCardActivity() );
		// Clearing both flags ends the idle wait, so the following pulses start stepping through
		// activities.
		m_status &= ~(ST_INIT | ST_CG);
	}

    // 活动服增量同步
    public bool AddActivity ( TOperateActivity data )
    {
        // Returns false for null, for an actID already present, or for an activity whose group is
        // unknown.
        if ( data == null || m_operateActivities.ContainsKey(data.actID) )
            return false;

        OperateActivityGroup curGroup = FindGroup( data.groupType );
        if( curGroup == null )
            return false;

        // On success the activity is registered, starts listening, and recomputes its state at
        // once. actvt_added is then sent with the group, not the activity, as its payload.
        if( data.JoinGroup( curGroup ) ) 
        {
            curGroup.AddChild( data );

            m_operateActivities[data.actID] = data;
            data.ListenDatas(true);
            data.UpdateState ();

            m_cacheToolkit.NotifyCacheEvent ( (int)OperateActivityDelegateType.actvt_added, curGroup );
			return true;
        }
		return false;
	}

    // 更新活动状态
    public void UpdateActivityState ( int activity, TaskState st )
    {
        // The state is always written, but actvt_changed is sent only when it differs from the old
        // one. An unknown id does nothing.
        TOperateActivity opAct = FindActivity(activity);
        if ( opAct != null )
        {
            TaskState oldSt = opAct.state;
            opAct.state = st;
            
            if ( oldSt != st )
            {
                delegateToolkits.NotifyCacheEvent ( (int)OperateActivityDelegateType.actvt_changed, opAct );
            }
        }
    }

    /// <summary>
    /// Marks the activity done and sends actvt_changed through NotifyEvent even if it was already
    /// done. UpdateActivityState, by contrast, uses NotifyCacheEvent and only on a change.
    /// </summary>
    public void GetRewardOK ( int activity )
    {
        TOperateActivity opAct = FindActivity(activity);
        if ( opAct != null )
        {
            opAct.state = TaskState.done;
            delegateToolkits.NotifyEvent ( (int)OperateActivityDelegateType.actvt_changed, opAct );
        }
    }
    #endregion

    #region interface with args
    public OperateActivityGroup FindGroup( int groupID )
    {
        OperateActivityGroup group = null;
        if ( m_groups != null )
            m_groups.TryGetValue ( groupID, out group );

        return group;
    }

    public TOperateActivity FindActivity ( int id )
    {
        TOperateActivity activity = null;
        if ( m_operateActivities != null )
            m_operateActivities.TryGetValue(id, out activity);

        return activity;
    }

    // 按条件查找分组
    public List<OperateActivityGroup> FindGroups ( IFilter<OperateActivityGroup> filter )
    {
        // A new list is returned on every call: empty when there are no groups or no matches, and
        // every group when the filter is null.
        List<OperateActivityGroup> result = new List<OperateActivityGroup>();

        if ( groupCount <= 0 )
            return result;
        
        foreach( OperateActivityGroup item in m_groups.Values )
        {
            if ( filter == null || filter.FilterTarget( item ) )
            {
                result.Add(item);
            }
        }
        
        return result;
    }

    //活动 -- 按条件查找活动
    public List<TOperateActivity> FindActivities ( IFilter<TOperateActivity> filter )
    {
        // Works like FindGroups, in insertion order.
        List<TOperateActivity> result = new List<TOperateActivity>();

        if ( totalCount <= 0 )
            return result;
        
        foreach( TOperateActivity item in m_operateActivities.values )
        {
            if ( filter == null || filter.FilterTarget( item ) )
            {
                result.Add(item);
            }
        }

        return result;
    }
    #endregion

    #region System Function
    /// <summary>
    /// Accessing instance here creates the manager if needed, and the pulse is registered under a
    /// fixed name.
    /// </summary>
    public static void  OnEnterGame ()
    {
        //充值相关设置重定向
        WindowActor.instance.SetRedirection("RechargeWindow",new RechargeWindow.Redirector());

        // 请求首次数据
        ProcessMono.StartProcess( "OperateActivityManager.pulse", instance.OnPulse, null, null );
    }

    /// <summary>
    /// The tables are cleared before the singleton is dropped. The pulse is stopped by the name
    /// OnEnterGame used, even when no instance existed.
    /// </summary>
    public static void Destroy()
    {
        if( _instance != null )
        {
            _instance.ClearActivities();
            _instance = null;
        }

        ProcessMono.StopProcess( "OperateActivityManager.pulse" );
    }

    // 循环
    private int pulseIndex = 0;
    /// <summary>
    /// Every path returns the UI_MASK_RELOGIN check.
    /// </summary>
    private bool OnPulse ( ProcessMono mono )
    {
        // ST_CG is set once the requests go out, so no activity is stepped until InitWith clears
        // it.
        if ( ( m_status & ST_CG ) != 0 )
            return UIStat.HasAnyFlags ( UIState.UI_MASK_RELOGIN );

        if ( ( m_status & ST_INIT ) != 0 )
        {
            // Assigning ST_CG replaces every flag, clearing ST_INIT and ST_ON_EXPIRED, so the
            // requests are sent once per init.
            m_status = ST_CG;

            // 发送消息
            CSGetOperateActivity cs = PacketDistributed.CreatePacket ( MessageID.CSGetOperateActivity ) as CSGetOperateActivity;
            MainToolkit.instance.Request ( cs, MessageID.SCGetOperateActivity );
            
            // 浩天塔单独拉取信息
            CSHaoTianExplore csHaoTian = PacketDistributed.CreatePacket ( MessageID.CSHaoTianExplore ) as CSHaoTianExplore;
            MainToolkit.instance.Request ( csHaoTian, MessageID.SCHaoTianExplore );

            // 请求升阶活动信息
            CSSyncPromotionAttr csPromotion = PacketDistributed.CreatePacket(MessageID.CSSyncPromotionAttr) as CSSyncPromotionAttr;
            MainToolkit.instance.Request(csPromotion, MessageID.SCSyncPromotionAttr,PromotionSyncRet);
        }

        // The pulse that sends the requests still falls through and steps one activity from the
        // current tables.
        if( m_operateActivities.count > 0)
        {
            // Steps one activity per pulse and wraps around by the current count. For example,
            // with 3 activities the index runs 1, 2, 0, 1. The modulo also keeps the index in
            // bounds after the table shrinks.
            pulseIndex++;
            pulseIndex %= m_operateActivities.count;

            TOperateActivity opAct = m_operateActivities.ValueAt( pulseIndex );

            TaskState oldState = opAct.state;
            opAct.UpdateState();

            if ( oldState != opAct.state  )
            {
                delegateToolkits.NotifyEvent ( (int)OperateActivityDelegateType.actvt_changed, opAct );
                // Besides the event, the new state is pushed into task data under AcState_ plus
                // the actID, so expressions can read it.
                TaskDataProvider.instance.TriggerData( "AcState_" + opAct.actID, (int)opAct.state );
            }
        }
        return UIStat.HasAnyFlags ( UIState.UI_MASK_RELOGIN );
    }

    private void PromotionSyncRet ( int messageID, object iMessage )
    {
        // Only a reply with code CET_NONE raises PromotionActivity_updated, with no payload.
        if (messageID != (int)MessageCode.CET_NONE)
            return;

        delegateToolkits.NotifyEvent ((int)OperateActivityDelegateType.PromotionActivity_updated, null );
    }

    // 跨天
    public static void OnDailyTask ()
    {
        // Only an existing manager is flagged. Setting ST_INIT and clearing ST_CG makes the next
        // pulse fetch again even while an earlier request has not been answered.
        if ( _instance != null && _instance.m_groups != null )
        {
            _instance.m_status |= ST_INIT | ST_ON_EXPIRED;
            _instance.m_status &= ~ST_CG;
        }
    }
    #endregion
}
