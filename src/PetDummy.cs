/*
 * Handles the pet side of battle. PetData wraps one Artifact and exposes its id, icon, quality,
 * level and skill fields under many alias properties; most of them return zero or an empty string
 * when no artifact is set. PetDummy is the in-battle pet actor: it rebuilds its ActorData whenever
 * attr is assigned and again in Start, and it picks enemy and friend lists by isHero and by
 * whether the scene is the Arena. Its StartGodSwordAttack coroutine runs the pet's special attack
 * in timed phases: pause everyone, jump, slash in front of a moved camera, play the skill at the
 * hit actors' average position, then restore actors, camera, UI, scale and position.
 * PlayFightAction carries out integer action commands for moving, effects and speed.
 */
using UnityEngine;
using System.Collections;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using System.Collections.Generic;

public class PetData : IData
{
    /// <summary>
    /// The only state in PetData; every property reads through it.
    /// </summary>
    Artifact m_artifact;

    /// <summary>
    /// Builds a new Artifact from the message's artifactId, exp and star.
    /// </summary>
    public PetData(ArtifactInfo info)
    {
        m_artifact = new Artifact(info.artifactId, info.exp, info.star);
    }

    public PetData(Artifact artifact)
    {
        m_artifact = artifact;
    }

    /// <summary>
    /// The new modifier hides an inherited artifact member of IData, so code holding an IData-typed
    /// reference reaches the inherited member and not this getter.
    /// </summary>
    public new Artifact artifact
    {
        get
        {
            return m_artifact;
        }
    }

    public ArtifactBase artifactBase
    {
        get
        {
            return m_artifact == null ? null : m_artifact.artifactBase;
        }
    }

    public int lvl
    {
        get { return m_artifact == null ? 0 : m_artifact.lvl; }
    }

    // The pet's data under the names callers use.
    public Artifact Artifact { get { return m_artifact; } }
    /// <summary>
    /// The id aliases below all return this value, which is 0 when no artifact is set.
    /// </summary>
    public int artifactID { get { return m_artifact == null ? 0 : m_artifact.ArtifactId; } }
    public int PetID { get { return artifactID; } }
    public int iPetID { get { return artifactID; } }
    public int mnPetID { get { return artifactID; } }
    public int id { get { return artifactID; } }
    public int m_ID { get { return artifactID; } }
    public int mID { get { return artifactID; } }
    /// <summary>
    /// The icon aliases all return the artifact's SpriteName, or an empty string when no artifact
    /// is set.
    /// </summary>
    public string mIcon { get { return iconId; } }
    public int mConfigId { get { return artifactID; } }
    public string petName { get { return m_artifact == null ? string.Empty : m_artifact.Name; } }
    public ArtifactBase mArtifactBase { get { return artifactBase; } }
    public string iconId { get { return m_artifact == null ? string.Empty : m_artifact.SpriteName; } }
    public string headIcon { get { return iconId; } }
    public string m_Icon { get { return iconId; } }
    public string m_icon { get { return iconId; } }
    public string uiFashionId { get { return iconId; } }
    public string path { get { return iconId; } }
    /// <summary>
    /// Quality also serves as m_starNum and mtemprity.
    /// </summary>
    public int petQuality { get { return m_artifact == null ? 0 : m_artifact.quality; } }
    public int m_starNum { get { return petQuality; } }
    public int mtemprity { get { return petQuality; } }
    public int petLevel { get { return lvl; } }
    public Artifact mArtifactInstance { get { return m_artifact; } }
    public Artifact petActor { get { return m_artifact; } }
    public Artifact template { get { return m_artifact; } }

    /// <summary>
    /// The skill fields come straight from the artifact. StartGodSwordAttack reads its timing and
    /// placement values from artifactBase instead.
    /// </summary>
    public string skillAnimation
    {
        get { return m_artifact == null ? string.Empty : m_artifact.skillAnimation; }
    }

    public string skillName
    {
        get { return m_artifact == null ? string.Empty : m_artifact.skillName; }
    }

