/*
 * Describes one fixed operate activity with a constant id, weight, order and name, and maps them
 * onto the TOperateActivity members. It keeps the group passed to JoinGroup and a task state that
 * UpdateState recomputes from that group and the player's current stage. Rewards are null,
 * GetProperty returns the type's default and ListenDatas does nothing.
 */
using com.elvitix.mo.message;

public class AnswerActivity : TOperateActivity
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

    private OperateActivityGroup m_operateGroup;
    private TaskState m_TaskState;

    public AnswerActivity() { }

    public int id
    {
        get { return 0x4300005A; }
    }

    public int weight
    {
        get { return 90; }
    }

    public int index
    {
        get { return 0; }
    }

    public override string name
    {
        get { return "文才试策"; }
    }

    public string descript
    {
        get { return "文才试策"; }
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

    public override void ListenDatas(bool isListen)
    {
    }

    public OperateActivityGroup parentGroup
    {
        get
        {
            return this.m_operateGroup;
        }
    }

    public override T GetProperty<T>(string name)
    {
        return default(T);
    }

    /// <summary>
    /// The group is stored even when it is null, so passing null detaches the activity; the result
    /// only reports whether a group is now held.
    /// </summary>
    public override bool JoinGroup(OperateActivityGroup group)
    {
        this.m_operateGroup = group;
        return m_operateGroup != null;
    }

    public TaskReward[] rewards
    {
        get { return null; }
    }

    /// <summary>
    /// 更新状态.
    /// </summary>
    public override void UpdateState()
    {
        // The null check must come first because the later branch reads the group's flags.
        if (m_operateGroup == null || !m_operateGroup.isOpen)
        {
            m_TaskState = TaskState.waitting;
        }
        else if (!m_operateGroup.isSupportedPackage || !m_operateGroup.hasServer
            || (PlayerManager.GetInstance().CurrActiveStage & 0xFFFF) == MainToolkit.ConstInteger(EConstIntegerIndexer.EConstIntegerIndexer_ANSWER_TIP))
        {
            // Reached when the package is unsupported, the server is missing, or the low 16 bits
            // of CurrActiveStage equal the ANSWER_TIP constant; e.g. a stage of 0x00020007 is
            // compared as 7.
            m_TaskState = TaskState.waitting;
        }
        else
        {
            // Only an open, supported group with a server, at a stage other than the tip stage,
            // makes the activity doing.
            m_TaskState = TaskState.doing;
        }
    }
}
