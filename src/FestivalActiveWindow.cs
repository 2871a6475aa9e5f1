/*
 * Runs a shared activity window with three paid actions, a shared progress bar, stage rewards and
 * a personal contribution reward. Start finds the activity manager, reads its state and the
 * SociatyAction, SociatyActivity and reward tables, draws the window, and subscribes to manager,
 * bag and player notifications. An action click stores the chosen type and sends a request. A
 * successful reply adds a log row, starts that button's cooldown in the manager's remainTimes and
 * plays an effect that starts the bar animation. Update counts the cooldowns down every frame and
 * moves the bar toward its target. OnDestroy must remove every listener that Start added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using ElviTix.TableUtility;
using ElviTix.Sociaty;
using UModule.Net;
using com.elvitix.mo.message;

public class FestivalActiveWindow : WindowActor
{
    //inspector
    public UIGrid scrollView;
    /// <summary>
    /// Template row that AddScorllList clones once for each activity log entry.
    /// </summary>
    public GameObject itemView;
    /// <summary>
    /// Slot i shows the background of SociatyActivity row i+2. UpdateActivityRewardUI grays the
    /// slot and sets its "Receive" marker from the manager's indices.
    /// </summary>
    public UISprite[] rewardSprites;
    /// <summary>
    /// Tip buttons 0 to 3 each show their own message. The TweenCtrl on the button with the same
    /// index is also used as the claim animation for that reward slot.
    /// </summary>
    public ButtonAgent[] rewardTipsBtn;
    public UISprite bigRewardSprite;

    public UISprite myRewardSprite;
    public UISprite myRewardBox;
    public ButtonAgent myRewardUIBtn;

    /// <summary>
    /// Value is the manager's Progress divided by the current level's Progress target from the
    /// table. Update animates it.
    /// </summary>
    public UIProgressBar scorllBar;

    /// <summary>
    /// Button i pairs with btnMask[i], btnMaskTime[i], canClicks[i], remainTimes[i], costNums[i]
    /// and SociatyAction id i+1.
    /// </summary>
    public ButtonAgent[] activeBtn;
    public GameObject[] btnMask;
    public UILabel[] btnMaskTime;

    public ButtonAgent bigRwardBtn;
    public ButtonAgent myRewardBtn;

    /// <summary>
    /// Cost icon and amount for each action button. Slot i comes from consumeRewards[i+1] and is
    /// hidden when that action has no cost.
    /// </summary>
    public UISprite[] ConsumeSprites;
    public UILabel[] ConsumeLabels;

    public UILabel myContributionLable;
    public UILabel MyContriOfferLabel;

    public UILabel sociatyContriTxt;
    public UILabel sociatyLvTxt;

    public ButtonAgent ruleBtn;
    public GameObject rulePanle;

    /// <summary>
    /// Shows the first cost of action id 2. consume2Txt holds the bag count of that item and
    /// dimoTxt holds the player's diamonds.
    /// </summary>
    public UISprite consume2;
    public UILabel consume2Txt;
    public UILabel dimoTxt;

    //constant
    public const string WINDOW_NAME = "FestivalActiveWindow";

    //private
    public static string ShowRule
    {
        // The key is made from the account and the player id, so each player under each account
        // keeps a separate flag.
        get
        {
            string key = string.Format("{0}.{1}.ShowRule", PlayerManager.GetInstance().m_IdentifyAccount, PlayerManager.GetInstance().m_Id);
            return key;
        }
    }
    public static string ShowRedPoint
    {
        get
        {
            string key = string.Format("{0}.{1}.ShowRedPoint", PlayerManager.GetInstance().m_IdentifyAccount, PlayerManager.GetInstance().m_Id);
            return key;
        }
    }
    // The red point's record key under the names the manager and the entry use.
    public static string QueFlag { get { return ShowRedPoint; } }
    /// <summary>
    /// The new modifier hides an inherited static member named key.
    /// </summary>
    public static new string key { get { return ShowRedPoint; } }
    /// <summary>
    /// Activity state last seen by this window. Update compares it with the manager's State to
    /// notice a level change while the bar is animating.
    /// </summary>
    int myLv = 1;
    int myContribution;
    /// <summary>
    /// Holds the current level's progress target from the table, not a level number.
    /// </summary>
    int soniatyLv;
    /// <summary>
    /// Shared progress at the start of the current bar animation. It is set to the manager's
    /// Progress once the animation ends.
    /// </summary>
    int sociatyContribution;

    /// <summary>
    /// Children of the scene object "mPposition". UpdateLocalState shows only the one that matches
    /// state 1 to 5.
    /// </summary>
    GameObject mStep1;
    GameObject mStep2;
    GameObject mStep3;
    GameObject mStep4;
    GameObject mStep5;

    /// <summary>
    /// Click permission for each action button. UpdateThreeBtnState also requires the cooldown to
    /// be over.
    /// </summary>
    bool[] canClicks = new bool[3];
    /// <summary>
    /// Personal stage rewards, in the order of the ids listed in ConstDefinition row 382. It is
    /// indexed in parallel with the manager's rewardStage.
    /// </summary>
    List<BagData.Item> rewardItems = new List<BagData.Item>();
    /// <summary>
    /// Cooldown seconds for each action, in the order the SociatyAction pool enumerates. The 3 is
    /// only a starting capacity.
    /// </summary>
    List<float> costingTimes = new List<float>(3);
    /// <summary>
    /// Empty until InitBtnState replaces it with the manager's list. Update and UpdateThreeBtnState
    /// index into it.
    /// </summary>
    List<float> remainTimes = new List<float>(3);

    /// <summary>
    /// Daily use cap for each action. A table value of 0 becomes int.MaxValue, so times[i] &lt;
    /// costNums[i] then always holds.
    /// </summary>
    int[] costNums = new int[3];
    /// <summary>
    /// Keyed by SociatyAction id. The value is null when that action's consume_rewards parse to
    /// nothing.
    /// </summary>
    Dictionary<int, TaskReward[]> consumeRewards = new Dictionary<int, TaskReward[]>();

    /// <summary>
    /// Seconds the bar takes to travel from curProgress to targetProgress.
    /// </summary>
    float SliderUpdateTime = 0.3f;
    FestivalActiveManager mActiveManager;
    /// <summary>
    /// Text for each button naming the missing cost. It is empty when the cost and the daily cap
    /// are both met.
    /// </summary>
    string[] btnTip = new string[3] { string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// Set on click and read in onGetMyAvtiveInfo, because the reply does not carry the action type
    /// here.
    /// </summary>
    ActiveType mActiveType;
    TweenCtrl openRewardTween;
    public TweenCtrl activeEffect;
    public TweenCtrl bigRewardEffect;
    /// <summary>
    /// While true, UpdateActivityRewardUI waits for the claim tween instead of redrawing the slots.
    /// </summary>
    bool playOpeRewardEffect = false;
    /// <summary>
    /// True while Update animates the bar. UpdateContri skips its bar and text writes during that
    /// time.
    /// </summary>
    bool UpdateContriBySlider = false;

    /// <summary>
    /// Start fraction of the bar animation. targetProgress is the end fraction and displayProgress
    /// the running fraction checked against it.
    /// </summary>
    float curProgress;
    float targetProgress;
    float displayProgress;
    bool canShowStrengthTip = false;

    //life circle

    public override string name { get { return WINDOW_NAME; } }

    protected override void Start()
    {
        base.Start();

        // Looks up the manager by a fixed activity id. Everything below depends on it.
        mActiveManager = OperateActivityManager.Instance.FindActivity(1140850736) as FestivalActiveManager;
        // Without a manager it logs and returns before any UI setup or listener registration.
        if (mActiveManager == null)
        {
            LogManager.GetInstance().LogError("错误：没有找到activeManager");
            return;
        }
        GameObject step1 = GameObject.Find("mPposition");
        mStep1 = ComponentToolkit.FindChildByName(step1, "step1");
        mStep2 = ComponentToolkit.FindChildByName(step1, "step2");
        mStep3 = ComponentToolkit.FindChildByName(step1, "step3");
        mStep4 = ComponentToolkit.FindChildByName(step1, "step4");
        mStep5 = ComponentToolkit.FindChildByName(step1, "step5");

        // Log rows come from the manager's cache first. Init then reads state and tables and
        // draws, and the click handlers are wired last.
        InitScorllList();
        Init();
        InitUIEvent();
        // OnDestroy removes these three registrations.
        mActiveManager.mNotifyList.Add(onDataChange);
        BagData.Instance.mNotifyList.Add(OnItemChanged);
        PlayerManager.GetInstance().mNotifyList.Add(onPlayerValueChanged);

        // The ?. operator skips the quit listener when the instance is null, as well as when its
        // data is null.
        if (SociatyManager.Instance?.mSociatyData != null)
            SociatyManager.Instance.mSociatyData.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);

        // On the first open for this account and player, the flag is stored and a rule click is
        // simulated, so the rule panel opens only once.
        if (!RecordManager.instance.localData.HasKey(ShowRule))
        {
            RecordManager.instance.localData.SetBoolean(ShowRule, true);
            ruleBtn.DoBtnClick();
        }
    }

    /// <summary>
    /// Caches the manager's state, then rebuilds table data and the whole window. Start calls it,
    /// and onGetInfo calls it again after a refetch.
    /// </summary>
    void Init()
    {
        myLv = mActiveManager.State;
        myContribution = mActiveManager.OwnProgress;
        // Reads the progress target of the table row keyed by the current State.
        SociatyActivity activeData = TableManager.GetInstance().GetData<SociatyActivity>(mActiveManager.State);
        soniatyLv = activeData.Progress;
        sociatyContribution = mActiveManager.Progress;

        InitTableInfo();
        InitWindowInfo();
    }

    void SociatyMemberQuitEvent(GangEvent type, object notifier, object[] objects)
    {
        // Expects the quitting GangMember in objects[0]. When that member led the group, message
        // 193 appears and its OK button jumps to MainWindow.
        GangMember gangMember = objects[0] as GangMember;
        if (gangMember.mIsGangLeader == true)
            MsgCenter.ShowMessage(193, onClickOk);

    }

    bool onClickOk(int obj)
    {
        WindowActor.Instance.JumpToWindow("MainWindow", WindowActor.JumpType.forward, null, null);
        return true;
    }

    public void OnApplicationFocus(bool focus)
    {
        // When focus returns, it refetches activity info. onGetInfo then reruns Init so the cached
        // values and the UI follow the new data.
        if (focus == true)
            mActiveManager.SendGetActivityInfo(onGetInfo);
    }

    void onGetInfo(int messageId, object package)
    {
        Init();
    }

    void onPlayerValueChanged(int player_data_key, object value)
    {
        // Only coin or diamond changes can change whether a cost is met.
        if (player_data_key == (int)PlayerAttType.player_coin || player_data_key == (int)PlayerAttType.player_diamond)
            CheckBtnIsCanClick();
    }

    public void OnDestroy()
    {
        // Mirrors the registrations in Start so that notifications stop reaching this window once
        // it is destroyed.
        mActiveManager.mNotifyList.Remove(onDataChange);
        BagData.Instance.mNotifyList.Remove(OnItemChanged);
        PlayerManager.GetInstance().mNotifyList.Remove(onPlayerValueChanged);

        if (SociatyManager.Instance?.mSociatyData != null)
            SociatyManager.Instance.mSociatyData.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
    }

    /// <summary>
    /// Lowers the manager's remainTimes[index] by one for each second waited, then clamps it to 0.
    /// For example 2.5 becomes 1.5, 0.5, then -0.5, which is stored as 0.
    /// </summary>
    IEnumerator SubCoollingTime(int index)
    {
        int n = index;
        while (mActiveManager.remainTimes[n] > 0)
        {
            mActiveManager.remainTimes[n]--;
            yield return new WaitForSeconds(1);
        }
        mActiveManager.remainTimes[n] = 0;
    }

    /// <summary>
    /// Any bag change rechecks costs and refreshes the item count text.
    /// </summary>
    void OnItemChanged(int itmeid, int count)
    {
        CheckBtnIsCanClick();
    }

    void InitTableInfo()
    {
        Dictionary<int, TableBase> dictionary = TableManager.GetInstance().GetDataPool(typeof(SociatyAction));

        foreach (var item in dictionary.Values)
        {
            SociatyAction type = item as SociatyAction;
            costingTimes.Add(type.cost_time);
        }

        // Parses row 382's stringValue into an int array of JsonRward ids. The first reward of
        // each row becomes one personal reward item with its count.
        ConstDefinition consumeTable = (TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 382) as ConstDefinition);
        int[] consumeIds = GHelper.toIntArray(consumeTable.stringValue);
        for (int i = 0; i < consumeIds.Length; i++)
        {
            JsonRward type = TableManager.GetInstance().GetData<JsonRward>(consumeIds[i]);
            TaskReward[] rewards = TaskReward.NewRewards(type.rewards);
            BagData.Item item = new BagData.Item(rewards[0].id);
            item.count = rewards[0].count;
            rewardItems.Add(item);
        }

        Dictionary<int, TableBase> dictionary1 = TableManager.GetInstance().GetDataPool(typeof(SociatyAction));

        foreach (var item in dictionary1.Values)
        {
            SociatyAction type = item as SociatyAction;
            TaskReward[] rewards = TaskReward.NewRewards(type.consume_rewards);
            // Every action id gets an entry, so ContainsKey holds for any action in the pool.
            if (rewards != null)
                consumeRewards[type.id] = rewards;
            else
                consumeRewards[type.id] = null;
        }

        for (int i = 0; i < costNums.Length; i++)
        {
            // costNums[i] reads SociatyAction id i+1.
            SociatyAction type = TableManager.GetInstance().GetData<SociatyAction>(i + 1);
            costNums[i] = type.daily_cost_time;
            if (type.daily_cost_time == 0)
                costNums[i] = int.MaxValue;
        }
    }

    void InitUIEvent()
    {
        // All action buttons share one handler, and so do all tip buttons. Each handler finds the
        // button's index by comparing transforms.
        for (int i = 0; i < activeBtn.Length; i++)
            activeBtn[i].m_Handler = onActiveBtn_Click;
        for (int i = 0; i < rewardTipsBtn.Length; i++)
            rewardTipsBtn[i].m_Handler = onTipsBtn_Click;

        bigRwardBtn.m_Handler = bigRwardBtn_Click;
        myRewardBtn.m_Handler = myRewardBtn_Click;
        ruleBtn.m_Handler = ruleBtn_Click;
        myRewardUIBtn.m_Handler = myRewardUIBtn_Click;
    }

    void myRewardUIBtn_Click(GameObject value)
    {
        TaskReward item = new TaskReward();
        // Shows the next personal reward, index myRoundIndex+1. The item is passed through the
        // static RewardInfoWindow.item before the jump.
        item.id = rewardItems[mActiveManager.myRoundIndex + 1].tableItem.id;
        item.type = TaskReward.RewardType.item;
        RewardInfoWindow.item = item;
        WindowActor.Instance.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, value);
    }

    void ruleBtn_Click(GameObject value)
    {
        // Activates the rule panel, then plays its tween forward if it has one.
        rulePanle.SetActive(true);
        TweenCtrl tween = rulePanle.gameObject.GetComponent<TweenCtrl>();
        if (tween)
            tween.PlayForward();
    }

    void onTipsBtn_Click(GameObject obj)
    {
        for (int i = 0; i < rewardTipsBtn.Length; i++)
        {
            // Tip buttons 0 to 3 map to messages 385 to 388. Any other index shows nothing.
            if (rewardTipsBtn[i].gameObject.transform == obj.transform)
            {
                switch (i)
                {
                    case 0:
                        MsgCenter.ShowMessage(385);
                        break;
                    case 1:
                        MsgCenter.ShowMessage(386);
                        break;
                    case 2:
                        MsgCenter.ShowMessage(387);
                        break;
                    case 3:
                        MsgCenter.ShowMessage(388);
                        break;
                }
            }
        }
    }

    void myRewardBtn_Click(GameObject value)
    {
        // The reply goes to onOpenMyReward. On success it disables the button and redraws the
        // personal reward panel. Two error codes map to messages.
        mActiveManager.SendOpenMyReward(onOpenMyReward);
    }

    void onOpenMyReward(int messageId, object package)
    {
        if (messageId == (int)ErrorCode.EC_SUCCESS)
        {
            myRewardBtn.m_Interactive = false;
            UpdateMyRewardUI();
        }
        else if (messageId == (int)ErrorCode.EC_ACTIVITY_INFO_MISSING)
            MsgCenter.ShowMessage(381);
        else if (messageId == (int)ErrorCode.EC_ACTIVITY_CFG_MISSING)
            MsgCenter.ShowMessage(380);
    }

    void bigRwardBtn_Click(GameObject value)
    {
        mActiveManager.SendOpenReward(onOpenReward);
    }

    void onOpenReward(int messageId, object package)
    {
        if (messageId == (int)ErrorCode.EC_SUCCESS)
        {
            // Marks the slot at the manager's roundIndex, as read when the reply arrives, as
            // received.
            GameObject ob = rewardSprites[mActiveManager.roundIndex].gameObject.transform.parent.FindChild("Receive").gameObject;
            ob.SetActive(true);

            // Moves that index's tip button tween onto the reward sprite and plays it. The flag
            // then makes UpdateActivityRewardUI wait for the tween to finish.
            openRewardTween = rewardTipsBtn[mActiveManager.roundIndex].gameObject.GetComponent<TweenCtrl>();
            if (openRewardTween)
            {
                openRewardTween.gameObject.transform.position = rewardSprites[mActiveManager.roundIndex].gameObject.transform.position;
                openRewardTween.PlayForward();
            }
            playOpeRewardEffect = true;
            UpdateActivityRewardUI();
        }

        else if (messageId == (int)ErrorCode.EC_ACTIVITY_INFO_MISSING)
            MsgCenter.ShowMessage(381);
        else if (messageId == (int)ErrorCode.EC_ACTIVITY_CFG_MISSING)
            MsgCenter.ShowMessage(380);
    }

    void onActiveBtn_Click(GameObject value)
    {
        // While the activity is closed, message 379 appears and no request is sent.
        if (!mActiveManager.OpenTime.mIsOpen)
        {
            MsgCenter.ShowMessage(379);
            return;
        }
        for (int i = 0; i < activeBtn.Length; i++)
        {
            if (activeBtn[i].gameObject.transform == value.transform)
            {
                switch (i)
                {
                    case 0:
                        // The type is stored before sending because the reply handler reads it.
                        mActiveType = ActiveType.repair;
                        SendMyActiveInfo(ActiveType.repair);
                        break;
                    case 1:
                        mActiveType = ActiveType.crazyRepair;
                        SendMyActiveInfo(ActiveType.crazyRepair);
                        break;
                    case 2:
                        mActiveType = ActiveType.superRepair;
                        SendMyActiveInfo(ActiveType.superRepair);
                        break;
                }
                break;
            }
        }
    }

    void SendMyActiveInfo(ActiveType type)
    {
        // Sends the action type as an int to the Chat server. The SCMyActive reply is routed to
        // onGetMyAvtiveInfo.
        CSMyActive packet = PacketDistributed.CreatePacket(MessageID.CSMyActive) as CSMyActive;
        packet.SetType((int)type);
        MainToolkit.Instance.Request(packet, MessageID.SCMyActive, NetworkManager.ServerType.Chat, onGetMyAvtiveInfo);
    }

    void onGetMyAvtiveInfo(int messageId, object package)
    {
        if (messageId == (int)ErrorCode.EC_SUCCESS)
        {
            // Builds a log entry locally from the player name, the stored type and the table
            // contribution, then adds it to the grid and to the manager's list.
            ActiveInfo info = new ActiveInfo();
            info.name = PlayerManager.GetInstance().m_Name;
            info.type = (int)mActiveType;
            info.contribution = CheckContriByType(mActiveType);

            List<ActiveInfo> infoList = new List<ActiveInfo>();
            infoList.Add(info);
            AddScorllList(infoList);
            mActiveManager.AddInfoList(infoList[0]);

            // Type minus 2 gives the button slot, so type 3 gives slot 1. Copying
            // costingTimes[index] into remainTimes starts the countdown that Update shows.
            int index = (int)mActiveType - 2;
            mActiveManager.remainTimes[index] = costingTimes[index];
            InitBtnState();
            CheckBtnIsCanClick();
            StartCoroutine(PlayActiveEffect(index));
        }
        else if (messageId == (int)ErrorCode.EC_ACTIVITY_FREQUENCY_REACH)
        {
            // Frequency limit reached: message 384 is filled with the action's dictionary label.
            string active = string.Empty;
            switch (mActiveType)
            {
                case ActiveType.repair:
                    active = Strings.LookUpDictionary(110044);
                    break;
                case ActiveType.crazyRepair:
                    active = Strings.LookUpDictionary(110045);
                    break;
                case ActiveType.superRepair:
                    active = Strings.LookUpDictionary(110046);
                    break;
            }
            MsgCenter.ShowMessage(384, "active=" + active);
        }
        else if (messageId == (int)ErrorCode.EC_ACTIVITY_PRODUCT_NOT_ENOUGH)
        {
            // Not enough items: message 382 is filled with the name of the first cost of action id
            // 1, 2 or 3.
            string consume = string.Empty;
            switch (mActiveType)
            {
                case ActiveType.repair:
                    consume = consumeRewards[1][0].Name;
                    break;
                case ActiveType.crazyRepair:
                    consume = consumeRewards[2][0].Name;
                    break;
                case ActiveType.superRepair:
                    consume = consumeRewards[3][0].Name;
                    break;
            }
            MsgCenter.ShowMessage(382, "consume=" + consume);
        }
        else if (messageId == (int)ErrorCode.EC_ACTIVITY_CANFT_OPEN)
            MsgCenter.ShowMessage(379);
    }

    IEnumerator PlayActiveEffect(int index)
    {
        if (activeEffect)
        {
            // Parents the effect under the clicked button, centers it and waits until it stops
            // playing.
            activeEffect.gameObject.transform.parent = activeBtn[index].gameObject.transform;
            activeEffect.gameObject.transform.localPosition = Vector3.zero;
            activeEffect.PlayForward();
            while (activeEffect.isPlaying)
                yield return null;
        }
        // Then animates the bar from the old shared progress to the manager's Progress, both over
        // the current level target. For example, a target of 1000 with 400 old and 450 new goes
        // from 0.40 to 0.45.
        int totalNum = TableManager.GetInstance().GetData<SociatyActivity>(mActiveManager.State).Progress;
        targetProgress = mActiveManager.Progress * 1.0f / totalNum;
        curProgress = sociatyContribution * 1.0f / totalNum;
        displayProgress = curProgress;
        UpdateContriBySlider = true;
        UpdateMyContri();
    }

    /// <summary>
    /// Scans the pool for the action whose id is the type minus 1 and returns its contribution, or
    /// 0 when none matches.
    /// </summary>
    int CheckContriByType(ActiveType type)
    {
        Dictionary<int, TableBase> dictionary = TableManager.GetInstance().GetDataPool(typeof(SociatyAction));

        foreach (var item in dictionary.Values)
        {
            SociatyAction action = item as SociatyAction;
            if (action.id == (int)type - 1)
                return action.contribution;
        }
        return 0;
    }

    void onDataChange(string key, object value)
    {
        switch (key)
        {
            case "activeLv":
                // The local variable shadows the field, and both get the new State before the
                // matching step object is shown. Update's level change reset therefore fires only
                // when State changes without this event.
                int myLv = mActiveManager.State;
                this.myLv = mActiveManager.State;
                UpdateLocalState(myLv);
                break;
            case "activityList":
                // Starts the same bar animation as PlayActiveEffect, then appends the single
                // ActiveInfo passed as value.
                int totalNum = TableManager.GetInstance().GetData<SociatyActivity>(mActiveManager.State).Progress;
                targetProgress = mActiveManager.Progress * 1.0f / totalNum;
                curProgress = sociatyContribution * 1.0f / totalNum;
                displayProgress = curProgress;
                UpdateContriBySlider = true;
                List<ActiveInfo> infoList = new List<ActiveInfo>();
                infoList.Add(value as ActiveInfo);
                AddScorllList(infoList);
                break;
        }
    }

    void InitWindowInfo()
    {
        InitRewardSpriteUI();
        // InitBtnState comes before the cooldown and button refreshes that index remainTimes.
        InitBtnState();
        InitBtnConsumeUI();
        CheckBtnIsCanClick();
        UpdateContri();
        UpdateMyContri();

        // Shows the icon of the first cost of action id 2.
        GHelper.setSprite(consume2, consumeRewards[2][0].GetIconAndBox()[0]);
        UpdateConsuemTxt();
        int index = mActiveManager.State;
        UpdateLocalState(index);
    }

    void UpdateConsuemTxt()
    {
        consume2Txt.text = BagData.Instance.CountItem(consumeRewards[2][0].id).ToString();
        dimoTxt.text = PlayerManager.GetInstance().m_Diamond.ToString();
    }

    void InitRewardSpriteUI()
    {
        Dictionary<int, TableBase> dictionary1 = TableManager.GetInstance().GetDataPool(typeof(SociatyActivity));

        foreach (var item in dictionary1.Values)
        {
            SociatyActivity type = item as SociatyActivity;
            // Rows with id below 2 have no slot. Row n fills slot n-2, so row 5 fills slot 3.
            if (type.id < 2)
                continue;
            GHelper.setSprite(rewardSprites[type.id - 2], type.background);
        }
    }

    void InitBtnConsumeUI()
    {
        for (int i = 0; i < ConsumeSprites.Length; i++)
        {
            if (consumeRewards.ContainsKey(i + 1))
            {
                // Shows the first cost's icon and amount only when the action exists and has at
                // least one cost.
                if (consumeRewards[i + 1].Length != 0)
                {
                    ConsumeSprites[i].gameObject.SetActive(true);
                    ConsumeLabels[i].gameObject.SetActive(true);
                    GHelper.setSprite(ConsumeSprites[i], consumeRewards[i + 1][0].GetIconAndBox()[0]);
                    ConsumeLabels[i].text = consumeRewards[i + 1][0].count.ToString();
                }
                else
                {
                    ConsumeSprites[i].gameObject.SetActive(false);
                    ConsumeLabels[i].gameObject.SetActive(false);
                }
            }
            else
            {
                ConsumeSprites[i].gameObject.SetActive(false);
                ConsumeLabels[i].gameObject.SetActive(false);
            }
        }
    }

    protected override void Update()
    {
        // Ticks each button's cooldown by the frame time while it is above zero and writes
        // hours:minutes:seconds without zero padding. For example, 3725.4 seconds shows "1:2:5".
        for (int i = 0; i < remainTimes.Count; i++)
        {
            if (remainTimes[i] > 0)
            {
                btnMask[i].SetActive(true);
                remainTimes[i] -= Time.deltaTime;
                int hour = (int)remainTimes[i] / 3600;
                int minute = (int)(remainTimes[i] - hour * 3600) / 60;
                int second = (int)(remainTimes[i] - hour * 3600 - minute * 60);
                btnMaskTime[i].text = string.Format("{0}:{1}:{2}", hour, minute, second);
                // Refreshes every button's interactive state each frame for each list entry.
                UpdateThreeBtnState();
            }
            else
            {
                btnMask[i].SetActive(false);
                UpdateThreeBtnState();
            }
        }

        if (UpdateContriBySlider)
        {
            // In state 5 the bar is held full, the animation stops and the texts redraw.
            if (mActiveManager.State == 5)
            {
                scorllBar.value = 1;
                UpdateContriBySlider = false;
                myLv = mActiveManager.State;
                UpdateContri();
                return;
            }

            // If the level changed since the animation began, the bar resets to 0. The next frames
            // move from 0 toward the same targetProgress.
            if (mActiveManager.State != myLv)
            {
                myLv = mActiveManager.State;
                displayProgress = 0;
                curProgress = 0;
                scorllBar.value = 0;
                return;
            }

            // The speed covers the gap in SliderUpdateTime seconds. From 0.2 to 0.5 the speed is
            // 1.0 per second, so the bar arrives in about 0.3 seconds.
            float temp = targetProgress - curProgress;
            float speed = temp / SliderUpdateTime;

            // When the target is not above the running value, as on a drop, the bar snaps at once,
            // stores the new progress and redraws the texts.
            if (targetProgress > displayProgress)
            {
                displayProgress += speed * Time.deltaTime;
                scorllBar.value += speed * Time.deltaTime;
            }
            else
            {
                scorllBar.value = targetProgress;
                curProgress = targetProgress;
                sociatyContribution = mActiveManager.Progress;
                UpdateContriBySlider = false;
                UpdateContri();
            }
        }
    }

    void UpdateThreeBtnState()
    {
        for (int i = 0; i < activeBtn.Length; i++)
        {
            // A button is clickable only when its cooldown is over and canClicks allows it.
            if (remainTimes[i] <= 0 && canClicks[i])
                activeBtn[i].m_Interactive = true;
            else
                activeBtn[i].m_Interactive = false;
        }
    }

    void InitScorllList()
    {
        // Fills the grid from the manager's cached log entries.
        AddScorllList(mActiveManager.mCacheActiveInfo);
    }

    void UpdateMyContri()
    {
        // Refreshes the cached contribution before UpdateMyRewardUI uses it for the amount still
        // needed.
        myContribution = mActiveManager.OwnProgress;
        UpdateMyRewardUI();
    }

    void UpdateContri()
    {
        SociatyActivity curTable;
        // State 5 reads row 4's target and shows the bar full.
        if (mActiveManager.State == 5)
            curTable = TableManager.GetInstance().GetData<SociatyActivity>(mActiveManager.State - 1);
        else
            curTable = TableManager.GetInstance().GetData<SociatyActivity>(mActiveManager.State);
        soniatyLv = curTable.Progress;
        // Writes only when no animation runs. For example, Progress 450 over a target of 1000
        // gives 0.45 and "450/1000". A zero target gives an empty bar.
        if (!UpdateContriBySlider)
        {
            if (mActiveManager.State == 5)
            {
                scorllBar.value = 1;
            }
            else if (soniatyLv != 0)
                scorllBar.value = mActiveManager.Progress * 1.0f / soniatyLv;
            else
                scorllBar.value = 0f;
            sociatyContriTxt.text = mActiveManager.Progress + "/" + soniatyLv;
            sociatyLvTxt.text = myLv.ToString();
            UpdateActivityRewardUI();
        }
    }

    void HideUI()
    {
        // All five step objects are hidden first, so a state outside 1 to 5 leaves none visible.
        mStep1.SetActive(false);
        mStep2.SetActive(false);
        mStep3.SetActive(false);
        mStep4.SetActive(false);
        mStep5.SetActive(false);
    }

    void UpdateLocalState(int state)
    {
        HideUI();
        switch (state)
        {
            case 1:
                mStep1.SetActive(true);
                break;
            case 2:
                mStep2.SetActive(true);
                break;
            case 3:
                mStep3.SetActive(true);
                break;
            case 4:
                mStep4.SetActive(true);
                break;
            case 5:
                mStep5.SetActive(true);
                break;
        }
    }

    void CheckBtnIsCanClick()
    {
        for (int i = 0; i < activeBtn.Length; i++)
        {
            // Actions missing from the table, and cost kinds other than item, coin or diamond, get
            // canClicks false.
            if (consumeRewards.ContainsKey(i + 1))
            {
                if (consumeRewards[i + 1].Length == 0)
                {
                    canClicks[i] = true;
                    btnTip[i] = string.Empty;
                }
                else
                {
                    TaskReward type = consumeRewards[i + 1][0];
                    if (type.type == TaskReward.RewardType.item)
                    {
                        int count = BagData.Instance.CountItem(consumeRewards[i + 1][0].id);

                        // The item cost is met when the bag holds at least the cost and times[i]
                        // is below the daily cap.
                        if (consumeRewards[i + 1][0].count <= count && mActiveManager.times[i] < costNums[i])
                        {
                            canClicks[i] = true;
                            btnTip[i] = string.Empty;
                        }
                        else
                        {
                            canClicks[i] = true;
                            btnTip[i] = consumeRewards[i + 1][0].Name;
                        }

                    }

                    else if (type.attType == PlayerAttType.player_coin)
                    {
                        // Same test against the player's coins.
                        if (consumeRewards[i + 1][0].count <= PlayerManager.GetInstance().m_Coin && mActiveManager.times[i] < costNums[i])
                        {
                            canClicks[i] = true;
                            btnTip[i] = string.Empty;
                        }
                        else
                        {
                            canClicks[i] = true;
                            btnTip[i] = Strings.LookUpDictionary(30611);
                        }

                    }
                    else if (type.attType == PlayerAttType.player_diamond)
                    {
                        // Same test against the player's diamonds.
                        if (consumeRewards[i + 1][0].count <= PlayerManager.GetInstance().m_Diamond && mActiveManager.times[i] < costNums[i])
                        {
                            canClicks[i] = true;
                            btnTip[i] = string.Empty;
                        }
                        else
                        {
                            canClicks[i] = true;
                            btnTip[i] = Strings.LookUpDictionary(30613);
                        }
                    }
                    else
                        canClicks[i] = false;
                }
            }
            else
                canClicks[i] = false;
        }
        // Refreshes the item and diamond counts after every check.
        UpdateConsuemTxt();
    }

    void InitBtnState()
    {
        // Takes the list from the manager's remainTimes as the one Update ticks down.
        remainTimes = mActiveManager.remainTimes;
    }

    void AddScorllList(List<ActiveInfo> infolist)
    {
        for (int i = 0; i < infolist.Count; i++)
        {
            string name = infolist[i].name;
            int contribution = infolist[i].contribution;

            GameObject item = NGUITools.AddChild(scrollView.gameObject, itemView);
            // Each new row becomes the first child of the grid.
            item.transform.SetSiblingIndex(0);
            // Numbering restarts at 0 on each call, so row names can repeat.
            item.name = "gridItem" + i;
            item.SetActive(true);

            UILabel infoTxt = item.GetComponent<UILabel>();

            // Types 2, 3 and 4 use the send_content format of SociatyAction rows 1, 2 and 3. Types
            // 2 and 3 also pass an action label.
            switch (infolist[i].type)
            {
                case 2:
                    SociatyAction type1 = TableManager.GetInstance().GetData<SociatyAction>(1);
                    infoTxt.text = string.Format(MainToolkit.LookUpDictionary(type1.send_content), name, MainToolkit.LookUpDictionary(110044), contribution);
                    break;
                case 3:
                    SociatyAction type2 = TableManager.GetInstance().GetData<SociatyAction>(2);
                    infoTxt.text = string.Format(MainToolkit.LookUpDictionary(type2.send_content), name, MainToolkit.LookUpDictionary(110045), contribution);
                    break;
                case 4:
                    SociatyAction type3 = TableManager.GetInstance().GetData<SociatyAction>(3);
                    // Type 4's format gets only the name and the contribution.
                    infoTxt.text = string.Format(MainToolkit.LookUpDictionary(type3.send_content), name, contribution);
                    break;
                default:
                    // An unknown type hides the row and logs an error.
                    item.SetActive(false);
                    LogManager.GetInstance().LogError("返回修理类型错误");
                    break;
            }
        }
        // Asks the NGUI grid to lay out the new rows again.
        scrollView.repositionNow = true;
    }

    void UpdateActivityRewardUI()
    {
        //update three reward can touch 
        if (!playOpeRewardEffect)
        {
            for (int i = 0; i < rewardSprites.Length; i++)
            {
                // A slot is gray when its index is above progressIndex. Its "Receive" marker shows
                // when the index is at or below roundIndex.
                if (mActiveManager.progressIndex >= i)
                    rewardSprites[i].isGray = false;
                else
                    rewardSprites[i].isGray = true;

                if (mActiveManager.roundIndex >= i)
                {
                    GameObject o = rewardSprites[i].gameObject.transform.parent.FindChild("Receive").gameObject;
                    o.SetActive(true);
                }
                else
                {
                    GameObject o = rewardSprites[i].gameObject.transform.parent.FindChild("Receive").gameObject;
                    o.SetActive(false);
                }


                //update the Big reward Sprite
                if (mActiveManager.progressIndex > mActiveManager.roundIndex)
                {
                    // The big reward shows while progressIndex is above roundIndex. Its effect
                    // plays only when the sprite was hidden.
                    if (!bigRewardSprite.gameObject.activeSelf)
                    {
                        bigRewardSprite.gameObject.SetActive(true);
                        bigRewardEffect.PlayForward();
                    }
                    // Row roundIndex+3 is the same background as slot roundIndex+1. For example,
                    // with roundIndex 0 it uses row 3, the background of slot 1.
                    SociatyActivity table = TableManager.GetInstance().GetData<SociatyActivity>(mActiveManager.roundIndex + 3);
                    GHelper.setSprite(bigRewardSprite, table.background);
                }
                else
                {
                    bigRewardSprite.gameObject.SetActive(false);
                }
            }
        }
        //when open uirewat,hide bartn and open the tween
        else
        {
            // While the claim animation plays, the button is disabled and the redraw waits for
            // PlayOpenRewardEffect.
            bigRwardBtn.m_Interactive = false;
            StartCoroutine(PlayOpenRewardEffect());
        }
    }

    IEnumerator PlayOpenRewardEffect()
    {
        // Waits while the tween exists and plays, then clears the flag, re-enables the button,
        // hides the big reward and redraws.
        while (openRewardTween && openRewardTween.isPlaying)
            yield return null;
        playOpeRewardEffect = false;
        bigRwardBtn.m_Interactive = true;
        bigRewardSprite.gameObject.SetActive(false);
        UpdateActivityRewardUI();
    }

    void UpdateMyRewardUI()
    {
        myContributionLable.text = mActiveManager.OwnProgress.ToString();

        UILabel label2;
        // At or past the last stage, it shows the current stage's reward with message 120973, and
        // the button stays disabled.
        if (mActiveManager.myRoundIndex >= mActiveManager.rewardStage.Length - 1)
        {
            myRewardBtn.m_Interactive = false;
            GHelper.setSprite(myRewardSprite, rewardItems[mActiveManager.myRoundIndex].tableItem.icon);
            GHelper.setSprite(myRewardBox, Formatter.ReflectLevelBoxSpr(rewardItems[mActiveManager.myRoundIndex].tableItem.color, false));
            label2 = ComponentToolkit.FindChildByNameWithType<UILabel>(myRewardSprite.gameObject, "rewardNum");
            label2.text = rewardItems[mActiveManager.myRoundIndex].count.ToString();
            MyContriOfferLabel.text = Strings.LookUpDictionary(120973);
            return;
        }
        // Otherwise it shows the next stage's reward item, icon box and count.
        GHelper.setSprite(myRewardSprite, rewardItems[mActiveManager.myRoundIndex + 1].tableItem.icon);
        GHelper.setSprite(myRewardBox, Formatter.ReflectLevelBoxSpr(rewardItems[mActiveManager.myRoundIndex + 1].tableItem.color, false));
        UILabel label1 = ComponentToolkit.FindChildByNameWithType<UILabel>(myRewardSprite.gameObject, "rewardNum");
        label1.text = rewardItems[mActiveManager.myRoundIndex + 1].count.ToString();

        // A next stage below rewardIndex can be claimed, so the button is enabled.
        if (mActiveManager.myRoundIndex < mActiveManager.rewardIndex)
        {
            MyContriOfferLabel.text = MainToolkit.LookUpDictionary(120972);
            myRewardBtn.m_Interactive = true;
        }
        else
        {
            // Otherwise it shows the contribution still needed. For example, with rewardStage[2]
            // at 300, myContribution at 180 and myRoundIndex at 1, it shows 120.
            MyContriOfferLabel.text = string.Format(Strings.LookUpDictionary(120971), mActiveManager.rewardStage[mActiveManager.myRoundIndex + 1] - myContribution);
            myRewardBtn.m_Interactive = false;
        }
    }
}
