/*
 * Holds the settings and run state of one visual effect: its action, source and target objects,
 * offsets, scale, callback and table row, with many properties giving other names to the same
 * backing fields. init binds the instance to an FxController, caches the ParticleSystem and
 * Renderer components under it, and loads the TableEffect row when a callback is set. show,
 * SetPlaybackSpeed and TransferTarget then work through that cached controller and those arrays,
 * so init must run before them. pause, resume and stop move mState between its values, and deinit
 * drops the references to scene objects, user data and callback.
 */
using UnityEngine;





using ElviTix.TableUtility;



public class Effect
{
    /// <summary>
    /// Values are distinct powers of two, so several events can be combined as bits in
    /// mConditionType.
    /// </summary>
    public enum EventType
    {
        Arrive = 1,
        Stop = 2,
        Play = 4,
    }
    
    public enum ActionType
    {
        Attach = 0,
        Position = 1,
        Move = 2 ,
        MoveTo = 3 ,
        Trace = 4 ,
        AC = 5 ,
        Line = 6,
    }
 
    public enum EffectType
    {
        Normal = 0,
        Motion = 1,
        Bullet = 2 ,
        // UI effects that BiographyWindow plays by these names; the number is the effect id.
        UIEffect_1292 = 1292,
        UIEffect_1324 = 1324,
        UIEffect_1326 = 1326,
        UIEffect_1346 = 1346,
        UIEffect_destination = 1325,
    }

    public enum StateType
    {
        Run = 0,
        Over = 1 ,
        Stop = 2 ,
        pause = 3 ,
    }

    /// <summary>
    /// Receives which event fired, the effect it belongs to and a GameObject; mConditionType
    /// decides which events are reported.
    /// </summary>
    public delegate void OnEffectCallback(EventType _event , Effect m_effect,UnityEngine.GameObject _gameObject);

    public ActionType mActionType;
    /// <summary>
    /// A new effect starts in Run; Handle casts this value, so Run reads as 0.
    /// </summary>
    public StateType mState = StateType.Run;
    public StateType m_EffectState { get { return mState; } }
    public int mEffectID;
    public int effectID { get { return mEffectID; } }
    public int ID { get { return mEffectID; } }
    public int typeId { get { return mEffectID; } }
    public int mUnityCondition;
    public int mConditionType;
    public string mName;
    public GameObject mTarget;
    public GameObject mSource;
    public float mTraceSpeed;
    public float mHegithOffset;
    public float mLerp;
    public Vector3 mTargetOffSet;
    public Vector3 mFromOffSet;
    public int mMaxCount;
    public int mCount;
    public int mAerial = 1;   // how many times this effect was requested; it is removed when the last request is released
    public OnEffectCallback mEventCallback;
    public float mScale = 1;
    public GameObject mRoot;
    public GameObject mGameObject;
    public GameObject effectRoot { get { return mGameObject; } }
    public GameObject mObject { get { return mGameObject; } }
    public GameObject gameObject { get { return mGameObject; } }
    public GameObject effectObject { get { return mGameObject; } }
    public GameObject _thisInstance { get { return mGameObject; } }
    public GameObject Target { get { return mGameObject; } }
    public GameObject m_follower { get { return mGameObject; } }
    public Vector3 mRotation = Vector3.zero;
    public Vector3 mRotationOffset = Vector3.zero;

    public Vector3 mScaling = Vector3.one;
    public Vector3 mPositionOffset = Vector3.zero;
    public Vector3 mTargetPosition = Vector3.zero;
    public Vector3 mTargetScale = Vector3.one;
    public object mUserData;
    public int mHarmSEBindFrame;
    public TableEffect mTableEffect = null;   
    public TableEffect m_Info { get { return mTableEffect; } }
    /// <summary>Holders sharing this effect (buffs on one target); the last one removes it.</summary>
    public int m_UsedCount = 1;
    
    ParticleSystem[] particleSystems = null;
    Renderer[] renderers = null;
    FxController mFxController = null;
    /// <summary>
    /// -1 is the default; Layer, m_layer and bindObj all read and write this same field.
    /// </summary>
    public int mLayer=-1;
    public int Layer { get { return mLayer; } set { mLayer = value; } }
    public int mPriority = 1;
    /// <summary>Whether the effect is shown in the UI (set by windows that play it there).</summary>
    public bool isUI;
    public bool IsUI { get { return isUI; } set { isUI = value; } }

