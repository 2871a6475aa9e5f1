/*
 * Runs one battle fighter as a Unity component: it holds the fighter's ActorData and, per form
 * slot, a model, animator, nav agent, renderer, animation listener and ActorState, all filled by
 * InitActorResource. Each frame Update hides a replaced model and applies hit-stop and freeze. It
 * then counts down transform and summon timers, handles dizziness, turning and the attack
 * cooldown, and ticks equipment and extra skills. When the fighter is idle in a fight, Update
 * starts the next looped skill through PlayNextSkill. A skill use sets mCurSkillIndex, fills
 * hitTargets with DetectAttackTarget and re-arms counters with ResetHitCounter; hits arrive
 * through OnHitEventImp or effect arrival callbacks and pass through ProcessFirstHitEffect and
 * ProcessHitEvent into hurt, heal, summon or transform handling, ending in the target's BeHit,
 * ChangeHp and OnDie. Effects, equipment event delegates and summons are tracked in lists that
 * this class pauses, re-speeds, moves between forms and clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using System;

/// <summary>
/// Base for every fighter. Most per-fighter arrays hold two slots: slot 0 is the normal form and
/// slot 1 the transformed form. m_formIndex selects the active slot, so every m_formIndex-indexed access follows the
/// current form.
/// </summary>
public abstract class ActorDummy : MonoBehaviour
{
    /// <summary>
    /// Values double as indices into mDeadBreakEffectIds and mDeadStyleMaterial, and BeHit casts a hit animation id straight into
    /// this enum, so the order must stay in step with both arrays.
    /// </summary>
    protected enum DeadStyle
    {
        DEAD_TYPE_NORMAL,
        DEAD_TYPE_PHY,
        DEAD_TYPE_FIRE,
        DEAD_TYPE_LIGHT,
        DEAD_TYPE_NATRUE,
        DEAD_TYPE_DARK,
        DEAD_TYPE_ICE,
        None = -1
    }

    /// <summary>
    /// Ordered from no damage to heaviest. ProcessHurtEffect breaks the target when (int)damAmount
    /// &gt; 1, so Small, Middle and Huge interrupt and Little does not.
    /// </summary>
    protected enum HurtAmount
    {
        None,
        Little,
        Small,
        Middle,
        Huge
    };

    /// <summary>
    /// Handler type kept per event id in equipSkillDelegates. The float is the event's size: 1.0
    /// for counting events such as ATTACK, or a computed amount such as the lost-HP fraction for
    /// LOSE_HP or the MP actually gained for MP_RECOVERED.
    /// </summary>
    public delegate void EquipSkillDelegate(float val);

    /// <summary>
    /// Child path under the active model where floating numbers are anchored. Every showDamage call
    /// here resolves it with GHelper.getSubGameObjectByPath on the relevant dummyObject.
    /// </summary>
    private const string HeadBonePath = "Bip001 Head";

    /// <summary>
    /// Static caches shared by every fighter. GetDefaultShader and GetForegroundShader call
    /// Shader.Find only while the cached value is still null, so a successful lookup happens once
    /// per process.
    /// </summary>
    protected static Shader defaultShader;
    protected static Shader foregroundShader;
    /// <summary>
    /// Stats, HP/MP, skill tables and model data for this fighter. Every ActorData-typed property
    /// further down returns this same reference.
    /// </summary>
    protected ActorData mActorData;

    [NonSerialized]
    public Vector3 aqj = Vector3.zero;
    [NonSerialized]
    public float m_rebirthHpRate;
    [NonSerialized]
    public bool IsDead;
    [NonSerialized]
    public bool isDizzy;
    [NonSerialized]
    public bool m_isIdle = true;
    [NonSerialized]
    public bool ࢅ;
    [NonSerialized]
    public bool misMoving;
    [NonSerialized]
    public bool m_inDelayedHpChange;
    [NonSerialized]
    public bool aqm;

    /// <summary>
    /// These per-form arrays always have two slots. InitActorResource fills one index per call, and
    /// OnDestroy nulls both.
    /// </summary>
    protected GameObject[] m_models = new GameObject[2] { null, null};
    protected Animator[] animators = new Animator[2] {null, null};
    /// <summary>
    /// A slot can still be null after InitActorResource. ActorResourceDone retries the lookup, and
    /// ShowRenderObject falls back to searching the model's children.
    /// </summary>
    protected SkinnedMeshRenderer[] renderers = new SkinnedMeshRenderer[2] { null, null};
    /// <summary>
    /// Filled by BackupMaterial and written back by RecoverMaterial, one slot per form.
    /// </summary>
    protected Material[] m_backupMaterials = new Material[2] {null, null};
    /// <summary>
    /// InitActorResource disables each agent and turns off updatePosition. StartMove enables the
    /// active form's agent, and StopRunning, SetPosition and a failed StartMove disable it again.
    /// </summary>
    protected NavMeshAgent[] agents = new NavMeshAgent[2] {null, null};
    protected BuffPool m_buffPool;
    protected AIExtraEffect m_aiExtraEffect;
    /// <summary>
    /// While true, SetAnimatorSpeed returns at once, so the animator and effect speeds stay where
    /// they are. Hit-stop cannot zero the speed in this case.
    /// </summary>
    protected bool isSpeedLocked;
    protected bool mbCanEndingSkill;
    protected bool mbCanTransform;
    /// <summary>
    /// Remaining distance from the previous AgentStopping call. StartMove resets it to MaxValue so
    /// the first frame of a new path can never count as overshoot.
    /// </summary>
    protected float m_lastRemainingDistance = float.MaxValue;
    /// <summary>
    /// Buff id taken from buff 68's iParamB in CanReborn. Reborn applies it once and then resets it
    /// to 0, and 0 means nothing to apply.
    /// </summary>
    private int rebornBuffId;
    /// <summary>
    /// Added to each model by InitActorResource. ResetSkillEvents and ClearSkillEvents swap the
    /// active form's EventSource, which is how a skill's animation events are attached or dropped.
    /// </summary>
    protected AnimationListener[] m_animationListeners = new AnimationListener[2] { null, null};
    protected HeadInfo mHeadInfo;
    protected ActorState[] m_actorStates = new ActorState[2] { null, null};
    [NonSerialized]
    public ActorDummy lastAttacker;
    [NonSerialized]
    public ActorDummy m_hitTarget;
    [NonSerialized]
    public float zpos;
    /// <summary>
    /// Seconds until the next auto attack. Update lowers it by frame time scaled by animator speed,
    /// PlayNextSkill sets it to the hero's SPEED_, and arrival, SetPosition, SetNextSkill and
    /// Reborn zero it so an attack can start at once.
    /// </summary>
    protected float m_attackCooldown;
    protected bool[] m_hasLoadedAssets = new bool[2] {false, false};
    /// <summary>
    /// Skill index queued by SetNextSkill. PlayNextSkill uses it once instead of the loop entry and
    /// then resets it to -1, which means none is queued.
    /// </summary>
    protected int m_nextSkillIndex = -1;
    protected List<ElviTix.TableUtility.TableBuff> mBuffList = new List<ElviTix.TableUtility.TableBuff>();
    /// <summary>
    /// Refreshed by Update from CheckAttackDistance while the fighter is idle in a fight.
    /// CanUseSkill requires it, and StartMove clears it because the fighter is leaving.
    /// </summary>
    protected bool m_inAttackRange;
    /// <summary>
    /// Index into the active form's skill table. currentSkill reads through both this and
    /// m_formIndex, so changing either changes which SkillInfo every later call sees.
    /// </summary>
    protected int mCurSkillIndex;
    /// <summary>
    /// Position in the active form's m_SkillLoops row. PlayNextSkill reads and then advances it
    /// with wrap-around, and TransformFromTo resets it so the new form starts its loop from the
    /// beginning.
    /// </summary>
    protected int mCurActionIndex;
    /// <summary>
    /// Extra skills in flight. Update walks this list backwards, calling each entry's Update and
    /// removing the entries that return true, so removals do not skip the next entry.
    /// </summary>
    protected List<ExtraSkill> m_extraSkills = new List<ExtraSkill>();
    /// <summary>
    /// Animator speed used while a manual skill runs. PlayMannualSkill sets it from the skill
    /// weight and pile time, UpdateAnimatorSpeed applies it, and OnPerpareEndImp resets it to 1.
    /// </summary>
    protected float m_skillAnimSpeed = 1f;
    /// <summary>
    /// Summons created by ProcessSummonEffect. Entries can be dead or null, so GetSummonsCount and
    /// RemoveSummons test both before use.
    /// </summary>
    protected List<ActorDummy> m_summons = new List<ActorDummy>();
    /// <summary>
    /// Set on a summon to whether its table row has temporary equal to 1. RemoveSummons(false)
    /// removes only summons with this flag; passing true removes all of them.
    /// </summary>
    protected bool m_removableSummon = true;
    /// <summary>
    /// Form whose model Update deactivates on its next run. -1 means nothing is pending.
    /// </summary>
    protected int m_formToHide = -1;
    /// <summary>
    /// Effects this fighter owns. They are kept at its render layer and animator speed, paused and
    /// resumed with it, moved to the new model on a transform, and dropped when they report Stop.
    /// </summary>
    protected List<Effect> m_effects = new List<Effect> ();
    protected bool enableBackMove;
    protected bool misSkillMoving;
    protected float m_hitSyncFactor;
    /// <summary>
    /// Remaining hit-stop in milliseconds. PauseAnimator only ever raises it, and CheckPauseTime
    /// lowers it by whole milliseconds of frame time.
    /// </summary>
    protected int m_pauseTime;
    /// <summary>
    /// Set to 1 by Pause and to 0 by Resume. While it is positive, CheckPauseTime keeps the
    /// animator at speed 0 and skill sound paused.
    /// </summary>
    protected int m_freezeTime;
    /// <summary>
    /// One multicast handler per equipment event id. RegisterEquipSkillDelegate creates or combines
    /// entries, RemoveEquipmentSkill unhooks handlers and drops keys that become empty, and
    /// NotifyEquipSkillDelegate invokes them.
    /// </summary>
    Dictionary<int, EquipSkillDelegate> equipSkillDelegates = new Dictionary<int, EquipSkillDelegate>();

    [NonSerialized]
    public bool isRussian;
    [NonSerialized]
    public int ࢦ;

    /// <summary>
    /// Ticked every frame by Update. AddEquipmentSkill appends here without checking for
    /// duplicates, and RemoveEquipmentSkill takes entries out.
    /// </summary>
    private List<EquipmentSkill> equipmentSkills = new List<EquipmentSkill>();
    /// <summary>
    /// Sound handles of the running skill, returned by SEToolkit.PlayHeroSkillSE. Slot 0 is always
    /// paused and resumed, slot 1 only when all is passed, and SkillBreak stops every slot and sets
    /// the array to null.
    /// </summary>
    protected AudioSystem.Audio[] mCurPlayingSkillSE;
    /// <summary>
    /// Indexed by (int)mDeadStyle for the death break effect and its sound. Entry 0 matches the
    /// normal style, and CreateEffect skips id 0, so a normal death plays no break effect.
    /// </summary>
    protected int[] mDeadBreakEffectIds = new int[] {
        0,
        401041,
        401037,
        401040,
        401038,
        401039,
        401028
    };

    /// <summary>
    /// Material paths added on a styled death, indexed like mDeadBreakEffectIds. Entry 0 is empty, and
    /// AddRenderMaterial skips empty paths.
    /// </summary>
    protected string[] mDeadStyleMaterial = new string[] {
        string.Empty,
        "Game/DeadMat/dead_wuli",
        "Game/DeadMat/dead_fire",
        "Game/DeadMat/dead_guang",
        "Game/DeadMat/dead_ziran",
        "Game/DeadMat/dead_an",
        "Game/DeadMat/dead_ice"
    };

    /// <summary>
    /// Volume of sound slot 0, saved by PauseSkillSE just before it mutes the source and restored
    /// by ResumeSkillSE.
    /// </summary>
    protected float m_skillSEVolume;
    /// <summary>
    /// The matching saved volume for sound slot 1, used only when PauseSkillSE and ResumeSkillSE
    /// are called with all set.
    /// </summary>
    protected float arc;

    protected int ࠄ;
    /// <summary>
    /// Set on a summon to the fighter that created it. ProcessHurtEffect heals this master by the
    /// summon's damage times mMasterHealFactor.
    /// </summary>
    protected ActorDummy m_master;
    /// <summary>
    /// Seconds a summon has left. CheckRestTime counts it down and asks the battle manager to
    /// remove this fighter when it reaches 0; a value of 0 or below never counts down.
    /// </summary>
    protected float m_summonLifeTime;
    /// <summary>
    /// Table row this summon was made from. RemoveSummons returns it for upgrades, and
    /// ProcessHitEvent walks its upgrade chain.
    /// </summary>
    protected SkillSummon m_summonData;
    /// <summary>
    /// SkillIDBase of the skill that created this summon. ProcessHitEvent rebuilds a SkillInfo from
    /// it to run the summon effect again.
    /// </summary>
    protected int m_summonSkillId;

    /// <summary>
    /// Written only by TransformFromTo and by the protected alias setters further down. Every
    /// per-form lookup in this class reads it.
    /// </summary>
    protected int m_formIndex;
    protected float m_transformTime;

    protected ParticleSystem[] skillEffects;

    /// <summary>
    /// Stays DEAD_TYPE_NORMAL unless BeHit sets it from the hit family on a kill during the pile.
    /// OnBreakEvent does nothing while it is normal.
    /// </summary>
    protected DeadStyle mDeadStyle;
    /// <summary>
    /// Set by OnBreakEvent. Once the pause started by that event has run out, CheckPauseTime stops
    /// skill sound, hides the model, plays the break effect and clears the flag.
    /// </summary>
    protected bool mbShowBreak;

    /// <summary>
    /// Callback passed to StartMove. StopRunning calls it once and clears it, and a failed
    /// StartMove never stores it.
    /// </summary>
    private OnAnimationEnd onMoveEnd;

    // The names PetDummy and HeroDummy use for the fields above.
    protected List<ExtraSkill> effects { get { return m_extraSkills; } }
    protected List<Effect> skillExtraEffectList { get { return m_effects; } }
    protected Vector3 targetPos { get { return aqj; } set { aqj = value; } }
    protected int hitGroundList { get { return mCurSkillIndex; } }
    protected bool m_send_end_skill { get { return mbCanTransform; } set { mbCanTransform = value; } }

    protected static Shader GetDefaultShader()
    {
        if(null == defaultShader)
        {
            defaultShader = Shader.Find("JOshader/Mo_Charactor_Show");
        }
        return defaultShader;
    }

    protected static Shader GetForegroundShader()
    {
        if(null == foregroundShader)
        {
            foregroundShader = Shader.Find("JOshader/Mo_Charactor_Show_Foreground");
        }
        return foregroundShader;
    }

    /// <summary>
    /// All of the ActorData properties below return the same mActorData reference; only actorData
    /// and adata can replace it, so InitActorData is the usual way to set it.
    /// </summary>
    public ActorData actorData
    {
        get { return mActorData; }
        set { mActorData = value; }
    }
    public ActorData m_ActorData { get { return mActorData; } }
    public ActorData mActorInfo { get { return mActorData; } }
    public ActorData fightData { get { return mActorData; } }
    public ActorData _iCurActor { get { return mActorData; } }
    public ActorData adata { get { return mActorData; } set { mActorData = value; } }
    public ActorData _Data { get { return mActorData; } }
    public ActorData mData { get { return mActorData; } }
    public ActorData roleData { get { return mActorData; } }
    public ActorData m_csActorInfo { get { return mActorData; } }
    public ActorData moHeroInfo { get { return mActorData; } }
    public ActorData Data { get { return mActorData; } }
    public ActorData m_data { get { return mActorData; } }
    public ActorData attribute { get { return mActorData; } }
    public ActorData unitData { get { return mActorData; } }
    public ActorData skillMgr { get { return mActorData; } }
    public ActorData attr { get { return mActorData; } }
    public ActorData GetActorData() { return mActorData; }
    public ActorData cDataManageExt { get { return mActorData; } }
    public int m_typeProcess { get { return m_formIndex; } }

    /// <summary>
    /// Returns the array itself rather than a copy, so callers see and can change both form slots.
    /// </summary>
    public GameObject[] models
    {
        get { return m_models; }
    }
    public GameObject[] mSoldiers { get { return m_models; } }

    /// <summary>
    /// Model of the active form; it is null until InitActorResource fills that slot. Most position,
    /// facing, effect and damage-number code resolves through it, so it changes meaning after
    /// TransformFromTo.
    /// </summary>
    public GameObject dummyObject
    {
        get { return m_models[m_formIndex]; }
    }
    public GameObject m_actor { get { return dummyObject; } }
    public GameObject m_objActor { get { return dummyObject; } }
    public GameObject _pBody { get { return dummyObject; } }
    public GameObject m_TransformObj { get { return dummyObject; } }
    public GameObject m_MeshTransform { get { return dummyObject; } }
    public GameObject _iParentGameObject { get { return dummyObject; } }
    public GameObject Roll { get { return dummyObject; } }
    public Transform _savedActorRootTrans { get { return dummyObject.transform; } }

    /// <summary>
    /// Reads and writes the active model's world position, not this component's own transform. The
    /// models are children that move on their own, so the two positions can differ.
    /// </summary>
    public Vector3 Position
    {
        get { return m_models[m_formIndex].transform.position; }
        set { m_models[m_formIndex].transform.position = value; }
    }
    public Vector3 ActorPosition { get { return Position; } set { Position = value; } }
    /// <summary>
    /// Returns a reference to aqj, so callers can change the round-space position in place without
    /// going through a setter.
    /// </summary>
    public ref Vector3 localpos { get { return ref aqj; } }

    public Quaternion Quaternion
    {
        get { return m_models[m_formIndex].transform.rotation; }
        set { m_models[m_formIndex].transform.rotation = value; }
    }
    public Quaternion _base_rotation { get { return Quaternion; } set { Quaternion = value; } }

    /// <summary>
    /// Follows m_formIndex. After TransformFromTo it returns the other form's animator, whose speed
    /// has not yet been set, which UpdateAnimatorSpeed corrects on the next frame.
    /// </summary>
    public Animator currentAnimator
    {
        get { return animators[m_formIndex]; }
    }
    public Animator m_ActorAnimator { get { return currentAnimator; } }
    public Animator Animator { get { return currentAnimator; } }
    public Animator animatorActor { get { return currentAnimator; } }
    public Animator animCtrl { get { return currentAnimator; } }

    public ActorState State
    {
        get { return m_actorStates[m_formIndex]; }
    }
    public ActorState curActionState { get { return State; } }

    public bool[] hasLoadedAssets
    {
        get { return m_hasLoadedAssets; }
        set { m_hasLoadedAssets = value; }
    }
    public bool[] _aHasLoadedAssets { get { return m_hasLoadedAssets; } }

    public BuffPool buffPool
    {
        get { return m_buffPool; }
        set { m_buffPool = value;  }
    }
    public BuffPool oBuffPool { get { return m_buffPool; } }
    public BuffPool buffMgr { get { return m_buffPool; } }
    public BuffPool m_buffController { get { return m_buffPool; } }
    public BuffPool buffs { get { return m_buffPool; } }
    public BuffPool AttackAbility { get { return m_buffPool; } }
    public BuffPool cBuffManagerExt { get { return m_buffPool; } }

    public AIExtraEffect aiExtraEffect
    {
        get { return m_aiExtraEffect; }
    }

    public bool canEndingSkill
    {
        get { return mbCanEndingSkill; }
        set { mbCanEndingSkill = value; }
    }

    public bool canTransform
    {
        get { return mbCanTransform; }
        set { mbCanTransform = value; }
    }

    public HeadInfo headInfo
    {
        get { return mHeadInfo; }
    }
    public HeadInfo porkerManager { get { return mHeadInfo; } }
    public HeadInfo m_StatePackage { get { return mHeadInfo; } }
    public HeadInfo oBuffBar { get { return mHeadInfo; } }

    /// <summary>
    /// Write-only. It lets other code reset the auto-attack timer that Update counts down.
    /// </summary>
    public float attackCooldown
    {
        set { m_attackCooldown = value; }
    }

    public int currentSkillIndex
    {
        get { return mCurSkillIndex; }
    }

    /// <summary>
    /// The skill currently in play, taken from the active form's skill table at index mCurSkillIndex.
    /// </summary>
    public SkillInfo currentSkill
    {
        // The slot can hold null; PlayNextSkill and SetNextSkill check for that before using it.
        // Callers must also keep mCurSkillIndex within the active form's table.
        get { return mActorData.GetSkillInfo[m_formIndex][mCurSkillIndex]; }
    }
    public SkillInfo m_battle_order { get { return currentSkill; } }
    public SkillInfo AttackTargetList { get { return currentSkill; } }

    public bool backMoveEnabled
    {
        get { return enableBackMove; }
    }

    public bool isSkillMoving
    {
        get { return misSkillMoving; }
    }

    public int freezeTime
    {
        get { return m_freezeTime;  }
    }

    public List<TableBuff> buffList
    {
        get { return mBuffList; }
        set { mBuffList = value; }
    }

    /// <summary>
    /// Returns the first entry of the current skill's hitTargets, or null when that list is null or
    /// empty. The order is whatever DetectAttackTarget or the caller stored.
    /// </summary>
    public ActorDummy MainTarget
    {
        get {
            if (null != currentSkill.hitTargets && currentSkill.hitTargets.Count>0)
            {
                return currentSkill.hitTargets[0];
            }
            else
            {
                return null; 
            }
        }
    }
    public bool isControlled { get { return isDizzy; } }
    public bool m_forced_break_skill { get { return ࢅ; } set { ࢅ = value; } }
    public bool b_dead { get { return IsDead; } }
    public bool isDie { get { return IsDead; } }
    public bool m_IsDie { get { return IsDead; } }
    public bool mbIsDie { get { return IsDead; } set { IsDead = value; } }
    public bool isDead { get { return IsDead; } }
    public bool mb_alive { get { return !IsDead; } }
    public bool isHeroActor { get { return !IsMonster(); } }
    public bool isHero { get { return !IsMonster(); } }
    /// <summary>
    /// 1 for a monster and 0 for any other fighter, taken straight from IsMonster.
    /// </summary>
    public int Kind { get { return IsMonster() ? 1 : 0; } }
    public bool m_isPause { get { return IsPause(); } }
    /// <summary>
    /// Both forward to CanUseSkill, so they carry all of its checks, including the MP cost formula
    /// and buff bans.
    /// </summary>
    public bool isReadyUltimate { get { return CanUseSkill(SkillManager.ULTIMATESKILLINDEX); } }
    public bool isReadyExtra { get { return CanUseSkill(SkillManager.EXTRASKILLINDEX); } }
    public virtual bool IsSkillReady() { return CanUseSkill(SkillManager.ULTIMATESKILLINDEX); }

    //! 死亡动画播放中
    [NonSerialized]
    public bool m_isDieAnimating;
    public bool mIsDieForAnimation { get { return m_isDieAnimating; } }
    //! 破阵杀 (BeheadSystem) 状态
    [NonSerialized]
    public bool IsInBehead;
    [NonSerialized]
    public bool m_going_head;
    [NonSerialized]
    public bool m_attached_break;
    [NonSerialized]
    public bool m_skill_break;
    [NonSerialized]
    public bool m_with_h_item_trigger;
    [NonSerialized]
    public float m_life;
    [NonSerialized]
    public int m_enter_re_swing;
    [NonSerialized]
    public bool UsingSkill;
    //! 连击评价 (ComboData)
    [NonSerialized]
    public bool evaluate;
    [NonSerialized]
    public int evalMask;
    [NonSerialized]
    public int RebornCount;
    [NonSerialized]
    public bool IsIdle;
    [NonSerialized]
    public bool IsHit;
    // Values only callers name; nothing else holds them.
    public bool[] m_Flow = new bool[2];                     //! indexed by BattleFlow
    public List<SkillInfo> m_SkillCommandPool = new List<SkillInfo>();
    public List<SkillInfo> s_Battle_actionQueue { get { return m_SkillCommandPool; } }
    public int m_ActionType;
    public int m_ActiveType;                                //! 1: main
    public int ActionId;
    public bool notFire;
    public bool notAi;
    public bool isCanBuildNormal;
    public bool isCanBuildRare;
    public bool finish_show;
    public bool _iHpMpModified;
    public int mCallbackEffectID;                           //! effect played when a summon is removed
    public class EndDirection { public Vector3 value; }
    public EndDirection _iEndDirection = new EndDirection();
    public class BrainTreeTable { public int iLockedState; public int iEnableHardControl; }
    public class BrainTree { public BrainTreeTable tableObj = new BrainTreeTable(); }
    public BrainTree brainTreeObj = new BrainTree();
    public int dummyJob { get { return m_formIndex; } }
    public bool _canMove { get { return !isDizzy; } }

    /// <summary>
    /// Replaces a.hitTargets with a new search over both side lists, and once the battle is
    /// finished it leaves the old list alone. SkillType 3 searches with TargetType.NonePet, so pets
    /// are left out of that skill's targets.
    /// </summary>
    public void DetectAttackTarget(SkillInfo a)
    {
        if (BattleSceneManager.GetInstance().IsBattleFinished())
        {
            return;
        }
        if (a.mSkillData.SkillType == 3)
        {
            a.hitTargets = TargetDetector.FindMainTarget(this, GetFriendList(), GetEnemyList(), a.mSkillData.targetSelect, TargetType.NonePet);
        }
        else
        {
            a.hitTargets = TargetDetector.FindMainTarget(this, GetFriendList(), GetEnemyList(), a.mSkillData.targetSelect, TargetType.All);
        }
    }

    /// <summary>
    /// Subclasses supply the side lists used by targeting, buff spreading, death notices and
    /// auto-attack. Update still checks IsDead on each entry before auto-attacking.
    /// </summary>
    public abstract List<ActorDummy> GetEnemyList();
    
    public abstract List<ActorDummy> GetFriendList ();

    public abstract bool IsMonster ();

    /// <summary>
    /// Parses each comma-separated id with int.Parse, so an empty or non-numeric entry throws
    /// FormatException. Only type-13 buffs are added, all of them to this fighter; other types in
    /// the string are ignored.
    /// </summary>
    public void InitPassivitySkillBuffs(string buffIds)
    {
        string[] ids = buffIds.Split(',');
        foreach (var item in ids)
        {
            int buffId = int.Parse(item);
            TableBuff buff = TableManager.GetInstance().GetData<TableBuff>(buffId);
            if (buff.m_BuffType == 13)
            {
                m_buffPool.AddBuff(buff, this, null);
            }
        }
    }

    /// <summary>
    /// Target codes: 13 applies to self, -1 to the enemies matched by m_HeroTableID, -2 to the friends
    /// matched by m_HeroTableID. Any other code is ignored here.
    /// </summary>
    public void InitPassivitySkillBuffs()
    {
        for(int i = 0; i< mBuffList.Count; i++)
        {
            if (mBuffList[i].m_BuffType == 13)
            {
                m_buffPool.AddBuff(mBuffList[i], this, null);
            }
            else if(mBuffList[i].m_BuffType == -1)
            {
                List<ActorDummy> enemies = TargetDetector.FindTargetByID(GetEnemyList(), mBuffList[i].m_HeroTableID);
                for (int j = 0; j < enemies.Count; j++)
                {
                    enemies[j].buffPool.AddBuff(mBuffList[i], this, null);
                }
            }
            else if(mBuffList[i].m_BuffType == -2)
            {
                List<ActorDummy> friends = TargetDetector.FindTargetByID(GetFriendList(), mBuffList[i].m_HeroTableID);
                for (int j = 0; j < friends.Count; j++)
                {
                    friends[j].buffPool.AddBuff(mBuffList[i], this, null);
                }
            }
        }
    }

    /// <summary>
    /// Creates the extra skill and keeps it in m_extraSkills so Update drives it until its Update
    /// returns true. The returned object lets the caller adjust it, and the targets list is handed
    /// to ExtraSkill unchanged, null included.
    /// </summary>
    public ExtraSkill TriggerExtraSkill(int id, List<ActorDummy> targets)
    {
        ExtraSkill skill = new ExtraSkill(this, id, targets);
        m_extraSkills.Add(skill);
        return skill;
    }
    public ExtraSkill TriggerExtraSkill(int id)
    {
        return TriggerExtraSkill(id, null);
    }

    /// <summary>
    /// Drops every running extra skill without letting any of them finish.
    /// </summary>
    public void ClearExtraSkill()
    {
        m_extraSkills.Clear();
    }

    public int ࠔ
    {
        get { return ࠄ; }
    }

    public ActorDummy master
    {
        get { return m_master; }
    }

    /// <summary>
    /// Write-only. ProcessSummonEffect sets it from the summon table's lifeTime, and
    /// ProcessFirstHitEffect can replace it.
    /// </summary>
    public float summonLifeTime
    {
        set { m_summonLifeTime = value; }
    }

    public int FormIndex
    {
        get { return m_formIndex; }
    }
    // 子类 (HeroDummy, MonsterDummy, PVPArenaDummy) 使用的名字
    protected ActorState[] mActorState { get { return m_actorStates; } }
    protected ActorState[] states { get { return m_actorStates; } }
    /// <summary>
    /// These setters write m_formIndex directly. Unlike TransformFromTo, they switch every per-form
    /// lookup without activating the other model or moving effects.
    /// </summary>
    protected int m_transformIndex { get { return m_formIndex; } set { m_formIndex = value; } }
    protected int mCurActionAnim { get { return m_formIndex; } set { m_formIndex = value; } }
    protected int currentModel { get { return m_formIndex; } set { m_formIndex = value; } }
    protected bool m_canUseEndingSkill { get { return mbCanEndingSkill; } set { mbCanEndingSkill = value; } }
    protected bool enableEnding { get { return mbCanEndingSkill; } set { mbCanEndingSkill = value; } }
    protected bool enableTransform { get { return mbCanTransform; } set { mbCanTransform = value; } }
    protected GameObject[] mRoot { get { return m_models; } }
    protected Animator[] mAnimations { get { return animators; } }
    protected Animator mAnimator { get { return currentAnimator; } }
    protected ActorData _ActorData { get { return mActorData; } }
    protected ActorData ActorInfo { get { return mActorData; } }
    protected GameObject HeadEffect { get { return dummyObject; } }
    public Vector3 posWorld { get { return Position; } }
    protected AIExtraEffect effect2 { get { return m_aiExtraEffect; } set { m_aiExtraEffect = value; } }
    protected bool mbDizzy { get { return isDizzy; } set { isDizzy = value; } }
    protected HeadInfo mhpBar { get { return mHeadInfo; } set { mHeadInfo = value; } }
    protected HeadInfo mBuffState { get { return mHeadInfo; } }
    protected HeadInfo mShadowProject { get { return mHeadInfo; } }
    protected bool mbHitAnimationPlaying { get { return ࢅ; } set { ࢅ = value; } }
    protected List<ExtraSkill> mWaitForBatchList { get { return m_extraSkills; } }
    protected Vector3 misModelPosition { get { return aqj; } set { aqj = value; } }
    protected int mFadeState { get { return m_formToHide; } set { m_formToHide = value; } }
    protected SkillInfo mCachedSkillData { get { return currentSkill; } }
    protected int muSkillID { get { return mCurSkillIndex; } set { mCurSkillIndex = value; } }
    // PetDummy and SocialPlayerDummy use these names.
    protected NavMeshAgent[] mNavAgent { get { return agents; } }
    protected string[] mRenderMaterial { get { return mDeadStyleMaterial; } }
    protected DeadStyle mDeathType { get { return mDeadStyle; } set { mDeadStyle = value; } }
    protected bool mIsDead { get { return IsDead; } set { IsDead = value; } }
    protected AudioSystem.Audio[] mNextSkillSEID { get { return mCurPlayingSkillSE; } set { mCurPlayingSkillSE = value; } }
    protected SkillInfo mSkillSetInfo { get { return currentSkill; } }
    protected ActorState[] mAnimControl { get { return m_actorStates; } }
    [NonSerialized]
    public float mSummonTime;
    public int skillGroup { get { return m_formIndex; } }
    public int m_gear { get { return m_formIndex; } }
    public int curSkillLv { get { return m_formIndex; } }
    public int _iStance { get { return m_formIndex; } }

    /// <summary>
    /// Zeroes the remaining transform time. A transformed fighter then reverts in CheckRestTime on
    /// its next idle, unpaused frame outside the pile.
    /// </summary>
    public void ResetTransformState()
    {
        m_transformTime = 0f;
    }

    /// <summary>
    /// Puts the effect in m_effects and sets it to this fighter's layer and current animator speed,
    /// so it matches a fighter that is already slowed or frozen. A null effect is ignored.
    /// </summary>
    public void AddEffect(Effect ef)
    {
        if (null != ef)
        {
            m_effects.Add(ef);
            ef.setLayer(gameObject.layer);
            ef.SetPlaybackSpeed(currentAnimator.speed);
        }
    }

    /// <summary>
    /// Adds each entry with the same layer and speed set-up as the single overload; a null array is
    /// ignored.
    /// </summary>
    public void AddEffect(Effect[] effects)
    {
        if (null == effects)
        {
            return;
        }
        for (int i = 0; i < effects.Length;i++)
        {
            m_effects.Add (effects[i]);
            effects[i].setLayer(gameObject.layer);
            effects[i].SetPlaybackSpeed(currentAnimator.speed);
        }
    }

    /// <summary>
    /// 清理当前角色所有的特效
    /// </summary>
    public void RemoveAllEffect()
    {
        // Stops each tracked effect through EffectManager and then empties the list in one step,
        // instead of removing entries one at a time during the loop.
        for (int i = 0; i < m_effects.Count; i++)
        {
            EffectManager.Instance.stop(m_effects[i]);
        }
        m_effects.Clear();
    }

    /// <summary>
    /// Stops the effect even when it isn't in m_effects; List.Remove on a missing entry does
    /// nothing.
    /// </summary>
    public void RemoveEffect(Effect ef)
    {
        if (null != ef)
        {
            EffectManager.Instance.stop(ef);
            m_effects.Remove (ef);
        }
    }

    /// <summary>
    /// Removes only the first effect with this id. The loop breaks right after, because
    /// RemoveEffect shrinks the list being walked.
    /// </summary>
    public void RemoveEffect(int id)
    {
        for(int i = 0; i< m_effects.Count; i++)
        {
            if (m_effects[i].mEffectID == id)
            {
                RemoveEffect(m_effects[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first tracked effect with the id, or null when none matches.
    /// </summary>
    public Effect GetEffect(int id)
    {
        for (int i = 0; i < m_effects.Count; i++)
        {
            if (m_effects[i].mEffectID == id)
            {
                return m_effects[i];
            }
        }
        return null;
    }

    public bool HasEffect(int id)
    {
        for(int i = 0; i< m_effects.Count; i++)
        {
            if (m_effects[i].mEffectID == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Called by Pause when snap is true; ResumeEffects undoes it.
    /// </summary>
    public void PauseEffects()
    {
        for (int i = 0; i < m_effects.Count; i++)
        {
            m_effects[i].pause();
        }
    }

    public void ResumeEffects()
    {
        for (int i = 0; i < m_effects.Count; i++)
        {
            m_effects[i].resume();
        }
    }

    public void ShowEffects(bool show)
    {
        for (int i = 0; i < m_effects.Count; i++)
        {
            m_effects[i].show(show);
        }
    }
    /// <summary>
    /// Id 0 means no effect. AOE skills play at the centre point of all hit targets, and other
    /// skills play toward the target list. Arrival and stop events come back through
    /// OnEffectCallBack with skillinfo as user data, so an arriving projectile can land the hit.
    /// </summary>
    public virtual void OnCreateEffectImp(int id, SkillInfo skillinfo)
    {
        if (id == 0)
        {
            return;
        }
        if (SkillManager.IsAOESkill(skillinfo))
        {
            Vector3 centerPos = BattleSceneManager.GetInstance().GetCenterPos(skillinfo.hitTargets);
            AddEffect(EffectManager.Instance.play(id, dummyObject, centerPos,  OnEffectCallBack, skillinfo));
        }
        else
        {
            AddEffect(EffectManager.Instance.play(id, dummyObject, skillinfo.hitTargets, OnEffectCallBack, skillinfo));
        }
    }

    /// <summary>
    /// Plays from this fighter toward the current skill's targets with the current skill as user
    /// data, so an arriving effect runs a hit through OnEffectArriveCallBack.
    /// </summary>
    public void CreateEffect (int id)
    {
        if (id != 0)
        {
            AddEffect (EffectManager.Instance.play (id, dummyObject, this.currentSkill.hitTargets, OnEffectCallBack, this.currentSkill));
        }
    }
    
    /// <summary>
    /// Source and target are both this fighter's model, so the effect plays on itself.
    /// </summary>
    public void CreateEffectToMe (int id)
    {
        if (id != 0)
        {
            AddEffect (EffectManager.Instance.play (id, dummyObject, dummyObject , OnEffectCallBack, currentSkill));
        }
    }

    /// <summary>
    /// The effect is tracked by the target, so it follows the target's pause, speed and layer.
    /// Category-6 effects are tracked by both fighters.
    /// </summary>
    public void CreateEffectToMe(int id, ActorDummy target)
    {
        if (id != 0 && target != null)
        {
            Effect ef = EffectManager.Instance.play (id, dummyObject, target.dummyObject, OnEffectCallBack, currentSkill);
            target.AddEffect (ef);
            if (ef.mTableEffect.m_CategoryType == 6)
            {
                AddEffect (ef);
            }
        }
    }

    /// <summary>
    /// Uses the first child of this component's transform as both source and target, passes the
    /// pivot as an int mount index, and carries no user data, so arrival cannot trigger a hit.
    /// </summary>
    public void CreateEffectOnPoint(int id, GameDefines.PrivotPoint point)
    {
        if (id != 0)
        {
            Transform gameEntity = transform.GetChild(0);
            AddEffect(EffectManager.Instance.play(id, gameEntity.gameObject, gameEntity.gameObject, (int)point, OnEffectCallBack, null));
        }
    }

    /// <summary>
    /// null == this uses Unity's overloaded equality and is true once the component has been
    /// destroyed, so late callbacks are dropped. On arrival the healed fighter is found on the
    /// parent of the event object, then gets the amount stored in the QinQiongSkill and that
    /// skill's second effect.
    /// </summary>
    public void OnQinQiongCallback (Effect.EventType eventType, Effect ef, GameObject eventGO)
    {
        if(null == this)
        {
            return;
        }

        if (eventType == Effect.EventType.Arrive)
        {
            ActorDummy target = eventGO.transform.parent.GetComponent<ActorDummy> ();
            if (null == target)
            {
                return;
            }
            QinQiongSkill qinQiong = ef.mUserData as QinQiongSkill;
            target.ChangeHp (qinQiong.healAmount, DamageInfoManager.NumberLevel.Normal);
            target.CreateEffect (qinQiong.effect2);
        }
    }

    /// <summary>
    /// Routes effect events for this fighter; the same destroyed check drops callbacks that arrive
    /// after the component is gone.
    /// </summary>
    public virtual void OnEffectCallBack(Effect.EventType eventType, Effect ef, GameObject eventGO)
    {
        if (null == this)
        {
            return;
        }

        switch (eventType)
        {
            case Effect.EventType.Arrive:
                OnEffectArriveCallBack(ef, eventGO);
                break;
            case Effect.EventType.Stop:
                OnEffectStopCallBack(ef);
                break;
        }
    }

    /// <summary>
    /// Keeps m_effects from holding effects that have already finished.
    /// </summary>
    protected void OnEffectStopCallBack(Effect ef)
    {
        RemoveEffect(ef);
    }

    /// <summary>
    /// Missing or inactive event objects are ignored. Only effects whose user data is a SkillInfo
    /// land a hit, and the first-hit step runs before the hit so mFirstHit is still true when it is
    /// checked.
    /// </summary>
    protected void OnEffectArriveCallBack(Effect ef, GameObject eventGO)
    {
        if (null == eventGO || !eventGO.activeSelf)
        {
            return;
        }
        ActorDummy target = eventGO.transform.parent.GetComponent<ActorDummy> ();
        if (null == target)
        {
            return;
        }

        SkillInfo skillInfo = ef.mUserData as SkillInfo;
        if (null != skillInfo)
        {
            ProcessFirstHitEffect(skillInfo);
            ProcessHitEvent(target, skillInfo);
        }
    }

    /// <summary>
    /// Lower quality settings disable the higher-tier particle objects. Their entries are set to
    /// null rather than removed, so every later loop over skillEffects must check for null.
    /// </summary>
    public void InitStayEffect()
    {
        // The true argument includes particle systems on inactive children, so disabled-tier
        // objects are also found.
        skillEffects = gameObject.GetComponentsInChildren<ParticleSystem>(true);
        if (GConfig.sGameQuality == 0)
        {
            for (int i = 0; i < skillEffects.Length; i++)
            {
                if (skillEffects[i].gameObject.CompareTag("Quality 1") || skillEffects[i].gameObject.CompareTag("Quality 2"))
                {
                    skillEffects[i].gameObject.SetActive(false);
                    skillEffects[i] = null;
                }
            }
        }
        else if(GConfig.sGameQuality == 1)
        {
            for (int i = 0; i < skillEffects.Length; i++)
            {
                if (skillEffects[i].gameObject.CompareTag("Quality 2"))
                {
                    skillEffects[i].gameObject.SetActive(false);
                    skillEffects[i] = null;
                }
            }
        }
    }

    /// <summary>
    /// Adds the affix skills of each equipped item, then the set bonus when a set id is present.
    /// AddEquipmentSkill doesn't check for duplicates, so a second call adds every skill again.
    /// </summary>
    public void InitEquipmentsSkill()
    {
        for (int i = 0; i < mActorData.EquipsInBody.Length; i++)
        {
            if (mActorData.EquipsInBody[i] != null)
            {
                AddEquipmentSkill(mActorData.EquipsInBody[i].equipAttribute.affixModel);
            }
        }
        if (mActorData.mEquipSetId > 0)
        {
            AddSetSkill(mActorData.mEquipSetId, mActorData.mEquipSetCount, mActorData.mEquipSetSlotStep);
        }
    }

    /// <summary>
    /// Each call makes a new EquipmentSkill, even for a key already present, and Update ticks it
    /// every frame until RemoveEquipmentSkill takes it out.
    /// </summary>
    public EquipmentSkill AddEquipmentSkill(int key, int val = 0)
    {
        EquipmentSkill skill = new EquipmentSkill(this, key, val);
        equipmentSkills.Add(skill);
        return skill;
    }

    /// <summary>
    /// Undoes what the equipment skill registered: per-skill extra effects for event SKILL_EVENT, otherwise
    /// its delegate for the event.
    /// </summary>
    public void RemoveEquipmentSkill(EquipmentSkill skill)
    {
        if(null != skill.Table)
        {
            int eventId = skill.Table.act_condition;
            if(EquipmentSkill.SKILL_EVENT == eventId)
            {
                // Walks the normal-form table by index and, when bit 2 is set, reads the
                // transformed-form entry at the same index. Only learned skills whose category
                // matches class_filter are touched.
                for (int i = 0; i < actorData.GetSkillInfo[0].Length; i++)
                {
                    if (null != actorData.GetSkillInfo[0][i] && actorData.GetSkillInfo[0][i].mSkillLevel>0 &&  actorData.GetSkillInfo[0][i].mSkillData.skillCategory == skill.Table.class_filter)
                    {
                        // Bit 1 of para targets normal-form skills and bit 2 targets
                        // transformed-form skills at the same index.
                        if ((1 & skill.Table.para) != 0)
                        {
                            actorData.GetSkillInfo[0][i].RemoveExtraEffect(skill.Table.type);
                        }
                        if ((2 & skill.Table.para) != 0)
                        {
                            actorData.GetSkillInfo[1][i].RemoveExtraEffect(skill.Table.type);
                        }
                    }
                }
            }
            else if(equipSkillDelegates.ContainsKey(eventId))
            {
                // Delegate subtraction removes the last matching IncreaseData subscription. When
                // none remain, the key is dropped so NotifyEquipSkillDelegate finds nothing for
                // that event.
                equipSkillDelegates[eventId] -= skill.IncreaseData;

                if (equipSkillDelegates[eventId] == null)
                {
                    equipSkillDelegates.Remove(eventId);
                }
            }
        }
        // The skill leaves the list even when Table is null, so it stops being updated either way.
        equipmentSkills.Remove(skill);
    }

    /// <summary>
    /// equipSkills is comma-separated. Entries that fail to parse are skipped instead of throwing.
    /// </summary>
    protected void AddEquipmentSkill(AffixModel affix)
    {
        string[] eventIDs = affix.equipSkills.Split(',');
        for(int i = 0; i < eventIDs.Length; i++)
        {
            int evtId = 0;
            if (int.TryParse(eventIDs[i], out evtId))
            {
                AddEquipmentSkill(evtId, affix.skillLevel);
            }
        }
    }

    /// <summary>
    /// Set bonuses are tiered: two pieces add the Unset list, and three or more also add the Effect list.
    /// </summary>
    protected void AddSetSkill(int setid, int setEffect, int val)
    {
        // setEffect is the count of equipped set pieces: 3 adds both lists, 2 adds only Unset, and
        // 1 adds nothing. Every key gets the same val, and keys go through int.Parse, so a bad
        // entry throws.
        EquipmentSet data = TableManager.GetInstance().GetDataByKey(typeof(EquipmentSet), setid) as EquipmentSet;
        if (setEffect >= 2 && !Strings.IsEmpty(data.Unset))
        {
            string[] keys = data.Unset.Split(',');
            foreach (var key in keys)
            {
                int cKey = int.Parse(key);
                AddEquipmentSkill(cKey, val);
            }
        }
        if (setEffect >= 3 && !Strings.IsEmpty(data.Effect))
        {
            string[] keys = data.Effect.Split(',');
            foreach (var key in keys)
            {
                int cKey = int.Parse(key);
                AddEquipmentSkill(cKey, val);
            }
        }
    }

    /// <summary>
    /// Further registrations for one event chain into a multicast delegate that runs its handlers
    /// in registration order.
    /// </summary>
    public void RegisterEquipSkillDelegate(int evtId, EquipSkillDelegate eqp)
    {
        if (!equipSkillDelegates.ContainsKey(evtId))
        {
            equipSkillDelegates.Add(evtId, eqp);
        }
        else
        {
            equipSkillDelegates[evtId] += eqp;
        }
    }

    /// <summary>
    /// Does nothing during the Slash battle state or when no handler is registered for the event.
    /// </summary>
    public void NotifyEquipSkillDelegate(int eventId, float val)
    {
        if (BattleSceneManager.GetInstance()._battle_state_prop == BattleState.Slash)
        {
            return;
        }
        EquipSkillDelegate del = null;
        if (equipSkillDelegates.TryGetValue(eventId, out del))
        {
            del(val);
        }
    }

    /// <summary>
    /// breakTime is in milliseconds. It becomes the animator hit-stop directly and is multiplied by
    /// 1e-3 to give the camera shake time in seconds, so 500 gives a 0.5 s shake.
    /// </summary>
    public virtual void OnBreakEvent(int breakTime)
    {
        if (DeadStyle.DEAD_TYPE_NORMAL == mDeadStyle)
        {
            return;
        }
        mbShowBreak = true;
        PauseAnimator (breakTime);
        BattleCameraDummy.GetInstance().ShakeCamera(1.2f, 0.5f, breakTime * 1e-3f);
    }

    /// <summary>
    /// Loads the material asynchronously; OnAddMaterial appends it once it arrives.
    /// </summary>
    protected void AddRenderMaterial(string matpath)
    {
        if (string.IsNullOrEmpty(matpath))
        {
            return;
        }
        ResManager.Instance.loadAssetT<Material>(matpath, OnAddMaterial);
    }

    /// <summary>
    /// Appends the loaded material as an extra slot on the renderer that is active when the load
    /// completes. Renderer.materials returns a copy, so the array is grown and assigned back: with
    /// 2 materials the new one lands at index 2.
    /// </summary>
    protected void OnAddMaterial(UnityEngine.Object tempObject, System.Object param1 = null, System.Object param2 = null, System.Object param3 = null)
    {
        if (null == tempObject)
        {
            return;
        }
        Material finaleMat = tempObject as Material;
        Material[] allMats = renderers[m_formIndex].materials;
        int matLen = allMats.Length;
        Array.Resize(ref allMats, matLen + 1);
        allMats[matLen] = finaleMat;
        renderers[m_formIndex].materials = allMats;
    }
    /// <summary>
    /// Hides the model and its effects, then plays the break effect for mDeadStyle toward the
    /// current skill's targets.
    /// </summary>
    protected void CreateDeadBreakEffect()
    {
        ShowRenderObject(false);
        CreateEffect(mDeadBreakEffectIds[(int)mDeadStyle]);
    }

    /// <summary>
    /// Started from Start and keeps running for the life of the component. Each second, while the
    /// battle is in the Moving state and the fighter runs more than 5 units from its steering
    /// target, a draw of 0–99 below 10 fires Jump, which is a 10% chance.
    /// </summary>
    protected IEnumerator RandomJump()
    {
        yield return new WaitForSeconds(1);

        while(true)
        {
            if (BattleSceneManager.GetInstance()._battle_state_prop == BattleState.Moving)
            {
                if (m_actorStates[m_formIndex].IsState(ActorState.StateHash.hash_run))
                {
                    Vector3 delta = agents[m_formIndex].steeringTarget - dummyObject.transform.position;
                    float mag = delta.magnitude;
                    if (mag > 5)
                    {
                        int percent = UnityEngine.Random.Range (0, 100);
                        if (percent < 10)
                        {
                            animators[m_formIndex].SetTrigger ("Jump");
                        }
                    }
                }
            }

            yield return new WaitForSeconds (1);
        }
    }

    /// <summary>
    /// Acts only while the Run flag is set, so a second call does nothing and onMoveEnd runs at
    /// most once per move.
    /// </summary>
    public void StopRunning()
    {
        if (animators[m_formIndex].GetBool("Run"))
        {
            misMoving = false;
            animators[m_formIndex].SetBool ("Run", false);
            agents[m_formIndex].enabled = false;
            animators[m_formIndex].applyRootMotion = false;
            if(null != onMoveEnd)
            {
                onMoveEnd();
                onMoveEnd = null;
            }
        }
    }

    /// <summary>
    /// Waits until the triggered animation reports a length, then lerps from the old position to
    /// the target over that length. mbCanEndingSkill stays set afterwards, which stops UpdateOrientation from
    /// turning the fighter.
    /// </summary>
    public IEnumerator SmoothMoveToPosition(string trigger, Transform target)
    {
        Vector3 oldPos = Position;
        Quaternion = target.rotation;
        mbCanEndingSkill = true;
        animators[m_formIndex].SetTrigger (trigger);
        float delayTime = 0f;
        while (delayTime == 0f)
        {
            yield return null;
            delayTime = State.GetNextAnimationLength ();
        }

        float curTime = 0f;
        // curTime / delayTime passes 1 on the last frame, and Vector3.Lerp clamps t to 1, so the
        // fighter ends exactly on target.position.
        while (curTime < delayTime)
        {
            yield return null;
            curTime += Time.deltaTime;
            Position = Vector3.Lerp (oldPos, target.position , curTime / delayTime);
        }
        animators[m_formIndex].SetBool("Run", true);
    }

    /// <summary>
    /// Drops references so a destroyed fighter no longer holds models, animators or the data
    /// callback. It also closes the head bar and stops skill sounds through SkillBreak.
    /// </summary>
    void OnDestroy ()
    {
        if (null != mActorData)
        {
            // Clears the whole onDataChanged callback on the data object, not only this fighter's
            // handler.
            mActorData.onDataChanged = null;
        }
        if (null != mHeadInfo)
        {
            mHeadInfo.close ();
            mHeadInfo = null;
        }
        if (null != mBuffList)
        {
            mBuffList.Clear ();
        }
        if (null != m_extraSkills)
        {
            m_extraSkills.Clear ();
        }
        m_aiExtraEffect = null;
        m_buffPool = null;
        animators[0] = null;
        animators[1] = null;
        m_actorStates[0] = null;
        m_actorStates[1] = null;
        m_models [0] = null;
        m_models [1] = null;
        m_animationListeners[0] = null;
        m_animationListeners[1] = null;
        renderers[0] = null;
        renderers[1] = null;
        m_backupMaterials[0] = null;
        m_backupMaterials[1] = null;
        agents[0] = null;
        agents[1] = null;
        SkillBreak();
    }
    
    /// <summary>
    /// Waits one frame before tearing down, then clears buffs and leaves _originalHeroData. Destroy
    /// takes effect at the end of the frame, so the code after it still runs and re-shows a
    /// summonMonster linked through aiExtraEffect, playing its death or pausing it during the pile.
    /// </summary>
    protected virtual IEnumerator RemoveSelf()
    {
        yield return null;
        
        if (null != m_buffPool)
        {
            m_buffPool.Clear ();
            m_buffPool = null;
        }
        BattleSceneManager.GetInstance()._originalHeroData.Remove(this);

        Destroy (mHeadInfo.gameObject);
        Destroy (gameObject);

        if (null != aiExtraEffect && null != aiExtraEffect.summonMonster )
        {
            aiExtraEffect.summonMonster.gameObject.SetActive (true);
            if (aiExtraEffect.summonMonster.IsDead)
            {
                aiExtraEffect.summonMonster.currentAnimator.SetTrigger ("Die");
            }
            else if (BeheadSystem.GetInstance().IsEnterPile)
            {
                aiExtraEffect.summonMonster.Pause (true);
            }
        }
    }

    public void RemoveActor()
    {
        StartCoroutine(RemoveSelf());
    }
    /// <summary>
    /// Pets and other fighters read their zpos value from different BattlePerform tables, both
    /// indexed by Job.
    /// </summary>
    public void InitActorData(int id, int level, int quality)
    {
        mActorData = new ActorData(id, level, quality);
        if (mActorData.IsType(ActorType.Pet))
        {
            zpos = BattlePerform.tr[mActorData.mHeroData.Job];
        }
        else
        {
            zpos = BattlePerform.ActorZPosition[mActorData.mHeroData.Job];
        }
    }

    public void InitActorData(ActorData data)
    {
        mActorData = data;
        if (mActorData.IsType(ActorType.Pet))
        {
            zpos = BattlePerform.tr[mActorData.mHeroData.Job];
        }
        else
        {
            zpos = BattlePerform.ActorZPosition[mActorData.mHeroData.Job];
        }
        // Only this overload calls ResetSkillExtraEffect, on the data object it was given.
        mActorData.ResetSkillExtraEffect();
    }

    /// <summary>
    /// Called once per form index with that form's model. The buff pool is created on first use and
    /// shared by both forms. The model is parented under this component and given an
    /// AnimationListener, and root motion and navigation stay off until a move starts.
    /// </summary>
    public void InitActorResource(int Index, GameObject g)
    {
        if (null == m_buffPool)
        {
            m_buffPool = gameObject.AddComponent<BuffPool>();
            m_buffPool.oOwner = this;
        }
        m_models[Index] = g;
        m_models[Index].transform.parent = transform;
        m_animationListeners[Index] = m_models[Index].AddComponent<AnimationListener>();
        m_animationListeners[Index].SetActorDummy(this);
        animators[Index] = m_models[Index].GetComponent<Animator>();
        animators[Index].applyRootMotion = false;
        agents[Index] = m_models[Index].GetComponent<NavMeshAgent>();
        renderers[Index] = m_models[Index].GetComponentInChildren<SkinnedMeshRenderer>();
        // Applies the form's configured material (material0 or material1) to the new model.
        ReplaceRenderMaterial (Index);
        if (Index == 0)
        {
            m_models[Index].transform.localScale = mActorData.mModelData.PIC_SIZE * Vector3.one;
        }
        else
        {
            m_models[Index].transform.localScale = mActorData.mModelData.PIC_SIZE * Vector3.one;
        }
        // With updatePosition off the agent only plans the path; root motion, switched on by
        // StartMove, moves the model.
        agents[Index].updatePosition = false;
        agents[Index].enabled = false;
        m_actorStates[Index] = new ActorState(animators[Index], this);
    }

    /// <summary>
    /// Meant to be polled until it returns true. It returns false while a needed renderer is still
    /// missing; the transformed model is checked only for transformable actors and is deactivated
    /// once found, so only the normal form shows.
    /// </summary>
    public bool ActorResourceDone()
    {
        if(null == renderers[0])
        {
            renderers[0] = m_models[0].GetComponentInChildren<SkinnedMeshRenderer>();
            if (null == renderers[0])
            {
                return false;
            }
            ReplaceRenderMaterial (0);
        }
        if (actorData.ActorTransforable() && null == renderers[1])
        {
            renderers[1] = m_models[1].GetComponentInChildren<SkinnedMeshRenderer>();
            if (null == renderers[1])
            {
                return false;
            }
            m_models[1].SetActive(false);
            ReplaceRenderMaterial(1);
        }
        return true;
    }

    protected void ReplaceRenderMaterial(int index)
    {
        if (index == 0)
        {
            HeroToolkit.ReplaceRenderMaterial(m_models[0], mActorData.mModelData.material0);
        }
        else
        {
            HeroToolkit.ReplaceRenderMaterial(m_models[1], mActorData.mModelData.material1);
        }
    }

    /// <summary>
    /// Builds a scene-specific material name from the form's material path, an underscore and the
    /// loaded scene name, e.g. "hero_a" in scene "arena" gives "hero_a_arena". It loads that name
    /// synchronously, and on a miss logs a warning and keeps the current material.
    /// </summary>
    public void ReplaceRenderMaterialFile()
    {
        string matName = Application.loadedLevelName;
        if (m_formIndex == 0)
        {
            matName = mActorData.mModelData.material0 + "_" + matName;
        }
        else
        {
            matName = mActorData.mModelData.material1 + "_" + matName;
        }

        Material mat = ResManager.Instance.loadAssetSync<Material>(matName, ResManager.ResideType.None);
        if(null != mat)
        {
            renderers[m_formIndex].material = mat;
        }
        else
        {
            LogManager.GetInstance().LogWarning(m_models[m_formIndex].name + " 没有找到材质: "+matName, LogManager.ModuleFilter.Battle, this);
        }
    }

    /// <summary>
    /// Resets HP and MP in the data, then mirrors them to the head bar if it already exists.
    /// Otherwise OnHeadInfoLoadFinish fills the bar when it arrives.
    /// </summary>
    public void InitHpMpInfo()
    {
        mActorData.InitHpMpInfo ();
        if (null != mHeadInfo)
        {
            mHeadInfo.initBlood (mActorData.m_gainAppendCoefficients[2], (float)mActorData.mFightAttribute[0].hp / mActorData.m_gainAppendCoefficients[2], IsMonster(), mActorData.IsType(ActorType.Pet));
            mHeadInfo.CurBlood = mActorData.GetHp ();
            mHeadInfo.MaxMBlood = mActorData.mFightAttribute[0].max_mp;
            mHeadInfo.CurMBlood = mActorData.GetMp ();
        }
    }

    /// <summary>
    /// Positive num heals and negative num damages; 0 returns false at once with no number shown.
    /// The number type follows level and sign, and a nonzero behit (BeHit passes the attacker's
    /// form index) picks the Trans variants. Returns true only when this call kills the fighter.
    /// </summary>
    public virtual bool ChangeHp(float num, DamageInfoManager.NumberLevel level, int behit = 0)
    {
        if (num == 0)
            return false;

        // While any slash layer is active, every number is shown as critical regardless of the
        // level passed in.
        if (BeheadSystem.GetInstance().SlashLayer > 0)
        {
            level = DamageInfoManager.NumberLevel.Cri;
        }

        if (level== DamageInfoManager.NumberLevel.Normal)
        {
            if (num > 0)
            {
                // CeilToInt rounds the shown number up, so a heal of 12.1 shows as 13.
                DamageInfoManager.Instance.showDamage(
                    GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.Heal,
                    Mathf.CeilToInt(num)
                );
            } else if(num < 0)
            {
                if (behit == 0)
                {
                    DamageInfoManager.Instance.showDamage(
                        GHelper.getSubGameObjectByPath (dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.Normal,
                        Mathf.CeilToInt (-num)
                    );
                }
                else
                {
                    DamageInfoManager.Instance.showDamage(
                        GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.TransNormal,
                        Mathf.CeilToInt(-num)
                    );
                }
            }
        }
        else if(level== DamageInfoManager.NumberLevel.Cri)
        {
            if (num > 0)
            {
                DamageInfoManager.Instance.showDamage(
                    GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.CriHeal,
                    Mathf.CeilToInt(num)
                );
            } else if(num < 0)
            {
                if (behit == 0)
                {
                    DamageInfoManager.Instance.showDamage(
                        GHelper.getSubGameObjectByPath (dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.Cri,
                        Mathf.CeilToInt (-num)
                    );
                }
                else
                {
                    DamageInfoManager.Instance.showDamage(
                        GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.TransCri,
                        Mathf.CeilToInt(-num)
                    );
                }
            }
        }

        // LOSE_HP handlers get the loss as a fraction of max HP, before clamping: 150 damage on
        // 1000 max HP reports 0.15 even if only 40 HP was left.
        if (num < 0)
        {
            NotifyEquipSkillDelegate(EquipmentSkill.LOSE_HP, -num / mActorData.mFightAttribute[0].hp);
        }

        // HP is clamped to the range 0 to max: 40 HP with num -100 gives -60 and is stored as 0,
        // while 950 of 1000 with +100 is stored as 1000.
        float hp = (float)mActorData.GetHp() + num;
        if (hp < 0.0f)
        {
            hp = 0;
        }
        else if (hp > mActorData.mFightAttribute[0].hp)
        {
            hp = mActorData.mFightAttribute[0].hp;
        }
        mActorData.SetHp(hp);

        float hpMax = mActorData.mFightAttribute[0].hp;
        float rate = hp / hpMax;

        // Tutorial prompts for one hero id. The thresholds are tested from lowest upward and at
        // most one guide shows per call: a rate of 0.28 fails 0.2 and 0.25 and shows guide 207.
        if ( mActorData.mnHeroID == 90008 )
        {
            if( rate <= 0.2f )
            {
                GuideSystem.Instance.showGuide ( 209, true, null );
            }
            else if(rate <= 0.25f)
            {
                GuideSystem.Instance.showGuide ( 208, true, null );
            }
            else if(rate <= 0.3f)
            {
                GuideSystem.Instance.showGuide ( 207, true, null );
            }
            else if(rate <= 0.6f)
            {
                GuideSystem.Instance.showGuide ( 203, true, null );
            }
            else if(rate <= 0.8)
            {
                GuideSystem.Instance.showGuide ( 201, true, null );
            }
        }

        mActorData.notify (0);

        bool died = false;
        // OnDie runs only on the change to dead, so further damage to a dead fighter returns
        // false. notify(102) follows only when OnDie reports a death.
        if (hp <= 0.0f && !IsDead)
        {
            died = OnDie();
            if (died)
            {
                mActorData.notify (102);
            }
        }
        return died;
    }

    /// <summary>
    /// MP gains are dropped entirely while the buff pool disables recovery; losses still apply. The
    /// default level None shows no number.
    /// </summary>
    public void ChangeMp(float num, DamageInfoManager.NumberLevel mpRefreshStyle = DamageInfoManager.NumberLevel.None)
    {
        if (num == 0)
            return;
        if (num > 0 && buffPool.GetDisableMpRecover())
            return;
        if (mpRefreshStyle== DamageInfoManager.NumberLevel.Normal)
        {
            if (num > 0)
            {
                // Numbers are truncated by the int cast, so a gain of 2.9 shows as 2, and a loss
                // is shown with its minus sign.
                DamageInfoManager.Instance.showDamage(
                    GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.NormalHuiLan,
                    (int)num
                );
            } else
            {
                DamageInfoManager.Instance.showDamage(
                    GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.NormalShaoLan,
                    (int)num
                );
            }
        }
        else if(mpRefreshStyle== DamageInfoManager.NumberLevel.Cri)
        {
            if (num > 0)
            {
                DamageInfoManager.Instance.showDamage(
                    GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.BaoJiHuiLan,
                    (int)num
                );
            } else
            {
                DamageInfoManager.Instance.showDamage(
                    GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.BaoJiShaoLan,
                    (int)num
                );
            }
        }

        float oldMp = mActorData.GetMp ();
        mActorData.SetMp(oldMp + num);
        if (mActorData.GetMp() < 0.0f)
        {
            mActorData.SetMp(0);
        }
        if (mActorData.GetMp() > mActorData.mFightAttribute[0].max_mp)
        {
            mActorData.SetMp(mActorData.mFightAttribute[0].max_mp);
        }

        // MP_RECOVERED handlers get the amount actually gained after clamping: 95 of 100 plus 10
        // reports 5.
        if(mActorData.GetMp() - oldMp > 0.0f)
        {
            NotifyEquipSkillDelegate(EquipmentSkill.MP_RECOVERED, mActorData.GetMp() - oldMp);
        }
        mActorData.notify (0);

        // For monsters the head bar's warning effect shows above 60% of max MP: with max 100, 61
        // MP shows it and 60 hides it.
        if (null != mHeadInfo && IsMonster())
        {
            if(actorData.GetMp() > actorData.mFightAttribute[0].max_mp*0.6f)
            {
                if( !mHeadInfo.effect_warning.activeSelf )
                {
                    mHeadInfo.effect_warning.SetActive(true);
                }
            }
            else if(mHeadInfo.effect_warning.activeSelf)
            {
                mHeadInfo.effect_warning.SetActive(false);
            }
        }
    }

    /// <summary>
    /// On success the agent plans the path while Run and root motion move the model, and Update
    /// ends the move once AgentDone. If SetDestination fails, the fighter snaps to the target and
    /// reports ready at once, and oae is never stored or called.
    /// </summary>
    public virtual void StartMove(Vector3 targetpos, OnAnimationEnd oae)
    {
        agents[m_formIndex].enabled = true;
        if (agents[m_formIndex].SetDestination(targetpos))
        {
            m_inAttackRange = false;
            m_isIdle = false;
            misMoving = true;
            animators[m_formIndex].SetBool("Run", true);
            animators[m_formIndex].applyRootMotion = true;
            m_lastRemainingDistance = float.MaxValue;
            onMoveEnd = oae;
        }
        else
        {
            LogManager.GetInstance().LogError (this + " Can not set destination.");
            Position = targetpos;
            agents[m_formIndex].enabled = false;
            BattleSceneManager.GetInstance().OnHeroReadyFight(gameObject);
            FaceToNearestEnemy ();
            m_attackCooldown = 0f;
        }
    }

    public void StartMove(Vector3 targetpos)
    {
        StartMove(targetpos, null);
    }

    /// <summary>
    /// Gives the same end state as a finished move without calling onMoveEnd. The cooldown is
    /// zeroed so the next idle Update can attack at once.
    /// </summary>
    public void SetPosition(Vector3 targetpos)
    {
        Position = targetpos;
        misMoving = false;
        agents[m_formIndex].enabled = false;
        animators[m_formIndex].SetBool ("Run", false);
        animators[m_formIndex].applyRootMotion = false;
        FaceToNearestEnemy ();
        m_attackCooldown = 0f;
    }

    /// <summary>
    /// At quality 0 only the shader changes, with layer 11 picking the foreground shader, and
    /// object layers stay as they are. At other qualities every child object and tracked effect
    /// moves to layer ly. Exceptions are logged, not thrown.
    /// </summary>
    public void SetLayer(int ly)
    {
        try
        {
            if (GConfig.sGameQuality == 0)
            {
                if (ly == 11) //FOREGROUND_LAYER
                {
                    renderers[m_formIndex].material.shader = GetForegroundShader();
                } else
                {
                    renderers[m_formIndex].material.shader = GetDefaultShader();
                }
            }
            else
            {
                Transform[] gos = gameObject.GetComponentsInChildren<Transform>(true);
                for (int i = 0, to = gos.Length; i < to; i++)
                {
                    gos[i].gameObject.layer = ly;
                }
                for (int i = 0; i < m_effects.Count; i++)
                {
                    m_effects[i].setLayer(ly);
                }
            }
        }
        catch (Exception e)
        {
            LogManager.GetInstance().LogException(null, e, LogManager.ModuleFilter.Battle, this);
        }
    }

    /// <summary>
    /// Copies another fighter's look: at quality 0 its shader for the same form index, otherwise
    /// its layer. ProcessSummonEffect uses this so summons render like their creator.
    /// </summary>
    public void SetLayer(ActorDummy actor)
    {
        try
        {
            if (GConfig.sGameQuality == 0)
            {
                renderers[m_formIndex].material.shader = actor.renderers[m_formIndex].material.shader;
            }
            else
            {
                Transform[] gos = gameObject.GetComponentsInChildren<Transform>(true);
                for (int i = 0, to = gos.Length; i < to; i++)
                {
                    gos[i].gameObject.layer = actor.gameObject.layer;
                }
                for (int i = 0; i < m_effects.Count; i++)
                {
                    m_effects[i].setLayer(actor.gameObject.layer);
                }
            }
        }
        catch (Exception e)
        {
            LogManager.GetInstance().LogException(null, e, LogManager.ModuleFilter.Battle, this);
        }
    }

    /// <summary>
    /// Sets the freeze flag that CheckPauseTime turns into animator speed 0; effects pause only
    /// when snap is true. The flag doesn't count calls, so one Resume undoes any number of Pause
    /// calls.
    /// </summary>
    public void Pause(bool snap = true)
    {
        m_freezeTime = 1;
        if (snap)
        {
            PauseEffects ();
        }
    }

    /// <summary>
    /// Clears the freeze; the animator speed comes back on the next CheckPauseTime once no hit-stop
    /// remains.
    /// </summary>
    public void Resume(bool gogo = true)
    {
        m_freezeTime = 0;
        if (gogo)
        {
            ResumeEffects ();
        }
    }

    /// <summary>
    /// Falls back to every skinned renderer under the model when the cached renderer is missing.
    /// Entries of skillEffects nulled by InitStayEffect are skipped, and InitStayEffect must
    /// already have run.
    /// </summary>
    public void ShowRenderObject(bool render)
    {
        if(renderers[m_formIndex] == null)
        {
            if(null == dummyObject)
            {
                return;
            }
            SkinnedMeshRenderer[] temp = dummyObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            for(int i = 0, to = temp.Length; i < to; i++)
            {
                temp[i].enabled = render;
            }
        }else
        {
            renderers[m_formIndex].enabled = render;
        }
        for(int i = 0; i<skillEffects.Length; i++)
        {
            if (skillEffects[i] != null)
            {
                skillEffects[i].renderer.enabled = render;
            }
        }
        ShowEffects (render);
    }

    /// <summary>
    /// realSyncWithHit scales hit-stop for this call only. AOE skills re-detect their targets at
    /// the moment of the hit, and the loop stops early when ProcessHitEvent returns true, which
    /// only a successful transform does, since the form and current skill have then changed.
    /// </summary>
    public virtual void OnHitEventImp(SkillInfo skillinfo, float realSyncWithHit)
    {
        m_hitSyncFactor = realSyncWithHit;
        if (SkillManager.IsAOESkill(skillinfo))
        {
            DetectAttackTarget(skillinfo);
        }
        ProcessFirstHitEffect(skillinfo);
        for (int i = 0; i < skillinfo.hitTargets.Count; i++)
        {
            if (ProcessHitEvent(skillinfo.hitTargets[i], skillinfo))
            {
                break;
            }
        }
        m_hitSyncFactor = 0;
    }

    /// <summary>
    /// Fixes targets at the end of the preparation phase unless the skill picks targets at random,
    /// and freezes the fighter unless the pile is paused.
    /// </summary>
    public virtual void OnPerpareEndImp()
    {
        m_skillAnimSpeed = 1.0f;
        if (!BeheadSystem.GetInstance().IsPilePaused)
        {
            Pause (true);
        }
        if (!SkillManager.IsRandomTarget(currentSkill))
        {
            DetectAttackTarget(currentSkill);
        }
    }

    public virtual void OnHeroShowEnd()
    {
        if (BattleSceneManager.GetInstance().IsBeforeBattle())
        {
            BattleSceneManager.GetInstance().OnHeroShowEnd();
        }
        else if (BattleSceneManager.GetInstance()._battle_state_prop == BattleState.Fighting)
        {
            BattleSceneManager.GetInstance().ResumeActors();
        }
    }

    /// <summary>
    /// Fills the head bar as InitHpMpInfo does, plus name and owner. For each form i it then loads
    /// call effects under slot i of the ending-skill and transform-skill markers when that form has
    /// those skills; the prefab path is a fixed prefix plus the skill's callEffect.
    /// </summary>
    protected virtual void OnHeadInfoLoadFinish(HeadInfo obj)
    {
        mHeadInfo = obj;
        mHeadInfo.initBlood (mActorData.m_gainAppendCoefficients[2], (float)mActorData.mFightAttribute[0].hp / mActorData.m_gainAppendCoefficients[2], IsMonster(), mActorData.IsType(ActorType.Pet));
        mHeadInfo.CurBlood = mActorData.GetHp ();
        mHeadInfo.MaxMBlood = mActorData.mFightAttribute[0].max_mp;
        mHeadInfo.CurMBlood = mActorData.GetMp ();
        mHeadInfo.PlayerName = mActorData.mStrName;
        mHeadInfo.init(this);
        for (int i = 0; i < 2; i++)
        {
            if(null != mActorData.GetSkillInfo[i][SkillManager.ENDSKILL])
            {
                GameObject obje = ResManager.Instance.loadSync("Game/Effect/UI_skill_call_" + mActorData.GetSkillInfo[i][SkillManager.ENDSKILL].mSkillData.callEffect, ResManager.ResideType.None);
                if(null != obje)
                {
                    obje.transform.parent = mHeadInfo.effect_ending_skill [i].transform;
                    obje.transform.localPosition = Vector3.zero;
                    obje.transform.localScale = Vector3.one;
                }
            }
            if (mActorData.ActorTransforable() && null != mActorData.GetSkillInfo[i][SkillManager.TRANSFORM])
            {   
                GameObject obje = ResManager.Instance.loadSync("Game/Effect/UI_skill_call_" + mActorData.GetSkillInfo[i][SkillManager.TRANSFORM].mSkillData.callEffect, ResManager.ResideType.None);
                if(null != obje)
                {
                    obje.transform.parent = mHeadInfo.effect_trans_skill [i].transform;
                    obje.transform.localPosition = Vector3.zero;
                    obje.transform.localScale = Vector3.one;
                }
            }
        }
    }
    
    /// <summary>
    /// Runs only on the first hit of a skill use; ResetHitCounter sets mFirstHit, and ProcessHitEvent
    /// clears it.
    /// </summary>
    protected void ProcessFirstHitEffect(SkillInfo skill)
    {
        if(skill.mFirstHit)
        {
            NotifyEquipSkillDelegate(EquipmentSkill.CAST_SKILL, 1.0f);
            if(skill.mSkillData.skillCategory ==1)
            {
                NotifyEquipSkillDelegate(EquipmentSkill.CAST_SKILL1, 1.0f);
            }
            ProcessSkillBuff(skill);
            // Kills every pet found in MonsterManager's monster list by removing its whole current
            // HP with no number shown, then triggers the skill's extra effect 15.
            if(skill.mExtraEffect.mClearPets > 0)
            {
                List<ActorDummy> allPets = new List<ActorDummy>();
                List<ActorDummy> friends = MonsterManager.GetInstance().m_MonsterList;
                for(int i = 0, to = friends.Count; i< to; i++)
                {
                    if(null != friends[i] && friends[i].actorData.IsType(ActorType.Pet))
                    {
                        allPets.Add(friends[i]);
                    }
                }
                for(int i =0, to = allPets.Count; i<to; i++)
                {
                    allPets[i].ChangeHp(-(float)allPets[i].actorData.GetHp(), DamageInfoManager.NumberLevel.None);
                }
                skill.mExtraEffect.TriggerEffect(this, 15);
            }
            if(skill.mExtraEffect.launcherHpPct != 0)
            {
                // Self-damage as a fraction of current HP: launcherHpPct = 0.3 at 800 HP costs 240. At 1 or
                // more no number is shown.
                float num = mActorData.GetHp()*skill.mExtraEffect.launcherHpPct;
                if (skill.mExtraEffect.launcherHpPct >= 1.0f)
                {
                    StartCoroutine (DelayChangeHp (-num, 0, DamageInfoManager.NumberLevel.None));
                }
                else
                {
                    StartCoroutine (DelayChangeHp (-num, 0, DamageInfoManager.NumberLevel.Normal));
                }
                skill.mExtraEffect.TriggerEffect(this, 1);
            }
            for(int i = 0; i < skill.mExtraEffect.hpReturn.Count; i++)
            {
                // One heal per full step of missing HP: 45% missing with step 0.2 gives 2 steps,
                // so heal = 2 × max HP × y × heal factor.
                float curPerc = 1.0f - (float)mActorData.GetHp()/(float)mActorData.mFightAttribute[0].hp;
                int temp1 = Mathf.FloorToInt(curPerc / skill.mExtraEffect.hpReturn[i].x);
                float addOn = temp1 * (float)mActorData.mFightAttribute[0].hp * skill.mExtraEffect.hpReturn[i].y * actorData.GetActorHealed();
                BeHealed(addOn, DamageInfoManager.NumberLevel.Normal);
            }
            // A non-negative ShenNuitemScale replaces this fighter's summon life time, which
            // CheckRestTime then counts down.
            if (skill.mExtraEffect.ShenNuitemScale >= 0.0f)
            {
                m_summonLifeTime = skill.mExtraEffect.ShenNuitemScale;
            }
        }
    }

    /// <summary>
    /// Returns true only when a transform skill switched form, which tells OnHitEventImp to stop
    /// looping over targets. Errors are caught and logged, so one bad hit doesn't abort the rest.
    /// From the FightFeverTimer battle state onward no hit lands.
    /// </summary>
    protected bool ProcessHitEvent(ActorDummy target, SkillInfo skill)
    {
        try
        {
            if (BattleSceneManager.GetInstance()._battle_state_prop >= BattleState.FightFeverTimer)
            {
                return false;
            }
            // Dead targets are skipped unless the skill's targetSelect is 30.
            if (null == target || (target.IsDead && skill.mSkillData.targetSelect != 30))
            {
                return false;
            }
            // A dead caster may still hit only with its dead skill, and only if the skill's mSkillLevel is
            // nonzero.
            if(IsDead)
            {
                if(false == mActorData.HasSkill(SkillManager.DEADSKILL))
                {
                    return false;
                }
                if(0 == skill.mSkillLevel)
                {
                    return false;
                }
            }

            // This block runs once per target per skill use: GetHitCounter stays 0 for a target
            // until AddHitCounter runs at the end of this method.
            if (null != this && skill.GetHitCounter(target, this) == 0)
            {
                // Each entry applies when its buff is -1 or the target lacks the named buff.
                // Type-0 buffs go straight onto the target; other types are spread by
                // ProcessSkillBuff's own targeting, with the entry's effect shown on each
                // receiver.
                for (int i = 0; i < skill.mExtraEffect.enemyKillAddBuff.Count; i++)
                {
                    if (-1 == skill.mExtraEffect.enemyKillAddBuff[i].buff ||
                        !target.buffPool.HasBuff(skill.mExtraEffect.enemyKillAddBuff[i].buff, skill.mExtraEffect.enemyKillAddBuff[i].buff_id, skill.mExtraEffect.enemyKillAddBuff[i].para))
                    {
                        TableBuff buff = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), skill.mExtraEffect.enemyKillAddBuff[i].value) as TableBuff;
                        if (buff.m_BuffType == 0)
                        {
                            target.buffPool.AddBuff(skill.mExtraEffect.enemyKillAddBuff[i].value, this, currentSkill);
                            if (0 != skill.mExtraEffect.enemyKillAddBuff[i].effect)
                            {
                                target.CreateEffect(skill.mExtraEffect.enemyKillAddBuff[i].effect);
                            }
                        }
                        else
                        {
                            ProcessSkillBuff(buff, currentSkill, skill.mExtraEffect.enemyKillAddBuff[i].effect);
                        }
                        skill.mExtraEffect.TriggerEffect(this, 27);
                    }
                }

                ProcessSkillBuffToTarget (skill, target);
                // Friend-target buffs apply only when caster and target are on the same side by
                // IsMonster.
                if (skill.mExtraEffect.mFriendTargetBuffs.Count != 0 && IsMonster() == target.IsMonster())
                {
                    for(int i = 0, to = skill.mExtraEffect.mFriendTargetBuffs.Count; i < to; i++)
                    {
                        ProcessSkillBuffToTarget (skill.mExtraEffect.mFriendTargetBuffs [i], skill, target);
                    }
                }

                if (skill.mExtraEffect.mTargetCostMpDrain > 0)
                {
                    target.ChangeMp(-target.currentSkill.mSkillData.costEnergy * skill.mExtraEffect.mTargetCostMpDrain, DamageInfoManager.NumberLevel.Normal);
                    skill.mExtraEffect.TriggerEffect(this, 13);
                }
                if (skill.mExtraEffect.mClearTargetDebuffs > 0)
                {
                    if (target.buffPool.Clear(1, false) && isRussian && !IsMonster())
                    {
                        DataManager.Instance.comboData.addHeroEvaluate (ComboData.EvaluateType.DiJinQianHua, this);
                    }

                    skill.mExtraEffect.TriggerEffect(this, 10);
                }
                if(skill.mExtraEffect.mTargetMpChange > 0)
                {
                    target.ChangeMp(skill.mExtraEffect.mTargetMpChange, DamageInfoManager.NumberLevel.Normal);
                    target.CreateEffect(601093);
                    skill.mExtraEffect.TriggerEffect(this, 18);
                }else if(skill.mExtraEffect.mTargetMpChange < 0)
                {
                    target.ChangeMp(skill.mExtraEffect.mTargetMpChange, DamageInfoManager.NumberLevel.Normal);
                    target.CreateEffect(601020);
                    skill.mExtraEffect.TriggerEffect(this, 18);
                }
                // Walks the summon upgrade chain up to mSummonUpgradeCount steps, stopping at 0 or at an entry
                // that points to itself, then fires the summon's skill again.
                if(skill.mExtraEffect.mSummonUpgradeCount > 0 && GetSummonsCount() > 0)
                {
                    SkillSummon summonItem = m_summons[0].m_summonData;
                    for (int i = 0; i < skill.mExtraEffect.mSummonUpgradeCount; i++)
                    {
                        if (0 == summonItem.upgradeId || summonItem.upgradeId == summonItem.summonId)
                        {
                            break;
                        }
                        summonItem = TableManager.GetInstance().GetData<SkillSummon>(summonItem.upgradeId);
                    }
                    // A fresh level-1 SkillInfo carries the upgraded row as its effect data.
                    // ResetHitCounter sets the mFirstHit that ProcessSummonEffect requires, and
                    // upgrade false makes it use that row as given.
                    SkillInfo summonSkill = new SkillInfo(m_summons[0].m_summonSkillId, 1);
                    summonSkill.mEffectData = summonItem;
                    DetectAttackTarget(summonSkill);
                    ResetHitCounter(summonSkill);
                    ProcessSummonEffect(summonSkill, false);
                }
                if(skill.mExtraEffect.mCheckMaskBuff>0)
                {
                    buffPool.CheckMaskBuff();
                }
                if(null != skill.mExtraEffect.buffCountEffect)
                {
                    // For each stacked buff of the type on the target, the caster gains factor MP,
                    // and this skill's later damage to the target rises by cnt × factor_add
                    // through targetFactors; then the listed buffs are removed from the target.
                    int cnt = target.buffPool.GetBuffCountByType (skill.mExtraEffect.buffCountEffect.type);
                    if(cnt>0)
                    {
                        ChangeMp (skill.mExtraEffect.buffCountEffect.factor * cnt, DamageInfoManager.NumberLevel.Normal);
                        if (null == skill.mExtraEffect.buffCountEffect.targetFactors)
                        {
                            skill.mExtraEffect.buffCountEffect.targetFactors = new Dictionary<ActorDummy, float> ();
                        }
                        // Dictionary.Add throws on a key already present, so a second entry for
                        // the same target is caught by the outer handler and logged.
                        skill.mExtraEffect.buffCountEffect.targetFactors.Add (target, cnt * skill.mExtraEffect.buffCountEffect.factor_add);
                        int[] buffs = GHelper.toIntArray (skill.mExtraEffect.buffCountEffect.mRemoveBuffs);
                        for (int i = 0; i < buffs.Length; i++)
                        {
                            target.buffPool.Remove (buffs [i]);
                        }
                    }
                }
                if(skill.mExtraEffect.mHealByMp > 0)
                {
                    // Heal = target max HP × caster MP × mHealByMp, after which all caster MP is
                    // spent: 2000 max HP, 50 MP and 0.001 give a heal of 100.
                    float natureHeal = target.actorData.mFightAttribute[0].hp * (float)mActorData.GetMp() * skill.mExtraEffect.mHealByMp;
                    target.BeHealed (natureHeal, DamageInfoManager.NumberLevel.Normal);
                    ChangeMp (-(float)actorData.GetMp (), DamageInfoManager.NumberLevel.Normal);
                }
            }

            // The skill type decides the main effect; other types get only the per-target extras
            // above.
            switch ((SkillManager.SkillEffect)skill.mSkillData.SkillType)
            {
                case SkillManager.SkillEffect.Hurt:
                    ProcessHurtEffect(skill, target);
                    break;
                case SkillManager.SkillEffect.Heal:
                    ProcessHealEffect(skill, target);
                    break;
                case SkillManager.SkillEffect.Summon:
                    ProcessSummonEffect(skill, true);
                    break;
                case SkillManager.SkillEffect.Transform:
                    if (ProcessTransformEffect(skill))
                    {
                        return true;
                    }
                    break;
            }

            // Counted after the effect so ProcessHurtEffect sees hit index 0 on first contact.
            // Clearing mFirstHit makes first-hit effects and summons run once per use; a
            // successful transform returns before these lines.
            skill.AddHitCounter(target);
            skill.mFirstHit = false;
        }
        catch (Exception e)
        {
            LogManager.GetInstance().LogException(name + "--->" + target + " has error in skill_"+mCurSkillIndex+".(id = "+skill.GetSkillId()+") " + State.State, e, LogManager.ModuleFilter.Battle, null);
        }
        return false;
    }

    /// <summary>
    /// Chance roll: a value in 0–100 must be at most iHitRatio plus the skill bonus × 100. iHitRatio 30 with
    /// bonus 0.1 gives 40%.
    /// </summary>
    protected void ProcessSkillBuffToTarget(int val, SkillInfo skill, ActorDummy target)
    {
        TableBuff buff = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), val) as TableBuff;
        float numPercent = UnityEngine.Random.Range(0f, 100f);
        float bonus = 0f; 
        // skill is null when OnOtherDie calls this, which gives no bonus.
        if (skill != null)
        {
            bonus = skill.GetSkillEffectValue (mActorData, SkillManager.SKILL_EFFECT_VALUE_BUFF) * 100; 
        }
        if (numPercent <= buff.iHitRatio + bonus)
        {
            target.buffPool.AddBuff(buff, this, skill);
        }
    }

    /// <summary>
    /// Only type-0 buffs from the skill's list are rolled here. ProcessSkillBuff, run on first hit,
    /// handles the other types and does nothing for type 0, so each buff is handled by exactly one
    /// of the two.
    /// </summary>
    protected void ProcessSkillBuffToTarget(SkillInfo skill, ActorDummy target)
    {
        for (int i = 0, to = skill.mBuffIds.Count; i < to; i++)
        {
            TableBuff buff = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), skill.mBuffIds[i]) as TableBuff;
            if (buff.m_BuffType == 0)
            {
                float numPercent = UnityEngine.Random.Range(0f, 100f);
                float bonus = skill.GetSkillEffectValue (mActorData, SkillManager.SKILL_EFFECT_VALUE_BUFF) * 100;
                if (numPercent <= buff.iHitRatio + bonus)
                {
                    target.buffPool.AddBuff(buff, this, skill);
                }
            }
        }
    }

    /// <summary>
    /// Uses the current hit target m_hitTarget, which is set only while ProcessHurtEffect runs.
    /// </summary>
    public void ProcessSkillBuffToTarget(TableBuff buff)
    {
        // The roll is against iHitRatio alone, with no skill bonus, and buffs of types other than
        // 0 are ignored.
        if(null == m_hitTarget)
        {
            LogManager.GetInstance().LogError(this + " 没有攻击目标.");
            return;
        }
        if(buff.m_BuffType == 0)
        {
            float numPercent = UnityEngine.Random.Range(0f, 100f);
            if (numPercent <= buff.iHitRatio)
            {
                m_hitTarget.buffPool.AddBuff(buff, this, null);
            }
        }
    }

    protected void ProcessSkillBuff(SkillInfo skill)
    {
        for(int i = 0, to = skill.mBuffIds.Count; i< to; i++)
        {
            TableBuff buff = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), skill.mBuffIds[i]) as TableBuff;
            ProcessSkillBuff (buff, skill);
        }
    }

    /// <summary>
    /// Type above 0 is a target-select code, while -1 and -2 pick enemies or friends by hero table
    /// id; type 0 leaves targets null and adds nothing. Each target rolls separately against
    /// iHitRatio plus the skill bonus, and addon is an effect shown on each target that gets the
    /// buff.
    /// </summary>
    public void ProcessSkillBuff(TableBuff buff, SkillInfo skill, int addon = 0)
    {
        List<ActorDummy> targets = null;
        if (buff.m_BuffType > 0)
        {
            targets = TargetDetector.FindMainTarget (this, GetFriendList (), GetEnemyList (), buff.m_BuffType, TargetType.All);
        }
        else if (buff.m_BuffType == -1)
        {
            targets = TargetDetector.FindTargetByID(GetEnemyList(), buff.m_HeroTableID);
        }
        else if(buff.m_BuffType == -2)
        {
            targets = TargetDetector.FindTargetByID(GetFriendList(), buff.m_HeroTableID);
            if (targets.Count > 0)
            {
                if(!HasEffect(601077))
                {
                    SEToolkit.PlayEffectSE(601077);
                    CreateEffect(601077);
                }

                for (int i = 0; i < targets.Count; i++)
                {
                    SEToolkit.PlayEffectSE(601077);
                    targets[i].CreateEffect(601077);
                }
            }
        }
        if(null != targets)
        {
            for(int i = 0; i< targets.Count; i++)
            {
                float numPercent = UnityEngine.Random.Range(0f, 100f);
                float bonus = 0f; 
                if (skill != null)
                {
                    bonus = skill.GetSkillEffectValue (mActorData, SkillManager.SKILL_EFFECT_VALUE_BUFF) * 100; 
                }
                if (numPercent <= buff.iHitRatio + bonus)
                {
                    targets[i].buffPool.AddBuff(buff, this, skill);
                    if (0 != addon)
                    {
                        targets[i].CreateEffect(addon);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The main target takes 100% damage. Single-target skills in the fight also splash sh.splashPercent
    /// percent onto extra targets.
    /// </summary>
    protected void ProcessHurtEffect(SkillInfo skill, ActorDummy target)
    {
        // Splash targets come from FindExtraTarget around hitTargets[0], only while fighting, and
        // null entries are skipped. splashPercent 30 gives each extra target 30% of the computed
        // damage.
        SkillHurt sh = skill.mEffectData as SkillHurt;
        ProcessHurtEffect (skill, target, sh, 100);

        if (skill.hitTargets.Count == 1 && BattleSceneManager.GetInstance().IsFighting())
        {
            List<ActorDummy> temp = TargetDetector.FindExtraTarget (this, skill.hitTargets [0], sh);
            for (int i = 0; i < temp.Count; i++)
            {
                ActorDummy dummy = temp [i];
                if (null == dummy)
                {
                    continue;
                }

                ProcessHurtEffect (skill, dummy, sh, sh.splashPercent);
            }
        }
    }

    /// <summary>
    /// Damage steps run in a fixed order, so moving one changes results: flat additions such as
    /// mFirstHitExtraHurt are scaled by every multiplier after them. extraSkillRate is a percent,
    /// 100 for the main target and splashPercent for splash, and the hit index then selects the
    /// per-hit percent from mHitPercents.
    /// </summary>
    protected void ProcessHurtEffect(SkillInfo skill, ActorDummy target, SkillHurt effect, int extraSkillRate)
    {
        // Works only in states from InitBattleActor up to but not including FightFeverTimer,
        // compared by enum order.
        if ((int)BattleSceneManager.GetInstance()._battle_state_prop < (int)BattleState.InitBattleActor || (int)BattleSceneManager.GetInstance()._battle_state_prop >= (int)BattleState.FightFeverTimer)
        {
            return;
        }
        // m_hitTarget and the target's lastAttacker stay set for the rest of the hit, so
        // ProcessSkillBuffToTarget(TableBuff) and buff code can see them. Both are cleared after
        // the hit buffs.
        m_hitTarget = target;
        target.lastAttacker = this;

        // Dodge is possible only for skills whose mNoDodge is 0. Chance is target dodge minus caster
        // accuracy, clamped; 0.25 − 0.1 gives 15%.
        if (skill.mExtraEffect.mNoDodge == 0)
        {
            float invDodge = UnityEngine.Random.Range(0f, 1f);
            float dodge = Mathf.Clamp((float)target.actorData.mFightAttribute[0].miss_pro - (float)actorData.mFightAttribute[0].hitrate_pro, GameDefines.DODGE_MIN, GameDefines.DODGE_MAX);
            if (invDodge < dodge)
            {
                // On a miss the target may heal max HP × resume × its healed factor. Attack and
                // be-attacked events still fire, but no damage or further effect applies.
                float resume = target.buffPool.GethpRecoverOnMiss();
                if(!resume.Equals(0))
                {
                    target.CreateEffect(601035);
                    target.ChangeHp(target.actorData.mFightAttribute[0].hp * resume * target.actorData.GetActorHealed(), DamageInfoManager.NumberLevel.Normal);
                }

                NotifyEquipSkillDelegate(EquipmentSkill.ATTACK, 1.0f);
                target.NotifyEquipSkillDelegate(EquipmentSkill.BE_ATTACKED, 1.0f);
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(target.dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.Miss, 0);
                return;
            }
        }

            // 计算伤害
            float orgDam = SkillManager.CalculateBaseHurt(skill, effect, this, target.actorData);
            // 特殊效果：每点消耗魔法调整伤害
            if (skill.mExtraEffect.mHurtPerMp > 0)
            {
                // Each point of current MP adds mHurtPerMp of the damage: 100 MP with mHurtPerMp 0.01 doubles
                // it. All MP is then spent.
                orgDam += orgDam * mActorData.GetMp() * skill.mExtraEffect.mHurtPerMp;
                // Spends all current MP after the damage bonus has used it, so a second target of
                // the same skill finds 0 MP.
                ChangeMp(-(float)actorData.GetMp(), DamageInfoManager.NumberLevel.Normal);
            }
            // 特殊效果：施法者身上的buff影响伤害
            for (int i = 0; i < skill.mExtraEffect.v_BuffCountEffect.Count; i++)
            {
                // Each stack of the caster's listed buff adds factor of the damage, and those
                // stacks are then removed: 3 stacks at 0.1 add 30%.
                BuffCountEffect bce = skill.mExtraEffect.v_BuffCountEffect[i];
                int cnt = buffPool.GetBuffCountByID(bce.id, bce.type);
                orgDam += orgDam * cnt * bce.factor;
                m_buffPool.Remove(bce.id, bce.type);
            }
            // 特殊效果：宠物技能额外伤害
            if (target.actorData.IsType (ActorType.Pet))
            {
                // Pet targets take the extra mPetExtraHurt fraction: 0.5 turns 200 into 300.
                orgDam += orgDam * skill.mExtraEffect.mPetExtraHurt;
                skill.mExtraEffect.TriggerEffect (this, 14);
            }
            // 特殊效果： 目标身上buff条件检查
            for (int i = 0; i < skill.mExtraEffect.v_EnemyHurtBoost.Count; i++)
            {
                // Each matching entry multiplies the damage, so two matches at 1.5 give ×2.25.
                if (skill.mExtraEffect.v_EnemyHurtBoost[i].buff == -1 || target.buffPool.HasBuff(skill.mExtraEffect.v_EnemyHurtBoost[i].buff, skill.mExtraEffect.v_EnemyHurtBoost[i].buff_id, skill.mExtraEffect.v_EnemyHurtBoost[i].para ))
                {
                    orgDam *= skill.mExtraEffect.v_EnemyHurtBoost[i].boost;
                    skill.mExtraEffect.TriggerEffect(this, 16);
                    if(skill.mExtraEffect.v_EnemyHurtBoost[i].effect != 0)
                    {
                        target.CreateEffect(skill.mExtraEffect.v_EnemyHurtBoost[i].effect);
                    }
                }
            }
            // Same rule as the check above, but tested against the caster's own buffs instead of
            // the target's.
            for (int i = 0; i < skill.mExtraEffect.ghostHurt.Count; i++)
            {
                if (skill.mExtraEffect.ghostHurt[i].buff == -1 || buffPool.HasBuff(skill.mExtraEffect.ghostHurt[i].buff, skill.mExtraEffect.ghostHurt[i].buff_id, skill.mExtraEffect.ghostHurt[i].para ))
                {
                    orgDam *= skill.mExtraEffect.ghostHurt[i].boost;
                    skill.mExtraEffect.TriggerEffect(this, 29);
                    if (skill.mExtraEffect.ghostHurt[i].effect != 0)
                    {
                        target.CreateEffect(skill.mExtraEffect.ghostHurt[i].effect);
                    }
                }
            }
            // 特殊效果：随机减少对方魔法值
            for (int i = 0; i < skill.mExtraEffect.comsumMPToTargetBuff.Count; i++)
            {
                // odds is a percent: Range(0, 100) gives 0–99, so odds 25 passes on 25 of 100
                // values.
                if (UnityEngine.Random.Range(0, 100) < skill.mExtraEffect.comsumMPToTargetBuff[i].odds)
                {
                    target.ChangeMp(skill.mExtraEffect.comsumMPToTargetBuff[i].mp, DamageInfoManager.NumberLevel.Normal);
                    target.buffPool.AddBuff(skill.mExtraEffect.comsumMPToTargetBuff[i].buff, this, currentSkill);
                    skill.mExtraEffect.TriggerEffect(this, 22);
                }
            }
            // 伤害技能系数
            orgDam = orgDam * extraSkillRate * 0.01f;

            // Hit index for this target. It selects the per-hit percent from mHitPercents, so the damage
            // curve is spread across the skill's hits.
            int hitCnt = skill.GetHitCounter(target, this);
            if (hitCnt >= skill.mHitPercents.Count)
            {
                LogManager.GetInstance().LogError(name + " skill_" + mCurSkillIndex + " 打击段数错误.(id = " + skill.GetSkillId() + ") 当前为:" + hitCnt + "总共为:" + skill.mHitPercents.Count, LogManager.ModuleFilter.Battle, this);
                orgDam = 0;
            }
            else
            {
                // mHitPercents holds percents per hit: a 3-hit skill at 20, 30 and 50 splits the
                // damage 20/30/50.
                orgDam = orgDam * skill.mHitPercents[hitCnt] * 0.01f;
            }

            // 计算伤害加成
            float attCri = (float)mActorData.mFightAttribute[0].cri_pro + skill.mExtraEffect.mCritAdd - (float)target.actorData.mFightAttribute[0].anti_penetrate;
            // Crit chance = caster cri_pro + skill crit bonus − target anti_penetrate, clamped:
            // 0.3 + 0.1 − 0.15 gives 0.25.
            attCri = Mathf.Clamp(attCri, GameDefines.CRIT_RATE_MIN, GameDefines.CRIT_RATE_MAX);

            float invCrit = UnityEngine.Random.Range(0f, 1f);
            DamageInfoManager.NumberLevel damStyle = DamageInfoManager.NumberLevel.Normal;
            if (invCrit < attCri)
            {
                NotifyEquipSkillDelegate(EquipmentSkill.SELF_CRIT, 1.0f);
                // A crit multiplies by the clamped cri_hurt, switches the number style to Cri and
                // adds each crit-target buff.
                orgDam *= Mathf.Clamp((float)mActorData.mFightAttribute[0].cri_hurt, GameDefines.CRIT_HURT_MIN, GameDefines.CRIT_HURT_MAX);
                damStyle = DamageInfoManager.NumberLevel.Cri;
                for (int i = 0; i < skill.mExtraEffect.mCritTargetBuffs.Count; i++)
                {
                    target.buffPool.AddBuff(skill.mExtraEffect.mCritTargetBuffs[i], this, skill);
                }
            }
            float dfCri = UnityEngine.Random.Range(0f, 1f);
            // Parry chance = target parry_pro − caster pre_pro, clamped. A parry subtracts 98–100%
            // of parry_number with a floor of 0: 500 damage against 200 parry_number leaves about
            // 300.
            float defend = Mathf.Clamp((float)target.actorData.mFightAttribute[0].parry_pro - (float)actorData.mFightAttribute[0].pre_pro, GameDefines.DEFEND_MIN, GameDefines.DEFEND_MAX);
            if (dfCri < defend)
            {
                target.NotifyEquipSkillDelegate(EquipmentSkill.TARGET_PARRY, 1.0f);
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(target.dummyObject, HeadBonePath).transform, 
                    DamageInfoManager.TypeID.Parry, 0);
                target.CreateEffect(601040);
                orgDam -= UnityEngine.Random.Range(0.98f, 1.0f) * (float)target.actorData.mFightAttribute[0].parry_number;
                if (orgDam < 0)
                {
                    orgDam = 0;
                }
                float resume = target.buffPool.GethpRecoverOnParry();
                if(!resume.Equals(0))
                {
                    target.CreateEffect(601035);
                    target.ChangeHp(target.actorData.mFightAttribute[0].hp * resume, DamageInfoManager.NumberLevel.Normal);
                }
            }
            if (skill.mExtraEffect.yuWenSkill != null)
            {
                orgDam *= skill.mExtraEffect.yuWenSkill.hurt;
            }
            if (skill.mExtraEffect.chengYaoJinskill != null)
            {
                if ( skill.mExtraEffect.chengYaoJinskill.stackCount != 0)
                {
                    // The bonus needs at least one stack and multiplies by boost × stackCount:
                    // boost 0.5 with 3 stacks gives ×1.5.
                    orgDam *= skill.mExtraEffect.chengYaoJinskill.boost * skill.mExtraEffect.chengYaoJinskill.stackCount;
                }
            }
            if(null != skill.mExtraEffect.buffCountEffect)
            {
                if( null != skill.mExtraEffect.buffCountEffect.targetFactors && skill.mExtraEffect.buffCountEffect.targetFactors.ContainsKey(target))
                {
                    orgDam += orgDam * skill.mExtraEffect.buffCountEffect.targetFactors [target];
                }
            }
            // A flat bonus on the first hit only; later multipliers still scale it.
            if (hitCnt == 0 && skill.mExtraEffect.mFirstHitExtraHurt > 0)
            {
                orgDam += skill.mExtraEffect.mFirstHitExtraHurt;
            }
            
            // Slash factor applies only to monster targets with AI extra effects while the slash
            // layer is 1.
            if (null != target.aiExtraEffect && BeheadSystem.GetInstance().SlashLayer == 1 && target.IsMonster())
            {
                orgDam *= target.aiExtraEffect.GetSlashFactor();
            }

            orgDam *= m_buffPool.GetHurtBoost(target.actorData);

            // pro_hurt adds a fraction of the target's max HP on the first hit: 0.02 on 5000 adds
            // 100.
            if (hitCnt == 0 && mActorData.mFightAttribute[0].pro_hurt >= 0)
            {
                orgDam += (float)mActorData.mFightAttribute[0].pro_hurt * (float)target.actorData.mFightAttribute[0].hp;
            }

            // Each entry multiplies by y while the target's HP fraction is below x: at 25% HP, x
            // 0.3 and y 1.5 give ×1.5.
            for (int i = 0; i < skill.mExtraEffect.XYType.Count; i++)
            {
                if ((float)target.actorData.GetHp() / (float)target.actorData.mFightAttribute[0].hp < skill.mExtraEffect.XYType[i].x)
                {
                    orgDam *= skill.mExtraEffect.XYType[i].y;
                }
            }

            // Damage reduction is skipped when mIgnoreHurtReduce is above 0. mark picks which immunity text is
            // shown.
            if (skill.mExtraEffect.mIgnoreHurtReduce <= 0)
            {
                int mark = 0;
                float reducePercent = target.buffPool.GetHurtReduce(skill, out mark);
                // A reduction of 0.4 leaves 60% of the damage.
                orgDam = (1 - reducePercent) * orgDam;
                if (reducePercent > 0)
                {
                    if (isRussian)
                    {
                        // During a manual skill a reduced hit is also counted as a miss on the
                        // current skill.
                        currentSkill.AddMissCounter(this, target);
                    }
                    switch (mark)
                    {
                        case 0:
                            DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(target.dummyObject, HeadBonePath).transform,
                                    DamageInfoManager.TypeID.MianShang, 0);
                            break;
                        case 1:
                            DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(target.dummyObject, HeadBonePath).transform,
                                    DamageInfoManager.TypeID.WuGongMianYi, 0);
                            break;
                        case 2:
                            DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(target.dummyObject, HeadBonePath).transform,
                                    DamageInfoManager.TypeID.LingGongMianYi, 0);
                            break;
                    }
                }
            }

            // Bands the final damage against the target's max HP; the result sets hit effects,
            // hit-stop and breaking below.
            HurtAmount damAmount = CheckHurtAmount(orgDam, target);
            // Hit-stop scales with the sync factor from OnHitEventImp; outside that call m_hitSyncFactor is 0,
            // so there is no stop.
            int shakeTime = Mathf.RoundToInt(target.OnCreateHitEffect(effect, damAmount) * m_hitSyncFactor);
            // Hit-stop also pauses the attacker, so both sides freeze together.
            if (shakeTime != 0)
            {
                PauseAnimator (shakeTime);
            }

            // BeHit returns whether the target died. On a kill each plus_MP_To_Target entry gives
            // MP to its selected receivers, skipping entries whose filter shares bits with the
            // target's job type; pet and hero kills give different amounts.
            if (target.BeHit(this, effect.hurtFamily, orgDam, shakeTime, damStyle))
            {
                NotifyEquipSkillDelegate(EquipmentSkill.ATTACK_HIT, 1.0f);
                for (int i = 0; i < skill.mExtraEffect.plus_MP_To_Target.Count; i++)
                {
                    if (((int)target.actorData.mjobType & skill.mExtraEffect.plus_MP_To_Target[i].filter) != 0)
                    {
                        continue;
                    }
                    List<ActorDummy> drinkTargets = TargetDetector.FindMainTarget(this, GetFriendList(), GetEnemyList(), skill.mExtraEffect.plus_MP_To_Target[i].target, TargetType.All);
                    for (int j = 0; j < drinkTargets.Count; j++)
                    {
                        if (target.actorData.IsType(ActorType.Pet))
                        {
                            drinkTargets[j].ChangeMp(skill.mExtraEffect.plus_MP_To_Target[i].pet_plus, DamageInfoManager.NumberLevel.Normal);
                        }
                        else
                        {
                            drinkTargets[j].ChangeMp(skill.mExtraEffect.plus_MP_To_Target[i].hero_plus, DamageInfoManager.NumberLevel.Normal);
                        }
                        drinkTargets[j].CreateEffect(601093);
                    }
                    skill.mExtraEffect.TriggerEffect(this, 19);
                }
            }
            else
            {
                // The target survived this hit.
                if(null != skill.mExtraEffect.chengYaoJinskill)
                {
                    if(UnityEngine.Random.Range(0.0f, 100.0f)<= skill.mExtraEffect.chengYaoJinskill.odds)
                    {
                        // The stack counter grows on each successful roll; the buff applies once
                        // the count reaches level, and the head marker clears on the skill's last
                        // hit.
                        if (++skill.mExtraEffect.chengYaoJinskill.stackCount >= skill.mExtraEffect.chengYaoJinskill.level)
                        {
                            target.buffPool.AddBuff(skill.mExtraEffect.chengYaoJinskill.buff, this, currentSkill);
                        }
                        target.headInfo.addBuff (skill.mExtraEffect.chengYaoJinskill.icon , skill.mExtraEffect.chengYaoJinskill.icon, skill.mExtraEffect.chengYaoJinskill.stackCount);
                    }
                    if( hitCnt+1 == skill.mHitPercents.Count)
                    {
                        target.headInfo.removeBuff (skill.mExtraEffect.chengYaoJinskill.icon);
                    }
                }

                if (m_buffPool.HasBuff (BuffPool.PeakDamageBuff) && mCurSkillIndex != SkillManager.ENDSKILL)
                {
                    Buff bf1 = m_buffPool.GetFirstBuff (BuffPool.PeakDamageBuff);
                    // With the peak-damage buff, one hit above iParamA percent of the target's max
                    // HP adds buff iParamB to the target: 12% against an iParamA of 10 triggers
                    // it. The ending skill is exempt.
                    if (orgDam / (float)target.actorData.mFightAttribute[0].hp > bf1.m_Info.iParamA / 100f)
                    {
                        target.buffPool.AddBuff (bf1.m_Info.iParamB, this, currentSkill);
                    }
                }
            }

            target.NotifyEquipSkillDelegate(EquipmentSkill.BE_HIT, 1.0f);
            if (SkillManager.IsAOESkill(skill))
            {
                target.NotifyEquipSkillDelegate(EquipmentSkill.HIT_BY_AOE, 1.0f);
            }
            if(orgDam > 0)
            {
                NotifyEquipSkillDelegate(EquipmentSkill.DEAL_DAMAGE, 1.0f);

                // The god-sword check runs on a pet's last hit of a skill when that hit deals
                // damage.
                if(hitCnt+1 == skill.mHitPercents.Count && (this).GetType() == typeof(PetDummy))
                {
                    BeheadSystem.GetInstance().CheckLastGodSwordAttack();
                }
                 
                for (int i = 0; i < skill.mExtraEffect.HpRecoverType.Count; i++)
                {
                    // Every friend heals value × damage dealt and shows the entry's effect: 0.1 of
                    // 400 heals each by 40.
                    float addOn = orgDam * skill.mExtraEffect.HpRecoverType[i].value;
                    List<ActorDummy> frds = GetFriendList();
                    for (int j = 0; j < frds.Count; j++)
                    {
                        frds[j].ChangeHp(addOn, DamageInfoManager.NumberLevel.Normal);
                        frds[j].CreateEffect(skill.mExtraEffect.HpRecoverType[i].effect);
                    }
                }
            }
            // These go through ProcessSkillBuffToTarget(TableBuff), which reads m_hitTarget, so
            // this must stay before the lines that clear it.
            if (skill.mExtraEffect.mHitBuffs.Count != 0)
            {
                for (int i = 0; i < skill.mExtraEffect.mHitBuffs.Count; i++)
                {
                    TableBuff buff = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), skill.mExtraEffect.mHitBuffs [i]) as TableBuff;
                    ProcessSkillBuffToTarget (buff);
                }
            }
            m_hitTarget = null;
            target.lastAttacker = null;

            // An explicit break wins; category-3 skills break when the hit's full-strength damage
            // tops 8% of target max HP; otherwise Small or heavier hits break. BeBreak still
            // checks the target's own current skill.
            if (skill.mExtraEffect.mBreakTarget > 0)
            {
                target.BeBreak();
                skill.mExtraEffect.TriggerEffect(this, 5);
            }
            else if (skill.mSkillData.skillCategory == 3 && hitCnt < skill.mHitPercents.Count)
            {
                // Undoes the per-hit percent to get full-strength damage: 40 at a hit percent of
                // 50 gives 80, which on 800 max HP is 10% and breaks.
                float singleDamage = orgDam / skill.mHitPercents[hitCnt] * 100;
                float yawDamage = singleDamage/(float)target.actorData.mFightAttribute[0].hp ;
                if (yawDamage > 0.08f)
                {
                    target.BeBreak();
                }
            }
            else if ((int)damAmount > 1 )
            {
                target.BeBreak();
            }

            // First contact with this target only.
            if (hitCnt == 0)
            {
                m_buffPool.CheckBuffOnFirstHit(target);
                if (skill.mExtraEffect.mTargetMpReduce != 0f)
                {
                    target.ChangeMp(-skill.mExtraEffect.mTargetMpReduce, DamageInfoManager.NumberLevel.Normal);
                    target.CreateEffect(601020);
                    skill.mExtraEffect.TriggerEffect(this, 2);
                }
                if (skill.mExtraEffect.mSelfMpRecover != 0f)
                {
                    ChangeMp(skill.mExtraEffect.mSelfMpRecover, DamageInfoManager.NumberLevel.Normal);
                    CreateEffect(601093);
                    skill.mExtraEffect.TriggerEffect(this, 3);
                }

                for(int i = 0; i < skill.mExtraEffect.vGiggleMPPlus.Count; i++)
                {
                    if (((int)target.actorData.mjobType & skill.mExtraEffect.vGiggleMPPlus[i].filter) != 0)
                    {
                        continue;
                    }
                    List<ActorDummy> drinkTargets = TargetDetector.FindMainTarget(this, GetFriendList(), GetEnemyList(), skill.mExtraEffect.vGiggleMPPlus[i].target, TargetType.All);
                    for (int j = 0; j < drinkTargets.Count; j++)
                    {
                        if (target.actorData.IsType(ActorType.Pet))
                        {
                            drinkTargets[j].ChangeMp(skill.mExtraEffect.vGiggleMPPlus[i].pet_plus, DamageInfoManager.NumberLevel.Normal);
                        }
                        else
                        {
                            drinkTargets[j].ChangeMp(skill.mExtraEffect.vGiggleMPPlus[i].hero_plus, DamageInfoManager.NumberLevel.Normal);
                        }
                        drinkTargets[j].CreateEffect(601093);
                    }
                    skill.mExtraEffect.TriggerEffect(this, 7);
                }
                if(skill.mExtraEffect.mClearTargetBuffs > 0)
                {
                    if (target.buffPool.Clear(0, false) && isRussian && !IsMonster())
                    {
                        DataManager.Instance.comboData.addHeroEvaluate (ComboData.EvaluateType.DiJinQianHua, this);
                    }
                    skill.mExtraEffect.TriggerEffect(this, 11);
                }
                for(int i = 0; i < skill.mExtraEffect.v_DrawMP.Count; i++)
                {
                    // Takes value × the target's MP, capped at that MP, and returns returnn of it
                    // to the caster: value 0.5 at 40 MP takes 20, and returnn 0.5 gives back 10.
                    float temp2 = skill.mExtraEffect.v_DrawMP[i].value * target.actorData.GetMp();
                    if(temp2 > target.actorData.GetMp())
                    {
                        temp2 = target.actorData.GetMp();
                    }
                    if (temp2 > 0)
                    {
                        target.ChangeMp(-temp2, DamageInfoManager.NumberLevel.Normal);
                        target.CreateEffect(601020);
                        ChangeMp(temp2 * skill.mExtraEffect.v_DrawMP[i].returnn, DamageInfoManager.NumberLevel.Normal);
                        CreateEffect(601093);
                    }
                    skill.mExtraEffect.TriggerEffect(this, 12);
                }
                for (int i = 0; i < skill.mExtraEffect.v_CriticalAndAddBuff.Count; i++)
                {
                    if (-1 == skill.mExtraEffect.v_CriticalAndAddBuff[i].buff ||
                        target.buffPool.HasBuff(skill.mExtraEffect.v_CriticalAndAddBuff[i].buff, skill.mExtraEffect.v_CriticalAndAddBuff[i].buff_id, skill.mExtraEffect.v_CriticalAndAddBuff[i].para))
                    {
                        TableBuff buff = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), skill.mExtraEffect.v_CriticalAndAddBuff[i].value) as TableBuff;
                        if (buff.m_BuffType == 0)
                        {
                            target.buffPool.AddBuff(skill.mExtraEffect.v_CriticalAndAddBuff[i].value, this, currentSkill);
                            if (0 != skill.mExtraEffect.v_CriticalAndAddBuff[i].effect)
                            {
                                target.CreateEffect(skill.mExtraEffect.v_CriticalAndAddBuff[i].effect);
                            }
                        }
                        else
                        {
                            ProcessSkillBuff(buff, currentSkill, skill.mExtraEffect.v_CriticalAndAddBuff[i].effect);
                        }
                        skill.mExtraEffect.TriggerEffect(this, 20);
                    }
                }

                for (int i = 0; i < skill.mExtraEffect.mResetBuffTimeEffects.Count; i++)
                {
                    target.buffPool.ResetBuffTime(skill.mExtraEffect.mResetBuffTimeEffects[i]);
                }

                if (null != skill.mExtraEffect.qinqiongSkill)
                {
                    // The heal goes to the first fighter found by target-select code 6, as a
                    // travelling effect whose arrival calls OnQinQiongCallback.
                    List<ActorDummy> temp = TargetDetector.FindMainTarget (this, GetFriendList (), GetEnemyList (), 6, TargetType.All);
                    if (temp.Count > 0)
                    {
                        // Heal = this hit's damage × value × receiver's healed factor, computed
                        // now and stored on the skill object until arrival.
                        skill.mExtraEffect.qinqiongSkill.healAmount = orgDam * skill.mExtraEffect.qinqiongSkill.value * temp[0].actorData.GetActorHealed();
                        Effect ef = EffectManager.Instance.play (skill.mExtraEffect.qinqiongSkill.effect, target.dummyObject, temp[0].dummyObject, OnQinQiongCallback, skill.mExtraEffect.qinqiongSkill);
                        if (null != ef)
                        {
                            target.AddEffect (ef);
                        }
                    }
                }

                // Category 1 and 4 hits also remove the buff pool's extra MP reduction from the
                // target, with no number shown.
                switch (skill.mSkillData.skillCategory)
                {
                    case 1:
                    case 4:
                        target.ChangeMp (-m_buffPool.GetExtraMPReduce ());
                    break;
                }
            }

            // 吸血
            float blood = mActorData.GetActorBlood(m_buffPool.GetHpFeedBack() + skill.mExtraEffect.mLifeSteal + mActorData.mFightAttribute[0].blood);
            // Life steal fraction is combined from buffs, skill and attribute by GetActorBlood;
            // 0.1 on 500 damage heals 50.
            if (blood > 0)
            {
                float num = orgDam * blood;
                ChangeHp(num, DamageInfoManager.NumberLevel.Normal);
                CreateEffect(601035);
            }

            if(skill.mExtraEffect.mLifeSteal > 0)
            {
                skill.mExtraEffect.TriggerEffect(this, 6);
            }
            // 特殊效果
            if (null != m_master && skill.mExtraEffect.mMasterHealFactor != 0)
            {
                // Summons heal their master by damage × mMasterHealFactor.
                m_master.ChangeHp(orgDam * skill.mExtraEffect.mMasterHealFactor, DamageInfoManager.NumberLevel.Normal);
                m_master.CreateEffect(601035);
                skill.mExtraEffect.TriggerEffect(this, 8);
            }
    }

    /// <summary>
    /// Dead targets get nothing. The crit chance uses only the caster's cri_pro, without the target
    /// terms that damage uses.
    /// </summary>
    protected void ProcessHealEffect(SkillInfo skill, ActorDummy target)
    {
        if (target.IsDead)
        {
            return;
        }
        // 计算恢复生命
        float treatment = SkillManager.CalculateBaseHeal(skill, mActorData, target.actorData);
        DamageInfoManager.NumberLevel critgStyle = DamageInfoManager.NumberLevel.Normal;
        float invTreat = UnityEngine.Random.Range(0f, 1f);
        float treat = Mathf.Clamp((float)mActorData.mFightAttribute[0].cri_pro, GameDefines.CRIT_RATE_MIN, GameDefines.CRIT_RATE_MAX);
        if (invTreat < treat)
        {
            treatment *= Mathf.Clamp((float)mActorData.mFightAttribute[0].cri_hurt, GameDefines.CRIT_HURT_MIN, GameDefines.CRIT_HURT_MAX);
            critgStyle = DamageInfoManager.NumberLevel.Cri;
        }
        if (skill.mExtraEffect.mAddEnemyPileHeal > 0)
        {
            treatment += BeheadSystem.GetInstance().GetEnemyHealAmountInPile (IsMonster()) * target.actorData.GetActorHealed();
            skill.mExtraEffect.TriggerEffect (this, 17);
        }
        if (skill.mExtraEffect.yuWenSkill != null)
        {
            treatment *= skill.mExtraEffect.yuWenSkill.hurt;
        }
        // For each entry the caster gains mp while its own HP fraction is above that entry's hp
        // threshold.
        for (int i = 0; i < skill.mExtraEffect.PanguType.Count;i++)
        {
            if ((float)mActorData.GetHp() / (float)mActorData.mFightAttribute[0].hp > skill.mExtraEffect.PanguType[i].hp)
            {
                ChangeMp(skill.mExtraEffect.PanguType[i].mp, DamageInfoManager.NumberLevel.Normal);
            }
        }
        if (isRussian && target.HpLessThan(0.8f)  && !IsMonster())
        {
            DataManager.Instance.comboData.addHeroEvaluate(ComboData.EvaluateType.JiuSiFuShang, this);
        }

        // The BE_HEALED event fires before the heal is applied.
        target.NotifyEquipSkillDelegate(EquipmentSkill.BE_HEALED, 1.0f);
        target.BeHealed(treatment, critgStyle);
        SkillHeal sh = skill.mEffectData as SkillHeal;
        target.CreateEffect(sh.healEffectId);
    }

    /// <summary>
    /// Runs on the first hit only, so a multi-target skill summons once per use. Removable summons
    /// go first; with upgrade true and a living removed summon whose upgrade id is nonzero, the
    /// next summon comes from that upgrade row, otherwise from the skill's own effect data.
    /// </summary>
    protected void ProcessSummonEffect(SkillInfo skill, bool upgrade)
    {
        if (skill.mFirstHit == false)
        {
            return;
        }
        SkillSummon summon = RemoveSummons(false);
        if (null != summon && 0 != summon.upgradeId && upgrade != false)
        {
            summon = TableManager.GetInstance().GetData<SkillSummon>(summon.upgradeId);
        }
        else
        {
            summon = skill.mEffectData as SkillSummon;
        }

        List<int> sumIDList = SkillManager.GetSummonIds(summon.summonList);

        // One fighter per id in the summon list, created on the same side as the caster.
        for (int i = 0; i < sumIDList.Count; i++)
        {
            int id = sumIDList[i];
            Monster sumInfo = TableManager.GetInstance().GetDataByKey(typeof(Monster), id) as Monster;

            ActorDummy sumDummy = null;
            if (IsMonster())
            {
                sumDummy = MonsterManager.GetInstance().CreateMonsterDummy(BattleSceneManager.GetInstance().curRound, sumInfo.ModelName, sumInfo.Mesh, sumInfo);
            }
            else
            {
                sumDummy = HeroManager.GetInstance().CreateHeroDummy(sumInfo.ModelName, sumInfo.Mesh, (int)actorData.mHeroNextLv);
            }

            if (null != sumDummy)
            {
                #region sum_data_init
                if (isRussian)
                {
                    sumDummy.Pause();
                }

                // Up to three StatusData percentages become gain coefficients, so 150 becomes 1.5.
                for (int j = 0; j < sumInfo.StatusData.Length && j < 3; j++)
                {
                    sumDummy.actorData.m_gainAppendCoefficients[j] = sumInfo.StatusData[j] * 0.01f;
                }

                sumDummy.actorData.ResetTalentSkill(sumInfo.ActiveSkill, sumInfo.InnateSkill, sumInfo.PassiveSkill);
                // Stats are derived from the caster's data, then the table's Attack value is added
                // to MP.
                sumDummy.actorData.UpdateFightAttribute(mActorData);
                sumDummy.actorData.mFightAttribute[0].mp = (MyFloat)((float)sumDummy.actorData.mFightAttribute[0].mp  + sumInfo.Attack);
                BattleSceneManager.GetInstance().CreateModelResourceImmediately(sumDummy);
                sumDummy.SetLayer(this);
                #endregion

                #region sum_position_init
                // placeType 1 places next to the hit target nearest the caster; 2 uses the
                // standard spot for its z offset; 3 and 4 use table x/z, and 3 also sets zpos to
                // MaxValue. Any other value, or type 1 without targets, returns from the whole
                // method.
                switch (summon.placeType)
                {
                    case 1:
                        {
                            ActorDummy master = null;
                            float min = float.MaxValue;
                            for (int j = 0; j < skill.hitTargets.Count; j++)
                            {
                                float distance = BattlePerform.CalculateDistance(skill.hitTargets[j], this);

                                if (distance < min)
                                {
                                    min = distance;
                                    master = skill.hitTargets[j];
                                }
                            }
                            if (null == master)
                            {
                                return;
                            }

                            int skillRange = skill.mSkillData.targetSelect;

                            sumDummy.aqj = master.aqj;
                            BattlePerform.FindSummonPosition(IsMonster(), sumDummy, skillRange, mActorData.mjobType, i, sumIDList.Count);
                        }
                        break;
                    case 2:
                        {
                            Transform fightRoundTran = BattleSceneManager.GetInstance().GetFightRoundTrans();
                            BattlePerform.SetActorZOffset(sumDummy);
                            BattlePerform.FindActorPosition(fightRoundTran, sumDummy);
                        }
                        break;
                    case 3:
                        {
                            Transform fightRoundTran = BattleSceneManager.GetInstance().GetFightRoundTrans();
                            // Keys are "x" and "z" followed by the summon's index, so the second
                            // summon reads x1 and z1.
                            float x = float.Parse(summon.summonList[0]["x" + i].ToString());
                            float z = float.Parse(summon.summonList[0]["z" + i].ToString());
                            BattlePerform.SetActorPosition(fightRoundTran, sumDummy, x, z);
                            sumDummy.zpos = float.MaxValue;
                        }
                        break;
                    case 4:
                        {
                            Transform fightRoundTran = BattleSceneManager.GetInstance().GetFightRoundTrans();
                            float x = float.Parse(summon.summonList[0]["x" + i].ToString());
                            float z = float.Parse(summon.summonList[0]["z" + i].ToString());
                            BattlePerform.SetActorPosition(fightRoundTran, sumDummy, x, z);
                        }
                        break;
                    default:
                        return;
                }
                #endregion

                sumDummy.currentAnimator.applyRootMotion = false;
                sumDummy.UpdatePosition(BattleSceneManager.GetInstance().GetFightRoundTrans());

                sumDummy.dummyObject.transform.rotation = dummyObject.transform.rotation;
                sumDummy.InitHpMpInfo ();
                BattleBuffManager.GetInstance().AddBattleBuff(sumDummy, BattleBuffManager.GetInstance().MonsterBuffs);
                BattleBuffManager.GetInstance().AddBattleBuff(sumDummy, BattleBuffManager.GetInstance().HeroBuffs);

                if (null != summon.passiveBuffs && !summon.passiveBuffs.Equals("0"))
                {
                    sumDummy.InitPassivitySkillBuffs (summon.passiveBuffs);
                }

                // Played without a callback or AddEffect, so no fighter tracks it in m_effects.
                EffectManager.Instance.play (summon.appearEffect, sumDummy.dummyObject, sumDummy.currentSkill.hitTargets, null, null );

                sumDummy.ࠄ = summon.ࡏ;
                // These links let CheckRestTime expire the summon, RemoveSummons find it, later
                // upgrades rebuild its skill, and its hits heal the master.
                sumDummy.m_master = this;
                sumDummy.summonLifeTime= summon.lifeTime;
                sumDummy.m_removableSummon = summon.temporary == 1;
                sumDummy.m_summonData = summon;
                sumDummy.m_summonSkillId = skill.SkillIDBase;
                m_summons.Add(sumDummy);
                BeheadSystem.GetInstance().MonsterSumEndingSkillHurt();
                BeheadSystem.GetInstance().HeroSumEndingSkillHurt();
            }
        }

        // The AI is reset once after all summons exist, so its plan accounts for them.
        BattleSceneManager.GetInstance()._ai.ResetAISolution();
    }

    /// <summary>
    /// Switches to the transformed form and retargets the current skill under it. m_transformTime holds the
    /// form's remaining time.
    /// </summary>
    protected  bool ProcessTransformEffect(SkillInfo skill)
    {
        if (skill.mFirstHit == false)
        {
            return false;
        }

        SkillMorph inf = skill.mEffectData as SkillMorph;
        m_transformTime = inf.Duration;

        // Always goes from form 0 to 1. The current skill is then read from the transformed table,
        // so its targets, hit counters and events are rebuilt.
        TransformFromTo (0, 1);
        SetLayer(11);
        DetectAttackTarget(currentSkill);
        ResetHitCounter(currentSkill);
        ResetSkillEvents ();
        CreateEffect(601013);
        if (!IsMonster())
        {
            TaskDataProvider.Instance.NotifyTransform (1, 69633);
        }
        return true;
    }

    /// <summary>
    /// Only the new model is shown here; the old one is hidden on the next Update through m_formToHide, so
    /// both exist for one frame.
    /// </summary>
    public virtual void TransformFromTo(int from, int to)
    {
        // m_formIndex changes first so dummyObject, the animators and currentSkill all follow the
        // new form for the rest of the call. isAvatar mirrors whether the fighter is now in form
        // 1.
        m_formIndex = to;
        mActorData.isAvatar = m_formIndex == 0 ? false:true;
        m_formToHide = from;
        mCurActionIndex = 0;

        m_models[to].SetActive(true);
        // The new model copies the old model's world position and rotation, so the swap happens in
        // place.
        m_models[to].transform.position = m_models[from].transform.position;
        m_models[to].transform.rotation = m_models[from].transform.rotation;
        if(null != mHeadInfo)
        {
            mHeadInfo.resetTarget(to);
        }
        TransferEffect ();
        BeheadSystem.GetInstance().MonsterSumEndingSkillHurt();
        BeheadSystem.GetInstance().HeroSumEndingSkillHurt();

        // Friends are told only outside slash layers: true when leaving form 0, false when
        // returning from form 1.
        if (BeheadSystem.GetInstance().SlashLayer == 0)
        {
            if (from == 0)
            {
                BattleSceneManager.GetInstance().SetFriendsTransfer (this, true);
            }
            else
            {
                BattleSceneManager.GetInstance().SetFriendsTransfer (this, false);
            }
        }
    }

    /// <summary>
    /// Saves each effect's local position and rotation, re-targets it onto the new model, and
    /// restores them so it sits on the new body the same way.
    /// </summary>
    protected void TransferEffect ()
    { 
        for(int i = 0; i< m_effects.Count;i++ )
        {
            if (m_effects[i]!=null && null != m_effects[i].mGameObject)
            {
                Vector3 effPos = m_effects[i].mGameObject.transform.localPosition;
                Quaternion effRot = m_effects[i].mGameObject.transform.localRotation;
                m_effects[i].TransferTarget(dummyObject);
                m_effects[i].mGameObject.transform.localPosition = effPos;
                 m_effects[i].mGameObject.transform.localRotation = effRot;
            }
        }
    }

    /// <summary>
    /// Timers don't run while the pile is entered. A transformed fighter reverts only once it is
    /// idle, so an expired form lasts until the running skill ends.
    /// </summary>
    protected void CheckRestTime()
    {
        if(BeheadSystem.GetInstance().IsEnterPile)
        {
            return;
        }
        if (m_formIndex == 1 && !IsDead)
        {
            m_transformTime -= Time.deltaTime;
            if (m_transformTime <= 0 && m_isIdle)
            {
                TransformFromTo (1, 0);
            }
        }
        if (m_summonLifeTime > 0)
        {
            m_summonLifeTime -= Time.deltaTime;
            if (m_summonLifeTime <= 0)
            {
                BattleSceneManager.GetInstance().RemoveSummon (this);
            }
        }
    }

    /// <summary>
    /// When neither pause nor freeze remains, a pending break plays, or skill sound resumes for a
    /// living fighter while time runs; the speed is then recomputed. Otherwise skill sound pauses
    /// and the animator is held at speed 0.
    /// </summary>
    protected virtual void CheckPauseTime()
    {
        if (m_pauseTime > 0)
        {
            // Frame time is converted to whole milliseconds: a 16.7 ms frame takes off 17.
            m_pauseTime -= Mathf.RoundToInt (Time.deltaTime * 1000);
        }
        if (m_pauseTime <= 0 && m_freezeTime <= 0)
        {
            if (mbShowBreak)
            {
                SkillBreak();
                CreateDeadBreakEffect ();
                mbShowBreak = false;
            }
            else if(!IsDead && Time.timeScale != 0f)
            {
                this.ResumeSkillSE();
            }
            UpdateAnimatorSpeed ();
        }
        else
        {
            this.PauseSkillSE();
            SetAnimatorSpeed (0);
        }
    }

    public bool IsPause ()
    {
        return m_pauseTime > 0 || m_freezeTime >0;
    }

    /// <summary>
    /// Leaves dizziness with Idle once no dizzy buff remains or the fight has ended; otherwise
    /// replays Dizzy when the animator is no longer in the dizzy state.
    /// </summary>
    protected void CheckDizzyState()
    {
        if (isDizzy)
        {
            if (!m_buffPool.GetDizzyBuff() || 
                !BattleSceneManager.GetInstance().IsFighting())
            {
                PlayAnimation ("Idle", true);
                isDizzy = false;
            }
            else if (!m_actorStates[m_formIndex].IsState(ActorState.StateHash.hash_dizzy) && !ࢅ)
            {
                PlayAnimation ("Dizzy", true);
            }
        }
    }

    /// <summary>
    /// Only lengthens the pause: 300 ms over a remaining 100 sets 300, while 100 over a remaining
    /// 300 changes nothing.
    /// </summary>
    protected void PauseAnimator(int miliSec)
    {
        if (miliSec > m_pauseTime)
        {
            SetAnimatorSpeed(0);
            m_pauseTime = miliSec;
        }
    }

    /// <summary>
    /// Clears every known trigger before setting the new one, so queued triggers cannot fire
    /// afterwards. A dead fighter keeps its animation, but cleanUpEffects and handle still apply;
    /// handle runs after the next animation's length.
    /// </summary>
    public void PlayAnimation(string anim, bool cleanUpEffects = false, OnAnimationEnd handle = null)
    {
        if (!IsDead)
        {
            ResetAllTriggers ();
            animators[m_formIndex].SetTrigger(anim);
        }
        if (cleanUpEffects)
        {
            ClearSkillEvents();
        }
        if(null != handle)
        {
            StartCoroutine(WaitForAnimationEnd(handle));
        }
    }

    /// <summary>
    /// Same as the string overload, but anim indexes ActorState.SKILL_ANIMATION_HASH.
    /// </summary>
    public void PlayAnimation(int anim, bool cleanUpEffects = false, OnAnimationEnd handle = null)
    {
        if (!IsDead)
        {
            ResetAllTriggers ();
            animators[m_formIndex].SetTrigger(ActorState.SKILL_ANIMATION_HASH[anim]);
        }
        if (cleanUpEffects)
        {
            ClearSkillEvents();
        }
        if (null != handle)
        {
            StartCoroutine(WaitForAnimationEnd(handle));
        }
    }

    /// <summary>
    /// The normal form resets m_UsedTriggers and the transformed form resets m_skillTriggers, each
    /// on its own animator.
    /// </summary>
    public void ResetAllTriggers ()
    {
        if (null == mActorData)
        {
            return;
        }
        if (m_formIndex == 0)
        {
            for (int i = 0; i < mActorData.m_UsedTriggers.Count; i++)
            {
                animators[0].ResetTrigger (mActorData.m_UsedTriggers [i]);
            }
        }
        else
        {
            for (int i = 0; i < mActorData.m_skillTriggers.Count; i++)
            {
                animators[1].ResetTrigger (mActorData.m_skillTriggers [i]);
            }
        }
    }
    
    /// <summary>
    /// Polls each frame until State reports a nonzero length, then waits that long.
    /// </summary>
    private IEnumerator WaitForAnimationEnd(OnAnimationEnd callback)
    {
        float delaySeconds = 0;
        while(delaySeconds == 0)
        {
            yield return null;
            delaySeconds = State.GetNextAnimationLength();
        }

        // WaitForSeconds follows Time.timeScale, not animator speed, so hit-stop or freeze does
        // not lengthen this wait.
        yield return new WaitForSeconds(delaySeconds);

        callback();
    }

    public delegate void OnAnimationEnd();
    
    /// <summary>
    /// Plays skill idx on targets given by the caller, with no target detection, MP cost or
    /// cooldown. SkillBreak stops any earlier skill sound first.
    /// </summary>
    public void PlayNormalSkill(int idx, List<ActorDummy> allTargets)
    {
        if (IsDead)
        {
            return ;
        }
        m_isIdle = false;
        animators[m_formIndex].applyRootMotion = false;

        mCurSkillIndex = idx;
        SkillBreak();

        mCurPlayingSkillSE = SEToolkit.PlayHeroSkillSE (currentSkill.SkillIDBase);

        PlayAnimation (currentSkill.mSkillData.animName);
        currentSkill.hitTargets = allTargets;
        ResetHitCounter (currentSkill);
        ResetSkillEvents ();
    }

    /// <summary>
    /// Cost = −costEnergy + mExtraEffect.mMpCostAdjust − cost reduction. The skill fails when that exceeds current MP.
    /// </summary>
    public virtual void PlayMannualSkill(int skillIdx)
    {
        if (IsDead || GetEnemyList ().Count == 0)
        {
            return ;
        }
        m_isIdle = false;
        m_buffPool.CheckBuffOnAttack();

        animators[m_formIndex].applyRootMotion = false;

        mCurSkillIndex = skillIdx;
        // Example: costEnergy -50, mMpCostAdjust 5 and mp_save 10 give 50 + 5 − 10 = 45 MP.
        float cost = -currentSkill.mSkillData.costEnergy + currentSkill.mExtraEffect.mMpCostAdjust - mActorData.mFightAttribute[0].mp_save;
        if (cost > mActorData.GetMp())
        {
            return ;
        }
        ChangeMp(-cost);
        AudioSystem.Instance.play (158);
        SkillBreak();

        mCurPlayingSkillSE = SEToolkit.PlayHeroSkillSE (currentSkill.SkillIDBase);

        DetectAttackTarget (currentSkill);

        ResetHitCounter(currentSkill);

        PlaySkillAnimation ();

        FaceToNearestEnemy();

        // The ending skill disables itself after use; any other manual skill disables the
        // transform skill instead.
        if (mCurSkillIndex == SkillManager.ENDSKILL)
        {
            CreateEffect (601015);
            EnableEndingSkill (false);
        }
        else
        {
            CreateEffect (601014);
            EnableTransformSkill (false);
        }

        currentSkill.ResetExtraEffectValue (this);

        if (IsMonster () && (currentSkill.mSkillData.callEffect & 257) != 0)
        {
            BattleSceneManager.GetInstance().FingerOutDefendSkill();
        }

        ResetPileCD ();

        BeheadSystem.GetInstance().EntryPile(this);

        // Speed = skill weight / pile time: weight 2 over a pile time of 4 plays at 0.5. A result
        // of 0 or below falls back to 1.
        m_skillAnimSpeed = currentSkill.mWeight / BeheadSystem.GetInstance ().m_pile_time;

        if (m_skillAnimSpeed <= 0)
        {
            m_skillAnimSpeed = 1;
        }

        isRussian = true;
        if (!IsMonster ())
        {
            DataManager.Instance.comboData.addHeroEvaluate (ComboData.EvaluateType.ShiFangJiNeng, null);
        }
    }

    /// <summary>
    /// Only fighters with a dead skill switch to it and set up its targets and events. Every
    /// fighter then stops skill sound and plays its death-style sound and voice.
    /// </summary>
    public void PlayDeadSkill()
    {
        if (mActorData.HasSkill(SkillManager.DEADSKILL))
        {
            m_isIdle = false;
            animators[m_formIndex].applyRootMotion = false;

            mCurSkillIndex = SkillManager.DEADSKILL;

            DetectAttackTarget(currentSkill);
            ResetHitCounter(currentSkill);
            ResetSkillEvents();

            currentSkill.ResetExtraEffectValue(this);
        }

        SkillBreak();
        SEToolkit.PlayEffectSE(mDeadBreakEffectIds[(int)mDeadStyle]);
        AudioSystem.Instance.play(mActorData.mHeroData.voice);
    }

    /// <summary>
    /// Zeroes the cooldown so Update can use the queued skill on its next idle frame, and resets
    /// the queued skill's extra effect values now.
    /// </summary>
    public void SetNextSkill(int idx)
    {
        m_nextSkillIndex = idx;
        m_attackCooldown = 0;
        if(mActorData.GetSkillInfo[m_formIndex][m_nextSkillIndex] != null)
        {
            mActorData.GetSkillInfo[m_formIndex][m_nextSkillIndex].ResetExtraEffectValue(this);
        }
    }

    /// <summary>
    /// Takes the next skill from the form's loop; a missing or level-0 entry falls back to index 0,
    /// and a skill queued by SetNextSkill overrides both. When a buff disables that category
    /// nothing plays, though the cooldown has already been set.
    /// </summary>
    public void PlayNextSkill()
    {
        try
        {
            if (IsDead)
            {
                return;
            }
            animators[m_formIndex].applyRootMotion = false;
            m_attackCooldown = mActorData.mHeroData.SPEED_;
            // Guards the read against an index past the end of this form's loop.
            if (mCurActionIndex >= mActorData.m_SkillLoops[m_formIndex].Length)
            {
                mCurActionIndex = 0;
            }
            mCurSkillIndex = mActorData.m_SkillLoops[m_formIndex][mCurActionIndex];
            if (null == currentSkill || 0 == currentSkill.mSkillLevel)
            {
                mCurSkillIndex = 0;
            }
            if (m_nextSkillIndex >= 0)
            {
                mCurSkillIndex = m_nextSkillIndex;
                m_nextSkillIndex = -1;
            }
            else
            {
                // Queued skills were already reset by SetNextSkill, so only loop skills are reset
                // here.
                currentSkill.ResetExtraEffectValue(this);
            }
            if(m_buffPool.GetDisablePlaySkill(currentSkill.mSkillData.skillCategory))
            {
                return ;
            }

            m_isIdle = false;
            isRussian = false;
            SkillBreak();
            mCurPlayingSkillSE = SEToolkit.PlayHeroSkillSE (currentSkill.SkillIDBase);
            if (!misMoving)
            {
                UpdatePosition(BattleSceneManager.GetInstance().GetFightRoundTrans());
            }
            // The loop advances only after the skill passed the disable check, so a blocked skill
            // is tried again next time.
            mCurActionIndex++;
            if (mCurActionIndex >= mActorData.m_SkillLoops[m_formIndex].Length)
            {
                mCurActionIndex = 0;
            }
            // Skills other than index 0 that use target-select code 10 also play effect 401061.
            if (mCurSkillIndex > 0 && currentSkill.mSkillData.targetSelect == 10)
            {
                CreateEffect(401061);
            }

            DetectAttackTarget(currentSkill);
            ResetHitCounter(currentSkill);
            PlaySkillAnimation();

            // A normal attack grants MP, clamped between MP_COST_MIN and MP_COST_MAX.
            float cost = Mathf.Clamp(currentSkill.mSkillData.costEnergy + (float)actorData.mFightAttribute[0].mp_recover + m_buffPool.GetExtraMPRecover (), GameDefines.MP_COST_MIN, GameDefines.MP_COST_MAX);
            // Example: costEnergy 10, mp_recover 5 and a buff bonus of 2 give 17 MP when inside
            // the clamp range; level None shows no number.
            ChangeMp(cost, DamageInfoManager.NumberLevel.None);
            m_buffPool.CheckBuffOnAttack();

            if (mCurSkillIndex == SkillManager.AUTOSKILL)
            {
                BeheadSystem.GetInstance().CurBattleWindow.showSkillTip(this, 1, currentSkill.GetSkillId());
            }
        }
        catch(Exception e)
        {
            LogManager.GetInstance().LogException(name + " Play Next Skill Error. form: " + FormIndex + " skill index: " + mCurActionIndex, e, LogManager.ModuleFilter.Battle, this);
        }
    }

    private void PlaySkillAnimation()
    {
        bool added = false;

        // With a chance of odds percent, checked per qualifying target, plays the alternate skill
        // animation and triggers its extra skill instead.
        if(null != currentSkill.mExtraEffect.replaceSkillInfo)
        {
            for(int i = 0, to = currentSkill.hitTargets.Count;i<to;i++)
            {
                if (0 == currentSkill.mExtraEffect.replaceSkillInfo.buff || currentSkill.hitTargets[i].buffPool.HasBuff(currentSkill.mExtraEffect.replaceSkillInfo.buff))
                {
                    // Range(0, 100) gives 0–99 and the test is <=, so odds 10 passes on 11 of 100
                    // values.
                    int per = UnityEngine.Random.Range(0, 100);
                    if (per <= currentSkill.mExtraEffect.replaceSkillInfo.odds)
                    {
                        added = true;
                        break;
                    }
                }
            }
        }

        if (added)
        {   
            // The replacement name is "Skill " plus the anim number. Events are cleared rather
            // than reset, so the normal skill's hit events don't fire and the extra skill does the
            // work.
            PlayAnimation ("Skill " + currentSkill.mExtraEffect.replaceSkillInfo.anim, true);
            TriggerExtraSkill (currentSkill.mExtraEffect.replaceSkillInfo.skill, currentSkill.hitTargets);
        }
        else
        {
            PlayAnimation (currentSkill.mSkillData.animName);
            ResetSkillEvents ();
        }
    }

    /// <summary>
    /// Every condition must hold: no manual skill running, not moving, in range, no slash layer or
    /// pile pause, not dizzy, an animator state that allows it, fighting, skill learned, enough MP
    /// by the same cost formula as PlayMannualSkill, and no buff ban.
    /// </summary>
    public bool CanUseSkill(int index)
    {
        if (false == isRussian &&
            false == misMoving &&
            true == m_inAttackRange &&
            BeheadSystem.GetInstance().SlashLayer == 0 &&
            !BeheadSystem.GetInstance().IsStartedSlashLayer &&
            !BeheadSystem.GetInstance().IsPilePaused &&
            !isDizzy &&
            m_actorStates[m_formIndex].CanPlayEndingSkill() &&
            BattleSceneManager.GetInstance().IsFighting() &&
            0 < mActorData.GetSkillInfo[m_formIndex][index].mSkillLevel &&
            mActorData.GetMp() >= -mActorData.GetSkillInfo[m_formIndex][index].mSkillData.costEnergy + mActorData.GetSkillInfo[m_formIndex][index].mExtraEffect.mMpCostAdjust - mActorData.mFightAttribute[0].mp_save &&
            !buffPool.GetDisableFinnalSkill(index))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Nothing happens when the enemy list is null or no nearest enemy with a model is found.
    /// </summary>
    protected void FaceToNearestEnemy()
    {
        List<ActorDummy> temp = GetEnemyList ();
        if (null != temp)
        {
            ActorDummy nearest = TargetDetector.FindNearestActor (this, temp, JobType.None, TargetType.All, true);
            
            if (null != nearest && null != nearest.dummyObject)
            {
                Vector3 targetPos = nearest.dummyObject.transform.position;
                // The target height is set to the fighter's own, so the model turns only about the
                // vertical axis.
                targetPos.y = dummyObject.transform.position.y;
                dummyObject.transform.LookAt(targetPos);
            }
        }
    }

    public void FaceToTarget(GameObject target, GameDefines.PrivotPoint privot = GameDefines.PrivotPoint.Root)
    {
        GameObject showTarget = GHelper.getSubGameObjectByPath(target, FxController.mountPointPath[(int)privot]);

        Vector3 player = showTarget.transform.position;
        player.y = dummyObject.transform.position.y;
        dummyObject.transform.LookAt(player);
    }

    /// <summary>
    /// Looks one unit along round-space x from aqj, +x for heroes and −x for monsters, converted to
    /// world through the round transform.
    /// </summary>
    public void FaceToForward()
    {
        Vector3 target = aqj; 
        if (!IsMonster())
        {
            target.x += 1.0f;
        } else
        {
            target.x -= 1.0f;
        }
        Vector3 player = BattleSceneManager.GetInstance().GetFightRoundTrans().localToWorldMatrix.MultiplyPoint(target);
        dummyObject.transform.LookAt(player);
    }

    /// <summary>
    /// A zero heal on a fighter whose healed factor is 0 still shows a 0 heal number, since
    /// ChangeHp shows nothing for 0.
    /// </summary>
    protected void BeHealed(float healHp, DamageInfoManager.NumberLevel level)
    {
        ChangeHp(healHp, level);
        if (healHp == 0 && mActorData.GetActorHealed() == 0)
        {
            DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(dummyObject, HeadBonePath).transform, DamageInfoManager.TypeID.Heal, 0);
        }
    }

    /// <summary>
    /// Only interrupts when the fighter's current skill category is 1 or 4 with breakable nonzero; alive, not
    /// casting a manual skill, and active.
    /// </summary>
    protected void BeBreak()
    {
        if (currentSkill.mSkillData.skillCategory != 1 && currentSkill.mSkillData.skillCategory != 4)
        {
            return;
        }
        if (currentSkill.mSkillData.breakable == 0)
        {
            return;
        }
        if (IsDead || true == isRussian || false == gameObject.activeSelf)
        {
            return;
        }
        ࢅ = true;
        SkillBreak();
        PlayAnimation("Hit", true);
        if(BeheadSystem.GetInstance ().IsEnterPile)
        {
            Resume (true);
        }
    }

    protected bool AgentDone()
    {
        return !agents[m_formIndex].pathPending && AgentStopping();
    }

    /// <summary>
    /// Done when within stopping distance, or when under 1 unit and the distance grew since the
    /// last call, which catches overshoot: 0.6 followed by 0.8 stops.
    /// </summary>
    protected bool AgentStopping()
    {
        if((agents[m_formIndex].remainingDistance < 1) && (agents[m_formIndex].remainingDistance > m_lastRemainingDistance))
        {
            return true;
        }
        m_lastRemainingDistance = agents[m_formIndex].remainingDistance;
        return m_lastRemainingDistance <= agents[m_formIndex].stoppingDistance;
    }

    /// <summary>
    /// Bands damage over target max HP using HURT_AMOUNT_SHARES in ascending order; an attacker in
    /// the transformed form lifts each band. A share between shares[0] and shares[1] is Small, or
    /// Huge when transformed, and anything above shares[2] is Huge for both.
    /// </summary>
    protected HurtAmount CheckHurtAmount(float hurtVal, ActorDummy target)
    {
        float per = hurtVal / target.actorData.mFightAttribute[0].hp;
        if (per <= 0)
        {
            return HurtAmount.None;
        }
        if (per <= GameDefines.HURT_AMOUNT_SHARES[0])
        {
            if(m_formIndex==1)
            {
                return HurtAmount.Middle;
            }
            return HurtAmount.Little;
        }
        else if (per <= GameDefines.HURT_AMOUNT_SHARES[1])
        {
            if(m_formIndex==1)
            {
                return HurtAmount.Huge;
            }
            return HurtAmount.Small;
        }
        else if (per <= GameDefines.HURT_AMOUNT_SHARES[2])
        {
            if(m_formIndex==1)
            {
                return HurtAmount.Huge;
            }
            return HurtAmount.Middle;
        }
        else
        {
            return HurtAmount.Huge;
        }
    }

    /// <summary>
    /// Maps aqj into the round's world space, then drops the model onto the ground below it.
    /// Without a ground hit the mapped point stays as it is.
    /// </summary>
    public void UpdatePosition(Transform tran)
    {
        if (null != tran)
        {
            dummyObject.transform.position = tran.localToWorldMatrix.MultiplyPoint(aqj);
            Ray ray = new Ray(dummyObject.transform.position, Vector3.down);
            RaycastHit hit;
            // Layer mask 1024 has only layer 10 set; the ray reaches 100 units down and the model
            // is lifted 0.08 above the hit point.
            LayerMask groundMask = 1024;
            if (Physics.Raycast(ray, out hit, 100f, groundMask.value))
            {
                dummyObject.transform.position = hit.point;
                dummyObject.transform.Translate(0, 0.08f, 0);
            }
        }
    }

    /// <summary>
    /// While moving, the fighter faces the agent's steering target once it is more than 1 unit away
    /// (squared length above 1); while idle it faces the nearest enemy.
    /// </summary>
    protected void UpdateOrientation()
    {
        if (mbCanEndingSkill)
        {
            return;
        }
        if (misMoving)
        {
            Vector3 dir = agents[m_formIndex].steeringTarget;
            dir.y = dummyObject.transform.position.y;
            Vector3 distance = dir - dummyObject.transform.position;
            if (distance.sqrMagnitude > 1)
            {
                dummyObject.transform.LookAt(dir);
            }
        }
        else if (m_isIdle)
        {
            FaceToNearestEnemy();
        }
    }

    /// <summary>
    /// During a manual skill the skill speed is used. Otherwise the speed is 1, the actor speed
    /// while fighting, or in Slash the item speed-up, falling back to quick when that is 0.
    /// </summary>
    protected void UpdateAnimatorSpeed()
    {
        if (isRussian)
        {
            if (currentAnimator.speed != m_skillAnimSpeed)
            {
                SetAnimatorSpeed(m_skillAnimSpeed);
            }
        } else
        {
            float animatorSpeed = 1.0f;
            if(BattleSceneManager.GetInstance()._battle_state_prop == BattleState.Fighting)
            {
                animatorSpeed = mActorData.GetActorSpeed();
            }
            else if(BattleSceneManager.GetInstance()._battle_state_prop == BattleState.Slash)
            {
                animatorSpeed = BattleSceneManager.GetInstance().itemSpeedUpTime;
                if(animatorSpeed == 0)
                {
                    animatorSpeed = mActorData.mFightAttribute[0].quick;
                }
            }

            if(currentAnimator.speed != animatorSpeed)
            {
                SetAnimatorSpeed(animatorSpeed);
            }
        }
    }

    public void SetConstSpeed(bool isConstSpeed)
    {
        isSpeedLocked = isConstSpeed;
    }

    /// <summary>
    /// Also sets each stay effect and tracked effect to the same speed so the visuals stay in step.
    /// Nothing changes while the speed is locked or already equal.
    /// </summary>
    public virtual void SetAnimatorSpeed(float aniSpeed)
    {
        if (currentAnimator.speed == aniSpeed || isSpeedLocked)
        {
            return;
        }
        currentAnimator.speed = aniSpeed;
        for (int i = 0; i < skillEffects.Length; i++)
        {
            if(skillEffects[i]!=null)
            {
                skillEffects[i].playbackSpeed = aniSpeed;
            }
        }
        for (int i = 0; i < m_effects.Count; i++)
        {
            m_effects[i].SetPlaybackSpeed(aniSpeed);
        }
    }

    /// <summary>
    /// Call before each use of a skill: it re-arms the first-hit effects and clears the per-target
    /// hit and miss counts.
    /// </summary>
    public void ResetHitCounter(SkillInfo skill)
    {
        skill.mFirstHit = true;
        skill.hitCounter.Clear();
        skill.missCounter.Clear();
    }

    public int GetSummonsCount()
    {
        int cnt = 0;
        for(int i=0; i<m_summons.Count;i++)
        {
            if (null != m_summons[i] && false == m_summons[i].IsDead)
            {
                cnt++;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Walks backwards so RemoveAt doesn't skip entries. Returns the data of the last living summon
    /// removed in that walk, which is the lowest-index one, or null; null entries stay in the list.
    /// </summary>
    public SkillSummon RemoveSummons(bool removeEternalSum)
    {
        SkillSummon res = null;
        for(int i = m_summons.Count-1;i >= 0; i--)
        {
            if (null != m_summons[i])
            {
                if(m_summons[i].m_removableSummon || removeEternalSum)
                {
                    BattleSceneManager.GetInstance().RemoveSummon(m_summons[i]);
                    if (!m_summons[i].IsDead)
                    {
                        res = m_summons[i].m_summonData;
                    }
                    m_summons.RemoveAt(i);
                }
            }
        }
        return res;
    }

    /// <summary>
    /// Returns 0 while the agent is off or still planning, so callers read "no distance left"
    /// rather than a stale value.
    /// </summary>
    public float GetRemainingDistance()
    {
        if(!(agents[m_formIndex].enabled) || (agents[m_formIndex].pathPending))
        {
            return 0;
        }
        return agents[m_formIndex].remainingDistance;
    }

    public void ShowHeadInfo(bool val)
    {
        if (null != mHeadInfo)
        {
            mHeadInfo.show(val);
        }
    }

    /// <summary>
    /// Renderer.material returns this renderer's own material instance, so the backup is that
    /// instance rather than the shared asset.
    /// </summary>
    public void BackupMaterial()
    {
        if (null != renderers[0])
        {
            m_backupMaterials[0] = renderers[0].material;
        }
        if (null != renderers[1])
        {
            m_backupMaterials[1] = renderers[1].material;
        }
    }

    public void RecoverMaterial()
    {
        if (null != renderers[0])
        {
            renderers[0].material = m_backupMaterials[0];
        }
        if (null != renderers[1])
        {
            renderers[1].material = m_backupMaterials[1];
        }
    }

    /// <summary>
    /// Copies the current material before setting _Color so the change stays on this renderer.
    /// index is not used; the active form is the one colored.
    /// </summary>
    public void SetMainColor(int index, Color col)
    {
        if (null != renderers[m_formIndex])
        {
            Material mat = new Material(renderers[m_formIndex].material);
            mat.SetColor("_Color", col);
            renderers [m_formIndex].material = mat;
        }
    }

    /// <summary>
    /// m_inDelayedHpChange is true only while this delayed change runs.
    /// </summary>
    protected IEnumerator DelayChangeHp(float num, float tar, DamageInfoManager.NumberLevel level)
    {
        yield return new WaitForSeconds(tar);
        m_inDelayedHpChange = true;
        ChangeHp (num, level);
        m_inDelayedHpChange = false;
    }

    /// <summary>
    /// Waits for the end of the frame so the buffs are cleared only after the rest of this frame's
    /// death handling.
    /// </summary>
    protected IEnumerator DelayClearBuff()
    {
        yield return new WaitForEndOfFrame();
        if (null != m_buffPool)
        {
            m_buffPool.Clear ();
        }
    }

    /// <summary>
    /// Inclusive: 800 of 1000 HP counts as less than 0.8.
    /// </summary>
    public bool HpLessThan (float rate)
    {
        return (float)actorData.GetHp () <= (float)actorData.mFightAttribute [0].hp * rate;
    }

    /// <summary>
    /// Buff 68 keeps the fighter in a dead state pending rebirth. m_rebirthHpRate is the revival HP fraction: 30
    /// becomes 0.3.
    /// </summary>
    public bool CanReborn()
    {
        // Without buff 68 it returns false and changes nothing. With it, the fighter plays Die and
        // is marked dead, and buffs are cleared through RebornClear.
        if( m_buffPool.HasBuff(68))
        {
            Buff bu = m_buffPool.GetFirstBuff(68);
            PlayAnimation("Die", true);
            IsDead = true; 
            m_rebirthHpRate = bu.m_Info.iParamA * 0.01f;
            rebornBuffId = bu.m_Info.iParamB;
            m_buffPool.RebornClear();
            mActorData.notify(0);
            return true;
        }
        return false;
    } 

    /// <summary>
    /// A transformed fighter reverts to form 0; otherwise form 0's model is hidden now and
    /// reactivated next frame by RebornActive. HP is then reset and lowered to the rebirth
    /// fraction, passives and battle buffs are re-applied, and the reborn buff is added once.
    /// </summary>
    public void Reborn()
    {
        m_buffPool.RebornClear();
        if (m_formIndex == 1)
        {
            TransformFromTo (1, 0);
        }
        else
        {
            m_models[0].SetActive(false);
            StartCoroutine(RebornActive());
        }
        mActorData.InitHpMpInfo();
        // Keeps the fraction m_rebirthHpRate of max HP: 1000 with 0.3 gives 300.
        mActorData.SimpleChangeHp(-mActorData.GetHp() * (1.0f - m_rebirthHpRate));
        m_attackCooldown = 0;
        IsDead = false;
        m_rebirthHpRate = 0.0f;
        InitPassivitySkillBuffs();
        BattleBuffManager.GetInstance().AddBattleBuff(this, BattleBuffManager.GetInstance().HeroBuffs);
        BattleBuffManager.GetInstance().AddBattleBuff(this, BattleBuffManager.GetInstance().MonsterBuffs);
        if (0 != rebornBuffId)
        {
            m_buffPool.AddBuff (rebornBuffId, this);
            rebornBuffId = 0;
        }
    }

    private IEnumerator RebornActive()
    {
        yield return null;
        m_models[0].SetActive(true);
    }
    
    /// <summary>
    /// Binds the head bar at once; Start uses the asynchronous bind when this hasn't run.
    /// </summary>
    public void InitHeadInfo()
    {
        if (null == mHeadInfo)
        {
            HeadInfoManager.Instance.bindHeadInfoImmediately(OnHeadInfoLoadFinish);
        }
    }

    /// <summary>
    /// Starts the delayed effect for the first friend whose buff 88 has m_StartTime at or below 0,
    /// and for at most one friend per call.
    /// </summary>
    public void OnBuff37()
    {
        List<ActorDummy> targets = GetFriendList();
        for(int i = 0; i < targets.Count; i++)
        {
            Buff buff = targets[i].buffPool.GetFirstBuff(88);
            if(null!= buff && buff.m_StartTime <= 0)
            {
                StartCoroutine(TriggerBuff88(buff, targets[i]));
                break;
            }
        }
    }

    /// <summary>
    /// The delay is in milliseconds. m_StartTime is set to the buff's fParam, so OnBuff37 skips this buff
    /// until m_StartTime is back to 0 or below.
    /// </summary>
    private IEnumerator TriggerBuff88(Buff buff, ActorDummy target)
    {
        yield return new WaitForSeconds(buff.m_Info.delay * 0.001f);
        buff.m_StartTime = buff.m_Info.fParam;

        target.m_buffPool.AddBuff(buff.m_Info.iParamA, target, null);
        target.ChangeMp(buff.m_Info.iParamB,DamageInfoManager.NumberLevel.Normal);
    }

    /// <summary>
    /// Points the active form's listener at the current skill's events, so call it after changing
    /// mCurSkillIndex or the form.
    /// </summary>
    public void ResetSkillEvents()
    {
        m_animationListeners[m_formIndex].EventSource = currentSkill.mEvents;
    }

    public void ClearSkillEvents ()
    {
        m_animationListeners[m_formIndex].EventSource = null;
    }

    /// <summary>
    /// Binds the head bar asynchronously unless it already exists, and starts the RandomJump loop.
    /// </summary>
    protected virtual void Start()
    {
        if (null == mHeadInfo)
        {
            HeadInfoManager.Instance.bindHeadInfo (OnHeadInfoLoadFinish);
        }

        StartCoroutine(RandomJump());
    }
    
    /// <summary>
    /// Order matters: the old form is hidden, pause and freeze are applied, and the frame ends if
    /// the animator is at speed 0, so timers, cooldown and AI all wait during hit-stop and freeze.
    /// A dead fighter still counts down transform and summon time before returning.
    /// </summary>
    protected virtual void Update()
    {
        // DEAD_TYPE_NORMAL is 0, so this hides form 0 or 1 and ignores -1.
        if (m_formToHide == (int)DeadStyle.DEAD_TYPE_NORMAL || m_formToHide == 1)
        {
            m_models[m_formToHide].SetActive(false);
            m_formToHide = -1;
        }

        CheckPauseTime();
        if (currentAnimator.speed == 0)
        {
            return;
        } 

        CheckRestTime();
        if (IsDead)
        {
            return;
        }

        CheckDizzyState();

        //转向目标
        UpdateOrientation();
        //上次攻击，休息时间
        if (!BeheadSystem.GetInstance ().IsEnterPile && !isDizzy)
        {
            // The cooldown runs at animator speed: at speed 1.5, one second removes 1.5.
            m_attackCooldown -= Time.deltaTime * currentAnimator.speed;
        }

        // 装备技能 Technology
        for (int i = 0; i < equipmentSkills.Count; i++)
        {
            equipmentSkills[i].Update();
        }

        // 额外技能 Superpotency
        for(int i = m_extraSkills.Count-1; i >= 0; i--)
        {
            if(m_extraSkills[i].Update())
            {
                m_extraSkills.RemoveAt(i);
            }
        }

        // On arrival before the battle, Show plays and this frame ends; while the battle is in the
        // Moving state, the fighter reports ready and can attack at once.
        if (agents[m_formIndex].enabled && AgentDone())
        {
            StopRunning();
            if(BattleSceneManager.GetInstance().IsBeforeBattle())
            {
                animators[m_formIndex].SetTrigger("Show");
                animators[m_formIndex].applyRootMotion = true;
                return;
            }
            else if(BattleSceneManager.GetInstance()._battle_state_prop == BattleState.Moving)
            {
                BattleSceneManager.GetInstance().OnHeroReadyFight(gameObject);
                FaceToNearestEnemy();
                m_attackCooldown = 0f;
            }
        }
        if (BattleSceneManager.GetInstance().IsFighting() && m_isIdle)
        {
            m_inAttackRange = CheckAttackDistance ();
            if (m_inAttackRange && m_attackCooldown <= 0)
            {
                // A 0.2 s retry delay; PlayNextSkill replaces it with the full SPEED_ cooldown
                // when it runs, and it runs only if some enemy is still alive.
                m_attackCooldown = 0.2f;
                List<ActorDummy> enemies = GetEnemyList ();
                for(int i = 0; i < enemies.Count; i++)
                {
                    if (!enemies [i].IsDead)
                    {
                        PlayNextSkill ();
                        break;
                    }
                }
            }
        }
    }

    protected virtual void LateUpdate()
    {
    }

    /// <summary>
    /// Buff 74 splits the hit: iParamA/10000 goes to the linked actor and iParamB/10000 stays. 5000/5000 halves
    /// it.
    /// </summary>
    protected virtual bool BeHit(ActorDummy target, int hitAnim, float hurt, int hitTime, DamageInfoManager.NumberLevel style)
    {
        Buff bf1;
        if (m_buffPool.HasBuff(89))
        {
            bf1 = m_buffPool.GetFirstBuff(89);
            // Buff 89 adds buff iParamA when one hit exceeds fParam of max HP: 300 of 1000 against
            // 0.25 adds it.
            if (hurt / (float)mActorData.mFightAttribute[0].hp > bf1.m_Info.fParam)
            {
                m_buffPool.AddBuff(bf1.m_Info.iParamA, this);
            }
        }
        Buff bf2 = buffPool.GetFirstBuff(74);
        if (null != bf2 && null != bf2.m_Origin)
        {
            float temp = bf2.m_Info.iParamA * 0.0001f * hurt;
            // The linked share is passed with hit time 0 and Normal style, so it causes no
            // hit-stop on the linked actor.
            bf2.m_Origin.BeHit(target, hitAnim, temp, 0, DamageInfoManager.NumberLevel.Normal);
            hurt = bf2.m_Info.iParamB * 0.0001f * hurt;
        }

        if(style==DamageInfoManager.NumberLevel.Normal)
        {
            AudioSystem.Instance.play(531);
        }
        else if (style == DamageInfoManager.NumberLevel.Cri)
        {
            AudioSystem.Instance.play(532);
        }

        // The attacker's form index is passed as behit, so damage from a transformed attacker
        // shows the Trans number types.
        bool died = ChangeHp(-hurt, style, target.FormIndex);

        // During the pile, a killing hit picks the death style from hitAnim, adds that style's
        // material and stores mDeadStyle, which OnBreakEvent and CreateDeadBreakEffect then use.
        if (died && BeheadSystem.GetInstance().IsEnterPile)
        {
            AddRenderMaterial (mDeadStyleMaterial [hitAnim]);
            mDeadStyle = (DeadStyle)hitAnim;
        }

        // Soul drops are tried on every hit to an enemy-type fighter, alive or not.
        if(mActorData.IsType(ActorType.Enemy))
        {
            DropManager.Instance.TryDropSoul(this);
        }

        if (false == IsDead)
        {
            if (hitTime != 0)
            {
                PauseAnimator (hitTime);
            }

            // Counter skills and buffs hit back at the attacker unless it is a pet; the
            // GetStrikeBackSkill(false) counter applies only outside the pile.
            int counterID = m_buffPool.GetStrikeBackSkill (true);
            if (counterID != 0 && target.GetType () != typeof(PetDummy))
            {
                List<ActorDummy> enemies = new List<ActorDummy> ();
                enemies.Add (target);
                TriggerExtraSkill (counterID, enemies);
            }
            int buffID = m_buffPool.GetStrikeBackBuff ();
            if (buffID != 0 && target.GetType () != typeof(PetDummy))
            {
                target.buffPool.AddBuff (buffID, this);
            }

            if (!BeheadSystem.GetInstance ().IsEnterPile)
            {
                counterID = m_buffPool.GetStrikeBackSkill (false);
                if (counterID != 0 && target.GetType () != typeof(PetDummy))
                {
                    List<ActorDummy> enemies = new List<ActorDummy> ();
                    enemies.Add (target);
                    TriggerExtraSkill (counterID, enemies);
                }
            }
        }
        return died;
    }

    /// <summary>
    /// Returns the hit-stop in milliseconds: Little gets 100 only inside the pile, Small 200,
    /// Middle 400 and Huge 500. Little uses hitEffects[0] and the others hitEffects[1];
    /// ProcessHurtEffect scales the result by m_hitSyncFactor.
    /// </summary>
    protected virtual int OnCreateHitEffect(SkillHurt effect, HurtAmount amount)
    {
        int duratime = 0;
        switch (amount)
        {
            case HurtAmount.None:
                break;
            case HurtAmount.Little:
                CreateEffect(effect.hitEffects[0]);
                if (BeheadSystem.GetInstance().IsEnterPile)
                {   
                    duratime = 100;
                    BattleCameraDummy.GetInstance().ShakeCamera(0.2f, 0.2f, 0.1f);
                }
                break;
            case HurtAmount.Small:
                duratime = 200;
                BattleCameraDummy.GetInstance().ShakeCamera(0.5f, 0.2f, 0.2f);
                CreateEffect(effect.hitEffects[1]);
                break;
            case HurtAmount.Middle:
                duratime = 400;
                BattleCameraDummy.GetInstance().ShakeCamera(0.8f, 0.2f, 0.4f);
                CreateEffect(effect.hitEffects[1]);
                break;
            case HurtAmount.Huge:
                duratime = 500;
                BattleCameraDummy.GetInstance().ShakeCamera(1.2f, 0.5f, 0.5f);
                CreateEffect(effect.hitEffects[1]);
                break;
        }
        return duratime;
    }

    /// <summary>
    /// Die is triggered before IsDead is set, because PlayAnimation skips the trigger for dead
    /// fighters. Buffs are cleared at the end of the frame, and every enemy and friend gets an
    /// OnOtherDie notice typed by side and pet status. This base version always returns true.
    /// </summary>
    public virtual bool OnDie()
    {
        BeheadSystem.GetInstance().HeroSumEndingSkillHurt();
        BeheadSystem.GetInstance().MonsterSumEndingSkillHurt();
        PlayAnimation("Die", true);
        if (m_freezeTime != 0)
        {
            Resume(true);
        }
        PlayDeadSkill();
        IsDead = true;
        StartCoroutine (DelayClearBuff ());
        if (m_formIndex == 1)
        {
            BattleSceneManager.GetInstance().SetFriendsTransfer(this, false);
        }

        List<ActorDummy> enemies = GetEnemyList();
        ActorDummy act = null;
        for (int i = 0; i < enemies.Count; i++)
        {
            act = enemies[i];
            if (mActorData.IsType(ActorType.Pet))
            {
                act.OnOtherDie(BuffPool.EntityType.EnemyPet);
            }
            else
            {
                act.OnOtherDie(BuffPool.EntityType.EnemyHero);
            }
        }

        List<ActorDummy> friends = GetFriendList();
        ActorDummy frd = null;
        for (int i = 0; i < friends.Count; i++)
        {
            frd = friends[i];
            if (mActorData.IsType(ActorType.Pet))
            {
                frd.OnOtherDie(BuffPool.EntityType.FriendPet); 
            }
            else
            {
                frd.OnOtherDie(BuffPool.EntityType.FriendHero);
            }
        }
        return true;
    }

    /// <summary>
    /// Applies the buffs this fighter's pool lists for that kind of death to itself, with no skill
    /// bonus, then heals a fraction of max HP and gains MP when the pool grants them.
    /// </summary>
    public virtual void OnOtherDie(BuffPool.EntityType type)
    {
        List<int> onDieSkills = m_buffPool.GetBuffsOnDie(type);
        if (null != onDieSkills)
        {
            for (int i = 0; i < onDieSkills.Count; i++)
            {
                ProcessSkillBuffToTarget(onDieSkills[i], null, this);
            }
        }

        float percentge = m_buffPool.GetHpRecoverOnDie(type);
        if(!percentge.Equals(0))
        {
            CreateEffect(601021);
            ChangeHp((float)mActorData.mFightAttribute[0].hp * percentge, DamageInfoManager.NumberLevel.Normal);
        }

        float mp = m_buffPool.GetMpRecoverOnDie(type);
        if(!mp.Equals(0))
        {
            CreateEffect(601093);
            ChangeMp(mp);
        }
    }

    public virtual void OnIdel()
    {
        m_isIdle = true;
    }

    /// <summary>
    /// Saves the volume, pauses and mutes a playing source; ResumeSkillSE treats volume 0 as the
    /// sign that it was paused here.
    /// </summary>
    public void PauseSkillSE(bool all = false)
    {
        if(null == mCurPlayingSkillSE)
        {
            return ;
        }
        if(mCurPlayingSkillSE[0] != null)
        {
            AudioSource audi = mCurPlayingSkillSE[0].source;
            if(null != audi)
            {
                if (audi.isPlaying)
                {
                    this.m_skillSEVolume = audi.volume;
                    audi.Pause();
                    audi.volume = 0;
                }
            }
        }
        if (all && mCurPlayingSkillSE[1] != null)
        {
            AudioSource audi = mCurPlayingSkillSE[1].source;
            if(null != audi)
            {
                if (audi.isPlaying)
                {
                    this.arc = audi.volume;
                    audi.Pause();
                    audi.volume = 0;
                }
            }
        }
    }

    /// <summary>
    /// A source at volume 0 gets its saved volume back and is played again.
    /// </summary>
    public void ResumeSkillSE(bool all = false)
    {
        if (null == mCurPlayingSkillSE)
        {
            return ;
        }
        if(mCurPlayingSkillSE[0]!=null)
        {
            AudioSource audi = mCurPlayingSkillSE[0].source;
            if(null != audi)
            {
                if (audi.volume == 0)
                {
                    audi.volume = this.m_skillSEVolume;
                    audi.Play();
                }
            }
        }
        if (all && mCurPlayingSkillSE[1] != null)
        {
            AudioSource audi = mCurPlayingSkillSE[1].source;
            if(null != audi)
            {
                if (audi.volume == 0)
                {
                    audi.volume = this.arc;
                    audi.Play();
                }
            }
        }
    }

    /// <summary>
    /// Stops every running skill sound and drops the handles, so later pause and resume calls find
    /// nothing.
    /// </summary>
    public void SkillBreak()
    {
        if(null != mCurPlayingSkillSE)
        {
            for(int i = 0; i<mCurPlayingSkillSE.Length;i++)
            {
                if(mCurPlayingSkillSE[i]!=null)
                {
                    mCurPlayingSkillSE[i].stop();
                    mCurPlayingSkillSE[i] = null;
                }
            }
        }
        mCurPlayingSkillSE = null;
    }

    /// <summary>
    /// Overridable hooks with permissive or empty defaults: every fighter counts as in range, and
    /// the ending, transform and pile hooks do nothing unless a subclass overrides them.
    /// </summary>
    public virtual bool CheckAttackDistance()
    {
        return true;
    }

    protected virtual bool CheckEndingSkill()
    { 
        return false;
    }

    public virtual void EnableEndingSkill(bool enable)
    {
    }

    protected virtual bool CheckTransformSkill()
    {
        return false;
    }

    public virtual void EnableTransformSkill(bool enable)
    {
    }

    protected virtual void ResetPileCD()
    {
    }
}
