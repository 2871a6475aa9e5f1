/*
 * Runs one arena PVP match on the client as a lazily created singleton: it connects to a room
 * server on socket server 1, keeps the two seats' Role objects, and tracks match progress in the
 * bit word mFlags. Server op commands enter through SCOpCommandHandle, which sets per-seat stage
 * bits, arms each role's countdown and fires the UI callbacks. OnProcess, driven by the
 * ProcessMono started in ConnectToArenaServer, replays delayed commands and, when a countdown
 * expires, sends the local player's pending choice automatically. The local player's unconfirmed
 * picks live in the manager's chosenHeroesP array, while each Role holds only what the server
 * confirmed. Fight actions, live or read from a stored battle record, are dispatched by
 * ProcessFightActions. OnProcessStart must run before any room message arrives, because it
 * allocates the per-seat arrays the handlers index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using UModule.Net;
using com.elvitix.mo.message;

/// <summary>
/// Seats are numbered 1 and 2; every per-seat array in this class has length 3 and leaves index 0
/// unused.
/// </summary>
public class ArenaProcessManager
{
    public delegate void RoleCallback(Role role);

    /// <summary>
    /// heroNumber is the hero's position in the role's confirmed list, computed as the confirmed
    /// count before the batch plus the hero's offset within the batch.
    /// </summary>
    public delegate void RoleHeroCallback(Role role, int heroNumber, ChsHeroInfo hero);

    public delegate void RoleArtifactCallBack(Role role, ArtifactInfo artifact);

    public delegate void ArenaMatchCallBack(SCArenaMatch msg);

    /// <summary>
    /// The member names double as the keys registered with TaskDataProvider in OnProcessStart;
    /// MyRoleStatVisitor turns its key back into a member with Enum.Parse, so renaming a member
    /// breaks that registration.
    /// </summary>
    public enum MyState
    {
        AHero = 0,
        APreHero = 1,
        AJob = 2,
        AHeroID = 3,
        ACountJob = 4,
    }

    /// <summary>
    /// Holds a server command until a real-time countdown of its delay (in milliseconds) has run
    /// out, then replays it through SCOpCommandHandle with delayCmd false so it is not queued a
    /// second time.
    /// </summary>
    public class DelayCommandHandler
    {
        private TimeManager.CountDownTimer timer;
        private SCOpCommand cmd;
        public DelayCommandHandler(SCOpCommand msg)
        {
            this.cmd = msg;
            OpCommand cmder = msg.oprt;
            this.timer = new TimeManager.CountDownTimer();
            this.timer.timeType = TimeManager.TimeType.real_time;
            // The cast to float comes before the division, so a delay of 1500 becomes 1.5 seconds
            // rather than 1.
            this.timer.ResetTime((float)cmder.delay / 1000);
            // Same reset-then-disable pattern the handler uses on role timers when a stage begins;
            // HandleThis itself reads only the remaining time.
            this.timer.enable = false;
        }

        /// <summary>
        /// Returns true once the command has run, which tells OnProcess to remove this handler;
        /// false leaves it in delayCmdList for the next tick.
        /// </summary>
        public bool HandleThis()
        {
            if (this.timer.time <= 0)
            {
                ArenaProcessManager.instance.SCOpCommandHandle(cmd, false);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Exposes the local role's arena state to TaskDataProvider. AJob and AHeroID are plain stores
    /// written through SetData; AHero, APreHero and ACountJob compute their answer from the current
    /// value of one of those stores.
    /// </summary>
    public class MyRoleStatVisitor : TaskDataProvider.TaskData
    {
        private MyState state;
        private int dataValue;

        public MyRoleStatVisitor(string key) : base(key)
        {
            // Enum.Parse throws for a key that is not a MyState name.
            this.state = (MyState)Enum.Parse(typeof(MyState), key);
        }

        /// <summary>
        /// Only the two store keys accept data; the (int) cast throws if data is not a boxed int,
        /// and the derived keys return false.
        /// </summary>
        public override bool SetData(object data)
        {
            switch (this.state)
            {
                case MyState.AJob:
                case MyState.AHeroID:
                    this.dataValue = (int)data;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// With no argument the derived keys read their argument from the stores, e.g. after
        /// AHeroID is set to 1001, AHero answers whether hero 1001 is confirmed for the local role.
        /// </summary>
        public override object GetData()
        {
            switch (this.state)
            {
                case MyState.AHero:
                case MyState.APreHero:
                    // Goes through TaskDataProvider rather than a field, so the value comes from
                    // whatever is registered under AHeroID at the time of the call.
                    return GetData((int)TaskDataProvider.instance.GetValue("AHeroID"));
                case MyState.AJob:
                case MyState.AHeroID:
                    return this.dataValue;
                case MyState.ACountJob:
                    return GetData((int)TaskDataProvider.instance.GetValue("AJob"));
                default:
                    return 0;
            }
        }

        /// <summary>
        /// param is a hero id for AHero and APreHero and a JobType value for ACountJob; the derived
        /// keys answer 0 while no local role exists, such as before SCEnterRoomHandle or after
        /// OnProcessEnd.
        /// </summary>
        public override object GetData(int param)
        {
            Role myRole = ArenaProcessManager.instance.myRole;
            switch (this.state)
            {
                case MyState.AHero:
                    return (null != myRole && myRole.IsHeroConfirmed(param)) ? 1 : 0;
                case MyState.APreHero:
                    return (null != myRole && myRole.IsHeroWaitConfirm(param)) ? 1 : 0;
                case MyState.AJob:
                case MyState.AHeroID:
                    return this.dataValue;
                case MyState.ACountJob:
                    // Passing true counts pending picks as well as confirmed heroes of that job.
                    return null != myRole ? myRole.TotalHeroCount((JobType)param, true) : 0;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// One seat's player: info from the server or built locally, server-confirmed heroes, the
    /// chosen artifact, a stage countdown, and a waitingSvrMsg latch set when a choice is sent and
    /// cleared when the result comes back. The many alias properties read and write the same few
    /// fields.
    /// </summary>
    public class Role
    {
        public ChgInfo playerInfo;
        /// <summary>
        /// Heroes the server has confirmed, in arrival order; combined indices used below put these
        /// first and the local pending picks after them.
        /// </summary>
        private List<ChsHeroInfo> chosenHeroes;
        /// <summary>
        /// Index into chosenHeroes; setters do not range-check it, so MainHeroID clamps when
        /// reading.
        /// </summary>
        private int mainHeroIndex = 0;
        /// <summary>
        /// Stage countdown: OnProcess watches it only while enable is false and sets enable back to
        /// true once it has handled the timeout.
        /// </summary>
        private TimeManager.CountDownTimer loseConnectTimer;
        private PetData chosenArtifact = null;
        /// <summary>
        /// Set before each choice is sent and cleared by the matching *Result method, so a second
        /// send in the meantime is refused.
        /// </summary>
        private bool waitingSvrMsg = false;
        public Role(ChgInfo info)
        {
            this.playerInfo = info;
            this.chosenHeroes = new List<ChsHeroInfo>();
            this.loseConnectTimer = new TimeManager.CountDownTimer();
            this.loseConnectTimer.timeType = TimeManager.TimeType.real_time;
            // Starts enabled, so OnProcess ignores the role until a stage command resets the timer
            // and disables it.
            this.loseConnectTimer.enable = true;
        }

        /// <summary>
        /// Builds the local player's Role from PlayerManager data, because SCEnterRoom supplies
        /// only the seat; the level is fixed at 1.
        /// </summary>
        public static Role CloneMyRole(int mySeatID)
        {
            ChgInfo chgInfo = new ChgInfo();
            chgInfo.name = PlayerManager.GetInstance().playerName;
            chgInfo.headIconFbxId = PlayerManager.GetInstance().playerHeadIcon;
            chgInfo.titleID = PlayerManager.GetInstance().playerTitle;
            // charID carries the seat number; SeatID and all per-seat flag getters read it.
            chgInfo.charID = mySeatID;
            chgInfo.level = 1;
            return new Role(chgInfo);
        }

        // 返回第几个主公
        public int MainHeroIndex
        {
            get { return this.mainHeroIndex; }
            set { this.mainHeroIndex = value; }
        }

        // 返回玩家主将坑上的英雄ID
        public int MainHeroID
        {
            get
            {
                // Returns 0 with no confirmed heroes; otherwise the index is clamped, e.g. index 5
                // with 3 heroes reads the hero at 2.
                if (null != this.chosenHeroes && this.chosenHeroes.Count > 0)
                {
                    int _index = Mathf.Clamp(this.mainHeroIndex, 0, this.chosenHeroes.Count - 1);
                    ChsHeroInfo _hero = this.chosenHeroes[_index];
                    return _hero.heroID;
                }
                return 0;
            }
        }

        /// <summary>
        /// Only the local role sees the pending-pick array; for the opponent this is null, so every
        /// pending-pick path below does nothing for it. The array belongs to the manager and is
        /// replaced at each choose-hero stage.
        /// </summary>
        private ActorData[] ChosenHeroP
        {
            get
            {
                if (this.IsSelf)
                    return ArenaProcessManager.instance.chosenHeroesP; 
                return null;
            }
        }

        /// <summary>
        /// Same rule as ChosenHeroP, for the artifact array allocated in the op_chsArtifact stage.
        /// </summary>
        private Artifact[] ChosenArtifactP
        {
            get
            {
                if (this.IsSelf)
                    return ArenaProcessManager.instance.chosenArtifactsP; 
                return null;
            }
        }

        public ChgInfo PlayerInfo { get { return this.playerInfo; } }
        // The fight the role stands at now: its info's recorded fight power.
        public ChgInfo nowFight { get { return this.playerInfo; } }
        // The summary's view of this role: its info, and the text shown under its name there.
        public ChgInfo opponentInfo { get { return this.playerInfo; } }
        public string scoreDescription;
        // The role's main hero as a fighter, built from its chosen info; slot 0 of its attributes
        // is the total.
        public ActorData currentHeroPower
        {
            get
            {
                // Builds a new ActorData on every read and is null when mainHeroIndex is past the
                // confirmed list; unlike MainHeroID this path does not clamp.
                ChsHeroInfo hero = GetChosenHero(this.mainHeroIndex);
                return null == hero ? null : new ActorData(hero.heroID, hero.quality, hero.level);
            }
        }

        public string Name { get { return this.playerInfo.name; } }

        public string HeadIcon { get { return MainToolkit.FoundHeadIcon(this.playerInfo.headIconFbxId); } }

        public int SeatID { get { return this.playerInfo.charID; } }

        public int Title { get { return this.playerInfo.titleID; } }
        // 数据提供给战斗
        public int TotalHeroCount(bool isSelfData)
        {
            // Confirmed count, plus filled pending slots when isSelfData is set: 2 confirmed and
            // pending slots [a, null, b] give 4. For the opponent ChosenHeroP is null, so only
            // confirmed heroes count.
            int _count = this.chosenHeroes.Count;
            if (isSelfData)
            {
                ActorData[] chsActors = ChosenHeroP;
                if (null != chsActors)
                {
                    for (int idx = 0; idx < chsActors.Length; ++idx)
                    {
                        if (null != chsActors[idx])
                        {
                            ++_count;
                        }
                    }
                }
            }
            return _count;
        }
        // 数据提供给战斗
        public int TotalHeroCount(JobType jt, bool isSelfData)
        {
            // Jobs of confirmed heroes come from the HeroBase table, and ids missing from it are
            // skipped; jobs of pending picks come from ActorData.m_job.
            int _count = 0;
            for (int idx = 0; idx < this.chosenHeroes.Count; ++idx)
            {
                HeroBase _hero = TableManager.GetInstance().GetData<HeroBase>(this.chosenHeroes[idx].heroID);
                if (null == _hero || _hero.jobsType != (int)jt)
                    continue;
                ++_count;
            }

            if (isSelfData)
            {
                ActorData[] chsActors = ChosenHeroP;
                if (null != chsActors)
                {
                    for (int idx = 0; idx < chsActors.Length; ++idx)
                    {
                        if (null == chsActors[idx] || (int)chsActors[idx].m_job != (int)jt)
                            continue;
                        ++_count;
                    }
                }
            }
            return _count;
        }

        // 数据提供给UI
        public ChsHeroInfo GetChosenHero(int index)
        {
            // Returns null once the index passes the confirmed list.
            if (index < this.chosenHeroes.Count)
                return this.chosenHeroes[index];
            return null;
        }

        // 数据提供给UI
        public List<ChsHeroInfo> GetSortedArray()
        {
            // Sorts a copy so chosenHeroes keeps its order and mainHeroIndex keeps pointing at the
            // same hero; op_choseResult also uses the count to test whether a role has confirmed
            // any hero.
            List<ChsHeroInfo> list = new List<ChsHeroInfo>(this.chosenHeroes);
            list.Sort(new CompareChsHeroJob());
            return list;
        }

        /// <summary>
        /// Compares with the manager's seat, which is 0 until a seat is assigned, so before that no
        /// role counts as self.
        /// </summary>
        public bool IsSelf { get { return this.SeatID == ArenaProcessManager.instance.MySeatID; } }

        public PetData ChosenArtifact
        {
            get { return this.chosenArtifact; }
            set { this.chosenArtifact = value; }
        }
        public PetData pet { get { return this.chosenArtifact; } }

        /// <summary>
        /// The properties from here to mUsedArtifact are extra names over the timer, name, info,
        /// main index and artifact fields; setting any of them writes the shared field, and bReady
        /// reports the seat's READY bit through ArtifactChanged.
        /// </summary>
        public TimeManager.CountDownTimer TimeWaitComplete { get { return this.loseConnectTimer; } }
        public TimeManager.CountDownTimer mData { get { return this.loseConnectTimer; } }
        public float leftTimeToChoose { get { return TimeRemain; } }
        public bool bfirstInLine { get { return IsSelf; } }
        public bool IsMe { get { return IsSelf; } }
        public bool bReady { get { return ArtifactChanged; } }
        public string mName { get { return Name; } }
        public string roleName { get { return Name; } }
        public string oppsiteName { get { return Name; } }
        public int oppsiteLevel { get { return this.playerInfo.Level; } }
        public string mHeadIconId { get { return HeadIcon; } }
        public ChgInfo mMachineRoleInfo { get { return this.playerInfo; } }
        public int mMyMainHero
        {
            get { return this.mainHeroIndex; }
            set { this.mainHeroIndex = value; }
        }
        public int mHeroIndex
        {
            get { return this.mainHeroIndex; }
            set { this.mainHeroIndex = value; }
        }
        public PetData mArtifact
        {
            get { return this.chosenArtifact; }
            set { this.chosenArtifact = value; }
        }
        public PetData arenaPetData
        {
            get { return this.chosenArtifact; }
            set { this.chosenArtifact = value; }
        }
        public PetData mPetData { get { return this.chosenArtifact; } }
        public PetData mUsedArtifact
        {
            get { return this.chosenArtifact; }
            set { this.chosenArtifact = value; }
        }
        public bool mIsRobot;
        public bool bFightMainHero;
        public bool bIsTimerShortage;

        /// <summary>
        /// Negative countdown values are clamped to 0; OnProcess compares this value with the
        /// previous tick's.
        /// </summary>
        public float TimeRemain { get { return Mathf.Max(0, this.loseConnectTimer.time); } }

        /// <summary>
        /// True while the countdown is armed, which is the state a stage command leaves it in.
        /// </summary>
        public bool IsBusy { get { return !this.loseConnectTimer.enable; } }

        public bool IsWaitingSvrMsg { get { return this.waitingSvrMsg; } }

        /// <summary>
        /// Sends op_Ready carrying only the seat; called by whichever room handler finds both roles
        /// present.
        /// </summary>
        public void SendReadyMsg()
        {
            // OPFLAG_LOSECONNECT is this seat's run-away bit; once SendGiveUp or
            // op_chsHero_runaway sets it, every send from this role is suppressed.
            if (ArenaProcessManager.instance.HasAnyFlag(OPFLAG_LOSECONNECT))
                return;
            OpCommand cmder = new OpCommand();
            cmder.opID = (int)OpID.op_Ready;
            cmder.fromSeat = SeatID;

            CSOpCommand cs = ArenaProcessManager.BuildCommand(cmder);
            ArenaProcessManager.instance.SendMessage(cs);
        }

        /// <summary>
        /// Sends every unlocked hero plus one artifact in a single op_chsHero during this seat's
        /// cover-hero stage.
        /// </summary>
        public bool ShowHand(int act)
        {
            if (ArenaProcessManager.instance.HasAnyFlag(OPFLAG_LOSECONNECT))
                return false;
            // Requires the local role, no reply pending, and this seat's cover-hero bit in mFlags.
            if (!this.IsSelf || this.IsWaitingSvrMsg || !ArenaProcessManager.instance.HasAllFlag(OPFLAG_CHOSECOVEREDHERO))
                return false;
            if (HeroManager.GetInstance().unlockedHeroIDList.Count == 0)
                return false;

            // Empties the pending slots so they are not mixed with the full list being sent.
            ClearPreChosen();

            OpCommand cmd = new OpCommand();
            cmd.opID = (int)OpID.op_chsHero;
            cmd.fromSeat = SeatID;
            // Bit 16 is set and the low 16 bits end up holding the detail count: 5 unlocked heroes
            // plus the artifact detail give 0x10000 | 6 = 0x10006, the same bit op_choseResult
            // tests to set the READY flag.
            int flag = 0x10000;
            for (int i = 0; i < HeroManager.GetInstance().unlockedHeroIDList.Count; ++i)
            {
                ActorData hero = HeroManager.GetInstance().GetUnlockedActor(HeroManager.GetInstance().unlockedHeroIDList[i]);
                ChsHeroInfo heroInfo = ArenaProcessManager.BuildChsHeroInfo(hero);
                // The heroes go into chosenHeroes only while the command is built; the list is
                // cleared again before sending.
                chosenHeroes.Add(heroInfo);
                // collect chosen hero
                ChsObjDetail detail = new ChsObjDetail();
                detail.SetHeroDetail(heroInfo);
                cmd.AddObjDetail(detail);
            }

            // collect artifact
            ChsObjDetail artifact = new ChsObjDetail();
            ArtifactInfo artifactInfo = null;
            // Uses the equipped artifact, else the first pet in the list; with no pet at all the
            // artifact detail is set from null.
            PetData pd = PetManager.GetInstance().FindPet(PlayerManager.GetInstance().usingPetArtifact);
            // 没有装备神器就用列表里的第一个神器
            if (null == pd && PetManager.GetInstance().petDataList.Count > 0)
                pd = PetManager.GetInstance().FindPet(PetManager.GetInstance().petDataList[0].PetID);
            if (null != pd)
                artifactInfo = pd.artifact.artifactInfo;
            artifact.SetArtifactDetail(artifactInfo);
            cmd.AddObjDetail(artifact);

            // Clear removes every confirmed hero, including ones confirmed before this call, so
            // afterwards the list holds only what later server results add.
            chosenHeroes.Clear();

            flag |= cmd.objDetailCount;
            cmd.flags = flag;
            // Latched before sending, so further choices are refused until ChooseHeroResult clears
            // it.
            this.waitingSvrMsg = true;

            CSOpCommand cs = ArenaProcessManager.BuildCommand(cmd);
            ArenaProcessManager.instance.SendMessage(cs);
            return true;
        }
        // 发送 选将或变更神器 命令
        public bool SendChosenHero()
        {
            // Sends the pending picks for whichever hero stage this seat is in; called from the UI
            // and by OnProcess when the countdown expires.
            if (ArenaProcessManager.instance.HasAnyFlag(OPFLAG_LOSECONNECT))
                return false;
            ActorData[] heroes = this.ChosenHeroP;
            // Needs no reply pending, one of this seat's hero-stage bits, and a non-empty pending
            // array, which only the local role has.
            if (this.waitingSvrMsg || !ArenaProcessManager.instance.HasAnyFlag(OPFLAG_CHOSESHOWPHERO | OPFLAG_CHOSECOVEREDHERO | OPFLAG_CHOSEMAINHERO) || null == heroes || heroes.Length == 0)
                return false;
            // 选主将的情况下,如果检测到选的是上阵的将，不要再检测主将
            if (ArenaProcessManager.instance.HasAnyFlag(OPFLAG_CHOSESHOWPHERO | OPFLAG_CHOSECOVEREDHERO))
            {
                // Each empty slot is filled at random: the first candidate list comes from all
                // actors, later ones refilter the previous list, so heroes made unchoosable by an
                // earlier fill (now pending, or job limit reached) drop out. With no candidate
                // left, the remaining slots stay null.
                List<ActorData> chosenList = null;
                Filter<ActorData> filter = new ChooseableActorFilter(this);
                for (int i = 0; i < heroes.Length; ++i)
                {
                    if (null != heroes[i])
                        continue;
                    chosenList = (null != chosenList) ? Filter<ActorData>.FilterTargets(chosenList, filter) : HeroManager.GetInstance().FindActors(filter);
                    if (chosenList.Count == 0)
                        break;
                    // The integer Random.Range excludes its upper bound, so the index always falls
                    // inside the candidate list.
                    heroes[i] = chosenList[UnityEngine.Random.Range(0, chosenList.Count)];
                }
            }
            else if (ArenaProcessManager.instance.HasAnyFlag(OPFLAG_CHOSEMAINHERO) && null == heroes[0])
            {
                // In the main-hero stage an empty first slot falls back to the confirmed hero at
                // the clamped main index, looked up among the local unlocked actors.
                int _index = Mathf.Clamp(this.mainHeroIndex, 0, this.chosenHeroes.Count - 1);
                heroes[0] = HeroManager.GetInstance().GetUnlockedActor(this.chosenHeroes[_index].heroID);
            }

            // Latched before the command is built, so a timeout firing during the send sees the
            // request as already made.
            this.waitingSvrMsg = true;

            OpCommand cmd = new OpCommand();
            cmd.opID = (int)OpID.op_chsHero;
            cmd.fromSeat = SeatID;
            // Low bits carry the slot count, null slots included; the high bits carry one stage
            // flag, tested in the order cover, show, main, and the handler reads them back with
            // the mask 0xFFFF0000.
            int extraFlags = this.ChosenHeroP.Length;
            if (ArenaProcessManager.instance.HasAllFlag(OPFLAG_CHOSECOVEREDHERO))
                extraFlags |= (int)ChooseHeroFlags.f_coverhero;
			else if (ArenaProcessManager.instance.HasAllFlag(OPFLAG_CHOSESHOWPHERO))
                extraFlags |= (int)ChooseHeroFlags.f_showhero;
			else if (ArenaProcessManager.instance.HasAllFlag(OPFLAG_CHOSEMAINHERO))
                extraFlags |= (int)ChooseHeroFlags.f_mainHero;
            cmd.flags = extraFlags;

            for (int idx = 0; idx < heroes.Length; ++idx)
            {
                // Null slots produce null info and are skipped, so the number of details can be
                // smaller than the count in the flags.
                ChsHeroInfo heroInfo = ArenaProcessManager.BuildChsHeroInfo(this.ChosenHeroP[idx]);
                if (null == heroInfo)
                    continue;
                ChsObjDetail detail = new ChsObjDetail();
                detail.SetHeroDetail(heroInfo);
                cmd.AddObjDetail(detail);
            }

            CSOpCommand cs = ArenaProcessManager.BuildCommand(cmd);
            ArenaProcessManager.instance.SendMessage(cs);
            return true;
        }

        public void SendGiveUp()
        {
            // Allowed only for the local role and only while both seats have joined the room.
            if (!this.IsSelf || !ArenaProcessManager.instance.HasAllFlag(FLAG_A_INCACHE | FLAG_B_INCACHE))
                return;
            if (ArenaProcessManager.instance.HasAnyFlag(OPFLAG_LOSECONNECT))
                return;
            // Writes false to the network state-machine entry 11104 before sending, as
            // SendMessage_FightReady also does.
            NetworkManager.netFsmSystem[11104] = false;
            OpCommand cmd = new OpCommand();
            cmd.fromSeat = SeatID;
            cmd.opID = (int)OpID.op_choseGiveup;
            CSOpCommand cs = ArenaProcessManager.BuildCommand(cmd);
            ArenaProcessManager.instance.SendMessage(cs);

            // Marks the local seat as run away right away, so every later send from this role is
            // refused without waiting for the server.
            ArenaProcessManager.instance.AddFlag(OPFLAG_LOSECONNECT);
        }

        /// <summary>
        /// Sends the artifact pick during this seat's artifact stage; later sends are refused once
        /// the seat's READY bit is set.
        /// </summary>
        public bool SendChosenArtifact()
        {
            if (ArenaProcessManager.instance.HasAnyFlag(OPFLAG_LOSECONNECT))
                return false;
            // Refusals are logged as errors, unlike the silent refusals in the hero methods.
            if (this.waitingSvrMsg || ArenaProcessManager.instance.HasAnyFlag(OPFLAG_READY) || !ArenaProcessManager.instance.HasAnyFlag(OPFLAG_ARTIFACTRESULT))
            {
                LogManager.GetInstance().LogError("Send chosen artifact error.", LogManager.ModuleFilter.Default, null);
                return false;
            }

            ArtifactInfo artifactInfo = null;
            PetData pd = null;
            // The choose window stores its pick in UIStat; 0 covers both no pick and the random
            // option.
            int artifactId = UIStat.instance.GetValue<int>("ArtifactChooseWindow.ChosenArtifact");
            if (0 == artifactId)
            {
                // 没选择神器，或者选择了【随机】选项的时候，就随机一个神器出来
                int _idx = GRandom.rand(0, PetManager.GetInstance().petDataList.Count);
                // The bound check guards the index; with an empty pet list pd stays null and a
                // null artifact is sent.
                if (_idx < PetManager.GetInstance().petDataList.Count)
                    pd = PetManager.GetInstance().petDataList[_idx];
            }
            else
            {
                pd = PetManager.GetInstance().FindPet(artifactId);
                // The stored pick is removed once read, so the next artifact stage starts again
                // from 0.
                UIStat.instance.RemoveValue<int>("ArtifactChooseWindow.ChosenArtifact");
            }

            if (null != pd)
                artifactInfo = pd.artifact.artifactInfo;

            // Cleared by ChooseArtifactResult when the server's result arrives.
            this.waitingSvrMsg = true;
            OpCommand cmd = new OpCommand();
            cmd.fromSeat = SeatID;
            cmd.opID = (int)OpID.op_chsHero;
            // One detail plus the artifact stage flag; artifact picks use the same op_chsHero id
            // as hero picks, and only the flag tells them apart.
            int extraFlags = 1;
            extraFlags |= (int)ChooseHeroFlags.f_artifact;
            cmd.flags = extraFlags;

            ChsObjDetail detail = new ChsObjDetail();
            detail.SetArtifactDetail(artifactInfo);
            cmd.AddObjDetail(detail);

            CSOpCommand cs = ArenaProcessManager.BuildCommand(cmd);
            ArenaProcessManager.instance.SendMessage(cs);
            return true;
        }

        /// <summary>
        /// Confirmed means present in chosenHeroes; a pending pick alone does not count.
        /// </summary>
        public bool IsHeroConfirmed(int id)
        {
            return this.HeroIndexInChosenList(id, false) >= 0;
        }

        /// <summary>
        /// Checks only the pending slots, so it is false for the opponent and for any hero already
        /// confirmed but not pending.
        /// </summary>
        public bool IsHeroWaitConfirm(int id)
        {
            return this.HeroIndexInPreChosenList(id) >= 0;
        }

        /// <summary>
        /// Combined index: confirmed heroes first, then, with withSelfOption, pending slot ci maps
        /// to Count + ci; with 3 confirmed, a hero in pending slot 1 returns 4. A hero that is both
        /// confirmed and pending returns its confirmed index.
        /// </summary>
        public int HeroIndexInChosenList(int heroId, bool withSelfOption)
        {
            for (int i = 0; i < this.chosenHeroes.Count; ++i)
            {
                if (this.chosenHeroes[i].heroID == heroId)
                    return i;
            }
            if (withSelfOption)
            {
                int _idx = HeroIndexInPreChosenList(heroId);
                if (_idx >= 0)
                    return this.chosenHeroes.Count + _idx;
            }
            return -1;
        }

        public int HeroIndexInPreChosenList(int id)
        {
            // Slot positions are returned as stored, null slots included, so the result is not a
            // compacted index.
            ActorData[] cdAry = this.ChosenHeroP;
            if (null == cdAry || cdAry.Length == 0)
                return -1;
            for (int ci = 0; ci < cdAry.Length; ++ci)
            {
                if (null != cdAry[ci] && cdAry[ci].m_ID == id)
                    return ci;
            }
            return -1;
        }

        /// <summary>
        /// withSelfOption also counts the local role's pending picks.
        /// </summary>
        public bool IsHeroChosen(int heroId, bool withSelfOption)
        {
            return HeroIndexInChosenList(heroId, withSelfOption) >= 0;
        }
        // 这个英雄是不是可选择的
        public bool IsHeroChoseable(ActorData actData)
        {
            // Rejects a null actor, any actor while a reply is pending, and one that is already
            // confirmed or pending.
            if (null == actData || this.waitingSvrMsg || IsHeroChosen(actData.m_ID, true))
                return false;
            // Job cap counts confirmed and pending heroes: with a limit of 2 and one confirmed
            // plus one pending of that job, 2 <= 2 rejects a third.
            if (HeroToolkit.TeamHeroLimit(actData.m_job) <= this.TotalHeroCount(actData.m_job, true))
                return false;
            return true;
        }

        public bool ChooseHero(ActorData hero)
        {
            if (!IsHeroChoseable(hero))
                return false;
            // Places the hero in the first empty slot; false when every slot is full or the role
            // is not local.
            ActorData[] cdAry = this.ChosenHeroP;
            if (null != cdAry)
            {
                for (int ci = 0; ci < cdAry.Length; ++ci)
                {
                    if (null == cdAry[ci])
                    {
                        cdAry[ci] = hero;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only the local index changes; nothing is sent, and SendChosenHero uses it only when the
        /// first pending slot is empty.
        /// </summary>
        public bool ChooseMainHero(int index)
        {
            if (null != this.chosenHeroes && index < this.chosenHeroes.Count)
            {
                mainHeroIndex = index;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the first slot holding this exact object (reference comparison), so an equal but
        /// separate ActorData is not matched.
        /// </summary>
        public bool DontChooseHero(ActorData hero)
        {
            if (null != this.ChosenHeroP)
            {
                for (int ci = 0; ci < this.ChosenHeroP.Length; ++ci)
                {
                    // Each access goes through ChosenHeroP, which rereads the manager's current
                    // array.
                    if (this.ChosenHeroP[ci] == hero)
                    {
                        this.ChosenHeroP[ci] = null;
                        return true;
                    }
                }
            }
            return false;
        }

        public ActorData GetMyChosenHero(int index, bool withSelfOption)
        {
            // Same combined indexing as HeroIndexInChosenList: with 3 confirmed, index 4 reads
            // pending slot 1, and confirmed entries are looked up by id among the local unlocked
            // actors.
            if (index < this.chosenHeroes.Count)
            {
                return HeroManager.GetInstance().GetUnlockedActor(this.chosenHeroes[index].heroID);
            }
            else if ( withSelfOption && null != this.ChosenHeroP && this.ChosenHeroP.Length > (index - this.chosenHeroes.Count))
            {
                // The length test guards the upper side of the pending index.
                return this.ChosenHeroP[index - this.chosenHeroes.Count];
            }
            return null;
        }

        /// <summary>
        /// Nulls the slots in place; the array keeps its length and stays owned by the manager.
        /// </summary>
        private void ClearPreChosen()
        {
            if (null != ChosenHeroP)
            {
                for (int i = 0; i < ChosenHeroP.Length; ++i)
                {
                    ChosenHeroP[i] = null;
                }
            }
        }

        /// <summary>
        /// True for the local role in a show or cover stage when some pending slot is empty and at
        /// least one choosable actor remains; false when every slot is filled.
        /// </summary>
        public bool IsHandShowCompleted
        {
            get
            {
                if (!ArenaProcessManager.instance.HasAnyFlag(OPFLAG_CHOSESHOWPHERO | OPFLAG_CHOSECOVEREDHERO) || null == this.ChosenHeroP || !this.IsSelf)
                    return false;

                for (int idx = 0; idx < this.ChosenHeroP.Length; ++idx)
                {
                    if (null == this.ChosenHeroP[idx])
                    {
                        // Returns from the first empty slot found, so the answer depends only on
                        // whether candidates exist, not on how many slots are empty.
                        List<ActorData> hdList = HeroManager.GetInstance().FindActors(new ChooseableActorFilter(this));
                        return null != hdList && hdList.Count > 0;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Appends server-confirmed heroes whose ids exist in the HeroBase table and skips the
        /// rest; duplicates are not filtered here, which op_syncChoseResult does before calling.
        /// </summary>
        public void ChooseHeroResult(IList<ChsHeroInfo> chosenHeroes)
        {
            for (int idx = 0; idx < chosenHeroes.Count; ++idx)
            {
                ChsHeroInfo detail = chosenHeroes[idx];
                HeroBase heroTable = TableManager.GetInstance().GetDataByKey(typeof(HeroBase), detail.heroID) as HeroBase;
                if (null == heroTable)
                    continue;
                this.chosenHeroes.Add(detail);
            }
            // Clears the latch even when every detail was skipped.
            this.waitingSvrMsg = false;
        }

        /// <summary>
        /// Points the main index at the first result hero if it is confirmed, otherwise at 0; the
        /// latch clears even for an empty result.
        /// </summary>
        public void ChooseMainHeroResult(IList<ChsHeroInfo> heros)
        {
            if (heros.Count > 0 && null != this.chosenHeroes)
            {
                this.mainHeroIndex = 0;
                ChsHeroInfo hero = heros[0];
                for (int i = 0; i < this.chosenHeroes.Count; ++i)
                {
                    if (hero.heroID == this.chosenHeroes[i].heroID)
                    {
                        this.mainHeroIndex = i;
                        break;
                    }
                }
            }
            this.waitingSvrMsg = false;
        }

        public void ChooseArtifactResult(ArtifactInfo ai)
        {
            // Wraps whatever arrives, including null from op_syncChoseResult, in a new PetData.
            chosenArtifact = new PetData(ai);
            this.waitingSvrMsg = false;
        }

        /// <summary>
        /// True once the seat's READY bit is set, which happens when a result carries bit 16 in its
        /// flags.
        /// </summary>
        public bool ArtifactChanged { get { return ArenaProcessManager.instance.HasAnyFlag(OPFLAG_READY); } }

        /// <summary>
        /// Seat 1 maps to the A bit, seat 2 to the B bit, any other seat to 0; with 0 HasAnyFlag is
        /// false and HasAllFlag is true, since (mFlags &amp; 0) == 0.
        /// </summary>
        public uint OPFLAG_STATUS { get { return this.SeatID == 1 ? FLAG_A_INCACHE : (this.SeatID == 2 ? FLAG_B_INCACHE : 0u); } }
        public uint OPFLAG_READY { get { return this.SeatID == 1 ? FLAG_A_READY_DONE : (this.SeatID == 2 ? FLAG_B_READY_DONE : 0u); } }
        public uint OPFLAG_CHOSECOVEREDHERO { get { return this.SeatID == 1 ? FLAG_A_COVERHERO : (this.SeatID == 2 ? FLAG_B_COVERHERO : 0u); } }
        public uint OPFLAG_ARTIFACTRESULT { get { return this.SeatID == 1 ? FLAG_A_CHOOSEARTIFACT : (this.SeatID == 2 ? FLAG_B_CHOOSEARTIFACT : 0u); } }
        public uint OPFLAG_LOSECONNECT { get { return this.SeatID == 1 ? FLAG_A_RUNNINGAWAY : (this.SeatID == 2 ? FLAG_B_RUNNINGAWAY : 0u); } }
        public uint OPFLAG_CHOSESHOWPHERO { get { return this.SeatID == 1 ? FLAG_A_SHOWHERO : (this.SeatID == 2 ? FLAG_B_SHOWHERO : 0u); } }
        public uint OPFLAG_CHOSEMAINHERO { get { return this.SeatID == 1 ? FLAG_A_CHOSEMAINHERO : (this.SeatID == 2 ? FLAG_B_CHOSEMAINHERO : 0u); } }
        /// <summary>
        /// Second names for the per-seat masks above.
        /// </summary>
        public uint OnCoverHeroFlag { get { return OPFLAG_CHOSECOVEREDHERO; } }
        public uint OnChooseHeroFlag { get { return OPFLAG_CHOSESHOWPHERO; } }
        public uint OnChooseMainHeroFlag { get { return OPFLAG_CHOSEMAINHERO; } }
        public uint OnChooseArtifactFlag { get { return OPFLAG_ARTIFACTRESULT; } }
        public uint allMySelectedHeroFlag { get { return FLAG_ALLHEROCHOSEN; } }

        public string DescriptRole
        {
            get { return string.Format("Role(name:{0},seat:{1})", this.Name, this.SeatID); }
        }
    }

    /// <summary>
    /// Each constant is one bit of mFlags; A is seat 1 and B is seat 2. FLAG_ALLHEROCHOSEN equals
    /// the 0x10000 bit tested in command flags, but the two live in different words.
    /// </summary>
    public const uint FLAG_INIT                     = 0x00000001;
    public const uint FLAG_A_INCACHE                = 0x00000002;
    public const uint FLAG_B_INCACHE                = 0x00000004;
    public const uint FLAG_A_CHOOSEARTIFACT         = 0x00000008;
    public const uint FLAG_B_CHOOSEARTIFACT         = 0x00000010;
    public const uint FLAG_A_SHOWHERO               = 0x00000080;
    public const uint FLAG_B_SHOWHERO               = 0x00000100;
    public const uint FLAG_A_READY_DONE             = 0x00000200;
    public const uint FLAG_B_READY_DONE             = 0x00000400;
    public const uint FLAG_A_COVERHERO              = 0x00000800;
    public const uint FLAG_B_COVERHERO              = 0x00001000;
    /// <summary>
    /// Set by op_battleready and cleared by StartFight; while set, an expired role countdown starts
    /// the fight.
    /// </summary>
    public const uint FLAG_FIGHT_BATTLEREADY        = 0x00002000;
    public const uint FLAG_A_RUNNINGAWAY            = 0x00004000;
    public const uint FLAG_B_RUNNINGAWAY            = 0x00008000;
    public const uint FLAG_ALLHEROCHOSEN            = 0x00010000;
    public const uint FLAG_A_CHOSEMAINHERO          = 0x00020000;
    public const uint FLAG_B_CHOSEMAINHERO          = 0x00040000;

    /// <summary>
    /// The timeouts are read from the constant table on every access and used as seconds, the unit
    /// ResetTime receives after DelayCommandHandler divides milliseconds by 1000.
    /// </summary>
    static public float chooseHeroTimeout
    {
        get { return MainToolkit.ConstInteger(328); }
    }

    static public float chooseArtifactTimeout
    {
        get { return MainToolkit.ConstInteger(329); }
    }

    static public float battleReadyTime
    {
        get { return MainToolkit.ConstInteger(331); }
    }

    static public float battleReadyTimeout
    {
        get { return MainToolkit.ConstInteger(332); }
    }

    static public float chooseResultTime
    {
        get { return MainToolkit.ConstInteger(330); }
    }
    
    /// <summary>
    /// -1 until SCEnterRoom carries an arena id; both process start and end put it back to -1.
    /// </summary>
    public int arenaGameID = -1; 

    //其余的流程标记，与上面的FLAG_位不重叠
    public static class NormalFlags
    {
        /// <summary>
        /// Bit values chosen so they do not collide with the FLAG_ bits above when used in the same
        /// word.
        /// </summary>
        public const uint LocalMode = 0x00000020;
        public const uint Mix = 0x00000040;
        public const uint RobotPack = 0x00080000;
        public const uint RobotPvp = 0x00100000;
    }

    /// <summary>
    /// SelectTime and RecvTimeOut are second names for the hero-choice and result waits.
    /// </summary>
    static public float SelectTime
    {
        get { return chooseHeroTimeout; }
    }

    static public float RecvTimeOut
    {
        get { return chooseResultTime; }
    }

    /// <summary>
    /// Unity's real time since startup, which ignores time scale, the same clock the stage begin
    /// times use.
    /// </summary>
    static public float CurTime
    {
        get { return Time.realtimeSinceStartup; }
    }

    /// <summary>
    /// All of the static accessors return the same lazily created instance.
    /// </summary>
    public static ArenaProcessManager GetInstance()
    {
        return instance;
    }
    public static ArenaProcessManager singleton { get { return instance; } }
    public static ArenaProcessManager Inst { get { return instance; } }

    /// <summary>
    /// mSelf, mMyRole and homeRole resolve to the local seat; the others to the opposite seat
    /// through peerRole.
    /// </summary>
    public Role mSelf { get { return myRole; } }
    public Role mMyRole { get { return myRole; } }
    public Role homeRole { get { return myRole; } }
    public Role mOther { get { return peerRole; } }
    public Role mHisRole { get { return peerRole; } }
    public Role enemy { get { return peerRole; } }
    public Role awayRole { get { return peerRole; } }
    // The arena summary shows the opponent of the match.
    public Role processInfo { get { return peerRole; } }

    //等待数据的起始时间、时长和原因
    public float delayBeginTime
    {
        // These three properties back the wait-for-data display: when the wait began, how long it
        // lasts and which command caused it.
        get { return mTimeBeginProcess; }
        set { mTimeBeginProcess = value; }
    }
    public float delayTime
    {
        get { return mTimeWaitForData; }
        set { mTimeWaitForData = value; }
    }
    public OpID OnOpID
    {
        get { return mWaitDataCause; }
        set { mWaitDataCause = value; }
    }

    /// <summary>
    /// Four names for the same stored battle record.
    /// </summary>
    public SCBattleRecord m_BVCBattleRecord
    {
        get { return battleRecordMesssage; }
        set { battleRecordMesssage = value; }
    }
    public SCBattleRecord mArenaRecord
    {
        get { return battleRecordMesssage; }
        set { battleRecordMesssage = value; }
    }
    public SCBattleRecord recordObj
    {
        get { return battleRecordMesssage; }
        set { battleRecordMesssage = value; }
    }
    public SCBattleRecord scBattleRecord
    {
        get { return battleRecordMesssage; }
        set { battleRecordMesssage = value; }
    }
    /// <summary>
    /// True only while a fight was started with StartFight(true).
    /// </summary>
    public bool IsOtherClient { get { return beingOnBattleRecord; } }
    public bool IsReplay { get { return beingOnBattleRecord; } }
    public ArrayList m_acts { get { return packetResult; } }

    public Role MyPlayProfile { get { return myRole; } }
    public Role MyOpponentProfile { get { return peerRole; } }
    public Role mCurProcess { get { return peerRole; } }
    /// <summary>
    /// Value and Mode both return the local seat number.
    /// </summary>
    public int Value { get { return mMySeatID; } }
    // The own seat, as the action commands' first parameter names a side.
    public int Mode { get { return mMySeatID; } }
    // The own side (currFloor) and the opponent's (targetFloor) in the arena floor.
    public Role currFloor { get { return myRole; } }
    /// <summary>
    /// Resolves to the peer seat even while the local seat is still 0, in which case it is seat 1.
    /// </summary>
    public Role targetFloor { get { return peerRole; } }
    //匹配后等待服务器应答的秒数
    public const int CONNECT_ARENA_TIMES = 30;
    public bool IsArenaMode;
    public bool bFirstSelect = true;
    public bool bIsTimeOutToucun;
    public bool isVSEnd;
    public bool bShowWindow;
    public bool bQuitBattleField;
    public bool isMove;
    public bool m_isArenaScene;
    public int BalanceCount;
    public int heroCount;
    public int startForce;
    public int myTeamID;
    public long mStrongId;

    /// <summary>
    /// Created on the first read of instance and never replaced, so any state not reset by
    /// OnProcessStart or OnProcessEnd carries over between matches.
    /// </summary>
    private static ArenaProcessManager sProcessManager;
    public static ArenaProcessManager mInstance { get { return instance; } }
    public static ArenaProcessManager Instance { get { return instance; } }

    /// <summary>
    /// The private constructor leaves instance as the only way to obtain the object.
    /// </summary>
    private ArenaProcessManager() { }

    static public ArenaProcessManager instance
    {
        get
        {
            if (null == sProcessManager)
            {
                sProcessManager = new ArenaProcessManager();
            }
            return sProcessManager;
        }
    }

    /// <summary>
    /// Flag bits are shared by both seats and cleared together at process start and end.
    /// </summary>
    public void AddFlag(uint flag)
    {
        mFlags |= flag;
    }

    public void RemoveFlag(uint flag)
    {
        mFlags &= ~flag;
    }

    /// <summary>
    /// True if any bit of the mask is set: with only A_INCACHE set, the mask A_INCACHE | B_INCACHE
    /// gives Any true but All false.
    /// </summary>
    public bool HasAnyFlag(uint flag)
    {
        return (mFlags & flag) != 0;
    }

    /// <summary>
    /// Needs every bit of the mask; an empty mask is always satisfied.
    /// </summary>
    public bool HasAllFlag(uint flag)
    {
        return (mFlags & flag) == flag;
    }


    /// <summary>
    /// The match progress word: per-seat room, stage, ready and run-away bits plus FLAG_INIT and
    /// the battle-ready bit.
    /// </summary>
    private uint mFlags;

    /// <summary>
    /// Handed to socket server 1 by InsertPacketResult and emptied right after.
    /// </summary>
    public ArrayList packetResult = new ArrayList();

    /// <summary>
    /// Commands waiting for their delay; OnProcess drains it and OnProcessStart empties it.
    /// </summary>
    private List<DelayCommandHandler> delayCmdList = new List<DelayCommandHandler>();

    private string mRoomID;

    public string roomID{get{return mRoomID;}}

    private string mArenaIp;

    private string mArenaHost;

    private string mAToken;

    private int mArenaPort;

    /// <summary>
    /// 0 until SCEnterRoom, SetMyRole or record playback sets it; while it is 0, myRole is null.
    /// </summary>
    private int mMySeatID = 0;

    public int MySeatID { get {return mMySeatID; } }

    /// <summary>
    /// Seat 1 maps to 2 and every other value, 0 included, maps to 1.
    /// </summary>
    public int peerSeatID
    {
        get { return mMySeatID != 1 ? 1 : 2; }
    }

    /// <summary>
    /// Length 3, indexed by seat; null outside a process unless OnProcessStartMannual or
    /// InitPlayerRecordInfo allocated it.
    /// </summary>
    private Role[] mRoleAry;

    /// <summary>
    /// Each seat's remaining seconds as of the last tick, used to notice when the shown whole
    /// second changes.
    /// </summary>
    private float[] mWaitSeconds;

    /// <summary>
    /// Number of heroes each seat must pick in its current stage, taken from the command's low 16
    /// bits and reset to 0 after that seat's result.
    /// </summary>
    private int[] mFilterHeroJob;

    public ActorData[] chosenHeroesP { get { return this.mChosenHeroesP; } }

    /// <summary>
    /// The local player's pending picks: allocated with the stage's count when a hero stage starts
    /// for the local seat, and nulled after the local result and at process start and end.
    /// </summary>
    private ActorData[] mChosenHeroesP;

    public Artifact[] chosenArtifactsP { get { return this.mChosenArtifactP; } }

    /// <summary>
    /// Allocated per artifact stage for the local seat and nulled at process start and end.
    /// </summary>
    private Artifact[] mChosenArtifactP;

    /// <summary>
    /// Stage bits during which OnProcess runs the role countdowns; set at process start, cleared at
    /// process end.
    /// </summary>
    private uint timerFlags;

    public float mTimeBeginProcess;

    public float mTimeWaitForData;

    /// <summary>
    /// Set to the command id that started the current wait.
    /// </summary>
    public OpID mWaitDataCause;

    /// <summary>
    /// Set when op_start_fight arrives before the battle window exists, so SendMessage_FightReady
    /// starts the fight locally instead of sending a ready command.
    /// </summary>
    public bool isReadyStage;
    
    /// <summary>
    /// Set when OnProcess sends a choice automatically after a timeout.
    /// </summary>
    public bool hasReadyStageActed;

    /// <summary>
    /// Set from the role being chosen for when a stage begins; in the cover-hero stage only the
    /// local role sets it.
    /// </summary>
    public bool isFadeInWhileChosing;

    /// <summary>
    /// The process whose callbacks drive this manager; every callback compares against it, so
    /// callbacks from a replaced process do nothing.
    /// </summary>
    ProcessMono processCenter;

    /// <summary>
    /// Index of the next action in the battle record to play.
    /// </summary>
    public int indexOfQueueCommand;

    public SCBattleRecord battleRecordMesssage;

    public bool beingOnBattleRecord = false;

    /// <summary>
    /// The playback clock accumulates the dt values PlayingRecordUpdate receives and is compared
    /// with each recorded action's time.
    /// </summary>
    public int communicationTotalTIme;
    public int commuicationElapseTime;

    /// <summary>
    /// Each callback is a single delegate slot; the public properties and their aliases overwrite
    /// it with = rather than add to it.
    /// </summary>
    private RoleCallback roleGotCallback;

    private RoleCallback chooseHeroCallback;

    private RoleCallback chooseArtifactCallback;

    private RoleHeroCallback getHeroCallback;

    private RoleArtifactCallBack getArtifactCallback;

    private RoleCallback chompTimeoutCallback;

    private RoleCallback chooseArtifactTimeoutCallback;

    private RoleCallback stageChangedCallback;

    private RoleCallback chomp1Point5HeroCallback;

    private RoleCallback FightReadyCallBack;

    private RoleCallback runningAwayCallback;

    private RoleCallback EnterRoomTimeoutCallback;

    private ArenaMatchCallBack ArenaMatchCallBackCallback;

    public int NeedPreChosenHeroCount(Role role)
    {
        if (null == role)
            return 0;
        // Returns the count set by the last hero stage command for that seat, or 0 after its
        // result.
        return mFilterHeroJob[role.SeatID];
    }

    /// <summary>
    /// Null before the local seat is set or outside a process.
    /// </summary>
    public Role myRole
    {
        get { return GetRole(mMySeatID); }
    }

    public Role mMyself
    {
        get { return myRole; }
    }

    /// <summary>
    /// Same seat mapping as peerSeatID.
    /// </summary>
    public Role peerRole
    {
        get { return GetRole(mMySeatID != 1 ? 1 : 2); }
    }

    /// <summary>
    /// Null without the role array or for any seat other than 1 and 2.
    /// </summary>
    public Role GetRole(int seatID)
    {
        if (null == mRoleAry)
            return null;
        if (seatID == 1 || seatID == 2)
            return mRoleAry[seatID];
        return null;
    }

    public void InsertPacketResult()
    {
        SocketObject conn = NetworkManager.instance.GetSocketServer(1);
        if (null == conn)
            return;
        // The list is passed and then cleared, so collected results are handed over exactly once;
        // with no socket the call returns early and keeps them.
        conn.InsertPacketResult(packetResult);
        packetResult.Clear();
    }

    /// <summary>
    /// Per-tick callback of the arena process; it returns true on every path.
    /// </summary>
    private bool OnProcess(ProcessMono process)
    {
        // Calls from any other process are ignored.
        if (process != processCenter)
            return true;
        // FLAG_INIT is set only by OnProcessStart, so nothing ticks after the flags are cleared at
        // process end.
        if (HasAnyFlag(FLAG_INIT))
        {
            // Walks backwards so RemoveAt does not skip the following handler; replays pass
            // delayCmd false, so they never add to the list during the walk.
            for (int ci = delayCmdList.Count - 1; ci >= 0; --ci)
            {
                DelayCommandHandler handler = delayCmdList[ci];
                if (handler.HandleThis())
                {
                    delayCmdList.RemoveAt(ci);
                }
            }

            // Countdowns run only while some stage bit in timerFlags is set.
            if (HasAnyFlag(timerFlags))
            {
                // Seats 1 and 2; slot 0 is never used.
                for (int seat = 1; seat < mRoleAry.Length; ++seat)
                {
                    Role _role = mRoleAry[seat];
                    if (null == _role)
                        continue;
                    // An enabled timer is idle or has already been handled, so it is skipped.
                    if (_role.TimeWaitComplete.enable)
                        continue;

                    float remain = _role.TimeRemain;
                    // Fires when the displayed whole second changes: 3.02 left last tick (ceil 4)
                    // and 2.98 now (ceil 3) triggers one call.
                    if (null != stageChangedCallback && Mathf.Ceil(remain) != Mathf.Ceil(mWaitSeconds[seat]))
                    {
                        stageChangedCallback(_role);
                    }
                    if (remain <= 0)
                    {
                        // Re-enabled first, so the timeout handling below runs only once per armed
                        // countdown.
                        _role.TimeWaitComplete.enable = true;
                        // In a hero stage each role's timeout is reported, and for the local role
                        // the pending picks are sent; SendChosenHero fills empty slots at random.
                        if (HasAnyFlag(_role.OPFLAG_CHOSESHOWPHERO | _role.OPFLAG_CHOSECOVEREDHERO | _role.OPFLAG_CHOSEMAINHERO))
                        {
                            if (null != chompTimeoutCallback)
                            {
                                chompTimeoutCallback(_role);
                            }
                            if (_role.IsSelf)
                            {
                                hasReadyStageActed = true;
                                _role.SendChosenHero();
                            }
                        }
                        // In an artifact stage the choice windows are closed before the automatic
                        // pick is sent for the local role.
                        if (HasAnyFlag(_role.OPFLAG_ARTIFACTRESULT))
                        {
                            if (null != chooseArtifactTimeoutCallback)
                            {
                                chooseArtifactTimeoutCallback(_role);
                            }
                            if (_role.IsSelf)
                            {
                                ArtifactChooseWindow chooseWin = WindowManager.instance.findWindow("ArtifactChooseWindow") as ArtifactChooseWindow;
                                if (null != chooseWin)
                                {
                                    chooseWin.closeWindow();
                                }
                                ChatPetPopWindow petPopWin = WindowManager.instance.findWindow("ChatPetPopWindow") as ChatPetPopWindow;
                                if (null != petPopWin)
                                {
                                    petPopWin.closeWindow();
                                }
                                hasReadyStageActed = true;
                                _role.SendChosenArtifact();
                            }
                        }
                        // Without a fight-ready callback the fight starts here; StartFight clears
                        // FLAG_FIGHT_BATTLEREADY, so when both seats expire in the same tick only
                        // the first one starts it.
                        if (HasAnyFlag(FLAG_FIGHT_BATTLEREADY))
                        {
                            if (null != FightReadyCallBack)
                            {
                                FightReadyCallBack(_role);
                            }
                            else
                            {
                                StartFight(false);
                            }
                        }
                    }
                    // Stored after the checks, so the next tick compares with this tick's value.
                    mWaitSeconds[seat] = remain;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Allocates only the role array and leaves the other per-seat arrays and flags as they were.
    /// </summary>
    public void OnProcessStartMannual()
    {
        mRoleAry = new Role[3];
    }

    /// <summary>
    /// Resets all match state for a new process and registers the task-data visitors.
    /// </summary>
    private void OnProcessStart(ProcessMono process)
    {
        if (process != processCenter)
            return;
        mRoleAry = new Role[3];
        mWaitSeconds = new float[3];
        mFilterHeroJob = new int[3];
        // The seat is unknown again until SCEnterRoom arrives.
        mMySeatID = 0;
        arenaGameID = -1;
        // the room's heroes are counted anew when it is entered (the lineup window waits for them)
        heroCount = 0;

        mChosenHeroesP = null;
        mChosenArtifactP = null;

        // Every stage bit whose countdown OnProcess should run; READY, room and run-away bits are
        // not included.
        timerFlags = FLAG_A_CHOOSEARTIFACT | FLAG_B_CHOOSEARTIFACT | FLAG_A_SHOWHERO | FLAG_B_SHOWHERO
            | FLAG_A_COVERHERO | FLAG_B_COVERHERO | FLAG_FIGHT_BATTLEREADY | FLAG_A_CHOSEMAINHERO | FLAG_B_CHOSEMAINHERO;
        // Flags are cleared first and FLAG_INIT added afterwards, which switches on OnProcess.
        this.mFlags = 0;
        this.AddFlag(FLAG_INIT);
        this.isReadyStage = false;

        this.packetResult.Clear();
        this.delayCmdList.Clear();

        // Registered under the same keys OnProcessEnd removes, and under the MyState names
        // MyRoleStatVisitor parses.
        TaskDataProvider.instance.DeclareCustom(new MyRoleStatVisitor("AHeroID"));
        TaskDataProvider.instance.DeclareCustom(new MyRoleStatVisitor("AHero"));
        TaskDataProvider.instance.DeclareCustom(new MyRoleStatVisitor("APreHero"));
        TaskDataProvider.instance.DeclareCustom(new MyRoleStatVisitor("AJob"));
        TaskDataProvider.instance.DeclareCustom(new MyRoleStatVisitor("ACountJob"));
    }

    /// <summary>
    /// Clears the match state, removes the visitors, disconnects socket 1 and forgets the server
    /// address and token, so ConnectToArenaServerByToken refuses until ConnectToArenaServer
    /// supplies them again.
    /// </summary>
    private void OnProcessEnd(ProcessMono process)
    {
        if (process != processCenter)
            return;
        // Afterwards GetRole returns null, and the room handlers, which index mRoleAry directly,
        // need a new process before they run again.
        mRoleAry = null;
        mWaitSeconds = null;
        mFilterHeroJob = null;
        mMySeatID = 0;
        arenaGameID = -1;

        mChosenHeroesP = null;
        mChosenArtifactP = null;

        timerFlags = 0;
        this.mFlags = 0;
        this.isReadyStage = false;

        this.packetResult.Clear();

        TaskDataProvider.instance.NotDeclareCustom("AHeroID");
        TaskDataProvider.instance.NotDeclareCustom("AHero");
        TaskDataProvider.instance.NotDeclareCustom("APreHero");
        TaskDataProvider.instance.NotDeclareCustom("AJob");
        TaskDataProvider.instance.NotDeclareCustom("ACountJob");

        NetworkManager.instance.DisconnectSocketServer(1);
        // the next battle is an ordinary copy from an ordinary entrance again, unless its own start says otherwise
        GGameLogic.mEditProcess = (int)DungeonType.eNormal;
        GGameLogic.fightState = 0;
        mArenaIp = null;
        mArenaHost = null;
        mArenaPort = 0;
        mAToken = null;
        mRoomID = null;
    }

    public RoleCallback RoleGotCallback
    {
        get { return roleGotCallback; }
        set { roleGotCallback = value; }
    }

    public RoleCallback ChooseHeroCallback
    {
        get { return chooseHeroCallback; }
        set { chooseHeroCallback = value; }
    }

    public RoleCallback ChooseArtifactCallback
    {
        get { return chooseArtifactCallback; }
        set { chooseArtifactCallback = value; }
    }

    public RoleHeroCallback GetHeroCallback
    {
        get { return getHeroCallback; }
        set { getHeroCallback = value; }
    }

    public RoleArtifactCallBack GetArtifactCallback
    {
        get { return getArtifactCallback; }
        set { getArtifactCallback = value; }
    }

    public RoleCallback ChompTimeoutCallback
    {
        get { return chompTimeoutCallback; }
        set { chompTimeoutCallback = value; }
    }

    public RoleCallback ChooseArtifactTimeoutCallback
    {
        get { return chooseArtifactTimeoutCallback; }
        set { chooseArtifactTimeoutCallback = value; }
    }

    public RoleCallback StageChangedCallback
    {
        get { return stageChangedCallback; }
        set { stageChangedCallback = value; }
    }

    public RoleCallback Chomp1Point5HeroCallback
    {
        get { return chomp1Point5HeroCallback; }
        set { chomp1Point5HeroCallback = value; }
    }

    public RoleCallback FightReady
    {
        get { return FightReadyCallBack; }
        set { FightReadyCallBack = value; }
    }

    public RoleCallback RunningAwayCallback
    {
        get { return runningAwayCallback; }
        set { runningAwayCallback = value; }
    }

    public RoleCallback RoleEnterRoomTimeout
    {
        get { return EnterRoomTimeoutCallback; }
        set { EnterRoomTimeoutCallback = value; }
    }

    public ArenaMatchCallBack ArenaMatchCallback
    {
        get { return ArenaMatchCallBackCallback; }
        set { ArenaMatchCallBackCallback = value; }
    }
    /// <summary>
    /// The properties from here down are second names for the slots above: OnRoleTimerTick sets
    /// stageChangedCallback, and OnReadyFight sets chomp1Point5HeroCallback, which op_battleready
    /// fires with the local role.
    /// </summary>
    public RoleCallback OnRoleEnterRoom
    {
        get { return roleGotCallback; }
        set { roleGotCallback = value; }
    }
    public RoleCallback EnterRome
    {
        get { return roleGotCallback; }
        set { roleGotCallback = value; }
    }
    public RoleCallback OnChooseHeroBegin
    {
        get { return chooseHeroCallback; }
        set { chooseHeroCallback = value; }
    }
    public RoleCallback OnChooseArtifactBegin
    {
        get { return chooseArtifactCallback; }
        set { chooseArtifactCallback = value; }
    }
    public RoleHeroCallback OnChooseHeroResult
    {
        get { return getHeroCallback; }
        set { getHeroCallback = value; }
    }
    public RoleArtifactCallBack OnChooseArtifactResult
    {
        get { return getArtifactCallback; }
        set { getArtifactCallback = value; }
    }
    public RoleCallback OnChooseHeroTimeOut
    {
        get { return chompTimeoutCallback; }
        set { chompTimeoutCallback = value; }
    }
    public RoleCallback OnChooseArtifactTimeOut
    {
        get { return chooseArtifactTimeoutCallback; }
        set { chooseArtifactTimeoutCallback = value; }
    }
    public RoleCallback OnRoleTimerTick
    {
        get { return stageChangedCallback; }
        set { stageChangedCallback = value; }
    }
    public RoleCallback OnReadyFight
    {
        get { return chomp1Point5HeroCallback; }
        set { chomp1Point5HeroCallback = value; }
    }
    public RoleCallback OnFightStart
    {
        get { return FightReadyCallBack; }
        set { FightReadyCallBack = value; }
    }
    public RoleCallback FightStart
    {
        get { return FightReadyCallBack; }
        set { FightReadyCallBack = value; }
    }
    public RoleCallback OnRoleGiveUp
    {
        get { return runningAwayCallback; }
        set { runningAwayCallback = value; }
    }
    public RoleCallback OnCancelRoom
    {
        get { return EnterRoomTimeoutCallback; }
        set { EnterRoomTimeoutCallback = value; }
    }
    public ArenaMatchCallBack onMatchResult
    {
        get { return ArenaMatchCallBackCallback; }
        set { ArenaMatchCallBackCallback = value; }
    }
    public ArenaMatchCallBack AMCallback
    {
        get { return ArenaMatchCallBackCallback; }
        set { ArenaMatchCallBackCallback = value; }
    }
    public ArenaMatchCallBack OnArenaMatch
    {
        get { return ArenaMatchCallBackCallback; }
        set { ArenaMatchCallBackCallback = value; }
    }

    /// <summary>
    /// Assigns the local seat, builds and stores the local role, marks the seat as in the room,
    /// notifies the UI and, if the peer is already present, sends ready.
    /// </summary>
    public void SCEnterRoomHandle(SCEnterRoom msg)
    {
        // Any nonzero retval shows message 327; confirming it through onQuitConfrim leaves the
        // arena.
        if (msg.retval != 0)
        {
            MsgCenter.ShowMessage(327, onQuitConfrim);
            return;
        }

        this.mMySeatID = msg.mySeat;

        if (msg.have_arenaID)
        {
            this.arenaGameID = msg.arenaID;
        }

        // The local role is built from local player data rather than from the message.
        Role selfRole = Role.CloneMyRole(this.mMySeatID);
        // The heroes the player brings to the room; the lineup window lists them once this is set.
        this.heroCount = HeroManager.GetInstance().unlockedHeroIDList.Count;

        // Indexes mRoleAry directly, so OnProcessStart must have run.
        mRoleAry[selfRole.SeatID] = selfRole;
        this.AddFlag(selfRole.OPFLAG_STATUS);

        if (null != roleGotCallback)
        {
            roleGotCallback(selfRole);
        }

        // Whichever room handler completes the pair sends ready, so the ready command goes out
        // once the second role is known.
        if (null != peerRole)
        {
            // 数据已齐备，都发送就绪指令
            // 自己发出，等待对手发出后才收到
            selfRole.SendReadyMsg();
        }
    }

    private bool onQuitConfrim(int result)
    {
        // Results 1 and 3 stop the fight and jump back to the arena window; the handler returns
        // true for every result.
        if (result == 1 || result == 3)
        {
            StopFight();
            WindowActor.gActorInstance.JumpToWindow(ArenaWindow.StaticName, WindowActor.JumpType.forback, null, null);
        }
        return true;
    }

    public void SCRoomInfoHandle(SCRoomInfo msg)
    {
        // The seat comes from the server info's charID, and the role is stored under that seat.
        Role _role = new Role(msg.roleInfo);
        mRoleAry[_role.SeatID] = _role;
        this.AddFlag(_role.OPFLAG_STATUS);

        if (null != roleGotCallback)
        {
            roleGotCallback(_role);
        }

        // Sends ready only when the local role already exists.
        if (null != myRole)
        {
            // 数据已齐备，都发送就绪指令
            // 自己发出，等待对手发出后才收到
            myRole.SendReadyMsg();
        }
    }

    public void SCOpCommandHandle(SCOpCommand msg, bool delayCmd)
    {
        // A missing seat is logged, but the command is still handled.
        if (!this.HasAllFlag(FLAG_A_INCACHE | FLAG_B_INCACHE))
        {
            LogManager.GetInstance().LogError(this.HasAnyFlag(FLAG_A_INCACHE) ? "玩家2未就绪" : "玩家1未就绪", LogManager.ModuleFilter.Arena, null);
        }
        // A message without an operation is dropped.
        if (!msg.have_oprt)
        {
            LogManager.GetInstance().LogError("收到一个空的操作指令,已被抛弃", LogManager.ModuleFilter.Arena, null);
            return;
        }
        OpCommand cmd = msg.oprt;

        // On the first pass a positive delay queues the command; the replay from
        // DelayCommandHandler passes false and runs it immediately.
        if (delayCmd && cmd.delay > 0)
        {
            this.delayCmdList.Add(new DelayCommandHandler(msg));
            return;
        }

        Role sender = GetRole(cmd.fromSeat);
        OpID opId = (OpID)(cmd.opID);
        // Upper 16 bits carry the stage flag and lower 16 bits the count, so flags with stage bits
        // S and low half 3 give extraFlags S and chooseNumber 3.
        ChooseHeroFlags extraFlags = (ChooseHeroFlags)(cmd.flags & 0xFFFF0000);
        switch (opId)
        {
            case OpID.op_choseHero:   // Coverhero or Showhero
                mWaitDataCause = opId;
                mTimeBeginProcess = Time.realtimeSinceStartup;
                // Clears every hero-stage bit for both seats first, so afterwards only the seats
                // listed in this command are in a stage.
                this.RemoveFlag(FLAG_A_SHOWHERO | FLAG_B_SHOWHERO | FLAG_A_COVERHERO | FLAG_B_COVERHERO | FLAG_A_CHOSEMAINHERO | FLAG_B_CHOSEMAINHERO);
                for (int i = 0; i < cmd.objCount; ++i)
                {
                    // objList carries the seat numbers that must choose.
                    int seatNumber = cmd.objList[i];
                    Role _role = GetRole(seatNumber);
                    if (null == _role)
                        continue;
                    if (_role.IsSelf)   // if me, check whether no hero left
                    {
                        if (extraFlags == ChooseHeroFlags.f_coverhero
                            || extraFlags == ChooseHeroFlags.f_showhero)
                        {
                            List<ActorData> hdList = HeroManager.GetInstance().FindActors(new ChooseableActorFilter(_role));
                            // The local player with no choosable hero answers at once with an
                            // empty op_chsHero carrying the same flags and skips the stage setup,
                            // so no bit or countdown is set for it.
                            if (hdList.Count == 0)
                            {
                                OpCommand cmdChosenArtifact = new OpCommand();
                                cmdChosenArtifact.opID = (int)OpID.op_chsHero;
                                cmdChosenArtifact.fromSeat = _role.SeatID;
                                cmdChosenArtifact.flags = cmd.flags;

                                CSOpCommand csChosenArtifact = ArenaProcessManager.BuildCommand(cmdChosenArtifact);
                                SendMessage(csChosenArtifact);
                                continue;
                            }
                        }
                    }
                    // Only the three known stage values set a bit; any other value leaves the seat
                    // without a stage bit, so OnProcess never times it out.
                    if (extraFlags == ChooseHeroFlags.f_coverhero)
                    {
                        this.AddFlag(_role.OPFLAG_CHOSECOVEREDHERO);
                    }
                    else if (extraFlags == ChooseHeroFlags.f_showhero)
                    {
                        this.AddFlag(_role.OPFLAG_CHOSESHOWPHERO);
                    }
                    else if (extraFlags == ChooseHeroFlags.f_mainHero)
                    {
                        this.AddFlag(_role.OPFLAG_CHOSEMAINHERO);
                    }
                    int chooseNumber = cmd.flags & 0xFFFF;
                    // In the cover stage only the local role turns the fade on; other stages set
                    // it to whether this role is local, so with two listed seats the last one
                    // decides.
                    if (extraFlags == ChooseHeroFlags.f_coverhero)
                    {
                        if (_role.IsSelf)
                            this.isFadeInWhileChosing = true;
                    }
                    else
                    {
                        this.isFadeInWhileChosing = _role.IsSelf;
                    }
                    // Total wait grows with the pick count: with hero and artifact timeouts of 20
                    // and 5 and 3 picks, 20 + 5 * 3 = 35 seconds.
                    mWaitSeconds[seatNumber] = chooseHeroTimeout + chooseArtifactTimeout * chooseNumber;
                    mTimeWaitForData = mWaitSeconds[seatNumber];
                    mFilterHeroJob[_role.SeatID] = chooseNumber;
                    if (_role.IsSelf)
                    {
                        // A new pending array sized to the count replaces any previous one,
                        // dropping earlier picks.
                        mChosenHeroesP = new ActorData[chooseNumber];
                    }
                    // Resetting and disabling the timer hands it to OnProcess.
                    _role.TimeWaitComplete.ResetTime(mWaitSeconds[seatNumber]);
                    _role.TimeWaitComplete.enable = false;
                    if (null != chooseHeroCallback)
                    {
                        chooseHeroCallback(_role);
                    }
                    if (null != stageChangedCallback)
                    {
                        stageChangedCallback(_role);
                    }
                }
                break;
            // A choice result: disarms the sender's countdown, keeps hero details with an id above
            // 0, and keeps the last artifact detail with an id above 0.
            case OpID.op_choseResult:   // handle hero and artifact
                sender.TimeWaitComplete.enable = true;
                // Confirmed count before the batch, so callback positions continue after existing
                // heroes: 2 confirmed plus 3 new gives positions 2, 3 and 4.
                int roleChosenHeros = sender.TotalHeroCount(false);
                List<ChsHeroInfo> _endChosenHeros = new List<ChsHeroInfo>();
                ArtifactInfo _endChosenArtifact = null;
                for (int di = 0; di < cmd.objDetailCount; ++di)
                {
                    ChsObjDetail detail = cmd.objDetailList[di];
                    if (detail.haveHeroDetail && detail.heroDetail.heroID > 0)
                    {
                        _endChosenHeros.Add(cmd.objDetailList[di].heroDetail);
                    }
                    if (detail.haveArtifactDetail && detail.artifactDetail.ArtifactID > 0)
                    {
                        _endChosenArtifact = detail.artifactDetail;
                    }
                }
                if (_endChosenHeros.Count > 0)
                {
                    // The sender's current stage decides between appending heroes and moving the
                    // main index; in any other stage the heroes are only reported.
                    if (this.HasAnyFlag(sender.OPFLAG_CHOSECOVEREDHERO|sender.OPFLAG_CHOSESHOWPHERO))
                    {
                        sender.ChooseHeroResult(_endChosenHeros);
                    }
                    else if( this.HasAnyFlag(sender.OPFLAG_CHOSEMAINHERO))
                    {
                        sender.ChooseMainHeroResult(_endChosenHeros);
                        // In the main-hero stage callbacks report the new main index as the
                        // position.
                        roleChosenHeros = sender.MainHeroIndex;
                    }
                }
                // Once both roles have confirmed heroes, the wait display switches to the result
                // wait.
                if (this.myRole.GetSortedArray().Count > 0
                    && this.peerRole.GetSortedArray().Count > 0)
                {
                    this.mWaitDataCause = opId;
                    this.mTimeBeginProcess = Time.realtimeSinceStartup;
                    this.mTimeWaitForData = chooseResultTime;
                }
                if (null != _endChosenArtifact)
                {
                    sender.ChooseArtifactResult(_endChosenArtifact);
                }
                // The READY bit feeds ArtifactChanged and bReady, and blocks further artifact
                // sends from that seat.
                if ((cmd.flags & 0x10000) != 0)	// 服务器发来这个标识的话,就实锤这一方已经把所有英雄都选完了
                {
                    this.AddFlag(sender.OPFLAG_READY);
                }

                // The local pending array is dropped after the local result, so ChosenHeroP stays
                // null until the next stage.
                if (sender.IsSelf)
                {
                    this.mChosenHeroesP = null;
                }
                if (null != getHeroCallback)
                {
                    for (int hi = 0; hi < _endChosenHeros.Count; ++hi)
                    {
                        getHeroCallback(sender, roleChosenHeros + hi, _endChosenHeros[hi]);
                    }
                }
                if (null != getArtifactCallback && null != _endChosenArtifact)
                {
                    getArtifactCallback(sender, _endChosenArtifact);
                }
                // Clears all of the sender's stage bits, ending its countdown handling in
                // OnProcess.
                this.RemoveFlag(sender.OPFLAG_CHOSECOVEREDHERO | sender.OPFLAG_CHOSESHOWPHERO | sender.OPFLAG_CHOSEMAINHERO | sender.OPFLAG_ARTIFACTRESULT);
                mFilterHeroJob[sender.SeatID] = 0;
                break;
            case OpID.op_battleready:
                this.mWaitDataCause = opId;
                this.mTimeBeginProcess = Time.realtimeSinceStartup;
                // The wait display gets twice the ready time, while each role's countdown below
                // gets it once.
                this.mTimeWaitForData = battleReadyTime * 2;
                this.AddFlag(FLAG_FIGHT_BATTLEREADY);
                if (null != chomp1Point5HeroCallback)
                {
                    chomp1Point5HeroCallback(myRole);
                }
                // Both seats' countdowns are rearmed and reported, and an expiry then triggers the
                // fight start in OnProcess.
                for (int WSi = 1; WSi < mRoleAry.Length; ++WSi)
                {
                    mWaitSeconds[WSi] = battleReadyTime;
                    Role _role = GetRole(WSi);
                    _role.TimeWaitComplete.ResetTime(mWaitSeconds[WSi]);
                    _role.TimeWaitComplete.enable = false;
                    if (null != stageChangedCallback)
                    {
                        stageChangedCallback(_role);
                    }
                }
                break;
            case OpID.op_start_fight:
                this.mTimeWaitForData = 0;
                // With the battle window open the PVP fight starts now; otherwise isReadyStage
                // lets SendMessage_FightReady start it later.
                BattleWindow battleWin = WindowManager.instance.findWindow(BattleWindow.StaticName) as BattleWindow;
                if (null != battleWin)
                {
                    battleWin.showArenaBattleView();
                    PVPArenaBattleCtrl.GetPVPInstance().StartFight();
                }
                else
                    this.isReadyStage = true;
                break;
            // Sets the sender's run-away bit; for the local seat this suppresses every later send.
            case OpID.op_chsHero_runaway://由于断线延时，通知服务器，等待服务器发送认输消息
                this.AddFlag(sender.OPFLAG_LOSECONNECT);
                if (null != runningAwayCallback)
                {
                    runningAwayCallback(sender);
                }
                break;
            // The sender is passed to the callback as GetRole found it.
            case OpID.op_enterRoomTimeout:
                if (null != EnterRoomTimeoutCallback)
                {
                    EnterRoomTimeoutCallback(sender);
                }
                break;
            // Artifact stage start: mirrors the hero stage with its own bit, wait and pending
            // array.
            case OpID.op_chsArtifact:
                mWaitDataCause = opId;
                mTimeBeginProcess = Time.realtimeSinceStartup;
                RemoveFlag(FLAG_A_CHOOSEARTIFACT | FLAG_B_CHOOSEARTIFACT);
                for (int i = 0; i < cmd.objCount; ++i)
                {
                    int seatNumber = cmd.objList[i];
                    Role _role = GetRole(seatNumber);
                    if (null == _role)
                        continue;
                    // A local player with no pets answers at once with an empty op_chsHero
                    // carrying the same flags and skips stage setup.
                    if (_role.IsSelf && PetManager.GetInstance().petDataList.Count == 0)
                    {
                        // 服务器问题，未生成神器。否则不可能出现空的神器列表
                        OpCommand cmdRandArtifact = new OpCommand();
                        cmdRandArtifact.opID = (int)OpID.op_chsHero;
                        cmdRandArtifact.fromSeat = _role.SeatID;
                        cmdRandArtifact.flags = cmd.flags;
                        CSOpCommand csArtifact = ArenaProcessManager.BuildCommand(cmdRandArtifact);
                        SendMessage(csArtifact);
                        continue;
                    }
                    this.AddFlag(_role.OPFLAG_ARTIFACTRESULT);
                    
                    int chooseNumber = cmd.flags & 0xFFFF;
                    this.isFadeInWhileChosing = _role.IsSelf;
                    // One fewer artifact increment than the hero stage: with n = 1 the wait is the
                    // hero timeout alone.
                    mWaitSeconds[seatNumber] = chooseHeroTimeout + chooseArtifactTimeout * (chooseNumber  - 1);
                    mTimeWaitForData = mWaitSeconds[seatNumber];
                    if (_role.IsSelf)
                    {
                        mChosenArtifactP = new Artifact[chooseNumber];
                    }
                    _role.TimeWaitComplete.ResetTime(mWaitSeconds[seatNumber]);
                    _role.TimeWaitComplete.enable = false;
                    if (null != chooseArtifactCallback)
                    {
                        chooseArtifactCallback(_role);
                    }
                    if (null != stageChangedCallback)
                    {
                        stageChangedCallback(_role);
                    }
                }
                break;
            // Applies a result sync to peerRole whatever fromSeat says: heroes it has not yet
            // confirmed are appended and reported, and an artifact is set only when it has none.
            case OpID.op_syncChoseResult:
                List<ChsHeroInfo> _endSyncChosenHeros = new List<ChsHeroInfo>();
                ArtifactInfo _roleSyncArtifact = null;
                for (int di = 0; di < cmd.objDetailCount; ++di)
                {
                    ChsObjDetail detail = cmd.objDetailList[di];
                    if (detail.haveHeroDetail && detail.heroDetail.heroID > 0 && !peerRole.IsHeroChosen(detail.heroDetail.heroID, false))
                    {
                        _endSyncChosenHeros.Add(cmd.objDetailList[di].heroDetail);
                    }
                    if (detail.haveArtifactDetail && detail.artifactDetail.ArtifactID > 0)
                    {
                        _roleSyncArtifact = detail.artifactDetail;
                    }
                }
                if (_endSyncChosenHeros.Count != 0)
                {
                    // Positions continue after the peer's current count, as in op_choseResult.
                    int _syncChosenHerosTotal = peerRole.TotalHeroCount(false);
                    peerRole.ChooseHeroResult(_endSyncChosenHeros);
                    for (int hi = 0; hi < _endSyncChosenHeros.Count; ++hi)
                    {
                        getHeroCallback(peerRole, _syncChosenHerosTotal + hi, _endSyncChosenHeros[hi]);
                    }
                }
                
                // Only a missing artifact is filled, so a later sync does not replace one already
                // set.
                if (peerRole.ChosenArtifact == null)
                {
                    peerRole.ChooseArtifactResult(_roleSyncArtifact);
                    getArtifactCallback(peerRole, _roleSyncArtifact);
                }
                break;
        }
    }

    /// <summary>
    /// Live fight, not a record replay.
    /// </summary>
    public void StartFight()
    {
        StartFight(false);
    }

    /// <summary>
    /// Records whether this is a replay, switches the game process to arena battle, clears all
    /// windows, loads the arena scene and clears the battle-ready bit.
    /// </summary>
    public void StartFight(bool isRecord)
    {
        beingOnBattleRecord = isRecord;
        GGameLogic.mEditProcess = (int)(GameProcessType.GAME_PROCESS_ARENA_BATTLE);
        WindowManager.instance.clear();
        string cur_scene = "Battle_JingJiChang002";
        // The GODSWARS entry type loads the other arena scene.
        if (ArenaSummaryWindow.TypeToEnter == ArenaType.GODSWARS)
        {
            cur_scene = "Battle_JingJiChang";
        }
        SceneManager.instance.loadScene(cur_scene, null, true);
        // Cleared after the scene load is requested, so later OnProcess ticks no longer start the
        // fight.
        this.RemoveFlag(FLAG_FIGHT_BATTLEREADY);
    }

    /// <summary>
    /// Stopping the process runs OnProcessEnd, which disconnects. Without a process (a played
    /// record), the socket is closed and the battle kind is reset.
    /// </summary>
    public void StopFight()
    {
        // With a process, stopping it runs OnProcessEnd, which disconnects and clears the match
        // state.
        if (processCenter)
        {
            processCenter.StopProcess();
        }
        else
        {
            NetworkManager.instance.DisconnectSocketServer(1);
            // the next battle is an ordinary copy again
            GGameLogic.mEditProcess = (int)DungeonType.eNormal;
        }
    }

    /// <summary>
    /// Connects with a new token to the address stored by ConnectToArenaServer; each missing piece
    /// (process, token, address, port) is logged and aborts the call.
    /// </summary>
    public void ConnectToArenaServerByToken(string token)
    {
        if (!processCenter)
        {
            LogManager.GetInstance().LogError("connect PVP without process", LogManager.ModuleFilter.Default, null);
            return;
        }
        else if (string.IsNullOrEmpty(token))
        {
            LogManager.GetInstance().LogError("connect PVP without token", LogManager.ModuleFilter.Default, null);
            return;
        }
        else if(string.IsNullOrEmpty(this.mArenaIp) && string.IsNullOrEmpty(this.mArenaHost))
        {
            LogManager.GetInstance().LogError("connect PVP without IP or Hostname", LogManager.ModuleFilter.Default, null);
            return;
        }
        else if(this.mArenaPort == 0)
        {
            LogManager.GetInstance().LogError("connect PVP without Port", LogManager.ModuleFilter.Default, null);
            return;
        }
        // The token is stored only once all checks pass.
        this.mAToken = token;
        NetworkManager.instance.ConnectToSocketServer(1, this.mAToken, this.mArenaIp, this.mArenaHost, this.mArenaPort);
    }

    public void SetRoomID(string roomID)
    {
        mRoomID = roomID;
    }

    /// <summary>
    /// Starts a new arena process and stores the room address; connects immediately with a token,
    /// otherwise requests one.
    /// </summary>
    public void ConnectToArenaServer(ArenaRoomInfo roomInfo, string token)
    {
        // Stopping the previous process runs its OnProcessEnd, which clears the address fields, so
        // they are filled only after the new process starts.
        if (processCenter)
        {
            processCenter.StopProcess();
        }
        // 这个进程专门用于和PVP服务器通信的
        processCenter = ProcessMono.StartProcess("ArenaProcess", OnProcess, OnProcessStart, OnProcessEnd);
        this.mRoomID = roomInfo.roomID;
        if(roomInfo.have_ip)
        {
            // Expects "address:port"; without a colon the port index is out of range and int.Parse
            // needs a numeric port.
            string[] ipPort = roomInfo.ip.Split( new char[]{':'} );
            this.mArenaIp = ipPort[0];
            this.mArenaPort = int.Parse( ipPort[1] );
        }
        else if(roomInfo.have_host)
        {
            string[] hstPort = roomInfo.host.Split( new char[]{':'} );
            this.mArenaHost = hstPort[0];
            this.mArenaPort = int.Parse( hstPort[1] );
            // The host path clears the IP so the hostname is used; the IP path leaves any stored
            // host untouched.
            this.mArenaIp = null;
        }
        this.mAToken = token;
        // Without a token only a token request goes to the main server and no connection is opened
        // here.
        if (string.IsNullOrEmpty(this.mAToken))
        {
            CSGetToken csMsg = PacketDistributed.CreatePacket(MessageID.CSGetToken) as CSGetToken;
            csMsg.reason = (int)SvrEventID.AXE_PROCESSMGR_INI;
            MainToolkit.instance.Request(csMsg, MessageID.SCGetToken);
        }
        else
        {
            NetworkManager.instance.ConnectToSocketServer(1, this.mAToken, this.mArenaIp, this.mArenaHost, this.mArenaPort);
        }

        // Starts the communication total from 0 for the new room.
        communicationTotalTIme = 0;
    }

    /// <summary>
    /// The room id comes from the stored value set by ConnectToArenaServer or SetRoomID; param is
    /// added only when given.
    /// </summary>
    public void SendEnterRoom(string param = null)
    {
        CSEnterRoom packet = PacketDistributed.CreatePacket(MessageID.CSEnterRoom) as CSEnterRoom;
        packet.roomID = ArenaProcessManager.instance.roomID;
        if (null != param)
        {
            packet.SetParam(param);
        }
        ArenaProcessManager.instance.SendMessage(packet);
    }

    /// <summary>
    /// Wraps an operation with the current room id; null in gives null out.
    /// </summary>
    static public CSOpCommand BuildCommand(OpCommand cmder)
    {
        if (null == cmder)
            return null;
        CSOpCommand packet = PacketDistributed.CreatePacket(MessageID.CSOpCommand) as CSOpCommand;
        packet.fromRoomID = ArenaProcessManager.instance.roomID;
        packet.oprt = cmder;
        return packet;
    }

    /// <summary>
    /// Sends on socket server 1 and does nothing without that connection.
    /// </summary>
    public void SendMessage(PacketDistributed msg)
    {
        SocketObject conn = NetworkManager.instance.GetSocketServer(1);
        if (null == conn)
            return;
        conn.SendMessage((int)msg.getMessageID(), msg);
        // Each send resets the battle controller's appendingTime while a battle scene manager
        // exists.
        if (BattleSceneManager.GetInstance() != null)
        {
            PVPArenaBattleCtrl.GetPVPInstance().appendingTime = 0;
        }
    }

    static public ChsHeroInfo BuildChsHeroInfo(ActorData hero)
    {
        if (null == hero)
            return null;
        // ResetForce runs before any field is read, so the force value is computed fresh.
        hero.ResetForce();
        ChsHeroInfo heroInfo = new ChsHeroInfo();
        heroInfo.heroID = hero.m_ID;
        heroInfo.level = (int)hero.mHeroNextLv;
        heroInfo.star = hero.starLv;
        heroInfo.name = hero.m_HeroName;
        heroInfo.forceDisplay = Mathf.CeilToInt(HeroToolkit.TheHeroForce(hero));
        heroInfo.talents = hero.GetTalentString();
        string equipStrs = string.Empty;
        // Equipment becomes comma-separated ids with 0 for empty slots: three slots holding 11,
        // nothing and 13 give "11,0,13".
        for (int j = 0; j < hero.m_equip.Length; j++)
        {
            equipStrs = equipStrs + (null != hero.m_equip[j] ? hero.m_equip[j].m_Info.id : 0);
            if (j < hero.m_equip.Length - 1)
                equipStrs += ",";
        }
        heroInfo.equips = equipStrs;
        // the quality (HeroQuality id) the fighter is built with, as the server sends its own
        heroInfo.m_Job = hero.ResTableID;
        return heroInfo;
    }

    /// <summary>
    /// Builds a one-line debug description; the target and detail parts are joined without a
    /// separator and the high flag half is shown as ChooseHeroFlags.
    /// </summary>
    static public string DescriptCMD(OpCommand cmd)
    {
        string target = string.Empty;
        if (cmd.objCount > 0)
        {
            target = "target:{";
            for (int i = 0; i < cmd.objCount; ++i)
            {
                target += cmd.objList[i].ToString();
                if (i < cmd.objCount - 1)
                    target += ",";
            }
            target += "}";
        }

        string detail = string.Empty;
        if (cmd.objDetailCount > 0)
        {
            detail = "detail:{";
            for (int i = 0; i < cmd.objDetailCount; ++i)
            {
                if (cmd.objDetailList[i].haveHeroDetail && cmd.objDetailList[i].heroDetail.heroID > 0)
                {
                    int heroId = cmd.objDetailList[i].heroDetail.heroID;
                    detail += string.Format("HERO:{0}[{1}]", MainToolkit.FoundHeroName(heroId), heroId);
                }
                else if(cmd.objDetailList[i].haveArtifactDetail && cmd.objDetailList[i].artifactDetail.ArtifactID > 0)
                {
                    detail += string.Format("PET:{0}[{1}]", cmd.objDetailList[i].artifactDetail.ArtifactID, cmd.objDetailList[i].artifactDetail.ArtifactID);
                }
                if (i < cmd.objDetailCount - 1)
                    detail += ",";
            }
            detail += "}";
        }

        return string.Format("CMD(id:{0},from:{1},{2}{3},flags:{4},flagDesc:{5})", (OpID)cmd.opID, cmd.fromSeat, target, detail, cmd.flags.ToString("x"), (ChooseHeroFlags)(cmd.flags & 0xFFFF0000));
    }

    /// <summary>
    /// Needs mRoleAry allocated and sets the local seat too.
    /// </summary>
    public void SetMyRole(int seat, Role _role)
    {
        mMySeatID = seat;
        mRoleAry[mMySeatID] = _role;
    }

    /// <summary>
    /// Uses the current local seat, so call it after SetMyRole.
    /// </summary>
    public void SetHisRole(Role _role)
    {
        int seatId = mMySeatID != 1 ? 1 : 2;
        mRoleAry[seatId] = _role;
    }

    public void SendMessage_FightReady()
    {
        // Before op_start_fight arrives a battle-ready command is sent; afterwards the fight is
        // started locally if the battle window exists.
        if (!isReadyStage)
        {
            NetworkManager.netFsmSystem[11104] = false;
            OpCommand cmder = new OpCommand();
            cmder.opID = (int)OpID.op_battleready;
            cmder.fromSeat = this.MySeatID;

            CSOpCommand cs = ArenaProcessManager.BuildCommand(cmder);
            SendMessage(cs);
        }
        else
        {
            BattleWindow battleWin = WindowManager.instance.findWindow(BattleWindow.StaticName) as BattleWindow;
            if (null != battleWin)
            {
                battleWin.showArenaBattleView();
                PVPArenaBattleCtrl.GetPVPInstance().StartFight();
            }
        }
    }

    /// <summary>
    /// Debug command for the own seat; SendMessage_CheatLose sends the same command for the peer
    /// seat.
    /// </summary>
    public void SendMessage_CheatWin()
    {
        CSFightActions m_packet = PacketDistributed.CreatePacket(MessageID.CSFightActions) as CSFightActions;
        m_packet.SetRoomID(this.mRoomID);
        m_packet.SetSeatID(mMySeatID);
        m_packet.SetCmd((int)ActionCmd.cmd_debug_force_peer_dead);
        SendMessage(m_packet);
    }

    public void SendMessage_CheatLose()
    {	
        CSFightActions m_packet = PacketDistributed.CreatePacket(MessageID.CSFightActions) as CSFightActions;
        m_packet.SetRoomID(this.mRoomID);
        m_packet.SetSeatID(peerSeatID);
        m_packet.SetCmd((int)ActionCmd.cmd_debug_force_peer_dead);
        SendMessage(m_packet);
    }

    // 手动技
    public void SendMessage_PlayMannualSkill(ActorDummy mDum, int skillRealID)
    {
        // A null dummy sends nothing; param1 is the caster's actor id.
        if (null == mDum)
            return;
        CSFightActions m_packet = PacketDistributed.CreatePacket(MessageID.CSFightActions) as CSFightActions;
        m_packet.SetRoomID(this.mRoomID);
        m_packet.SetSeatID(MySeatID);
        m_packet.SetParma1(mDum.actorData.m_ID);
        // Only the first manual skill id maps to skill 1; every other id is sent as skill 2.
        if (skillRealID == SkillManager.MANUAL_SKILL_1_REAL_ID)
        {
        m_packet.SetCmd((int)ActionCmd.cmd_cast_normal_skill_1);
        }
        else
        {
            m_packet.SetCmd((int)ActionCmd.cmd_cast_normal_skill_2);
        }
        SendMessage(m_packet);
    }

    // 吃灵
    public void SendMessage_PickupSoul(int count)
    {
        // The count goes in param1, and ProcessFightActions passes the echoed value to
        // DropManager.
        CSFightActions m_packet = PacketDistributed.CreatePacket(MessageID.CSFightActions) as CSFightActions;
        m_packet.SetRoomID(this.mRoomID);
        m_packet.SetSeatID(MySeatID);
        m_packet.SetParma1(count);
        m_packet.SetCmd((int)ActionCmd.cmd_pick_soul);
        SendMessage(m_packet);
    }

    // 砍斩
    public void SendMessage_StartSlash()
    {
        CSFightActions m_packet = PacketDistributed.CreatePacket(MessageID.CSFightActions) as CSFightActions;
        m_packet.SetRoomID(this.mRoomID);
        m_packet.SetSeatID(MySeatID);
        m_packet.SetCmd((int)ActionCmd.cmd_slash_start);
        SendMessage(m_packet);
    }

    // 自动战斗切换
    public void SendMessage_AutoFight(bool isOn)
    {
        CSFightActions m_packet = PacketDistributed.CreatePacket(MessageID.CSFightActions) as CSFightActions;
        m_packet.SetRoomID(this.mRoomID);
        m_packet.SetSeatID(MySeatID);
        if (isOn)
        {
            m_packet.SetCmd((int)ActionCmd.cmd_auto_fight_on);
        }
        else
        {
            m_packet.SetCmd((int)ActionCmd.cmd_auto_fight_off);
        }
        SendMessage(m_packet);
    }

    // 发送聊天
    public void SendMessage_Chat(int chatId) 
    {
        CSFightActions m_packet = PacketDistributed.CreatePacket(MessageID.CSFightActions) as CSFightActions;
        m_packet.SetRoomID(this.mRoomID);
        m_packet.SetSeatID(MySeatID);
        m_packet.SetCmd((int)ActionCmd.cmd_chat);
        // The chat id is written directly to param1, unlike the setter calls above.
        m_packet.param1 = chatId;
        SendMessage(m_packet);
    }

    // 发送心跳包
    public void SendMessage_HeartBeat() 
    {
        CSFightActions m_packet = PacketDistributed.CreatePacket(MessageID.CSFightActions) as CSFightActions;
        m_packet.SetRoomID(this.mRoomID);
        m_packet.SetSeatID(MySeatID);
        m_packet.SetCmd((int)ActionCmd.cmd_HeartBeat);
        SendMessage(m_packet);
    }

    // 发送Ping
    public void SendMessage_Ping() 
    {
        // Ping and restore-battle requests are sent with no packet body, and nothing is sent
        // without a socket.
        SocketObject conn = NetworkManager.instance.GetSocketServer(1);
        if (null == conn)
            return;
        conn.SendMessage((int)MessageID.CSPing, null);
    }

    // 战报
    public void SendMessage_RestoreBattle() 
    {
        SocketObject conn = NetworkManager.instance.GetSocketServer(1);
        if (null == conn)
            return;
        conn.SendMessage((int)MessageID.CSRestoreBattle, null);
    }

    public void PlayBattleRecord()
    {
        // Without a stored record nothing happens.
        if (null == battleRecordMesssage)
            return;
        this.InitPlayerRecordInfo();
        // 强行开战
        StartFight(true);
    }

    /// <summary>
    /// Replays the record at most one action per call, once the playback clock reaches the action's
    /// time; past the last action the fight is ended unless the behead mode is on.
    /// </summary>
    public void PlayingRecordUpdate(int dt)
    {
        if (indexOfQueueCommand >= battleRecordMesssage.fight_actionListCount)
        {
            if (!BeheadSystem.GetInstance().isPVPBeheadMode)
            {
                PVPArenaBattleCtrl.GetPVPInstance().EndFight();
            }
            return;
        }
        // dt must be in the same unit as the recorded action times.
        commuicationElapseTime += dt;
        SCFightActions action = battleRecordMesssage.GetFight_action(indexOfQueueCommand);
        // With the clock at 480 and an action at 500, nothing plays; a later call bringing the
        // clock to 510 plays it and moves to the next.
        if (action.time <= commuicationElapseTime)
        {
            ProcessFightActions(action);
            ++indexOfQueueCommand;
        }
    }



    /// <summary>
    /// Builds both roles from the battle record and the recent-war entry picked in the summary
    /// window, then resets the playback clock.
    /// </summary>
    public void InitPlayerRecordInfo()
    {
        // seat
        mMySeatID = battleRecordMesssage.reportSeatID;
        // A fresh role array is allocated here, so playback does not need a running process.
        mRoleAry = new Role[3];
        // player info
        ChgInfo myInfo = new ChgInfo();
        myInfo.name = PlayerManager.GetInstance().playerName;
        myInfo.headIconFbxId = PlayerManager.GetInstance().playerHeadIcon;
        myInfo.titleID = PlayerManager.GetInstance().playerTitle;
        myInfo.charID = mMySeatID;

        ChgInfo enemyInfo = new ChgInfo();
        // peerSeatID is read after the local seat was set from the record.
        enemyInfo.charID = ArenaProcessManager.instance.peerSeatID;
        // enemy info
        BRInfo recentWar = null;
        // The war entry comes from the index stored by the summary window, in the list for the
        // current arena type.
        int warIdx = UIStat.instance.GetValue<int>("ArenaSummaryWindow.RecentWarIdx");
        if (ArenaSummaryWindow.TypeToEnter == ArenaType.GODSWARS)
        {
            recentWar = RankManager.instance.ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.godsWars)[warIdx];
        }
        else
        {
            recentWar = RankManager.instance.ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.arena)[warIdx];
        }
        GodsWarsWindow.GodsWarsEnemyInfo enemyDetail = new GodsWarsWindow.GodsWarsEnemyInfo(recentWar);
        enemyInfo.name = enemyDetail.name;
        enemyInfo.titleID = enemyDetail.titleID;
        enemyInfo.vipLevel = enemyDetail.vipLevel;
        enemyInfo.headIconFbxId = enemyDetail.headIcon;
        enemyInfo.score = enemyDetail.enemyScore;
        myInfo.score = enemyDetail.myScore;

        // fill in hero selecting
        Role myRole = new Role(myInfo);
        // Record heroes go through ChooseHeroResult, so ids missing from the HeroBase table are
        // skipped.
        myRole.ChooseHeroResult(battleRecordMesssage.my_hero);
        myRole.ChosenArtifact = new PetData(battleRecordMesssage.my_artifact);
        ArenaProcessManager.instance.SetMyRole(mMySeatID, myRole);
        Role enemyRole = new Role(enemyInfo);
        enemyRole.ChooseHeroResult(battleRecordMesssage.peer_hero);
        enemyRole.ChosenArtifact = new PetData(battleRecordMesssage.peer_artifact);
        // Stored through SetHisRole, which picks the seat opposite the record's seat.
        ArenaProcessManager.instance.SetHisRole(enemyRole);

        // init dat
        commuicationElapseTime = 0;
        indexOfQueueCommand = 0;
    }

    public void ProcessFightActions(SCFightActions msg)
    {
        // set time
        if (null != PVPArenaBattleCtrl.GetPVPInstance().PVPAI && msg.have_battleTime)
        {
            // Battle time arrives in milliseconds and is passed on in seconds.
            PVPArenaBattleCtrl.GetPVPInstance().PVPAI.SetBattleTime(msg.battleTime * 0.001f);
        }

        // Notifies the battle controller for every message, including ones with no actions.
        PVPArenaBattleCtrl.GetPVPInstance().OnRecieveMessage();

        for (int i = 0; i < msg.base_actionListCount; ++i)
        {
            BaseActions action = msg.GetBase_action(i);
            // Actions with an owner go to that owner's dummy, a player dummy by pid and target id
            // or a pet dummy by pid; missing dummies are ignored.
            if (action.target_owner)
            {
                if (action.target_isPlayer)
                {
                    PVPArenaDummy dum = PVPArenaBattleCtrl.GetPVPInstance().GetArenaDummy(action.pid, action.target_id);
                    if(null != dum)
                    {
                        dum.PlayFightAction(action);
                    }
                }
                else
                {
                    PetDummy dum = PVPArenaBattleCtrl.GetPVPInstance().GetPetDummy(action.pid);
                    if(null != dum)
                    {
                        dum.PlayFightAction(action);
                    }
                }
            }
            else
            {
                // Actions without an owner are global commands selected by action_id.
                switch ((ActionCmd)action.action_id)
                {
                    // 战将无双 全军结算
                    case ActionCmd.cmd_settle_pile:
                    {
                        BeheadSystem.GetInstance().ArenaPileSettle();
                        break;
                    }
                    // 战将无双 全军最终结算
                    case ActionCmd.cmd_finish_pile:
                    {
                        BeheadSystem.GetInstance().ArenaPileFinish();
                        break;
                    }
                    // 战将无双 增加无双连杀数
                    case ActionCmd.cmd_add_combo:
                    {
                        // Param 1 is cast to ComboData.EvaluateType; params 0 and 2 are passed as
                        // they are.
                        DataManager.instance.beheadData.ArenaAddCombo(action.GetParam(0), (ComboData.EvaluateType)action.GetParam(1), action.GetParam(2));
                        break;
                    }
                    // 战将无双 砍斩开始
                    case ActionCmd.cmd_slash_start:
                    {
                        // Param 0 is a seat: the own seat resets the own slash value and shows the
                        // player's pet, any other seat the enemy's.
                        if (action.GetParam(0) == mMySeatID)
                        {
                            DataManager.instance.beheadData.ResetSlashValue(true);
                            PetManager.GetInstance().playerPetDummy.StartGodSwordShow();
                        }
                        else
                        {
                            DataManager.instance.beheadData.ResetSlashValue(false);
                            PetManager.GetInstance().enemyPetDummy.StartGodSwordShow();
                        }
                        // The slash countdown stops while a slash runs and restarts when it is
                        // cancelled.
                        BeheadSystem.GetInstance().slashTimeCountDown.stopClock();
                        break;
                    }
                    // 战将无双 砍斩结束
                    case ActionCmd.cmd_slash_cancel:
                    {
                        BeheadSystem.GetInstance().ArenaSlashCancel();
                        BeheadSystem.GetInstance().slashTimeCountDown.startClock();
                        break;
                    }
                    // Reset-slash-time actions are accepted and have no effect here.
                    case ActionCmd.cmd_reset_slash_time:
	                {
                    break;
	                }
                    // 召唤
                    case ActionCmd.cmd_add_summon:
                    {
                        // Params 3 and 4 are scaled by 0.01, so 150 becomes 1.5.
                        PVPArenaBattleCtrl.GetPVPInstance().AddSummonDummy(action.GetParam(0), action.GetParam(1), action.GetParam(2), action.GetParam(3) * 0.01f, action.GetParam(4) * 0.01f);
                        break;
                    }
                    // 战将无双 增加瞄准线
                    case ActionCmd.cmd_add_slash_aim:
                    {
                        DataManager.instance.beheadData.bFakeAim = true;
                        break;
                    }
                    case ActionCmd.cmd_remove_slash_aim:
                    {
                        DataManager.instance.beheadData.bFakeAim = false;
                        break;
                    }
                    // 收到聊天
                    case ActionCmd.cmd_chat:
                    {
                        BattleWindow battleWin = WindowManager.instance.findWindow(BattleWindow.StaticName) as BattleWindow;
                        if (battleWin != null)
                        {
                            // Param 0 is the chat id, shown only when the battle window exists.
                            battleWin.showHisMessage(action.GetParam(0));
                        }
                        break;
                    }
                    // 收到吃灵
                    case ActionCmd.cmd_pick_soul:
                    {
                        DropManager.instance.ArenaPickup(action.GetParam(0));
                        break;
                    }
                    // 自动战斗打开
                    case ActionCmd.cmd_auto_fight_on:
                    {
                        // Param 0 is a seat: the own seat toggles the local auto fight, any other
                        // seat sets the enemy's auto flag.
                        if (action.GetParam(0) == mMySeatID)
                        {
                            PVPArenaBattleCtrl.GetPVPInstance().PVPAI.enableAutoFight(true);
                        }
                        else
                        {
                            DataManager.instance.aidata.arenaEnemyAuto = true;
                        }
                        break;
                    }
                    case ActionCmd.cmd_auto_fight_off:
                    {
                        if (action.GetParam(0) == mMySeatID)
                        {
                            PVPArenaBattleCtrl.GetPVPInstance().PVPAI.enableAutoFight(false);
                        }
                        else
                        {
                            DataManager.instance.aidata.arenaEnemyAuto = false;
                        }
                        break;
                    }
                }
            }
        }
    }
}
