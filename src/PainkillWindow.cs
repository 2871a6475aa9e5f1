/*
 * Drives a Unity screen where players open boss nests in order, perform fetes that raise buff
 * values, pick a buff, launch a nest battle and claim nest treasure boxes. Start loads table data,
 * builds one nest instance under each nestPosition slot, wires button handlers and subscribes to
 * PainkillManager, bag and guild notifications; OnDestroy removes those subscriptions. Most
 * actions send a request through PainkillManager and update the UI in its callback, which checks a
 * result code where 0 means success. Shared fields such as openIndex and rewardForNestId carry the
 * chosen nest from a click to its callback, so the request and its callback must refer to the same
 * click. Objects created for the reward panels are tracked in two lists and destroyed when their
 * panel closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;

public class PainkillWindow : WindowAdapter
{
    /// <summary>
    /// Local record key for the index of a nest whose boss was beaten, in the form
    /// "{serverName}.{ID}.isWin", so each account on each server has its own entry. UpdateNestState
    /// reads it once and then deletes it.
    /// </summary>
    public static string PainkillIsWin
    {
        get
        {
            string retStr = string.Format("{0}.{1}.isWin", PlayerManager.GetInstance().serverName, PlayerManager.GetInstance().ID);
            return retStr;
        }
    }


    /// <summary>
    /// Local record key in the form "{serverName}.{ID}.firstRule". Start opens the rule panel only
    /// while this key is absent and then sets it, so the rules show once per account.
    /// </summary>
    public static string PainkillRule
    {
        get
        {
            string retStr = string.Format("{0}.{1}.firstRule", PlayerManager.GetInstance().serverName, PlayerManager.GetInstance().ID);
            return retStr;
        }
    }

    public const string s_Name = "PainkillWindow";
    public GameObject nestObject;
    /// <summary>
    /// One slot per nest. CreateNest puts a clone of nestObject under each slot, and later lookups
    /// find that clone by the child name "m_Share(Clone)". The array index is the zero-based nest
    /// index, and DevilClean rows for a nest are read with index + 1.
    /// </summary>
    public GameObject[] nestPosition;
    public ScrollWindow scorllWindow;
    public UILabel feteNumLabel;
    public UILabel clearNumLabel;
    public ButtonAgent ruleBtn;
    public GameObject ruleObject;
    public ButtonAgent openFeteBtn;
    public GameObject cleanBoxUI;
    public UIResize boxResize;
    public UIResize BoxUiResize;
    public ItemView cleanReward;
    public UILabel cleanRewardTitle;
    public MapChildrenTrans cleanBoxMapTrans;

    public TreasureDisplay treaDisplay;
    public GameObject chestsBox1;
    public GameObject chestsBox2;
    public GameObject chestsBox3;
    public GameObject chestsBox4;
    /// <summary>
    /// Fetes still available, computed as maxFeteCount - curFeteCount. CheckFeteNeedConsume returns
    /// true only while this is above zero.
    /// </summary>
    private MyInt m_feteNum = 0;
    private BagData.Item[] feteRewards;
    private TaskReward[] rewards;
    public UILabel diamsNum;
    public TweenCtrl buySuccessfulCtrl;
    private MyInt clearNum = 0;
    /// <summary>
    /// Zero-based index of the nest whose detail panel was last requested. onOpenNest_Click sets
    /// it, and onDoit_Click, InitNestUIInfo and PlayBuySuccessful read it.
    /// </summary>
    private int openIndex = 0;
    private ButtonAgent[] nestObjectBtns;

    public ButtonAgent feteBtn;
    public ItemView[] feteReward;
    public ButtonAgent[] feteRewardBtn;
    public ItemView feteConsume;
    public ButtonAgent feteconsumeBtn;
    public UILabel buffValues;

    public TweenCtrl feteCtrl;

    public GameObject nestUI;
    public MapChildrenTrans mapTrans;
    public UILabel needFight;
    public ButtonAgent[] buffChooseBtn;
    public ButtonAgent closeNestUI;
    public UILabel[] BuffLabels;
    public GameObject selectBuffBox;
    public ItemView clearNestReward;
    private BagData.Item[] nestRewards;
    private ButtonAgent[] nestRewardBtns;
    public ButtonAgent doit;

    private TimeState timeState;
    /// <summary>
    /// Set by CheckFeteNeedConsume: true when the bag holds at least the item count a fete costs.
    /// onFete_Click needs both this and a remaining fete count before it sends a request.
    /// </summary>
    private bool costNumIsOk = false;
    /// <summary>
    /// Treasure box rewards keyed by zero-based nest index (DevilClean.ID - 1). Only rows with a
    /// non-zero boxRewardId get an entry, so ContainsKey tells whether a nest has a box.
    /// </summary>
    private Dictionary<int, TaskReward[]> boxsReward = new Dictionary<int, TaskReward[]>();
    // 销毁时需要销毁的对象
    private List<GameObject> destroyObjectsF = new List<GameObject>();
    /// <summary>
    /// Reward items cloned into the nest detail panel, destroyed by onCloseNestUI_Click.
    /// destroyObjectsF does the same for the box preview panel and onCloseCleanBox_Click.
    /// </summary>
    private List<GameObject> destroyObjectsN = new List<GameObject>();
    /// <summary>
    /// Set when opening a nest panel clicked the fete button first. Closing the nest panel then
    /// clicks it again to undo that.
    /// </summary>
    private bool openFromFeteUI = false;
    private enum TimeState
    {
        play,
        getingReward
    }

    void OnEnable()
    {

    }

    void Start()
    {
        // Without a manager instance the screen has no data, so it jumps back to the main window
        // and skips all setup and subscriptions.
        if (PainkillManager.GetInstance() == null)
        {
            WindowActor.WindowStack.girlWindow.JumpToWindow("MainWindow", WindowActor.JumpType.forward);

            return;
        }

        // Must run before InitWindowInfo: CreateNest calls UpdateNestState, which reads boxsReward
        // to decide whether each nest shows a box.
        InitTableInfo();
        // 初始化窗口信息
        InitWindowInfo();

        InitUIEvent();

        // 进行数据的监听通知
        PainkillManager.GetInstance().notify.Add(onDataChange);

        // 如果有巢穴执行完毕了，则让 scrollView面板滑动到相应的位置
        if (PainkillManager.GetInstance().bossNest.Count > 0)
        {
            // temp starts at -1 and goes up once for each leading entry that is not -1, so it ends
            // as the index of the last such entry. Example: nine entries other than -1, then a -1,
            // gives temp = 8, and the view scrolls to nestPosition[8]. Indexes below 8 do not
            // scroll.
            int temp = -1;
            for (int i = 0; i < PainkillManager.GetInstance().bossNest.Count; i++)
            {
                if (PainkillManager.GetInstance().bossNest[i] != -1)
                {
                    temp++;
                }
                else
                {
                    break;
                }
            }
            // temp is used directly as an index into nestPosition, so it is only in range while
            // bossNest has no more leading entries than nestPosition has slots.
            if (temp >= 8)
            {
                scorllWindow.SpringItemToScreen(nestPosition[temp], 0.5f, 1000);
            }
        }
        else if ((int)PainkillManager.GetInstance().currentOpenNestIndex < nestPosition.Length && (int)PainkillManager.GetInstance().currentOpenNestIndex >= 8)
        {
            scorllWindow.SpringItemToScreen(nestPosition[(int)PainkillManager.GetInstance().currentOpenNestIndex], 0.5f, 1000);
        }

        // Opens the fete panel straight away when the manager asks for it. This is the same path
        // as clicking the button, so it also sends the fete info request.
        if (PainkillManager.GetInstance().openFeteUI)
        {
            openFeteBtn.DoBtnClick();
        }

        treaDisplay.Init(null);
        if (diamsNum != null)
        {
            diamsNum.text = PlayerManager.GetInstance().diamonds.ToString();
        }

        if(ElviTix.Sociaty.SociatyManager.Instance != null)
        {
            ElviTix.Sociaty.SociatyManager.Instance.AddEventListener(SociatyMemberQuitEvent, ElviTix.Sociaty.GangEvent.quit_member);
        }

        // 监听物品是否变化
        BagData.ds_instance.itemCountNotify.Add(OnItemChanged);
        
        // 第一次进入这个界面
        if (!RecordManager.instance.LocalLoader.HasKey(PainkillRule))
        {
            ruleBtn.DoBtnClick();
            RecordManager.instance.LocalLoader.SetBoolean(PainkillRule, true);
        }
    }

    /// <summary>
    /// Bag item changes can change whether the fete cost is affordable, so the consume display is
    /// refreshed here. The button is enabled from the remaining fete count alone, while
    /// onFete_Click also checks costNumIsOk.
    /// </summary>
    void OnItemChanged(int itemId, int countDif)
    {
        bool costIsOk = CheckFeteNeedConsume();
        feteBtn.isEnabled = costIsOk;
    }

    /// <summary>
    /// args[0] is cast to GangMember. When the leaving member is the guild president, message 193
    /// is shown, and confirming it jumps to the main window.
    /// </summary>
    void SociatyMemberQuitEvent(ElviTix.Sociaty.GangEvent eventType, object sender, params object[] args)
    {
        // 如果是会长退出了
        ElviTix.Sociaty.GangMember member = args[0] as ElviTix.Sociaty.GangMember;
        if(member.isPresident)
        {
            MsgCenter.ShowMessage(193, OnClickOk);
        }
    }

    bool OnClickOk(int optionID)
    {
        WindowActor.girlWindow.JumpToWindow("MainWindow", WindowActor.JumpType.forward);
        return true;
    }

    /// <summary>
    /// notifyType -1 shows message 398, and confirming reloads this window with forback. Type 3
    /// redraws the nest at fightNestId and the one at currentOpenNestIndex. Type -2 and any other
    /// type do nothing.
    /// </summary>
    void onDataChange(int notifyType, object ojb)
    {
        switch (notifyType)
        {
            case -1:
                MsgCenter.ShowMessage(398, onIsOkClick);
                break;
            case 3:
                // The clone under each slot is found by its instantiated name. If it is missing,
                // that nest is skipped instead of being refreshed.
                GameObject temp = ComponentToolkit.FindChildByName(nestPosition[(int)PainkillManager.GetInstance().fightNestId], "m_Share(Clone)");
                GameObject temp1 = ComponentToolkit.FindChildByName(nestPosition[(int)PainkillManager.GetInstance().currentOpenNestIndex], "m_Share(Clone)");

                if (temp != null)
                {
                    UpdateNestState(temp, (int)PainkillManager.GetInstance().fightNestId);
                }
                if (temp1 != null)
                {
                    UpdateNestState(temp1, (int)PainkillManager.GetInstance().currentOpenNestIndex);
                }
                break;
            case -2:
                break;
        }
    }

    bool onIsOkClick(int optionID)
    {
        WindowActor.WindowStack.girlWindow.JumpToWindow(s_Name, WindowActor.JumpType.forback);
        return true;
    }

    /// <summary>
    /// Nest buttons, buff buttons and box buttons are not set here. CreateNest, InitNestUIInfo and
    /// UpdateNestState set those.
    /// </summary>
    void InitUIEvent()
    {
        if (ruleBtn != null)
        {
            ruleBtn.onClick = onRule_Click;
        }

        openFeteBtn.onClick = onOpenFeteUI_Click;
        feteBtn.onClick = onFete_Click;

        for (int i = 0; i < feteRewardBtn.Length; i++)
        {
            feteRewardBtn[i].onClick = showFeteReward;
        }

        doit.onClick = onDoit_Click;

        cleanBoxUI.GetComponent<ButtonAgent>().onClick = onCloseCleanBox_Click;

        closeNestUI.onClick = onCloseNestUI_Click;
    }

    /// <summary>
    /// Destroys the reward clones made by InitNestUIInfo so that reopening a nest does not stack
    /// duplicates, then hides the panel.
    /// </summary>
    void onCloseNestUI_Click(GameObject go)
    {
        // 销毁之前创建的对象
        if (destroyObjectsN.Count > 0)
        {
            for (int i = 0; i < destroyObjectsN.Count; i++)
            {
                Destroy(destroyObjectsN[i]);
            }

            destroyObjectsN.Clear();
        }

        nestUI.SetActive(false);
        // Opening the nest panel clicked the fete button, so it is clicked again here to undo
        // that, and the flag is reset so this happens only once.
        if (openFromFeteUI)
        {
            openFromFeteUI = false;
            openFeteBtn.DoBtnClick();
        }
    }

    void onCloseCleanBox_Click(GameObject go)
    {
        // 销毁之前创建的对象
        if (destroyObjectsF.Count > 0)
        {
            for (int i = 0; i < destroyObjectsF.Count; i++)
            {
                Destroy(destroyObjectsF[i]);
            }

            destroyObjectsF.Clear();
        }
        cleanBoxUI.SetActive(false);
    }

    /// <summary>
    /// Stores the chosen nest's cost, dungeon id and index in the managers before redirecting to
    /// hero selection. The battle flow reads them from there. DevilClean ids are 1-based, so
    /// openIndex 0 reads row 1.
    /// </summary>
    void onDoit_Click(GameObject go)
    {
        // 定义本地物理打击力
        GGameLogic.pkHurt = 327680;

        DevilClean data = TableManager.GetInstance().GetData<DevilClean>(openIndex + 1);
        if (data != null)
        {
            PainkillManager.GetInstance().nestCost = data.consumePower;
            DataManager.instance.chapterData.currentDungeonsId = data.dungeaonsID;
            PainkillManager.GetInstance().nestIndex = openIndex;

            WindowActor.girlWindow.RedirectToWindow("ChooseHeroWindow", WindowActor.JumpType.forward, null);
        }
        else
        {
            LogManager.GetInstance().LogError("错误：openindex越界了", LogManager.ModuleFilter.Default, null);
        }
    }

    /// <summary>
    /// The index of the matching button picks the reward from rewards, so feteRewardBtn must line
    /// up with the order of rewards set by InitTableInfo.
    /// </summary>
    void showFeteReward(GameObject go)
    {
        for (int i = 0; i < feteRewardBtn.Length; i++)
        {
            if (go == feteRewardBtn[i].gameObject)
            {
                RewardInfoWindow.rt = rewards[i];
                WindowActor.girlWindow.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, go);
                break;
            }
        }
    }

    /// <summary>
    /// Requires a remaining fete and enough consume items. The button is disabled while the request
    /// is pending, and onFeteSucceed or PlayFeteSucceedCtrl enable it again.
    /// </summary>
    void onFete_Click(GameObject go)
    {
        // 发送祭祀的消息
        if((int)PainkillManager.GetInstance().maxFeteCount > (int)PainkillManager.GetInstance().curFeteCount
            && costNumIsOk)
        {
            feteBtn.isEnabled = false;
            PainkillManager.GetInstance().SendActiveFete(onFeteSucceed);
        }
        else
        {
            MsgCenter.ShowMessage(390);
        }
    }


    /// <summary>
    /// On success the effect coroutine refreshes the labels after the tween ends. Message 399 is
    /// shown when the first buff value has reached ChallengeBuff, within 0.00001. Result 5870 shows
    /// message 390 and re-enables the button according to the current checks. Any other result
    /// leaves the button disabled.
    /// </summary>
    void onFeteSucceed(int resulst, object obj)
    {
        // 播放祭祀特效: 祭祀成功之后播放
        if(resulst == 0)
        {
            // 播放特效
            StartCoroutine(PlayFeteSucceedCtrl());

            if (Mathf.Abs(PainkillManager.GetInstance().buffValues[0] - PainkillManager.GetInstance().ChallengeBuff) < 0.00001f)
            {
                MsgCenter.ShowMessage(399);
            }

        }
        else if(resulst == 5870)
        {
            MsgCenter.ShowMessage(390);
            bool costIsOk = CheckFeteNeedConsume();
            feteBtn.isEnabled = costIsOk && costNumIsOk;
        }
    }


    /// <summary>
    /// Waits for the fete tween to finish, one frame at a time, before updating the buff and count
    /// labels, so the new numbers appear after the effect. With no tween it updates at once.
    /// </summary>
    IEnumerator PlayFeteSucceedCtrl()
    {
        if (feteCtrl)
        {
            feteCtrl.PlayForward();
            while (feteCtrl.isPlaying)
            {
                yield return null;
            }
        }

        // The buff is stored as a multiplier, so 1 is subtracted and the result is shown as a
        // percentage. Example: 1.03 becomes "3%", and 1.125 becomes "12.5%".
        buffValues.text = string.Format("{0:0.##%}", PainkillManager.GetInstance().buffValues[0] - 1);
        m_feteNum = PainkillManager.GetInstance().maxFeteCount - PainkillManager.GetInstance().curFeteCount;
        // The colour tag before the count uses the shortfall colour from CheckFeteNeedConsume when
        // no fetes remain, and the other colour otherwise.
        feteNumLabel.text = (int)m_feteNum <= 0 ? "[d55a30]" + m_feteNum.ToString() : "[60c727]" + m_feteNum.ToString();
        bool costIsOk = CheckFeteNeedConsume();
        feteBtn.isEnabled = costIsOk && costNumIsOk;
    }

    // 打开祭祀界面
    void onOpenFeteUI_Click(GameObject go)
    {
        PainkillManager.GetInstance().SendOpenFeteUI(onGetFeteInfo);
    }

    /// <summary>
    /// The consume-click handler is attached only after fete info has loaded, because it reads
    /// feteConsume from the manager.
    /// </summary>
    void onGetFeteInfo(int result,object obj)
    {
        if(result == 0)
        {
            // 刷新祭祀buff的数值: 每祭祀一次，buff值+1%
            buffValues.text = string.Format("{0:0.##%}", PainkillManager.GetInstance().buffValues[0] - 1);

            feteconsumeBtn.onClick = onFeteConsume_Click;
            
            bool costIsOk = CheckFeteNeedConsume();
            feteBtn.isEnabled = costIsOk;
        }
    }

    void onFeteConsume_Click(GameObject go)
    {
        ItemPathWindow.ShowPath(PainkillManager.GetInstance().feteConsume, WindowActor.JumpType.forward, null);
    }

    /// <summary>
    /// Has two side effects and a return value. It shows the fete cost item and colours its count
    /// label, and it sets costNumIsOk from the bag count. It returns only whether m_feteNum &gt; 0.
    /// When feteConsume is null, costNumIsOk keeps its last value.
    /// </summary>
    bool CheckFeteNeedConsume()
    {
        if(PainkillManager.GetInstance().feteConsume != null)
        {
            TaskReward reward = TaskReward.NewReward(PainkillManager.GetInstance().feteConsume.itemID, PainkillManager.GetInstance().feteConsume.count);
            feteConsume.SetReward(reward);

            // 检查是否需要消耗物品
            int hasCount = BagData.ds_instance.CountItem(PainkillManager.GetInstance().feteConsume.itemID);
            // 消耗物品数量
            UILabel count = ComponentToolkit.FindChildByNameWithType<UILabel>(feteConsume.gameObject, "m_CostCount");

            // Example: a cost of 5 with 3 in the bag sets costNumIsOk to false and uses the
            // shortfall colour. With 5 or more it sets true and uses the other colour.
            if (hasCount < PainkillManager.GetInstance().feteConsume.count)
            {
                costNumIsOk = false;
                count.color = new Color(0xd5 / 255f, 0x5a / 255f, 0x30 / 255f);
            }
            else
            {
                costNumIsOk = true;
                count.color = new Color(0x60 / 255f, 0xc7 / 255f, 0x27 / 255f);
            }
        }

        if((int)m_feteNum > 0)
        {
            return true;
        }

        return false;
    }

    void onRule_Click(GameObject go)
    {
        // 打开规则界面
        ruleObject.SetActive(true);
    }

    /// <summary>
    /// Reads constant 385, whose valueInt is the JsonRward id of the fete rewards. rewards.Length
    /// must not exceed feteReward.Length, since both loops index feteRewards and feteReward by
    /// rewards.
    /// </summary>
    private void InitTableInfo()
    {
        ConstDefinition constDef = TableManager.GetInstance().GetData<ConstDefinition>(385);
        JsonRward jsonReward = TableManager.GetInstance().GetData<JsonRward>(constDef.valueInt);
        rewards = TaskReward.NewRewards(jsonReward.rewards);
        feteRewards = new BagData.Item[feteReward.Length];
        for (int i = 0; i < rewards.Length;i++ )
        {
            feteRewards[i] = new BagData.Item(rewards[i].id);
            feteRewards[i].count = rewards[i].count;
        }

        for (int i = 0; i < rewards.Length; i++)
        {
            feteReward[i].SetReward(rewards[i]);
        }

        // 保存每个宝箱的奖励
        Dictionary<int, TableBase> dict = TableManager.GetInstance().GetDataPool(typeof(DevilClean));
        foreach(TableBase t in dict.Values)
        {
            DevilClean dc = t as DevilClean;
            if (dc.boxRewardId != 0)
            {
                JsonRward jr = TableManager.GetInstance().GetData<JsonRward>(dc.boxRewardId);
                boxsReward[dc.ID - 1] = TaskReward.NewRewards(jr.rewards);
            }
        }
    }

    // 初始化窗口信息
    private void InitWindowInfo()
    {
        // Reads the clear count and the remaining fete count into their fields before the labels
        // are formatted. Label 241399 takes the clear count as its only argument.
        clearNum = PainkillManager.GetInstance().maxClearance;
        m_feteNum = PainkillManager.GetInstance().maxFeteCount - PainkillManager.GetInstance().curFeteCount;
        feteNumLabel.text = (int)m_feteNum <= 0 ? "[d55a30]" + m_feteNum.ToString() : "[60c727]" + m_feteNum.ToString();
        clearNumLabel.text = string.Format(Strings.LookUpDictionary(241399), clearNum);
        // 动态创建NestObject
        CreateNest();
    }

    /// <summary>
    /// Builds one nest per slot. Each clone gets its button, nest info and click handler, and the
    /// scroll window is told after each one so it can take drags from the new children.
    /// </summary>
    void CreateNest()
    {
        nestObjectBtns = new ButtonAgent[nestPosition.Length];
        for (int i = 0; i < nestPosition.Length; i ++ )
        {
            GameObject instance = CloneNestPrefabs(i);
            nestObjectBtns[i] = instance.GetComponent<ButtonAgent>();
            // 初始化巢穴的信息
            InitNestInfo(instance, i);
            // 给按钮添加相应的监听事件
            nestObjectBtns[i].onClick = onOpenNest_Click;
            // 通知滚动条在需要滚动操作的子对象进行相应操作
            scorllWindow.ReceiveChildrenDrag();
        }
    }

    // 打开巢穴界面
    void onOpenNest_Click(GameObject go)
    {
        for (int i = 0; i < nestObjectBtns.Length; i++)
        {
            if (go == nestObjectBtns[i].gameObject)
            {
                openIndex = i;
                PainkillManager.GetInstance().SendOpenClearUI(onOpenClearUI, i);
                break;
            }
        }
    }

    /// <summary>
    /// On success the nest panel is filled. Non-zero results each show a message. 5867 offers to
    /// buy more clears, with the diamond price from constant 393, and confirming goes to isOkClick.
    /// Result codes not listed here do nothing.
    /// </summary>
    void onOpenClearUI(int result, object obj)
    {
        if(result == 0)
        {
            // If the fete button's state equals TweenCtrl.PlayMode.Normal, it is clicked before
            // the nest panel opens, and openFromFeteUI records that so closing the nest panel
            // clicks it again.
            if(openFeteBtn.state == (int)TweenCtrl.PlayMode.Normal)
            {
                openFromFeteUI = true;
                openFeteBtn.DoBtnClick();
            }

            nestUI.SetActive(true);
            InitNestUIInfo();
        }
        else if(result == 5867)
        {
            MsgCenter.ShowMessage(395, isOkClick, "diamNum=" + TableManager.GetInstance().GetData<ConstDefinition>(393).valueInt);
        }
        else if(result == 5869)
        {
            MsgCenter.ShowMessage(392);
        }
        else if(result == 5868)
        {
            MsgCenter.ShowMessage(396);
        }
        else if(result == 5865)
        {
            MsgCenter.ShowMessage(397);
        }
        else if (result == 5871)
        {
            MsgCenter.ShowMessage(400);
        }
    }

    // 买战绩
    bool isOkClick(int optionID)
    {
        if (optionID == 1)
        {
            // 购买战绩
            UpdateNestPositionBtnState();
            PainkillManager.GetInstance().SendBuyClearNum(onBuyClearNum);
        }

        return true;
    }

    /// <summary>
    /// Inverts isEnabled on every nest button rather than setting a value. Correct state depends on
    /// calling it in pairs: once before SendBuyClearNum and once in its callback.
    /// </summary>
    void UpdateNestPositionBtnState()
    { 
        for (int i = 0; i < nestPosition.Length; i++)
        {
            GameObject child = ComponentToolkit.FindChildByName(nestPosition[i].gameObject, "m_Share(Clone)");
            ButtonAgent btnAgent = child.GetComponent<ButtonAgent>();
            if (btnAgent != null)
            {
                btnAgent.isEnabled = !btnAgent.isEnabled;
            }
        }
    }

    /// <summary>
    /// Flips the nest buttons back whatever the result. On success it updates the diamond count and
    /// plays the effect, and on failure it shows message 383.
    /// </summary>
    void onBuyClearNum(int result, object obj)
    {
        UpdateNestPositionBtnState();
        if (result == 0)
        {
            if (diamsNum != null)
            {
                diamsNum.text = PlayerManager.GetInstance().diamonds.ToString();
            }

            // 播放购买的特效
            StartCoroutine(PlayBuySuccessful()); 
        }
        else
        {
            MsgCenter.ShowMessage(383);
        }
    }

    /// <summary>
    /// After the buy effect ends, it refreshes the clear count and clicks the same nest again
    /// through onOpenNest_Click. That sends SendOpenClearUI again, now with the bought clears.
    /// </summary>
    IEnumerator PlayBuySuccessful()
    {
        if (buySuccessfulCtrl)
        {
            buySuccessfulCtrl.PlayForward();
            while (buySuccessfulCtrl.isPlaying)
            {
                yield return null;
            }
        }
        clearNum = PainkillManager.GetInstance().maxClearance;
        clearNumLabel.text = string.Format(Strings.LookUpDictionary(241399), clearNum);

        GameObject go = ComponentToolkit.FindChildByName(nestPosition[openIndex], "m_Share(Clone)");
        onOpenNest_Click(go);
    }

    /// <summary>
    /// Fills the nest panel from DevilClean row openIndex + 1: power and level requirements, then
    /// one reward per monster in the dungeon schedule, then the buff choices. It adds to
    /// destroyObjectsN, so the panel must be closed through onCloseNestUI_Click before it is filled
    /// again.
    /// </summary>
    void InitNestUIInfo()
    {
        int needPower = TableManager.GetInstance().GetData<DevilClean>(openIndex + 1).reqPower;
        int needLevel = TableManager.GetInstance().GetData<DevilClean>(openIndex + 1).reqLevel;
        needFight.text = string.Format(Strings.LookUpDictionary(241395), needPower, needLevel);

        int sheduleId = TableManager.GetInstance().GetData<DevilClean>(openIndex + 1).dungeaonsID;
        int[] monsters = TableManager.GetInstance().GetData<DungeonSchedule>(sheduleId).monsters;
        nestRewards = new BagData.Item[monsters.Length];
        //initReward
        nestRewardBtns = new ButtonAgent[monsters.Length];
        // Each monster id is read as an ItemGroup id. Its first item and first weight become the
        // shown reward and count. Monsters with no ItemGroup leave null entries in nestRewards and
        // nestRewardBtns.
        for (int i = 0; i < monsters.Length; i++)
        {
            ItemGroup itemGroup = TableManager.GetInstance().GetData<ItemGroup>(monsters[i]);
            if(itemGroup != null)
            {
                int rewardId = itemGroup.itemIDs[0];
                int rewardCount = itemGroup.weights[0];
                nestRewards[i] = new BagData.Item(rewardId);
                nestRewards[i].count = rewardCount;
                GameObject instance = CloneNestReward();
                destroyObjectsN.Add(instance);

                ItemView itempert = instance.GetComponent<ItemView>();
                itempert.SetItem(rewardId);

                UILabel j = ComponentToolkit.FindChildByName(instance, "m_Count0").GetComponent<UILabel>();
                j.text = rewardCount.ToString();

                nestRewardBtns[i] = instance.GetComponent<ButtonAgent>();
                nestRewardBtns[i].onClick = showNestRewardUI;
            }
        }

        // Lays out the reward clones under mapTrans once they have all been added.
        mapTrans.Remap();

        // Label text ids start at 241396 and go up with the buff index. Each label shows
        // buffValues[i] - 1 as a percentage, in the same way as the fete label.
        for (int i = 0; i < BuffLabels.Length; i++)
        {
            BuffLabels[i].text = string.Format(Strings.LookUpDictionary(241396 + i), string.Format("{0:0.##%}", PainkillManager.GetInstance().buffValues[i] - 1));
            buffChooseBtn[i].onClick = SelectBuff;
        }
        // Selects the first buff by default, which also calls SetBuffValue(0) on the manager each
        // time the panel opens.
        SelectBuff(buffChooseBtn[0].gameObject);
    }

    void showNestRewardUI(GameObject go)
    {
        for (int i = 0; i < nestRewardBtns.Length; i++)
        {
            if (go == nestRewardBtns[i].gameObject)
            {
                RewardInfoWindow.rt = TaskReward.NewReward(nestRewards[i].itemID, nestRewards[i].count);
                WindowActor.girlWindow.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, go);
                break;
            }
        }
    }

    // 选择buff
    void SelectBuff(GameObject go)
    {
        for (int i = 0; i < buffChooseBtn.Length; i++)
        {
            if (go == buffChooseBtn[i].gameObject)
            {
                selectBuffBox.transform.parent = buffChooseBtn[i].gameObject.transform;
                selectBuffBox.transform.localPosition = Vector3.zero;

                PainkillManager.GetInstance().SetBuffValue(i);
                // 改变标签
                UILabel infoTip = ComponentToolkit.FindChildByNameWithType<UILabel>(buffChooseBtn[i].gameObject, "Label");
                infoTip.color = new Color(92 / 255f, 1, 79 / 255f);

                UISprite spr = ComponentToolkit.FindChildByNameWithType<UISprite>(buffChooseBtn[i].gameObject, "Sprite");
                spr.color = Color.white;

            }
            else
            {
                UILabel infoTip = ComponentToolkit.FindChildByNameWithType<UILabel>(buffChooseBtn[i].gameObject, "Label");
                infoTip.color = new Color(114 / 255f, 114 / 255f, 114 / 255f);

                UISprite spr = ComponentToolkit.FindChildByNameWithType<UISprite>(buffChooseBtn[i].gameObject, "Sprite");
                spr.color = new Color(114 / 255f, 114 / 255f, 114 / 255f);
            }
        }
    }

    // 克隆出一个nestReward
    GameObject CloneNestReward()
    {
        GameObject instance = Instantiate(clearNestReward.gameObject) as GameObject;
        instance.transform.parent = mapTrans.gameObject.transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.SetActive(true);

        return instance;
    }

    /// <summary>
    /// Puts a clone of nestObject under the slot at index i, with zero local position and unit
    /// scale, so it sits at the slot's origin.
    /// </summary>
    GameObject CloneNestPrefabs(int i)
    {
        GameObject instance = Instantiate(nestObject) as GameObject;
        instance.transform.parent = nestPosition[i].transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        instance.SetActive(true);

        return instance;
    }

    /// <summary>
    /// Nest name, icon sprite "DevilClean.&lt;n&gt;" and state all come from DevilClean row index +
    /// 1. Example: index 0 uses row 1 and sprite "DevilClean.1".
    /// </summary>
    void InitNestInfo(GameObject prefabs, int index)
    {
        DevilClean data = TableManager.GetInstance().GetData<DevilClean>(index + 1);
        string dungeonsName = Strings.LookUpDictionary(data.dungeaonsName);
        UISprite icon = ComponentToolkit.FindChildByNameWithType<UISprite>(prefabs, "m_FBIcon");
        UILabel name = ComponentToolkit.FindChildByNameWithType<UILabel>(prefabs, "m_FBName");
        name.text = dungeonsName;

        GHelper.setSprite(icon, "DevilClean." + (index + 1));
        UpdateNestState(prefabs, index);
    }

    // 更新巢穴的状态
    void UpdateNestState(GameObject nestInfo, int index)
    {
        GameObject fighting = ComponentToolkit.FindChildByName(nestInfo, "m_Fighting");
        UILabel name = ComponentToolkit.FindChildByNameWithType<UILabel>(nestInfo, "m_PlayerName");
        GameObject boxGo = ComponentToolkit.FindChildByName(nestInfo, "m_RewardBox");
        UISprite sp = boxGo.GetComponent<UISprite>();

        // 更新宝箱图片
        if(TableManager.GetInstance().GetData<DevilClean>(index + 1).boxId != 0)
        {
            boxGo.SetActive(true);
            GHelper.setSprite(sp, "DevilClean.Box" + TableManager.GetInstance().GetData<DevilClean>(index + 1).boxId);
        }
        else
        {
            boxGo.SetActive(false);
        }

        GameObject boxLock = ComponentToolkit.FindChildByName(boxGo, "m_BoxLock");
        if (index <= (int)PainkillManager.GetInstance().fightNestId)
        {
            fighting.SetActive(false);
            name.gameObject.SetActive(true);
            name.text = PainkillManager.GetInstance().bossNestNames[index];
            // The box is unlocked and rotating only when bossNest contains this index and it has a
            // reward entry. Otherwise the box is hidden for a taken nest.
            if (PainkillManager.GetInstance().bossNest.Contains(index) && boxsReward.ContainsKey(index))
            {
                boxGo.SetActive(true);
                boxLock.SetActive(false);
                boxGo.GetComponent<TweenRotation>().enabled = true;
            }
            else
            {
                boxGo.SetActive(false);
            }

            nestInfo.GetComponent<BoxCollider>().enabled = false;
            GameObject icon = ComponentToolkit.FindChildByName(nestInfo, "m_FBIcon");
            icon.GetComponent<UISprite>().enableGray = true;

            // 是否成功打败了boss
            if (RecordManager.instance.LocalLoader.HasKey(PainkillIsWin))
            {
                if (index == RecordManager.instance.LocalLoader.GetInt(PainkillIsWin, 0))
                {
                    if (PlayerManager.GetInstance().PlayerName != name.text)
                    {
                        MsgCenter.ShowMessage(391);
                    }
                    else
                    {
                        MsgCenter.ShowMessage(394);
                    }
                    RecordManager.instance.LocalLoader.DeleteKey(PainkillIsWin);
                }
            }
        }
        else
        {
            if (index != (int)PainkillManager.GetInstance().currentOpenNestIndex)
            {
                fighting.SetActive(false);
            }
            else
            {
                fighting.SetActive(true);
            }
            name.gameObject.SetActive(false);
            if (boxsReward.ContainsKey(index))
            {
                boxGo.SetActive(true);
                boxLock.SetActive(true);
            }
            else
            {
                boxGo.SetActive(false);
            }
        }
        // Set again on every redraw. The handler finds the nest by going up two parents from the
        // box.
        boxGo.GetComponent<ButtonAgent>().onClick = onGetSociatyReward;
    }

    // 获取联盟奖励
    void onGetSociatyReward(GameObject go)
    {
        for (int i = 0; i < nestPosition.Length; i++)
        {
            if (go.gameObject.transform.parent.parent == nestPosition[i].transform)
            {
                rewardForNestId = i;
                if (PainkillManager.GetInstance().bossNest.Contains(i))
                {
                    // 巢穴奖励之前没有开启成功，开启一次巢穴的奖励
                    OpenBoxReward(i);
                    break;
                }

                cleanBoxUI.SetActive(true);
                cleanRewardTitle.text = string.Format(Strings.LookUpDictionary(241401), Strings.LookUpDictionary(TableManager.GetInstance().GetData<DevilClean>(i + 1).dungeaonsName));
                // 人为实列化label对象
                for (int j = 0; j < boxsReward[i].Length; j++)
                {
                    GameObject instance = CloneBoxReward(cleanReward.gameObject);
                    destroyObjectsF.Add(instance);
                    ItemView itempert = instance.GetComponent<ItemView>();
                    itempert.SetReward(boxsReward[i][j]);
                }

                // 进行位置矫正
                cleanBoxMapTrans.Remap();
                // 对宝箱Ui的大小调整
                boxResize.isDirty = true;
                BoxUiResize.isDirty = true;
            }
        }
    }

    /// <summary>
    /// Chooses one of the four chest objects by the row's boxId, 1 to 4, and starts the treasure
    /// display at the nest's slot, with openBox and stateChanged as callbacks. Any other boxId is
    /// logged as an error and shows nothing.
    /// </summary>
    void OpenBoxReward(int index)
    {
        int boxId = TableManager.GetInstance().GetData<DevilClean>(index + 1).boxId;
        switch (boxId)
        {
            case 1:
                treaDisplay.StartShow(openBox, stateChanged, chestsBox1, true, nestPosition[index].transform);
                break;
            case 2:
                treaDisplay.StartShow(openBox, stateChanged, chestsBox2, true, nestPosition[index].transform);
                break;
            case 3:
                treaDisplay.StartShow(openBox, stateChanged, chestsBox3, true, nestPosition[index].transform);
                break;
            case 4:
                treaDisplay.StartShow(openBox, stateChanged, chestsBox4, true, nestPosition[index].transform);
                break;
            default:
                LogManager.GetInstance().LogError("错误：此巢穴没有宝箱奖励", LogManager.ModuleFilter.Default, null);
                break;
        }
    }

    // 当前点击的那个宝箱的巢穴的Id
    private int rewardForNestId = 0;
    // 当宝箱状态发生变化时需要做的
    bool stateChanged(bool show)
    {
        return true;
    }

    /// <summary>
    /// When asked to open, it sends the claim request for rewardForNestId and returns true. It
    /// returns false only if that nest's reward entry is null. When not opening, it returns true.
    /// </summary>
    bool openBox(bool open)
    {
        if (open)
        {
            // 从缓存中读取奖励
            if (boxsReward[rewardForNestId] != null)
            {
                PainkillManager.GetInstance().SendGetReward(onGetNestReward, rewardForNestId);

                return true;
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike the other clone helpers, it does not reset the local position. cleanBoxMapTrans.Remap
    /// sets positions after all items are added.
    /// </summary>
    GameObject CloneBoxReward(GameObject obj)
    {
        GameObject rewardObj = Instantiate(obj) as GameObject;
        rewardObj.SetActive(true);
        rewardObj.transform.parent = cleanBoxMapTrans.gameObject.transform;
        rewardObj.transform.localScale = Vector3.one;

        return rewardObj;
    }

    /// <summary>
    /// On success the display gets the cached rewards for the claimed nest, and the nest is redrawn
    /// so its box state reflects the claim. Result 5866 shows message 393. Other results do
    /// nothing.
    /// </summary>
    void onGetNestReward(int rst, object o)
    {
        if(rst == 0)
        {
            // 进行宝箱奖励的提示
            if (boxsReward[rewardForNestId] != null)
            {
                treaDisplay.SetRewards(boxsReward[rewardForNestId]);
            }
            // 刷新巢穴的状态
            GameObject nestObj = ComponentToolkit.FindChildByName(nestPosition[rewardForNestId], "m_Share(Clone)");
            UpdateNestState(nestObj, rewardForNestId);
        }
        else if(rst == 5866)
        {
            MsgCenter.ShowMessage(393);
        }
    }

    /// <summary>
    /// Removes the three subscriptions made in Start. PainkillManager.GetInstance() is called
    /// without a null check here, unlike in Start.
    /// </summary>
    void OnDestroy()
    {
        if (PainkillManager.GetInstance().notify.Contains(onDataChange))
        {
            PainkillManager.GetInstance().notify.Remove(onDataChange);
        }

        if (ElviTix.Sociaty.SociatyManager.Instance != null)
        {
            ElviTix.Sociaty.SociatyManager.Instance.RemoveEventListener(SociatyMemberQuitEvent, ElviTix.Sociaty.GangEvent.quit_member);
        }

        BagData.ds_instance.itemCountNotify.Remove(OnItemChanged);
    }
}