    // The same settings under the names EffectManager and the FxControllers use.
    public int m_resId { get { return mEffectID; } set { mEffectID = value; } }
    public GameObject m_source { get { return mSource; } set { mSource = value; } }
    public GameObject m_target { get { return mTarget; } set { mTarget = value; } }
    public Vector3 m_pos { get { return mTargetPosition; } set { mTargetPosition = value; } }
    public OnEffectCallback m_callback { get { return mEventCallback; } set { mEventCallback = value; } }
    public ActionType m_action { get { return mActionType; } set { mActionType = value; } }
    public StateType m_state { get { return mState; } set { mState = value; } }
    public float m_velocity { get { return mTraceSpeed; } set { mTraceSpeed = value; } }
    public int m_layer { get { return mLayer; } set { mLayer = value; } }
    /// <summary>Which events call back: Arrive 1, Stop 2, Play 4 (EventType bits).</summary>
    public int m_flag { get { return mConditionType; } set { mConditionType = value; } }
    public TableEffect m_config { get { return mTableEffect; } set { mTableEffect = value; } }
    public object m_param { get { return mUserData; } set { mUserData = value; } }
    public GameObject m_rootNode { get { return mRoot; } set { mRoot = value; } }
    /// <summary>
    /// The only alias that can also set mGameObject; the other alias properties of mGameObject are
    /// read-only.
    /// </summary>
    public GameObject m_rootChild { get { return mGameObject; } set { mGameObject = value; } }
    public Vector3 m_initPos { get { return mPositionOffset; } set { mPositionOffset = value; } }
    public Vector3 m_initRot { get { return mRotation; } set { mRotation = value; } }
    public Vector3 m_initScale { get { return mScaling; } set { mScaling = value; } }
    public Vector3 m_mountOffsetPos { get { return mTargetOffSet; } set { mTargetOffSet = value; } }
    public Vector3 m_mountOffsetRot { get { return mRotationOffset; } set { mRotationOffset = value; } }
    public Vector3 m_mountOffsetScale { get { return mTargetScale; } set { mTargetScale = value; } }
    /// <summary>Prefab of the effect under Resources.</summary>
    public string m_path;
    /// <summary>Seconds the effect lasts once over; 0 or less waits for an explicit stop.</summary>
    public float m_duration;
    public float actLifeTime { get { return m_duration; } }
    public float m_interval;
    /// <summary>Mount on the source (index into FxController.mountPointPath).</summary>
    public int m_mountPoint;
    /// <summary>Mount on the target (index into FxController.mountPointPath).</summary>
    public int m_mountRoot;
    public int m_renderQueue;
    public float m_speedScale = 1;
    /// <summary>0: the finished controller is destroyed, else it is kept for reuse.</summary>
    public int m_isShareFxController;
    public bool canShare { get { return m_isShareFxController != 0; } set { m_isShareFxController = value ? 1 : 0; } }
    public int bindObj { get { return mLayer; } set { mLayer = value; } }
    public GameObject m_Effect { get { return mGameObject; } }
    public int Handle { get { return (int)mState; } }      // non-zero once over, stopped or paused
    public bool paused { get { return mState == StateType.pause; } set { if (value) pause(); else resume(); } }
    public bool KeepAlive;
    public bool isLinear0;
	public void setLayer(int layer){
		mLayer=layer;
	}
    /// <summary>
    /// Component arrays are collected once here, so children added to the controller later are not
    /// reached by show or SetPlaybackSpeed.
    /// </summary>
    public void init( FxController fxctrl)
    {
        mFxController = fxctrl;
        particleSystems = fxctrl.GetComponentsInChildren<ParticleSystem>();
        renderers=fxctrl.GetComponentsInChildren<Renderer>();
        if (null != mEventCallback)
        {
            // The table row is fetched by mEffectID only when a callback exists; without one,
            // mTableEffect and mConditionType keep whatever they already held.
            mTableEffect = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), mEffectID) as TableEffect;
            // 6 enables Stop (2) and Play (4); a soundBind of 2 also adds Arrive (1), giving 7.
            mConditionType = 6;
            if (mTableEffect.soundBind == 2)
            {
                mConditionType |= 0x01;
            }
        }
        return;
    }

    /// <summary>
    /// Only the object, user data and callback references are cleared; ID, state, offsets, table
    /// row, controller and cached component arrays are kept.
    /// </summary>
    public void deinit()
    {
        mTarget = null;
        mSource = null;
        mRoot = null;
        mGameObject = null;
        mUserData = null;
        mEventCallback = null;
        
        return;
    }

    /// <summary>
    /// Copies configuration from other and shares its target, source, callback, user data and table
    /// row references; this instance's state, root and effect objects, layer, controller, cached
    /// components and the m_-prefixed fields such as path and duration stay unchanged.
    /// </summary>
    public void clone(Effect other)
    {
        mActionType = other.mActionType;
        mEffectID = other.mEffectID;
        mName = other.mName;
        mTarget = other.mTarget;
        mTraceSpeed = other.mTraceSpeed;
        mHegithOffset = other.mHegithOffset;
        mLerp = other.mLerp;
        mTargetOffSet = other.mTargetOffSet;
        mFromOffSet = other.mFromOffSet;
        mConditionType = other.mConditionType;
        mEventCallback = other.mEventCallback;
        mScale = other.mScale;
        mCount = other.mCount;
        mMaxCount = other.mMaxCount;
        mTargetPosition = other.mTargetPosition;
        mTargetScale = other.mTargetScale;
        mRotation = other.mRotation;
        mRotationOffset = other.mRotationOffset;
        mSource = other.mSource;
        mScaling = other.mScaling;
        mPositionOffset = other.mPositionOffset;
        mUserData = other.mUserData;
        mHarmSEBindFrame = other.mHarmSEBindFrame;
        mTableEffect = other.mTableEffect;
        return;
    }

    /// <summary>
    /// Only a running effect can be paused; over or stopped effects keep their state.
    /// </summary>
    public void pause()
    {
        if (mState == StateType.Run)
        {
            mState = StateType.pause;
        }
    }

    /// <summary>
    /// Only a paused effect goes back to Run, so resume cannot revive a stopped or finished one.
    /// </summary>
    public void resume()
    {
        if (mState == StateType.pause)
        {
            mState = StateType.Run;
        }
    }

    /// <summary>
    /// Unlike pause, this applies from any state, including pause and Over.
    /// </summary>
    public void stop()
    {
        mState = StateType.Stop;
    }

    public bool TraceEffectPosition
    {
        set
        {
            if (value)
            {
                // AddMissingComponent reuses a ParticleSimulator already on the object, so turning
                // this on twice does not add a second one.
                ParticleSimulator who = NGUITools.AddMissingComponent<ParticleSimulator>(mGameObject);
                who.enabled = true;
                who.effect = this;
            }
            else
            {
                // Turning it off on an object that never had the component does nothing.
                ParticleSimulator who = mGameObject.GetComponent<ParticleSimulator>();
                if (who == null) return;
                who.enabled = false;
                who.effect = null;
            }
        }
    }

    public void TransferTarget(GameObject target)
    {
        mFxController.TransferTarget(target);
    }
    
    /// <summary>
    /// Returns before touching the controller if init never cached any particle systems.
    /// </summary>
    public void SetPlaybackSpeed(float playbackSpeed)
    {
        if (particleSystems == null) { return; }
        // Entries destroyed since init compare equal to null and are skipped.
        for (int i = 0; i < particleSystems.Length; ++i)
        {
            if (null != particleSystems[i])
            {
                particleSystems[i].playbackSpeed = playbackSpeed;
            }
        }
        // The rate is also stored on the controller, for FxController's own use.
        mFxController.mPlayingSpeedRate = playbackSpeed;
    }

    public void setActive(bool flag)
    {
        if (null != mGameObject)
        {
            mGameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// Relies on the arrays cached by init; the renderers are toggled without deactivating the
    /// GameObject, unlike setActive.
    /// </summary>
    public void show(bool flag)
    {
        for (int i = 0; i < particleSystems.Length; ++i)
        {
            if (null != (particleSystems.GetValue(i) as ParticleSystem))
            {
                (particleSystems.GetValue(i) as ParticleSystem).renderer.enabled = flag;
            }
        }
        // Every cached Renderer is switched as well as each particle system's own renderer.
        for (int i = 0; i < renderers.Length; ++i)
        {
            if (null != (renderers.GetValue(i) as Renderer))
            {
                (renderers.GetValue(i) as Renderer).enabled = flag;
            }
        }
    }  
}
