/*
 * Drives one ghost model inside the ghost window. It picks an animation state from the ghost's
 * data, steers the model toward anchor points held by that window, plays a sound or effect for
 * each ghost, and sends an operate request to the game server when the model is clicked.
 * SetGhostState starts each action and records it in mCurActionState, and Update then turns the
 * model each frame for the run and produce states until it arrives. Repeating timers and
 * animation-end callbacks lead back into SetGhostState or BackToIdle. mGhost must be assigned
 * through the ghost setter before Start runs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.mivoto.rs2.constant;
using UModule.GameEvent;
using com.elvitix.mo.message;
using UModule.Net;
using static AudioSystem;


public class GhostAI : MonoBehaviour
{
    /// <summary>
    /// The numbering puts ghost_shoucainu at 1, so baseId minus ghost_shoucainu gives a zero-based
    /// index into the window's modelMount and working_Point arrays. For example, ghost_kuanggong
    /// (3) maps to index 2.
    /// </summary>
    public enum GhostID
    {
        ghost_none,
        ghost_shoucainu,     // 收菜奴
        ghost_zhaohun,       // 照魂
        ghost_kuanggong,     // 矿工
        ghost_tiejiang,      // 铁匠
        max,
    }

    /// <summary>
    /// Stored as an int in mCurActionState, and Update branches on it. UpdateAnimState draws at
    /// random from the range ghost_idle through ghost_zashua, so the order of those first entries
    /// matters.
    /// </summary>
    public enum GhostStateType
    {
        ghost_anyState = 0,
        ghost_idle,                // 待机
        ghost_runLeft,             // 向左跑
        ghost_runRight,            // 向右跑
        ghost_zashua,              // 扎刷
        ghost_shengqi,             // 生气
        ghost_xiangshou,           // 享受
        ghost_weishi,              // 威示
        ghost_LevelUp,             // 升级
        ghost_produceDone,         // 产出完成 待领取
        ghost_dizzy,               // 眩晕
        ghost_produce,             // 生产；移动到某个点 进行生产
        ghost_produceAdd,          // 生产立即得到道具
        ghost_producing,           // 生产中（表演）
        max,
    }

    /// <summary>
    /// Callback run by WaitForAnimationEnd once the triggered clip has played through.
    /// </summary>
    public delegate void OnAnimationEnd();

    public static string[] mStaticClipStateName = new string[]
    {
        "Idle",
        "Idle01",
        "Idle02",
        "Idle03",       // 生产完成
        "Show",
        "Dizzy",
        "Xiangshou",
        "Shengqi",
        "Kuaile02",
        "Weishi",
        "Qishou",
        "Skill01",
        "Skill01a",
        "Skill02a",
        "Run",
    };
    public Transform mEffectFrom;
    public UILabel mTalkLale;
    public Transform mTalkUI;
    public Transform mUI;
    protected Audio m_soundHandler = null;
    /// <summary>
    /// Holds the current GhostStateType as an int. Update moves the model only for runLeft,
    /// runRight, produce and producing.
    /// </summary>
    private int mCurActionState;
    /// <summary>
    /// Distance to the current move target as measured on the last frame. If a later frame measures
    /// more than this, the model has overshot and the move ends.
    /// </summary>
    private float dis;
    /// <summary>
    /// Starts as the span between the left and right move points. SetGhostState raises it whenever
    /// a new target lies farther away, and a distance above it also ends a move.
    /// </summary>
    private float MaxDis;
    /// <summary>
    /// Latch that starts the Qishou production animation only once per arrival at the working
    /// point. Entering ghost_producing clears it.
    /// </summary>
    private bool m_TimeOverAndEnd_0;
    /// <summary>
    /// Resolved by window name when the component is created; every move target and working point
    /// is read from this window.
    /// </summary>
    private GhostWindow mWindowObj = WindowManager.Instance.findWindow("GhostWindow") as GhostWindow;

    Animator m__Animator = null;
    public Animator _Animator
    {
        get
        {
            // Unity's overloaded bool test also treats a destroyed component as missing, so the
            // getter fetches it again.
            if (!m__Animator)
            {
                m__Animator = GetComponent<Animator>();
            }
            return m__Animator;
        }
    }

    UIBox m__UIBox = null;
    public UIBox _UIBox
    {
        get
        {
            if (!m__UIBox)
            {
                m__UIBox = GetComponent<UIBox>();
            }
            return m__UIBox;
        }
    }

    ButtonAgent m__ButtonAgent = null;
    /// <summary>
    /// Another name for the same UIBox returned by _UIBox.
    /// </summary>
    public UIBox actorRange { get { return _UIBox; } }
    public ButtonAgent _ButtonAgent
    {
        get
        {
            if (!m__ButtonAgent)
            {
                m__ButtonAgent = GetComponent<ButtonAgent>();
            }
            return m__ButtonAgent;
        }
    }

    /// <summary>
    /// Read fresh from base layer 0 on every access, so callers always see the current frame's
    /// state.
    /// </summary>
    public AnimatorStateInfo stateinfo
    {
        get
        {
            return _Animator.GetCurrentAnimatorStateInfo(0);
        }
    }

    public GhostData.Ghost mGhost;
    /// <summary>
    /// Write-only; the class reads the ghost through mGhost.
    /// </summary>
    public GhostData.Ghost ghost
    {
        set
        {
            mGhost = value;
        }
    }
    private GhostAI.OnAnimationEnd m_DelayAction;
    /// <summary>
    /// Counts the angry clicks in Model_Click. The fourth click shows a different line and resets
    /// the count to 0.
    /// </summary>
    private int m_DelayActionCount = 0;// 当前对话的次数
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        CharacterController cc = GetComponent<CharacterController>();

        // 给模型 添加点击事件
        _ButtonAgent.onClick = Model_Click;

        // Seeds MaxDis with the left-to-right span before the first move is started.
        MaxDis = Vector3.Distance(mWindowObj.move_LeftPoint.transform.position, mWindowObj.move_RightPoint.transform.position);
        StartRandom();
    }

    /// <summary>
    /// For a summoned ghost (isNew), the starting state follows the status. Uplock gets idle plus a
    /// random action every 10 seconds, Producing gets produce plus a produce effect every 10
    /// seconds, and any other status shows produceDone. A ghost that is not new simply idles.
    /// </summary>
    public void StartRandom()
    {
        if (mGhost.isNew)
        {
            // 若为空闲状态下 随机播放
            if (mGhost != null && mGhost.status == GhostData.Ghost.State.Uplock)
            {
                SetGhostState(GhostStateType.ghost_idle);
                // The first call comes after 10 seconds and then repeats every 10 seconds until
                // OnDestroy cancels it.
                InvokeRepeating("UpdateAnimState", 10f, 10f);
            }
            else if (mGhost != null && mGhost.status == GhostData.Ghost.State.Producing)
            {
                SetGhostState(GhostStateType.ghost_produce);

                InvokeRepeating("UpdateAnimProduceState", 10f, 10f);
            }
            else
            {
                SetGhostState(GhostStateType.ghost_produceDone);
            }
        }
        else
        {
            if (mGhost != null)
            {
                SetGhostState(GhostStateType.ghost_idle);
            }
        }
    }

    /// <summary>
    /// Stops the ghost's current sound and cancels both repeating timers so they stop calling into
    /// this object.
    /// </summary>
    void OnDestroy()
    {
        if (m_soundHandler != null)
        {
            m_soundHandler.stop();
        }

        CancelInvoke("UpdateAnimState");
        CancelInvoke("UpdateAnimProduceState");
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the UI root (talk bubble and so on) on top of the model.
        mUI.position = this.transform.position;

        // A move ends when the model is within 0.1 of the target, farther than last frame's dis
        // (it passed the target), or farther than MaxDis. For example, with dis 2.0, a frame
        // measuring 2.3 calls BackToIdle. This method only turns the model and keeps the Run
        // trigger set; it does not change the position itself.
        if (mCurActionState == (int)GhostStateType.ghost_runRight) // 向右跑
        {
            // 是否到达右边
            if (Vector3.Distance(this.transform.position, mWindowObj.move_RightPoint.transform.position) < 0.1  // 是否到达右边
                    || Vector3.Distance(this.transform.position, mWindowObj.move_RightPoint.transform.position) > dis
                        || Vector3.Distance(this.transform.position, mWindowObj.move_RightPoint.transform.position) > MaxDis)  // 点击间隔过大 产生丢帧
            {
                BackToIdle();
            }
            else
            {
                AnimatorStateInfo state = stateinfo;
                // Sets the trigger only while the current base-layer state is not named "run", so
                // it is not re-fired on every frame of the run.
                if (!state.IsName("run"))
                {
                    _Animator.SetTrigger("Run");
                }
                this.transform.LookAt(mWindowObj.move_RightPoint.transform.position);
                // Stores this frame's distance so the next frame can tell whether the model is
                // still getting closer.
                dis = Vector3.Distance(this.transform.position, mWindowObj.move_RightPoint.transform.position);
            }
        }
        else if (mCurActionState == (int)GhostStateType.ghost_runLeft)  // 向左跑
        {
            // 是否到达左边
            if (Vector3.Distance(this.transform.position, mWindowObj.move_LeftPoint.transform.position) < 0.1  // 是否到达左边
                    || Vector3.Distance(this.transform.position, mWindowObj.move_LeftPoint.transform.position) > dis
                        || Vector3.Distance(this.transform.position, mWindowObj.move_LeftPoint.transform.position) > MaxDis) // 点击间隔过大 产生丢帧
            {
                BackToIdle();
            }
            else
            {
                AnimatorStateInfo state = stateinfo;
                if (!state.IsName("run"))
                {
                    _Animator.SetTrigger("Run");
                }
                this.transform.LookAt(mWindowObj.move_LeftPoint.transform.position);
                dis = Vector3.Distance(this.transform.position, mWindowObj.move_LeftPoint.transform.position);
            }
        }
        else if (mCurActionState == (int)GhostStateType.ghost_produce) // 向某个位置跑 进行生产
        {
            // The first leg of production heads for this ghost's modelMount point. On arrival the
            // state switches to ghost_producing, which heads on to the working_Point.
            if (Vector3.Distance(this.transform.position, mWindowObj.modelMount[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) < 0.1  // 是否到达目标点
                    || Vector3.Distance(this.transform.position, mWindowObj.modelMount[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) > dis
                        || Vector3.Distance(this.transform.position, mWindowObj.modelMount[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) > MaxDis) // 点击间隔过大 产生丢帧
            {
                // 切换到产出状态
                SetGhostState(GhostStateType.ghost_producing);
            }
            else
            {
                if (!stateinfo.IsName("run"))
                {
                    _Animator.SetTrigger("Run");
                }
                this.transform.LookAt(mWindowObj.modelMount[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position);
                dis = Vector3.Distance(this.transform.position, mWindowObj.modelMount[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position);
            }
        }
        else if (mCurActionState == (int)GhostStateType.ghost_producing && !m_TimeOverAndEnd_0) // 行走到生产点 站停
        {
            // The second leg targets the working_Point. On arrival it starts Qishou once, with the
            // rage or normal follow-up, and sets the latch so later frames skip this branch until
            // ghost_producing is entered again.
            if (Vector3.Distance(this.transform.position, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) < 0.1  // 是否到达目标点
                    || Vector3.Distance(this.transform.position, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) > dis
                        || Vector3.Distance(this.transform.position, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) > MaxDis) // 点击间隔过大 产生丢帧
            {
                // 播放产出
                if (mGhost.isRageState && !m_TimeOverAndEnd_0)//狂暴状态
                {
                    PlayAnimation("Qishou", BackToRageProduce);
                    m_TimeOverAndEnd_0 = true;
                }
                else if (!m_TimeOverAndEnd_0)
                {
                    PlayAnimation("Qishou", BackToProduce);
                    m_TimeOverAndEnd_0 = true;
                }
            }
            else
            {
                if (!stateinfo.IsName("run"))
                {
                    _Animator.SetTrigger("Run");
                }
                this.transform.LookAt(mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position);
                dis = Vector3.Distance(this.transform.position, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position);
            }
        }
    }

    /// <summary>
    /// Id 0 means no effect. Differs from OnPlayEffect only in passing gameObject instead of null
    /// as the first GameObject argument to EffectManager.play.
    /// </summary>
    public void OnCreateEffect(int id)
    {
        if (0 == id) return;

        Effect e = EffectManager.Instance.play(id, gameObject,
            gameObject, null, null, 0);
    }

    public void OnPlayEffect(int id)
    {
        if (0 == id) return;

        Effect e = EffectManager.Instance.play(id, null,
            gameObject, null, null, 0);
    }

    /// <summary>
    /// A click on a ghost that is not new shows message 6001. A click when lazyPoint has reached
    /// lazyMax plays the angry state and a talk line. Otherwise it sends an operate request for
    /// this ghost to the server.
    /// </summary>
    void Model_Click(GameObject go)
    {
        if (!mGhost.isNew)
        {// title:6001 message:精灵未召唤
            MsgCenter.ShowMessageIgnoreSame(6001);
            return;
        }
        if (mGhost.lazyPoint >= mGhost.lazyMax)  // 懒惰度已满 播放生气
        {
            DateTime time = DateTime.Now;
            SetGhostState(GhostStateType.ghost_shengqi);
            // The constant entry is read as three hour boundaries d0<d1<d2. Hours before d0 or
            // from d2 on pick talkText[0], hours in [d0,d1) pick [1], and hours in [d1,d2) pick
            // [2]. For example, with boundaries 6,12,18, a click at 20:00 shows talkText[0].
            int[] divisions = GHelper.toIntArray(TableManager.GetInstance().GetData<ConstDefinition>(184).Value);
            int[] talkText = { 120819, 120817, 120818 };
            if (time.Hour >= 0 && time.Hour < divisions[0] || time.Hour >= divisions[2])
            {
                mTalkLale.text = MainToolkit.LookUpDictionary(talkText[0]);
                m_DelayActionCount++;
            }
            if (time.Hour >= divisions[0] && time.Hour < divisions[1])
            {
                mTalkLale.text = MainToolkit.LookUpDictionary(talkText[1]);
                m_DelayActionCount++;
            } 
            else if (time.Hour >= divisions[1] && time.Hour < divisions[2])
            {
                mTalkLale.text = MainToolkit.LookUpDictionary(talkText[2]);
                m_DelayActionCount++;
            }
            // Each angry click adds one. On the fourth click the hour-based line is replaced by
            // text 120687 and the count starts again from 0.
            if (m_DelayActionCount >= 4)
            {
                mTalkLale.text = MainToolkit.LookUpDictionary(120687);
                m_DelayActionCount = 0;
            }
            TweenCtrl tween = mTalkUI.GetComponent<TweenCtrl>();
            if (null != tween)
            {
                // Plays the talk bubble's tween with a one-element array holding a default
                // PlayMode.
                tween.Play(new TweenCtrl.PlayMode[1]);
            }
            return;
        }
        // The request carries the ghost's baseId as index and operID 1, and is sent to the game
        // server under message 11504.
        CSOperateSprite oper = PacketDistributed.CreatePacket(MessageID.CSOperateSprite) as CSOperateSprite;
        oper.index = mGhost.baseId;
        oper.operID = 1;
        NetworkManager.Instance.SendToGameServer(11504, oper, 0);
    }

    /// <summary>
    /// 饥饿说的话
    /// </summary>
    public void HungryTalk()
    {
        // Speaks only while hp is below maxHP and starvingPoint is below starvingMax; otherwise
        // nothing is shown. A fresh System.Random picks one of the three text ids with equal
        // chance.
        if (mGhost.hp < mGhost.maxHP && mGhost.starvingPoint < mGhost.starvingMax)
        {
            int[] talkText = {120698, 120699, 120700 };
            System.Random rd = new System.Random();
            int num = rd.Next(0, talkText.Length);
            mTalkLale.text = MainToolkit.LookUpDictionary(talkText[num]);
            TweenCtrl tween = mTalkUI.GetComponent<TweenCtrl>();
            if (null != tween)
            {
                tween.Play(new TweenCtrl.PlayMode[1]);
            }
        }
    }

    /// <summary>
    /// 不开心说的话
    /// </summary>
    public void UnhappyTalk()
    {
        // Speaks only for an Uplock ghost whose lazy and starving points are both below their
        // maxima. In any other case it falls back to HungryTalk, which may itself show nothing.
        if (mGhost.lazyPoint < mGhost.lazyMax && mGhost.starvingPoint < mGhost.starvingMax
            && mGhost.status == GhostData.Ghost.State.Uplock)
        {
            int[] talkText = {120802, 120803, 120804 };
            System.Random rd = new System.Random();
            int num = rd.Next(0, talkText.Length);
            mTalkLale.text = MainToolkit.LookUpDictionary(talkText[num]);
            TweenCtrl tween = mTalkUI.GetComponent<TweenCtrl>();
            if (null != tween)
            {
                tween.Play(new TweenCtrl.PlayMode[1]);
            }
        }
        else
        {
            HungryTalk();
        }
    }

    /// <summary>
    /// The trigger fires at once. The callback, when one is given, runs only after the following
    /// clip has finished.
    /// </summary>
    public void PlayAnimation(string ClipName, OnAnimationEnd action = null)
    {
        _Animator.SetTrigger(ClipName);
        if (null != action)
        {
            StartCoroutine(WaitForAnimationEnd(action));
        }
    }

    /// <summary>
    /// Waits frame by frame until the animator reports a next state with a nonzero length, meaning
    /// a transition has begun. It then waits that clip length and calls action.
    /// </summary>
    IEnumerator WaitForAnimationEnd(OnAnimationEnd action)
    {
        float length = 0f;
        while (length == 0)
        {
            yield return null;
            length = _Animator.GetNextAnimatorStateInfo(0).length;
        }
        yield return new WaitForSeconds(length);
        action();
    }

    /// <summary>
    /// Starts the action for a state, then records that state in mCurActionState. The run cases
    /// return early without recording anything when the model is already within 0.1 of the target.
    /// </summary>
    public void SetGhostState(GhostStateType state)
    {
        switch (state)
        {
            case GhostStateType.ghost_idle:
                BackToIdle();
                break;
            // The run cases only prime dis and MaxDis; Update performs the turning and the Run
            // trigger on later frames.
            case GhostStateType.ghost_runLeft:            
                // 靠左跑
                if (Vector3.Distance(this.transform.position, mWindowObj.move_LeftPoint.transform.position) > 0.1f)  // 大于该值则赋值
                {
                    dis = Vector3.Distance(this.transform.position, mWindowObj.move_LeftPoint.transform.position);
                    // Raising MaxDis keeps a start point farther away than the left-right span
                    // from ending the run on its first frame.
                    MaxDis = dis > MaxDis ? dis : MaxDis;
                }
                else  // 否则直接退出 不做操作
                {
                    return;
                }
                break;
            case GhostStateType.ghost_runRight:
                // 靠右跑
                if (Vector3.Distance(this.transform.position, mWindowObj.move_RightPoint.transform.position) > 0.1f) // 大于该值则赋值
                {
                    dis = Vector3.Distance(this.transform.position, mWindowObj.move_RightPoint.transform.position);
                    MaxDis = dis > MaxDis ? dis : MaxDis;
                }
                else  // 否则直接退出 不做操作
                {
                    return;
                }
                break;
            case GhostStateType.ghost_zashua:
                PlayAnimation("Show", BackToIdle);
                break;
            // Stops any playing sound, then plays the angry sound that matches this ghost's baseId
            // before the Shengqi clip, which returns to idle.
            case GhostStateType.ghost_shengqi:
                {
                    if (m_soundHandler != null)
                    {
                        m_soundHandler.stop();
                    }
                    if (mGhost.baseId == (int)GhostID.ghost_shoucainu)
                    {
                        m_soundHandler = AudioSystem.AudioManager.Instance.play(40002, null, SwitchType.Fade);
                    }
                    else if (mGhost.baseId == (int)GhostID.ghost_zhaohun)
                    {
                        m_soundHandler = AudioSystem.AudioManager.Instance.play(40005, null, SwitchType.Fade);
                    }
                    else if (mGhost.baseId == (int)GhostID.ghost_kuanggong)
                    {
                        m_soundHandler = AudioSystem.AudioManager.Instance.play(40008, null, SwitchType.Fade);
                    }
                    else if (mGhost.baseId == (int)GhostID.ghost_tiejiang)
                    {
                        m_soundHandler = AudioSystem.AudioManager.Instance.play(40010, null, SwitchType.Fade);
                    }
                }
                PlayAnimation("Shengqi", BackToIdle);
                break;
            // Same pattern as ghost_shengqi, with a different sound for each ghost and the
            // Xiangshou clip.
            case GhostStateType.ghost_xiangshou:
                {
                    if (m_soundHandler != null)
                    {
                        m_soundHandler.stop();
                    }
                    if (mGhost.baseId == (int)GhostID.ghost_shoucainu)
                    {
                        m_soundHandler = AudioSystem.AudioManager.Instance.play(40001, null, SwitchType.Fade);
                    }
                    else if (mGhost.baseId == (int)GhostID.ghost_zhaohun)
                    {
                        m_soundHandler = AudioSystem.AudioManager.Instance.play(40004, null, SwitchType.Fade);
                    }
                    else if (mGhost.baseId == (int)GhostID.ghost_kuanggong)
                    {
                        m_soundHandler = AudioSystem.AudioManager.Instance.play(40007, null, SwitchType.Fade);
                    }
                    else if (mGhost.baseId == (int)GhostID.ghost_tiejiang)
                    {
                        m_soundHandler = AudioSystem.AudioManager.Instance.play(40009, null, SwitchType.Fade);
                    }
                }
                PlayAnimation("Xiangshou", BackToIdle);
                break;
            case GhostStateType.ghost_weishi:
                {
                    if (m_soundHandler != null)
                    {
                        m_soundHandler.stop();
                    }
                    m_soundHandler = AudioSystem.AudioManager.Instance.play(40011, null, SwitchType.Fade);
                }
                PlayAnimation("Weishi", BackToIdle);
                break;
            // Chains three steps: Weishi, then Kuaile02 through ToLevelUp, then BackToIdle.
            case GhostStateType.ghost_LevelUp:
                {
                    if (m_soundHandler != null)
                    {
                        m_soundHandler.stop();
                    }
                    m_soundHandler = AudioSystem.AudioManager.Instance.play(40011, null, SwitchType.Fade);
                }
                PlayAnimation("Weishi", ToLevelUp);
                break;
            // If the model already stands at the working point, Qishou starts right away. The
            // modelMount check that follows runs either way: when the model is away from the
            // mount, dis is primed so Update walks it there; otherwise the state moves on to
            // producing at once.
            case GhostStateType.ghost_produce:
                // 若已在工作点 则播放 否则 跑去生产点
                if (Vector3.Distance(this.transform.position, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) < 0.1f)
                {
                    if (mGhost.isRageState)//狂暴状态
                    {
                        PlayAnimation("Qishou", BackToRageProduce);
                    }
                    else
                    {
                        PlayAnimation("Qishou", BackToProduce);
                    }
                }
                if (Vector3.Distance(this.transform.position, mWindowObj.modelMount[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) > 0.1f)  // 大于该值则赋值
                {
                    dis = Vector3.Distance(this.transform.position, mWindowObj.modelMount[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position);
                    MaxDis = dis > MaxDis ? dis : MaxDis;
                }
                else  // 否则直接进入正在产出状态 
                {
                    SetGhostState(GhostStateType.ghost_producing);
                }
                break;
            case GhostStateType.ghost_producing:
                // Clears the latch so Update may start Qishou again when the model reaches the
                // working point.
                m_TimeOverAndEnd_0 = false;
                if (Vector3.Distance(this.transform.position, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position) > 0.1f)  // 大于该值则赋值
                {
                    dis = Vector3.Distance(this.transform.position, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position);
                    MaxDis = dis > MaxDis ? dis : MaxDis;
                }
                else  // 否则直接播放技能1
                {
                    Vector3 vec = this.gameObject.transform.position;
                    // Looks at a point 30 units toward negative z at the working point's height,
                    // so the model faces along negative z.
                    Vector3 w_pos = new Vector3(vec.x, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position.y, this.gameObject.transform.position.z - 30.0f);
                    this.transform.LookAt(w_pos);

                    // After facing, shoucainu turns 90 degrees and kuanggong -30 degrees about
                    // their local up axis; the other ghosts keep the plain facing.
                    if (mGhost.baseId == (int)GhostID.ghost_shoucainu || mGhost.baseId == (int)GhostID.ghost_kuanggong)  // 收菜奴、矿工 调整朝向
                    {
                        if(mGhost.baseId == (int)GhostID.ghost_shoucainu)
                            this.transform.Rotate(Vector3.up, 90f, Space.Self);
                        else
                                this.transform.Rotate(Vector3.up, -30f, Space.Self);
                    }
                    if (mGhost.isRageState)//狂暴状态
                    {
                        PlayAnimation("Qishou", BackToRageProduce);
                    }
                    else
                    {
                        PlayAnimation("Qishou", BackToProduce);
                    }
                }
                break;
            // Plays a produce effect chosen by baseId, and ghost_zhaohun gets none. Update has no
            // branch for this state, so the model stays where it is.
            case GhostStateType.ghost_produceAdd:
                if (mGhost.baseId == (int)GhostID.ghost_tiejiang)
                {
                    OnPlayEffect(601123);
                }
                else if (mGhost.baseId == (int)GhostID.ghost_kuanggong)
                {
                    OnPlayEffect(601124);
                }
                else if (mGhost.baseId == (int)GhostID.ghost_shoucainu)
                {
                    OnPlayEffect(601125);
                }
                break;
            // Stops the sound, faces negative z and shows the Idle03 clip that marks finished
            // output.
            case GhostStateType.ghost_produceDone:
                if (m_soundHandler != null)
                {
                    m_soundHandler.stop();
                }
                {
                    Vector3 vec = this.gameObject.transform.position;
                    Vector3 w_pos = new Vector3(vec.x, this.transform.position.y, this.gameObject.transform.position.z - 30.0f);
                    this.transform.LookAt(w_pos);
                }
                _Animator.SetTrigger("Idle03");
                break;
            case GhostStateType.ghost_dizzy:
                if (m_soundHandler != null)
                {
                    m_soundHandler.stop();
                }
                {
                    Vector3 vec = this.gameObject.transform.position;
                    Vector3 w_pos = new Vector3(vec.x, this.transform.position.y, this.gameObject.transform.position.z - 30.0f);
                    this.transform.LookAt(w_pos);
                }
                _Animator.SetTrigger("Dizzy");
                break;
        }
        mCurActionState = (int)state;
    }

    /// <summary>
    /// Faces negative z, then goes by status. Producing goes back to ghost_produce, ProduceFinish
    /// goes to ghost_produceDone, and any other status picks an idle clip by starvingPoint: 80 or
    /// more gives Idle01, 40 to 79 gives Idle, and below 40 gives Idle02. For example, 55 gives
    /// Idle.
    /// </summary>
    public void BackToIdle()
    {
        Vector3 vec = this.transform.position;
        Vector3 w_pos = new Vector3(vec.x, this.transform.position.y, this.transform.position.z - 30.0f);
        this.transform.LookAt(w_pos);

        if (mGhost.status == GhostData.Ghost.State.Producing)//如果工作状态则播放跑过去开始工作
        {
            SetGhostState(GhostStateType.ghost_produce);
        }
        else if (mGhost.status == GhostData.Ghost.State.ProduceFinish)//产出满了状态立马播放最后一个动作
        {
            SetGhostState(GhostStateType.ghost_produceDone);
        }
        else//空闲
        {
            if (mGhost.starvingPoint >= 80)
            {
                _Animator.SetTrigger("Idle01");
            }
            else if (mGhost.starvingPoint < 80 && mGhost.starvingPoint >= 40)
            {
                _Animator.SetTrigger("Idle");
            }
            else
            {
                _Animator.SetTrigger("Idle02");
            }
            mCurActionState = (int)GhostStateType.ghost_idle;
        }
    }

    /// <summary>
    /// Second step of the level-up chain, started after Weishi ends.
    /// </summary>
    public void ToLevelUp()
    {
        PlayAnimation("Kuaile02", BackToIdle);
    }

    /// <summary>
    /// Runs after Qishou has finished. It faces negative z at working-point height, plays a work
    /// sound for zhaohun, shoucainu or kuanggong (tiejiang gets none here), applies the same turns
    /// as ghost_producing and sets Skill01.
    /// </summary>
    public void BackToProduce()
    {
        if (m_soundHandler != null)
        {
            m_soundHandler.stop();
        }
        Vector3 vec = this.gameObject.transform.position;
        Vector3 w_pos = new Vector3(vec.x, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position.y, this.gameObject.transform.position.z - 30.0f);
        this.transform.LookAt(w_pos);
        if (mGhost.baseId == (int)GhostID.ghost_zhaohun)  // 照魂
        {
            m_soundHandler = AudioSystem.AudioManager.Instance.play(40006, null, SwitchType.Fade);
        }
        else if (mGhost.baseId == (int)GhostID.ghost_shoucainu || mGhost.baseId == (int)GhostID.ghost_kuanggong)  // 收菜奴、矿工 调整朝向
        {
            if (mGhost.baseId == (int)GhostID.ghost_shoucainu)
            {
                m_soundHandler = AudioSystem.AudioManager.Instance.play(40003, null, SwitchType.Fade);
                this.transform.Rotate(Vector3.up, 90f, Space.Self);
            }
            else
            {
                m_soundHandler = AudioSystem.AudioManager.Instance.play(276, null, SwitchType.Fade);
                this.transform.Rotate(Vector3.up, -30f, Space.Self);
            }
        }
        _Animator.SetTrigger("Skill01");
        mCurActionState = (int)GhostStateType.ghost_producing;
    }
    /// <summary>
    /// Same as BackToProduce except that it sets the Skill02 trigger for the rage state.
    /// </summary>
    public void BackToRageProduce()
    {
        if (m_soundHandler != null)
        {
            m_soundHandler.stop();
        }
        Vector3 vec = this.gameObject.transform.position;
        Vector3 w_pos = new Vector3(vec.x, mWindowObj.working_Point[mGhost.baseId - (int)GhostID.ghost_shoucainu].transform.position.y, this.gameObject.transform.position.z - 30.0f);
        this.transform.LookAt(w_pos);
        if (mGhost.baseId == (int)GhostID.ghost_zhaohun)  // 照魂
        {
            m_soundHandler = AudioSystem.AudioManager.Instance.play(40006, null, SwitchType.Fade);
        }
        else if (mGhost.baseId == (int)GhostID.ghost_shoucainu || mGhost.baseId == (int)GhostID.ghost_kuanggong)  // 收菜奴、矿工 调整朝向
        {
            if (mGhost.baseId == (int)GhostID.ghost_shoucainu)
            {
                m_soundHandler = AudioSystem.AudioManager.Instance.play(40003, null, SwitchType.Fade);
                this.transform.Rotate(Vector3.up, 90f, Space.Self);
            }
            else
            {
                m_soundHandler = AudioSystem.AudioManager.Instance.play(276, null, SwitchType.Fade);
                this.transform.Rotate(Vector3.up, -30f, Space.Self);
            }
        }
        _Animator.SetTrigger("Skill02");
        mCurActionState = (int)GhostStateType.ghost_producing;
    }

    /// <summary>
    /// Called every 10 seconds and acts only while the ghost is Uplock. Random.Next excludes its
    /// upper bound, hence the +1, so the pick is one of idle, runLeft, runRight or zashua. A pick
    /// equal to the current state is skipped.
    /// </summary>
    public void UpdateAnimState()
    {
        if (mGhost.status == GhostData.Ghost.State.Uplock)
        {
            System.Random rd = new System.Random();
            int num = rd.Next((int)GhostStateType.ghost_idle, (int)GhostStateType.ghost_zashua + 1);
            if (num != mCurActionState)
            {
                SetGhostState((GhostStateType)num);
            }
        }
    }

    /// <summary>
    /// Called every 10 seconds; while the ghost is Producing it plays the produce effect without
    /// changing movement.
    /// </summary>
    public void UpdateAnimProduceState()
    {
        if (mGhost.status == GhostData.Ghost.State.Producing)
        {
            SetGhostState(GhostStateType.ghost_produceAdd);
        }
    }
    /// <summary>
    /// Replaces whatever sound is playing with sound 277.
    /// </summary>
    void ForgeIron()
    {
        if (m_soundHandler != null)
        {
            m_soundHandler.stop();
        }
        m_soundHandler = AudioSystem.AudioManager.Instance.play(277, null, SwitchType.Fade);
    }
}