    public int skillEffectId
    {
        get { return m_artifact == null ? 0 : m_artifact.skillEffectId; }
    }

    public int preSkillEffectId
    {
        get { return m_artifact == null ? 0 : m_artifact.preSkillEffectId; }
    }
}

public class PetDummy : ActorDummy
{
    /// <summary>
    /// NonSerialized keeps Unity from saving or showing this flag, so it is set at runtime. It
    /// decides the pet's side for positions, lists, facing and IsMonster.
    /// </summary>
    [System.NonSerialized]
    public bool isHero;

    private PetData m_attr;

    /// <summary>
    /// True only from the slash phase of StartGodSwordAttack until slashTime has passed.
    /// OnCreateEffect ignores effect events outside that window.
    /// </summary>
    private bool m_isInSlashing;
    /// <summary>
    /// The scale used in the normal scene, one by default. SetInSlashing switches the pet to unit
    /// scale and SetInScene applies this value again.
    /// </summary>
    private Vector3 m_inSlashingScale = Vector3.one;

    public PetData petData { get { return attr; } set { attr = value; } }
    public PetData globalStateData { get { return attr; } }

    /// <summary>
    /// Every assignment replaces adata, which throws away any fight attributes that UpdateActorData
    /// added.
    /// </summary>
    public new PetData attr
    {
        get
        {
            return m_attr;
        }
        set
        {
            m_attr = value;
            // the pet's fighter data is there as soon as its pet is given (the battle reads it in the frame the pet is made)
            adata = new ActorData(m_attr);
        }
    }

    /// <summary>
    /// Fills slot 0 of the model, animator, agent and renderer arrays from this GameObject. Root
    /// motion and the agent's position updates are turned off, and the particle lookup also finds
    /// inactive children.
    /// </summary>
    protected void Awake()
    {
        models[0] = gameObject;
        animators[0] = GetComponent<Animator>();
        animators[0].applyRootMotion = false;
        agents[0] = GetComponent<NavMeshAgent>();
        agents[0].updatePosition = false;
        renderers[0] = GetComponentInChildren<SkinnedMeshRenderer>();
        skillEffects = GetComponentsInChildren<ParticleSystem>(true);
        states[0] = new ActorState(animators[0], this);
        buffPool = gameObject.AddComponent<BuffPool>();
        buffPool.Owner = this;
    }

    /// <summary>
    /// Rebuilds adata from m_attr, replacing the one the attr setter built.
    /// </summary>
    protected override void Start()
    {
        adata = new ActorData(m_attr);
    }

    /// <summary>
    /// When the nav agent has arrived, a pet before battle plays Show and returns early, which
    /// skips the effect updates for that frame; during battle it turns to the nearest enemy.
    /// Effects whose Update returns true are removed, and the backward loop keeps RemoveAt from
    /// skipping entries.
    /// </summary>
    protected override void Update()
    {
        CheckPauseTime();
        UpdateOrientation();
        if (agents[0].enabled)
        {
            if (AgentDone())
            {
                StopRunning();
                if (BattleSceneManager.GetInstance().IsBeforeBattle())
                {
                    animators[currentModel].SetTrigger("Show");
                    return;
                }
                else
                {
                    FaceToNearestEnemy();
                }
            }
        }

        for (int i = effects.Count - 1; i >= 0; i--)
        {
            if (effects[i].Update())
            {
                effects.RemoveAt(i);
            }
        }
    }

    protected override void LateUpdate()
    {
        states[currentModel].UpdateState();
    }

    /// <summary>
    /// In the Arena while moving, pause handling is skipped and the animator speed stays as it is.
    /// Otherwise m_pauseTime counts down in milliseconds, so a 0.016 s frame takes off 16, and the
    /// animator runs at speed 1 only when both pause time and freeze time are at or below zero.
    /// </summary>
    protected override void CheckPauseTime()
    {
        if (ArenaProcessManager.Instance.isMove && GGameLogic.m_changeMapState == GGameLogic.SceneState.Arena)
        {
            return;
        }

        if (m_pauseTime > 0)
        {
            m_pauseTime -= Mathf.RoundToInt(Time.deltaTime * 1000f);
        }
        if (m_pauseTime <= 0 && m_freezeTime <= 0)
        {
            SetAnimatorSpeed(1.0f);
        }
        else
        {
            SetAnimatorSpeed(0f);
        }
    }

