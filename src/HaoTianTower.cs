/*
 * Models the tower exploration activity. It holds the counters the server sends (free explores,
 * pool order, first index, experience addition, progress, book pages, explore count) and derives a
 * task state from its group. UpdateData applies only the fields an SCHaoTianExplore message marks,
 * and refreshes the free-explore tip; UpdateState refreshes the same tip when the state itself
 * changes. curPool evaluates a configured expression against the free count, cost token and
 * addition, while rewards, RewardAt and CostOfExplore read rows of the HTTower tables. A daily
 * cycle sends an information request whose reply is registered as SCHaoTianExplore.
 */
using System.Collections.Generic;
using com.elvitix.mo.message;
using expression.fundation;
using ElviTix.TableUtility;
using ElviTix.Manager;

public class HaoTianTower : TOperateActivity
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

    private TaskState m_TaskState;
    private ExpressionTree m_poolExpTree;

    private OperateActivityGroup m_operateGroup;
    private int m_freeCount;
    private int m_leftCount;
    private int m_firstIndex;
    private int m_expAddition;
    private int m_curPool;

    public HaoTianTower() { }

    /// <summary>
    /// stateOfCurRole and tallyCount are read-only aliases of TaskState and leftCount.
    /// </summary>
    public TaskState stateOfCurRole { get { return TaskState; } }
    public int tallyCount { get { return leftCount; } }
    //探索进度（百分比）、书页进度与探索次数，窗口读取
    public int precess;
    public int precessPage;
    public int maxProecssPage;
    public int ExploredTimes;

    public int id
    {
        get { return 0x42000032; }
    }

    public int weight
    {
        get { return 50; }
    }

    public int index
    {
        get { return 0; }
    }

    public override string name
    {
        get { return "昊天塔"; }
    }

    public string descript
    {
        get { return "昊天塔"; }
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
    /// 免费次数
    /// </summary>
    public int freeCount
    {
        get
        {
            return m_freeCount;
        }
        private set
        {
            m_freeCount = value;
        }
    }
    /// <summary>
    /// 奖池剩余次数.
    /// </summary>
    public int leftCount
    {
        get
        {
            return m_leftCount;
        }
        private set
        {
            m_leftCount = value;
        }
    }

    /// <summary>
    /// 起始位置.
    /// </summary>
    public int firstIndex
    {
        get
        {
            return m_firstIndex;
        }
        private set
        {
            m_firstIndex = value;
        }
    }

    /// <summary>
    /// 经验加成
    /// </summary>
    public int expAddition
    {
        get
        {
            return m_expAddition;
        }
        private set
        {
            m_expAddition = value;
        }
    }
    public int curPool
    {
        get
        {
            // The expression is parsed once and cached; later reads only re-declare its variables
            // and evaluate it again.
            if (m_poolExpTree == null)
            {
                string str_O = MainToolkit.ConstString(EConstStringIndexer.EConstStringIndexer_HTTOWER_REWARD_POOL);
                m_poolExpTree = Strings.m_parser.buildExpressionTree(str_O);
                if (m_poolExpTree == null)
                {
                    // An expression that fails to parse is replaced by a constant tree of 3, so
                    // the pool falls back to 3.
                    m_poolExpTree = new ExpressionTree(3);
                    LogHelper.LogError("昊天塔奖池表达式格式错误，自动设置奖池为3");
                }
            }
            // The variables are declared on the shared parser just before each evaluation, so the
            // value reflects the free count, cost token and addition at the moment of the read;
            // "free" is true while at least one free explore remains.
            Strings.m_parser.declare("free", m_freeCount > 0);
            Strings.m_parser.declare("expToken", OperateActivityManager.Instance.costToken);
            Strings.m_parser.declare("expP", expAddition);
            int num;
            // A result that cannot be read as an int also falls back to 3.
            if (!expression.fundation.tools.Numberic.getInt(m_poolExpTree.getValue(), out num))
            {
                num = 3;
                LogHelper.LogError("昊天塔奖池表达式返回值不能转为int类型，自动设置奖池为3");
            }
            return num;
        }
    }
    /// <summary>
    /// 当前探索的奖池
    /// </summary>
    public int currentPool
    {
        get
        {
            return m_curPool;
        }
        private set
        {
            m_curPool = value;
        }
    }

    public static TaskReward CostOfExplore(int countOfExplorer)
    {
        // The row key is the explore count itself. A missing row, or a row whose item list yields
        // no reward, gives null; otherwise only the first reward counts as the cost.
        HTTower_main data = TableManager.GetInstance().GetData<HTTower_main>(countOfExplorer);
        if (data == null)
        {
            return null;
        }

        TaskReward[] rewards = TaskReward.NewRewards(data.item);
        if (rewards == null || rewards.Length == 0)
        {
            return null;
        }
        return rewards[0];
    }

    /// <summary>
    /// Nothing is subscribed here; both true and false just recompute the state.
    /// </summary>
    public override void ListenDatas(bool isListen)
    {
        UpdateState();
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

    public override bool JoinGroup(OperateActivityGroup group)
    {
        this.m_operateGroup = group;
        return m_operateGroup != null;
    }

    public TaskReward[] rewards
    {
        get
        {
            // Collects the rewards across all pool rows, keeping each distinct reward once and
            // returning null if the table is missing.
            Dictionary<int, TableBase> table = TableManager.GetInstance().GetDataPool(typeof(HTTower_RG));
            if (table == null)
            {
                return null;
            }

            List<TaskReward> rewardList = new List<TaskReward>(table.Count);
            HashSet<int> assert_ = new HashSet<int>();
            foreach (TableBase rgTable in table.Values)
            {
                HTTower_RG rg = rgTable as HTTower_RG;
                for (int i = 0; i < rg.pRg.Count; ++i)
                {
                    TaskReward goods = TaskReward.NewReward(rg.pRg[i]);
                    // The dedupe key ORs the type and attribute type, shifts the result left 8
                    // bits and ORs in the id: type 1, attType 0 and id 5 give 0x105.
                    int assert_index = ((int)goods.type | (int)goods.attType) << 8 | goods.id;
                    if (assert_.Add(assert_index))
                    {
                        rewardList.Add(goods);
                    }
                }
            }
            return rewardList.ToArray();
        }
    }

    /// <summary>
    /// 更新状态.
    /// </summary>
    public override void UpdateState()
    {
        // The previous state is kept so the tip is touched only when the state changes; a change
        // in the free count alone is handled in UpdateData.
        TaskState lastState = m_TaskState;

        if (m_operateGroup == null || !m_operateGroup.isOpen)
        {
            m_TaskState = TaskState.waitting;
        }
        else if (!m_operateGroup.isSupportedPackage
            || !m_operateGroup.hasServer)
        {
            m_TaskState = TaskState.waitting;
        }
        else
        {
            m_TaskState = TaskState.doing;
        }

        // 免费次数变化触发小红点
        if (lastState != m_TaskState)
        {
            // The key uses the weight, giving "OActivity.Open.50.free"; the tip is lit only while
            // free explores remain and the state is doing.
            TipView.TipManager.SetTip(string.Format("OActivity.Open.{0}.free",
                weight.ToString()), freeCount > 0 && TaskState == TaskState.doing);
        }
    }

    public void UpdateData(SCHaoTianExplore info)
    {
        // Each field is copied only when the message marks it, so a partial update leaves the
        // other counters as they were.
        if (info.isChgFreeCnt)
        {
            // The tip is refreshed here because UpdateState only refreshes it on a state change,
            // not when the free count moves.
            this.m_freeCount = info.freeCnt;
            TipView.TipManager.SetTip(string.Format("OActivity.Open.{0}.free",
                weight.ToString()), freeCount > 0 && TaskState == TaskState.doing);
        }

        if (info.isChgPool)
        {
            this.m_curPool = info.poolOrder;
        }

        if (info.isChgFirst)
        {
            this.m_firstIndex = info.firstCnt;
        }
        if (info.isChgAdd)
        {
            this.m_expAddition = info.addition;
        }
        // The explore's state that the window reads: progress, book pages and the pages that make
        // a free explore, the next explore's row, and the player's explore tokens.
        if (info.HasExploreProcess)
        {
            this.precess = info.ExploreProcess;
        }
        if (info.HasBookPages)
        {
            this.precessPage = info.BookPages;
        }
        if (info.HasCriticalBooks)
        {
            this.maxProecssPage = info.CriticalBooks;
        }
        if (info.HasExploredTimes)
        {
            this.ExploredTimes = info.exploredTimes;
        }
        if (info.HasExploreTokens)
        {
            // Explore tokens are stored on the manager, not on this activity.
            OperateActivityManager.Instance.haoTianToken = info.ExploreTokens;
        }
    }

    public override void OnCycleTask(TimeCycle cycle)
    {
        // Only the daily cycle triggers a refresh: an Information explore request whose reply is
        // registered as SCHaoTianExplore.
        if (cycle == TimeCycle.day)
        {
            CSHaoTianExplore req = PacketDistributed.CreatePacket(MessageID.CSHaoTianExplore) as CSHaoTianExplore;
            req.exploreType = (int)HaoTianExploreType.HaoTianExploreType_Infomation;
            MainToolkit.Net.Request(req, MessageID.SCHaoTianExplore);
        }
    }

    /// <summary>
    /// 获取奖池某个位置的奖励
    /// </summary>
    public TaskReward RewardAt(int index)
    {
        // The index is used as the table key, and the result is the row's first reward, or null
        // when the row or its rewards are missing.
        HTTower_RG poolItem = TableManager.GetInstance().GetData<HTTower_RG>(index);
        if (poolItem == null)
        {
            return null;
        }

        TaskReward[] rewards = TaskReward.NewRewards(poolItem.pRg);
        if (rewards == null || rewards.Length == 0)
        {
            return null;
        }
        return rewards[0];
    }
}
