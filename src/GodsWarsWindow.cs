/*
 * Drives the rank-challenge window. It shows the player's rank, team force and challenge count,
 * and lists up to three rival rank nodes taken from the front of a static queue of enemy batches.
 * Its buttons send the check, spy, lineup, refresh and purchase requests. Before the window opens,
 * the nested redirector fetches the player's rank node and a fresh enemy batch into the static
 * fields, and Start then draws from them. A cooldown timestamp and availableReNum reaching
 * rebuildCount decide whether fighting is allowed and which of the change-enemy and reset buttons
 * is visible. The nested struct turns a battle record's two JSON blobs into typed fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.Manager;
using ElviTix.TableUtility;

/// <summary>
/// The static members (enemies, equalRivalRank, globalMyRank and the flags) are filled by the
/// nested redirector before an instance exists, and they keep their values after the window is
/// destroyed.
/// </summary>
public class GodsWarsWindow : WindowActor
{
    /// <summary>
    /// Every single button field is tested before it is wired, so an unassigned one is skipped. The
    /// btnHero loop indexes each element without a check, so all of its elements must be assigned.
    /// Each group of buttons shares one handler, which finds the clicked element's index by
    /// comparing game objects.
    /// </summary>
    void InitUIEvents()
    {
        if (btnShop)
        {
            btnShop.onClick = this.BtnShop_Click;
        }
        if (btnChangeDefend)
        {
            btnChangeDefend.onClick = this.BtnChangeDefend_Click;
        }
        if (btnBattleRecord)
        {
            btnBattleRecord.onClick = this.BtnBattleRecord_Click;
        }
        if (btnCharts)
        {
            btnCharts.onClick = this.BtnCharts_Click;
        }
        if (btnChangeEnemy)
        {
            btnChangeEnemy.onClick = this.BtnChangeEnemy_Click;
        }
        if (btnReset)
        {
            btnReset.onClick = this.BtnReset_Click;
        }
        if (btnRule)
        {
            btnRule.onClick = this.BtnRule_Click;
        }
        for (int i = 0; i < btnChallenge.Length; i++)
        {
            if (btnChallenge[i])
            {
                btnChallenge[i].onClick = this.BtnFight_Click;
            }
        }
        for(int i = 0; i < rewardNode.Length; i++)
        {
            if(null != rewardNode[i])
            {
                UIEventListener.Get(rewardNode[i].gameObject).onClick = onShowReward;
            }
        }
        for(int i = 0; i < ruleRewardPos.Length; i++)
        {
            if(null != ruleRewardPos[i])
            {
                UIEventListener.Get(ruleRewardPos[i].gameObject).onClick = onShowRuleReward;
            }
        }
        for(int i = 0; i < btnHero.Length; i++)
        {
            btnHero[i].onClick = BtnHeads_Click;
        }
    }

    public UILabel txtMyRank;
    public UILabel txtForce;
    public UILabel txtChallengeNum;
    public UILabel txtResetCD;
    public UILabel txtTime;
    public UILabel txtVipHaveGet;

    public UILabel [] txtEnemyLevel;
    public UILabel [] txtEnemyName;
    public UILabel [] txtEnemyForce;
    public UILabel [] txtEnemyRank;
    public UILabel [] txtEnemyRankPoints;
    public UILabel [] txtRankRewards;
    public UILabel [] txtRewards;

    public UISprite noEnemySign;
    public UISprite petHead;

    public UISprite [] enemyHead;
    public UISprite [] rewardIcons;
    public UISprite [] heroHead;
    public UISprite [] heroLevelBox;
    public UISprite[] enemyRankImage;


    public ButtonAgent btnShop;
    public ButtonAgent btnChangeDefend;
    public ButtonAgent btnBattleRecord;
    public ButtonAgent btnCharts;
    public ButtonAgent btnChangeEnemy;
    public ButtonAgent btnReset;
    public ButtonAgent btnRule;

    public ButtonAgent[] btnChallenge;

    public ButtonAgent[] btnHero;
    public UnityEngine.Transform noEnemyNode;
    public UnityEngine.Transform haveEnemyNode;
    public UnityEngine.Transform[] rewardNode;
    public UnityEngine.Transform[] ruleRewardPos;
    public UnityEngine.Transform[] heroHaveNode;
    public GameObject ruleNodeObj;

    public const string WindowName = "GodsWarsWindow";
    /// <summary>
    /// Rank before the last change; Start uses it as the counter's start value.
    /// </summary>
    private int myLastRank;
    /// <summary>
    /// The player's rank node value. InitMyRankInfo sets it from the server, and OnDestroy saves it
    /// under the per-server key.
    /// </summary>
    public  static int globalMyRank;
    public static int myForce;
    /// <summary>
    /// When this is nonzero in Start, the rank label counts from globalMyRank plus this value to
    /// globalMyRank. It is then cleared, so the animation plays only once.
    /// </summary>
    public static int rankChangeCount = 0;
    /// <summary>
    /// Set by the redirector when it had to save a lineup first. Start reacts to it once and then
    /// clears it.
    /// </summary>
    public static bool needRedirect = false;
    public static int s_remainTimeMS = 0;
    public static bool isReset = false;


    public const int RESET_COST = 503;


    /// <summary>
    /// Challenge limit read from integer constant 236; availableReNum equal to it blocks fighting.
    /// </summary>
    private int rebuildCount;
    /// <summary>
    /// Local time the cooldown ends, converted from resetMillisTime. Challenges are refused while
    /// the current time is before it.
    /// </summary>
    private DateTime rebuildTs;
    /// <summary>
    /// Queue of enemy batches. Only element 0 is drawn; changing enemy drops the front batch until
    /// one remains, after which a new batch is requested.
    /// </summary>
    public static List<GodsWarsEnes> enemies = new List<GodsWarsEnes>();
    /// <summary>
    /// Goods 502, looked up once in Start. Its remainCount chooses the tip text and the reset
    /// prompt.
    /// </summary>
    private GoodsObject resetGood;

    /// <summary>
    /// Robot id per drawn rival, parallel to equalRivalRanks. 0 marks a real player, whose spy
    /// record or lineup must be fetched before moving on.
    /// </summary>
    private List<int> isRobotList = new List<int>();

    /// <summary>
    /// Rival chosen by the last hero or challenge click. The check and lineup requests send its
    /// pid.
    /// </summary>
    public static RankNode equalRivalRank;
    // The rival being fought or spied on (its customer json holds the lineup or robot id).
    public static RankNode currScore { get { return equalRivalRank; } }
    public static RankNode RankMeInfo { get { return equalRivalRank; } }
    /// <summary>
    /// Row of the last clicked hero or challenge button; -1 until one is clicked.
    /// </summary>
    private int curEnemyIndex = -1;
    /// <summary>
    /// Rank nodes of the front batch in display order, rebuilt by InitEnemyInfo.
    /// </summary>
    private List<RankNode> equalRivalRanks = new List<RankNode>();

    /// <summary>
    /// Rewards for the player's rank stage, filled only by InitRewardInfo. Both reward preview
    /// handlers and the rule panel index it by slot.
    /// </summary>
    private List<TaskReward> gwTaskRewardList = new List<TaskReward>();

    public int enemyInfoRefreshCount;
    public int resetRefreshCount;
    /// <summary>
    /// Keeps the rule panel's reward labels from being filled more than once.
    /// </summary>
    private bool isRuleShow = false;
    private int buyGoodsId;
    private VipBase TheNextShouldResetVip;

    public override string WindowKey
    {
        get
        {
            return "GodsWarsWindow";
        }
    }

    /// <summary>
    /// Walks VipBase rows upward from the highest unlocked level. It returns the first row whose
    /// needAllEle exceeds the current VIP info's, or null at the first missing id. Example:
    /// unlocked 3, current needAllEle 100, row 4 needs 100 and row 5 needs 300, so row 4 is skipped
    /// and row 5 is returned.
    /// </summary>
    public VipBase TheNextVip
    {
        get
        {
            int rank = PlayerManager.GetInstance().maxUnLockedVipLevel;
            int num = HeroToolkit.TheVipInfo.needAllEle;
            VipBase curVip = null;
            while(true)
            {
                rank++;
                curVip = TableManager.GetInstance().GetData<VipBase>(rank);
                if (curVip != null && curVip.needAllEle > num)
                {
                    return curVip;
                }
                if (curVip == null)
                {
                    return curVip;
                }
            }
        }
    }

    /// <summary>
    /// Builds the window from the static state. The visible buttons depend on whether challenges
    /// remain and whether the cooldown runs; heroes, enemies, rank and rewards are then drawn, and
    /// a data listener is added that OnDestroy removes.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        for (int i = 0; i < enemyHead.Length; i++)
        {
            enemyHead[i].isBlackWhite = true;
        }

        rebuildTs = JDateTime.MillisecondsToLocalTime(PlayerManager.GetInstance().resetMillisTime);
        this.InitUIEvents();
        TheNextShouldResetVip = TheNextVip;
        rebuildCount = MainToolkit.ConstInteger(236);
        // The label shows rebuildCount minus availableReNum over rebuildCount; a limit of 5 with
        // availableReNum 2 reads 3/5.
        txtChallengeNum.text = string.Format("{0}/{1}", rebuildCount - PlayerManager.GetInstance().availableReNum, rebuildCount);
        txtResetCD.text = PlayerManager.GetInstance().resetNum.ToString();
        resetGood = GoodsManager.Instance.FindGoods(502);
        // Challenges remain. While the cooldown runs, UpdateChgCDInfo refreshes the countdown
        // every 0.3 s starting at once; otherwise the normal tip is shown.
        if (PlayerManager.GetInstance().availableReNum < rebuildCount)
        {
            if (MoDateUtil.DateNow < rebuildTs)
            {
                btnReset.buttonLabel = Strings.LookUpDictionary(240286, new string[0]);
                this.InvokeRepeating("UpdateChgCDInfo", 0f, 0.3f);
            }
            else
            {
                InitTipNormalInfo();
            }
        }
        else
        {
            // No challenges left. The tip shows the remaining count of goods 502; when none
            // remain, it shows the next VIP row's needTower and the needAllEle still missing; with
            // no such row it shows a fixed text. Only the reset button is offered.
            if (resetGood.remainCount > 0)
            {
                txtTime.text = string.Format(Strings.LookUpDictionary(240616, new string[0]), resetGood.remainCount);
            }
            else if (TheNextShouldResetVip != null)
            {
                txtTime.text = string.Format(Strings.LookUpDictionary(240614, new string[0]), TheNextShouldResetVip.needTower, TheNextShouldResetVip.needAllEle - HeroToolkit.TheVipInfo.needAllEle);
            }
            else
            {
                txtTime.text = Strings.LookUpDictionary(240617, new string[0]);
            }
            btnChangeEnemy.gameObject.SetActive(false);
            btnReset.buttonLabel = Strings.LookUpDictionary(240285, new string[0]);
            btnReset.gameObject.SetActive(true);
        }
        this.InitHeroHeadInfo();
        this.InitEnemyInfo();

        // The rank changed since the last visit, so a fresh enemy batch is requested and the
        // counter starts at the old rank. Example: globalMyRank 10 with rankChangeCount 5 starts
        // at 15 and counts to 10.
        if(rankChangeCount != 0)
        {
            RefreshEnemyInfo();
            myLastRank = globalMyRank + rankChangeCount;
            rankChangeCount = 0;
            var counter = txtMyRank.GetComponent<CounterMono>();
            counter.Reset(myLastRank);
            counter.curCount = globalMyRank;
        }
        else
        {
            txtMyRank.text = globalMyRank.ToString();
        }
        // After the redirector had to save a lineup first, resetNum takes the rank just fetched.
        // CheckGodsWarsRankChange only sends its request while resetNum is nonzero.
        if (needRedirect)
        {
            PlayerManager.GetInstance().resetNum = globalMyRank;
            txtResetCD.text = globalMyRank.ToString();
            needRedirect = false;
        }

        this.InitRewardInfo();

        // OnDestroy removes this listener with a new delegate. That works because delegates with
        // the same target and method compare equal.
        PlayerManager.GetInstance().dataListeners.Add(new IData.OnDataChanged(onPlayerDataChange));
    }

    /// <summary>
    /// Diamond changes recompute the next VIP row and the goods tip. Force changes redraw the hero
    /// row. A change of availableReNum redraws the count, and when it reaches 0 the reset success
    /// path runs to restore the change-enemy button and the normal tip.
    /// </summary>
    private void onPlayerDataChange(int type, object argv)
    {
        if (type == (int)PlayerManager.DataKind.Diamond)
        {
            TheNextShouldResetVip = TheNextVip;
            txtTime.text = string.Format(Strings.LookUpDictionary(240616, new string[0]), resetGood.remainCount);
        }
        else if (type == (int)PlayerManager.DataKind.FightForce)
        {
            this.InitHeroHeadInfo();
        }
        else if ((int)PlayerManager.DataKind.RestGodsWarNum == type)
        {
            txtChallengeNum.text = string.Format("{0}/{1}", rebuildCount - PlayerManager.GetInstance().availableReNum, rebuildCount);
            if (PlayerManager.GetInstance().availableReNum == 0)
            {
                onResetHandle(0, null);
            }
        }
    }

    protected override void Update()
    {
    }

    /// <summary>
    /// Saving the rank under the per-server key lets GetGodsWarsRankHandle later tell whether the
    /// rank number rose since this visit.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        PlayerManager.GetInstance().dataListeners.Remove(new IData.OnDataChanged(onPlayerDataChange));
        RecordManager.Instance.Prefs.SetInt(curPlayerGodsWarsLastRankKey, globalMyRank);
    }

    #region  events
    /// <summary>
    /// 商店按钮
    /// </summary>
    private void BtnShop_Click(GameObject obj)
    {
        ElviTix.Store.GameStore.OpenStore(6, WindowActor.JumpType.forward, 0);
    }

    /// <summary>
    /// 更换防守按钮
    /// </summary>
    private void BtnChangeDefend_Click(GameObject obj)
    {
        ArenaUsualHeroWindow.fromWindow = WindowName;
        ArenaUsualHeroWindow.m_curType = WindowName;
        WindowActor.Navigator.JumpToWindow("ArenaUsualHeroWindow", WindowActor.JumpType.forward, this, null);
    }

    /// <summary>
    /// 战报按钮
    /// </summary>
    private void BtnBattleRecord_Click(GameObject obj)
    {
        CSGetBR packet;
        // The reply goes to OnGetRecentRecords, which stores the records and opens the record
        // window.
        packet = (CSGetBR)PacketDistributed.CreatePacket(MessageID.CSGetBR);
        packet.SetArenaType((int)ArenaType.GODSWARS); // 天榜挑战请求类型
        MainToolkit.NetClient.Request(packet, MessageID.SCGetBR, OnGetRecentRecords);
    }

    /// <summary>
    /// 排行榜按钮
    /// </summary>
    private void BtnCharts_Click(GameObject obj)
    {
        ChartsMainWindow.OpenSelectCharts(RankMethod.rank_godswar);
    }

    /// <summary>
    /// 规则按钮
    /// </summary>
    private void BtnRule_Click(GameObject gob)
    {
        // The clicked object's TweenCtrl plays forback when the rule panel is active and forward
        // otherwise. On the first open, the rank rewards are written into txtRewards and
        // enemyRankImage. Those arrays therefore need at least gwTaskRewardList.Count entries.
        TweenCtrl ctrl = gob.GetComponent<TweenCtrl>();
        if (ruleNodeObj.activeSelf)
        {
            ctrl.Play(new TweenCtrl.PlayMode[] { TweenCtrl.PlayMode.forback });
        }
        else
        {
            if (!isRuleShow)
            {
                int i = 0;
                for (i = 0; i < gwTaskRewardList.Count; i++)
                {
                    txtRewards[i].text = gwTaskRewardList[i].count.ToString();
                    GHelper.setSprite(enemyRankImage[i], TaskReward.GetIcon(gwTaskRewardList[i], string.Empty));
                }
                for (; i < rewardIcons.Length; i++)
                {
                    enemyRankImage[i].gameObject.SetActive(false);
                }

                isRuleShow = true;
            }
            ctrl.Play(new TweenCtrl.PlayMode[]{ TweenCtrl.PlayMode.forward });
        }
    }

    /// <summary>
    /// 查看对方英雄信息
    /// </summary>
    void BtnHeads_Click(GameObject obj)
    {
        // Maps the clicked hero button to its row, makes that rival current and opens the check
        // window in PreFight mode. A real player (robot id 0) needs a spy request first, whose
        // record the check window receives. A robot is opened from its id alone, without a
        // request.
        for (int i = 0; i < btnHero.Length; i++)
        {
            if (obj == btnHero[i].gameObject)
            {
                curEnemyIndex = i;
            }
        }
        equalRivalRank = equalRivalRanks[curEnemyIndex];
        GodsWarsCheckWindow.pid = null;
        GodsWarsCheckWindow.arenaType = ArenaType.GODSWARS;//天榜标记
        UIStat.Instance.SetValue<GodsWarsCheckWindow.CheckPlayerInfoType>("GodsWarsCheckWindow.CheckType", GodsWarsCheckWindow.CheckPlayerInfoType.PreFight);
        if (isRobotList[curEnemyIndex] == 0)
        {
            GodsWarsCheckWindow.robotId = 0;
            CSGodsWarSpyEne request = PacketDistributed.CreatePacket(MessageID.CSGodsWarSpyEne) as CSGodsWarSpyEne;
            request.SetEnemy(equalRivalRank.pid);
            MainToolkit.NetClient.Request(request, MessageID.SCGodsWarSpyEne, onSpyEneHandle);
        }
        else
        {
            GodsWarsCheckWindow.robotId = isRobotList[curEnemyIndex];
            ArenaSummaryWindow.arenaType = ArenaType.GODSWARS; //天榜标记
            UIStat.Instance.SetValue<bool>("ArenaSummaryWindow.Replay", false);
            GodsWarsWindow.Navigator.JumpToWindow("GodsWarsCheckWindow", WindowActor.JumpType.forward, this, null);
        }
    }

    /// <summary>
    /// On success the spy record is handed to the check window before the jump. Any other code is
    /// shown as a message and the window stays.
    /// </summary>
    private void onSpyEneHandle(int resultCode, object msg)
    {
        if (resultCode == 0)
        {
            UIStat.Instance.SetValue<bool>("ArenaSummaryWindow.Replay", false);
            SCGodsWarSpyEne scSpyEne = msg as SCGodsWarSpyEne;
            GodsWarsCheckWindow.battleRecord = scSpyEne.record;
            ArenaSummaryWindow.arenaType = ArenaType.GODSWARS; //天榜标记
            GodsWarsWindow.Navigator.JumpToWindow("GodsWarsCheckWindow", WindowActor.JumpType.forward, this, null);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(resultCode);
        }
    }
    /// <summary>
    /// 更换对手按钮
    /// </summary>
    private void BtnChangeEnemy_Click(GameObject gob)
    {
        // With more than one queued batch, the front one is dropped and the next is drawn without
        // a request. Otherwise the queue is cleared and refilled from the server, and the old rows
        // stay on screen until the reply arrives. onCheckHandle also calls this with null.
        if (enemies.Count > 1)
        {
            enemies.RemoveAt(0);
            InitEnemyInfo();
        }
        else
        {
            this.RefreshEnemyInfo();
        }
    }

    /// <summary>
    /// 奖励预览
    /// </summary>
    private void onShowReward(GameObject target)
    {
        // The slot index of the clicked reward node is the index into gwTaskRewardList. A click on
        // any other object does nothing.
        int index = -1;
        for (int i = 0; i < rewardNode.Length; i++)
        {
            if (null != rewardNode[i] && target == rewardNode[i].gameObject)
            {
                index = i;
                break;
            }
        }
        if (index == -1)
        {
            return;
        }
        RewardInfoWindow.reward = gwTaskRewardList[index];
        WindowActor.Navigator.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, null);
    }

    /// <summary>
    /// 规则界面查看奖励
    /// </summary>
    void onShowRuleReward(GameObject target)
    {
        // Same lookup over the rule panel's slots, so rule slot i previews the same reward as rank
        // slot i.
        int index = -1;
        for(int i = 0; i < ruleRewardPos.Length; ++i)
        {
            if (null != ruleRewardPos[i] && target == ruleRewardPos[i].gameObject)
            {
                index = i;
                break;
            }
        }
        if(index == -1)
        {
            return;
        }
        RewardInfoWindow.reward = gwTaskRewardList[index];
        WindowActor.Navigator.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, null);
    }

    /// <summary>
    /// 重置挑战按钮
    /// </summary>
    private void BtnReset_Click(GameObject gob)
    {

        // Chooses one of three prompts. With no challenges left: if goods 502 is out of stock and
        // a higher VIP row exists, recharge is offered, with incNum set to the missing needAllEle
        // and nextVip to that row's needTower; otherwise buying goods 502 at its current price is
        // offered. With challenges left, buying goods RESET_COST is offered.
        GoodsObject goodObj = null;
        if (PlayerManager.GetInstance().availableReNum == rebuildCount) //如果自己挑战次数用完了
        {
            //获取当前挑战次数的价格
            goodObj = GoodsManager.Instance.FindGoods(502);
            if (resetGood.wareConf != null && resetGood.remainCount <= 0 && TheNextShouldResetVip != null)
            {
                UIParamsPool.Instance.Declare("incNum", TheNextShouldResetVip.needAllEle - HeroToolkit.TheVipInfo.needAllEle);
                UIParamsPool.Instance.Declare("nextVip", TheNextShouldResetVip.needTower);
                MsgCenter.ShowMessage(227, new MsgCenter.MsgResult(onIncVip));
            }
            else
            {
                MsgCenter.ShowMessage(128, new MsgCenter.MsgResult(onRefresh), new string[] { "diamNum=" + goodObj.curPrice.costNum });
            }
        }
        else
        {
            //获取当前购买挑战次数的价格
            goodObj = GoodsManager.Instance.FindGoods(RESET_COST);
            MsgCenter.ShowMessage(130, new MsgCenter.MsgResult(onReset), new string[] { "diamNum=" + goodObj.curPrice.costNum });
        }
    }

    /// <summary>
    /// Buys goods 502 on Ok or YesNoCancel. Unlike onReset, no result callback is passed. Each
    /// prompt callback returns true for every button.
    /// </summary>
    bool onRefresh(int cmdResult)
    {
        if ((int)(MsgCenter.ResultButtonType.mrbtYesNoCancel) == cmdResult || (int)(MsgCenter.ResultButtonType.mrbtOk) == cmdResult)
        {
            buyGoodsId = 502;
            GoodsManager.Instance.BuyGoods(502, null);
        }
        return true;
    }

    /// <summary>
    /// Buys goods RESET_COST and routes the reply to onResetHandle, which on success ends the
    /// cooldown display.
    /// </summary>
    bool onReset(int cmdResult)
    {
        if ((int)(MsgCenter.ResultButtonType.mrbtYesNoCancel) == cmdResult
         || (int)(MsgCenter.ResultButtonType.mrbtOk) == cmdResult)
        {
            buyGoodsId = RESET_COST;
            GoodsManager.Instance.BuyGoods(RESET_COST, new MainToolkit.RecieveNetMsgBrodcast(this.onResetHandle));
        }
        return true;
    }

    /// <summary>
    /// Accepting opens the recharge window as a popup.
    /// </summary>
    bool onIncVip(int cmdResult)
    {
        if ((int)(MsgCenter.ResultButtonType.mrbtYesNoCancel) == cmdResult || (int)(MsgCenter.ResultButtonType.mrbtOk) == cmdResult)
        {
            WindowActor.Navigator.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup, null);
        }
        return true;
    }

    /// <summary>
    /// Success path shared by the RESET_COST purchase and by onPlayerDataChange, which calls it
    /// with 0. It re-reads rebuildTs, stops the repeating countdown and swaps the reset button for
    /// the change-enemy button.
    /// </summary>
    private void onResetHandle(int cmdResult, object cmdMsg)
    {
        if (cmdResult == 0)
        {
            rebuildTs = JDateTime.MillisecondsToLocalTime(PlayerManager.GetInstance().resetMillisTime);
            CancelInvoke("UpdateChgCDInfo");
            InitTipNormalInfo();
            btnChangeEnemy.gameObject.SetActive(true);
            btnReset.gameObject.SetActive(false);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(cmdResult);
        }
    }

    /// <summary>
    /// 挑战按钮
    /// </summary>
    private void BtnFight_Click(GameObject target)
    {
        // Nothing is sent while no challenges are left or the cooldown has not ended; message 264
        // is shown instead. Otherwise the rival in the clicked row becomes current, and the chat
        // server is asked whether the challenge may start.
        for (int i = 0; i < btnChallenge.Length; i++)
        {
            if (btnChallenge[i] && btnChallenge[i].gameObject == target)
            {
                curEnemyIndex = i;
                break;
            }
        }

        if (curEnemyIndex == -1)
        {
            return;
        }
        //检测能否挑战
        if (PlayerManager.GetInstance().availableReNum == rebuildCount || MoDateUtil.DateNow < rebuildTs)
        {
            MsgCenter.ShowMessageIgnoreSame(264);
            return;
        }
        else
        {
            equalRivalRank = equalRivalRanks[curEnemyIndex];
            CSGodsWardChgCheck request = PacketDistributed.CreatePacket(MessageID.CSGodsWardChgCheck) as CSGodsWardChgCheck;
            request.SetEnemy(equalRivalRank.pid);
            MainToolkit.NetClient.Request(request, MessageID.SCGodsWardChgCheck, NetworkManager.ServerType.Chat, onCheckHandle);
        }
    }

    /// <summary>
    /// 检测能否挑战回调
    /// </summary>
    private void onCheckHandle(int result, object msg)
    {
        // A robot row goes straight to the choose window with the defend lineup slot. A player row
        // first fetches that player's lineup. Result 6202 also replaces the enemy batch before its
        // message is shown.
        if (result == 0)
        {
            if (isRobotList[curEnemyIndex] > 0)
            {//机器人不用获取英雄排版信息，可以直接进入
                ArenaPlayoffChooseWindow.margetPos = LineupType.LINEUP_GODSWARS_DEFEND;
                GodsWarsWindow.Navigator.JumpToWindow("ArenaPlayoffChooseWindow", WindowActor.JumpType.forward, this, null);
            }
            else
            {//获取英雄排版信息

                CSGetLineup request = PacketDistributed.CreatePacket(MessageID.CSGetLineup) as CSGetLineup;
                request.SetType((int)LineupType.LINEUP_GODSWARS_ENEMY);
                request.SetPid(equalRivalRank.pid);
                MainToolkit.NetClient.Request(request, MessageID.SCGetLineup, OnRankSelected);
            }
        }
        else
        {
            if (result == 6202)
            {
                BtnChangeEnemy_Click(null);    
            }
            MsgCenter.ShowMessageIgnoreSame(result);
        }
    }

    /// <summary>
    /// The first entry of drops becomes the rival data handed to the choose window. A failed reply
    /// does nothing.
    /// </summary>
    private void OnRankSelected(int result, object msg)
    {
        if (result == 0)
        {
            SCGetLineup sc = msg as SCGetLineup;
            ArenaPlayoffChooseWindow.margetPos = LineupType.LINEUP_GODSWARS_DEFEND;
            ArenaPlayoffChooseWindow.theEnemyPreFightInfo = sc.drops[0];
            GodsWarsWindow.Navigator.JumpToWindow("ArenaPlayoffChooseWindow", WindowActor.JumpType.forward, this, null);
        }
    }
#endregion events

    #region init_info
    /// <summary>
    /// Draws one head and quality frame per lineup hero and hides the remaining slots, so the three
    /// hero arrays need at least lineup.Count entries. The pet head changes only when the pet is
    /// found. myForce is recomputed from the lineup and pet, then shown.
    /// </summary>
    private void InitHeroHeadInfo()
    {
        int heroId = 0;
        ActorData currentHero;
        for (heroId = 0; heroId < HeroManager.GetInstance().lineup.Count; heroId++)
        {
            currentHero = HeroManager.GetInstance().GetUnlockedActor(HeroManager.GetInstance().lineup[heroId]);
            heroHaveNode[heroId].gameObject.SetActive(true);
            GHelper.setSprite(heroHead[heroId], currentHero.cardResConfig.headIcon);
            GHelper.setSprite(heroLevelBox[heroId], Formatter.ReflectLevelBoxSpr(currentHero.quality, true));
        }
        for (; heroId < heroHaveNode.Length; heroId++)
        {
            heroHaveNode[heroId].gameObject.SetActive(false);
        }

        PetData petData = PetManager.GetInstance().FindPet(PlayerManager.GetInstance().petId);
        if (petData != null)
        {
            GHelper.setSprite(petHead, petData.headIcon);
        }

        myForce = HeroToolkit.TheHeroTeamForce(HeroManager.GetInstance().lineup, PlayerManager.GetInstance().petId, true);
        txtForce.text = myForce.ToString();
    }

    #region enemy_info
    /// <summary>
    /// Appends the first sc.num entries of note. RefreshEnemyInfo clears the queue before sending,
    /// so afterwards the list holds this batch only.
    /// </summary>
    private void onGetEnemiesHandle(int result, object msg)
    {
        if (result == 0)
        {
            SCRefreshGodsWarsEneInfo sc = msg as SCRefreshGodsWarsEneInfo;
            for (int i = 0; i < sc.num; i++)
            {
                enemies.Add(sc.note[i]);
            }
            this.InitEnemyInfo();
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(result);
        }
    }

    /// <summary>
    /// Draws the rivals of the front batch. The three flags add up to three rank nodes in the order
    /// higher, lower, lower2. An empty queue or no nodes shows the no-enemy sign and hides both
    /// rival nodes. Rows are filled by index, and rows past the count are hidden through the parent
    /// of each force label.
    /// </summary>
    private void InitEnemyInfo()
    {
        if (enemies.Count == 0)
        {
            noEnemySign.gameObject.SetActive(true);
            noEnemyNode.gameObject.SetActive(false);
            haveEnemyNode.gameObject.SetActive(false);
            return;
        }
        GodsWarsEnes enes = enemies[0];
        equalRivalRanks.Clear();
        if (enes.noLower) equalRivalRanks.Add(enes.higher);
        if (enes.noHigher) equalRivalRanks.Add(enes.lower);
        if (enes.hasLower2) equalRivalRanks.Add(enes.lower2);

        if (equalRivalRanks.Count == 0)
        {
            noEnemySign.gameObject.SetActive(true);
            noEnemyNode.gameObject.SetActive(false);
            haveEnemyNode.gameObject.SetActive(false);
            return;
        }

        isRobotList.Clear();
        int i = 0;
        for (i = 0; i < equalRivalRanks.Count; i++)
        {
            if (equalRivalRanks[i] == null)
            {
                continue;
            }
            // The contents JSON supplies name, head id, robot id, level and fight. A robot id
            // above 0 takes the level from the first package of its ArenaRobot row instead.
            JObject tmp = JsonConvert.DeserializeObject(equalRivalRanks[i].contents) as JObject;
            txtEnemyName[i].text = tmp.Value<string>("name");
            HeadList heads = TableManager.GetInstance().GetData<HeadList>(tmp.Value<int>("head"));
            GHelper.setSprite(enemyHead[i], heads.icon);
            int robotId = tmp.Value<int>("robot");
            if (robotId > 0)
            {
                ArenaRobot robot = TableManager.GetInstance().GetData<ArenaRobot>(robotId);
                txtEnemyLevel[i].text = robot.pkg[0].Value<int>("m_player_level").ToString();
            }
            else
            {
                txtEnemyLevel[i].text = tmp.Value<int>("level").ToString();
            }

            isRobotList.Add(robotId);
            txtEnemyForce[i].text = tmp.Value<int>("fight").ToString();
            txtEnemyRankPoints[i].text = equalRivalRanks[i].nodeValue.ToString();
            txtEnemyRank[i].text = robotId.ToString();
            txtEnemyForce[i].transform.parent.gameObject.SetActive(true);
        }
        for (; i < txtEnemyLevel.Length; i++)
        {
            txtEnemyForce[i].transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the queue at once and asks the chat server for a new batch. The reply goes to
    /// onGetEnemiesHandle, which refills the queue and redraws.
    /// </summary>
    private void RefreshEnemyInfo()
    {
        enemies.Clear();
        CSRefreshGodsWarsEneInfo request = PacketDistributed.CreatePacket(MessageID.CSRefreshGodsWarsEneInfo) as CSRefreshGodsWarsEneInfo;
        MainToolkit.NetClient.Request(request, MessageID.SCRefreshGodsWarsEneInfo, NetworkManager.ServerType.Chat, onGetEnemiesHandle);
    }
    #endregion

    /// <summary>
    /// stages comes from constant string 228 split on commas, and stage comes from RankToStage; the
    /// reward row id is stage plus one. The value of ranknum picks the text form: 3 for the last
    /// stage, 2 for a range, 1 for the last place of a stage. Example: with stages {1, 4, 11} and
    /// stage 1, rank 5 gives 6 &lt; 11, so ranknum 2 with 5, 4 and 10. Rank 10 fails 11 &lt; 11, so
    /// ranknum 1 with 10 and 4.
    /// </summary>
    private void InitRewardInfo()
    {
        int i = 0;
        int[] stages = MainToolkit.StringToIntArray(MainToolkit.ConstString(228), ',', true);
        int stage = MachineBeastBossSummary.RankToStage(globalMyRank, 228);
        int rewardId = stage + 1;
        if (stage == stages.Length - 1)
        {
            UIParamsPool.Instance.Declare("ranknum", 3);
            txtVipHaveGet.text = string.Format(Strings.DefaultComplateStr(Strings.LookUpDictionary(240629, new string[0]), new object[0]), globalMyRank, stages[stage] - 1);
        }
        else if (globalMyRank + 1 < stages[stage + 1])
        {
            UIParamsPool.Instance.Declare("ranknum", 2);
            txtVipHaveGet.text = string.Format(Strings.DefaultComplateStr(Strings.LookUpDictionary(240629, new string[0]), new object[0]), globalMyRank, stages[stage], stages[stage + 1] - 1);
        }
        else
        {
            UIParamsPool.Instance.Declare("ranknum", 1);
            txtVipHaveGet.text = string.Format(Strings.DefaultComplateStr(Strings.LookUpDictionary(240629, new string[0]), new object[0]), globalMyRank, stages[stage]);
        }

        // A missing reward row or JSON reward only logs an error, and the reward slots keep their
        // prefab state.
        GodListReward godListReward = TableManager.GetInstance().GetData<GodListReward>(rewardId);
        if (godListReward == null)
        {
            LogManager.GetInstance().LogError("cannot find GodListReward id:" + rewardId, LogManager.ModuleFilter.Default, null);
            return;
        }
        JsonRward jsonReward = TableManager.GetInstance().GetData<JsonRward>(godListReward.jsonRewardId);
        if (jsonReward == null)
        {
            LogManager.GetInstance().LogError("cannot find JsonReward id:" + godListReward.jsonRewardId, LogManager.ModuleFilter.Default, null);
            return;
        }

        // The rewards are appended to gwTaskRewardList, and each fills a count label and icon.
        // Icon slots past the count are hidden.
        for (i = 0; i < jsonReward.items.Count; i++)
        {
            gwTaskRewardList.Add(TaskReward.NewReward(jsonReward.items[i]));
        }
        for (i = 0; i < gwTaskRewardList.Count; i++)
        {
            txtRankRewards[i].text = gwTaskRewardList[i].count.ToString();
            GHelper.setSprite(rewardIcons[i], TaskReward.GetIcon(gwTaskRewardList[i], string.Empty));
            rewardIcons[i].gameObject.SetActive(true);
        }
        for (; i < rewardIcons.Length; i++)
        {
            rewardIcons[i].gameObject.SetActive(false);
        }
    }
    #endregion

    #region cd_info
    /// <summary>
    /// Key of the form server.region.GodsWarsLastRank, for example s1.3.GodsWarsLastRank, so the
    /// saved rank is kept separately per server and region.
    /// </summary>
    public static string curPlayerGodsWarsLastRankKey
    {
        get
        {
            string lastRecordKey = string.Format("{0}.{1}.GodsWarsLastRank", PlayerManager.GetInstance().serverName, PlayerManager.GetInstance().curRegionID);
            return lastRecordKey;
        }
    }
    /// <summary>
    /// Runs every 0.3 s while the cooldown lasts, showing the minutes and seconds left with reset
    /// shown and change-enemy hidden. TimeSpan.Minutes is only the minutes component, so 1:05:03
    /// left shows 05:03. Once the time passes, it cancels itself, swaps the buttons and shows the
    /// normal tip.
    /// </summary>
    private void UpdateChgCDInfo()
    {
        if (MoDateUtil.DateNow < rebuildTs)
        {
            TimeSpan ts = rebuildTs - MoDateUtil.DateNow;
            string formatStr = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
            txtTime.text = string.Format(Strings.LookUpDictionary(240615, new string[0]), formatStr);

            if (btnChangeEnemy.gameObject.activeSelf)
            {
                btnChangeEnemy.gameObject.SetActive(false);
            }
            if (!btnReset.gameObject.activeSelf)
            {
                btnReset.gameObject.SetActive(true);
            }
        }
        else
        {
            CancelInvoke("UpdateChgCDInfo");
            if (!btnChangeEnemy.gameObject.activeSelf)
            {
                btnChangeEnemy.gameObject.SetActive(true);
            }
            if (btnReset.gameObject.activeSelf)
            {
                btnReset.gameObject.SetActive(false);//隐藏按钮
            }
            InitTipNormalInfo();
        }
    }
    
    /// <summary>
    /// Takes midnight of the current day plus 21 hours and passes that hour, always 21, into the
    /// tip text.
    /// </summary>
    private void InitTipNormalInfo()
    {
        DateTime curTime = MoDateUtil.DateNow;
        DateTime fresh = new DateTime(curTime.Year, curTime.Month, curTime.Day);
        fresh = fresh.AddHours(21);
        txtTime.text = string.Format(Strings.LookUpDictionary(240613, new string[0]), fresh.Hour);
    }
    #endregion

    protected override bool OnWindowEvent(WindowActor.WindowEvent winEvent)
    {
        return true;
    }

    #region battle_record
    /// <summary>
    /// On first use, the read-record id list is seeded from the records already saved locally for
    /// this player, before the server's records are stored. Records are stored only when the reply
    /// has any. On success the record window opens either way.
    /// </summary>
    private void OnGetRecentRecords(int result, object msg)
    {
        if (result == 0)
        {
            RankManager.Ranker account = RankManager.Instance.MyRanker;
            SCGetBR scBr = msg as SCGetBR;

            #region temp
            if (GodsWarsBRWindow.readRecordIds == null)
            {
                GodsWarsBRWindow.readRecordIds = new List<long>();
                RankManager.Ranker ranker = RankManager.Ranker.GetFromLocalMachine(PlayerManager.GetInstance().playerId);
                if (ranker != null)
                {
                    BRInfo[] recentLocalBrs = ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.godsWars);
                    for (int i = 0; i < recentLocalBrs.Length; i++)
                    {
                        if (recentLocalBrs[i] != null)
                            GodsWarsBRWindow.readRecordIds.Add(recentLocalBrs[i].recordId);
                    }
                }
            }
            #endregion

            if (scBr.recordCount > 0)
            {
                account.SetRecentWarSituation(scBr.records, RankManager.Ranker.BattleRecordType.godsWars);
            }
            GodsWarsWindow.Navigator.JumpToWindow("GodsWarsBRWindow", WindowActor.JumpType.forward, this, null);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(result);
        }
    }
    #endregion battle_record

    #region static_part
    /// <summary>
    /// Spreads the player's rank node into globalMyRank and the ranker, and puts the guild name and
    /// force from its contents JSON into the charts window.
    /// </summary>
    public static void InitMyRankInfo(RankNode rankNode)
    {
        globalMyRank = rankNode.nodeValue;
        RankManager.Instance.MyRanker.SetRank(RankMethod.rank_godswar, rankNode.nodeValue);
        JObject JNode = JsonConvert.DeserializeObject(rankNode.contents) as JObject;
        GodsWarsChartsWindow.myGuildName = JNode.Value<string>("gang_name");
        GodsWarsChartsWindow.myForce = JNode.Value<int>("fight"); 
    }

    /// <summary>
    /// Runs once each time needCheck is set, clearing it first. The rank is requested only while
    /// resetNum is nonzero.
    /// </summary>
    public static void CheckGodsWarsRankChange()
    {
        if (!needCheck)
        {
            return;
        }
        needCheck = false;
        if (PlayerManager.GetInstance().resetNum != 0)
        {
            CSGetMRankInfo requestNewRank = (CSGetMRankInfo)PacketDistributed.CreatePacket(MessageID.CSGetMRankInfo);
            MainToolkit.NetClient.Request(requestNewRank, MessageID.SCGetMRankInfo, NetworkManager.ServerType.Chat, GetGodsWarsRankHandle);
        }
    }

    /// <summary>
    /// When a rank was saved before, the GodList.Change tip is set to whether the saved number is
    /// lower than the new one: saved 10 and new 15 gives true, 15 and 10 gives false. The new rank
    /// is then saved and passed to the charts window and the ranker.
    /// </summary>
    private static void GetGodsWarsRankHandle(int cmdResult, object cmdMsg)
    {
        if (cmdResult == 0)
        {
            SCGetMRankInfo sc = cmdMsg as SCGetMRankInfo;
            if (RecordManager.Instance.Prefs.HasKey(curPlayerGodsWarsLastRankKey))
            {
                TipView.TipManager.SetTip("GodList.Change", RecordManager.Instance.Prefs.GetInt(curPlayerGodsWarsLastRankKey, 0) < sc.rankNode.nodeValue);
            }
            RecordManager.Instance.Prefs.SetInt(curPlayerGodsWarsLastRankKey, sc.rankNode.nodeValue);

            JObject JNode = JsonConvert.DeserializeObject(sc.rankNode.contents) as JObject;
            GodsWarsChartsWindow.myRank = sc.rankNode.nodeValue;
            RankManager.Instance.MyRanker.SetRank(RankMethod.rank_godswar, sc.rankNode.nodeValue);
            GodsWarsChartsWindow.myGuildName = JNode.Value<string>("gang_name");
            GodsWarsChartsWindow.myForce = JNode.Value<int>("fight"); 
        }
    }

    public static bool needCheck = false;
    /// <summary>
    /// Runs before the window opens and chains requests: an optional lineup save, the rank node, an
    /// enemy batch, then RedirectBy opens the window. Any failed step interrupts the redirection
    /// and shows its result code.
    /// </summary>
    public class GodsWarsRedirector : WindowActor.IWindowRedirect
    {
        public bool RedirectToWindow(string target, WindowActor.JumpType jt)
        {
            // With an empty lineup, the defend lineup and defend pet are saved first. needRedirect
            // lets OnSetLineup continue the chain.
            if (HeroManager.GetInstance().lineup.Count == 0)
            {
                needRedirect = true;
                HeroToolkit.SetLineup(HeroManager.GetInstance().defendLineup, PlayerManager.GetInstance().defendPetId, LineupType.LINEUP_GODSWARS_DEFEND, OnSetLineup);
            }
            else
            {
                needRedirect = false;
                SendGodsWarsMsg();
            }
            return true;
        }

        private void SendGodsWarsMsg()
        {
            CSGetMRankInfo packet = (CSGetMRankInfo)PacketDistributed.CreatePacket(MessageID.CSGetMRankInfo);
            MainToolkit.NetClient.Request(packet, MessageID.SCGetMRankInfo, NetworkManager.ServerType.Chat, onGetMyRankHandle);
        }

        void OnSetLineup(int result, object cmdMsg)
        {
            if (result == 0)
            {
                if (GodsWarsWindow.needRedirect)
                {
                    SendGodsWarsMsg();
                }
            }
            else
            {
                GodsWarsWindow.Navigator.InterruptRedirection(this);
                MsgCenter.ShowMessageIgnoreSame(result);
            }
        }

        private void onGetMyRankHandle(int resultCode, object msg)
        {
            if (resultCode == 0)
            {
                SCGetMRankInfo scRankInfo = msg as SCGetMRankInfo;
                GodsWarsWindow.InitMyRankInfo(scRankInfo.rankNode);
                CSRefreshGodsWarsEneInfo request = PacketDistributed.CreatePacket(MessageID.CSRefreshGodsWarsEneInfo) as CSRefreshGodsWarsEneInfo;
                MainToolkit.NetClient.Request(request, MessageID.SCRefreshGodsWarsEneInfo, NetworkManager.ServerType.Chat, onGetEnemiesHandle);
            }
            else
            {
                GodsWarsWindow.Navigator.InterruptRedirection(this);
                MsgCenter.ShowMessageIgnoreSame(resultCode);
            }
        }

        /// <summary>
        /// Replaces the static queue with the new batch before opening the window, so Start draws
        /// this batch.
        /// </summary>
        private void onGetEnemiesHandle(int result, object msg)
        {
            if (result == 0)
            {
                GodsWarsWindow.enemies.Clear();
                SCRefreshGodsWarsEneInfo sc = msg as SCRefreshGodsWarsEneInfo;
                for (int i = 0; i < sc.num; i++)
                {
                    GodsWarsWindow.enemies.Add(sc.note[i]);
                }
                GodsWarsWindow.Navigator.RedirectBy(this, GodsWarsWindow.WindowName);
            }
            else
            {
                GodsWarsWindow.Navigator.InterruptRedirection(this);
                MsgCenter.ShowMessageIgnoreSame(result);
            }
        }
    }


    /// <summary>
    /// Holds one battle record: resultMeta supplies the rival's fields and MyInfo the player's
    /// result. Several properties return one field under different names; for example Score,
    /// pointWar and myScore all return newPoints.
    /// </summary>
    public struct GodsWarsEnemyInfo
    {
        private int id;

        private int level;

        private int headId;

        private int enemyForce;

        private int myForce;

        private int myRankChange;

        private string enemyName;

        private string enemyGuildName;

        private int pointsChange;

        private int newPoints;

        private int starNum;

        private int enemyRank;

        private int winNum;

        private int totalNum;

        private int arenaPoint;

        private bool isStronger;

        private bool enemyIsStronger;

        private int tired;

        //战报里没有的数值，保持默认
        public int titleID;
        public int vipLevel;
        public int f_ftRankChangeTimeMS;
        public bool isIntegral;

        public int HeadIcon { get { return headId; } }
        public int headIcon { get { return headId; } }
        public int head { get { return headId; } }
        public string Name { get { return enemyName; } }
        public string name { get { return enemyName; } }
        public string GuildName { get { return enemyGuildName; } }
        public int FightPower { get { return enemyForce; } }
        public int Victory { get { return winNum; } }
        public int Score { get { return newPoints; } }
        public int pointWar { get { return newPoints; } }
        public int myScore { get { return newPoints; } }
        public int enemyScore { get { return arenaPoint; } }
        public int ScoreDiff { get { return pointsChange; } }
        public int pointReduce { get { return pointsChange; } }
        public int Bet { get { return pointsChange; } }
        public int goalFlags { get { return starNum; } }
        public int mode { get { return tired; } }
        public bool IsForceWeek { get { return enemyIsStronger; } }

        /// <summary>
        /// Every field is assigned first, as a struct constructor requires, with headId 1 and the
        /// rest zero, empty or false. A blob that is not a JSON object keeps these defaults, and a
        /// key missing from an object reads as 0, false or null.
        /// </summary>
        public GodsWarsEnemyInfo(BRInfo brInfo)
        {
            this.id = 0;
            this.level = 0;
            this.headId = 1;
            this.enemyForce = 0;
            this.myForce = 0;
            this.myRankChange = 0;
            this.enemyName = string.Empty;
            this.enemyGuildName = string.Empty;
            this.pointsChange = 0;
            this.newPoints = 0;
            this.starNum = 0;
            this.enemyRank = 0;
            this.winNum = 0;
            this.totalNum = 0;
            this.arenaPoint = 0;
            this.isStronger = false;
            this.enemyIsStronger = false;
            this.tired = 0;
            JObject jobj = JsonConvert.DeserializeObject(brInfo.resultMeta) as JObject;
            if (null != jobj)
            {
                id = jobj.Value<int>("pid");
                level = jobj.Value<int>("level");
                headId = jobj.Value<int>("head");
                enemyForce = jobj.Value<int>("fight");
                enemyName = jobj.Value<string>("name");
                enemyGuildName = jobj.Value<string>("gang_name");
                enemyRank = jobj.Value<int>("rank");
                winNum = jobj.Value<int>("win_num");
                arenaPoint = jobj.Value<int>("arena_point");
                totalNum = jobj.Value<int>("total_num");
                enemyIsStronger = jobj.Value<bool>("isStronger");
            }
            //解析挑战结果数据
            JObject jobjResult = JsonConvert.DeserializeObject(brInfo.MyInfo) as JObject;
            if(null != jobjResult)
            {
                myRankChange = jobjResult.Value<int>("rank_chg");
                myForce = jobjResult.Value<int>("fight");
                pointsChange = jobjResult.Value<int>("points_chg");
                newPoints = jobjResult.Value<int>("new_points");
                isStronger = jobjResult.Value<bool>("isStronger");
                tired = jobjResult.Value<int>("tired");
                starNum = jobjResult.Value<int>("star_num");
            }
        }

        public int Id
        {
            get { return id; }
        }

        public int Level
        {
            get { return level; }
        }

        public int HeadId
        {
            get { return headId; }
        }

        public int EnemyForce
        {
            get { return enemyForce; }
        }

        public int MyForce
        {
            get { return myForce; }
        }

        public int MyRankChange
        {
            get { return myRankChange; }
        }

        public string EnemyName
        {
            get { return enemyName; }
        }

        public string EnemyGuildName
        {
            get { return enemyGuildName; }
        }

        public int PointsChange
        {
            get { return pointsChange; }
        }

        public int NewPoints
        {
            get { return newPoints; }
        }

        public int StarNum
        {
            get { return starNum; }
        }

        public int EnemyRank
        {
            get { return enemyRank; }
        }

        public int WinNum
        {
            get { return winNum; }
        }

        public int TotalNum
        {
            get { return totalNum; }
        }

        public int ArenaPoint
        {
            get { return arenaPoint; }
        }

        public bool IsStronger
        {
            get { return isStronger; }
        }

        public bool EnemyIsStronger
        {
            get { return enemyIsStronger; }
        }

        public int Tired
        {
            get { return tired; }
        }
    }
   
    #endregion
}