    /// <summary>
    /// The slot position is picked by side. Vector3.Equals is an exact comparison, so any
    /// difference from targetPos starts a move and the pet reports that it is not in range.
    /// </summary>
    public override bool CheckAttackDistance()
    {
        if (BattleSceneManager.GetInstance().IsBattleFinished() || BattleSceneManager.GetInstance().IsBeforeBattle())
        {
            return false;
        }

        Transform trans = BattleSceneManager.GetInstance().GetFightRoundTrans();
        Vector3 position;
        if (isHero)
        {
            position = BattlePerform.FindHeroPetPosition(trans, this);
        }
        else
        {
            position = BattlePerform.FindMonsterPetPosition(trans, this);
        }

        if (!position.Equals(targetPos))
        {
            StartMove(position,null);
            return false;
        }

        return true;
    }

    public override void StartMove(Vector3 pos, OnAnimationEnd d)
    {
        base.StartMove(pos, d);
    }

    /// <summary>
    /// Does nothing when the speed already matches or isSpeedLocked is set. Otherwise the animator,
    /// the child particle systems and the extra skill effects all take the new speed together.
    /// </summary>
    public override void SetAnimatorSpeed(float speed)
    {
        if (currentAnimator.speed != speed && !isSpeedLocked)
        {
            currentAnimator.speed = speed;
            for (int i = 0; i < skillEffects.Length; i++)
            {
                if (null != skillEffects[i])
                {
                    skillEffects[i].playbackSpeed = speed;
                }
            }

            for (int i = 0; i < skillExtraEffectList.Count; ++i)
            {
                skillExtraEffectList[i].SetPlaybackSpeed(speed);
            }
        }
    }

    //Call in StartGodSwordAttack
    void OnCreateEffect(int effectId)
    {
        // Effect events create effects only during the slash phase.
        if (m_isInSlashing)
        {
            CreateEffect(effectId);
        }
    }

    void OnHitEvent()
    {
    }

    void UpdateTarget()
    {
    }

    /// <summary>
    /// Hit events are dropped in the Arena scene; everywhere else the base handles them.
    /// </summary>
    public override void OnHitEventImp(SkillInfo hitEvent, float time)
    {
        if (GGameLogic.m_changeMapState == GGameLogic.SceneState.Arena)
        {
            return;
        }

        base.OnHitEventImp(hitEvent, time);
    }

