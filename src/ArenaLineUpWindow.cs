/*
 * Runs the local player's side of an arena line-up phase. The coroutine waits for the arena
 * process manager to report ready, then hooks the manager's callbacks (room entry, hero and
 * artifact choosing, results, timeouts, timer ticks, give-up, cancel, ready and fight start) and
 * sends the enter-room request. It then fills a grid with the player's heroes. Grid, slot-head and
 * button clicks call into the local role to choose or drop heroes and send choices, and the
 * callbacks update slots, force labels, help text and effects for both sides. Update runs a
 * watchdog on the manager's delayBeginTime and delayTime that, once expired, shows a quit dialog,
 * retries once, or treats the enemy as timed out, depending on the current OpID.
 */
using com.elvitix.mo.message;
using System;
using System.Collections;
using System.Collections.Generic;
using UModule.Net;
using UnityEngine;

/// <summary>
/// Roles whose bfirstInLine is set are drawn with the m_My* widgets, and any other role with the
/// m_His* widgets. ForceOfRole, the result handlers and the slot arrays all rely on that split.
/// </summary>
public class ArenaLineUpWindow : WindowActor
{
    public const string NAME = "ArenaLineUpWindow";
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so LinEnterWindow returns null before Awake and after
    /// the window is destroyed.
    /// </summary>
    public static ArenaLineUpWindow mInstance;
    public static ArenaLineUpWindow LinEnterWindow { get { return mInstance; } }

    public UILabel m_Timer;

    /// <summary>
    /// The grid's OnItemClick is routed to OnHeroItemClick. Its click listener stays disabled until
    /// both roles' entry info has been applied in StartProcess.
    /// </summary>
    public GridSupport m_MyHerosGrid;
    public ArenaHeroListItem m_MyHeroItem;
    /// <summary>
    /// Slot transforms indexed by chosen-hero position. They share indices with mMyHeroMask,
    /// mMyHeroEffect and m_BtnMyMainHeros, so index i in each refers to the same line-up slot.
    /// </summary>
    public Transform[] m_MyRoot;
    /// <summary>
    /// Weak-network marker. onMsgNoReponse shows it, and it is hidden again when a choose result
    /// arrives or when the second watchdog expiry gives up.
    /// </summary>
    public Transform mTransWeakNetwork;
    public ButtonAgent m_BtnOk;
    public ButtonAgent m_BtnShowHand;
    public ButtonAgent m_BtnArtifactSel;

    public Transform m_MyArtifactRoot;
    public Transform m_HisArtifactRoot;
    public UISprite m_SprMyArtifact;
    public UISprite m_SprHisArtifact;
    public Transform m_MyArtifactTarget;
    public Transform m_HisArtifactTarget;

    public UILabel m_MyName;
    public UILabel m_HisName;
    public UILabel m_MyForce;
    public UILabel m_HisForce;
    public UILabel m_Tip;

    public Transform[] m_HisRoot;
    public UILabel m_TxtHelp;
    public UILabel m_TxtConfrim;
    public TextSwitch m_TxtMyShowHandTip;
    public TextSwitch m_TxtHisShowHandTip;

    /// <summary>
    /// The same index i is the line-up slot. While choosing a main hero, a click picks slot i as
    /// main hero. While choosing heroes, a click on an index at or above TotalHeroCount drops the
    /// hero pre-chosen in that slot.
    /// </summary>
    public ButtonAgent[] m_BtnMyMainHeros;
    public Vector3 m_MyMainOffset;
    public Vector3 m_HisMainOffset;
    GameObject mMyMainEffect;
    GameObject mHisMainEffect;
    /// <summary>
    /// While set, Update calls UpdateMainHeroEffect(true) every frame. That method clears the flag
    /// only in its show branch, so a visible effect is hidden on one frame and moved and reshown on
    /// the next.
    /// </summary>
    bool bMainIsChanging = false;
    bool bResendMsg = false;
    /// <summary>
    /// Set by the first watchdog retry and by onMsgNoReponse. If a later expiry during hero
    /// choosing finds it set, the watchdog disconnects instead of retrying. It is cleared when the
    /// local role's hero or artifact result arrives.
    /// </summary>
    bool bMoreResendMsg = false;   //是否已经尝试多次
    /// <summary>
    /// Set when an enemy timeout has been handled locally by extending the local timer. If the
    /// watchdog expires again while it is set, the match is ended. An enemy result clears it.
    /// </summary>
    bool bShowDetailInfo = false;
    /// <summary>
    /// While set, onMsgNoReponse returns at once. It is raised just before the watchdog itself
    /// disconnects socket 1, so that disconnect cannot start a resend.
    /// </summary>
    bool bToucun = false;          //是否投寸
    /// <summary>
    /// Latch that makes the watchdog fire once per arming. While set, closing the window shows a
    /// forced-quit dialog and onMsgNoReponse skips ResetSendState. The begin, result and ready
    /// callbacks clear it.
    /// </summary>
    bool bResendTimeout = false;

    /// <summary>
    /// Scale given to a newly created slot head. The two sine vectors are passed to
    /// StartSinAnimation so the head wobbles until the server confirms the choice.
    /// </summary>
    public Vector3 m_WaitHeroScale = new Vector3(1.3f, 1.3f, 1.3f);
    public Vector3 m_WaitSinRadiaus = new Vector3(10.0f, 15.0f, 0.0f);
    public Vector3 m_WaitSinRadVelocity = new Vector3(2.0f, 3.14f, 0.0f);
    public float m_WaitHeroMoveTime = 0.4f;

    /// <summary>
    /// -1 means no main hero is marked. UpdateMainHeroEffect indexes the slot arrays with these
    /// values, so they must be 0 or more before bMainIsChanging is set or an enemy effect is shown.
    /// </summary>
    int mMyMainHeroIdx = -1;
    int mHisMainHeroIdx = -1;
    /// <summary>
    /// All three arrays hold 4 entries, so slot indices must stay within 0..3. ForceOfRole's fixed
    /// count of 4 for the local side matches this.
    /// </summary>
    ItemView[] mMyHeroMask = new ItemView[4];
    Effect[] mMyHeroEffect = new Effect[4];
    Effect[] mHisHeroEffect = new Effect[4];
    Effect mMyArtifactEffect;
    Effect mHisArtifactEffect;
    Effect mConfirmEffect;
    /// <summary>
    /// Looping countdown sound started by OnRoleTimerTick. Results, give-up, cancel and fight start
    /// stop it and null the handle.
    /// </summary>
    AudioSystem.Audio mTimeoutAudio;
    float mEnterTime;
    /// <summary>
    /// Becomes true only at the end of StartProcess. Until then the last branch of OnCloseThisClick
    /// refuses to close.
    /// </summary>
    bool mFightSceneAssitOpen;
    /// <summary>
    /// Cleared at fight start so late timer ticks stop writing to m_Timer.
    /// </summary>
    bool mTimerEnabled = true;

    public override string windowName
    {
        get
        {
            return NAME;
        }
    }

    /// <summary>
    /// Sets the network manager's resend flag for entry 11104 and publishes the instance before
    /// base.Awake. It also closes the mini chat window, which the give-up, cancel and quit paths
    /// reopen.
    /// </summary>
    protected override void Awake()
    {
        NetworkManager.resendMsgFlags[11104] = true;
        mInstance = this;
        base.Awake();
        WindowManager.Instance.closeWindow("ChatMiniWindow");
    }

    /// <summary>
    /// StartCoroutine runs StartProcess synchronously up to its first yield, so base.Start, the
    /// music, the fight state and ResetInfo all happen during this call.
    /// </summary>
    protected override void Start()
    {
        StartCoroutine(StartProcess());
    }

