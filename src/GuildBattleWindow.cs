/*
 * Runs the guild-battle screen: a nested redirector checks that the player has a gang and fetches
 * match and battle data before the window opens, and the window then shows both gangs' HP, a
 * countdown and the player's stats while animating rows of soldiers that march toward each other,
 * clash and die. In normal play a repeating Move timer walks parallel per-row lists (soldier
 * objects, free-row flags, clash flags, winner flags, damage values), and ProduceArmy, CreateArmy,
 * PlayAttack, PlayHit and OnDead hand each row along that cycle. Pressing fight asks the server
 * for an assist fight, after which ShowMark steps row 0 through the returned enemy teams one by
 * one and HandleAssistFightEnd reports the boosts bought. Manager events reach the window through
 * DataChange, which Start subscribes and OnDestroy unsubscribes.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.Sociaty;
using System.Linq;
using ElviTix.TableUtility;

/// <summary>
/// Public fields are references set on the prefab; private fields hold runtime battle state. The
/// per-row lists are filled once in Start with one entry per mMyPos element and are indexed by row
/// number in every method below.
/// </summary>
public class GuildBattleWindow : WindowActor
{
    /// <summary>
    /// Decides whether the window may open, and can defer the actual redirect until one or two
    /// server replies arrive.
    /// </summary>
    public class GuildBattleRedirector : IWindowRedirect
    {
        /// <summary>
        /// Returns false only when gangId is 0, after showing NO_GANG. Every other path returns
        /// true even though the window may open later. With no matchInfo the chain is SendMatch,
        /// then onMatchHandle, then possibly the battle-info request and onGetBattleInfo. With
        /// matchInfo but no memberInfo it starts at the battle-info request. With both present it
        /// redirects at once.
        /// </summary>
        public bool RedirectToWindow(string path, JumpType jumpType)
        {
            if (SociatyManager.GetInstance().ownMemberInfo.gangId == 0)
            {
                MsgCenter.ShowMessageIgnoreSame((int)ERROR.NO_GANG, new string[] { });
                return false;
            }
            if (GuildBattleManager.GetInstance().matchInfo == null)
            {
                GuildBattleManager.GetInstance().SendMatch(onMatchHandle);
            }
            else if (GuildBattleManager.GetInstance().memberInfo == null)
            {
                CSGangBattleInfo cs = PacketDistributed.CreatePacket(MessageID.CSGangBattleInfo) as CSGangBattleInfo;
                MainToolkit.GetInstance().Request(cs, MessageID.SCGangBattleInfo, UModule.Net.NetworkManager.ServerType.GuildBattle, onGetBattleInfo);
            }
            else
            {
                WindowManager.GetInstance().RedirectBy(this, GuildBattleWindow.WindowPath);
            }
            return true;
        }


        /// <summary>
        /// The result code is not checked; the chain simply continues with the battle-info request
        /// or the redirect.
        /// </summary>
        void onMatchHandle(int result, object retobj)
        {
            if (GuildBattleManager.GetInstance().memberInfo == null)
            {
                CSGangBattleInfo cs = PacketDistributed.CreatePacket(MessageID.CSGangBattleInfo) as CSGangBattleInfo;
                MainToolkit.GetInstance().Request(cs, MessageID.SCGangBattleInfo, UModule.Net.NetworkManager.ServerType.GuildBattle, onGetBattleInfo);
            }
            else
            {
                WindowManager.GetInstance().RedirectBy(this, GuildBattleWindow.WindowPath);
            }
        }

        /// <summary>
        /// Redirects only while the computed start moment is still ahead of the zone time. For
        /// example, battleIndex 1 reads statusTime[3]; if that is 20:00 and waitTime is 15, the
        /// window opens until 20:15. After that the player sees NOT_START and the pending
        /// redirection is interrupted.
        /// </summary>
        void onGetBattleInfo(int result, object retobj)
        {
            DateTime fightStartTime = GuildBattleManager.GetInstance().statusTime[GuildBattleManager.GetInstance().battleIndex * 2 + 1].AddMinutes(GuildBattleManager.GetInstance().waitTime);
            if (fightStartTime > MoDateUtil.getZoneCurrentTime())
            {
                WindowManager.GetInstance().RedirectBy(this, GuildBattleWindow.WindowPath);
            }
            else
            {
                MsgCenter.ShowMessageIgnoreSame((int)ERROR.NOT_START, new string[] { });
                WindowManager.GetInstance().InterruptRedirection(null);
            }
        }
    }
    /// <summary>
    /// This one string also serves as NAME, fileName and ResourcePath, and is used as the close key
    /// and redirect target, so changing it changes all of them.
    /// </summary>
    public static string WindowPath = "GuildBattleWindow";
    public static string NAME { get { return WindowPath; } }
    public static string fileName { get { return WindowPath; } }

    public override string ResourcePath
    {
        get { return GuildBattleWindow.WindowPath; }
    }

    public UILabel mTxtMyGangName;
    public UILabel mTxtMyGangBlood;
    public UILabel mTxtHisGangName;
    public UILabel mTxtHisGangBlood;
    public UILabel mTxtRemainTime;
    public UILabel mTxtRemainNum;
    public UILabel mTxtMyForce;
    public UILabel mTxtFightNum;
    public UILabel mTxtKillNum;
    public UILabel mTxtContribution;
    public UILabel mTxtGangRank;
    public UILabel mTxtRemainFight;
    public UILabel mTxtCityName;
    public UILabel mTxtDiam;
    public GameObject mPrefabName;
    private UILabel mTxtMyGangArmyForce;
    private UILabel mTxtHisGangArmyForce;
    public GameObject mEffectDead;

    /// <summary>
    /// Holds one death-effect object per row. Move creates each effect into rolesHisPsDead and
    /// PlayHit activates it after the hit delay.
    /// </summary>
    private GameObject[] rolesMyPsDead;
    private GameObject[] rolesHisPsDead;
    public UISlider mSliderMyBlood;
    public UISlider mSliderHisBlodd;
    public ButtonAgent mBtnMyKillCharts;
    public ButtonAgent mBtnHisKillCharts;
    public ButtonAgent mBtnFight;
    public ButtonAgent mBtnWarMap;
    public ButtonAgent[] mBtnBuy;

    /// <summary>
    /// Lowered locally by each purchase in BtnBuy_Click and resynced from PlayerManager when
    /// onDiamChange receives type 1004.
    /// </summary>
    private int userDiamond = 0;//临时的,保存用户钻石数，为了避免字符串转换
    public UILabel[] mTxtTonicPrice;
    public UILabel[] mTxtIncForce;

    /// <summary>
    /// Set in onStartFight; Update counts down against it and sends the fight-over request a few
    /// seconds after it passes.
    /// </summary>
    private DateTime gameEndTime;
    /// <summary>
    /// Depth of the first UISprite under mMyPrefab, read in Start. ProduceArmy adds the row index
    /// to it and subtracts the rank, so front ranks draw over the ranks behind them.
    /// </summary>
    private int baseDepth;
    public GuildBattleKillManager killManager;


    public TweenCtrl mTCFight;

    /// <summary>
    /// Records which member and which enemy gang occupy each row. The Random*Solider methods read
    /// these for occupied rows to avoid picking duplicates, and the assist fight reuses slot 0.
    /// </summary>
    private GangMember[] myArmyInfo;
    private GangBattleMatchNumberInfo[] hisArmyInfo;

    public float mShowTime;
    /// <summary>
    /// Set true only in onStartFight when the match has at least one opposing gang; Update does
    /// nothing until then.
    /// </summary>
    private bool fighting = false;

    /// <summary>
    /// Index into assistArmyInfo for the current assist opponent. OnDead increments it after each
    /// assist clash, and ShowMark resets it to 0 when the assist fight ends.
    /// </summary>
    private int armyIndex;

    /// <summary>
    /// Total strength bought outside an assist fight. It is added to the displayed force and to row
    /// 0's strength when the next assist fight starts, and is reset afterwards.
    /// </summary>
    private int addMyArmy = 0;

    /// <summary>
    /// Id of the music that was playing when the window opened; OnDestroy switches back to it.
    /// </summary>
    private int bkmusicid;

    /// <summary>
    /// sendOverMsg makes Update send the fight-over request once. isEndHp, set by an endFight
    /// event, stops Update from sending it at all.
    /// </summary>
    private bool sendOverMsg = false;
    private bool isEndHp = false;

    public GameObject mMyPrefab;
    public GameObject mHisPrefab;
    public Vector2 mOffset;
    public Vector2[] mMyPos;
    public Vector2[] mHisPos;
    public Vector2 mNamePosOffset;
    public Vector2 mAttackPsPosOffset;
    public Vector2 mDeadPsPosOffset;
    /// <summary>
    /// Number of soldier objects an assist team gets and number of speed multipliers CalcRate
    /// builds per row. Move reads one multiplier per soldier, so a row needs at least as many
    /// multipliers as soldiers.
    /// </summary>
    public int mTotalCount;
    /// <summary>
    /// Soldiers per rank. Soldier i stands in column i % mColMax, and every mColMax soldiers start
    /// a new rank further back.
    /// </summary>
    public int mColMax;
    /// <summary>
    /// Displacement applied on every Move tick. The x part is scaled by the soldier's multiplier in
    /// normal play and used as is after the first assist win.
    /// </summary>
    public Vector2 mRate;
    public float mRowOffset;
    /// <summary>
    /// Seconds between Move ticks, also used as the first delay of the InvokeRepeating call.
    /// </summary>
    public float mSpeedRate;
    /// <summary>
    /// How far my front must pass the enemy front before a row counts as colliding. OnDead also
    /// uses it in its spacing check.
    /// </summary>
    public float mDistanceInterval;
    /// <summary>
    /// The lists last selected by PlayAnimation. StopAnimation iterates them, so both must have
    /// been set by an earlier PlayAnimation call.
    /// </summary>
    private List<GameObject> colis;
    private List<GameObject> colisHis;
    private bool isMy;
    /// <summary>
    /// x and y bound the random delay before CreateArmy spawns a team. OnDead uses y as the longest
    /// delay when estimating how far a surviving team walks meanwhile.
    /// </summary>
    public Vector2 mProduceArmyTime;
    public ParticleSystem[] mPS;
    /// <summary>
    /// True from a successful onAssistFight until ShowMark finishes. In this mode OnDead advances
    /// armyIndex instead of refilling rows, and Move uses a uniform speed once armyIndex is above
    /// 0.
    /// </summary>
    private bool isAssistFight;
    public UISprite mSprFight;
    public UISprite mSprFinal;
    public UISprite mSprSlam;
    public UISprite mSprFail;
    public UISprite mSprBG;
    public UISprite mSprMyHead;
    public UISprite[] mSprEnemyHead;
    public UILabel[] mTxtEnemyFight;
    public Transform[] mTransReward;
    public UILabel[] mTxtRewardNum;
    public Transform mTransMark;
    public Transform mTransTopbar;
    public Transform mTransTophead;
    public Vector2 mMyAssistPos;
    public Vector2[] mHisAssistPos;
    public TweenCtrl mTCWin;
    public TweenCtrl mTCLose;
    /// <summary>
    /// Purchase count per fightKeyInfo entry, sized in Start. BtnBuy_Click sums it against
    /// odinKeyNum_, and HandleAssistFightEnd sends the counts and zeroes them.
    /// </summary>
    private int[] mBuyNum;
    /// <summary>
    /// Stamped with Time.realtimeSinceStartup whenever ShowHpInfo sees either gang at zero HP.
    /// </summary>
    private float playStartTime;
    /// <summary>
    /// Soldier objects per row for my side (collisWindowHis is the enemy side). ProduceArmy
    /// replaces a row's list once the row exists and appends it the first time that row index
    /// equals the count.
    /// </summary>
    private List<List<GameObject>> colisWindow = new List<List<GameObject>>();
    private List<List<GameObject>> collisWindowHis = new List<List<GameObject>>();
    /// <summary>
    /// Per-row, per-soldier speed multipliers from CalcRate. Move uses the same row list for both
    /// sides.
    /// </summary>
    private List<List<float>> coliRateMyList = new List<List<float>>();
    /// <summary>
    /// Round-robin row cursor. Starting at -1 makes the first ProduceArmy call try row 0.
    /// </summary>
    private int number = -1;
    /// <summary>
    /// Per row, true when my team's totalStrength is greater than the enemy's. In that case the
    /// enemy row plays hit and dead and is removed in OnDead; otherwise my row is.
    /// </summary>
    private List<bool> isMyFailList = new List<bool>();
    /// <summary>
    /// Damage figure shown at a clash, which is always the smaller of the two strengths. For
    /// example, 500 against 300 stores 300, and a tie stores the shared value.
    /// </summary>
    private List<int> myDeadHpList = new List<int>();
    public float mHitTime = 0.3f;
    public float mDeadTime = 0.2f;
    /// <summary>
    /// Per-row free flags for each side. ProduceArmy sets a side to false when it spawns soldiers;
    /// the flag goes back to true when that side's list empties, dies, or DestoryAllArmy runs.
    /// </summary>
    private List<bool> hisCanReplaceList = new List<bool>();
    private List<bool> myCanReplaceList = new List<bool>();
    /// <summary>
    /// True while a row is in its clash sequence, so Move skips the row until OnDead clears the
    /// flag.
    /// </summary>
    private List<bool> isColiFlagList = new List<bool>();
    /// <summary>
    /// Extra multiplier CalcRate applies when it is called with isFirst, which the next assist
    /// opponent uses while my team is already on the field.
    /// </summary>
    public float mFactor = 0.3f;
    /// <summary>
    /// Enemy teams for the current assist fight, in the order the server returned their gang ids.
    /// </summary>
    private List<GangBattleMatchNumberInfo> assistArmyInfo = new List<GangBattleMatchNumberInfo>();
    public float mWaitMark = 0.5f;
    /// <summary>
    /// Seconds ShowMark waits on the summary or win display before cleaning up.
    /// </summary>
    public float mSummaryTime = 4f;

    /// <summary>
    /// The order of steps matters. Start saves the music, exits before base.Start if there is no
    /// gang, shows only the result in voteready status, and otherwise subscribes, sizes the arrays,
    /// fills the UI, hides the templates, seeds one list entry per row, and either asks the server
    /// to start the fight or shows the waiting state.
    /// </summary>
    protected override void Start()
    {
        if (AudioSystem.Instance.backgroundMusic != null)
            bkmusicid = AudioSystem.Instance.backgroundMusic.id;
        AudioSystem.Instance.play(64, null, AudioSystem.SwitchType.Fade, null);
        if (SociatyManager.GetInstance().ownMemberInfo.gangId == 0)
        {
            WindowManager.GetInstance().CloseWindowTotally(ResourcePath);
            return;
        }

        base.Start();

        // This path skips InitUIEvents, so it sets the win and lose tween finish handlers itself
        // before replaying the end result. It also never subscribes to manager events.
        if (GuildBattleManager.GetInstance().status == GangBattleStatus.voteready)
        {
            mTCWin.onPlayFinish = onRoundOver;
            mTCLose.onPlayFinish = onRoundOver;
            DataChange(GuildBattleManager.StatusChangeType.endFight, GuildBattleManager.GetInstance().winGangId);
            return;
        }

        GuildBattleManager.GetInstance().OnDataChangeHandler += DataChange;

        // InitInfo also indexes fightKeyInfo by the price-label index, so there must be at least
        // as many fightKeyInfo entries as price labels.
        mBuyNum = new int[GuildBattleManager.GetInstance().fightKeyInfo.Count];

        InitInfo();
        InitUIEvents();

        // Both info arrays and both effect arrays are sized by mMyPos, and ProduceArmy indexes
        // mHisPos by the same row, so mHisPos needs at least that many entries.
        myArmyInfo = new GangMember[mMyPos.Length];
        hisArmyInfo = new GangBattleMatchNumberInfo[mMyPos.Length];

        rolesMyPsDead = new GameObject[mMyPos.Length];
        rolesHisPsDead = new GameObject[mMyPos.Length];

        // The depth is read from the template while it still exists. The templates are then
        // deactivated and each clone is activated on its own.
        UISprite usLevel = mMyPrefab.GetComponentInChildren<UISprite>();
        baseDepth = usLevel.depth;

        mMyPrefab.SetActive(false);
        mHisPrefab.SetActive(false);
        mPrefabName.gameObject.SetActive(false);

        GwCityList cityInfo = TableManager.GetInstance().GetData<GwCityList>(GuildBattleManager.GetInstance().cityID);
        if (cityInfo != null)
        {
            mTxtCityName.text = cityInfo.cityName;
        }

        int i;
        // One entry per row in each parallel list. Move, ProduceArmy and DestoryAllArmy rely on
        // these lists all having mMyPos.Length entries.
        for (i = 0; i < mMyPos.Length; i++)
        {
            myCanReplaceList.Add(true);
            hisCanReplaceList.Add(true);
            isColiFlagList.Add(false);
            isMyFailList.Add(false);
            myDeadHpList.Add(0);
        }

        if (SociatyManager.GetInstance() != null)
            SociatyManager.GetInstance().AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);

        PlayerManager.GetInstance().diamData_.Add(onDiamChange);

        mTxtRemainNum.text = GuildBattleManager.GetInstance().odinKeyNum_.ToString();
        mTxtFightNum.text = GuildBattleManager.GetInstance().memberInfo.remainMatchNum_.ToString();

        // In fight status no soldiers appear until the server answers onStartFight. Otherwise
        // buttons are disabled, full HP bars are shown, and the countdown is frozen at waitTime
        // minutes, so a waitTime of 5 shows 05:00.
        if (GuildBattleManager.GetInstance().status == GangBattleStatus.fight)
        {
            CSGangBattleStartFight cs = PacketDistributed.CreatePacket(MessageID.CSGangBattleStartFight) as CSGangBattleStartFight;
            MainToolkit.GetInstance().Request(cs, MessageID.SCGangBattleStartFight, UModule.Net.NetworkManager.ServerType.GuildBattle, onStartFight);
        }
        else
        {
            mBtnFight.enable = false;
            for (int j = 0; j < mBtnBuy.Length; j++)
            {
                mBtnBuy[j].enable = false;
            }
            mTxtMyGangBlood.text = GuildBattleManager.GetInstance().matchInfo.attackGangHP_.ToString();
            mTxtHisGangBlood.text = GuildBattleManager.GetInstance().matchInfo.defenceGangHP_.ToString();
            mTxtRemainTime.text = string.Format("{0:00}:{1:00}", GuildBattleManager.GetInstance().waitTime, 0);
            mSliderMyBlood.value = 1;
            mSliderHisBlodd.value = 1;
        }
    }

    /// <summary>
    /// Registered on diamData_ in Start and removed in OnDestroy. Only notification type 1004 is
    /// handled, and it reloads the local diamond copy.
    /// </summary>
    private void onDiamChange(int type, object val)
    {
        if (type == 1004)
        {
            userDiamond = (int)PlayerManager.GetInstance().diaNum;
            mTxtDiam.text = userDiamond.ToString();
        }
    }


    /// <summary>
    /// Receives manager events, and Start also calls it directly in voteready status. For fightInfo
    /// and endFight, obj must be a boxed int because it is cast without a check.
    /// </summary>
    void DataChange(GuildBattleManager.StatusChangeType type, object obj = null)
    {
        switch (type)
        {
            case GuildBattleManager.StatusChangeType.fightInfo:
                ShowHpInfo();
                int remainNum = (int)obj;
                mTxtGangRank.text = GuildBattleManager.GetInstance().memberInfo.rank.ToString();
                break;
            case GuildBattleManager.StatusChangeType.endFight:
                int winGangId = (int)obj;//1为左边的帮会，2为右边的帮会
                // Any other value is ignored. For 1 or 2, buying and fighting are disabled,
                // isEndHp blocks Update's fight-over request, and soldiers, coroutines and the
                // Move timer are stopped before the result tween plays. That tween's finish
                // handler, onRoundOver, leaves for the map.
                if (winGangId == 2 || winGangId == 1)
                {
                    for (int i = 0; i < mBtnBuy.Length; i++)
                    {
                        mBtnBuy[i].gameObject.SetActive(false);
                    }
                    mBtnFight.enable = false;
                    isEndHp = true;
                    DestoryAllArmy();
                    StopAllCoroutines();
                    CancelInvoke("Move");
                    if (winGangId == 2)
                    {
                        mTxtMyGangBlood.text = "0";
                        mSliderMyBlood.value = 0;
                        mTCLose.PlayRound();
                    }
                    else if (winGangId == 1)
                    {
                        mTxtHisGangBlood.text = "0";
                        mSliderHisBlodd.value = 0;
                        mTCWin.PlayRound();
                    }
                }
                break;
            case GuildBattleManager.StatusChangeType.hpUpd:
                ShowHpInfo();
                break;
            case GuildBattleManager.StatusChangeType.updFight:
                break;
            // Sends the same start request as Start does, so a window that opened before the fight
            // began picks up the fight when this event arrives.
            case GuildBattleManager.StatusChangeType.startFight:
                CSGangBattleStartFight cs = PacketDistributed.CreatePacket(MessageID.CSGangBattleStartFight) as CSGangBattleStartFight;
                MainToolkit.GetInstance().Request(cs, MessageID.SCGangBattleStartFight, UModule.Net.NetworkManager.ServerType.GuildBattle, onStartFight);
                break;
        }
    }


    /// <summary>
    /// Undoes the registrations made in Start and switches back to the music saved there. It also
    /// runs when Start closed the window early, in which case bkmusicid may still hold its default
    /// value.
    /// </summary>
    protected override void OnDestroy()
    {
        DamageInfoManager.GetInstance().clear();
        GuildBattleManager.GetInstance().OnDataChangeHandler -= DataChange;
        if (SociatyManager.GetInstance() != null)
        {
            SociatyManager.GetInstance().RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
        }

        base.OnDestroy();

        PlayerManager.GetInstance().diamData_.Remove(onDiamChange);
        AudioSystem.Instance.play(bkmusicid, null, AudioSystem.SwitchType.Fade, null);
    }

    /// <summary>
    /// The countdown is shown as minutes and seconds. For example, 125 seconds left shows 02:05.
    /// </summary>
    protected override void Update()
    {
        if (fighting)
        {
            if (MoDateUtil.getZoneCurrentTime() < gameEndTime)
            {
                TimeSpan span = gameEndTime - MoDateUtil.getZoneCurrentTime();
                mTxtRemainTime.text = string.Format("{0:00}:{1:00}", (int)span.TotalSeconds / 60, (int)span.TotalSeconds % 60);
            }
            // Waits a 3-second grace period after gameEndTime, and only while no end result has
            // arrived.
            if (!sendOverMsg && !isEndHp && (MoDateUtil.getZoneCurrentTime()).AddSeconds(-3) > gameEndTime)
            {
                sendOverMsg = true;
                CSGangBattleFightOver cs = PacketDistributed.CreatePacket(MessageID.CSGangBattleFightOver) as CSGangBattleFightOver;
                cs.SetFightindex(GuildBattleManager.GetInstance().battleIndex);
                MainToolkit.GetInstance().Request(cs, MessageID.SCGangBattleFightOver, UModule.Net.NetworkManager.ServerType.GuildBattle);
            }
        }
    }
    void onFightOver(int result, object retobj)
    {
        SCGangBattleFightOver info = retobj as SCGangBattleFightOver;
        if (info.retCode == 0)
        {
        }
    }


    /// <summary>
    /// Copies the HP values and status into the manager and refreshes the bars. Soldiers and the
    /// Move timer start only if the match has opposing gangs, and the fight and buy buttons are
    /// enabled only while the player has matches left.
    /// </summary>
    void onStartFight(int result, object retobj)
    {
        SCGangBattleStartFight info = retobj as SCGangBattleStartFight;
        // statusTime holds two entries per battle; the odd one (index*2+1) is the start, and the
        // end is that plus waitTime minutes, matching the redirector's check.
        gameEndTime = GuildBattleManager.GetInstance().statusTime[GuildBattleManager.GetInstance().battleIndex * 2 + 1].AddMinutes(GuildBattleManager.GetInstance().waitTime);
        GuildBattleManager.GetInstance().attackGangHP = info.attackGangHP;
        GuildBattleManager.GetInstance().defenceGangHP = info.defenceGangHP;
        GuildBattleManager.GetInstance().battleStatus = info.status;
        ShowHpInfo();
        if (GuildBattleManager.GetInstance().matchInfo.numbers > 0)
        {
            fighting = true;
            mBtnFight.enable = GuildBattleManager.GetInstance().memberInfo.remainMatchNum_ > 0;
            for (int i = 0; i < mBtnBuy.Length; i++)
            {
                mBtnBuy[i].enable = mBtnFight.enable;
            }
            ProduceArmy();
            InvokeRepeating("Move", mSpeedRate, mSpeedRate);
        }
    }
    /// <summary>
    /// On each tick, Move runs over the rows that have a list: it moves my soldiers right and enemy
    /// soldiers left, destroys soldiers that pass the edge, refills sides that become empty, and
    /// starts the clash when the two fronts meet. Rows that are already in a clash are skipped.
    /// </summary>
    void Move()
    {
        for (int i = 0; i < Mathf.Min(colisWindow.Count, mMyPos.Length); i++)
        {
            if (isColiFlagList[i])
            {
                continue;
            }
            List<GameObject> _myObjList = null;
            List<GameObject> _hisObjList = null;
            // A side is handled only when its row is occupied; otherwise its local list stays
            // null. The clash test below requires both sides to be occupied, so both lists are set
            // by the time it runs.
            if (myCanReplaceList[i] == false)
            {
                _myObjList = i < colisWindow.Count ? colisWindow[i] : null;
                for (int k = _myObjList.Count - 1; k >= 0; k--)
                {
                    Vector3 tempval = _myObjList[k].transform.localPosition;
                    if (tempval.x >= 440f)
                    {
                        DestroyImmediate(_myObjList[k]);
                        _myObjList.RemoveAt(k);
                    }
                    else if (isAssistFight && armyIndex != 0)//(助战状态下且成功了的)
                    {
                        _myObjList[k].transform.localPosition = new Vector3(tempval.x + mRate.x, tempval.y + mRate.y, tempval.z);
                    }
                    else
                    {
                        // The multiplier is taken from coliRateMyList[i][k], so soldiers in outer
                        // columns advance faster than column 0. See CalcRate for the numbers.
                        _myObjList[k].transform.localPosition = new Vector3(tempval.x + mRate.x * coliRateMyList[i][k], tempval.y + mRate.y, tempval.z);
                    }
                }
                // Once every soldier of my side has walked off, the row is free. If the enemy side
                // is also free, a fresh pair is requested through the round-robin, which may pick
                // a different row. Otherwise only my side gets a new random member. Either way the
                // clash test is skipped this tick.
                if (_myObjList.Count == 0)
                {
                    myCanReplaceList[i] = true;
                    if (hisCanReplaceList[i])
                    {
                        ProduceArmy();
                    }
                    else
                    {
                        myArmyInfo[i] = RandomMySolider();
                        if (myArmyInfo[i] != null)
                            StartCoroutine(CreateArmy(true, i));
                    }
                    continue;
                }
            }
            if (hisCanReplaceList[i] == false)
            {
                _hisObjList = i < collisWindowHis.Count ? collisWindowHis[i] : null;
                for (int k = _hisObjList.Count - 1; k >= 0; k--)
                {
                    Vector3 tempval = _hisObjList[k].transform.localPosition;

                    // Mirrors my side: enemy soldiers move left and are removed at x of -437 or
                    // less.
                    if (tempval.x <= -437f)
                    {
                        DestroyImmediate(_hisObjList[k]);
                        _hisObjList.RemoveAt(k);
                    }
                    else if (isAssistFight && armyIndex != 0)//(助战状态下且成功了的)
                    {
                        _hisObjList[k].transform.localPosition = new Vector3(tempval.x - mRate.x, tempval.y + mRate.y, tempval.z);
                    }
                    else
                    {
                        _hisObjList[k].transform.localPosition = new Vector3(tempval.x - mRate.x * coliRateMyList[i][k], tempval.y + mRate.y, tempval.z);
                    }
                }
                if (_hisObjList.Count == 0)
                {
                    hisCanReplaceList[i] = true;
                    if (myCanReplaceList[i])
                    {
                        ProduceArmy();
                    }
                    else
                    {
                        hisArmyInfo[i] = RandomHisSolider();
                        if (hisArmyInfo[i] != null)
                            StartCoroutine(CreateArmy(false, i));
                    }
                    continue;
                }
            }


            // Index 0 is the front soldier of each list, because ProduceArmy builds from the front
            // rank backward.
            if (myCanReplaceList[i] == false && hisCanReplaceList[i] == false)
            {
                Vector3 tempval;
                bool isColi;
                // Both branches test the same thing: whether my front has moved past the enemy
                // front by more than mDistanceInterval. For example, my front at 105, the enemy
                // front at 90 and an interval of 10 gives 105 > 100, so the row collides.
                if (isMyFailList[i])
                {
                    tempval = _myObjList[0].transform.localPosition;
                    isColi = tempval.x > (_hisObjList[0].transform.localPosition.x + mDistanceInterval);//判断碰撞的条件
                }
                else
                {
                    tempval = _hisObjList[0].transform.localPosition;
                    isColi = tempval.x < (_myObjList[0].transform.localPosition.x - mDistanceInterval);//判断碰撞的条件
                }
                if (!isColi)
                {
                    continue;
                }

                isColiFlagList[i] = true;
                GameObject tempDeadPsObj;
                // The death effect is parented under the losing side's front soldier, with the x
                // offset mirrored for the enemy side. Only my side's effect is turned 180 degrees.
                // The effect stays hidden until PlayHit shows it.
                if (isMyFailList[i])
                {
                    tempDeadPsObj = ComponentToolkit.Instantiate(_hisObjList[0].transform, "deadEffect", mEffectDead);
                    tempDeadPsObj.transform.localPosition = new Vector3(-mDeadPsPosOffset.x, mDeadPsPosOffset.y, 0);
                    tempDeadPsObj.transform.localScale = new Vector3(1, 1, 1);
                    tempDeadPsObj.SetActive(false);
                }
                else
                {
                    tempDeadPsObj = ComponentToolkit.Instantiate(_myObjList[0].transform, "deadEffect", mEffectDead);
                    tempDeadPsObj.transform.localPosition = new Vector3(mDeadPsPosOffset.x, mDeadPsPosOffset.y, 0);
                    tempDeadPsObj.transform.Rotate(new Vector3(0, -180, 0));
                    tempDeadPsObj.SetActive(false);
                }
                rolesHisPsDead[i] = tempDeadPsObj;
                PlayAnimation("attack", i, true);
                PlayAnimation("attack", i, false);
                // The winner flag is passed as PlayAttack's isMy, so true means the enemy row is
                // the one that dies.
                PlayAttack(i, isMyFailList[i], _myObjList[0].transform, _hisObjList[0].transform, myDeadHpList[i]);
            }
        }
    }

    /// <summary>
    /// Starts the named FrameAnimator clip on every soldier of one side of a row. A row index with
    /// no list yet is ignored. The chosen list is left in colis or colisHis for StopAnimation.
    /// </summary>
    private void PlayAnimation(string name, int i, bool isMy)
    {
        if (isMy)
        {
            if (i < colisWindow.Count)
            {
                colis = colisWindow[i];
                for (int k = 0; k < colis.Count; k++)
                {
                    FrameAnimator animator = colis[k].GetComponentInChildren<FrameAnimator>();
                    if (null != animator)
                    {
                        animator.StartAnim(name);
                    }
                }
            }
        }
        else
        {
            if (i < collisWindowHis.Count)
            {
                colisHis = collisWindowHis[i];
                for (int k = 0; k < colisHis.Count; k++)
                {
                    FrameAnimator animator = colisHis[k].GetComponentInChildren<FrameAnimator>();
                    if (null != animator)
                    {
                        animator.StartAnim(name);
                    }
                }
            }
        }
    }

    private void StopAnimation()
    {
        for (int o = 0; o < colis.Count; o++)
        {
            FrameAnimator animator = colis[o].GetComponentInChildren<FrameAnimator>();
            if (null != animator)
            {
                animator.StopAnim();
            }
        }
        for (int o = 0; o < colisHis.Count; o++)
        {
            FrameAnimator animator = colisHis[o].GetComponentInChildren<FrameAnimator>();
            if (null != animator)
            {
                animator.StopAnim();
            }
        }
    }

    /// <summary>
    /// Does nothing when either side already fills every row. Otherwise it moves the cursor one row
    /// and gives up for this call if either side of that row is still occupied, without trying
    /// further rows. For example, with 3 rows and number at 2, the next try is row 0. A row starts
    /// only when both random picks succeed.
    /// </summary>
    void ProduceArmy()//生产下一只队伍
    {
        int cou = 0;
        for (int u = 0; u < myCanReplaceList.Count; u++)
        {
            if (myCanReplaceList[u] == false)
            {
                cou++;
            }
        }
        int hisCou = 0;
        for (int re = 0; re < hisCanReplaceList.Count; re++)
        {
            if (hisCanReplaceList[re] == false)
            {
                hisCou++;
            }
        }
        if (Mathf.Max(cou, hisCou) >= myCanReplaceList.Count)
        {
            return;
        }
        number = (number + 1) % mMyPos.Length;
        if (hisCanReplaceList[number] == false || myCanReplaceList[number] == false)
        {
            return;
        }
        myArmyInfo[number] = RandomMySolider();
        hisArmyInfo[number] = RandomHisSolider();
        if (hisArmyInfo[number] != null && myArmyInfo[number] != null)
        {
            CalcRate(number);
            StartCoroutine(CreateArmy(true, number));
            StartCoroutine(CreateArmy(false, number));
        }
    }

    /// <summary>
    /// Plays the hit tween on the losing side's soldiers, which are the enemy row when isMy is
    /// true. PlayHit then continues the sequence after mHitTime.
    /// </summary>
    void PlayAttack(int index, bool isMy, Transform my, Transform his, int _dps)
    {
        List<GameObject> _playOb = isMy == false ? colisWindow[index] : collisWindowHis[index];
        for (int i = 0; i < _playOb.Count; i++)
        {
            TweenCtrl _tweenCtrl = _playOb[i].GetComponent<TweenCtrl>();
            if (null != _tweenCtrl)
            {
                _tweenCtrl.Play(new SampleStrFilter("hit", false), default(TweenCtrl.PlayMode));
            }
        }
        StartCoroutine(PlayHit(index, isMy, my, his, _dps));
    }

    /// <summary>
    /// After mHitTime the losing side plays dead, the damage figure appears over my front when isMy
    /// is true and over the enemy front otherwise, and the death effect is shown. After mDeadTime,
    /// OnDead receives isMy as its isHis argument, so the enemy row is removed when isMy is true.
    /// </summary>
    IEnumerator PlayHit(int index, bool isMy, Transform my, Transform his, int _dps)
    {
        yield return new WaitForSeconds(mHitTime);
        List<GameObject> _playOb = isMy == true ? collisWindowHis[index] : colisWindow[index];
        for (int i = 0; i < _playOb.Count; i++)
        {
            TweenCtrl _tweenCtrl = _playOb[i].GetComponent<TweenCtrl>();
            if (null != _tweenCtrl)
            {
                _tweenCtrl.Play(new SampleStrFilter("dead", false), default(TweenCtrl.PlayMode));
            }
        }
        if (isMy)
        {
            DamageInfoManager.GetInstance().showDamageUI(my, DamageInfoManager.TypeID.Normal, _dps);
        }
        else
        {
            DamageInfoManager.GetInstance().showDamageUI(his, DamageInfoManager.TypeID.Normal, _dps);
        }
        rolesHisPsDead[index].SetActive(true);
        yield return new WaitForSeconds(mDeadTime);

        OnDead(index, isMy);
    }
    /// <summary>
    /// Clears the losing side of the row and frees it. In normal play it then refills the row. In
    /// an assist fight it advances to the next opponent through ShowMark, where isHis being true
    /// means my team won the clash.
    /// </summary>
    void OnDead(int index, bool isHis)//角色死亡
    {
        DestroyImmediate(rolesMyPsDead[index]);//销毁角色死亡动效

        List<GameObject> _playObj;
        if (isHis)
        {
            _playObj = collisWindowHis[index];
        }
        else
        {
            _playObj = colisWindow[index];
        }
        for (int i = _playObj.Count - 1; i >= 0; i--)
        {
            DestroyImmediate(_playObj[i]);
            _playObj.RemoveAt(i);
        }
        if (isHis)
        {
            hisCanReplaceList[index] = true;
        }
        else
        {
            myCanReplaceList[index] = true;
        }
        isColiFlagList[index] = false;

        // ProduceArmy only starts delayed coroutines, so the surviving side's list is unchanged
        // here and its front can be read. No new team is spawned if the survivor could reach the
        // spawn point during the longest spawn delay. For example, a survivor at 200 with an
        // interval of 10, mRate.x of 5, mProduceArmyTime.y of 2 and mSpeedRate of 0.1 reaches 310,
        // past a spawn x of 300. The survivor then walks off, and Move refills the row.
        if (!isAssistFight)
        {
            ProduceArmy();
            if (isHis)
            {
                Vector3 tempVal = colisWindow[index][0].transform.localPosition;
                if ((tempVal.x + mDistanceInterval + mRate.x * mProduceArmyTime.y / mSpeedRate) > mHisPos[index].x)
                {
                    return;
                }
            }
            else if (!isHis)
            {
                Vector3 tempVal = collisWindowHis[index][0].transform.localPosition;
                if ((tempVal.x - mDistanceInterval - mRate.x * mProduceArmyTime.y / mSpeedRate) < mMyPos[index].x)
                {
                    return;
                }
            }
            if (!isHis)
            {
                myArmyInfo[index] = RandomMySolider();
            }
            else
            {
                hisArmyInfo[index] = RandomHisSolider();
            }
            if (hisArmyInfo[index] != null && myArmyInfo[index] != null)
                StartCoroutine(CreateArmy(!isHis, index));
        }
        else
        {
            armyIndex++;
            isMy = isHis;
            StartCoroutine(ShowMark(isHis));
        }
    }
    /// <summary>
    /// After a random delay between the two mProduceArmyTime bounds, the army is built only if this
    /// side of the row is still free; a row that was filled meanwhile is skipped. StopAllCoroutines
    /// cancels any pending spawn. For example, 500 against 300 sets the winner flag to true and the
    /// damage to 300. Both coroutines of a pair compute the same values.
    /// </summary>
    IEnumerator CreateArmy(bool isMy, int row, bool isAssist = false)//创建一班军队
    {
        yield return new WaitForSeconds(GRandom.rand(mProduceArmyTime.x, mProduceArmyTime.y));
        List<bool> _atker = isMy == true ? myCanReplaceList : hisCanReplaceList;
        if (_atker[row])
        {
            isMyFailList[row] = myArmyInfo[row].totalStrength > hisArmyInfo[row].totalStrength;
            if (myArmyInfo[row].totalStrength == hisArmyInfo[row].totalStrength)
            {
                myDeadHpList[row] = myArmyInfo[row].totalStrength;
            }
            else
            {
                myDeadHpList[row] = isMyFailList[row] ? hisArmyInfo[row].totalStrength : myArmyInfo[row].totalStrength;
            }
            ProduceArmy(isMy, row, isAssist);
            PlayAnimation("run", row, isMy);
        }
    }

    /// <summary>
    /// Builds one side's soldiers for a row, adds a gang-name label, stores the list and marks that
    /// side as occupied. In assist mode the positions come from the assist points, and the enemy
    /// point is chosen by armyIndex.
    /// </summary>
    private void ProduceArmy(bool isMy, int layerIndex, bool isAssist = false)
    {
        Vector2 posVal = isAssist == false ? mMyPos[layerIndex] : mMyAssistPos;
        Vector2 posHis = isAssist == false ? mHisPos[layerIndex] : mHisAssistPos[armyIndex];
        int layer = baseDepth + layerIndex;//层级排序（可能跨队伍使用同一层级）
        if (isMy)//创建自己的队伍士兵
        {
            List<GameObject> offsetAddArmy = new List<GameObject>();
            int columnsNew = mColMax * ArrangeCol(myArmyInfo[layerIndex].totalStrength);//队伍数*队伍中的个数（前面的队伍也*队伍个数）（列）
            int newNumber = columnsNew;
            if (isAssist)
            {
                newNumber = mTotalCount;
            }
            // Rank is the number placed so far divided by mColMax, and the column is i % mColMax.
            // For example, mColMax 3 with ArrangeCol returning 2 gives 6 soldiers, and soldier 4
            // sits in rank 1, column 1, at posVal.x - mRowOffset - mOffset.x.
            for (int i = 0; i < newNumber; i++)
            {
                GameObject myArmyModel = (GameObject)Instantiate(mMyPrefab);
                myArmyModel.transform.parent = mMyPrefab.transform.parent;
                myArmyModel.transform.localPosition = new Vector3(posVal.x - (offsetAddArmy.Count / mColMax) * mRowOffset - mOffset.x * (i % mColMax), posVal.y - mOffset.y * (i % mColMax), 0);
                myArmyModel.transform.localScale = Vector3.one;
                myArmyModel.transform.localRotation = Quaternion.identity;
                myArmyModel.SetActive(true);
                //设置深度
                UISprite page = myArmyModel.GetComponent<UISprite>();
                if (page)
                {
                    page.depth = layer - offsetAddArmy.Count / mColMax;
                }
                offsetAddArmy.Add(myArmyModel);
                // An assist team always creates mTotalCount soldiers but shows only those its
                // strength allows. BtnBuy_Click and ShowMark later reveal or hide the rest as the
                // strength changes.
                myArmyModel.SetActive(i < columnsNew);
            }
            // The label is parented under the front soldier, so the list must contain at least one
            // soldier. The label's x offset is negated on my side.
            GameObject tempNameObj = ComponentToolkit.Instantiate(offsetAddArmy[0].transform, "myArmy", mPrefabName);
            tempNameObj.gameObject.SetActive(true);
            mTxtMyGangArmyForce = tempNameObj.GetComponent<UILabel>();
            mTxtMyGangArmyForce.text = myArmyInfo[layerIndex].gangName;
            mTxtMyGangArmyForce.transform.localPosition = new Vector3(-mNamePosOffset.x, mNamePosOffset.y, 0);
            if (layerIndex < colisWindow.Count)
            {
                colisWindow[layerIndex] = offsetAddArmy;
            }
            else
            {
                colisWindow.Add(offsetAddArmy);
            }
            myCanReplaceList[layerIndex] = false;
        }
        else//创建对方的队伍士兵
        {
            List<GameObject> offsetAddArmy = new List<GameObject>();
            int columnsNew = mColMax * ArrangeCol(hisArmyInfo[layerIndex].totalStrength);
            int newNumber = columnsNew;
            if (isAssist)
            {
                newNumber = mTotalCount;
            }
            // Mirrors my side: ranks and columns extend to the right of the enemy spawn point.
            for (int i = 0; i < newNumber; i++)
            {
                GameObject myArmyModel = (GameObject)Instantiate(mHisPrefab);
                myArmyModel.transform.localRotation = Quaternion.identity;
                myArmyModel.transform.parent = mHisPrefab.transform.parent;
                myArmyModel.transform.localPosition = new Vector3(posHis.x + (offsetAddArmy.Count / mColMax) * mRowOffset + mOffset.x * (i % mColMax), posHis.y - mOffset.y * (i % mColMax), 0);
                myArmyModel.transform.localScale = Vector3.one;
                myArmyModel.SetActive(true);
                //设置深度
                UISprite page = myArmyModel.GetComponent<UISprite>();
                if (page)
                {
                    page.depth = layer - offsetAddArmy.Count / mColMax;
                }
                offsetAddArmy.Add(myArmyModel);
                myArmyModel.SetActive(i < columnsNew);
            }
            GameObject tempNameObj = ComponentToolkit.Instantiate(offsetAddArmy[0].transform, "myArmy", mPrefabName);
            tempNameObj.gameObject.SetActive(true);
            mTxtHisGangArmyForce = tempNameObj.GetComponent<UILabel>();
            mTxtHisGangArmyForce.text = hisArmyInfo[layerIndex].gangName;
            mTxtHisGangArmyForce.transform.localPosition = new Vector3(mNamePosOffset.x, mNamePosOffset.y, 0);
            if (layerIndex < collisWindowHis.Count)
            {
                collisWindowHis[layerIndex] = offsetAddArmy;
            }
            else
            {
                collisWindowHis.Add(offsetAddArmy);
            }
            hisCanReplaceList[layerIndex] = false;

        }
    }
    /// <summary>
    /// Builds mTotalCount multipliers for a row from the gap between the two start points. For
    /// example, with mColMax 3, mOffset.x 10, mRowOffset 20 and a gap of 600: k=0 gives 1, k=1
    /// gives 1 + 20/600 ≈ 1.033, and k=2 gives 1 + 40/620 ≈ 1.065. Note that 2*k/mColMax is integer
    /// division done before the multiplication by mRowOffset.
    /// </summary>
    void CalcRate(int index, bool isAssist = false, bool isFirst = false)
    {
        Vector2 posVal;
        // With isFirst, my start x is taken from row 0's current front soldier (the team already
        // on the field) instead of the spawn point, and the result is scaled by mFactor.
        if (isFirst)
        {
            posVal = new Vector2(colisWindow[0][0].transform.localPosition.x, 0);
        }
        else
        {
            posVal = isAssist == false ? mMyPos[index] : mMyAssistPos;
        }
        Vector2 posHis = isAssist == false ? mHisPos[index] : mHisAssistPos[armyIndex];
        List<float> tempRateList = new List<float>();
        for (int k = 0; k < mTotalCount; k++)
        {
            float rateMy = 1 + ((k % mColMax) * mOffset.x * 2) / ((posHis.x - posVal.x) + 2 * k / mColMax * mRowOffset);
            if (isFirst)
            {
                rateMy *= mFactor;
            }
            tempRateList.Add(rateMy);
        }
        if (index < coliRateMyList.Count)
        {
            coliRateMyList[index] = tempRateList;
        }
        else
        {
            coliRateMyList.Add(tempRateList);
        }
    }
    /// <summary>
    /// lineupRule_ holds thresholds and multipliers as two comma lists separated by ';'. The loop
    /// stops at the first threshold that is not below the strength. With thresholds 100,200,300 and
    /// multipliers 1,2,3,4: 50 and 100 give 1, 150 gives 1, 200 gives 2, 250 gives 2, 300 gives 3,
    /// and 400 gives 4. Negative strength gives the first multiplier.
    /// </summary>
    public static int ArrangeCol(int army)//根据战力
    {
        string arrangColStr = GuildBattleManager.GetInstance().armyInfo.lineupRule_;
        string[] _StrSplit = arrangColStr.Split(';');
        int[] armyArrange = MainToolkit.StringToIntArray(_StrSplit[0], ',', false);
        int[] colMuti = MainToolkit.StringToIntArray(_StrSplit[1], ',', true);
        if (army < 0)
        {
            return colMuti[0];
        }
        int i = 0;
        for (; i < armyArrange.Length && army > armyArrange[i]; i++)
        { }
        if (i == armyArrange.Length)
        {
            return colMuti[colMuti.Length - 1];
        }
        if (i == 0)
        {
            return colMuti[0];
        }
        if (army < armyArrange[i])
        {
            return colMuti[i - 1];
        }

        return colMuti[i];
    }
    /// <summary>
    /// Buy-button slots that are null are skipped. ShowMark clears mTCFight's finish handler for
    /// its summary and win tweens, and onAssistFight sets it back.
    /// </summary>
    private void InitUIEvents()
    {
        mBtnFight.onClick = BtnFight_Click;
        for (int i = 0; i < mBtnBuy.Length; i++)
        {
            if (null != mBtnBuy[i])
                mBtnBuy[i].onClick = BtnBuy_Click;
        }
        mBtnWarMap.onClick = BtnWarMap_Click;
        mTCWin.onPlayFinish = onRoundOver;
        mTCLose.onPlayFinish = onRoundOver;
        mBtnMyKillCharts.onClick = onLookUsKillRank;
        mBtnHisKillCharts.onClick = onLookEnemyKillRank;
        mTCFight.onPlayFinish = onPlayOver;
    }

    void onLookEnemyKillRank(GameObject obj)
    {
        killManager.ShowKillInfo(BattleType.otherGang);
    }

    void onLookUsKillRank(GameObject obj)
    {
        killManager.ShowKillInfo(BattleType.myGang);
    }

    /// <summary>
    /// Runs when the win or lose tween finishes: the window closes completely and is swapped for
    /// the war map.
    /// </summary>
    void onRoundOver(TweenCtrl.PlayMode mode, bool isDone)
    {
        if (isDone)
        {
            WindowManager.GetInstance().CloseWindowTotally(ResourcePath);
            WindowManager.GetInstance().JumpToWindow(GuildBattleMap.WindowPath, WindowActor.JumpType.exchange, this);
        }
    }

    /// <summary>
    /// After the intro tween finishes, the overlay is hidden. For the first opponent or the final
    /// one, row 0 gets that opponent, rates from the assist points, and both sides spawned.
    /// Intermediate opponents are spawned directly by ShowMark without this tween.
    /// </summary>
    private void onPlayOver(TweenCtrl.PlayMode mode, bool b)
    {
        if (b)
        {
            mTransMark.gameObject.SetActive(false);
            if (armyIndex == 0 || armyIndex == assistArmyInfo.Count - 1)
            {
                mTransTophead.gameObject.SetActive(true);
                hisArmyInfo[0] = assistArmyInfo[armyIndex];
                CalcRate(0, true);

                StartCoroutine(CreateArmy(true, 0, true));
                StartCoroutine(CreateArmy(false, 0, true));
            }
        }
        
    }

    private void BtnWarMap_Click(GameObject btn)
    {
        WindowManager.GetInstance().RedirectToWindow(GuildBattleMap.WindowPath, JumpType.exchange);
    }

    /// <summary>
    /// The click is ignored once no matches remain; otherwise an assist fight is requested and
    /// onAssistFight handles the reply.
    /// </summary>
    void BtnFight_Click(GameObject btn)
    {
        if (GuildBattleManager.GetInstance().memberInfo.remainMatchNum_ <= 0)
        {
            return;
        }
        CSGangBattleFight cs = PacketDistributed.CreatePacket(MessageID.CSGangBattleFight) as CSGangBattleFight;
        MainToolkit.GetInstance().Request(cs, MessageID.SCGangBattleFight, UModule.Net.NetworkManager.ServerType.GuildBattle, onAssistFight);
    }

    /// <summary>
    /// A purchase is refused with NOT_START once the keys bought would reach odinKeyNum_. The
    /// pressed button's index picks the price, the particle and the boost. During an assist fight
    /// the boost goes straight into row 0; otherwise it is saved in addMyArmy for the next one. For
    /// example, with 5 keys and 2 bought, the label shows 2 left after this buy.
    /// </summary>
    private void BtnBuy_Click(GameObject btn)
    {
        int val = 0;
        for (int i = 0; i < mBuyNum.Length; i++)
        {
            val += mBuyNum[i];
        }
        if (GuildBattleManager.GetInstance().odinKeyNum_ <= val)
        {
            MsgCenter.ShowMessageIgnoreSame((int)ERROR.NOT_START, new string[] { });
            return;
        }
        int index = -1;
        for (int i = 0; i < mBtnBuy.Length; i++)
        {
            if (btn == mBtnBuy[i].gameObject)
            {
                index = i;
                break;
            }
        }
        if (index < 0 || index > mBtnBuy.Length - 1)
        {
            return;
        }
        if (!mPS[index].gameObject.activeSelf)
        {
            mPS[index].gameObject.SetActive(true);
        }
        else
        {
            if (mPS[index].isPlaying)
            {
                mPS[index].Stop();
            }
            mPS[index].Play();
        }
        // The particle has already played when diamonds run short. The shop is then opened for the
        // missing amount and nothing is recorded.
        if (userDiamond < GuildBattleManager.GetInstance().fightKeyInfo[index].num)
        {
            PropShopWindow.BuyDiamond(GuildBattleManager.GetInstance().fightKeyInfo[index].num - userDiamond);
            return;
        }
        mBuyNum[index]++;
        mTxtRemainNum.text = (GuildBattleManager.GetInstance().odinKeyNum_ - val - 1).ToString();
        // The boost value is stored as text and parsed with int.Parse, which throws on text that
        // is not an integer.
        int _totalVal = int.Parse(GuildBattleManager.GetInstance().fightKeyInfo[index].value);
        // Raising my strength can flip the winner flag and the damage figure, and changes how many
        // soldiers are visible through ArrangeCol.
        if (isAssistFight && myArmyInfo[0] != null && hisArmyInfo[0] != null && colisWindow.Count != 0)
        {
            myArmyInfo[0].totalStrength += _totalVal;
            isMyFailList[0] = myArmyInfo[0].totalStrength > hisArmyInfo[0].totalStrength;

            if (myArmyInfo[0].totalStrength == hisArmyInfo[0].totalStrength)
            {
                myDeadHpList[0] = myArmyInfo[0].totalStrength;
            }
            else
            {
                myDeadHpList[0] = isMyFailList[0] ? hisArmyInfo[0].totalStrength : myArmyInfo[0].totalStrength;
            }
            for (int _j = 0; _j < colisWindow[0].Count; _j++)
            {
                colisWindow[0][_j].gameObject.SetActive(_j < (mColMax * ArrangeCol(myArmyInfo[0].totalStrength)));
            }
            PlayAnimation("run", 0, true);
            mTxtMyForce.text = FormatForce(myArmyInfo[0].totalStrength);
        }
        else
        {
            addMyArmy += _totalVal;
            mTxtMyForce.text = FormatForce((int)(PlayerManager.GetInstance().forceValue * GuildBattleManager.GetInstance().attackGangSkillAdd + addMyArmy));
        }
        userDiamond -= GuildBattleManager.GetInstance().fightKeyInfo[index].num;
        mTxtDiam.text = userDiamond.ToString();
    }

    /// <summary>
    /// Total diamonds spent, as each entry's purchase count times its price.
    /// </summary>
    int GetUseMoney()
    {
        int money = 0;
        for (int i = 0; i < mBuyNum.Length; i++)
        {
            money += mBuyNum[i] * GuildBattleManager.GetInstance().fightKeyInfo[i].num;
        }
        return money;
    }


    /// <summary>
    /// On success, the returned gang ids are matched against matchNumList_ in order, and ids with
    /// no match are dropped, so the list can be shorter than teamNum. The normal rows are then
    /// cleared and ShowMark(true) begins the sequence. StopAllCoroutines does not cancel the
    /// InvokeRepeating timer, so Move keeps running on row 0.
    /// </summary>
    void onAssistFight(int result, object retobj)
    {
        if (result == 0)
        {
            mTCFight.onPlayFinish = onPlayOver;
            assistArmyInfo.Clear();
            SCGangBattleFight info = retobj as SCGangBattleFight;
            // Too few returned teams to fill every assist enemy position, or missing match data,
            // aborts with ARMY_LIST before any state changes.
            if (info.teamNum < mHisAssistPos.Length || GuildBattleManager.GetInstance().matchInfo == null)
            {
                MsgCenter.ShowMessageIgnoreSame((int)ERROR.ARMY_LIST, new string[] { });
                return;
            }
            AudioSystem.Instance.play(8, null, AudioSystem.SwitchType.Fade, null);
            StopAllCoroutines();
            for (int i = 0; i < info.teamNum; i++)
            {
                for (int j = 0; j < GuildBattleManager.GetInstance().matchInfo.numbers; j++)
                {
                    if (GuildBattleManager.GetInstance().matchInfo.matchNumList_[j].gangid == info.gangId[i])
                    {
                        assistArmyInfo.Add(GuildBattleManager.GetInstance().matchInfo.matchNumList_[j]);
                        break;
                    }
                }
            }
            DestoryAllArmy();
            isAssistFight = true;
            mBtnFight.enable = false;
            GHelper.setSprite(mSprMyHead, PlayerManager.GetInstance().HeadIcon);
            // One enemy head slot is needed per matched team.
            for (int k = 0; k < assistArmyInfo.Count; k++)
            {
                mSprEnemyHead[k].transform.parent.gameObject.SetActive(true);
                GHelper.setSprite(mSprEnemyHead[k], MainToolkit.FoundHeadIcon(assistArmyInfo[k].headpic_));
                mTxtEnemyFight[k].text = FormatForce(assistArmyInfo[k].totalStrength);
            }
            isMy = true;
            StartCoroutine(ShowMark(true));
        }
        else
        {
            // FIGHT_UPD also zeroes the remaining matches locally and disables fighting. Every
            // failure shows its code as a message.
            if (result == (int)ERROR.FIGHT_UPD)
            {
                mBtnFight.enable = false;
                GuildBattleManager.GetInstance().memberInfo.remainMatchNum_ = 0;
                mTxtFightNum.text = "0";
            }
            MsgCenter.ShowMessageIgnoreSame(result, new string[] { });
        }
    }

    /// <summary>
    /// Forces are shown as forceValue times attackGangSkillAdd. The boost labels show the value in
    /// units of ten thousand, so 50000 appears as 5W. The price and boost label arrays are walked
    /// together, so the boost array needs at least as many entries as the price array.
    /// </summary>
    void InitInfo()
    {
        userDiamond = (int)(PlayerManager.GetInstance().diaNum);
        mTxtDiam.text = PlayerManager.GetInstance().diaNum.ToString();
        mTxtMyGangName.text = SociatyManager.GetInstance().ownGangInfo.gangName;
        mTxtHisGangName.text = GuildBattleManager.GetInstance().matchInfo.defenceGangName_;
        mTxtMyForce.text = FormatForce((int)(PlayerManager.GetInstance().forceValue * GuildBattleManager.GetInstance().attackGangSkillAdd));
        mTxtContribution.text = GuildBattleManager.GetInstance().memberInfo.contribution_.ToString();
        mTxtKillNum.text = GuildBattleManager.GetInstance().memberInfo.killNum_.ToString();
        mTxtFightNum.text = GuildBattleManager.GetInstance().memberInfo.remainMatchNum_.ToString();
        mTxtGangRank.text = GuildBattleManager.GetInstance().memberInfo.rank.ToString();
        mTxtRemainNum.text = GuildBattleManager.GetInstance().odinKeyNum_.ToString();
        for (int i = 0; i < mTxtTonicPrice.Length; i++)
        {
            mTxtTonicPrice[i].text = GuildBattleManager.GetInstance().fightKeyInfo[i].num.ToString();
            mTxtIncForce[i].text = string.Format("{0}W", int.Parse(GuildBattleManager.GetInstance().fightKeyInfo[i].value) / 10000);
        }
    }
    /// <summary>
    /// Destroys every soldier on both sides but keeps the emptied row lists, then marks every row
    /// free and not colliding. Rate lists and army info are left as they are.
    /// </summary>
    void DestoryAllArmy()
    {
        for (int i = 0; i < colisWindow.Count; i++)
        {
            List<GameObject> _colis = colisWindow[i];
            if (null != _colis)
            {
                for (int j = _colis.Count - 1; j >= 0; j--)
                {
                    DestroyImmediate(_colis[j]);
                    _colis.RemoveAt(j);
                }
            }
        }
        for (int i = 0; i < collisWindowHis.Count; i++)
        {
            List<GameObject> _colis = collisWindowHis[i];
            if (null != _colis)
            {
                for (int j = _colis.Count - 1; j >= 0; j--)
                {
                    DestroyImmediate(_colis[j]);
                    _colis.RemoveAt(j);
                }
            }
        }
        for (int i = 0; i < isColiFlagList.Count; i++)
        {
            isColiFlagList[i] = false;
            myCanReplaceList[i] = true;
            hisCanReplaceList[i] = true;
        }
    }

    /// <summary>
    /// Steps through the assist fight. isFinish false means my team lost. Otherwise armyIndex
    /// selects the stage: start, final opponent, all beaten, or an intermediate opponent. The
    /// final-opponent test comes before the all-beaten test, so with a single team, armyIndex 0 is
    /// the start and 1 is the win.
    /// </summary>
    IEnumerator ShowMark(bool isFinish)
    {
        float wait = 0;
        mTransTophead.gameObject.SetActive(false);
        if (!isFinish)
        {
            mTxtMyForce.text = FormatForce((int)(PlayerManager.GetInstance().forceValue * GuildBattleManager.GetInstance().attackGangSkillAdd) + addMyArmy);
            wait = mSummaryTime;
            mTCFight.onPlayFinish = null;
            mTCFight.Play(new SampleStrFilter("summary", false), default(TweenCtrl.PlayMode));
            for (int i = 0; i < mBtnBuy.Length; i++)
            {
                mBtnBuy[i].enable = false;
            }
            int rewardIndex = 0;
            // OnDead has already counted the lost clash, so only the first armyIndex - 1 opponents
            // were beaten. For example, losing to the third team sums the strengths of teams 0 and
            // 1.
            for (int i = 0; i < armyIndex - 1; i++)
            {
                rewardIndex += assistArmyInfo[i].totalStrength;
            }
            mTxtRewardNum[0].text = rewardIndex.ToString();
            mTxtRewardNum[1].text = (GuildBattleManager.GetInstance().rewardExp + rewardIndex / GuildBattleManager.GetInstance().rateToExpAndContrib).ToString();
            DestoryAllArmy();
        }
        else if (armyIndex == 0)
        {
            // Row 0's entry is the player's own member info, with strength set to the skill-scaled
            // force plus the boosts bought beforehand. The fight tween's finish handler,
            // onPlayOver, spawns both teams.
            myArmyInfo[0] = SociatyManager.GetInstance().ownMemberInfo;
            myArmyInfo[0].totalStrength = (int)(PlayerManager.GetInstance().forceValue * GuildBattleManager.GetInstance().attackGangSkillAdd) + addMyArmy;
            mTransTopbar.gameObject.SetActive(false);
            mTCFight.Play(new SampleStrFilter("fight", false), default(TweenCtrl.PlayMode));
            for (int rewardIndex = 0; rewardIndex < mTransReward.Length; rewardIndex++)
            {
                mTransReward[rewardIndex].gameObject.SetActive(false);
            }
        }
        else if (armyIndex == assistArmyInfo.Count - 1)
        {
            mSprEnemyHead[armyIndex - 1].transform.parent.gameObject.SetActive(false);
            // Each win costs my team the beaten opponent's strength. For example, 1000 after
            // beating 300 leaves 700.
            myArmyInfo[0].totalStrength -= assistArmyInfo[armyIndex - 1].totalStrength;
            mTxtMyForce.text = FormatForce(myArmyInfo[0].totalStrength);
            DestoryAllArmy();
            mTCFight.Play(new SampleStrFilter("final", false), default(TweenCtrl.PlayMode));

        }
        else if (armyIndex == assistArmyInfo.Count)
        {
            for (int i = 0; i < mBtnBuy.Length; i++)
            {
                mBtnBuy[i].enable = false;
            }
            wait = mSummaryTime;
            int totalIndex = 0;
            for (int i = 0; i < armyIndex; i++)
            {
                totalIndex += assistArmyInfo[i].totalStrength;
            }
            mTxtRewardNum[0].text = totalIndex.ToString();
            mTxtRewardNum[1].text = (GuildBattleManager.GetInstance().rewardExp + totalIndex / GuildBattleManager.GetInstance().rateToExpAndContrib).ToString();
            // The third reward is the last opponent's strength divided by rateToExpAndContrib, but
            // never below 1.
            mTxtRewardNum[2].text = Mathf.Max(1, assistArmyInfo[armyIndex - 1].totalStrength / GuildBattleManager.GetInstance().rateToExpAndContrib).ToString();
            mTxtMyForce.text = FormatForce(myArmyInfo[0].totalStrength - assistArmyInfo[armyIndex - 1].totalStrength);
            mTCFight.onPlayFinish = null;
            mTCFight.Play(new SampleStrFilter("win", false), default(TweenCtrl.PlayMode));
            DestoryAllArmy();
        }
        else
        {
            mTransMark.gameObject.SetActive(false);
            mTransTophead.gameObject.SetActive(true);
            wait = 0;
            mSprEnemyHead[armyIndex - 1].transform.parent.gameObject.SetActive(false);
            myArmyInfo[0].totalStrength -= assistArmyInfo[armyIndex - 1].totalStrength;
            mTxtMyForce.text = FormatForce(myArmyInfo[0].totalStrength);
            // My team stays on the field. Its visible soldiers are trimmed to the reduced
            // strength, and only the next enemy is spawned, with rates measured from my team's
            // current front.
            for (int _i = 0; _i < colisWindow[0].Count; _i++)
            {
                colisWindow[0][_i].gameObject.SetActive(_i < (mColMax * ArrangeCol(myArmyInfo[0].totalStrength)));
            }
            hisArmyInfo[0] = assistArmyInfo[armyIndex];
            CalcRate(0, true, true);

            StartCoroutine(CreateArmy(false, 0, true));
        }
        yield return new WaitForSeconds(wait);
        // The cleanup runs only after a loss or after every opponent is beaten. It sends the
        // purchases, hides the overlays, restores music and the base force label, leaves assist
        // mode, resets armyIndex and addMyArmy, and restarts the normal rows.
        if (!isFinish || armyIndex == assistArmyInfo.Count)
        {
            HandleAssistFightEnd();
            mSprBG.gameObject.SetActive(false);
            mSprFight.gameObject.SetActive(false);
            mSprSlam.gameObject.SetActive(false);
            mSprFinal.gameObject.SetActive(false);
            mSprFail.gameObject.SetActive(false);
            mTransReward[0].gameObject.SetActive(false);
            mTransReward[1].gameObject.SetActive(false);
            mTransReward[2].gameObject.SetActive(false);
            mTransMark.gameObject.SetActive(false);
            mTransTophead.gameObject.SetActive(false);
            mTransTopbar.gameObject.SetActive(true);
            AudioSystem.Instance.play(64, null, AudioSystem.SwitchType.Fade, null);
            mTxtMyForce.text = FormatForce((int)(PlayerManager.GetInstance().forceValue * GuildBattleManager.GetInstance().attackGangSkillAdd));
            isAssistFight = false;
            if (!isFinish)
            {
                ProduceArmy();
                armyIndex = 0;
                addMyArmy = 0;
            }
            else
            {
                armyIndex = 0;
                addMyArmy = 0;
                mTransTopbar.gameObject.SetActive(true);
                ProduceArmy();
            }
        }
    }

    /// <summary>
    /// Sends one action per key type that was bought, then zeroes every count right away, whatever
    /// the server replies.
    /// </summary>
    void HandleAssistFightEnd()
    {
        CSGangBattleFightEnd cs = PacketDistributed.CreatePacket(MessageID.CSGangBattleFightEnd) as CSGangBattleFightEnd;
        for (int i = 0; i < mBuyNum.Length; i++)
        {
            if (mBuyNum[i] != 0)
            {
                GangBattleFightAction temp = new GangBattleFightAction();
                temp.SetTotal(mBuyNum[i]);
                temp.SetType(GuildBattleManager.GetInstance().fightKeyInfo[i].type);
                cs.AddActions(temp);
            }
            mBuyNum[i] = 0;
        }
        MainToolkit.GetInstance().Request(cs, MessageID.SCGangBattleFightEnd, UModule.Net.NetworkManager.ServerType.GuildBattle, onAssistFightEnd);
    }

    /// <summary>
    /// Buttons are re-enabled from the remaining match count whatever the retCode. Stats refresh
    /// only on success, and NOT_JOIN and KICK show a message whose confirmation returns to the map.
    /// </summary>
    void onAssistFightEnd(int result, object retobj)
    {
        SCGangBattleFightEnd info = retobj as SCGangBattleFightEnd;
        mBtnFight.enable = GuildBattleManager.GetInstance().memberInfo.remainMatchNum_ > 0;
        mTxtRemainNum.text = GuildBattleManager.GetInstance().odinKeyNum_.ToString();
        for (int i = 0; i < mBtnBuy.Length; i++)
        {
            mBtnBuy[i].enable = mBtnFight.enable;
        }
        if (info.retCode == 0)
        {
            mTxtFightNum.text = GuildBattleManager.GetInstance().memberInfo.remainMatchNum_.ToString();
            mTxtGangRank.text = GuildBattleManager.GetInstance().memberInfo.rank.ToString();
            mTxtContribution.text = GuildBattleManager.GetInstance().memberInfo.contribution_.ToString();
            mTxtKillNum.text = GuildBattleManager.GetInstance().memberInfo.killNum_.ToString();
            ShowHpInfo();
        }
        else if (info.retCode == (int)ERROR.FIGHT_END || info.retCode == (int)ERROR.FIGHT_OVER)
        {
            MsgCenter.ShowMessageIgnoreSame(info.retCode, new string[] { });
        }
        else if (info.retCode == (int)ERROR.NOT_JOIN)
        {
            MsgCenter.ShowMessage(info.retCode, onNoJoin);
        }
        else if (info.retCode == (int)ERROR.KICK)
        {
            MsgCenter.ShowMessage(info.retCode, onBye);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(info.retCode, new string[] { });
        }
    }

    /// <summary>
    /// Sends the player to the war map after the NOT_JOIN message; onBye does the same for KICK.
    /// </summary>
    bool onNoJoin(int result)
    {
        WindowManager.GetInstance().RedirectToWindow(GuildBattleMap.WindowPath, WindowActor.JumpType.exchange);
        return true;
    }

    bool onBye(int result)
    {
        WindowManager.GetInstance().RedirectToWindow(GuildBattleMap.WindowPath, WindowActor.JumpType.exchange);
        return true;
    }


    /// <summary>
    /// Labels show the current HP, and the sliders show the fraction of the match's starting HP.
    /// For example, 750 of 1000 gives 0.75; multiplying by 1.0f forces float division.
    /// </summary>
    private void ShowHpInfo()
    {
        mTxtMyGangBlood.text = GuildBattleManager.GetInstance().attackGangHP.ToString();
        mTxtHisGangBlood.text = GuildBattleManager.GetInstance().defenceGangHP.ToString();
        if (GuildBattleManager.GetInstance().attackGangHP == 0 || GuildBattleManager.GetInstance().defenceGangHP == 0)
        {
            playStartTime = Time.realtimeSinceStartup;
        }
        if (GuildBattleManager.GetInstance().matchInfo != null)
        {
            mSliderMyBlood.value = (GuildBattleManager.GetInstance().attackGangHP * 1.0f) / GuildBattleManager.GetInstance().matchInfo.attackGangHP_;
            mSliderHisBlodd.value = (GuildBattleManager.GetInstance().defenceGangHP * 1.0f) / GuildBattleManager.GetInstance().matchInfo.defenceGangHP_;
        }
    }

    /// <summary>
    /// Values below 10000 are shown as they are, which includes negative values. Larger values are
    /// shown in ten-thousands with one decimal inside localized string 241306, so 123456 becomes
    /// 12.3.
    /// </summary>
    private string FormatForce(int val)
    {
        if (val < 10000)
        {
            return val.ToString();
        }
        {
            return string.Format(Strings.LookUpDictionary(241306), string.Format("{0:F1}", 0.0001f * val));
        }
    }
    /// <summary>
    /// Excludes members already standing in occupied rows. Returns null when that covers the whole
    /// gang; otherwise it keeps drawing random members until it finds a free one.
    /// </summary>
    private GangMember RandomMySolider()
    {
        List<int> removeMyArmy = new List<int>();
        for (int i = 0; i < myCanReplaceList.Count; i++)
        {
            if (!myCanReplaceList[i])
            {
                removeMyArmy.Add(myArmyInfo[i].memberId);
            }
        }
        if (removeMyArmy.Count >= SociatyManager.GetInstance().ownGangInfo.memberNum)
        {
            return null;
        }
        GangMember target = SociatyManager.GetInstance().ownGangInfo.members[GRandom.rand(0, SociatyManager.GetInstance().ownGangInfo.memberNum)];
        while (removeMyArmy.Contains(target.memberId))
        {
            target = SociatyManager.GetInstance().ownGangInfo.members[GRandom.rand
            (0, SociatyManager.GetInstance().ownGangInfo.memberNum)];
        }
        return target;
    }

    /// <summary>
    /// Works like RandomMySolider, using gang ids from the match list. It returns null when there
    /// is no match data or every gang is already on the field.
    /// </summary>
    private GangBattleMatchNumberInfo RandomHisSolider()
    {
        List<int> removeHisArmy = new List<int>();
        for (int i = 0; i < hisCanReplaceList.Count; i++)
        {
            if (!hisCanReplaceList[i])
            {
                removeHisArmy.Add(hisArmyInfo[i].gangid);
            }
        }
        GangBattleMatchNumberInfo target = null;
        if (GuildBattleManager.GetInstance().matchInfo != null)
        {
            if (removeHisArmy.Count >= GuildBattleManager.GetInstance().matchInfo.numbers)
            {
                return null;
            }
            target = GuildBattleManager.GetInstance().matchInfo.matchNumList_[GRandom.rand(0, GuildBattleManager.GetInstance().matchInfo.numbers)];
            while (removeHisArmy.Contains(target.gangid))
            {
                target = GuildBattleManager.GetInstance().matchInfo.matchNumList_[GRandom.rand(0, GuildBattleManager.GetInstance().matchInfo.numbers)];
            }
        }
        return target;
    }

    /// <summary>
    /// args[0] is expected to be the member who quit. Only the player's own departure triggers the
    /// QUIT_GANG prompt.
    /// </summary>
    void SociatyMemberQuitEvent(GangEvent type, object host, params object[] args)
    {
        GangMember member = args[0] as GangMember;
        if (member.memberId == PlayerManager.GetInstance().playerId)
        {
            MsgCenter.ShowMessage((int)ERROR.QUIT_GANG, onQuitConfirm);
        }
    }

    /// <summary>
    /// Results 1 and 3 jump back with forback; every result returns true.
    /// </summary>
    bool onQuitConfirm(int result)
    {
        if (result == 1 || result == 3)
        {
            WindowManager.GetInstance().JumpToWindow(null, WindowActor.JumpType.forback, this);
            return true;
        }
        return true;
    }
}