    //Call in battle playing frame : extraSkillPresent. Please take care of this!
    public IEnumerator StartGodSwordAttack()
    {
        // This phase stops the pet's agent and sets m_slash_kill_num to 1, so monster deaths from
        // now on take MonsterDummy.OnDie's slash branches. It then pauses all actors and effects,
        // calling ResumePet after PauseActors.
        m_isInSlashing = true;
        agents[0].enabled = false;
        animators[0].applyRootMotion = false;
        BeheadSystem.GetInstance().m_slash_kill_num = 1;
        BattleSceneManager.GetInstance().PauseActors();
        PetManager.GetInstance().ResumePet();
        EffectManager.Instance.pause();
        PlayAnimation("Jump", false);
        // The jump lasts preSkillTime seconds from the artifact base.
        yield return new WaitForSeconds(m_attr.artifactBase.preSkillTime);

        // Switches to unit scale for the close-up and divides particle sizes by the scene scale.
        SetInSlashing();

        // A non-hero pet whose artifact orientation is Enemy plays SlashR instead of Slash.
        if (!isHero && m_attr.artifactBase.orientation == (int)PetOritation.Enemy)
        {
            PlayAnimation("SlashR", false);
        }
        else
        {
            PlayAnimation("Slash", false);
        }
        BattleSceneManager.GetInstance().bottom.showSkillButton(false);

        // camera
        Vector3 originalCameraPos = BattleCameraDummy.GetInstance().gameObject.transform.position;
        // The camera position is saved first, then set to 10000 on each axis while isSlashPause is
        // on. It is put back after slashTime.
        BattleCameraDummy.GetInstance().gameObject.transform.position = new Vector3 (10000, 10000, 10000);
        BattleCameraDummy.GetInstance().isSlashPause = true;
        HeadInfoManager.Instance.show(false);
        // The pet is placed artifactBase.distance in front of the camera and faces the slash
        // target. A non-hero pet with Team orientation turns a further 180 degrees about Y.
        transform.position = BattleCameraDummy.GetInstance().GetPositionFrontCamera(m_attr.artifactBase.distance);
        transform.LookAt(BattleCameraDummy.GetInstance().m_slashTarget.transform);
        if (!isHero && m_attr.artifactBase.orientation == (int)PetOritation.Team)
        {
            transform.rotation = transform.rotation * Quaternion.Euler(0f, 180f, 0f);
        }

        // Recomputed just before TriggerExtraSkill, so the summed friend stats are in place when
        // the skill is triggered.
        UpdateActorData();

        yield return new WaitForSeconds(m_attr.artifactBase.slashTime);
        m_isInSlashing = false;

        // camera resume
        BattleCameraDummy.GetInstance().gameObject.transform.position = originalCameraPos;
        BattleCameraDummy.GetInstance().isSlashPause = false;        

        PlayAnimation("Skill", false);
        HeadInfoManager.Instance.show(true);
        // The hit list from the triggered skill is stored in the current model's adata under
        // hitGroundList. The pet then moves to the mean position of the hit actors, so actors at
        // x=2 and x=6 put it at x=4. With no hits it stands at the fight round transform instead,
        // which avoids dividing by zero.
        ExtraSkill skill = TriggerExtraSkill(m_attr.artifactBase.skillAnimation);
        adata.hitActorData[currentModel][hitGroundList] = skill.hitActorData;
        Vector3 allPos = Vector3.zero;
        for (int i = 0; i < skill.hitActorData.actors.Count; i++)
        {
            allPos += skill.hitActorData.actors[i].posWorld;
        }

        if (skill.hitActorData.actors.Count == 0)
        {
            transform.position = BattleSceneManager.GetInstance().GetFightRoundTrans().position;
        }
        else
        {
            transform.position = allPos / skill.hitActorData.actors.Count;
        }

        // Hero pets turn 90 degrees and other pets -90 degrees about Y from the fight round
        // rotation, so the two sides face opposite ways.
        if (isHero)
        {
            transform.rotation = BattleSceneManager.GetInstance().GetFightRoundTrans().rotation * Quaternion.Euler(0f, 90f, 0f);
        }
        else
        {
            transform.rotation = BattleSceneManager.GetInstance().GetFightRoundTrans().rotation * Quaternion.Euler(0f, -90f, 0f);
        }

        yield return new WaitForSeconds (m_attr.artifactBase.skillTime);

        // After skillTime, the actors and effects paused at the start resume and the skill button
        // is shown again.
        BattleSceneManager.GetInstance().ResumeActors();
        EffectManager.Instance.resume();
        if (null != BattleSceneManager.GetInstance().bottom)
        {
            BattleSceneManager.GetInstance().bottom.showSkillButton(true);
        }
        // Restores the scene scale and multiplies particle sizes back up. The pet then returns to
        // its side's slot, which is looked up for the side's main pet from PetManager rather than
        // for this pet.
        SetInScene();
        PlayAnimation("Idle", false);
        if (isHero)
        {
            transform.position = BattlePerform.FindHeroPetPosition(BattleSceneManager.GetInstance().GetFightRoundTrans(), PetManager.GetInstance().mainHeroPet);
        }
        else
        {
            transform.position = BattlePerform.FindMonsterPetPosition(BattleSceneManager.GetInstance().GetFightRoundTrans(), PetManager.GetInstance().mainMonsterPet);
        }
        // Clears the slash marker, so later monster deaths count as ordinary kills.
        BeheadSystem.GetInstance().m_slash_kill_num = 0;

        // The first child particle system is switched off for one frame and then switched on
        // again.
        ParticleSystem ps = transform.gameObject.GetComponentInChildren<ParticleSystem>();
        if (null != ps)
        {
            ps.gameObject.SetActive(false);
        }

        yield return null;

        if (null != ps)
        {
            ps.gameObject.SetActive(true);
        }
    }