    IEnumerator StartProcess()
    {
        base.Start();
        AudioSystem.Instance.play(8, null, AudioSystem.SwitchType.Fade);
        GGameLogic.fightState = 131073;
        ResetInfo();

        // Arms the watchdog for 5 seconds from now. Example: with delayBeginTime 100.0, Update
        // fires the first frame after 105.0 unless the enemy's room entry re-arms it first. With
        // no local role at that point, the result is the 342 quit dialog.
        ArenaProcessManager.Instance.delayBeginTime = Time.realtimeSinceStartup;
        ArenaProcessManager.Instance.delayTime = 5f;
        // Callbacks are assigned only after this wait, so none of this window's handlers can run
        // until the manager reports flag 1.
        while (!ArenaProcessManager.Instance.HasAnyFlag(1))
        {
            yield return null;
        }

        ArenaProcessManager.Instance.AddFlag(65536);
        // Plain assignment replaces whatever delegate the manager held, which makes this window
        // the sole receiver. OnDestroy nulls the same twelve fields.
        ArenaProcessManager.Instance.OnRoleEnterRoom = new ArenaProcessManager.RoleCallback(OnRoleEnterRoom);
        ArenaProcessManager.Instance.OnChooseHeroBegin = new ArenaProcessManager.RoleCallback(OnChooseHeroBegin);
        ArenaProcessManager.Instance.OnChooseArtifactBegin = new ArenaProcessManager.RoleCallback(OnChooseArtifactBegin);
        ArenaProcessManager.Instance.OnChooseHeroResult = new ArenaProcessManager.RoleHeroCallback(OnChooseHeroResult);
        ArenaProcessManager.Instance.OnChooseArtifactResult = new ArenaProcessManager.RoleArtifactCallBack(OnChooseArtifactResult);
        ArenaProcessManager.Instance.OnChooseHeroTimeOut = new ArenaProcessManager.RoleCallback(OnChooseHeroTimeOut);
        ArenaProcessManager.Instance.OnChooseArtifactTimeOut = new ArenaProcessManager.RoleCallback(OnChooseArtifactTimeOut);
        ArenaProcessManager.Instance.OnReadyFight = new ArenaProcessManager.RoleCallback(OnReadyFight);
        ArenaProcessManager.Instance.OnFightStart = new ArenaProcessManager.RoleCallback(OnFightStart);
        ArenaProcessManager.Instance.OnRoleTimerTick = new ArenaProcessManager.RoleCallback(OnRoleTimerTick);
        ArenaProcessManager.Instance.OnRoleGiveUp = new ArenaProcessManager.RoleCallback(OnRoleGiveUp);
        ArenaProcessManager.Instance.OnCancelRoom = new ArenaProcessManager.RoleCallback(OnCancelRoom);
        // The enter-room request goes out only after every callback is in place, so a reply's
        // room-entry event reaches OnRoleEnterRoom.
        mEnterTime = Time.realtimeSinceStartup;
        ArenaProcessManager.Instance.SendEnterRoom(null);

        // show my heroes
        m_MyHerosGrid.OnItemClick = new UIEventListener.VoidDelegate(OnHeroItemClick);
        ((MonoBehaviour)m_MyHerosGrid.ClickListener.Target).enabled = false;
        // The actor list is taken before waiting for heroCount, so the grid is built from the
        // actors present at this moment.
        List<ActorData> list = HeroManager.GetInstance().FindActors(null);
        m_MyHerosGrid.DisableAllGridItem();
        // Polls each frame until the manager reports a nonzero heroCount before any grid item is
        // added.
        while ((ArenaProcessManager.Instance.heroCount == 0))
        {
            yield return null;
        }

        ActorData current;
        ArenaHeroListItem listItem;
        List<ActorData>.Enumerator ieMyHero = list.GetEnumerator();
        while ((ieMyHero.MoveNext()))
        {
            current = ieMyHero.Current;
            // Each item is keyed "HERO" plus the actor's mID and cloned from m_MyHeroItem. The
            // cast gives null for any other component type, and the check below skips such items.
            listItem = m_MyHerosGrid.AddItem("HERO" + current.mID, m_MyHeroItem.gameObject) as ArenaHeroListItem;
            if ((bool)listItem)
            {
                // bForceIsAdd follows whether the manager's startForce is positive, and ResetForce
                // recomputes the force with that setting. OnDestroy clears the flag and calls
                // ResetForce again on every hero still carrying it.
                current.bForceIsAdd = ArenaProcessManager.Instance.startForce > 0;
                current.ResetForce();
                listItem.m_DataPet = current;
                listItem.enableSelect = true;
                // Head colliders are turned off so clicks land on the grid item and reach
                // OnHeroItemClick through the grid, not the head.
                if (((bool)listItem.m_Head.collider))
                {
                    listItem.m_Head.collider.enabled = false;
                }
            }
        }
        // Lays out all items once after filling, then waits a frame before role info is applied.
        m_MyHerosGrid.Reposition(true, false);
        yield return null;

        // info
        ArenaProcessManager.Role role = ArenaProcessManager.Instance.GetRole(1);
        // Applies both roles' current info directly, so the names and force labels are filled even
        // if the entry callback fired while the grid was being built. For the enemy role this also
        // re-arms the watchdog and sets OpID to op_ready.
        if ((role != null))
        {
            OnRoleEnterRoom(role);
        }
        role = ArenaProcessManager.Instance.GetRole(2);
        if ((role != null))
        {
            OnRoleEnterRoom(role);
        }
        ((MonoBehaviour)m_MyHerosGrid.ClickListener.Target).enabled = true;

        // ok button
        m_BtnOk.OnClickHandler = new UIEventListener.VoidDelegate(BtnOk_Click);
        m_BtnShowHand.OnClickHandler = new UIEventListener.VoidDelegate(BtnShowHand_Click);

        // 神器界面
        m_BtnArtifactSel.OnClickHandler = new UIEventListener.VoidDelegate(BtnArtifactSel_Click);

        // main hero
        int i;
        // Every main-hero button shares one handler. BtnMainHero_Click finds the slot by comparing
        // the clicked GameObject with each button.
        for (i = 0; (i < m_BtnMyMainHeros.Length); i++)
        {
            m_BtnMyMainHeros[i].OnClickHandler = new UIEventListener.VoidDelegate(BtnMainHero_Click);
        }

        mFightSceneAssitOpen = true;

        AudioSystem.Instance.play(0x87, null, AudioSystem.SwitchType.Fade);
        // Server disconnects now go to onMsgNoReponse, which shows the weak-network marker and
        // resets the send state. OnDestroy removes the handler.
        NetworkManager.NetworkInstance.eventOnDisconnect = new NetworkManager.OnDisconnect(onMsgNoReponse);
    }

    /// <summary>
    /// Nulls every manager callback and the disconnect handler so neither can call into a destroyed
    /// window, then clears the instance.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        ArenaProcessManager.Instance.OnRoleEnterRoom = null;
        ArenaProcessManager.Instance.OnChooseHeroBegin = null;
        ArenaProcessManager.Instance.OnChooseArtifactBegin = null;
        ArenaProcessManager.Instance.OnChooseHeroResult = null;
        ArenaProcessManager.Instance.OnChooseArtifactResult = null;
        ArenaProcessManager.Instance.OnChooseHeroTimeOut = null;
        ArenaProcessManager.Instance.OnChooseArtifactTimeOut = null;
        ArenaProcessManager.Instance.OnReadyFight = null;
        ArenaProcessManager.Instance.OnFightStart = null;
        ArenaProcessManager.Instance.OnRoleTimerTick = null;
        ArenaProcessManager.Instance.OnRoleGiveUp = null;
        ArenaProcessManager.Instance.OnCancelRoom = null;

        NetworkManager.NetworkInstance.eventOnDisconnect = null;

