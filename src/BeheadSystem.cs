/*
 * Runs the battle pile, a shared pause in which actors that start skills are stacked and then
 * resolved in reverse order, and it also predicts slash damage and starts the god-sword slash.
 * Outside the arena, Update drives CheckPileTime. When the countdown set by EntryPile runs out, it
 * calls SettlePile, which pops the newest actor, resolves any interrupt and re-targets, then
 * starts a settle pause. This repeats until the stack and the delay list are both empty, and
 * FinishPile then restores the scene. The arena uses the Arena* methods instead, driven from
 * outside. All paths share _beheads, _delay_beheads, _skill_pause_time, _pile_paused, _enter_pile
 * and _slash_layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BeheadSystem : MonoBehaviour
{
    /// <summary>
    /// Delay given to the acting side's AI coroutine in EntryPile; the other side reacts after
    /// m_ai_follow_wait instead.
    /// </summary>
    public float m_ai_response_wait;

    /// <summary>
    /// Base response window for a pile entry; EntryPile adds m_pile_settle_increase for each actor
    /// already queued, and AdjustPileTime rescales this value in place.
    /// </summary>
    public float m_pile_time = 1.5f;
    /// <summary>
    /// Length of the pause SettlePile starts after resolving each actor, before the next pop or the
    /// final check.
    /// </summary>
    public float m_pile_settle_time = 1f;
    public float m_pile_settle_increase = 0.05f;
    public float m_slash_wait_time = 10f;
    public float m_ai_follow_wait = 0.2f;

    /// <summary>
    /// Label colours chosen by GetLabelText; HealHarm and InterruptHarm use the same RGB, so heal
    /// and interrupt labels look alike.
    /// </summary>
    private static Color FriendHarm = new Color(255.0f / 255.0f, 235.0f / 255.0f, 127.0f / 255.0f, 1.0f);
    private static Color DamageHarm = new Color(249f / 255f, 130f / 255f, 141f / 255f, 1.0f);
    private static Color HealHarm = new Color(83f / 255f, 246f / 255f, 152f / 255f, 1.0f);
    private static Color InterruptHarm = new Color(83f / 255f, 246f / 255f, 152f / 255f, 1.0f);

    /// <summary>
    /// Set in Start, so GetInstance returns null until this component has started.
    /// </summary>
    private static BeheadSystem instance = null;

    private BattleWindow _battle_window;
    /// <summary>
    /// Stack of actors waiting in the current pile; SettlePile always resolves the last one added
    /// first.
    /// </summary>
    private List<ActorDummy> _beheads = new List<ActorDummy>();
    /// <summary>
    /// Actors already settled, kept by SettlePile until their m_going_head flag drops, so the pile
    /// does not end early.
    /// </summary>
    private List<ActorDummy> _delay_beheads = new List<ActorDummy>();
    private bool _enter_pile;
    /// <summary>
    /// Heal estimate per actor, filled by GetLabelText and summed by GetEnemyHealAmountInPile; a
    /// second Add for the same actor throws inside GetLabelText's try and is only logged, and
    /// FinishPile clears the map.
    /// </summary>
    private Dictionary<ActorDummy, float> heals = new Dictionary<ActorDummy, float>();
    /// <summary>
    /// Greater than zero while a slash runs; it blocks the pile background, the slash button and
    /// GodSwordAttack, and the cancel methods reset it to 0.
    /// </summary>
    private int _slash_layer;
    private bool _started_slash_layer;
    private bool _pile_paused;
    /// <summary>
    /// Camera type and transform saved on the first entry of a pile, so the settle or finish path
    /// can restore them.
    /// </summary>
    private BattleCameraDummy.BattleCameraType _prev_camera_type;
    private SimpleTransform _prev_transform = new SimpleTransform();
    /// <summary>
    /// Pile countdown in seconds; above zero means the pile is timing either the response window or
    /// a settle pause.
    /// </summary>
    private float _skill_pause_time;
    /// <summary>
    /// Despite its name, _prev_timescale holds the seconds left of the slash slow motion;
    /// _prev_time_scale holds the GRoot speed to restore when it ends.
    /// </summary>
    private float _prev_timescale;
    private float _prev_time_scale;

    public static float m_urgent_time = 10.0f;

    /// <summary>
    /// SlashInfo per hero, built by HeroSumEndingSkillHurt; Monster_speculate holds the summed hero
    /// estimates per monster. The two names ending in an underscore are the mirror tables for the
    /// monster side.
    /// </summary>
    private Dictionary<ActorDummy, SlashInfo> Hero_speculate = new Dictionary<ActorDummy, SlashInfo>();
    [NonSerialized]
    public Dictionary<ActorDummy, float> Monster_speculate = new Dictionary<ActorDummy, float>();

    private Dictionary<ActorDummy, SlashInfo> Monster_speculate_ = new Dictionary<ActorDummy, SlashInfo>();
    [NonSerialized]
    public Dictionary<ActorDummy, float> Hero_speculate_ = new Dictionary<ActorDummy, float>();

    /// <summary>
    /// When true, EntryPile does not start the monster AI's follow-up to a hero skill
    /// (m_hero_ai_skip_follow does the same for the hero AI); FinishPile clears both flags.
    /// </summary>
    [NonSerialized]
    public bool m_monster_ai_skip_follow;
    [NonSerialized]
    public bool m_hero_ai_skip_follow;

    public static BeheadSystem GetInstance() { return instance; }

    /// <summary>
    /// Looks the window up by name on first use and caches it; while the lookup returns null it is
    /// retried on every access, and OnDestroy drops the cache.
    /// </summary>
    public BattleWindow CurBattleWindow
    {
        get
        {
            if (null == _battle_window) {
                _battle_window = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
            }
            return _battle_window;
        }
    }

    public BattleWindow Hydra { get { return CurBattleWindow; } }

    // 双杀: set when both sides are wiped out (God and Nine Magic City battles).
    public class BattleRecord { public bool m_IsDefeated; }
    public BattleRecord m_BattleRecord = new BattleRecord();

    void OnDestroy()
    {
        _battle_window = null;
    }

    /// <summary>
    /// Pushes the seconds left to the window's countdown display; it does nothing when no battle
    /// window is found.
    /// </summary>
    public void SetPileResponseTime(float time)
	{
		if (CurBattleWindow) {
			CurBattleWindow.setCDTick(time);
		}
    }

    /// <summary>
    /// Reads the label text for the skill's labelId from the Dictionary table, then picks a colour
    /// by id group; ids not listed keep red. Labels 70004 and 70034 also record a base heal for the
    /// actor, but only when the effect is a SkillHeal with at least one hit target. If the lookup
    /// yields null or another type, the cast makes dicItem null and reading Column1 throws; the
    /// catch logs it, and the outputs keep the values set so far.
    /// </summary>
    public void GetLabelText(ActorDummy actor, SkillInfo skill, out string text, out Color color)
    {
        text = string.Empty;
        color = Color.red;
        try
        {
            ElviTix.TableUtility.Dictionary dicItem = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.Dictionary), skill.mSkillData.labelId) as ElviTix.TableUtility.Dictionary;
            text = dicItem.Column1;
            switch (skill.mSkillData.labelId)
            {
                case 70004:
                case 70034:
                    color = HealHarm;
                    if (skill.mEffectData.GetType() == typeof(ElviTix.TableUtility.SkillHeal) && skill.hitTargets.Count > 0)
                    {
                        // The heal is computed against the first hit target only; other targets
                        // are ignored for the estimate.
                        float value = SkillManager.CalculateBaseHeal(skill, actor.actorData, skill.hitTargets[0].actorData);
                        heals.Add(actor, value);
                    }
                    else
                    {
                        LogManager.GetInstance().LogError("SkillBase表中配置的技能提示文本和技能类型不匹配. id = " + skill.GetSkillId(), LogManager.ModuleFilter.Battle);
                    }
                    break;
                case 70005:
                case 70006:
                case 70007:
                case 70008:
                case 70009:
                case 70010:
                case 70011:
                case 70012:
                case 70027:
                case 70031:
                case 70032:
                case 70036:
                case 70037:
                case 70044:
                case 70045:
                case 70046:
                case 70048:
                    color = HealHarm;
                    break;
                case 70003:
                case 70013:
                case 70014:
                case 70015:
                case 70016:
                case 70017:
                case 70018:
                case 70019:
                case 70028:
                case 70029:
                case 70030:
                case 70038:
                case 70041:
                case 70043:
                case 70047:
                case 70050:
                    color = DamageHarm;
                    break;
                case 70020:
                case 70021:
                case 70022:
                case 70023:
                case 70024:
                case 70025:
                case 70035:
                    color = FriendHarm;
                    break;
                case 70026:
                case 70033:
                case 70039:
                case 70040:
                case 70042:
                case 70049:
                    color = InterruptHarm;
                    break;
            }
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException("技能标签提示文字错误", ex, LogManager.ModuleFilter.Battle);
        }
    }

    /// <summary>
    /// Builds the label for the actor's current skill, draws target hints in its colour and adds a
    /// behead UI entry. !IsMonster() selects the hero side, so monsters go on the other side.
    /// </summary>
    public void AddHarm(ActorDummy actor)
    {
        string contentIcon = string.Empty;
        Color contentColor = Color.red;
        GetLabelText(actor, actor.currentSkill, out contentIcon, out contentColor);
        ShowSlashHint(actor, contentColor);
        CurBattleWindow.beheadUI.addItem(!actor.IsMonster(), actor.currentSkill.mSkillData,contentIcon, contentColor);
    }

    /// <summary>
    /// Removes one harm entry from the window and hides its progress label; does nothing without a
    /// window.
    /// </summary>
    public void RemoveHarm()
    {
        if (null != CurBattleWindow)
        {
            CurBattleWindow.delHarm();
            CurBattleWindow.beheadUI.ShowProgressLable(false);
        }
    }

    public bool IsEnterPile { get { return _enter_pile; } }
    public int SlashLayer { get { return _slash_layer; } set { _slash_layer = value; } }
    public bool IsStartedSlashLayer { get { return _started_slash_layer; } set { _started_slash_layer = value; } }
    /// <summary>
    /// True during a pile, while the slash layer is above zero, or once a slash layer has been
    /// marked started; the local flag is just the value true.
    /// </summary>
    public bool IsPileOrSlash
    {
        get
        {
            bool flag = true;
            return _enter_pile || _slash_layer > 0 || _started_slash_layer == flag;
        }
    }
    public float SkillPauseTime { get { return _skill_pause_time; } }
    public bool IsPilePaused { get { return _pile_paused; } }

    // The same state under the names other callers use.
    public bool MbInBeheadIng { get { return _enter_pile; } }
    public bool IsBeheading { get { return _enter_pile; } }
    public bool bInBattleing { get { return _enter_pile; } }
    public bool m_BeginPileStep { get { return _enter_pile; } }
    /// <summary>Seconds left to answer the pile (its countdown).</summary>
    public float duration { get { return _skill_pause_time; } }
    public bool iflag_is_slahing { get { return _slash_layer > 0; } }
    public bool bIsSlashing { get { return _slash_layer > 0; } }
    /// <summary>
    /// Setting true keeps a positive layer as it is or raises 0 to 1; setting false resets the
    /// layer to 0.
    /// </summary>
    public bool isSlashOn { get { return _slash_layer > 0; } set { _slash_layer = value ? Mathf.Max(1, _slash_layer) : 0; } }
    public BattleWindow ManagerBtn { get { return CurBattleWindow; } }
    public BattleWindow slashTimeCountDown { get { return CurBattleWindow; } }
    public BattleWindow m_beheadUI { get { return CurBattleWindow; } }
    public BattleWindow mNoviceGuideWindow { get { return CurBattleWindow; } }
    /// <summary>
    /// Monster_speculate is the hero-caused damage on monsters and Hero_speculate_ the
    /// monster-caused damage on heroes, despite the crossed names.
    /// </summary>
    public Dictionary<ActorDummy, float> mDicMonsterHurt { get { return Monster_speculate; } }
    public Dictionary<ActorDummy, float> mDicHeroHurt { get { return Hero_speculate_; } }

    // Battle-wide flags that other callers set and read; the pile itself keeps its state above.
    [NonSerialized]
    public int m_slash_kill_num;
    [NonSerialized]
    public int m_killed_monster;
    [NonSerialized]
    public bool m_KillMonsterAdd;
    [NonSerialized]
    public bool hasCutHead;
    [NonSerialized]
    public bool hasNormalSkillFlagOpened;
    [NonSerialized]
    public bool m_Active;
    [NonSerialized]
    public bool bPileEnabled;
    [NonSerialized]
    public bool bFistBattle;
    [NonSerialized]
    public bool bLookFight;
    [NonSerialized]
    public bool PauseOnHit;
    [NonSerialized]
    public bool IsPVE;
    [NonSerialized]
    public bool IsBeheadEnd;
    [NonSerialized]
    public bool mbPressSkill;
    [NonSerialized]
    public bool mbNotIdle;
    [NonSerialized]
    public bool bPlayerSkillCD;
    [NonSerialized]
    public bool bMonsterSkillCD;
    [NonSerialized]
    public bool m_is_into_fight_effect;
    [NonSerialized]
    public bool isPVPBeheadMode;
    [NonSerialized]
    public int mTeamID;

    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Each frame it first runs down the slash slow motion, then, outside the arena, checks the
    /// slash button and the pile countdown. The arena drives its pile through ArenaUpdate instead.
    /// </summary>
    void Update()
    {
        // Counts unscaled time, and only while Time.timeScale is above zero, so a paused game does
        // not use up the slow motion. When the timer reaches zero, GRoot's speed goes back to the
        // value StartSlashShow saved.
        if ((_prev_timescale > 0f) && (Time.timeScale > 0f))
        {
            _prev_timescale -= Time.unscaledDeltaTime;
            if (_prev_timescale <= 0f) {
                GRoot.Instance.speed = _prev_time_scale;
            }
        }

        if (GGameLogic.mainMapLevelId != GAME_LOGIC_TYPE.GAME_LOGIC_ARENA)
        {
            HeroCheckSlashCondition();
            // True while the countdown is still running or SettlePile asks for another tick; the
            // diagnostic below is then skipped for this frame.
            if (CheckPileTime()) {
                return;
            }

            // Diagnostic only when GamePrint is on: it logs when every monster and every hero is
            // paused during a pile, since then nothing in the scene moves.
            if (LogManager.GetInstance().GamePrint && _enter_pile)
            {
                bool isAllDisable = true;
                for (int i = 0; i < MonsterManager.GetInstance().Monsters.Count; ++i)
                {
                    if (!MonsterManager.GetInstance().Monsters[i].IsPause())
                    {
                        isAllDisable = false;
                        break;
                    }
                }

                if (isAllDisable == true)
                {
                    for (int i = 0; i < HeroManager.GetInstance().Heroes.Count; ++i)
                    {
                        if (!HeroManager.GetInstance().Heroes[i].IsPause())
                        {
                            isAllDisable = false;
                            break;
                        }
                    }
                }

                if (isAllDisable == true)
                {
                    LogManager.GetInstance().LogError("Game Is Pause in Piling.", LogManager.ModuleFilter.Default);
                }
            }
        }
    }

    /// <summary>
    /// Multiplies the current value by 0.5 + 0.125 × level, and each call compounds on the last.
    /// From 1.5 s, level 2 gives 0.75 + 0.375 = 1.125 s, level 4 leaves 1.5 s, and level 0 halves
    /// it.
    /// </summary>
    public void AdjustPileTime(int level)
    {
        m_pile_time = m_pile_time * 0.5f + m_pile_time * 0.125f * level;
    }

    /// <summary>
    /// Returns false when no countdown is running. Otherwise it subtracts scaled frame time, and
    /// when the countdown crosses zero it hands the result of SettlePile back to Update. While time
    /// remains it refreshes the display, but not during a settle pause, and returns true.
    /// </summary>
    protected bool CheckPileTime()
    {
        if ( _skill_pause_time <= 0f  ) {
            return false;
        }

        _skill_pause_time -= Time.deltaTime;

        if (_skill_pause_time <= 0f) {
            return SettlePile();
        }

        if (_pile_paused == false) {
            SetPileResponseTime(_skill_pause_time);
        }

        return true;
    }

    /// <summary>
    /// On Play, moves the effect to layer 13 and marks it as UI so it renders with the interface.
    /// </summary>
    private void OnGuideEffectCallback(Effect.EventType evt, Effect effect, GameObject sourceRef)
    {
        if (evt == Effect.EventType.Play) {
            effect.Layer = 13;
            effect.IsUI = true;
        }
    }

    /// <summary>
    /// Adds an actor to the pile. The first entry freezes the scene and saves the camera. Every
    /// entry resumes the target, restarts the response window, pushes the target, shows its harm
    /// label, starts the AI reactions, and for category-2 skills turns on the friend transfer that
    /// SettlePile later turns off if the skill is interrupted.
    /// </summary>
    public void EntryPile(ActorDummy target)
    {
        // A countdown at or below zero means no pile is running. Entries made during a response
        // window or a settle pause skip this setup and join the running pile.
        if (_skill_pause_time <= 0f)
        {
            _delay_beheads.Clear();
            _enter_pile = true;

            // Saved before any camera change so the end of the pile can return to this view.
            _prev_transform.SetValue(BattleSceneManager.GetInstance().GetFightCameraTrans());

            _prev_camera_type = BattleCameraDummy.GetInstance().CurType;
            // A FixCamera type is replaced by the camera's default type, so the later restore uses
            // the default type instead.
            if(_prev_camera_type == BattleCameraDummy.BattleCameraType.FixCamera) {
                _prev_camera_type = BattleCameraDummy.GetInstance().m_default_camera_type;
            }

            if (null != BattleCameraDummy.GetInstance()._actor_camera) {
                BattleSceneManager.GetInstance().SetActorLayer(11);
            }

            BattleSceneManager.GetInstance().PauseActors();
            BattleCameraDummy.GetInstance().EnableColorAdjust(true);

            BattleCameraDummy.GetInstance().EnableActorCamera(true);

            EffectManager.GetInstance().pause();

            DataManager.Instance.CreateData.CheckDummyHp();
        }

        // The target must run even though PauseActors just paused every actor, so it can play its
        // skill while the others wait.
        target.Resume(true);
        target.m_enter_re_swing = 0;

        // The window restarts on every entry and grows with the stack. With the defaults, a third
        // actor (two already queued) gets 1.5 + 0.05 × 2 = 1.6 s.
        _skill_pause_time = m_pile_time + m_pile_settle_increase * _beheads.Count;
        _beheads.Add(target);
        AddHarm(target);

        // The pile background only appears from the fourth stacked actor on, and not while a slash
        // is running.
        if ((_beheads.Count >= 4) && (_slash_layer == 0))
        {
            if (null == BattleCameraDummy.GetInstance()._actor_camera)
            {
                BattleSceneManager.GetInstance().SetActorLayer(11);
            }
            BattleCameraDummy.GetInstance().ShowPileBackground();
        }

        // The side that cast responds after m_ai_response_wait; the opposing AI follows after
        // m_ai_follow_wait unless its skip flag is set.
        if (target.IsMonster())
        {
            StartCoroutine(BattleSceneManager.GetInstance().AIMonsterCtrl.OnMonsterSkillSpell(target.currentSkill, m_ai_response_wait));
            if (!BeheadSystem.GetInstance().m_hero_ai_skip_follow)
            {
                StartCoroutine(BattleSceneManager.GetInstance().AIHeroCtrl.OnMonsterSkillSpell(target.currentSkill, m_ai_follow_wait));
            }
        }
        else
        {
            StartCoroutine(BattleSceneManager.GetInstance().AIHeroCtrl.OnHeroSkillSpell(target.currentSkill, m_ai_response_wait));
            if (!BeheadSystem.GetInstance().m_monster_ai_skip_follow)
            {
                StartCoroutine(BattleSceneManager.GetInstance().AIMonsterCtrl.OnHeroSkillSpell(target.currentSkill, m_ai_follow_wait));
            }
        }

        if (target.currentSkill.mSkillData.skillCategory == 2)
        {
            BattleSceneManager.GetInstance().SetFriendsTransfer(target,true);
        }
    }

    /// <summary>
    /// Runs when the countdown expires. While the stack is not empty, it resolves the newest actor,
    /// moves it to the delay list, starts a settle pause and returns false. Once the stack is
    /// empty, it waits for the delay list to drain, then restores the camera and finishes the pile.
    /// It returns true only when it asks CheckPileTime to check again on the next frame.
    /// </summary>
    public bool SettlePile()
    {
        // Hint cubes are cleared only on the first settle after a response window; later settles
        // run with _pile_paused already set.
        if (!_pile_paused) {
            CubologyManager.GetInstance().ClearSlashHintCube();
        }

        int index;

        if (_beheads.Count == 0)
        {
            // Walks backwards so RemoveAt does not skip entries. An actor leaves the delay list
            // once m_going_head is false, and the flag is forced false while its m_life is above
            // zero, its attach break is set or it is using a skill.
            for (index = _delay_beheads.Count - 1; index >= 0; --index)
            {
                if ((_delay_beheads[index].m_life > 0f) || _delay_beheads[index].m_attached_break  || _delay_beheads[index].UsingSkill)
                {
                    _delay_beheads[index].m_going_head = false;
                }

                if (!_delay_beheads[index].m_going_head) {
                    _delay_beheads.RemoveAt(index);
                }
            }

            if (_delay_beheads.Count == 0)
            {
                if (GConfig.sGameQuality >= 1)
                {
                    BattleCameraDummy.GetInstance().SetFixCamera(_prev_transform,
                            BattleCameraDummy.GetInstance().m_recover_time, _prev_camera_type);
                }
                if (null != CurBattleWindow) {
                    CurBattleWindow.hideBeheadUI();
                }
                FinishPile();
                return false;
            }

            // A tiny countdown keeps CheckPileTime active, so the delay list is checked again on
            // the next frame until it empties.
            _skill_pause_time = 0.001f;
            return true;
        }

        // Last in, first out: if hero A enters and then monster B, B is resolved first and A after
        // one settle pause.
        ActorDummy target = _beheads[_beheads.Count - 1];

        // A null entry is only dropped; a settle pause still starts, so the next actor waits
        // m_pile_settle_time.
        if (null == target)
        {
            RemoveHarm();
            _beheads.RemoveAt(_beheads.Count - 1);
            _skill_pause_time = m_pile_settle_time;
            _pile_paused = true;
            return false;
        }

        target.Resume(true);
        // A pile-forbidden buff or a pending skill break interrupts the skill and plays a hit
        // animation. Otherwise category-3 and category-2 skills notify equipment effects.
        if (target.buffPool.GetPileForbidden() || target.m_skill_break)
        {
            target.SkillBreak();
            target.m_forced_break_skill = true;
            target.ClearExtraSkill();
            target.PlayAnimation("Hit", true, null);
        }
        else if (target.currentSkill.mSkillData.skillCategory == 3)
        {
            target.NotifyEquipSkillDelegate(EquipmentSkill.TARGET_CAST_SKILL3, 1f);
        }
        else if (target.currentSkill.mSkillData.skillCategory == 2)
        {
            target.NotifyEquipSkillDelegate(EquipmentSkill.TARGET_CAST_SKILL2, 1f);
        }
        // An interrupted actor stops going head. For a monster this also reports the interrupt to
        // tasks and scores an interrupt evaluation, and a category-2 skill undoes the friend
        // transfer set in EntryPile.
        if (target.m_attached_break || target.m_forced_break_skill) {
            target.m_going_head = false;
            if (target.IsMonster()) {
				TaskDataProvider.Instance.NotifyInterruptSkill(1,0x11001);
                DataManager.Instance.CreateData.addHeroEvaluate(ComboData.EvaluateType.DaDuan, null);
            }
            if ( target.currentSkill.mSkillData.skillCategory == 2 ) {
                BattleSceneManager.GetInstance().SetFriendsTransfer(target,false);
            }
        }
        RemoveHarm();

        _beheads.Remove(target);

        // Kept in the delay list so the empty-stack phase waits on this actor's m_going_head.
        _delay_beheads.Add(target);
        _skill_pause_time = m_pile_settle_time;
        _pile_paused = true;

        if(!SkillManager.IsRandomTarget(target.currentSkill))//非随机
        {
            if (target.currentSkill.hitTargets.Count == 1 )//只有1个目标，则可能会往后特化出一个目标
            {
                // The previous single target is saved before DetectAttackTarget may replace
                // hitTargets, so that a switch to a pet can be detected.
                ActorDummy prevTarget = target.currentSkill.hitTargets[0];
                target.DetectAttackTarget(target.currentSkill);

                if (target.currentSkill.hitTargets.Count == 1)//确认特化后仍旧是1个目标
                {
                    ActorDummy newTarget = target.currentSkill.hitTargets[0];
                    if (newTarget != prevTarget && newTarget.actorData.IsType(ActorType.Pet) && target.IsMonster())//如果替换了1个，则确认为宠物（保护宠物技能）
                    {
                        DataManager.Instance.CreateData.addHeroEvaluate(ComboData.EvaluateType.TouTianHuanRi, null);
                    }
                }
            }
            else//多个目标
            {
                target.DetectAttackTarget(target.currentSkill);
            }
        }
        target.ResetHitCounter(target.currentSkill);
        HideSlashHint(target);

        // Once the stack is empty and quality is at least 1, the camera focuses on the last
        // resolved actor for the settle pause.
        if (_beheads.Count == 0 && GConfig.sGameQuality >= 1) {
            BattleCameraDummy.GetInstance().SetFocusCamera(target);
        }
        return false;
    }


    /// <summary>
    /// Reverses the pile setup: resumes actors and effects, removes the colour adjust, background,
    /// focus and hints, clears both skip flags, both lists and the heal map, and drops the paused
    /// and pile flags. The countdown is not touched; on the SettlePile path it is already at or
    /// below zero.
    /// </summary>
    public void FinishPile()
    {
        BattleSceneManager.GetInstance().ResumeActors();
        BattleCameraDummy.GetInstance().EnableColorAdjust(false);

        BattleCameraDummy.GetInstance().HidePileBackground();
        BattleCameraDummy.GetInstance()._focus_camera.Reset();
        CubologyManager.GetInstance().ClearSlashHintCube();

        EffectManager.GetInstance().resume();

        m_hero_ai_skip_follow = false;
        m_monster_ai_skip_follow = false;

        _beheads.Clear();
        _delay_beheads.Clear();
        heals.Clear();

        _pile_paused = false;
        _enter_pile = false;
    }

    /// <summary>
    /// Scans from the newest pile actor down and returns the first one on the side opposite the
    /// target, or null if none.
    /// </summary>
    public ActorDummy GetLastPileActor(ActorDummy target)
    {
        for (int index = _beheads.Count - 1; index >= 0; --index)
        {
            if (target.IsMonster() != _beheads[index].IsMonster()) {
                return _beheads[index];
            }
        }
        return null;
    }

    public ActorDummy GetLastPileActor()
    {
        if (_beheads.Count > 0) {
            return _beheads[_beheads.Count - 1];
        }
        return null;
    }
	
    /// <summary>
    /// Sums the heals recorded by actors on the side opposite isMonster; it is always 0 outside a
    /// pile.
    /// </summary>
    public float GetEnemyHealAmountInPile(bool isMonster)
    {
        if (!_enter_pile) {
            return 0f;
        }
        float amount = 0f;
        foreach (KeyValuePair<ActorDummy, float> item in heals)
        {
            if (item.Key.IsMonster() != isMonster)
            {
                amount += item.Value;
            }
        }
        return amount;
    }

    /// <summary>
    /// Coroutine that waits one second, then repeats until guide 405 is finished. Each pass polls
    /// every 0.1 s for the first skill button with an enabled collider and an active finger, and
    /// keeps polling for as long as none qualifies. It then tries guides 401 to 404 in order on
    /// that button, stopping at the first that shows.
    /// </summary>
    IEnumerator maskSkillLoop()
    {
        //在Skill中，需要检测项灵技能是否点击过，如果没点击过，弹出提示，
        yield return new WaitForSeconds(1f);
        BattleWindow window = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
        SkillButton[] uButtons = window.skillBt;
        GameObject go = null;
        WaitForSeconds time = new WaitForSeconds(0.1f);
        while (!GuideSystem.Instance.isFinish(405, false))
        {
            go = null;
            while (null == go)
            {
                yield return time;
                for (int i = 0; i < uButtons.Length; ++i)
                {
                    if ((null != uButtons[i]) && uButtons[i].collider.enabled && uButtons[i].finger.activeSelf)
                    {
                        go = uButtons[i].gameObject;
                        break;
                    }
                }
            }

            bool flag = GuideSystem.Instance.showGuide(401, true, go);
            if(!flag)
            {
                flag = GuideSystem.Instance.showGuide(402, true, go);
                if (!flag)
                {
                    flag = GuideSystem.Instance.showGuide(403, true, go);
                    if (!flag)
                    {
                        flag = GuideSystem.Instance.showGuide(404, true, go);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the last Tank hero as the current hero and the last Tank monster as the chosen monster
    /// (later matches overwrite earlier ones; with no tank, both stay as they were). It then
    /// rebuilds both damage estimate tables.
    /// </summary>
    public void SumEndingSkillHurt()
    {
        for (int index = 0; index < HeroManager.GetInstance().Heroes.Count; ++index)
        {
            if(HeroManager.GetInstance().Heroes[index].actorData.mjobType == JobType.Tank)
            {
                HeroManager.GetInstance().m_curHero = HeroManager.GetInstance().Heroes[index];
            }
        }

        for (int index = 0; index < MonsterManager.GetInstance().Monsters.Count; ++index)
        {
            if (MonsterManager.GetInstance().Monsters[index].actorData.mjobType == JobType.Tank)
            {
                MonsterManager.GetInstance().mChooseMonster = MonsterManager.GetInstance().Monsters[index];
            }
        }

        HeroSumEndingSkillHurt();
        MonsterSumEndingSkillHurt();
    }

    /// <summary>
    /// Ends a slash: on the first layer it jumps to guide 405 if that guide is unfinished. It then
    /// resumes actors and effects, puts actors back on layer 12, turns off the actor camera and
    /// background, and sets the layer to 0.
    /// </summary>
    public void SlashCancel()
    {
        if ((_slash_layer == 1) && (GuideSystem.Instance.isFinish(405, false)==false))
        {
            GuideSystem.Instance.jumpToGuideProgress(405);
        }
        BattleSceneManager.GetInstance().ResumeActors();
        BattleSceneManager.GetInstance().SetActorLayer(12);
        BattleCameraDummy.GetInstance().EnableActorCamera(false);

        BattleCameraDummy.GetInstance().HideSlashBackground();
        EffectManager.GetInstance().resume();

        _slash_layer = 0;
    }

    /// <summary>
    /// For a single-target SkillHurt, extra targets are found and appended. Because targets refers
    /// to the skill's own hitTargets list, they stay in that list afterwards. The hint cubes are
    /// then redrawn for every target in the label colour.
    /// </summary>
    void ShowSlashHint(ActorDummy target,Color color)
    {
        List<ActorDummy> targets = target.currentSkill.hitTargets;
        if (targets.Count == 1 && target.currentSkill.mEffectData != null && target.currentSkill.mEffectData.GetType() == typeof(ElviTix.TableUtility.SkillHurt))
        {
            ElviTix.TableUtility.SkillHurt skillHurt = target.currentSkill.mEffectData as ElviTix.TableUtility.SkillHurt;
            List<ActorDummy> list = TargetDetector.FindExtraTarget(target, targets[0], skillHurt);
            targets.AddRange(list);
        }
        CubologyManager.GetInstance().ClearSlashHintCube();
        for (int i = 0; i < targets.Count; ++i)
        {
            CubologyManager.GetInstance().AddSlashHintCube(targets[i], color);
        }
        if (target.headInfo != null)
        {
            target.headInfo.ShowSlashInfo(target.currentSkillIndex, target.FormIndex);
        }
    }

    void HideSlashHint(ActorDummy target)
    {
        if (target.headInfo != null)
        {
            target.headInfo.HideSlashInfo();
        }
    }

    /// <summary>
    /// Shakes the camera and slows GRoot by m_slash_show_speed only when no slow motion is running,
    /// so the saved speed is never a slowed one. Every call restarts the timer that Update counts
    /// down.
    /// </summary>
    public void StartSlashShow()
    {
        BattleCameraDummy.GetInstance().ShakeCamera(GameDefines.GetInstance().m_slash_shake_x,
            GameDefines.GetInstance().m_slash_shake_y, GameDefines.GetInstance().m_slash_shake_time);

        if (_prev_timescale <= 0f)
        {
            _prev_time_scale = GRoot.Instance.speed;
            GRoot.Instance.speed *= GameDefines.GetInstance().m_slash_show_speed;
        }
        _prev_timescale = GameDefines.GetInstance().m_slash_show_time;
    }

    public void CheckLastGodSwordAttack()
    {
        if (GetInstance().SlashLayer != 0)
        {
            StartSlashShow();
        }
    }

    public void AutoGodSwordAttack()
    {
        GodSwordAttack(true);
    }

    /// <summary>
    /// In the arena it only sends the start-slash message. Elsewhere it does nothing during a pile
    /// or slash. A chosen monster of type 3 that is not attach-broken starts the BaoJian slash on a
    /// manual call, while an auto call returns without acting. Otherwise the hero pet, if present,
    /// starts its god-sword show.
    /// </summary>
    public void GodSwordAttack(bool isAuto = false)
    {
        if (GGameLogic.mainMapLevelId == GAME_LOGIC_TYPE.GAME_LOGIC_ARENA)
        {
            ArenaProcessManager.GetInstance().SendMessage_StartSlash();
        }
        else
        {
            if (_enter_pile || _slash_layer > 0)
            {
                return;
            }

            if (null != MonsterManager.GetInstance().mChooseMonster)
            {
                if (!MonsterManager.GetInstance().mChooseMonster.m_attached_break)
                {
                    MonsterDummy monster = MonsterManager.GetInstance().mChooseMonster as MonsterDummy;
                    if (monster.info.MonsterType == 3)
                    {
                        if (!isAuto)
                        {
                            DataManager.Instance.CreateData.ResetSlashValue(true);
                            BattleSceneManager.GetInstance().SetActorLayer(11);
                            BattleSceneManager.GetInstance().PauseActors();
                            EffectManager.GetInstance().pause();

                            BattleCameraDummy.GetInstance().ShowBaoJianBackground();

                            BattleCameraDummy.GetInstance().EnableActorCamera(true);
                            HeroManager.GetInstance().ClearBuffs();
                            MonsterManager.GetInstance().ClearBuffs();
                            StartCoroutine(BattleSceneManager.GetInstance().SlashStart());
                        }
                        return;
                    }
                }
                
            }
            if (null != PetManager.GetInstance().heroPetDummy)
            {
                DataManager.Instance.CreateData.ResetSlashValue(true);
                PetManager.GetInstance().heroPetDummy.StartGodSwordShow();
            }
        }
    }

    //上次出剑对方伤害
    public void HeroSumEndingSkillHurt()
    {
        // Builds a SlashInfo for every hero for SkillManager's current SkillId, then totals the
        // estimates per current monster and ignores any targets outside that list. Hero A with 100
        // on M1 and hero B with 50 on M1 and 30 on M2 give M1 150 and M2 30.
        Hero_speculate.Clear();
        for (int index = 0; index < HeroManager.GetInstance().Heroes.Count; ++index)
        {
            SlashInfo info = new SlashInfo(HeroManager.GetInstance().Heroes[index], SkillManager.Instance.SkillId);
            Hero_speculate.Add(HeroManager.GetInstance().Heroes[index], info);
        }

        Monster_speculate.Clear();
        for (int index = 0; index < MonsterManager.GetInstance().Monsters.Count; ++index)
        {
            Monster_speculate.Add(MonsterManager.GetInstance().Monsters[index], 0f);
        }

        foreach (var item in Hero_speculate)
        {
            if (item.Value.speculateInfo.Count==0)
            {
                continue;
            }
            foreach (var data in item.Value.speculateInfo)
            {
                if (Monster_speculate.ContainsKey(data.Key))
                {
                    Monster_speculate[data.Key] += data.Value;
                }
            }
        }
    }

    //没出剑，预测当前已出剑者伤害
    public Dictionary<ActorDummy, float> HeroGetReadyHurts()
    {
        // Starts each current monster at 0 and adds estimates only from heroes in the pile or able
        // to use the skill. These come from the last HeroSumEndingSkillHurt snapshot, so heroes
        // missing from it add nothing.
        Dictionary<ActorDummy, float> hurts = new Dictionary<ActorDummy, float>();
        for (int index = 0; index < MonsterManager.GetInstance().Monsters.Count; ++index)
        {
            hurts.Add(MonsterManager.GetInstance().Monsters[index], 0f);
        }
        ActorDummy hero = null;
        for (int i = 0; i < HeroManager.GetInstance().Heroes.Count; ++i)
        {
            hero = HeroManager.GetInstance().Heroes[i];
            if ((_beheads.Contains(hero)) || (hero.CanUseSkill(SkillManager.Instance.SkillId)))
            {
                if (Hero_speculate.ContainsKey(hero))
                {
                    SlashInfo ItemInfo = Hero_speculate[hero];
                    foreach (var item in ItemInfo.speculateInfo)
                    {
                        ActorDummy target = item.Key;
                        float hurt = item.Value;
                        // Estimate targets that are not in the current monster list are skipped.
                        if (hurts.ContainsKey(target))
                        {
                            hurts[target] += hurt;
                        }
                    }
                }
            }
        }
        return hurts;
    }

    //每次砸桩的时候判断红蓝按钮有没有开
    public void HeroCheckSlashCondition()
    {
        // Runs every non-arena frame. Auto slash is scheduled only when the flag goes from hidden
        // to shown, so it fires once per showing and not every frame.
        if (DataManager.Instance.CreateData.CanSlash(true) && MonsterManager.GetInstance().Monsters.Count > 0 && BattleSceneManager.GetInstance().IsFighting() && !_enter_pile && _slash_layer == 0)
        {
            if (!DataManager.Instance.CreateData.m_slash_btn_show)
            {
                DataManager.Instance.CreateData.m_slash_btn_show = true;
                if (BattleSceneManager.AutoSlash)
                {
                    HeroAutoSlash();
                }
            }
        }
        else
        {
            if (DataManager.Instance.CreateData.m_slash_btn_show)
            {
                DataManager.Instance.CreateData.m_slash_btn_show = false;
            }
        }
    }

    public void HeroAutoSlash()
    {
        // Uses Unity's Invoke by method name, so AutoGodSwordAttack runs 0.5 s later with isAuto
        // true.
        Invoke("AutoGodSwordAttack", 0.5f);
    }

    //上次出剑对我方伤害
    public void MonsterSumEndingSkillHurt()
    {
        // Mirror of HeroSumEndingSkillHurt for monsters: builds per-monster SlashInfo, then totals
        // the estimates per current hero.
        Monster_speculate_.Clear();
        for (int index = 0; index < MonsterManager.GetInstance().Monsters.Count; ++index)
        {
            SlashInfo info = new SlashInfo(MonsterManager.GetInstance().Monsters[index], SkillManager.Instance.SkillId);
            Monster_speculate_.Add(MonsterManager.GetInstance().Monsters[index], info);
        }

        Hero_speculate_.Clear();
        for (int index = 0; index < HeroManager.GetInstance().Heroes.Count; ++index)
        {
            Hero_speculate_.Add(HeroManager.GetInstance().Heroes[index], 0f);
        }

        foreach (var item in Monster_speculate_)
        {
            if (item.Value.speculateInfo.Count == 0)
            {
                continue;
            }
            foreach (var data in item.Value.speculateInfo)
            {
                if (Hero_speculate_.ContainsKey(data.Key))
                {
                    Hero_speculate_[data.Key] += data.Value;
                }
            }
        }
    }

    //没出剑，预测当前已出剑对我方伤害
    public Dictionary<ActorDummy, float> MonsterGetReadyHurts(bool flag)
    {
        // Mirror of HeroGetReadyHurts: only monsters in the pile or with m_with_h_item_trigger set
        // add their Monster_speculate_ estimates to the current heroes.
        Dictionary<ActorDummy, float> hurts = new Dictionary<ActorDummy, float>();
        for (int index = 0; index < HeroManager.GetInstance().Heroes.Count; ++index)
        {
            hurts.Add(HeroManager.GetInstance().Heroes[index], 0f);
        }
        ActorDummy monster = null;
        for (int i = 0; i < MonsterManager.GetInstance().Monsters.Count; ++i)
        {
            monster = MonsterManager.GetInstance().Monsters[i];
            if ((_beheads.Contains(monster)) || (monster.m_with_h_item_trigger ))
            {
                if (Monster_speculate_.ContainsKey(monster))
                {
                    SlashInfo ItemInfo = Monster_speculate_[monster];
                    foreach (var item in ItemInfo.speculateInfo)
                    {
                        ActorDummy target = item.Key;
                        float hurt = item.Value;
                        // Estimate targets that are not current heroes are skipped.
                        if (hurts.ContainsKey(target))
                        {
                            hurts[target] += hurt;
                        }
                    }
                }
            }
        }
        return hurts;
    }

    public void MonsterAutoSlash()
    {
        // Uses Unity's Invoke to call the method named MonsterGodSwordAttack on this component
        // after 0.5 s.
        Invoke("MonsterGodSwordAttack", 0.5f);
    }

    /// <summary>
    /// Arena form of EntryPile. It does not pause actors or effects, start AI or clear the delay
    /// list, and it leaves the colour adjust off while the weak-network effect is showing. It also
    /// stops the battle clock.
    /// </summary>
    public void ArenaPileEntry(ActorDummy target)
    {
        if (_skill_pause_time <= 0f)
        {
            _enter_pile = true;

            _prev_transform.SetValue(BattleSceneManager.GetInstance().GetFightCameraTrans());

            _prev_camera_type = BattleCameraDummy.GetInstance().CurType;
            if (_prev_camera_type == BattleCameraDummy.BattleCameraType.FixCamera)
            {
                _prev_camera_type = BattleCameraDummy.GetInstance().m_default_camera_type;
            }

            if (null != BattleCameraDummy.GetInstance()._actor_camera)
            {
                BattleSceneManager.GetInstance().SetActorLayer(11);
            }
            if (!BeheadSystem.GetInstance().CurBattleWindow.arenaLayout.week_network_effect.activeSelf)
            {
                BattleCameraDummy.GetInstance().EnableColorAdjust(true);
            }
            BattleCameraDummy.GetInstance().EnableActorCamera(true);
        }

        // Here the countdown only feeds the display through ArenaUpdate; expiry settles nothing,
        // and settling happens only through ArenaPileSettle.
        _skill_pause_time = GameDefines.forceless_skill_delay + m_pile_settle_increase * _beheads.Count;
        _beheads.Add(target);
        AddHarm(target);

        if ((_beheads.Count >= 4) && (_slash_layer == 0))
        {
            if (null == BattleCameraDummy.GetInstance()._actor_camera)
            {
                BattleSceneManager.GetInstance().SetActorLayer(11);
            }
            BattleCameraDummy.GetInstance().ShowPileBackground();
        }
        //止住时钟
        _battle_window.stopClock();
    }

    /// <summary>
    /// Arena form of SettlePile, called from outside. It logs and returns when there is no pile or
    /// the stack is empty. Otherwise it pops the newest actor, zeroes the countdown, re-targets
    /// skills that are not random, and focuses the camera when that actor was the last one. The
    /// pile stays open until ArenaPileFinish.
    /// </summary>
    public void ArenaPileSettle()
    {
        if (!_enter_pile || _beheads.Count == 0)
        {
            LogManager.GetInstance().LogError("Arena Pile Settle." + _enter_pile + "    " + _beheads.Count, LogManager.ModuleFilter.Default);
            return;
        }
        if (!_pile_paused)
        {
            CubologyManager.GetInstance().ClearSlashHintCube();
        }

        RemoveHarm();

        _skill_pause_time = 0;
        _pile_paused = true;

        int index = _beheads.Count - 1;
        ActorDummy target = _beheads[index];

        if (!SkillManager.IsRandomTarget(target.currentSkill))
        {
            target.DetectAttackTarget(target.currentSkill);
        }
        target.ResetHitCounter(target.currentSkill);
        HideSlashHint(target);

        _beheads.RemoveAt(index);

        if (index == 0 && GConfig.sGameQuality >= 1 && !BeheadSystem.GetInstance().CurBattleWindow.arenaLayout.week_network_effect.activeSelf )
        {
            BattleCameraDummy.GetInstance().SetFocusCamera(target);
        }

       

    }
    /// <summary>
    /// Ends an arena pile. The camera is restored only when the result camera is idle, quality is
    /// at least 1 and the weak-network effect is hidden. It then clears all pile state, hides the
    /// behead UI and restarts the clock stopped in ArenaPileEntry.
    /// </summary>
    public void ArenaPileFinish()
    {
        if (!_enter_pile)
        {
            return;
        }
        if (!PVPArenaBattleCtrl.GetPVPInstance().isResultCameraWork && GConfig.sGameQuality >= 1 && false== BeheadSystem.GetInstance().CurBattleWindow.arenaLayout.week_network_effect.activeSelf )
        {
            BattleCameraDummy.GetInstance().SetFixCamera(_prev_transform,
    BattleCameraDummy.GetInstance().m_recover_time, _prev_camera_type);
        }

        if (!BeheadSystem.GetInstance().CurBattleWindow.arenaLayout.week_network_effect.activeSelf)
        {
            BattleCameraDummy.GetInstance().EnableColorAdjust(false);
        }

        BattleCameraDummy.GetInstance().EnableActorCamera(false);

        BattleCameraDummy.GetInstance().HidePileBackground();
        BattleCameraDummy.GetInstance()._focus_camera.Reset();
        CubologyManager.GetInstance().ClearSlashHintCube();

        _enter_pile = false;
        _pile_paused = false;

        _beheads.Clear();
        _delay_beheads.Clear();
        heals.Clear();
        //恢复
        _battle_window.hideBeheadUI();
        _battle_window.startClock();
    }

    /// <summary>
    /// Called from outside the component, since Update skips the arena. It only subtracts while the
    /// countdown is positive, so the value ends at most one frame below zero, and the display is
    /// refreshed every frame until a settle pauses it.
    /// </summary>
    public void ArenaUpdate()
    {
        if (_enter_pile && _pile_paused == false)
        {
            if (_skill_pause_time > 0)
            {
                _skill_pause_time -= Time.deltaTime;
            }
            SetPileResponseTime(_skill_pause_time);
        }
    }

    /// <summary>
    /// Arena form of SlashCancel: it does not resume actors or effects or touch the guide, and it
    /// restarts the clock.
    /// </summary>
    public void ArenaSlashCancel()
    {
        BattleCameraDummy.GetInstance().HideSlashBackground();
        BattleCameraDummy.GetInstance().EnableActorCamera(false);
        BattleSceneManager.GetInstance().SetActorLayer(12);
        _battle_window.startClock();
        _slash_layer = 0;
    }
}
