/*
 * Wraps one server PromotionGoods entry as a discount-shop operate activity. Update turns the
 * entry into a reward and an original price; most other members read straight from the stored
 * entry, so replacing it through Update refreshes them all. SyncSpecialAttr creates or updates
 * activities from a sync message. UpdateGoodsBoughtCount changes one bought count and redraws the
 * discount view if the activity window is open. UpdateState keeps the activity waiting once
 * nothing is left to buy.
 */
using UnityEngine;
using ElviTix.Manager;

public class PromotionActivity : TOperateActivity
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
    /// <summary>
    /// Aliases read by callers: cash is the discounted price, coin the original price, vip and
    /// vipLv both return the VIP limit, and shopId returns the remaining count.
    /// </summary>
    public TaskReward items { get { return reward; } }
    public Currency cash { get { return currPrice; } }
    public Currency coin { get { return oriPrice; } }
    public int vip { get { return m_data.Vip_limit; } }
    public int vipLv { get { return m_data.Vip_limit; } }
    public int shopId { get { return leftCount; } }
    public TaskState isActive { get { return TaskState; } }
    public com.elvitix.mo.message.PromotionGoods bcts_msg { get { return m_data; } }

    private OperateActivityGroup m_operateGroup;
    private TaskState m_TaskState;

    #region  foundation data
    private Currency m_origPrice;
    private TaskReward m_reward;
    private com.elvitix.mo.message.PromotionGoods m_data;

    public PromotionActivity(com.elvitix.mo.message.PromotionGoods data)
    {
        // The constructor goes through Update, so a new activity and a refreshed one are set up
        // the same way.
        Update(data);
    }

    public string rewardIcon
    {
        get { return reward != null ? TaskReward.GetIcon(reward, string.Empty) : string.Empty; }
    }

    public int count
    {
        get { return reward != null ? reward.count : 0; }
    }

    public float discount
    {
        // The server discount is a percentage: 80 becomes 0.8.
        get { return this.m_data.discount * 0.01f; }
    }

    public Currency oriPrice
    {
        get { return m_origPrice; }
        private set { m_origPrice = value; }
    }

    public Currency currPrice
    {
        // Computed on each read by passing the 0..1 factor to the original price's Discount.
        get { return oriPrice.Discount(discount); }
    }

    public int boughtCount
    {
        get { return m_data.boughtCount; }
        private set { m_data.boughtCount = value; }
    }

    public int leftCount
    {
        // Never negative: maxBuyCount 5 with 7 bought gives 0.
        get { return Mathf.Max(0, maxCount - boughtCount); }
    }

    public TaskReward reward
    {
        get { return m_reward; }
        private set { m_reward = value; }
    }

    public com.elvitix.mo.message.PromotionGoods data
    {
        get { return m_data; }
        private set { m_data = value; }
    }

    public int maxCount
    {
        get { return m_data.maxBuyCount; }
    }

    public int goodsId
    {
        get { return m_data.goodsId; }
    }

    public void Update(com.elvitix.mo.message.PromotionGoods info_)
    {
        this.m_data = info_;
        // Only goods and player-attribute rewards are built. For any other reward type the
        // previous reward stays, and on a first call it stays null, a case that name, descript,
        // rewardIcon and count handle.
        if (info_.rewardType == (int)com.elvitix.mo.message.EPromotionReward.EPromotionReward_Goods)
        {
            this.m_reward = TaskReward.NewReward(info_.id, info_.count);
        }
        else if (info_.rewardType == (int)com.elvitix.mo.message.EPromotionReward.EPromotionReward_PlayerAtt)
        {
            this.m_reward = TaskReward.NewReward((com.elvitix.mo.message.PlayerAttType)info_.id, info_.count, 0);
        }
        // The price is rebuilt from buyNum and buyType on every update.
        this.m_origPrice = new Currency(info_.buyNum, info_.buyType);
    }
    #endregion

    public int id
    {
        get
        {
            // Same formula as the lookups in SyncSpecialAttr and UpdateGoodsBoughtCount:
            // goodsIndex 3 gives 0x41000003, so an entry is found again by its index.
            return 0x41000000 | this.m_data.goodsIndex;
        }
    }

    public int weight
    {
        get
        {
            return this.m_data.weight;
        }
    }

    public int index
    {
        get
        {
            return this.m_data.goodsIndex;
        }
    }

    public override string name
    {
        get { return this.m_reward != null ? this.m_reward.Name : string.Empty; }
    }

    public string descript
    {
        get { return m_reward != null ? m_reward.ShortDescript : string.Empty; }
    }

    public string weixinDigest
    {
        get { return string.Empty; }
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
        if (m_operateGroup == null || !m_operateGroup.isOpen)
        {
            m_TaskState = TaskState.waitting;
        }
        else if (!m_operateGroup.isSupportedPackage
            || !m_operateGroup.hasServer || leftCount == 0)
        {
            // leftCount 0 keeps the activity waiting even in an open group, so a sold-out entry is
            // never doing.
            m_TaskState = TaskState.waitting;
        }
        else
        {
            m_TaskState = TaskState.doing;
        }
    }

    public static void SyncSpecialAttr(com.elvitix.mo.message.SCSyncPromotionAttr info)
    {
        // Only reason 0 is applied; a message with any other reason changes nothing.
        if (info.reason == 0)
        {
            for (int i = 0; i < info.goodsCount; ++i)
            {
                com.elvitix.mo.message.PromotionGoods goods = info.goods[i];
                int goodId = 0x41000000 | goods.goodsIndex;
                PromotionActivity actData = OperateActivityManager.Instance.FindActivity(goodId) as PromotionActivity;

                // New indexes are added to the manager. Known ones are updated in place, so the
                // same object keeps its group and state.
                if (actData == null)
                {
                    actData = new PromotionActivity(goods);
                    OperateActivityManager.Instance.AddActivity(actData);
                }
                else
                {
                    actData.Update(goods);
                }
            }
        }
    }

    // 刷新购买状态
    public static void UpdateGoodsBoughtCount(int goodsId, int boughtCount)
    {
        // The argument is ORed with 0x41000000 in the same way goodsIndex is in id, so only a
        // value matching an entry's goodsIndex finds it.
        PromotionActivity target = OperateActivityManager.Instance.FindActivity(
            0x41000000 | goodsId) as PromotionActivity;

        if (target != null)
        {
            // The bought count is updated even when the window is closed; the view is redrawn only
            // if ActivityWindow is open and has an ActiveDiscountView child.
            target.boughtCount = boughtCount;
            ActivityWindow aw = WindowActor.Instance.GetWindow("ActivityWindow") as ActivityWindow;
            if (aw != null)
            {
                ActiveDiscountView adv = aw.GetComponentInChildren<ActiveDiscountView>();
                if (adv != null)
                {
                    adv.UpdateGood();
                }
            }
        }
    }

    /// <summary>
    /// 处理重连后数据服数据清空问题.
    /// </summary>
    public override void OnReload()
    {
        // Resetting the bought count also brings leftCount back to maxBuyCount.
        boughtCount = 0;
    }

    public class Filter : IFilter<TOperateActivity>
    {
        /// <summary>
        /// 过滤.
        /// </summary>
        public bool FilterTarget(TOperateActivity input)
        {
            // Keeps only promotion activities.
            return input is PromotionActivity;
        }
    }
}