        mInstance = null;
        // Undoes the start-force adjustment made in StartProcess. Only heroes whose bForceIsAdd is
        // still set are reset.
        List<ActorData> find = HeroManager.GetInstance().FindActors(null);
        ActorData current;
        List<ActorData>.Enumerator ieActorData = find.GetEnumerator();
        while ((ieActorData.MoveNext()))
        {
            current = ieActorData.Current;
            if (current.bForceIsAdd)
            {
                current.bForceIsAdd = false;
                current.ResetForce();
            }
        }

    }

    /// <summary>
    /// Branches are checked in order: a latched watchdog, manager flag 8192, an existing local
    /// role, then whether setup has finished. It returns true only in the socket-1-unavailable
    /// cases. Every dialog branch returns false and leaves the outcome to the dialog's callback.
    /// </summary>
    protected override bool OnCloseThisClick()
    {
        //强制退出
        if (bResendTimeout)
        {
            // In a POINTRACE arena, the dialog depends on the player's arenaScore against
            // MainToolkit.ConstInteger(326). Example: with a threshold of 1000, a score of 800
            // shows 339 and 1200 shows 340. Both lead to onQuitConfirm.
            if (ArenaSummaryWindow.aType == com.elvitix.mo.message.ArenaType.POINTRACE)
            {
                if (PlayerManager.GetInstance().arenaScore < MainToolkit.ConstInteger(326))  //积分赛一定积分以下强退无损积分
                {
                    MsgCenter.ShowMessage(339, new MsgCenter.MsgResult(onQuitConfirm));
                }
                else                                        //超过一定的积分强退有损积分
                {
                    MsgCenter.ShowMessage(340, new MsgCenter.MsgResult(onQuitConfirm));
                }
            }
            else
            {
                MsgCenter.ShowMessage(181, new MsgCenter.MsgResult(onQuitConfirm));
            }
            return false;
        }

        // Under flag 8192 the window closes only when server socket 1 is missing or not connected.
        if (ArenaProcessManager.Instance.HasAnyFlag(8192))
        {
            SocketObject scoket = NetworkManager.NetworkInstance.GetSocketServer(1);
            if ((scoket == null) || (!scoket.IsConnectSuccess()))
            {
                return true;
            }
            return false;
        }
        // Once a local role exists, closing asks for confirmation (181) and sends a give-up
        // through ConfirmQuit instead of closing directly.
        ArenaProcessManager.Role mine = ArenaProcessManager.Instance.mMyself;
        if ((mine != null))
        {
            MsgCenter.ShowMessage(181, new MsgCenter.MsgResult(ConfirmQuit));
            return false;
        }
        // After setup, with no local role, closing is allowed only when socket 1 is unavailable.
        // In that case the countdown sound is also removed first.
        if (mFightSceneAssitOpen)
        {
            SocketObject scoket = NetworkManager.NetworkInstance.GetSocketServer(1);
            bool flag = (scoket == null) || (!scoket.IsConnectSuccess());
            if (flag)
            {
                OnCloseThisWindow();
            }
            return flag;
        }
        return false;
    }
    /// <summary>
    /// Button 1 sends the local role's give-up and removes the countdown sound. This handler does
    /// not jump to another window. It returns true for any button.
    /// </summary>
    private bool ConfirmQuit(int btnID)
    {
        if (btnID == 1)
        {
            ArenaProcessManager.Role mine = ArenaProcessManager.Instance.mMyself;
            if ((mine != null))
            {
                mine.SendGiveUp();
                OnCloseThisWindow();
            }
        }
        return true;
    }
    /// <summary>
    /// Buttons 1 and 3 both accept. The handler stores 1 under ArenaWindow.QUIT_FLAG_KEY, stops the
    /// fight, removes the countdown sound, jumps back and reopens chat. Any other button does
    /// nothing. Update also calls this with 1 directly to force the same exit.
    /// </summary>
    bool onQuitConfirm(int btn)
    {
        if ((btn == 3) || (btn == 1))
        {
            RecordManager.Instance.mData.SetInt(ArenaWindow.QUIT_FLAG_KEY, 1);
            ArenaProcessManager.Instance.StopFight();
            OnCloseThisWindow();
            mWinManager.JumpToWindow(null, WindowActor.JumpType.forback, this, null);
            WindowManager.Instance.showWindow("ChatMiniWindow", true, "CT", null, null, false);
        }

        return true;
    }

    /// <summary>
    /// Only stops and destroys the audio source for sound 0x88, the same sound OnRoleTimerTick
    /// loops. Destroying its GameObject lets a later tick start it afresh.
    /// </summary>
    void OnCloseThisWindow()
    {
        AudioSource source = SEToolkit.FindAudioSrc(0x88);
        if ((null != source))
        {
            source.Stop();
            UnityEngine.Object.DestroyImmediate(source.gameObject);
        }
    }

    /// <summary>
    /// Hides the timer, buttons and show-hand tips. m_TxtConfrim and m_TxtHelp are checked with
    /// Unity's bool conversion, while the other widgets are used unchecked and must be assigned.
    /// </summary>
    void ResetInfo()
    {
        m_Timer.gameObject.SetActive(false);
        m_BtnOk.gameObject.SetActive(false);
        m_BtnShowHand.gameObject.SetActive(false);
        m_TxtMyShowHandTip.gameObject.SetActive(false);
        m_TxtHisShowHandTip.gameObject.SetActive(false);
        if ((bool)m_TxtConfrim)
        {
            m_TxtConfrim.gameObject.SetActive(false);
            m_TxtConfrim.text = Strings.LookUpDictionary(240143);
        }
        if ((bool)m_TxtHelp)
        {
            m_TxtHelp.text = "";
        }
    }

    /// <summary>
    /// The tick is skipped when it belongs to the enemy and the local role is already ready, or
    /// after fight start. While the player is still choosing, both roles' ticks write to the same
    /// label.
    /// </summary>
    void OnRoleTimerTick(ArenaProcessManager.Role role)
    {
        if ((((ArenaProcessManager.Instance.mMyself.bReady && !role.bfirstInLine) || !mTimerEnabled)))
        {
            return;
        }
        float timeLeft = role.leftTimeToChoose;
        // The "0" format rounds to whole seconds, so 4.6 displays as 5 and 4.4 as 4.
        m_Timer.text = timeLeft.ToString("0");
        // At 5 seconds or less, the loop is started only if no 0x88 source exists, so repeated
        // ticks do not stack sounds. The warning tween is replayed on every tick.
        if ((timeLeft <= 5))
        {
            AudioSource timeoutAduioSrc = SEToolkit.FindAudioSrc(0x88);
            if ((null == timeoutAduioSrc))
            {
                mTimeoutAudio = AudioSystem.Instance.play(0x88, null, AudioSystem.SwitchType.Loop);
            }
            TweenCtrl warning = m_Timer.GetComponent<TweenCtrl>();
            if ((bool)warning)
            {
                warning.Play(TweenCtrl.PlayMode.forward, TweenCtrl.PlayMode.forback);
            }
        }
    }

    #region strength
    /// <summary>
    /// Returns 0 for a null role. Example: local chosen heroes with force 120.2 and 99.0 plus an
    /// artifact with power 30.5 give 121 + 99 + 31 = 251, because each value is rounded up before
    /// adding.
    /// </summary>
    int ForceOfRole(ArenaProcessManager.Role role)
    {
        if ((role == null))
        {
            return 0;
        }
        int num = 0;
        // The local side walks all 4 slots and skips empty ones. The enemy side walks exactly
        // TotalHeroCount entries and uses each chosen hero's integer m_force.
        int num2 = (!role.bfirstInLine) ? role.TotalHeroCount(false) : 4;

        for (int index = 0; (index < num2); index++)
        {
            if (role.bfirstInLine)
            {
                ActorData myChosenHero = role.GetMyChosenHero(index, true);
                if ((myChosenHero != null))
                {
                    num = (num + Mathf.CeilToInt(myChosenHero.force));
                }
            }
            else
            {
                num = num + role.GetChosenHero(index).m_force;
            }
        }
        // Artifact power counts only once an artifact is set on the role.
        if ((role.mArtifact != null))
        {
            num = (num + Mathf.CeilToInt(role.mArtifact.Artifact.mData.artifact_power));
        }
        return num;
    }
    #endregion

    /// <summary>
    /// For the local role this fills my labels. For the enemy it also moves OpID to op_ready and
    /// re-arms the watchdog for RecvTimeOut + SelectTime + 3 seconds; with values of 10 and 30 that
    /// would be 43 seconds from now.
    /// </summary>
    void OnRoleEnterRoom(ArenaProcessManager.Role role)
    {
        if ((role.bfirstInLine))
        {
            m_MyName.text = role.roleName;
            m_MyForce.text = ForceOfRole(role).ToString();
        }
        else
        {
            ArenaProcessManager.Instance.OnOpID = OpID.op_ready;
            ArenaProcessManager.Instance.delayBeginTime = Time.realtimeSinceStartup;
            ArenaProcessManager.Instance.delayTime = (ArenaProcessManager.RecvTimeOut + ArenaProcessManager.SelectTime) + 3;
            m_HisName.text = role.roleName;
            m_HisForce.text = ForceOfRole(role).ToString();
        }
    }

    #region main hero
    /// <summary>
    /// Reached from OnChooseHeroBegin when the main-hero flag is set. For the local role it adds a
    /// waiting effect to each filled slot that lacks one, then preselects slot 0 through
    /// role.ChooseMainHero(0). mMyMainHeroIdx is left unchanged here.
    /// </summary>
    void OnChooseMainHeroBegin(ArenaProcessManager.Role role)
    {
        m_Timer.gameObject.SetActive(true);
        if ((role.bfirstInLine))
        {
            m_BtnOk.gameObject.SetActive(true);
            m_BtnShowHand.gameObject.SetActive(false);
            string text = Strings.LookUpDictionary(240283);
            m_TxtHelp.text = text;
            TweenCtrl ctrl = m_TxtHelp.GetComponent<TweenCtrl>();
            if ((bool)ctrl)
            {
                ctrl.Play(TweenCtrl.PlayMode.forward);
            }

            int i;
            for (i = 0; (i < role.TotalHeroCount(false)); i++)
            {
                if (mMyHeroEffect[i] == null)
                {
                    mMyHeroEffect[i] = EffectManager.Instance.play(0x442, null, m_MyRoot[i].gameObject, null, null, 0);
                }
            }
            role.ChooseMainHero(0);
        }
        else
        {
            string othdertext = Strings.LookUpDictionary(240284);
            m_TxtHelp.text = othdertext;
            TweenCtrl ctrl = m_TxtHelp.GetComponent<TweenCtrl>();
            if ((bool)ctrl)
            {
                ctrl.Play(TweenCtrl.PlayMode.forward);
            }
        }
    }
    /// <summary>
    /// Acts as a toggle. A visible effect is only hidden. Otherwise the effect is placed at the
    /// main slot's localPosition plus the side's offset, loaded and parented under the slots'
    /// parent as "MainHero" on first use, then shown with a sound. For the enemy side, a call while
    /// its effect is visible just hides it.
    /// </summary>
    void UpdateMainHeroEffect(bool bMine)
    {
        GameObject effectObj = (!bMine) ? mHisMainEffect : mMyMainEffect;
        if ((bool)effectObj && effectObj.activeSelf)
        {
            effectObj.SetActive(false);
        }
        else
        {
            // The relevant main index must be 0 or more here, because -1 would index outside the
            // slot array.
            Vector3 pos = (!bMine) ? (m_HisRoot[mHisMainHeroIdx].localPosition + m_HisMainOffset) : (m_MyRoot[mMyMainHeroIdx].localPosition + m_MyMainOffset);
            if ((!effectObj))
            {
                effectObj = ResManager.Instance.loadSync("Game/Effect/UI_zj_xuanze02", ResManager.ResideType.None);
                ComponentToolkit.ResetGameObj(effectObj, (!bMine) ? m_HisRoot[0].parent : m_MyRoot[0].parent, "MainHero");
            }
            effectObj.transform.localPosition = pos;
            AudioSystem.Instance.play(0x8b, null, AudioSystem.SwitchType.Fade);
            effectObj.SetActive(true);
            if ((bMine))
            {
                bMainIsChanging = false;
                mMyMainEffect = effectObj;
            }
            else
            {
                mHisMainEffect = effectObj;
            }
        }
    }

    /// <summary>
    /// Stores the enemy's main slot before toggling, because UpdateMainHeroEffect reads
    /// mHisMainHeroIdx for the position.
    /// </summary>
    void UpdateHisMainHeroEffect(int idx)
    {
        mHisMainHeroIdx = idx;
        UpdateMainHeroEffect(false);
    }

    /// <summary>
    /// Drives the main-hero effect move while bMainIsChanging is set, then checks the watchdog once
    /// per frame.
    /// </summary>
    protected override void Update()
    {
        if (bMainIsChanging)
        {
            UpdateMainHeroEffect(true);
        }

        // Fires only when unlatched, armed with a nonzero delayTime, and past the deadline.
        // Example: with begin 200.0 and delay 23, it fires the first frame after 223.0. It latches
        // immediately, so it stays silent until a callback clears bResendTimeout.
        if (!bResendTimeout && ArenaProcessManager.Instance.delayTime != 0 && ArenaProcessManager.Instance.delayBeginTime + ArenaProcessManager.Instance.delayTime < Time.realtimeSinceStartup)
        {
            LogManager.GetInstance().LogError("delayTime:" + ArenaProcessManager.Instance.delayTime + ",OpID:" + ArenaProcessManager.Instance.OnOpID + ",ResendMsg:" + bMoreResendMsg);
            bResendTimeout = true;

            // With no local role, or while OpID is op_ready, op_choseResult or op_battleready,
            // expiry shows the 342 quit dialog. Only op_choseHero has other outcomes.
            if (ArenaProcessManager.Instance.mMyself == null)
            {
                MsgCenter.ShowMessage(342, new MsgCenter.MsgResult(onQuitConfirm));
            }
            else if (ArenaProcessManager.Instance.OnOpID == OpID.op_ready)
            {
                MsgCenter.ShowMessage(342, new MsgCenter.MsgResult(onQuitConfirm));
            }
            else if (ArenaProcessManager.Instance.OnOpID == OpID.op_choseResult)
            {
                MsgCenter.ShowMessage(342, new MsgCenter.MsgResult(onQuitConfirm));
            }
            else if (ArenaProcessManager.Instance.OnOpID == OpID.op_battleready)
            {
                MsgCenter.ShowMessage(342, new MsgCenter.MsgResult(onQuitConfirm));
            }
            else if (ArenaProcessManager.Instance.OnOpID == OpID.op_choseHero)
            {
                // When the manager flags bIsTimeOutToucun, the first expiry grants one more round.
                // The local timer goes back to SelectTime, the watchdog is re-armed for SelectTime
                // + 3 and unlatched, and onMsgNoReponse(1) shows the marker and resets the send
                // state.
                if (ArenaProcessManager.Instance.bIsTimeOutToucun)
                {
                    if (!bMoreResendMsg)
                    {
                        bMoreResendMsg = true;
                        ArenaProcessManager.Instance.mMyself.mData.ResetTime(ArenaProcessManager.SelectTime);
                        ArenaProcessManager.Instance.mMyself.mData.bServerHasSentTimeoutMsg = false;
                        OnRoleTimerTick(ArenaProcessManager.Instance.mMyself);
                        ArenaProcessManager.Instance.delayTime = ArenaProcessManager.SelectTime + 3;
                        ArenaProcessManager.Instance.delayBeginTime = Time.realtimeSinceStartup;
                        bResendTimeout = false;
                        LogManager.GetInstance().LogError("timeout delayTime:" + ArenaProcessManager.Instance.delayTime);
                        onMsgNoReponse(1);
                    }
                    else
                    {
                        // On the second expiry, bToucun is set before the disconnect so the
                        // disconnect event cannot start another resend. The marker is then hidden
                        // and the quit dialog shown.
                        bResendMsg = true;
                        bToucun = true;
                        NetworkManager.NetworkInstance.DisconnectSocketServer(1);
                        if (mTransWeakNetwork.gameObject.activeSelf)
                        {
                            mTransWeakNetwork.gameObject.SetActive(false);
                        }
                        MsgCenter.ShowMessage(342, new MsgCenter.MsgResult(onQuitConfirm));
                    }
                }
                else if (bShowDetailInfo)
                {
                    // The enemy's timeout was already absorbed once, so this expiry disconnects,
                    // shows 341 and forces the quit path through onQuitConfirm(1).
                    NetworkManager.NetworkInstance.DisconnectSocketServer(1);
                    MsgCenter.ShowMessage(341);
                    onQuitConfirm(1);
                }
                else if (ArenaProcessManager.Instance.HasAnyFlag(ArenaProcessManager.Instance.enemy.OnChooseArtifactFlag))
                {
                    // Otherwise the enemy is treated as timed out, in its artifact phase if that
                    // flag is set and in its hero phase if not. Both handlers extend local time
                    // and set bShowDetailInfo, so the next expiry ends the match.
                    OnChooseArtifactTimeOut(ArenaProcessManager.Instance.enemy);
                }
                else
                {
                    OnChooseHeroTimeOut(ArenaProcessManager.Instance.enemy);
                }
            }
        }
    }

    /// <summary>
    /// The common steps run for any role. They stop the countdown sound, show message 84 once while
    /// bFirstSelect is set, unlatch the watchdog, submit the top dialog unless its btnResult is
    /// 181, and hide the weak-network marker.
    /// </summary>
    void OnChooseHeroResult(ArenaProcessManager.Role role, int result, ChsHeroInfo otherChosenHeroInfo)
    {

        if ((this.mTimeoutAudio != null))
        {
            this.mTimeoutAudio.stop();
            this.mTimeoutAudio = null;
        }

        if (role.bfirstInLine && ArenaProcessManager.Instance.bFirstSelect)
        {
            ArenaProcessManager.Instance.bFirstSelect = false;
            MsgCenter.ShowMessage(84);
        }
        bResendTimeout = false;
        MsgCenter.MsgDialog dialog = MsgCenter.Instance.topDialog;
        if ((dialog != null) && (dialog.btnResult != 181))
        {
            MsgCenter.Submit(dialog.btnResult);
        }
        if (mTransWeakNetwork.gameObject.activeSelf)
        {
            mTransWeakNetwork.gameObject.SetActive(false);
        }


        // sound effect
        AudioSystem.Instance.play(0x8b, null, AudioSystem.SwitchType.Fade);
        // Beyond those common steps, a result for a role that is neither choosing nor covering
        // heroes is ignored.
        if (ArenaProcessManager.Instance.HasAnyFlag(role.OnCoverHeroFlag | role.OnChooseHeroFlag))
        {
            // The local role's result clears the retry state and hides both buttons. It refreshes
            // which grid heroes are selectable and shows the waiting text only if the enemy is
            // still choosing or covering.
            if ((role.bfirstInLine))
            {
                ArenaProcessManager.Instance.bIsTimeOutToucun = false;
                bToucun = false;
                bMoreResendMsg = false;
                m_BtnOk.gameObject.SetActive(false);
                m_BtnShowHand.gameObject.SetActive(false);
                UpdateHeroStats();
                ArenaProcessManager.Role enemy = ArenaProcessManager.Instance.enemy;
                if (ArenaProcessManager.Instance.HasAnyFlag(enemy.OnChooseHeroFlag | enemy.OnCoverHeroFlag))
                {
                    m_TxtHelp.text = Strings.LookUpDictionary(240105);
                    TweenCtrl tween = m_TxtHelp.GetComponent<TweenCtrl>();
                    if ((bool)tween)
                    {
                        tween.Play(TweenCtrl.PlayMode.forward);
                    }
                }
                else
                {
                    m_TxtHelp.text = "";
                }
                ChooseOver(false);
            }
            else
            {
                bShowDetailInfo = false;
            }
            // result is used as the slot index in the coroutine. The cover effect is shown only
            // for an enemy result at slot 0 while the role's allMySelectedHeroFlag is set.
            StartCoroutine(ChooseHeroResultProcess(role, result, otherChosenHeroInfo, ((result == 0) && !role.bfirstInLine && ArenaProcessManager.Instance.HasAnyFlag(role.allMySelectedHeroFlag))));
        }
    }

    /// <summary>
    /// Mirrors OnChooseHeroResult's common steps, with message 127 as the first-select notice and
    /// its own sound, then updates the artifact widgets of the matching side.
    /// </summary>
    void OnChooseArtifactResult(ArenaProcessManager.Role role, ArtifactInfo artifactInfo)
    {
        if ((this.mTimeoutAudio != null))
        {
            this.mTimeoutAudio.stop();
            this.mTimeoutAudio = null;
        }

        if (role.bfirstInLine && ArenaProcessManager.Instance.bFirstSelect)
        {
            ArenaProcessManager.Instance.bFirstSelect = false;
            MsgCenter.ShowMessage(127);
        }
        bResendTimeout = false;
        MsgCenter.MsgDialog dialog = MsgCenter.Instance.topDialog;
        if ((dialog != null) && (dialog.btnResult != 181))
        {
            MsgCenter.Submit(dialog.btnResult);
        }
        if (mTransWeakNetwork.gameObject.activeSelf)
        {
            mTransWeakNetwork.gameObject.SetActive(false);
        }

        //播放音效
        AudioSystem.Instance.play(0xfa, null, AudioSystem.SwitchType.Fade);

        // The local branch reads role.mArtifact.mIcon without a check, so it requires the role's
        // artifact to be set by the time this result arrives.
        if ((role.bfirstInLine))
        {
            bToucun = false;
            bMoreResendMsg = false;
            if (mMyArtifactEffect != null)
            {
                mMyArtifactEffect.stop();
            }
            EffectManager.Instance.play(0x494, null, m_MyArtifactTarget.gameObject, null, null, 0);
            if (!m_MyArtifactRoot.gameObject.activeSelf)
            {
                m_MyArtifactRoot.gameObject.SetActive(true);
                m_Tip.gameObject.SetActive(false);
            }
            // After the icon is shown, the selector button is disabled and hidden, so the artifact
            // cannot be picked again in this window.
            GHelper.setSprite(m_SprMyArtifact, role.mArtifact.mIcon);
            m_BtnArtifactSel.isEnabled = false;
            m_BtnArtifactSel.gameObject.SetActive(false);
            m_BtnOk.gameObject.SetActive(false);

            ArenaProcessManager.Role enemy = ArenaProcessManager.Instance.enemy;
            if (ArenaProcessManager.Instance.HasAnyFlag(enemy.OnChooseArtifactFlag))
            {
                m_TxtHelp.text = Strings.LookUpDictionary(240278);
            }
            ChooseOver(false);
            m_MyForce.text = ForceOfRole(role).ToString();
        }
        else
        {
            // The enemy branch sets the icon only when an artifact is present, but it always plays
            // the landing effect and refreshes the enemy force.
            bShowDetailInfo = false;
            if (mHisArtifactEffect != null)
            {
                mHisArtifactEffect.stop();
            }
            EffectManager.Instance.play(0x494, null, m_HisArtifactTarget.gameObject, null, null, 0);
            if (!m_HisArtifactRoot.gameObject.activeSelf)
            {
                m_HisArtifactRoot.gameObject.SetActive(true);
            }
            if (role.mArtifact != null)
            {
                GHelper.setSprite(m_SprHisArtifact, role.mArtifact.mIcon); 
            }

            m_HisForce.text = ForceOfRole(role).ToString();
        }
    }

    /// <summary>
    /// Waits one frame before touching the slots. For the local side it reuses the head created on
    /// click, or creates one from the grid template named "hero" plus heroNid if none exists.
    /// </summary>
    IEnumerator ChooseHeroResultProcess(ArenaProcessManager.Role role, int result, ChsHeroInfo otherChosenHeroInfo, bool bShowCoverEffect)
    {
        yield return null;

        if ((role.bfirstInLine))
        {
            m_MyForce.text = ForceOfRole(role).ToString();
            if ((mMyHeroMask[result]))
            {
                mMyHeroMask[result].StopSinAnimation();
            }
            else
            {
                GameObject heroEnemy = ComponentToolkit.Instantiate(m_MyRoot[result], "hero" + otherChosenHeroInfo.heroNid, m_MyHeroItem.m_Head.gameObject);
                mMyHeroMask[result] = heroEnemy.GetComponent<ItemView>();
            }

            // Polls each frame until MainToolkit.CloseTo returns true for the head. It then resets
            // the scale from the enlarged waiting size to one, stops the slot's waiting effect and
            // plays the slot tween.
            while (true)
            {
                bool bPostion = MainToolkit.CloseTo(mMyHeroMask[result].transform, Vector3.zero, 0.4f, 1.0f);
                if ((bPostion))
                {
                    mMyHeroMask[result].transform.localScale = Vector3.one;
                    if (mMyHeroEffect[result] != null)
                    {
                        mMyHeroEffect[result].stop();
                        mMyHeroEffect[result] = null;
                    }
                    TweenCtrl tween = m_MyRoot[result].GetComponent<TweenCtrl>();
                    if ((bool)tween)
                    {
                        tween.Play(TweenCtrl.PlayMode.forward);
                    }
                    break;
                }
                yield return null;
            }
            yield return null;

            // Rebinds the head to the server's ChsHeroInfo, replacing the ActorData it showed
            // since the click.
            mMyHeroMask[result].SetHero(otherChosenHeroInfo, bShowCoverEffect);
            mMyHeroMask[result].gameObject.SetActive(true);
            // When slot 0 comes back with the all-selected flag, it waits one more frame and then
            // adopts the role's main hero index. It does not set bMainIsChanging, so the effect is
            // not moved from here.
            if (((result == 0) && ArenaProcessManager.Instance.HasAnyFlag(role.allMySelectedHeroFlag)))
            {
                yield return null;
                // mark select main hero
                mMyMainHeroIdx = role.mMyMainHero;
            }
        }
        else
        {
            // The enemy side gets a new head for each result, cloned from the local grid template
            // under the enemy slot, after its waiting effect is stopped.
            m_HisForce.text = ForceOfRole(role).ToString();
            if (mHisHeroEffect[result] != null)
            {
                mHisHeroEffect[result].stop();
                mHisHeroEffect[result] = null;
            }
            GameObject heroObj = ComponentToolkit.Instantiate(m_HisRoot[result], "hero" + otherChosenHeroInfo.heroNid, m_MyHeroItem.m_Head.gameObject);
            ItemView heroItem = heroObj.GetComponent<ItemView>();
            heroItem.SetHero(otherChosenHeroInfo, bShowCoverEffect);
            heroItem.gameObject.SetActive(true);
            TweenCtrl tween = m_HisRoot[result].GetComponent<TweenCtrl>();
            if ((bool)tween)
            {
                tween.Play(TweenCtrl.PlayMode.forward);
            }
        }
    }
    #endregion

    /// <summary>
    /// Unlike the result handlers, this submits any top dialog, including 181, and unlatches the
    /// watchdog. The main-hero phase is also entered from here when neither choosing nor cover is
    /// flagged.
    /// </summary>
    void OnChooseHeroBegin(ArenaProcessManager.Role role)
    {
        MsgCenter.MsgDialog dialog = MsgCenter.Instance.topDialog;
        if ((dialog != null))
        {
            MsgCenter.Submit(dialog.btnResult);
        }
        bResendTimeout = false;
        if (ArenaProcessManager.Instance.HasAnyFlag(role.OnCoverHeroFlag | role.OnChooseHeroFlag))
        {
            m_Timer.gameObject.SetActive(true);
            if ((role.bfirstInLine))
            {
                m_BtnOk.gameObject.SetActive(true);
                if (ArenaProcessManager.Instance.HasAnyFlag(role.OnCoverHeroFlag))
                {
                    // The show-hand button appears only in the cover phase, and only when
                    // HeroManager's mHerosList is not empty.
                    m_BtnShowHand.gameObject.SetActive((HeroManager.GetInstance().mHerosList.Count > 0));
                }

                // Waiting effects go on the slots about to be filled. Example: with 1 hero already
                // counted and 2 still needed, slots 1 and 2 get effects.
                int end = role.TotalHeroCount(false) + ArenaProcessManager.Instance.NeedPreChosenHeroCount(role);
                int i;
                for (i = role.TotalHeroCount(false); i < end; i++)
                {
                    mMyHeroEffect[i] = EffectManager.Instance.play(0x442, null, m_MyRoot[i].gameObject, null, null, 0);
                }
                // MyCoverHero is 1 in the cover phase and 0 otherwise. MyPreChosenCount equals the
                // count that sized the effect loop above.
                UIParamsPool.Instance.Declare("MyCoverHero", ArenaProcessManager.Instance.HasAnyFlag(role.OnCoverHeroFlag) ? 1 : 0);
                UIParamsPool.Instance.Declare("MyPreChosenCount", ArenaProcessManager.Instance.NeedPreChosenHeroCount(role));
                string text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240102), new object[0]);
                m_TxtHelp.text = text;
                TweenCtrl tween = m_TxtHelp.GetComponent<TweenCtrl>();
                if ((bool)tween)
                {
                    tween.Play(TweenCtrl.PlayMode.forward);
                }
            }
            else
            {
                int end = role.TotalHeroCount(false) + ArenaProcessManager.Instance.NeedPreChosenHeroCount(role);
                int i;
                for (i = role.TotalHeroCount(false); i < end; i++)
                {
                    mHisHeroEffect[i] = EffectManager.Instance.play(0x442, null, m_HisRoot[i].gameObject, null, null, 0);
                }

                // The enemy's phase shows the waiting text only when the local role has no
                // choosing or cover flag, so the player's own instructions are not overwritten.
                ArenaProcessManager.Role mine = ArenaProcessManager.Instance.mMyself;
                if (!ArenaProcessManager.Instance.HasAnyFlag(mine.OnCoverHeroFlag | mine.OnChooseHeroFlag))
                {
                    m_TxtHelp.text = Strings.LookUpDictionary(240105);
                    TweenCtrl tween = m_TxtHelp.GetComponent<TweenCtrl>();
                    if ((bool)tween)
                    {
                        tween.Play(TweenCtrl.PlayMode.forward);
                    }
                }
            }
        }
        else if (ArenaProcessManager.Instance.HasAnyFlag(role.OnChooseMainHeroFlag))
        {
            // Main-hero choosing is started only through this branch.
            OnChooseMainHeroBegin(role);
        }
    }

    /// <summary>
    /// Opens the artifact area of the matching side with a pending effect and an empty sprite, and
    /// submits any top dialog. For the local side the OK button is shown and the help text changes
    /// only when the artifact flag is set.
    /// </summary>
    void OnChooseArtifactBegin(ArenaProcessManager.Role role)
    {
        MsgCenter.MsgDialog dialog = MsgCenter.Instance.topDialog;
        if ((dialog != null))
        {
            MsgCenter.Submit(dialog.btnResult);
        }
        bResendTimeout = false;
        m_Timer.gameObject.SetActive(true);
        if ((role.bfirstInLine))
        {
            m_MyArtifactRoot.gameObject.SetActive(true);
            m_Tip.gameObject.SetActive(false);
            mMyArtifactEffect = EffectManager.Instance.play(0x493, null, m_MyArtifactTarget.gameObject, null, null, 0);
            m_SprMyArtifact.spriteName = "";
            m_BtnOk.gameObject.SetActive(true);
            if (ArenaProcessManager.Instance.HasAnyFlag(role.OnChooseArtifactFlag))
            {
                m_TxtHelp.text = Strings.LookUpDictionary(240277);
                TweenCtrl tween = m_TxtHelp.GetComponent<TweenCtrl>();
                if ((bool)tween)
                {
                    tween.Play(TweenCtrl.PlayMode.forward);
                }
            }
        }
        else
        {
            m_HisArtifactRoot.gameObject.SetActive(true);
            mHisArtifactEffect = EffectManager.Instance.play(0x493, null, m_HisArtifactTarget.gameObject, null, null, 0);
            m_SprHisArtifact.spriteName = "";
            m_TxtHelp.text = Strings.LookUpDictionary(240278);
            TweenCtrl tween = m_TxtHelp.GetComponent<TweenCtrl>();
            if ((bool)tween)
            {
                tween.Play(TweenCtrl.PlayMode.forward);
            }
        }
    }

    /// <summary>
    /// Switches between a confirm state and a choosing state. With true, the confirm effect on the
    /// OK button is created once and then toggled, and the confirm text replaces the help text.
    /// With false, this is reversed.
    /// </summary>
    void ChooseOver(bool isChoose)
    {
        if ((isChoose))
        {
            if (((mConfirmEffect == null)))
            {
                mConfirmEffect = EffectManager.Instance.play(0x455, null, m_BtnOk.gameObject, null, null, 0);
            }
            else
            {
                mConfirmEffect.setActive(true);
            }
            if (((bool)m_TxtHelp))
            {
                m_TxtHelp.gameObject.SetActive(false);
            }
            if (((bool)m_TxtConfrim))
            {
                m_TxtConfrim.gameObject.SetActive(true);
                TweenCtrl animate = m_TxtConfrim.GetComponent<TweenCtrl>();
                if ((bool)animate)
                {
                    animate.PlayForward();
                }
            }
        }
        else
        {
            if (((bool)m_TxtConfrim))
            {
                m_TxtConfrim.gameObject.SetActive(false);
            }
            if (((bool)m_TxtHelp))
            {
                m_TxtHelp.gameObject.SetActive(true);
            }
            if (((mConfirmEffect != null)))
            {
                mConfirmEffect.setActive(false);
            }
        }
    }
    /// <summary>
    /// Reads the clicked item from the grid's m_curComponent, not from go. It rejects the click
    /// with message 76 when no local role is choosing or covering, and with 77 on timer shortage.
    /// </summary>
    void OnHeroItemClick(GameObject go)
    {
        ArenaHeroListItem item2 = (m_MyHerosGrid.m_curComponent) as ArenaHeroListItem;
        if ((item2 == null))
        {
            return;
        }
        ArenaProcessManager.Role mine = ArenaProcessManager.Instance.mMyself;
        if ((mine == null) || !ArenaProcessManager.Instance.HasAnyFlag(mine.OnChooseHeroFlag | mine.OnCoverHeroFlag))
        {
            MsgCenter.ShowMessageIgnoreSame(76);
            return;
        }
        if ((mine.bIsTimerShortage))
        {
            MsgCenter.ShowMessageIgnoreSame(77);
            return;
        }
        ActorData heroData = item2.m_DataPet;
        if (mine.IsHeroChosen(heroData.mID, true))
        {
            // The slot index is read before DontChooseHero runs, because after that the hero is no
            // longer in the chosen list to look up.
            int idx = mine.HeroIndexInChosenList(heroData.mID, true);
            if (!mine.DontChooseHero(heroData))
            {
                MsgCenter.ShowMessageIgnoreSame(78);
            }
            else
            {
                AudioSystem.Instance.play(0x8a, null, AudioSystem.SwitchType.Fade);
                if (((bool)mMyHeroMask[idx]))
                {
                    mMyHeroMask[idx].gameObject.SetActive(false);
                }
                UpdateHeroStats();
                ChooseOver(false);
                m_MyForce.text = ForceOfRole(mine).ToString();
            }
        }
        else
        {
            // ChooseHero failing gives message 81. On success the new slot index decides which
            // head is created or rebound.
            if (!mine.ChooseHero(heroData))
            {
                MsgCenter.ShowMessageIgnoreSame(81);
            }
            else
            {
                int idx = mine.HeroIndexInChosenList(heroData.mID, true);
                // A head is created once per slot, enlarged to m_WaitHeroScale and wired to
                // OnHeroHeadClick with its collider enabled, so clicking it drops the hero. Later
                // picks for the slot only rebind it.
                if (!(bool)mMyHeroMask[idx])
                {
                    GameObject heroObj = ComponentToolkit.Instantiate(m_MyRoot[idx], "hero", item2.m_Head.gameObject);
                    mMyHeroMask[idx] = heroObj.GetComponent<ItemView>();
                    mMyHeroMask[idx].transform.localScale = m_WaitHeroScale;
                    ButtonAgent btnAgent2 = ButtonAgent.GetButtonAgent(heroObj);
                    btnAgent2.OnClickHandler = new UIEventListener.VoidDelegate(OnHeroHeadClick);
                    if ((bool)heroObj.GetComponent<Collider>())
                    {
                        heroObj.GetComponent<Collider>().enabled = true;
                    }
                }
                else
                {
                    mMyHeroMask[idx].SetHero(item2.m_DataPet, false);
                }
                AudioSystem.Instance.play(0x89, null, AudioSystem.SwitchType.Fade);
                mMyHeroMask[idx].gameObject.SetActive(true);
                mMyHeroMask[idx].StartSinAnimation(m_WaitSinRadiaus, m_WaitSinRadVelocity);
                UpdateHeroStats();

                // The confirm state is entered only when the role does not fight with a main hero.
                // Otherwise confirmation waits for the main-hero step.
                if (!mine.bFightMainHero)
                {
                    ChooseOver(true);
                }
                m_MyForce.text = ForceOfRole(mine).ToString();
            }
        }
    }


    /// <summary>
    /// Finds the slot whose head is the clicked object. The loop runs over m_MyRoot.Length, so that
    /// array must not be longer than mMyHeroMask's 4 entries. No phase check is made here;
    /// DontChooseHero alone decides.
    /// </summary>
    void OnHeroHeadClick(GameObject go)
    {
        int idx = -1;
        int i;
        for (i = 0; (i < m_MyRoot.Length); i++)
        {
            if ((bool)mMyHeroMask[i] && mMyHeroMask[i].gameObject == go)
            {
                idx = i;
                break;
            }
        }
        if (idx < 0)
        {
            return;
        }
        ArenaProcessManager.Role mine = ArenaProcessManager.Instance.mMyself;
        ActorData heroLine = mine.GetMyChosenHero(idx, true);
        if ((mine.DontChooseHero(heroLine)))
        {
            AudioSystem.Instance.play(0x8a, null, AudioSystem.SwitchType.Fade);
            mMyHeroMask[idx].gameObject.SetActive(false);
            UpdateHeroStats();
        }
    }
    /// <summary>
    /// Walks groupsize active grid items, skipping empty ones, and enables each hero according to
    /// the local role's IsHeroChoseable.
    /// </summary>
    void UpdateHeroStats()
    {
        ArenaHeroListItem item;
        int i;
        for (i = 0; (i < m_MyHerosGrid.groupsize); i++)
        {
            item = (m_MyHerosGrid.GetActiveItem(i)) as ArenaHeroListItem;
            if (!((bool)item) || (item.m_DataPet == null))
            {
                continue;
            }
            item.enableSelect = ArenaProcessManager.Instance.mMyself.IsHeroChoseable(item.m_DataPet);
        }
    }

    /// <summary>
    /// The artifact flag is checked first, so in the artifact phase OK sends the artifact.
    /// Otherwise it sends the hero choice in the main-hero phase or when the role has no main-hero
    /// fight, and shows 79 in the remaining case. Clearing bFirstSelect suppresses the first-select
    /// notice on the result.
    /// </summary>
    void BtnOk_Click(GameObject go)
    {
        ArenaProcessManager.Role mine = ArenaProcessManager.Instance.mMyself;
        if ((ArenaProcessManager.Instance.HasAnyFlag(mine.OnChooseArtifactFlag)))
        {
            AudioSystem.Instance.play(0x8b, null, AudioSystem.SwitchType.Fade);
            ArenaProcessManager.Instance.bFirstSelect = false;
            mine.SendChosenArtifact();
        }
        else if ((ArenaProcessManager.Instance.HasAnyFlag(mine.OnChooseMainHeroFlag))
            || (!mine.bFightMainHero))
        {
            AudioSystem.Instance.play(0x8b, null, AudioSystem.SwitchType.Fade);
            ArenaProcessManager.Instance.bFirstSelect = false;
            mine.SendChosenHero();
            m_BtnShowHand.gameObject.SetActive(false);
        }
        else
        {
            // 主将未切换
            MsgCenter.ShowMessageIgnoreSame(79);
        }
    }

    /// <summary>
    /// Returns early while bToucun is set. Otherwise it shows the marker and marks a resend as
    /// tried, but resets socket 1's send state only while the watchdog is unlatched.
    /// </summary>
    void onMsgNoReponse(int mode)
    {
        if (bToucun)
        {
            return;
        }
        if (!mTransWeakNetwork.gameObject.activeSelf)
        {
            mTransWeakNetwork.gameObject.SetActive(true);
        }
        LogManager.GetInstance().LogError("try to resend msg");
        bMoreResendMsg = true;
        SocketObject socket = NetworkManager.NetworkInstance.GetSocketServer(1);
        if ((socket != null) && !bResendTimeout)
        {
            socket.ResetSendState();
        }
    }

    /// <summary>
    /// ShowHand(1) must succeed. On success, every head shown in the slots is hidden and the button
    /// is removed. On failure, message 80 is shown.
    /// </summary>
    void BtnShowHand_Click(GameObject go)
    {
        // show hand
        ArenaProcessManager.Role mine = ArenaProcessManager.Instance.mMyself;
        if (((mine != null) && (mine.ShowHand(1))))
        {
            AudioSystem.Instance.play(0x8b, null, AudioSystem.SwitchType.Fade);
            AudioSystem.Instance.play(0x7e, null, AudioSystem.SwitchType.Fade);

            int i = 0;
            for (; i < mMyHeroMask.Length; i++)
            {
                if ((bool)mMyHeroMask[i])
                {
                    mMyHeroMask[i].gameObject.SetActive(false);
                }
            }

            m_BtnShowHand.gameObject.SetActive(false);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(80);
        }
    }

    /// <summary>
    /// Enters the confirm state before leaving, then records the Arena chooser type in UIStat ahead
    /// of the forward jump to ArtifactChooseWindow.
    /// </summary>
    void BtnArtifactSel_Click(GameObject go)
    {
        ChooseOver(true);
        // 神器筛选
        ArtifactChooseWindow.ArtifactFilter();
        // 设候当前打开神器界面的类型
        UIStat.Instance.SetValue("ArtifactChooseWindow.ChooseType", ArtifactChooseWindow.ArtifactChoseType.Arena);
        mWinManager.JumpToWindow("ArtifactChooseWindow", WindowActor.JumpType.forward, this, null);
    }

    /// <summary>
    /// Only an enemy timeout is handled. The local role gets a fresh SelectTime, the server-sent
    /// flag is cleared, the label is refreshed, and the watchdog is re-armed for SelectTime + 3;
    /// with SelectTime 20 that is 23 seconds.
    /// </summary>
    void OnChooseHeroTimeOut(ArenaProcessManager.Role role)
    {
        if (!role.bfirstInLine)
        {
            LogManager.GetInstance().LogAssert("enemy choose hero timeout!");
            ArenaProcessManager.Instance.mMyself.mData.ResetTime(ArenaProcessManager.SelectTime);
            ArenaProcessManager.Instance.mMyself.mData.bServerHasSentTimeoutMsg = false;
            OnRoleTimerTick(ArenaProcessManager.Instance.mMyself);
            ArenaProcessManager.Instance.delayTime = ArenaProcessManager.SelectTime + 3;
            ArenaProcessManager.Instance.delayBeginTime = Time.realtimeSinceStartup;

            bResendTimeout = false;
            bShowDetailInfo = true;
        }
    }

    /// <summary>
    /// Same local extension as the hero timeout, applied when the enemy's artifact choice times
    /// out.
    /// </summary>
    void OnChooseArtifactTimeOut(ArenaProcessManager.Role role)
    {
        if (!role.bfirstInLine)
        {
            ArenaProcessManager.Instance.mMyself.mData.ResetTime(ArenaProcessManager.SelectTime);
            ArenaProcessManager.Instance.mMyself.mData.bServerHasSentTimeoutMsg = false;
            OnRoleTimerTick(ArenaProcessManager.Instance.mMyself);
            ArenaProcessManager.Instance.delayTime = ArenaProcessManager.SelectTime + 3;
            ArenaProcessManager.Instance.delayBeginTime = Time.realtimeSinceStartup;

            bResendTimeout = false;
            bShowDetailInfo = true;
        }
    }

    /// <summary>
    /// In the main-hero phase only the first min(TotalHeroCount, button count) buttons are matched.
    /// Example: 3 heroes and 4 buttons means button 3 is ignored.
    /// </summary>
    void BtnMainHero_Click(GameObject go)
    {
        ArenaProcessManager.Role mine = ArenaProcessManager.Instance.mMyself;
        if ((mine == null))
        {
            return;
        }

        if ((ArenaProcessManager.Instance.HasAnyFlag(mine.OnChooseMainHeroFlag)))
        {
            int totalCount = mine.TotalHeroCount(false);
            int needCount = Mathf.Min(totalCount, m_BtnMyMainHeros.Length);

            int mainOld = mMyMainHeroIdx;

            int i;
            for (i = 0; i < needCount; ++i)
            {
                if (m_BtnMyMainHeros[i].gameObject == go)
                {
                    mMyMainHeroIdx = i;
                    break;
                }
            }

            if (mMyMainHeroIdx >= 0)
            {
                // Sends a new main hero only on a real change. Example: with the role's main at 0
                // and the local index at 0, clicking slot 2 sends ChooseMainHero(2) and starts the
                // effect move, while clicking slot 0 again does nothing.
                if (mMyMainHeroIdx != mine.mMyMainHero || mainOld != mine.mMyMainHero)
                {
                    mine.ChooseMainHero(mMyMainHeroIdx);
                    bMainIsChanging = true;
                }
            }
        }
        else if ((ArenaProcessManager.Instance.HasAnyFlag(mine.OnChooseHeroFlag | mine.OnCoverHeroFlag)))
        {
            // In the choosing phase only buttons from TotalHeroCount upward are matched, which are
            // the pre-chosen slots that are not yet counted.
            int totalCount = mine.TotalHeroCount(false);
            int needCount = m_BtnMyMainHeros.Length;

            int heroIdx = -1;
            int i;
            for (i = totalCount; i < needCount; ++i)
            {
                if (m_BtnMyMainHeros[i].gameObject == go)
                {
                    heroIdx = i;
                    break;
                }
            }

            if (heroIdx == -1)
            {
                return;
            }

            ActorData heroLine = mine.GetMyChosenHero(heroIdx, true);
            if ((heroLine != null && mine.DontChooseHero(heroLine)))
            {
                AudioSystem.Instance.play(0x8a, null, AudioSystem.SwitchType.Fade);
                if (((bool)mMyHeroMask[heroIdx]))
                {
                    mMyHeroMask[heroIdx].gameObject.SetActive(false);
                }
                UpdateHeroStats();

                ChooseOver(false);
                m_MyForce.text = ForceOfRole(mine).ToString();
            }
        }
    }

    /// <summary>
    /// For the local role it hides the buttons and adopts the role's main index, moving the effect
    /// only when that index differs. It also stops the waiting effects on filled slots. For the
    /// enemy, result is its main slot.
    /// </summary>
    void OnChooseMainHeroResult(ArenaProcessManager.Role role, int result)
    {
        if ((role.bfirstInLine))
        {
            m_BtnOk.gameObject.SetActive(false);
            m_BtnShowHand.gameObject.SetActive(false);
            m_TxtHelp.text = "";
            // mark select main hero
            if (role.mMyMainHero != mMyMainHeroIdx)
            {
                mMyMainHeroIdx = role.mMyMainHero;
                bMainIsChanging = true;
            }
            int i;
            for (i = 0; i < role.TotalHeroCount(false); i++)
            {
                if (mMyHeroEffect[i] != null)
                {
                    mMyHeroEffect[i].stop();
                    mMyHeroEffect[i] = null;
                }
            }
        }
        else
        {
            // mark select main hero
            UpdateHisMainHeroEffect(result);
        }
    }

    /// <summary>
    /// Either side's give-up ends the window. The local role's gives message 83. The enemy's first
    /// submits 181 and then shows 82. Both stop the countdown sound, reopen chat and jump back.
    /// </summary>
    void OnRoleGiveUp(ArenaProcessManager.Role role)
    {
        if ((role.bfirstInLine))
        {
            MsgCenter.ShowMessage(83);
        }
        else
        {
            MsgCenter.Submit(181);
            MsgCenter.ShowMessage(82);
        }
        if ((mTimeoutAudio != null))
        {
            mTimeoutAudio.stop();
            mTimeoutAudio = null;
        }
        WindowManager.Instance.showWindow("ChatMiniWindow", true, "CT", null, null, false);
        mWinManager.JumpToWindow(null, WindowActor.JumpType.forback, this, null);
    }

    /// <summary>
    /// A cancelled room shows 341 and leaves the same way as a give-up.
    /// </summary>
    void OnCancelRoom(ArenaProcessManager.Role role)
    {
        MsgCenter.ShowMessage(341);
        if ((mTimeoutAudio != null))
        {
            mTimeoutAudio.stop();
            mTimeoutAudio = null;
        }
        WindowManager.Instance.showWindow("ChatMiniWindow", true, "CT", null, null, false);
        mWinManager.JumpToWindow(null, WindowActor.JumpType.forback, this, null);
    }

    #region battle ready
    /// <summary>
    /// Unlatches the watchdog and submits the top dialog unless its btnResult is 181. In a
    /// POINTRACE arena the confirmed line-up is saved.
    /// </summary>
    void OnReadyFight(ArenaProcessManager.Role role)
    {
        m_TxtHelp.text = Strings.LookUpDictionary(240106);
        TweenCtrl tween = m_TxtHelp.GetComponent<TweenCtrl>();
        if ((bool)tween)
        {
            tween.Play(TweenCtrl.PlayMode.forward);
        }
        MsgCenter.MsgDialog dialog = MsgCenter.Instance.topDialog;
        if ((dialog != null) && (dialog.btnResult != 181))
        {
            MsgCenter.Submit(dialog.btnResult);
        }
        bResendTimeout = false;
        if (ArenaSummaryWindow.aType == com.elvitix.mo.message.ArenaType.POINTRACE)
        {
            SaveArenaLineup();
        }
    }

    /// <summary>
    /// Stops both the countdown handle and the 0x88 source, blocks further timer writes, and
    /// submits any top dialog before starting the fight.
    /// </summary>
    void OnFightStart(ArenaProcessManager.Role role)
    {
        if ((mTimeoutAudio != null))
        {
            mTimeoutAudio.stop();
            mTimeoutAudio = null;
        }
        OnCloseThisWindow();
        mTimerEnabled = false;
        MsgCenter.MsgDialog dialog = MsgCenter.Instance.topDialog;
        if ((dialog != null))
        {
            MsgCenter.Submit(dialog.btnResult);
        }
        ArenaProcessManager.Instance.StartFight(false);
    }

    /// <summary>
    /// Saves heroNids in GetSortedArray order together with the artifact's mID as the arena
    /// line-up. This requires the local role's mArtifact to be set.
    /// </summary>
    void SaveArenaLineup()
    {
        // 保存阵型
        List<int> ids = new List<int>();
        List<ChsHeroInfo> lineup = ArenaProcessManager.Instance.mMyself.GetSortedArray();
        foreach (ChsHeroInfo current in lineup)
        {
            ids.Add(current.heroNid);
        }
        HeroToolkit.SetLineup(ids, ArenaProcessManager.Instance.mMyself.mArtifact.mID, LineupType.LINEUP_ARENA);
    }
    #endregion
}
