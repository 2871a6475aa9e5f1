/*
 * Builds fund activities from a ';'-separated constant string, one per entry, each with a func id,
 * needed level, reward id and VIP level. Once JoinGroup accepts a supported group, UpdateState
 * derives waiting, doing or done from the group's flags, the player's level and the player flag
 * bit at the func id. ListenDatas hooks the player's data-changed event. On a flag change the
 * state is recomputed, and ActivityStateChanged is sent only if the state actually changed.
 */
using com.elvitix.mo.message;

public class FoundationActivity : TOperateActivity
{
    // TOperateActivity's names for the members below.
    public override int actID { get { return id; } }
    public override int groupType { get { return weight; } }
    public override int actOrder { get { return index; } }
    public override string desc { get { return descript; } }
    public override string __expression { get { return weixinDigest; } }
    public override TaskState state { get { return TaskState; } set { TaskState = value; } }
    public override OperateActivityGroup targetGroup { get { return parentGroup; } }
    public override TaskReward[] taskRewards { get { return rewards; } }

    private int m_nActId;
    private int m_needLev;
    private int m_funcId;
    private int m_rewId;
    OperateActivityGroup m_parentGroup;
    TaskState m_TaskState;

    public FoundationActivity(int funcId, int needLev, int rewId)
    {
        this.m_needLev = needLev;
        this.m_rewId = rewId;
        this.m_funcId = funcId;
        // The activity id sets bit 30 over the func id: func id 6 gives 0x40000006.
        m_nActId = 0x40000000 | m_funcId;
    }

    public int needLev
    {
        get { return this.m_needLev; }
    }

    public int rewId
    {
        get { return this.m_rewId; }
    }

    /// <summary>
    /// levelLv is another name for needLev.
    /// </summary>
    public int levelLv { get { return needLev; } }
    // The VIP level the fund asks for: its entry's fourth number.
    public int vipLv;

    public int funcId
    {
        get { return this.m_funcId; }
    }
    // The fund's type (6 normal, 7 senior) is its func id, which the buy request sends.
    public int mFoundationType { get { return funcId; } }

    public int id
    {
        get { return this.m_nActId; }
    }

    public override string name
    {
        get { return string.Empty; }
    }

    public string descript
    {
        get { return string.Empty; }
    }

    public OperateActivityGroup parentGroup
    {
        get
        {
            return this.m_parentGroup;
        }
    }

    public int weight
    {
        get
        {
            return 20;
        }
    }

    public int index
    {
        get
        {
            // The order within the group reuses the func id, so each fund entry gets its own
            // position.
            return m_funcId;
        }
    }

    public override void ListenDatas(bool lis)
    {
        if (lis)
        {
            // Each call builds a delegate for OnPlayerFuncChanged bound to this instance, and
            // delegates with the same target and method compare equal, so the false call names the
            // same handler the true call added.
            PlayerManager.GetInstance().DataChangedEvent.Add(new IData.OnDataChanged(OnPlayerFuncChanged));
        }
        else
        {
            PlayerManager.GetInstance().DataChangedEvent.Remove(new IData.OnDataChanged(OnPlayerFuncChanged));
        }
    }

    public override T GetProperty<T>(string name)
    {
        return default(T);
    }

    public TaskReward[] rewards
    {
        get { return null; }
    }

    public string weixinDigest
    {
        get
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 获得当前任务状态.
    /// </summary>
    public TaskState TaskState
    {
        get
        {
            return m_TaskState;
        }

        set
        {
            m_TaskState = value;
        }
    }

    /// <summary>
    /// 更新状态.
    /// </summary>
    public override void UpdateState()
    {
        // A missing or closed group is checked first, so the later branches never read a null
        // group.
        if (m_parentGroup == null || !m_parentGroup.isOpen)
        {
            m_TaskState = TaskState.waitting;
        }
        else if (PlayerManager.GetInstance().Lev < m_needLev ||
            !m_parentGroup.isSupportedPackage || !m_parentGroup.hasServer)
        {
            // Also waiting while the player's level is below the entry's needed level, e.g. level
            // 29 against needLev 30.
            m_TaskState = TaskState.waitting;
        }
        else if ((PlayerManager.GetInstance().Flags & (1 << m_funcId)) == 0)
        {
            // The player flag bit at funcId decides between doing and done: with funcId 6 the mask
            // is 1 << 6 = 64, so Flags 0x00 gives doing and Flags 0x40 gives done.
            m_TaskState = TaskState.doing;
        }
        else
        {
            m_TaskState = TaskState.done;
        }
    }

    public override bool JoinGroup(OperateActivityGroup group)
    {
        // A null or unsupported group is rejected and leaves any earlier group in place; an
        // accepted group refreshes the state at once.
        if (group == null || !group.isSupported)
        {
            return false;
        }
        m_parentGroup = group;
        UpdateState();
        return true;
    }

    private void OnPlayerFuncChanged(int type, object argv)
    {
        // Only the player's flag-index change is handled; other player data changes are ignored.
        if (type == IData.FLAG_INDEX + TCallbackEvent.Player)
        {
            // The old state is kept so that ActivityStateChanged is raised only on a real change,
            // not on every flag update.
            TaskState oldState = m_TaskState;
            UpdateState();
            if (oldState != m_TaskState)
            {
                OperateActivityManager.Instance.callbackCtor.NotifyCacheEvent(TCallbackEvent.ActivityStateChanged, this);
            }
        }
    }

    public static FoundationActivity[] InitFoundationActs()
    {
        string strs = MainToolkit.ConstString(EConstStringIndexer.EConstStringIndexer_FundationActData);
        if (string.IsNullOrEmpty(strs))
        {
            // An empty or missing constant yields an empty array, never null.
            return new FoundationActivity[0];
        }
        // Entries are separated by ';' and each must parse to exactly four ints: func id, needed
        // level, reward id, VIP level.
        string[] args = strs.Split(';');
        // There is one slot per ';' piece, including the extra piece that a trailing ';' creates,
        // and a piece that fails to parse or lacks exactly four numbers leaves its slot null.
        FoundationActivity[] acts = new FoundationActivity[args.Length];

        for (int i = 0; i < acts.Length; i++)
        {
            int[] actArgs;
            if (Strings.ParseArray(args[i], out actArgs) && actArgs.Length == 4)
            {
                acts[i] = new FoundationActivity(actArgs[0], actArgs[1], actArgs[2]);
                acts[i].vipLv = actArgs[3];
            }
        }
        return acts;
    }
}
