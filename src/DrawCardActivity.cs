/*
 * Represents the draw-card operate activity with a constant id, weight and name. JoinGroup stores
 * the group and sets the red-dot tip keyed by weight and id, using ActivityDrawCards.NeedRequest
 * to decide whether the tip may be lit. UpdateState then derives the task state from the group's
 * open, package and server flags. Rewards are null, GetProperty gives the default value and
 * ListenDatas does nothing.
 */
using com.elvitix.mo.message;

public class DrawCardActivity : TOperateActivity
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

    private int m_lingLongCard;
    private int m_sinceLastDrawMin;
    private int m_sinceLastDrawMax;
    private int m_leftLingLong;
    private OperateActivityGroup m_operateGroup;
    private TaskState m_taskState;

    public DrawCardActivity() { }

    public string descript
    {
        get { return "玲珑卡阵"; }
    }

    public string weixinDigest
    {
        get { return string.Empty; }
    }

    public OperateActivityGroup parentGroup
    {
        get { return this.m_operateGroup; }
    }

    public int weight
    {
        get { return 110; }
    }

    public int id
    {
        get { return 0x4400006E; }
    }

    public override string name
    {
        get { return "玲珑卡阵"; }
    }

    public TaskReward[] rewards
    {
        get { return null; }
    }

    public int index
    {
        get { return 0; }
    }

    /// <summary>
    /// 获得当前任务状态.
    /// </summary>
    public TaskState TaskState
    {
        get
        {
            return m_taskState;
        }

        set
        {
            m_taskState = value;
        }
    }

    public override T GetProperty<T>(string name)
    {
        return default(T);
    }

    public override bool JoinGroup(OperateActivityGroup group)
    {
        this.m_operateGroup = group;
        // When a request is needed, the tip follows the group's open and server flags, but a null
        // group leaves the tip untouched; otherwise the tip is cleared even if no group is given.
        if (ActivityDrawCards.NeedRequest())
        {
            if (m_operateGroup != null)
            {
                // ToString writes the id in decimal, so weight 110 and id 0x4400006E give the key
                // "OActivity.Complish.110.1140850798".
                TipView.TipManager.SetTip(string.Format("OActivity.Complish.{0}.{1}",
                    weight.ToString(), id.ToString()),
                    m_operateGroup.isOpen && m_operateGroup.hasServer);
            }
        }
        else
        {
            TipView.TipManager.SetTip(string.Format("OActivity.Complish.{0}.{1}",
                weight.ToString(), id.ToString()), false);
        }

        // The tip has already been set by this point; the result only tells whether a group is
        // held.
        return m_operateGroup != null;
    }

    public override void ListenDatas(bool isListen) { }

    /// <summary>
    /// 更新状态.
    /// </summary>
    public override void UpdateState()
    {
        // Waiting whenever the group is missing, closed, on an unsupported package or without a
        // server; otherwise doing. This activity never reaches a done state.
        if (m_operateGroup == null || !m_operateGroup.isOpen)
        {
            m_taskState = TaskState.waitting;
        }
        else if (!m_operateGroup.isSupportedPackage || !m_operateGroup.hasServer)
        {
            m_taskState = TaskState.waitting;
        }
        else
        {
            m_taskState = TaskState.doing;
        }
    }
}
