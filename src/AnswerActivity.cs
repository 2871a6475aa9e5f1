using com.elvitix.mo.message;

public class AnswerActivity : TOperateActivity
{
    private OperateActivityGroup m_operateGroup;
    private TaskState m_TaskState;

    public AnswerActivity() { }

    public override int id
    {
        get { return 0x4300005A; }
    }

    public override int weight
    {
        get { return 90; }
    }

    public override int index
    {
        get { return 0; }
    }

    public override string name
    {
        get { return "文才试策"; }
    }

    public override string descript
    {
        get { return "文才试策"; }
    }

    public override string weixinDigest
    {
        get
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 获得当前任务状态.
    /// </summary>
    public override TaskState TaskState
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

    public override OperateActivityGroup parentGroup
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

    public override bool JoinGroup(OperateActivityGroup group)
    {
        this.m_operateGroup = group;
        return m_operateGroup != null;
    }

    public override TaskReward[] rewards
    {
        get { return null; }
    }

    /// <summary>
    /// 更新状态.
    /// </summary>
    public override void UpdateState()
    {
        if (m_operateGroup == null || !m_operateGroup.isOpen)
        {
            m_TaskState = TaskState.waitting;
        }
        else if (!m_operateGroup.isSupportedPackage || !m_operateGroup.hasServer
            || (PlayerManager.GetInstance().CurrActiveStage & 0xFFFF) == MainToolkit.ConstInteger(EConstIntegerIndexer.EConstIntegerIndexer_ANSWER_TIP))
        {
            m_TaskState = TaskState.waitting;
        }
        else
        {
            m_TaskState = TaskState.doing;
        }
    }
}
