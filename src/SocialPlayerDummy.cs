/*
 * Drives an avatar in the social boss battle run by SocialBossBattleCtrl. Update moves it through
 * READY, MOVE and FIGHTING: once the first nav agent exists, it is placed at start position
 * mIndex, faces end position mIndex and walks there after 0.1 s. When the agent is done it stops
 * and faces mPlayerDummy. PlaySkill starts "Skill 0" against mPlayerDummy and stores the harm
 * info, which the first hit event or Arrive effect event applies and then clears. The head info
 * bound in Start reports the avatar to the battle controller once loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

public class SocialPlayerDummy: ActorDummy
{
    enum STATE
    {
        READY,
        MOVE,
        FIGHTING,
    }

    // The avatar never transforms, so it moves and animates in the active form slot.
    int MOVE_INDEX { get { return m_formIndex; } }
    ActorData mActorProperty { get { return mActorData; } }
    bool mCanChange { get { return m_isIdle; } set { m_isIdle = value; } }
    bool mNextCanPlay { get { return isRussian; } set { isRussian = value; } }
    int from { get { return FormIndex; } }
    /// <summary>
    /// The boss this avatar attacks; set by PlaySkill.
    /// </summary>
    ActorDummy mTargetActor;
    /// <summary>
    /// Set while the avatar may not start a skill; nothing locks it in the boss battle.
    /// </summary>
    bool mIsSkillLock;
    public HeadInfo m_hud_dummy { get { return mHeadInfo; } }
    // The root and animators of the avatar's forms, indexed by MOVE_INDEX.
    new GameObject mRoot { get { return dummyObject; } }
    new Animator[] mAnimator { get { return mAnimations; } }
    public ActorData m_fight_actor { get { return mActorData; } }

    private PlayerAttackInfo mInfo;
    /// <summary>
    /// Holds a STATE value as an int; it only moves forward, from READY to MOVE to FIGHTING.
    /// </summary>
    private int mState = (int)STATE.READY;
    private PlayerAttackInfo mDamageInfo;

    /// <summary>
    /// Indexes the battle's start and end position arrays, so it must be set before Update leaves
    /// READY.
    /// </summary>
    private int mIndex = -1;
    public int realIndex
    {
        get { return mIndex; }
        set { mIndex = value; }
    }

    public PlayerAttackInfo dummyInfo
    {
        get
        {
            return mInfo;
        }
        set
        {
            mInfo = value;
        }
    }
    public PlayerAttackInfo m_info_data { get { return dummyInfo; } set { dummyInfo = value; } }
    public int index { get { return realIndex; } set { realIndex = value; } }
    public int state
    {
        get
        {
            return mState;
        }
    }
    
	// Use this for initialization
	override
	protected void Start () {
        if (null == mHeadInfo)
        {
            HeadInfoManager.GetInstance().bindHeadInfo(OnHeadInfoLoadFinish);
        }
	}

    
    //update的时机
    override
    protected void Update()
    {
        switch (mState)
        {
            case (int)STATE.READY:
                // Waits until the first nav agent exists before placing the avatar.
                if (null != mNavAgent[0])
                {
                    // An avatar already dead in the battle data is destroyed at once and never
                    // moves.
                    if (mInfo.beat_state == GBChgState.DIED)
                    {
                        LogManager.GetInstance().LogError("Delete dead dummy: " + mInfo.name);
                        Destroy(gameObject);
                        return;
                    }
                    mRoot.transform.position = SocialBossBattleCtrl.GetSocialBattleInstance().mStartPositions[mIndex].position;

                    mRoot.transform.LookAt(SocialBossBattleCtrl.GetSocialBattleInstance().mEndPositions[mIndex]);

                    StartCoroutine(StartSocialFight());
                    mState = (int)STATE.MOVE;
                }
             break;
            case (int)STATE.MOVE:
                // Checked only while the active form's agent is enabled, so a disabled agent keeps
                // the avatar in MOVE.
                if (mNavAgent[MOVE_INDEX].enabled && AgentDone())
                {
                    StopRunning();

                    mRoot.transform.LookAt(SocialBossBattleCtrl.GetSocialBattleInstance().mPlayerDummy.transform);


                    mState = (int)STATE.FIGHTING;
                }
                break;
        }
        // Runs every frame in every state, including after the switch above.
        CheckPauseTime();
	}

    override
    protected void LateUpdate()
    {
        // Animation state is left untouched until the avatar starts moving.
        if (mState != (int)STATE.READY)
        {
            mAnimControl[MOVE_INDEX].UpdateState();
        }
    }

    IEnumerator StartSocialFight()
    {
        yield return new WaitForSeconds(0.1f);
        StartMove(SocialBossBattleCtrl.GetSocialBattleInstance().mEndPositions[mIndex].position);
    }

    //技能造成伤害调用
    public override void OnHitEventImp(SkillInfo skillInfo, float posY = 0)
    {
        // Applies the stored damage only once per PlaySkill; later hit events find it null and do
        // nothing.
        if (mDamageInfo != null)
        {
            SocialBossBattleCtrl.GetSocialBattleInstance().mPlayerDummy.BeHit();
            SocialBossBattleCtrl.GetSocialBattleInstance().ShowHarmInfo(mDamageInfo);
            mDamageInfo = null;
        }
    }

    //技能特效回调
    public override void OnEffectCallBack(Effect.EventType type, Effect _effect, GameObject _gameObject)
    {
        // Unity's equality reports a destroyed component as null, so callbacks arriving after
        // destruction are dropped.
        if (null == this)
        {
            return;
        }
        Effect.EventType eventType = type;
        switch (eventType)
        {
            // The Arrive event uses the same stored harm info as the hit event and clears it too.
            case Effect.EventType.Arrive:
                SocialBossBattleCtrl.GetSocialBattleInstance().mPlayerDummy.BeHit();
                SocialBossBattleCtrl.GetSocialBattleInstance().ShowHarmInfo(mDamageInfo);
                mDamageInfo = null;
                break;
            case Effect.EventType.Stop:
                OnEffectStopCallBack(_effect);
                break;
        }
    }

    //特效
    public override void OnCreateEffectImp(int _effectID, SkillInfo _skillInfo)
    {
        // An effect ID of 0 means no effect is played.
        if (_effectID == 0) return;
        // The effect flies from this avatar's root to mPlayerDummy, and its events come back
        // through OnEffectCallBack.
        AddEffect(EffectManager.getInstance().play(_effectID, mRoot, SocialBossBattleCtrl.GetSocialBattleInstance().mPlayerDummy.gameObject, SocialBossBattleCtrl.GetSocialBattleInstance().mPlayerDummy.camp, OnEffectCallBack, _skillInfo));
    }

    public override bool OnDie()
    {
        // Death uses material slot 2 and the fire death style, then plays "Die" once.
        AddRenderMaterial(mRenderMaterial[2]);
        mDeathType = DeadStyle.DEAD_TYPE_FIRE;
        PlayAnimation("Die", false, null);
        mIsDead = true;
        return true;
    }

    public void PlaySkill(PlayerAttackInfo harmInfo)
    {
        // Skills are ignored until the avatar has left READY.
        if (mState == (int)STATE.READY)
            return;
        try
        {
            if (mIsDead || mIsSkillLock)
            {
                return;
            }
            // Root motion is turned off so the skill animation does not move the avatar.
            mAnimator[MOVE_INDEX].applyRootMotion = false;
            mTargetActor = SocialBossBattleCtrl.sBossDummy;
 
            // Skill and action indexes are reset to 0, so the played animation is always "Skill
            // 0".
            mCurSkillIndex = 0;
            mCurActionIndex = 0;
            mCanChange = false;
            mNextCanPlay = false;
            string animateID = "Skill " + mCurActionIndex;
            SkillBreak();
            mNextSkillSEID = SEToolkit.PlayHeroSkillSE(mSkillSetInfo.se);
                
            PlayAnimation(animateID, false, null);
            
            mSkillSetInfo.enemyList.Clear();
            // mPlayerDummy is the only enemy entered for the skill's hits.
            mSkillSetInfo.enemyList.Add(SocialBossBattleCtrl.GetSocialBattleInstance().mPlayerDummy);
            ResetHitCounter(mSkillSetInfo);
            ResetSkillEvents();

            // Stored last, so if an earlier step throws, the previous harm info stays in place.
            mDamageInfo = harmInfo;

        }
        catch (System.Exception e)
        {
            // Errors are logged with the form and skill index instead of being passed to the
            // caller.
            LogManager.GetInstance().LogException(gameObject.name+ " Play Next Skill Error. form: " + from + " skill index: " + mCurSkillIndex, e);
        }
    }

     //血条绑定成功回调
    override
    protected void OnHeadInfoLoadFinish(HeadInfo headInfo)
    {
        if (null == this)
        {
            return;
        }
        mHeadInfo = headInfo;
        // The name comes from mInfo, so dummyInfo must be set before the head info finishes
        // loading.
        mHeadInfo.initBlood(mActorProperty.m_gainAppendCoefficients[2], (float)mActorProperty.mActorBaseData[0].mDefense / mActorProperty.m_gainAppendCoefficients[2], IsMonster(), mActorProperty.IsType(ActorType.Pet));
        mHeadInfo.mHp = (float)mActorProperty.GetHp();
        mHeadInfo.mMaxHp = (float)mActorProperty.mActorBaseData[0].mMaxHP;
        mHeadInfo.mMp = (float)mActorProperty.GetMp();
        mHeadInfo.mActorName = mInfo.name;
        mHeadInfo.init(this);

        // The controller is told only if a battle instance exists.
        if (SocialBossBattleCtrl.GetSocialBattleInstance() != null)
        {
            SocialBossBattleCtrl.GetSocialBattleInstance().OnPlayerDummyLoadFinished(this);
        }
    }


    //获取目标
    public override List<ActorDummy> GetEnemyList()
    {
        // Returns null; PlaySkill puts the skill's enemy in mSkillSetInfo.enemyList directly.
        return null;
    }
    //获取目标
    public override List<ActorDummy> GetFriendList()
    {
        return null;
    }

    //是否怪物
    public override bool IsMonster()
    {
        // Also passed to initBlood when the head info is set up.
        return false;
    }
}
