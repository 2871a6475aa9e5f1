/*
 * Runs a card-draw activity window: on Start it listens for diamond and item-count changes, builds
 * a DCTableAdapter for eight cards, then either asks the server for a new deck or restores the
 * last one from a local record kept per server and player. Server replies for initialize, reset
 * and draw fill the deck list, the map of opened cards, the consume level and the reset count.
 * SaveData writes these to the record as seven '?'-separated fields, and LocalData reads them back
 * in the same order. UpdateView then refills reward slots and cards, either at once or through a
 * coroutine that plays the shuffle and entry animations. Card clicks and the reset button first
 * check the cost, may show a confirm box, and then send a request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using Activity.DrawCard;
using ElviTix.TableUtility;

/// <summary>
/// Window for the draw activity; the eight cards, reward slots, costs and saved state all live on
/// this one component.
/// </summary>
public class ActivityDrawCards : WindowActor
{
    /// <summary>
    /// Returned by WinName, so the window is known by this string.
    /// </summary>
    public const string WindowName = "ActivityDrawCards";

    public override string WinName { get { return WindowName; } }

    /// <summary>
    /// When set, RequestServer sends nothing: a draw calls DrawCardCallBack with fixed values, and
    /// initialize and reset do nothing.
    /// </summary>
    [SerializeField]
    bool isDebug = false;
    //卡牌展示的父容器
    [SerializeField]
    Transform m_RewardItemParent;
    //卡牌的父容器
    [SerializeField]
    Transform m_RewardCardsParent;
    /// <summary>
    /// Its TweenCtrl is played forward in EffectUpdateView after the shuffle, and its forward time
    /// sets how long the reward slots wait before they are refilled.
    /// </summary>
    [SerializeField]
    Transform m_RewardEnterAni;
    //我拥有的道具描述
    [SerializeField]
    UILabel m_CurrentCount;
    //我拥有的钻石数量
    [SerializeField]
    UILabel m_CurrentDiamCount;
    //消耗的文字
    [SerializeField]
    UILabel m_ConsumeTitle;
    //消耗的数量描述
    [SerializeField]
    UILabel m_ConsumeCount;
    //消耗物品的图标
    [SerializeField]
    UISprite m_ConsumeIcon;
    //洗牌时间间隔
    public float interval = 0.1f;

    //魔法消息框
    [SerializeField]
    ActivityDCMessage m_MessageBox;
    //洗牌按钮
    [SerializeField]
    ButtonAgent m_ShuffleButton;
    //奖品按钮
    ButtonAgent[] m_DCReward;
    //卡牌按钮
    ButtonAgent[] m_DCCards;
    //购买钻石按钮
    [SerializeField]
    ButtonAgent m_DiamOpButton;
    //购买道具按钮
    [SerializeField]
    ButtonAgent m_StoneOpButton;
    /// <summary>
    /// Created in Start with 8; it supplies the per-level consume info, the reset cost and limit,
    /// and the pool level of a reward.
    /// </summary>
    DCTableAdapter m_Adapter;
    //消耗等级
    int m_Level;
    //重置次数
    int m_ConsumeCount1;

    //点击的卡牌序号
    int m_Complish;
    /// <summary>
    /// Set by CheckDrawCard to the consume id of the current level and read by onMsgConfirm when
    /// the player answers the shortage message.
    /// </summary>
    int itemId;
    //洗牌间隔时间
    [SerializeField]
    float m_ShuffleInterval = 2.0f;
    //卡牌数据是服务器随机的，容器
    List<DrawCardItem> m_DrawCardDatas = new List<DrawCardItem>(8);
    //已经抽过的数据
    Dictionary<int, DrawCardItem> m_DrawedDatas = new Dictionary<int, DrawCardItem>(8);
    //洗牌用的卡牌id容器
    List<int> m_Randoms = new List<int>(8);
    /// <summary>
    /// Record key for the serialized draw state; server and player GUID are part of it, so each
    /// account on a device keeps its own record.
    /// </summary>
    public static string PlayerDataKey
    {
        get
        {
            return string.Format("{0}.{1}.{2}", PlayerManager.GetInstance().PlayerServer, PlayerManager.GetInstance().PlayerGUID, "ActivityDarwCardData");
        }
    }

    /// <summary>
    /// Record key for the server time of the last initialize reply; NeedRequest reads it to decide
    /// whether to ask the server again.
    /// </summary>
    public static string PlayerDateKey
    {
        get
        {
            return string.Format("{0}.{1}.{2}", PlayerManager.GetInstance().PlayerServer, PlayerManager.GetInstance().PlayerGUID, "ActivityDarwCardDate");
        }
    }

    /// <summary>
    /// OnCardsOnClick uses the digit in a card's name as an index into m_DCCards, so the hierarchy
    /// order GetComponentsInChildren returns must match those digits.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        m_DCReward = m_RewardItemParent.GetComponentsInChildren<ButtonAgent>();
        m_DCCards = m_RewardCardsParent.GetComponentsInChildren<ButtonAgent>();

        for (int i = 0; i < m_DCReward.Length; ++i)
        {
            ButtonAgent ba = m_DCReward[i];
            // Card and reward handlers are added with +=, while the three single buttons below are
            // assigned with =, which replaces any handler already set.
            ba.onClick += OnRewardOnClick;
        }

        for (int i = 0; i < m_DCCards.Length; ++i)
        {
            ButtonAgent ba = m_DCCards[i];
            ba.onClick += OnCardsOnClick;
        }
        m_DiamOpButton.onClick = OnDiamOnClick;
        m_StoneOpButton.onClick = OnStoneOnClick;
        m_ShuffleButton.onClick = OnResetOnClick;
        m_MessageBox.buttomMes += MessageCallBack;
        // The panel stays hidden until LoadData has either sent the initialize request or restored
        // local data.
        GetComponent<UIPanel>().enabled = false;
    }

    /// <summary>
    /// m_Adapter must exist before LoadData, because UpdateView and UpdateConsumeView read consume
    /// info from it.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // If this activity is found, its tip is switched off now that the window is open.
        TOperateActivity activity = OperateActivityManager.Instance.FindActivity(1140850798);
        if (activity != null)
        {
            TipView.TipManager.SetTip(string.Format(("OActivity.Complish.{0}.{1}"), activity.type, activity.id), false);
        }
        // OnDestroy removes these by building new delegates; C# delegates compare equal by target
        // and method, so an equality-based remove matches them.
        PlayerManager.GetInstance().onAttChg.Add(new IData.OnDataChanged(onPlayerAttChg));
        BagData.Instance.onItemCountChg.Add(new BagData.ItemCountNotify(onItemCountChg));
        m_Adapter = new DCTableAdapter(8);
        // InitializeView leaves m_Randoms with a shuffled 1..8 order; both load paths clear and
        // refill it later.
        InitializeView();
        LoadData();
    }

    void InitializeView()
    {
        // Kept up to date afterwards by onItemCountChg for the same item id.
        m_CurrentCount.text = BagData.Instance.CountItem(801).ToString();
        m_CurrentDiamCount.text = PlayerManager.GetInstance().stone.Value.ToString();
        InitializeShuffle();
    }

    //查看钻石信息
    void OnDiamOnClick(GameObject obj1)
    {
        // Shows reward info for this fixed item id with count 0 and jumps forward from this
        // window.
        RewardInfoWindow.ShowReward = TaskReward.NewReward(613, 0);
        WindowActor.mWData.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, gameObject);
    }

    //查看消耗道具信息
    void OnStoneOnClick(GameObject obj2)
    {
        // Shows the consume item that the adapter gives for level 1.
        RewardInfoWindow.ShowReward = TaskReward.NewReward(m_Adapter.GetConsumeInfo(1).consumeId, 0);
        WindowActor.mWData.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, gameObject);
    }

    //点击奖品击
    void OnRewardOnClick(GameObject obj)
    {
        // The clicked slot's ActivityDCReward supplies the item and count to show.
        ActivityDCReward script = obj.GetComponent<ActivityDCReward>();
        RewardInfoWindow.ShowReward = TaskReward.NewReward(script.item, script.count);
        WindowActor.mWData.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, gameObject);
    }

    //点击卡牌
    void OnCardsOnClick(GameObject o)
    {
        string name = o.name;
        // Takes the single character after the "Card" prefix: "Card3" gives 3, "Card12" gives 1. A
        // non-digit makes TryParse set the index to 0, and a name shorter than five characters
        // makes Substring throw.
        string nameLast = name.Substring("Card".Length, 1);
        int index = 0;
        int.TryParse(nameLast, out index);
        // Short-circuit order matters: CheckDrawCard runs only for a closed, still card, and when
        // it returns true it may already have opened the diamond shop or a shortage message.
        if (o.GetComponent<ActivityDCCard>().IsOpen || o.GetComponent<ActivityDCCard>().IsWinMove || CheckDrawCard())
            return;
        // The index is stored after the guards because DrawCardCallBack later uses m_Complish to
        // place the reward on this card.
        m_Complish = index;

        // When the flag is set, the draw is sent at once without a confirm box.
        if (DrawCardMessage.isSurePopUp)
            RequestServer(RequestType.drawCard);
        else
        {
            DCConsumeInfo info = m_Adapter.GetConsumeInfo(m_Level);
            // Cost text is the count followed by the unit, so count 20 and unit "X" give "20X",
            // which is put into the table template.
            string count_and_unit = info.consumecount.ToString() + info.unit;
            string template = TableManager.GetInstance().GetData<Dictionary>(241356).Value;
            // Confirming the box comes back through MessageCallBack with DrawOnce.
            m_MessageBox.Show(string.Format(template, count_and_unit), DrawCardType.DrawOnce);
        }
    }

    //点击重置卡牌按钮
    void OnResetOnClick(GameObject obj2)
    {
        // Only the first card's move state is checked, which stands for the whole deck while it
        // animates.
        if (m_DCCards[0].GetComponent<ActivityDCCard>().IsWinMove)
            return;
        // CheckFactor returns true when the reset limit is reached or there are too few diamonds,
        // and shows the matching message or shop.
        if (CheckFactor())
            return;

        if (DrawCardMessage.isResetSurePopUp)
            RequestServer(RequestType.Reset);
        else
        {
            Dictionary convert = TableManager.GetInstance().GetData<Dictionary>(30613);
            // The reset cost is joined to the unit text from a dictionary entry, in the same way
            // as the draw cost.
            string count_and_unit = m_Adapter.GetResetCost().ToString() + convert.Value;
            string template = TableManager.GetInstance().GetData<Dictionary>(241357).Value;
            m_MessageBox.Show(string.Format(template, count_and_unit), DrawCardType.ResetCard);
        }
    }

    /// <summary>
    /// Only DrawOnce and ResetCard send a request; any other type is ignored.
    /// </summary>
    void MessageCallBack(DrawCardType type)
    {
        switch (type)
        {
            case DrawCardType.DrawOnce:
                RequestServer(RequestType.drawCard);
                break;
            case DrawCardType.ResetCard:
                RequestServer(RequestType.Reset);
                break;
        }
    }

    /// <summary>
    /// When NeedRequest is false, LocalData is tried; it still falls back to the server if the
    /// record is empty.
    /// </summary>
    void LoadData()
    {
        if (NeedRequest())
        {
            RequestServer(RequestType.initialize);
        }
        else
        {
            LocalData();
        }
        // Enabled right away, even while a server reply is still pending.
        GetComponent<UIPanel>().enabled = true;
    }

    void RequestServer(RequestType type)
    {
        if (isDebug)
        {
            switch (type)
            {
                case RequestType.initialize:

                    break;
                case RequestType.drawCard:
                    // The fixed level argument is not used, since DrawCardCallBack replaces it
                    // with the adapter's pool level.
                    DrawCardCallBack(33, 2, 1, 1);
                    break;
                case RequestType.Reset:

                    break;
            }
        }
        else
        {
            switch (type)
            {
                case RequestType.initialize:
                    // Initialize and reset send the same packet and expect the same reply id; type
                    // 0 or 1 tells them apart, and each has its own callback.
                    CSInDrawCard initialize = PacketDistributed.CreatePacket(MessageID.CSInDrawCard) as CSInDrawCard;
                    initialize.type = 0;
                    MainToolkit.Instance.Request(initialize, MessageID.SCInDrawCardRet, OnUpdateCallBack);
                    break;
                case RequestType.drawCard:
                    CSDrawCard drawCard = PacketDistributed.CreatePacket(MessageID.CSDrawCard) as CSDrawCard;
                    // Asks for the next draw by number: after two draws m_Level is 2, so curTimes
                    // is 3.
                    drawCard.curTimes = m_Level + 1;
                    MainToolkit.Instance.Request(drawCard, MessageID.SCDrawCard, OnDrawCardCallBack);
                    break;
                case RequestType.Reset:
                    CSInDrawCard reset = PacketDistributed.CreatePacket(MessageID.CSInDrawCard) as CSInDrawCard;
                    reset.type = 1;
                    MainToolkit.Instance.Request(reset, MessageID.SCInDrawCardRet, OnResetCallBack);
                    break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the deck from the server: only the first non-empty reward list in the else-if chain
    /// is used, each id is looked up in ItemBase for its quality as cardType, and count keeps its
    /// default.
    /// </summary>
    void OnUpdateCallBack(int code, System.Object msg)
    {
        if (code == 0)
        {
            m_DrawCardDatas.Clear();
            SCInDrawCardRet start = msg as SCInDrawCardRet;
            m_ConsumeCount1 = start.reChouNum;

            if (start.draw_rewardId.refoundReward > 0)
            {
                // For the refound and normal branches the counts come from separate fields, not
                // from the lists' own sizes.
                for (int i = 0; i < start.draw_rewardId.refoundReward; i++)
                {
                    int id = start.draw_rewardId.rewards[i].rewardId;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (start.draw_rewardId.normalReward > 0)
            {
                for (int i = 0; i < start.draw_rewardId.normalReward; i++)
                {
                    string reward = start.draw_rewardId.rewards_1[i].normal;
                    int id = 0;
                    // Normal rewards arrive as strings; one that does not parse gives id 0, which
                    // is then looked up like any other id.
                    int.TryParse(reward, out id);
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (start.draw_rewardId.heroReward.Count > 0)
            {
                for (int i = 0; i < start.draw_rewardId.heroReward.Count; i++)
                {
                    int id = start.draw_rewardId.heroReward[i].heroId;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (start.draw_rewardId.rewardHeros.Count > 0)
            {
                for (int i = 0; i < start.draw_rewardId.rewardHeros.Count; i++)
                {
                    int id = start.draw_rewardId.rewardHeros[i].heroId;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (start.draw_rewardId.rewardItems.Count > 0)
            {
                for (int i = 0; i < start.draw_rewardId.rewardItems.Count; i++)
                {
                    int id = start.draw_rewardId.rewardItems[i].iId;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (start.draw_rewardId.rewardStrArr.Count > 0)
            {
                for (int i = 0; i < start.draw_rewardId.rewardStrArr.Count; i++)
                {
                    int id = start.draw_rewardId.rewardStrArr[i].strNum;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (start.draw_rewardId.rewardNums.Count > 0)
            {
                for (int i = 0; i < start.draw_rewardId.rewardNums.Count; i++)
                {
                    int id = start.draw_rewardId.rewardNums[i].iNum;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            // consumeLevel is the number of draws already used, so a mid-day initialize can report
            // cards drawn before.
            m_Level = start.consumeLevel;
            m_ConsumeCount1 = start.reChouNum;
            // InitializeShuffle appends to m_Randoms, so the old order is cleared first and the
            // list keeps 8 entries for Shuffle and SaveData.
            m_Randoms.Clear();
            // InitializeShuffle appends, so the Clear above keeps m_Randoms at 8 entries for
            // Shuffle and SaveData.
            InitializeShuffle();
            // Stored as a server time string; NeedRequest parses it back with DateTime.TryParse.
            RecordManager.Instance.Record.SetString(PlayerDateKey, MoDateUtil.ServerTime.ToString());

            // With no card recorded, FastUpdateView opens the first m_Level cards from the deck
            // order so the view matches the server's draw count.
            m_DrawedDatas.Clear();
            SaveData();
            //first用于判断是否是洗牌
            UpdateView(false);
        }
        else
        {
            Debug.LogError("DrawCard InitializCallBack Is Error!");
        }
    }

    /// <summary>
    /// Same deck rebuild as the initialize reply, but with the animated view and a local diamond
    /// charge.
    /// </summary>
    void OnResetCallBack(int code, System.Object msg)
    {
        if (code == 0)
        {
            m_DrawCardDatas.Clear();
            // Disabled while the reset animation runs; EffectUpdateView enables it again
            // m_ShuffleInterval seconds after the rewards are refilled.
            m_ShuffleButton.transform.GetComponent<UIImageButton>().isEnabled = false;
            SCInDrawCardRet reset = msg as SCInDrawCardRet;
            m_ConsumeCount1 = reset.reChouNum;
            if (reset.draw_rewardId.refoundReward > 0)
            {
                for (int i = 0; i < reset.draw_rewardId.refoundReward; i++)
                {
                    int id = reset.draw_rewardId.rewards[i].rewardId;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (reset.draw_rewardId.normalReward > 0)
            {
                for (int i = 0; i < reset.draw_rewardId.normalReward; i++)
                {
                    string reward = reset.draw_rewardId.rewards_1[i].normal;
                    int id = 0;
                    int.TryParse(reward, out id);
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (reset.draw_rewardId.heroReward.Count > 0)
            {
                for (int i = 0; i < reset.draw_rewardId.heroReward.Count; i++)
                {
                    int id = reset.draw_rewardId.heroReward[i].heroId;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (reset.draw_rewardId.rewardHeros.Count > 0)
            {
                for (int i = 0; i < reset.draw_rewardId.rewardHeros.Count; i++)
                {
                    int id = reset.draw_rewardId.rewardHeros[i].heroId;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (reset.draw_rewardId.rewardItems.Count > 0)
            {
                for (int i = 0; i < reset.draw_rewardId.rewardItems.Count; i++)
                {
                    int id = reset.draw_rewardId.rewardItems[i].iId;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (reset.draw_rewardId.rewardStrArr.Count > 0)
            {
                for (int i = 0; i < reset.draw_rewardId.rewardStrArr.Count; i++)
                {
                    int id = reset.draw_rewardId.rewardStrArr[i].strNum;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            else if (reset.draw_rewardId.rewardNums.Count > 0)
            {
                for (int i = 0; i < reset.draw_rewardId.rewardNums.Count; i++)
                {
                    int id = reset.draw_rewardId.rewardNums[i].iNum;
                    ItemBase item = TableManager.GetInstance().GetData<ItemBase>(id);
                    m_DrawCardDatas.Add(new DrawCardItem() { item = id, cardType = item.quality });
                }
            }
            m_Level = reset.consumeLevel;
            m_Randoms.Clear();
            InitializeShuffle();
            m_DrawedDatas.Clear();
            SaveData();
            // true selects the coroutine path, so cards close, shuffle and the rewards animate in.
            UpdateView(true);
            // The cost charged is what the adapter reports when the reply arrives, applied to the
            // local diamond value.
            PlayerManager.GetInstance().stone -= m_Adapter.GetResetCost();
        }
        else
        {
            Debug.LogError("DrawCard ResetCallBack Is Error!");
        }
    }

    /// <summary>
    /// A draw counts as done only when the code is 0 and both the reward and the item deduction
    /// succeeded; otherwise the client asks for initialize again to resync with the server.
    /// </summary>
    void OnDrawCardCallBack(int code, System.Object msgClass)
    {
        SCDrawCard draw = msgClass as SCDrawCard;
        if (code == 0 && draw.rewardSucc && draw.reduceItemSucc)
        {
            m_Level = draw.alreadyDrawTimes;
            // This local shadows the itemId field, which stays as CheckDrawCard left it.
            int itemId = 0;
            // The count stays 1 unless the reward comes from rewardItems, the only branch that
            // carries its own amount.
            int iNum = 1;
            if (draw.rewardId.refoundReward > 0)
            {
                // Each loop overwrites itemId, so when a list holds more than one entry only the
                // last one reaches DrawCardCallBack.
                for (int i = 0; i < draw.rewardId.refoundReward; i++)
                {
                    itemId = draw.rewardId.rewards[i].rewardId;
                }
            }
            else if (draw.rewardId.normalReward > 0)
            {
                for (int i = 0; i < draw.rewardId.normalReward; i++)
                {
                    string reward = draw.rewardId.rewards_1[i].normal;
                    int.TryParse(reward, out itemId);
                }
            }
            else if (draw.rewardId.heroReward.Count > 0)
            {
                for (int i = 0; i < draw.rewardId.heroReward.Count; i++)
                {
                    itemId = draw.rewardId.heroReward[i].heroId;
                }
            }
            else if (draw.rewardId.rewardHeros.Count > 0)
            {
                for (int i = 0; i < draw.rewardId.rewardHeros.Count; ++i)
                {
                    itemId = draw.rewardId.rewardHeros[i].heroId;
                }
            }
            else if (draw.rewardId.rewardItems.Count > 0)
            {
                for (int i = 0; i < draw.rewardId.rewardItems.Count; i++)
                {
                    itemId = draw.rewardId.rewardItems[i].iId;
                    iNum = draw.rewardId.rewardItems[i].iNum;
                }
            }
            else if (draw.rewardId.rewardStrArr.Count > 0)
            {
                for (int i = 0; i < draw.rewardId.rewardStrArr.Count; i++)
                {
                    itemId = draw.rewardId.rewardStrArr[i].strNum;
                }
            }
            else if (draw.rewardId.rewardNums.Count > 0)
            {
                for (int i = 0; i < draw.rewardId.rewardNums.Count; i++)
                {
                    itemId = draw.rewardId.rewardNums[i].iNum;
                }
            }
            // raiseLevel is passed on, but DrawCardCallBack replaces it with the pool level of the
            // reward.
            DrawCardCallBack(itemId, iNum, draw.raiseLevel, draw.alreadyDrawTimes);
        }
        else
        {
            Debug.LogError("DrawCard OnDrawCardCallBack Is Error!");
            RequestServer(RequestType.initialize);
        }
    }

    /// <summary>
    /// Marks the first reward slot for this item that is not yet received, flips the clicked card,
    /// records and saves it, and then charges the cost of the draw just made.
    /// </summary>
    void DrawCardCallBack(int rewardId, int iNum, int level, int times)
    {
        m_Level = times;
        // The level shown on the card comes from the adapter's pool for this reward, not from the
        // server.
        level = m_Adapter.GetPoolLevel(rewardId);
        for (int i = 0; i < m_DCReward.Length; ++i)
        {
            ActivityDCReward script = m_DCReward[i].GetComponent<ActivityDCReward>();
            if (script.item == rewardId && !script.isRecieved)
            {
                script.SetState(true);
                break;
            }
        }
        // m_Complish was set in OnCardsOnClick before the request, so the reward lands on the card
        // the player tapped.
        m_DCCards[m_Complish].GetComponent<ActivityDCCard>().OpenCard(rewardId, iNum, level, true);
        // Dictionary.Add throws on a duplicate key; the IsOpen check in OnCardsOnClick keeps an
        // opened card from getting here again.
        m_DrawedDatas.Add(m_Complish, new DrawCardItem() { item = rewardId, count = iNum, level = level });
        SaveData();
        // m_Level now counts the draw just made, so level m_Level - 1 is its cost: with times 3,
        // the cost of level 2 is charged.
        DCConsumeInfo info = m_Adapter.GetConsumeInfo(m_Level - 1);
        if (info.consumeId == 613)//钻石
            PlayerManager.GetInstance().stone -= m_Adapter.GetConsumeInfo(m_Level - 1).consumecount;//钻石-扣除的钻石
        else//物品
            BagData.Instance.UseItem(m_Adapter.GetConsumeInfo(m_Level - 1).consumeId, null, m_Adapter.GetConsumeInfo(m_Level - 1).consumecount, false);
        // Shows the cost of the following draw, or hides it once all cards are drawn.
        UpdateConsumeView();
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    void SaveData()
    {
        // Record layout is level?resetCount?deck?drawnItems?drawnCounts?drawnLevels?order, with
        // ':' between entries inside each field.
        string complish = m_Level.ToString();
        string resetCost = m_ConsumeCount1.ToString();
        //中奖道具id（8个）
        string drawCard = string.Empty;
        //玩家抽中的道具id（4个）
        string drawnReward = string.Empty;
        //玩家抽中道具的数量
        string drawnRewardClass = string.Empty;
        //玩家抽中道具的等级
        string drawnRewardCount = string.Empty;
        //洗牌的顺序id{1,2,3,4,5,6,7,8}
        string random = string.Empty;
        for (int i = 0; i < m_DCReward.Length; i++)
        {
            // One deck entry is written for each reward slot, so m_DrawCardDatas must hold at
            // least as many entries as there are slots.
            drawCard += m_DrawCardDatas[i].item.ToString() + ":";
        }
        for (int i = 0; i < m_DCCards.Length; i++)
        {
            if (m_DrawedDatas.ContainsKey(i))
            {
                // drawnRewardClass holds counts and drawnRewardCount holds levels; with card 2
                // opened on item 33 with count 2, drawnReward reads "-1:-1:33:-1:..." for eight
                // cards.
                drawnReward += m_DrawedDatas[i].item.ToString() + ":";
                drawnRewardClass += m_DrawedDatas[i].count.ToString() + ":";
                drawnRewardCount += m_DrawedDatas[i].level.ToString() + ":";
            }
            else
            {
                // Closed cards are written as item -1, count 0 and level 1, and LocalData skips
                // any entry whose item is -1.
                drawnReward += "-1" + ":";
                drawnRewardClass += "0" + ":";
                drawnRewardCount += "1" + ":";//关闭状态
            }
        }
        for (int i = 0; i < m_Randoms.Count; i++)
        {
            random += m_Randoms[i].ToString() + ":";
        }
        // Trims the trailing ':' from four fields; drawnRewardCount keeps its own, and LocalData
        // reads it only up to drawnReward.Length, so the extra empty element is never used.
        drawCard = drawCard.Substring(0, drawCard.Length - 1);
        drawnReward = drawnReward.Substring(0, drawnReward.Length - 1);
        drawnRewardClass = drawnRewardClass.Substring(0, drawnRewardClass.Length - 1);
        random = random.Substring(0, random.Length - 1);
        RecordManager.Instance.Record.SetString(PlayerDataKey, string.Format("{0}?{1}?{2}?{3}?{4}?{5}?{6}",
            complish, resetCost, drawCard, drawnReward, drawnRewardClass, drawnRewardCount, random));
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    void LocalData()
    {
        // Called once, from LoadData during Start, so the deck list and the drawn map are still
        // empty and are only added to here.
        string localStr = RecordManager.Instance.Record.GetString(PlayerDataKey, string.Empty);
        if (string.IsNullOrEmpty(localStr))
        {
            RequestServer(RequestType.initialize);
            return;
        }
        string[] records = localStr.Split('?');
        int complish = 0;
        // A field that fails to parse gives 0 through TryParse.
        int.TryParse(records[0], out complish);
        int resetCost = 0;
        int.TryParse(records[1], out resetCost);
        m_ConsumeCount1 = resetCost;
        m_Level = complish;
        string[] drawCard = records[2].Split(':');
        string[] drawnReward = records[3].Split(':');
        string[] drawnRewardClass = records[4].Split(':');
        string[] drawnRewardCount = records[5].Split(':');
        string[] random = records[6].Split(':');

        int item = 0;
        for (int i = 0; i < drawCard.Length; i++)
        {
            // Deck entries that parse to 0 are skipped, so a damaged entry makes the deck shorter.
            int.TryParse(drawCard[i], out item);
            if (item != 0)
            {
                ItemBase dataBase = TableManager.GetInstance().GetData<ItemBase>(item);
                m_DrawCardDatas.Add(new DrawCardItem() { item = item, cardType = dataBase.quality });
            }
        }
        {
            item = 0;
            int count = 0;
            int type = 1;
            for (int i = 0; i < drawnReward.Length; i++)
            {
                int.TryParse(drawnReward[i], out item);
                int.TryParse(drawnRewardClass[i], out count);
                int.TryParse(drawnRewardCount[i], out type);
                // Only real draws are added to the map; -1 marks a closed card, and its position i
                // stays the card index.
                if (item != -1)
                {
                    m_DrawedDatas.Add(i, new DrawCardItem() { item = item, count = count, level = type });
                }
            }
        }
        m_Randoms.Clear();
        int rd = 0;
        for (int i = 0; i < random.Length; i++)
        {
            // The order is taken as saved, with no check that it still holds 1..8.
            int.TryParse(random[i], out rd);
            m_Randoms.Add(rd);
        }

        UpdateView(false);
    }

    /// <summary>
    /// 判断是否需要请求服务器刷新
    /// </summary>
    /// <returns><c>true</c>允许刷新<c>false</c>不允许刷新.</returns>
    public static bool NeedRequest()
    {
        // true when no date was ever stored; otherwise MoDateUtil decides from the stored time. An
        // unparsable date gives DateTime.MinValue.
        bool result;
        string localDate = RecordManager.Instance.Record.GetString(PlayerDateKey, string.Empty);
        if (string.IsNullOrEmpty(localDate))
        {
            result = true;
        }
        else
        {
            System.DateTime localTime;
            System.DateTime.TryParse(localDate, out localTime);
            result = MoDateUtil.IsUpdateData(localTime);
        }
        return result;
    }

    /// <summary>
    /// 刷新视图表现
    /// </summary>
    void UpdateView(bool first)
    {
        if (first == false)
        {
            FastUpdateView();
        }
        else
        {
            StartCoroutine(EffectUpdateView());
        }
        UpdateConsumeView();
    }

    void FastUpdateView()
    {
        // Reward slots show the deck sorted by quality, while cards keep deck order by index.
        DrawCardItem[] tempkeepRewards = SortReward();
        // Computed once before the loop, so it stays true even after this loop adds cards to the
        // map.
        bool isenmpty = EnmptyCards();
        for (int i = 0; i < m_DCReward.Length; i++)
        {
            m_DCReward[i].GetComponent<ActivityDCReward>().Init(tempkeepRewards[i].item, 0);
            m_DCReward[i].GetComponent<ActivityDCReward>().SetState(false);
        }

        for (int i = 0; i < m_DCCards.Length; i++)
        {
            if (m_DrawedDatas.ContainsKey(i))
            {
                m_DCCards[i].GetComponent<ActivityDCCard>().OpenCard(m_DrawedDatas[i].item, m_DrawedDatas[i].count,
                                                                     m_Adapter.GetPoolLevel(m_DrawedDatas[i].item), false);
            }
            else
            {
                // Only when no card is recorded: with m_Level 3, cards 0, 1 and 2 open with deck
                // entries 0 to 2 and are added to the map.
                if (m_Level > i && m_Level > 0 && isenmpty == true)
                {
                    m_DCCards[i].GetComponent<ActivityDCCard>().OpenCard(m_DrawCardDatas[i].item, m_DrawCardDatas[i].count,
                                                                        m_Adapter.GetPoolLevel(m_DrawCardDatas[i].item), false);
                    m_DrawedDatas.Add(i, new DrawCardItem() { item = m_DrawCardDatas[i].item, count = m_DrawCardDatas[i].count, level = m_Adapter.GetPoolLevel(m_DrawCardDatas[i].item) });
                    for (int j = 0; j < m_DCReward.Length; ++j)
                    {
                        if (m_DCReward[j].GetComponent<ActivityDCReward>().item == m_DrawCardDatas[i].item)
                        {
                            m_DCReward[j].GetComponent<ActivityDCReward>().SetState(true);
                            break;
                        }
                    }
                }
                else
                {
                    m_DCCards[i].GetComponent<ActivityDCCard>().Close(false);
                }
            }
        }
        // Each drawn item marks the first unreceived slot with the same item, so two drawn cards
        // with one item mark two slots.
        foreach (DrawCardItem data in m_DrawedDatas.Values)
        {
            for (int j = 0; j < m_DCReward.Length; ++j)
            {
                ActivityDCReward temp = m_DCReward[j].GetComponent<ActivityDCReward>();
                if (data.item == temp.item && !temp.isRecieved)
                {
                    temp.SetState(true);
                    break;
                }
            }
        }
        // No delay, so card backs switch to their shuffled faces at once.
        Shuffle(false);

        // Saves the cards opened by the branch above so the next load finds them in the map.
        if (isenmpty == true)
        {
            SaveData();
        }
    }

    /// <summary>
    /// Opens or closes every card with animation, waits for the card tween, shuffles, plays the
    /// reward entry tween, then refills the slots.
    /// </summary>
    IEnumerator EffectUpdateView()
    {
        //服务器请求动画完成后
        float lasTime = m_DCCards[0].GetComponent<TweenCtrl>().m_ForwardTime; ;
        int i;
        for (i = 0; i < m_DCCards.Length; i++)
        {
            if (m_DrawedDatas.ContainsKey(i))
            {
                m_DCCards[i].GetComponent<ActivityDCCard>().OpenCard(m_DrawedDatas[i].item, m_DrawedDatas[i].count, m_DrawedDatas[i].level, true);
            }
            else
            {
                m_DCCards[i].GetComponent<ActivityDCCard>().Close(true);
            }
        }
        // Waits for the first card's forward tween time, taken as the length of the open and close
        // motion for all cards.
        yield return new WaitForSeconds(lasTime);
        Shuffle(true);
        m_RewardEnterAni.GetComponent<TweenCtrl>().PlayForward();
        float lasTime1 = m_RewardEnterAni.GetComponent<TweenCtrl>().m_ForwardTime;
        // Slots are refilled 0.05 s before the entry tween ends.
        yield return new WaitForSeconds(lasTime1 - 0.05f);
        DrawCardItem[] tempkeepRewards = SortReward();
        for (int j = 0; j < m_DCReward.Length; j++)
        {
            m_DCReward[j].GetComponent<ActivityDCReward>().Init(tempkeepRewards[j].item, 0);
            m_DCReward[j].GetComponent<ActivityDCReward>().SetState(false);
        }
        foreach (DrawCardItem data in m_DrawedDatas.Values)
        {
            for (int j = 0; j < m_DCReward.Length; ++j)
            {
                ActivityDCReward temp = m_DCReward[j].GetComponent<ActivityDCReward>();
                if (data.item == temp.item && !temp.isRecieved)
                {
                    temp.SetState(true);
                    break;
                }
            }
        }
        // Only the reset path disables this button, so only after a reset does the coroutine wait
        // and enable it again.
        if (!m_ShuffleButton.transform.GetComponent<UIImageButton>().isEnabled)
        {
            yield return new WaitForSeconds(m_ShuffleInterval);
            m_ShuffleButton.transform.GetComponent<UIImageButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// 把奖品排序按照品阶的
    /// </summary>
    /// <returns>The reward.</returns>
    DrawCardItem[] SortReward()
    {
        DrawCardItem temp;
        DrawCardItem[] tempDatas = new DrawCardItem[m_DrawCardDatas.Count];
        m_DrawCardDatas.CopyTo(tempDatas);
        for (int i = 0; i < tempDatas.Length; ++i)
        {
            for (int j = i + 1; j < tempDatas.Length; ++j)
            {
                if (tempDatas[j].cardType > tempDatas[i].cardType)
                {
                    temp = tempDatas[j];
                    tempDatas[j] = tempDatas[i];
                    tempDatas[i] = temp;
                }
            }
        }
        return tempDatas;
    }

    /// <summary>
    /// 根据PlayerManager的属性变化刷新界面
    /// </summary>
    void onPlayerAttChg(int att, System.Object value)
    {
        PlayerAttType attType = (PlayerAttType)att;
        if (attType != PlayerAttType.player_diamond)
            return;
        m_CurrentDiamCount.text = PlayerManager.GetInstance().stone.Value.ToString();
    }

    /// <summary>
    /// Only the one tracked item refreshes the count label.
    /// </summary>
    void onItemCountChg(int itemId, int num)
    {
        if (itemId == 801)
            m_CurrentCount.text = BagData.Instance.CountItem(801).ToString();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removes the two listeners added in Start.
        PlayerManager.GetInstance().onAttChg.Remove(new IData.OnDataChanged(onPlayerAttChg));
        BagData.Instance.onItemCountChg.Remove(new BagData.ItemCountNotify(onItemCountChg));
    }

    /// <summary>
    /// 第一次时客户端洗牌
    /// </summary>
    void InitializeShuffle()
    {
        for (int i = 0; i < 8; i++)
        {
            m_Randoms.Add(i + 1);
        }
        int j = 0, j1 = 0;
        int tempnuber = 0;
        for (int i = 0; i < 50; i++)
        {
            j = Random.Range(0, 8);
            j1 = Random.Range(0, 8);
            tempnuber = m_Randoms[j];
            m_Randoms[j] = m_Randoms[j1];
            m_Randoms[j1] = tempnuber;
        }
    }

    /// <summary>
    /// 播放洗牌动画
    /// </summary>
    void Shuffle(bool needAnim)
    {
        if (m_DCCards.Length > m_Randoms.Count)
        {
            Debug.LogError("length not match!");
            return;
        }
        for (int i = 0; i < m_DCCards.Length; i++)
        {
            m_DCCards[i].GetComponent<ActivityDCCard>().SetBackGround(m_Randoms[i],
                (needAnim == false ? 0 : interval), m_ShuffleInterval);
        }
    }

    /// <summary>
    /// 刷新消耗显示
    /// </summary>
    void UpdateConsumeView()
    {
        string icon;
        int count;
        DCConsumeInfo info = m_Adapter.GetConsumeInfo(m_Level);
        icon = info.consumeIcon;
        count = m_Adapter.GetConsumeInfo(m_Level).consumecount;
        GHelper.setSprite(m_ConsumeIcon, icon);
        m_ConsumeCount.text = count.ToString();
        if (m_Level >= m_DCCards.Length)
        {
            m_ConsumeCount.enabled = false;
            m_ConsumeIcon.enabled = false;
            m_ConsumeTitle.enabled = false;
        }
        else
        {
            m_ConsumeCount.enabled = true;
            m_ConsumeIcon.enabled = true;
            m_ConsumeTitle.enabled = true;
        }
    }

    /// <summary>
    /// Returns true to block a draw: all eight drawn, too few diamonds (opens the shop for the
    /// shortfall) or too few items (shows a message). Example: cost 50 with 30 diamonds opens the
    /// shop for 20.
    /// </summary>
    bool CheckDrawCard()
    {
        DCConsumeInfo info = m_Adapter.GetConsumeInfo(m_Level);
        itemId = info.consumeId;
        DCConsumeInfo info1 = m_Adapter.GetConsumeInfo(m_Level);
        if (m_Level >= 8)
            return true;
        // Here this consume id means the cost is paid in diamonds from the player's stone value;
        // any other id is counted in the bag.
        if (info.consumeId == 613)
        {
            DCConsumeInfo info2 = m_Adapter.GetConsumeInfo(m_Level);
            if (info2.consumecount > PlayerManager.GetInstance().stone.Value)
            {
                DCConsumeInfo info3 = m_Adapter.GetConsumeInfo(m_Level);
                PropShopWindow.BuyDiamond(info3.consumecount - PlayerManager.GetInstance().stone.Value);
                return true;
            }
        }
        else
        {
            DCConsumeInfo info2 = m_Adapter.GetConsumeInfo(m_Level);
            if (info2.consumecount > BagData.Instance.CountItem(m_Adapter.GetConsumeInfo(m_Level).consumeId))
            {
                // The answer goes to onMsgConfirm, which reads the itemId field set at the top of
                // this method.
                MsgCenter.ShowMessage(375, onMsgConfirm, "itemName=" + info1.unit);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Buttons 1 and 3 open the source path for the missing consume item; true is returned for
    /// every button.
    /// </summary>
    private bool onMsgConfirm(int button)
    {
        if (button == 1 || button == 3)
        {
            ItemBase item = TableManager.GetInstance().GetData<ItemBase>(itemId);
            ItemPathWindow.ShowPath(item, JumpType.forward, null);
        }
        return true;
    }

    /// <summary>
    /// Returns true to block a reset: the reset limit has been reached, or diamonds are short, in
    /// which case the shop opens for the difference.
    /// </summary>
    bool CheckFactor()
    {
        if (m_ConsumeCount1 >= m_Adapter.GetResetMaxCount())
        {
            MsgCenter.ShowMessageIgnoreSame(374);
            return true;
        }
        if (m_Adapter.GetResetCost() > PlayerManager.GetInstance().stone.Value)
        {
            PropShopWindow.BuyDiamond(m_Adapter.GetResetCost() - PlayerManager.GetInstance().stone.Value);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses num of the item and returns true only when UseItem returns a positive value.
    /// </summary>
    bool UpdateItemUI(int itemId, int num)
    {
        int ret = BagData.Instance.UseItem(itemId, null, num, false);
        if (ret <= 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// true when no drawn entry holds a real item, meaning neither 0 nor -1; an empty map also
    /// gives true.
    /// </summary>
    bool EnmptyCards()
    {
        foreach (DrawCardItem data in m_DrawedDatas.Values)
        {
            if (data.item != 0 && data.item != -1)
            {
                return false;
            }
        }
        return true;
    }
}