    public void StartGodSwordShow()
    {
        // Runs the attack as a coroutine on this pet, so the pet's GameObject must be active for
        // it to start.
        StartCoroutine(StartGodSwordAttack());
    }

    public void UpdateActorData()
    {
        // After CleanFightAttribute, the loop adds the attack speed and the attack, weapon and
        // magic ranges of each non-pet friend into this pet's first attribute set. For example,
        // two heroes with attackMin 40 and 60 contribute 100. Pets in the friend list add nothing.
        adata.CleanFightAttribute();
        List<ActorDummy> actors = GetFriendList();
        for (int i = 0; i < actors.Count; i++)
        {
            ActorDummy actor = actors[i];
            // NOTE: 只有玩家才能属性加成，不然请看被去虎牙碰到的妖怪邦邦砸你
            if (!actor.adata.IsType(ActorType.Pet))
            {
                adata.fightingAttribute[0].attackSpeed += actor.adata.fightingAttribute[0].attackSpeed;
                adata.fightingAttribute[0].attackMin += actor.adata.fightingAttribute[0].attackMin;
                adata.fightingAttribute[0].attackMax += actor.adata.fightingAttribute[0].attackMax;
                adata.fightingAttribute[0].weaponMin += actor.adata.fightingAttribute[0].weaponMin;
                adata.fightingAttribute[0].weaponMax += actor.adata.fightingAttribute[0].weaponMax;
                adata.fightingAttribute[0].magicMin += actor.adata.fightingAttribute[0].magicMin;
                adata.fightingAttribute[0].magicMax += actor.adata.fightingAttribute[0].magicMax;
            }
        }
    }

    public void SetSceneScale(float scale)
    {
        // Only stores the scale; it takes effect at the next SetInScene.
        m_inSlashingScale = new Vector3(scale, scale, scale);
    }

