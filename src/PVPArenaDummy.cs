/*
 * Drives one arena fighter from server-sent action commands instead of local combat logic.
 * PlayFightAction decodes each command and routes it to movement, skills, HP and MP, effects, buff
 * icons, transforms and death handling. Quantities such as HP, MP, distance and speed arrive
 * scaled by 100 and are multiplied by 0.01 before use. The ani flag picks the side: it decides
 * which controller list, mAList or mBList, holds friends and which holds enemies, the direction of
 * movement, and which HP total in the shared PVP info is refreshed. Some command results are only
 * flagged, such as mFadeState, mbShowBreak and mbDizzy, and Update acts on them in a later frame.
 * Effects carry a counter so that repeated create and destroy commands nest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//角斗场的DUMMY
public class  PVPArenaDummy : ActorDummy
{
    //是否是自己人
    [System.NonSerialized]
    public bool ani =false;

    // Use this for initialization
    protected override void Start()
    {
        // The head-info callback is bound only when no HP bar exists yet; an already assigned
        // mhpBar skips the binding.
        if (null == mhpBar)
        {
            HeadInfoManager.Instance.bindHeadInfo(OnHeadInfoLoadFinish);
        }
    }

    // Update is called once per frame
    protected override void Update ()
	{
        // mFadeState holds the model index that TransformFromTo switched away from. That root is
        // hidden here, one frame after the new root was placed, and the field is reset to -1 so
        // the hide runs once per transform.
        if (mFadeState == 0 || mFadeState == 1)//destroy
        {
            mRoot[mFadeState].SetActive(false);
            mFadeState = -1;
        }
        // A dead dummy frozen at animator speed 0, for example by cmd_change_speed with 0, gets
        // its speed back to 1 once BeheadSystem no longer reports mbNotIdle.
        if (!BeheadSystem.GetInstance().mbNotIdle && mbIsDie && mAnimator.speed == 0)
        {
            SetAnimatorSpeed(1);
        }

        if (misMoving)
        {
            FaceToNearestEnemy();
        }
        else if (BattleSceneManager.GetInstance().CurBattleState == BattleState.PostFight)
        {
            // After the fight, Idle is requested every frame and dizziness is cleared, so the
            // Dizzy check below cannot restart it.
            PlayAnimation("Idle", true, null);
            mbDizzy = false;
        }

        // Dizzy is replayed while the flag from cmd_play_dizzy is on but the current model's state
        // has left the dizzy state, unless a hit animation from cmd_play_hit is still running.
        if (mbDizzy && !mActorState[mCurActionAnim].IsState(ActorState.StateHash.hash_dizzy) && !mbHitAnimationPlaying)
        {
            PlayAnimation("Dizzy", true, null);
        }

        // OnBreakEvent only raises this flag; the break effect is created here in a later Update,
        // and clearing the flag makes it fire once.
        if (mbShowBreak)
        {
            CreateDeadBreakEffect();
            mbShowBreak = false;
        }

        //remove wait for batch skill
        for (int i = mWaitForBatchList.Count - 1; i >= 0; i--)
        {
            // The loop walks backwards so RemoveAt does not shift entries not yet visited; an
            // entry is dropped as soon as its Update returns true.
            if (mWaitForBatchList[i].Update())
            {
                mWaitForBatchList.RemoveAt(i);
            }
        }
    }

    protected override void LateUpdate()
    {
        // During a replay, the current model's ActorState is not advanced here.
        if (!PVPArenaBattleCtrl.GetPVPInstance().isReplay)
        {
            mActorState[mCurActionAnim].UpdateState();
        }
    }

    //受击
    public override void OnHitEventImp(SkillInfo skill, float damge)
    {
        
    }

    //播放技能对象起手完毕
    public override void OnPerpareEndImp()
    {
    }


    //断杀特效
    public override void OnBreakEvent(int level)
    {
        // Without a dead style set by cmd_dead_style there is neither a break effect nor a camera
        // shake.
        if (mDeadStyle == DeadStyle.None)
            return;

        mbShowBreak = true;

        // The last shake argument scales with level; for example, level 300 gives 0.3.
        BattleCameraDummy.GetInstance().ShakeCamera(1.2f, 0.5f, level*0.001f);
    }

    public override void OnEffectCallBack(Effect.EventType type, Effect effect, GameObject hitTarget)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so
        // callbacks that arrive after Destroy are dropped.
        if (null == this)
            return;

        switch (type)
        {
            case Effect.EventType.Stop:
                // Only Stop events are handled; every other event type is ignored.
                OnEffectStopCallBack(effect);
                break;

            default:
                break;
        }
    }


    public override void EnableEndingSkill(bool isEnable)
    {
        // Without the guide window nothing changes, not even mbCanEndingSkill, so IsSkillReady
        // keeps its previous answer.
        if (BeheadSystem.GetInstance().mNoviceGuideWindow == null)
        {
            return;
        }

        if (isEnable)
        {
            mbCanEndingSkill = true;
            // Enabling sets the skill button CD to 0 and clears BeheadSystem's pressed flag;
            // disabling sets the CD to 1 and leaves the pressed flag unchanged.
            BeheadSystem.GetInstance().mNoviceGuideWindow.setSkillButtonCD(this, 0);
            BeheadSystem.GetInstance().mbPressSkill = false;
        }
        else
        {
            mbCanEndingSkill = false;
            BeheadSystem.GetInstance().mNoviceGuideWindow.setSkillButtonCD(this, 1);
        }
    }

    public override void EnableTransformSkill(bool isEnable)
    {
        if (isEnable)
        {
            // Enabling the transform also clears the pressed flag; in both branches the guide
            // window is told the new state afterwards.
            mbCanTransform = true;
            BeheadSystem.GetInstance().mbPressSkill = false;
        }
        else
        {
            mbCanTransform = false;
        }
        BeheadSystem.GetInstance().mNoviceGuideWindow.enableTransform(this, isEnable);
    }


    public override void PlayMannualSkill(int index)
    {
        // Manual skill use is not played locally; it is passed to ArenaProcessManager together
        // with this dummy and the index.
        ArenaProcessManager.Instance.SendMessage_PlayMannualSkill(this, index);
    }

    /// <summary>The arena's fight is the server's: the skill is ready when the server lit it (cmd_enable_end_skill).</summary>
    public override bool IsSkillReady()
    {
        return mbCanEndingSkill;
    }

    //模型伸缩
    public override void TransformFromTo(int from, int to)
    {
        // Any non-zero index counts as the avatar form: a switch from 0 to 1 sets isAvatar true,
        // and a switch from 1 to 0 sets it false.
        mCurActionAnim = to;
        mActorData.isAvatar = mCurActionAnim != 0 ? true : false;
        // The old index is remembered so the next Update hides mRoot[from]. The new root is
        // activated and given the old root's position and rotation first.
        mFadeState = from;

        mRoot[to].SetActive(true);
        mRoot[to].transform.position = mRoot[from].transform.position;
        mRoot[to].transform.rotation = mRoot[from].transform.rotation;

        if (null != mShadowProject)
        {
            mShadowProject.resetTarget(to);
        }

        TransferEffect();
    }

    protected override IEnumerator RemoveSelf()
    {
        // Teardown waits one frame before it starts.
        yield return null;

        if (null != mBuffList)
        {
            mBuffList.Clear();
            mBuffList = null;
        }
        RemoveAllEffect();
        // Leaving the friend list removes the dummy from the alive count in cmd_change_hp. The
        // same list is what the opposing side's GetEnemyList returns, so the dummy drops out of
        // that too.
        GetFriendList().Remove(this);
        Destroy(mhpBar.gameObject);
        Destroy(gameObject);
    }

    public override void OnIdel()
    {
        // In a replay after the fight, living dummies cut their current skill and loop Show; the
        // base idle handling then runs.
        if (BattleSceneManager.GetInstance().CurBattleState == BattleState.PostFight && !mbIsDie && PVPArenaBattleCtrl.GetPVPInstance().isReplay)
        {
            SkillBreak();
            PlayAnimation("Show", true, null);
        }
        base.OnIdel();
    }
    
    #region ArenaDummyFight

    //播放战斗动作
    public void PlayFightAction(com.elvitix.mo.message.BaseActions act)
    {
        // CommandType is cast to ActionCmd; a value that matches no case does nothing.
        switch ((com.elvitix.mo.message.ActionCmd)act.CommandType)
        {
            case com.elvitix.mo.message.ActionCmd.cmd_move:
                {
                    MoveForward(act.GetParam(0));
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_play_skill:
                {
                    // The first skill command while still in PreFight switches the BattleWindow to
                    // the arena view and starts the fight. If the window is not found, the skill
                    // still plays but the fight is not started here.
                    if (BattleSceneManager.GetInstance().CurBattleState == BattleState.PreFight)
                    {
                        BattleWindow battleWindow = WindowManager.mWindowManager2.findWindow("BattleWindow") as BattleWindow;
                        if (null != battleWindow)
                        {
                            battleWindow.showArenaBattleView();
                            PVPArenaBattleCtrl.GetPVPInstance().StartFight();
                        } 
                    }
                    
                    PlaySkill(act);
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_change_hp:
                {
                    // A dead dummy ignores HP changes, and also skips the side's PVP HP refresh at
                    // the end of this case.
                    if (mbIsDie)
                    {
                        break;
                    }
                    // Param 0 is the new total HP, param 1 the change and param 2 the number
                    // level; the values are in hundredths, as handled in ChangeHp.
                    ChangeHp(act.GetParam(0), act.GetParam(1), act.GetParam(2));
                    if (act.GetParam(0) == 0)//0血了 //死亡
                    {
                        mActorData.notify(102, null);
                        ArenaSummaryWindow.showTimeOutMessage = true;
                        int deadCount = 0;
                        int _lifeCounter = 0;
                        List<ActorDummy> friendList = GetFriendList();
                        for (int i = 0; i < friendList.Count; i++)
                        {
                            // Counts teammates still alive or reviving (mSummonTime above 0). This
                            // dummy is not yet marked dead, so it counts itself if it is listed.
                            // _lifeCounter ends at the last counted index; for example, the list
                            // [dead, this, dead] gives a count of 1 and index 1.
                            if (!friendList[i].mbIsDie || friendList[i].mSummonTime > 0)
                            {
                                deadCount++;
                                _lifeCounter = i;
                            }
                        }
                        // A count of one, or a one-member team, ends the battle. The last-hero
                        // effect then plays on the remaining counted entry instead of the normal
                        // Die, dead skill and mbIsDie below.
                        if (deadCount == 1 || friendList.Count==1)//战斗结束
                        {
                            ArenaSummaryWindow.showTimeOutMessage = false;
                            PVPArenaBattleCtrl.GetPVPInstance().mbFinalPlayer = true;
                            PVPArenaBattleCtrl.GetPVPInstance().PlayLastHeroDieEffect(friendList[_lifeCounter]);
                        }
                        else
                        {
                            PlayAnimation("Die", true, null);
                            PlayDeadSkill();
                            mbIsDie = true;
                            // On the own side, heroes that die lose their ending and transform
                            // skill buttons; pets do not.
                            if (this.ani)
                            {
                                if (!this.ActorInfo.IsType(ActorType.Pet))
                                {
                                    // 屏蔽逃走技能
                                    EnableEndingSkill(false);
                                    EnableTransformSkill(false);
                                }
                            }
                        }  
                    }
                    else if (act.GetParam(0) < 0) //-1 复活
                    {
                        PlayAnimation("Die", true, null);
                        mbIsDie = true;
                        mSummonTime = 1f;
                        if (null != mBuffList)
                        {
                            mBuffList.Clear();
                        }
                    }

                    // Every HP command that is applied refreshes one side's total in the shared
                    // PVP info; ani chooses which side.
                    if (ani)
                    {
                        DataManager.Instance.mPVPInfo.changeMyHp();
                    }
                    else
                    {
                        DataManager.Instance.mPVPInfo.changeHisHp();
                    }
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_change_mp:
                {
                    ChangeMp(act.GetParam(0), act.GetParam(1), act.GetParam(2));
                }
                break;
            
            case com.elvitix.mo.message.ActionCmd.cmd_set_max_hp:
                {
                    // The delta must be taken before maxHp is overwritten. With param 150000 and
                    // an old maximum of 1200, the new maximum is 1500 and the bar grows by 300.
                    float changeHp = act.GetParam(0) * 0.01f - (float)ActorInfo.ValueList[0].maxHp;
                    ActorInfo.ValueList[0].maxHp = (MyFloat)(act.GetParam(0) * 0.01f);
                    // The blood bars change only if the guide window and its arena layout exist;
                    // maxHp itself is set in every case.
                    if (BeheadSystem.GetInstance().mNoviceGuideWindow != null && BeheadSystem.GetInstance().mNoviceGuideWindow.arenaLayout != null)
                    {
                        if (this.ani)
                        {
                            BeheadSystem.GetInstance().mNoviceGuideWindow.arenaLayout.myBlood.ChangeMaxBlood(changeHp);
                        }
                        else
                        {
                            BeheadSystem.GetInstance().mNoviceGuideWindow.arenaLayout.hisBlood.ChangeMaxBlood(changeHp);
                        }
                    } 
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_create_effect:
                {
                    CreateEffect(act.GetParam(0));                    
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_create_effect_me:
                {
                    // Targets 1 means this dummy. Otherwise params 1 and 2 locate another arena
                    // dummy, and an unknown pair does nothing.
                    if (act.Targets == 1)
                    {
                        Effect effect = GetEffect(act.GetParam(0));
                        if (effect == null)
                        {
                            CreateEffectToMe(act.GetParam(0));
                        }
                        else
                        {
                            // An effect that is already present is not created again; instead its
                            // mAerial counter is raised so that destroy commands nest.
                            effect.mAerial++;
                        }
                    }
                    else
                    {
                        PVPArenaDummy dummy = PVPArenaBattleCtrl.GetPVPInstance().GetArenaDummy(act.GetParam(1), act.GetParam(2));
                        if (null != dummy)
                        {
                            Effect effect = dummy.GetEffect(act.GetParam(0));
                            if (effect == null)
                            {
                                CreateEffectToMe(act.GetParam(0), dummy);
                            }
                            else
                            {
                                effect.mAerial++;
                            }
                        }
                    }
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_destroy_effect:
                {
                    Effect effect = GetEffect(act.GetParam(0));
                    // The effect is removed only when it is absent or its counter is at most 1.
                    // After a create and a repeated create, the first destroy only lowers mAerial.
                    if (null == effect || effect.mAerial <= 1)
                    {
                        RemoveEffect(act.GetParam(0));
                    }
                    else
                    {
                        effect.mAerial--;
                    }
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_init_actor:
                {
                    InitActor(act.GetParam(0), act.GetParam(1));
                    // The maxima are set first, then the shared PVP info reinitializes the
                    // displayed HP.
                    DataManager.Instance.mPVPInfo.PVPInitActorHp();
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_change_speed:
                {
                    // Speed is in hundredths, so 50 gives 0.5. Exactly 0 pauses the skill sound;
                    // any other value resumes it.
                    SetAnimatorSpeed(act.GetParam(0) * 0.01f);
                    if (act.GetParam(0) == 0)
                    {
                        PauseSkillSE(false);
                    }
                    else
                    {
                        ResumeSkillSE(false);
                    }
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_create_effect_ui:
                {
                    // These UI commands set or remove a state on mBuffState; buff icons with a
                    // value and a duration-like pair come through cmd_create_effect_icon below.
                    mBuffState.setState(act.GetParam(0));
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_destroy_effect_ui:
                {
                    mBuffState.removeState(act.GetParam(0));
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_enable_end_skill:
                {
                    EnableEndingSkill(true);
                }
                break;
            case com.elvitix.mo.message.ActionCmd.cmd_enable_trans_skill:
                {
                    EnableTransformSkill(true);
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_disable_end_skill:
                {
                    EnableEndingSkill(false);
                }
                break;
            case com.elvitix.mo.message.ActionCmd.cmd_disable_trans_skill:
                {
                    EnableTransformSkill(false);
                }
                break;
            case com.elvitix.mo.message.ActionCmd.cmd_drop_soul:
                {
                    DropManager.Instance.showDropSoul(act.GetParam(0),act.GetParam(1),_ActorData);
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_transform:
                {
                    // 屏蔽已死活着的一方 变身的动作
                    if (!mbIsDie)
                    {
                        // Dead dummies ignore transform commands. Param 1 switches model 0 to
                        // model 1 with layer 11 and effect 601013; any other value switches back
                        // to 0.
                        if (act.GetParam(0) == 1)
                        {
                            TransformFromTo(0, 1);
                            SetLayer(11);
                            CreateEffect(601013);
                        }
                        else
                        {
                            TransformFromTo(1, 0);
                        }
                    }
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_remove_summon:  //退出
                {
                    RemoveActor();
                }
                break;
            case com.elvitix.mo.message.ActionCmd.cmd_equipment_skill:
                {
                    // The tip is shown only when the window exists and param 0 is non-zero.
                    if(null != BattleSceneManager.GetInstance().mWJXTipWindow && act.GetParam(0) != 0)
                    {
                        BattleSceneManager.GetInstance().mWJXTipWindow.showSkillTip(this, 0, act.GetParam(0));
                    }
                }
                break;
            case com.elvitix.mo.message.ActionCmd.cmd_show_damage_info:
                {
                    // Shows a type-only label, with value 0, at the "Bip001 Head" child of
                    // HeadEffect; param 0 chooses the TypeID.
                    DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, 
                        (DamageInfoManager.TypeID)act.GetParam(0), 0);
                    break;
                }  
            case com.elvitix.mo.message.ActionCmd.cmd_play_hit:
                {
                    // Cuts the current skill and loops Hit. mbHitAnimationPlaying then suppresses
                    // the Dizzy replay in Update.
                    SkillBreak();
                    PlayAnimation("Hit", true, null);
                    mbHitAnimationPlaying = true;

                    AudioSystem.Instance.play(531, null, AudioSystem.SwitchType.Fade, null);
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_play_dizzy:
                {
                    PlayAnimation("Dizzy", true, null);
                    mbDizzy = true;
                }
                break;
            case com.elvitix.mo.message.ActionCmd.cmd_play_idle:
                {
                    // Idle clears dizziness, so Update stops replaying Dizzy.
                    PlayAnimation("Idle", true, null);
                    mbDizzy = false;
                }
                break;

            case com.elvitix.mo.message.ActionCmd.cmd_dead_style:
                {
                    // Param 0 both indexes mDeadStyleMaterial and is stored as the DeadStyle that
                    // OnBreakEvent checks.
                    AddRenderMaterial(mDeadStyleMaterial[act.GetParam(0)]);
                    mDeadStyle = (DeadStyle)act.GetParam(0);
                }
                break;
            case com.elvitix.mo.message.ActionCmd.cmd_create_effect_icon:
                {
                    mBuffState.addBuff(act.GetParam(0), act.GetParam(1), act.GetParam(2));
                }
                break;
            case com.elvitix.mo.message.ActionCmd.cmd_remove_effect_icon:
                {
                    mBuffState.removeBuff(act.GetParam(0));
                }
                break;
        }
    }
    // 移动动作
    public void MoveForward(int moveDistance)
    {
        // Distance arrives in hundredths, so 250 becomes 2.5. misSkillMoving stays true until
        // ArenaMoving ends, which keeps PlaySkill from snapping the position in the meantime; root
        // motion is on during the run.
        misSkillMoving = true;
        mAnimations[mCurActionAnim].SetBool("Run", true);
        mAnimations[mCurActionAnim].applyRootMotion = true;
        StartCoroutine(ArenaMoving(moveDistance * 0.01f));
    }

    protected IEnumerator ArenaMoving(float moveDistance)
    {
        Vector3 startPosition = misModelPosition;
        Vector3 dest = new Vector3(moveDistance, 0, 0);
        // The move runs along +x for the ani side and along -x for the other side.
        if (!ani)
        {
            dest = -dest;
        }
        // Travel time comes from a constant speed. A zero or negative distance gives no positive
        // duration, so the loop is skipped and only the final placement runs.
        float duration = moveDistance / GameDefines.MOVESPEED;
        float t = 0;
        Transform fightRound = BattleSceneManager.GetInstance().GetFightRoundTrans();

        while (t < duration)
        {
            yield return null;
            t += Time.deltaTime;

            // Linear interpolation. On the last frame t can pass duration and overshoot, so the
            // placement after the loop snaps to exactly startPosition + dest.
            misModelPosition = startPosition + dest * (t / duration);
            UpdatePosition(fightRound);
        }

        misModelPosition = startPosition + dest;
        UpdatePosition(fightRound);

        misSkillMoving = false;
        mAnimations[mCurActionAnim].SetBool("Run", false);
        mAnimations[mCurActionAnim].applyRootMotion = false;
    }
    
    //释放技能
    public void PlaySkill(com.elvitix.mo.message.BaseActions action)
    {
        // Param 0 is the skill id and param 1 the animation index. A negative index plays the
        // cached Action1 clip; otherwise "Skill n" plays, so 2 plays "Skill 2".
        muSkillID = action.GetParam(0);
        SkillBreak();
        int index = action.GetParam(1);
        if (index < 0)
            PlayAnimation(mCachedSkillData.Action1.name, false, null);
        else
            PlayAnimation("Skill " + index, false, null);

        //播放起手的技能语音
        mCurPlayingSkillSE = SEToolkit.PlayHeroSkillSE(mCachedSkillData.SkillConfig);
        // The position is refreshed only when no ArenaMoving coroutine is driving it.
        if (!misSkillMoving)
        {
            UpdatePosition(BattleSceneManager.GetInstance().GetFightRoundTrans());
        }

        // With more than two params, param 2 is the target count, followed by id pairs: a count of
        // 2 reads (3,4) and (5,6). Whatever GetArenaDummy returns is added. With fewer params,
        // targets are detected locally.
        if (action.Targets > 2)
        {
            int num = action.GetParam(2);
            
            mCachedSkillData.mTargetList.Clear();

            for (int i = 0; i < num; ++i)
            {
                ActorDummy target = PVPArenaBattleCtrl.GetPVPInstance().GetArenaDummy(action.GetParam(3 + i * 2), action.GetParam(4 + i * 2));

                mCachedSkillData.mTargetList.Add(target);
            }
        }
        else
        {
            DetectAttackTarget(mCachedSkillData);
        }


        //把特效节点转换到可飞行的挂点上  疾风血刃等
        ResetSkillEvents();

        // Extra skills trigger only for indexed skill animations.
        if (index >= 0)
        {
            TriggerExtraSkill(mCachedSkillData._Skill.skillState.hurtStateID, mCachedSkillData.mTargetList);
        }

        //如果使用的是断杀技
        if (muSkillID == SkillManager.ENDING_ATTACK_ID || muSkillID == SkillManager.ENDING_DEFENSE_ID)
        {
            // Ending attack and defense skills face the nearest enemy and enter the pile; the
            // pressed flag is true only for the own side.
            FaceToNearestEnemy();
            BeheadSystem.GetInstance().ArenaPileEntry(this);

            if (ani)
            {
                BeheadSystem.GetInstance().mbPressSkill = true;
            }
            else
            {
                BeheadSystem.GetInstance().mbPressSkill = false;
            }

        }
        if (ani && muSkillID == SkillManager.ENDING_REMOTE)
        {
                BeheadSystem.GetInstance().mNoviceGuideWindow.showSkillTip(this, 1, mCachedSkillData.GetSkillId());
        }

    }
    

    //血量改变
    public void ChangeHp(int totalHp, int changehp, int level)
    {
        // The change is in hundredths: -2500 becomes -25 and shows Normal 25. CeilToInt rounds
        // 12.3 up to 13.
        float origHp = changehp * 0.01f;//本次改变的量

        DamageInfoManager.NumberLevel l = (DamageInfoManager.NumberLevel)level;
        if (l == DamageInfoManager.NumberLevel.Normal)
        {
            // At Normal level a zero change shows a heal of 0; at Cri level zero shows nothing,
            // and other levels show no number at all.
            if (origHp >= 0)
            {
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, DamageInfoManager.TypeID.Heal, Mathf.CeilToInt(origHp));
            }
            else if (origHp < 0)
            {
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, DamageInfoManager.TypeID.Normal, Mathf.CeilToInt(-origHp));
            }
        }
        else if (l == DamageInfoManager.NumberLevel.Cri)
        {
            if (origHp > 0)
            {
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, DamageInfoManager.TypeID.CriHeal, Mathf.CeilToInt(origHp));
            }
            else if (origHp < 0)
            {
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, DamageInfoManager.TypeID.Cri, Mathf.CeilToInt(-origHp));
            }

        }

        // The total is set whatever the level, then listeners are notified.
        mActorData.SetHp(totalHp * 0.01f);
        mActorData.notify(0, null);

        // Only losses shake the camera, more strongly as the hurt amount grows; Little shakes only
        // while BeheadSystem reports mbNotIdle.
        if (origHp < 0)
        {
            HurtAmount amount = CheckHurtAmount(-origHp, this);

            switch (amount)
            {
                case HurtAmount.None:
                    break;
                case HurtAmount.Little:
                    if (BeheadSystem.GetInstance().mbNotIdle)
                    {
                        BattleCameraDummy.GetInstance().ShakeCamera(0.2f, 0.2f, 0.1f);
                    }
                    break;
                case HurtAmount.Small:
                    BattleCameraDummy.GetInstance().ShakeCamera(0.5f, 0.2f, 0.2f);
                    break;
                case HurtAmount.Middle:
                    BattleCameraDummy.GetInstance().ShakeCamera(0.8f, 0.2f, 0.4f);
                    break;
                case HurtAmount.Huge:
                    BattleCameraDummy.GetInstance().ShakeCamera(1.2f, 0.5f, 0.5f);
                    break;
                default:
                    break;
            }
        }
    }

    //蓝量改变
    public void ChangeMp(int totalMp, int changeMp, int level)//total changemp
    {
        // The (int) cast truncates toward zero, so 3.75 shows 3 and -3.75 is passed as -3. Zero or
        // less goes to the loss types.
        float origMp = changeMp * 0.01f;//本次改变的量

        DamageInfoManager.NumberLevel l = (DamageInfoManager.NumberLevel)level;
        if (l == DamageInfoManager.NumberLevel.Normal)
        {
            if (origMp > 0)
            {
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, DamageInfoManager.TypeID.NormalHuiLan, (int)origMp);
            }
            else
            {
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, DamageInfoManager.TypeID.NormalShaoLan, (int)origMp);
            }
        }
        else if (l == DamageInfoManager.NumberLevel.Cri)
        {
            if (origMp > 0)
            {
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, DamageInfoManager.TypeID.BaoJiHuiLan, (int)origMp);
            }
            else
            {
                DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(HeadEffect, "Bip001 Head").transform, DamageInfoManager.TypeID.BaoJiShaoLan, (int)origMp);
            }
        }

        ActorData _ActorData = mActorData;
        _ActorData.SetMp(totalMp * 0.01f);
        _ActorData.notify(0, null);
    }

    //初始化 总生命值 总蓝量
    public void InitActor(int hp, int mp)
    {
        // Values are in hundredths: 120000 becomes 1200. InitHpMpInfo runs after both maxima are
        // set.
        ActorInfo.ValueList[0].maxHp = (MyFloat)(hp * 0.01f);
        ActorInfo.ValueList[0].maxMp = (MyFloat)(mp * 0.01f);
        InitHpMpInfo();
    }
        
    #endregion

    // 敌方列表
    public override List<ActorDummy> GetEnemyList()
    {
        // Once the battle is finished, a fresh empty list is returned, so targeting finds no one.
        // The ani side's enemies are mBList and its friends mAList.
        if (BattleSceneManager.GetInstance().IsBattleFinished())
        {
            return new List<ActorDummy>();
        }
        if (ani)
            return PVPArenaBattleCtrl.GetPVPInstance().mBList;
        return PVPArenaBattleCtrl.GetPVPInstance().mAList;
    }

    // 队友列表
    public override List<ActorDummy> GetFriendList()
    {
        if (ani)
            return PVPArenaBattleCtrl.GetPVPInstance().mAList;
        return PVPArenaBattleCtrl.GetPVPInstance().mBList;
    }

    // 是否怪物
    public override bool IsMonster()
    {
        // Only the side with ani false counts as monsters.
        return ani ? false : true;
    }
}