    public void SetInScene()
    {
        // SetInScene and SetInSlashing must alternate. Each one multiplies or divides the particle
        // start sizes by the stored scale, so calling the same one twice compounds: with scale 2,
        // two SetInScene calls make sizes four times larger.
        gameObject.transform.localScale = m_inSlashingScale;
        foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>())
        {
            ps.startSize *= m_inSlashingScale.x;
        }
    }

    public void SetInSlashing()
    {
        gameObject.transform.localScale = Vector3.one;
        foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>())
        {
            ps.startSize /= m_inSlashingScale.x;
        }
    }

    public void PlayFightAction(BaseActions action)
    {
        // Dispatches one action by its cmd and ignores unknown commands. Integer parameters are
        // scaled by 0.01, so a change-speed of 50 sets speed 0.5 and a move of 150 covers 1.5
        // units. A speed of 0 also pauses the skill sound, and any other speed resumes it.
        switch ((ActionCmd)action.cmd)
        {
            case ActionCmd.cmd_move:
                MoveForward(action.GetParam(0));
                break;
            case ActionCmd.cmd_create_effect:
                CreateEffect(action.GetParam(0));
                break;
            case ActionCmd.cmd_create_effect_me:
                // With atkType 1 the effect is removed from and recreated on this pet. Otherwise
                // parameters 1 and 2 look up an arena dummy, whose effect is removed before
                // CreateEffectToMe is called with that dummy; nothing happens when the lookup
                // returns null.
                if (action.atkType == 1)
                {
                    RemoveEffect(action.GetParam(0));
                    CreateEffectToMe(action.GetParam(0));
                }
                else
                {
                    PVPArenaDummy dummy = PVPArenaBattleCtrl.GetPVPInstance().GetArenaDummy(action.GetParam(1), action.GetParam(2));
                    if (null != dummy)
                    {
                        dummy.RemoveEffect(action.GetParam(0));
                        CreateEffectToMe(action.GetParam(0), dummy);
                    }
                }
                break;
            case ActionCmd.cmd_destroy_effect:
                RemoveEffect(action.GetParam(0));
                break;
            case ActionCmd.cmd_change_speed:
                SetAnimatorSpeed(action.GetParam(0) * 0.01f);
                if (action.GetParam(0) == 0)
                {
                    PauseSkillSE();
                }
                else
                {
                    ResumeSkillSE();
                }
                break;
        }
    }

    public void MoveForward(int distance)
    {
        // Turns on the run animation, root motion and enableBackMove. ArenaMoving turns them off
        // again when the move ends.
        enableBackMove = true;
        animators[currentModel].SetBool("Run", true);
        animators[currentModel].applyRootMotion = true;
        StartCoroutine(ArenaMoving(distance * 0.01f));
    }

    /// <summary>
    /// Moves targetPos along x, negated for non-hero pets, over moveDis / moveProportion seconds,
    /// interpolating linearly each frame. The last frame can overshoot when time passes moveTime,
    /// and the final assignment lands exactly on the end point. With a moveTime of zero or less the
    /// loop never runs and the pet jumps straight to the end.
    /// </summary>
    protected IEnumerator ArenaMoving(float moveDis)
    {
        Vector3 beginPos = targetPos;
        Vector3 vec = new Vector3(moveDis, 0f, 0f);
        if (!isHero)
        {
            vec = -vec;
        }
        float moveTime = (float)(moveDis / GameDefines.moveProportion);
        float time = 0.0f;
        Transform trans = BattleSceneManager.GetInstance().GetFightRoundTrans();
        while (time < moveTime)
        {
            yield return null;
            time += Time.deltaTime;
            targetPos = beginPos + vec * (time / moveTime);
            UpdatePosition(trans);
        }
        targetPos = beginPos + vec;
        UpdatePosition(trans);
        enableBackMove = false;
        animators[currentModel].SetBool("Run", false);
        animators[currentModel].applyRootMotion = false;
    }

    // Get enemy list
    public override List<ActorDummy> GetEnemyList()
    {
        // Returns an empty list once the battle has finished. Otherwise, in the Arena it returns
        // the opposing PVP team; elsewhere hero pets target the monsters and other pets target the
        // heroes.
        if (BattleSceneManager.GetInstance().IsBattleFinished())
        {
            return new List<ActorDummy>();
        }

        if (GGameLogic.m_changeMapState == GGameLogic.SceneState.Arena)
        {
            if (isHero)
            {
                return PVPArenaBattleCtrl.GetPVPInstance().enemTeamEntity;
            }
            else
            {
                return PVPArenaBattleCtrl.GetPVPInstance().myTeamEntity;
            }
        }
        else
        {
            if (isHero)
            {
                return MonsterManager.GetInstance().mu_monsterTestList;
            }
            else
            {
                return HeroManager.GetInstance().mHero;
            }
        }
    }

    // Get my list
    public override List<ActorDummy> GetFriendList()
    {
        // Mirrors GetEnemyList but has no finished-battle check.
        if (GGameLogic.m_changeMapState == GGameLogic.SceneState.Arena)
        {
            if (isHero)
            {
                return PVPArenaBattleCtrl.GetPVPInstance().myTeamEntity;
            }
            else
            {
                return PVPArenaBattleCtrl.GetPVPInstance().enemTeamEntity;
            }
        }
        else
        {
            if (isHero)
            {
                return HeroManager.GetInstance().mHero;
            }
            else
            {
                return MonsterManager.GetInstance().mu_monsterTestList;
            }
        }
    }

    public override bool IsMonster()
    {
        // Pets on the enemy side count as monsters.
        return !isHero;
    }
}
