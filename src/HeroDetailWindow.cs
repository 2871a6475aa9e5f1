/*
 * Drives a hero detail screen: the shown hero's id sits on a shared stack in UIStat, HeroActor
 * resolves the hero lazily from the top id, and the summary, equipment, skill, attribute, story
 * and bonus panels are filled from it. Each frame Update loads or swaps the hero's 3D model after
 * a short frame delay, then applies any tab switch that an incoming JSON message queued. Buttons
 * open other windows or send server requests, and the reply callbacks refresh the panels.
 * Equipment changes are found by comparing the hero against a per-hero snapshot cached before the
 * change. The force gain is then split across the changed slots and animated on the force label.
 */
using UnityEngine;
using com.elvitix.mo.message;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElviTix;
using ElviTix.CatchCard;
using ElviTix.Common;
using ElviTix.LagKiller;
using ElviTix.Timers;
using ElviTix.Packets;
using ElviTix.Threading;
using Snake.UI;
using S0;
using SA;
using SC;
using ElviTix.TableUtility;
using ElviTix.Localize;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Ogre;
using Spine;
using expression.fundation.datastruct;
using expression.fundation;
using expression.fundation.tools;
using Room = com.elvitix.mo.message.Room;
public class HeroDetailWindow : WindowActor
{
    /// <summary>
    /// Keys under which Equip1_Click stores three values in DataManager's dataset before jumping to
    /// the bag window: the name built from army and body type, the hero's army, and the slot's body
    /// type.
    /// </summary>
    public const string NEW_EQUIP_JOB_POSITION = "EQUIP_JOB_POSITION";
    public const string NEW_EQUIP_JOB = "EQUIP_JOB";
    public const string NEW_EQUIP_BODY = "EQUIP_BODY";
    /// <summary>
    /// Record key that holds a hero id. When ResetHeroInfo or onCIttaCompose meets it, the citta
    /// effect is shown and the key is deleted.
    /// </summary>
    public const string cittaString = "ComposeCittaHero";
    public const string NameString = "HeroDetailWindow";
    /// <summary>
    /// Exposes the base class's statement; IsBusy compares it against WindowStatement.active.
    /// </summary>
    WindowStatement WindowStatement { get { return statement; } }

    //三个标签页
    public TabPage m_SkillToggle;
    public TabPage m_AttributeToggle;
    public TabPage m_StoryToggle;

    //属性
    public NGUIRichText m_AttributeLabel;

    //介绍
    public UILabel m_StoryLabel;

    //职业图标
    public UISprite m_HeroJob;
    //类型
    public UISprite m_HeroType;
    //名称
    public UILabel m_HeroName;
    // 背景图
    public UISprite m_SprHeroBg;
    /// <summary>
    /// Horizontal span that SetStarPosition divides among the star slots.
    /// </summary>
    public float m_StarRange = 80f;
    //等级
    public UILabel m_HeroLevel;
    //战力
    public UILabel m_HeroForce;
    //经验数量
    public UILabel m_HeroExpLabel;
    //经验条
    public UISlider m_HeroExpBar;

    //升级按钮
    public ButtonAgent m_LevelUp;
    //升级特效
    private Effect mLevelUpEffect;

    //模型
    public Transform m_ModelRoot;
    public Transform m_UpEffect;

    //装备图标
    public UISprite[] m_Equip_Icon;
    /// <summary>
    /// Fallback sprite names for empty equipment slots, one per icon. Start allocates it with the
    /// icon count and UpdateEquipments reads it.
    /// </summary>
    private string[] ma_defaultSpr;
    public UISprite[] m_Equip_Lv;
    public UILabel[] m_Equip_LvNum;
    public ButtonAgent[] m_Equip_Btn;

    public ButtonAgent m_AdvanceBtn;

    //星图按钮
    public ButtonAgent m_StarMap;

    //心法按钮
    public ButtonAgent m_CittaBtn;
    public GameObject m_CittaEffectRoot;
    //星图技能点按钮
    public ButtonAgent m_StarMapSkillPoint;

    //星图镜头曲线
    public AnimationCurve m_OpenStarMap;
    //星图镜头平移的物体
    public Transform m_GoStarMap;

    //切换模型
    public ButtonAgent m_ModelBtn;

    //星级排序方式
    public HeroListItem.AlignType m_StarsAlign = HeroListItem.AlignType.gathor;

    /// <summary>
    /// Per-slot flags that EquipEffectProcess reads only when m_bForceAccu is set, choosing which
    /// slots take part in the force split.
    /// </summary>
    bool[] m_bEquipUpdate = new bool[3] { false, false, false };

    //提示
    public UnityEngine.Object prefab_HeroAttUp;

    public ButtonAgent m_BtnChangeHeroLeft;
    public ButtonAgent m_BtnChangeHeroRight;
    /// <summary>
    /// Owned heroes, sorted in Start. The left and right buttons step through this list and are
    /// hidden when it holds fewer than two heroes.
    /// </summary>
    List<ActorData> m_mySelfHeroList;

    //当前的英雄
    ActorData m_Actor;

    //模型加载延迟帧数
    public int m_ModelDelayFrame = 30;
    /// <summary>
    /// Frames counted since the last model teardown. OnModelProcess builds the new model only once
    /// this reaches m_ModelDelayFrame.
    /// </summary>
    int m_nFrameCounter;

    public Transform m_ModelLoading;
    ModelAI m_ModelScript;

    //英雄变身
    public ButtonAgent m_Skill_Final;
    public ButtonAgent m_Skill_Trans;
    public ButtonAgent m_LockChange;
    public Transform m_Translock;
    public UILabel m_TxtTransLock;
    public SkillTreeV2 m_HeroSkillTreeV2;
    public UILabel m_TxtFetters;

    //战力特效
    public int m_MaxBullectPerEquip = 6;
    public float m_SecPerBullect = 0.4f;
    public int m_MinAraisePerEquip = 10;
    public float m_SecDelayPerBullect = 0.3f;
    public float m_BullectV0 = 0.1f;
    public TweenCtrl m_SkillEffect;
    /// <summary>
    /// Tween on the force label, fetched in Start. TouchForceCallback plays it whenever the
    /// displayed force changes.
    /// </summary>
    TweenCtrl m_ForceCtrl;
    List<TweenCtrl> m_Effects = new List<TweenCtrl>();
    /// <summary>
    /// When set, EquipEffectProcess waits two seconds, uses m_bEquipUpdate instead of comparing
    /// equipment, and accumulates into the cached force instead of m_DesForce.
    /// </summary>
    bool m_bForceAccu = false;
    public PushEffect m_EquipPushEffect;

    //光环
    public NGUIRichText m_HeroAbility;
    public UILabel m_ExtraTitle;
    public UISprite m_ExtraSpr;
    /// <summary>
    /// Clones made by UpdateExtAttrs, which destroys them at the start of its next run.
    /// </summary>
    List<GameObject> m_ExtraList = new List<GameObject>();
    List<GameObject> m_CittaList = new List<GameObject>();
    /// <summary>
    /// Buttons of the citta icons, in the same order as the hero's citta id list, so
    /// onCittaIcon_Click can map a button index back to a citta id.
    /// </summary>
    List<ButtonAgent> m_CittaButtonList = new List<ButtonAgent>();

    //快速佩戴按钮
    public ButtonAgent m_BtnOneKeyEquip;

    /// <summary>
    /// True while OnTransformProcess swaps models; IsBusy then blocks input.
    /// </summary>
    bool m_bChangingModel;
    /// <summary>
    /// The requested model, transformed when true. ModelBtn_Click and the unlock replies flip it,
    /// and OnTransformProcess makes the shown model match it.
    /// </summary>
    bool m_UseTransformImage;
    AudioSystem.Audio m_SelectAudio;
    /// <summary>
    /// Set after a hero switch so the select voice plays once the new normal model is on screen.
    /// </summary>
    bool m_bChangeHero;
    /// <summary>
    /// Suggested best equipment from HeroToolkit.CheckSuggestEquipments. OneKeyEquip_Click sends it
    /// and does nothing while it is null.
    /// </summary>
    BagData.Item[] m_arrBestEquips;
    BagData.Item NewequipData;
    /// <summary>
    /// Tab to select on the next Update: 1 is skill, 2 is attribute, 3 is story, and 0 means none.
    /// </summary>
    int m_bHaveJumpTab;
    int cittaJumpId;
    Effect m_TipEffect;
    /// <summary>
    /// One-shot flag: when set, the next Skill45_Click only clears it.
    /// </summary>
    bool m_skip;
    /// <summary>
    /// Hero whose model is currently built. When it differs from HeroActor, OnModelProcess tears
    /// the models down and reloads them.
    /// </summary>
    ActorData m_lastActor;
    /// <summary>
    /// Force value shown on the label. The equipment animation changes it in steps; UpdateSummery
    /// or the final animation callback resets it to the real force.
    /// </summary>
    MyFloat m_DesForce;
    /// <summary>
    /// Glow index 0-3 that UpdateForceEffect chose last, so the effect is restarted only when the
    /// index changes.
    /// </summary>
    int m_nForceEffectStatus;
    /// <summary>
    /// Guards DisplayAttributeChange and HeroLevelUp so only one level-up tween runs at a time.
    /// Clearing it from outside interrupts the running tween.
    /// </summary>
    bool m_bAttrUpdate;
    /// <summary>
    /// Display order of attributes. The hero_none entries mark group breaks.
    /// </summary>
    List<HeroAttType> m_queueAttributes = new List<HeroAttType>();

    /// <summary>
    /// Per-hero snapshot of force and equipment taken before an equipment change. The effect code
    /// and the reply code compare the live hero against it.
    /// </summary>
    public class EquipDatas
    {
        public MyFloat force;
        public BagData.Item[] equips;
        public EquipDatas(ActorData actor)
        {
            // Force is taken at construction. EquipEffectProcess later overwrites it with the
            // displayed value.
            force = (MyFloat)HeroToolkit.TheHeroForce(actor);
            equips = actor.copyEquips;
        }
    }

    /// <summary>
    /// Id of the hero to show: the top of the HeroIds stack, or 0 when the stack is empty.
    /// </summary>
    public static int ReallyUniqueID
    {
        get
        {
            Stack<int> set = HeroIds;
            return set.Count <= 0 ? 0 : set.Peek();
        }
    }
    /// <summary>
    /// Returns the cached snapshot for the hero. On first use it creates one from the hero's
    /// current state and stores it, so a first call always matches the live equipment. Returns null
    /// for a null hero.
    /// </summary>
    public static EquipDatas LastEquipData(ActorData actor)
    {
        if (actor == null)
        {
            return null;
        }
        // The key is built from the hero id, so each hero has its own snapshot in UIStat, apart
        // from this window's lifetime.
        string uuid = "HeroDetailWindow.EquipData" + actor.Id;
        if (UIStat.instance.HasValue<EquipDatas>(uuid))
        {
            return UIStat.instance.GetValue<EquipDatas>(uuid);
        }
        EquipDatas newData = new EquipDatas(actor);
        UIStat.instance.SetValue(uuid, newData);
        return newData;
    }

    /// <summary>
    /// Opens the detail screen for a hero with a forward jump.
    /// </summary>
    public static void ShowHeroDetail(ActorData actor)
    {
        ShowHeroDetail(actor, JumpType.forward);
    }

    /// <summary>
    /// Null or locked heroes are ignored. If this screen is already the selected window, the hero
    /// is swapped in place; otherwise the id is pushed and the window jumps here.
    /// </summary>
    public static void ShowHeroDetail(ActorData actor, JumpType type)
    {
        if (actor == null || !HeroManager.GetInstance().HasUnlockHero(actor))
        {
            return;
        }
        WindowActor currentWin = WindowActor.CurrentWindow.mCurSelectWin;
        if (currentWin && currentWin.WindowID == NameString)
        {
            HeroDetailWindow window = currentWin as HeroDetailWindow;
            window.ChangeHero(actor);
        }
        else
        {
            // Pushing only when the top differs keeps repeated requests for the same hero from
            // stacking duplicate ids, so one close pops past it.
            if (ReallyUniqueID != actor.Id)
            {
                HeroIds.Push(actor.Id);
            }
            CurrentWindow.JumpToWindow(NameString, type);
        }
    }

    /// <summary>
    /// The three tab selectors each send a JSON message whose "select" value is 1, 2 or 3.
    /// OnRecievedMsg stores that value for Update. Nothing is sent while this screen is absent from
    /// the window trace.
    /// </summary>
    public static void SelectSkillTab(bool force = false)
    {
        if (!CurrentWindow.HasWindowTrace(NameString))
        {
            return;
        }
        CurrentWindow.SendMessage(HeroDetailWindow.NameString, Strings.KV2Json(false, "select", 1), force);
    }

    public static void SelectAttributeTab(bool force = false)
    {
        if (!CurrentWindow.HasWindowTrace(NameString))
        {
            return;
        }
        CurrentWindow.SendMessage(HeroDetailWindow.NameString, Strings.KV2Json(false, "select", 2), force);
    }

    public static void SelectStroyTab(bool force = false)
    {
        if (!CurrentWindow.HasWindowTrace(NameString))
        {
            return;
        }
        CurrentWindow.SendMessage(HeroDetailWindow.NameString, Strings.KV2Json(false, "select", 3), force);
    }

    /// <summary>
    /// Replaces the top of the stack with the new hero, pushing when the stack is empty. It then
    /// clears the cached actor so HeroActor resolves the new id, rebuilds every panel and touches
    /// the hero tip condition.
    /// </summary>
    void ChangeHero(ActorData actor)
    {
        if (actor == null || actor == HeroActor)
        {
            return;
        }
        // HeroActor refetches only while m_Actor is null, so this has to happen before
        // ResetHeroInfo.
        m_Actor = null;
        Stack<int> set = HeroIds;
        if (set.Count > 0)
        {
            set.Pop();
        }
        set.Push(actor.Id);
        ResetHeroInfo();
        TipView.TipCondition condition = TipView.TipManager.GetTipCondition("HeroTips");
        if (condition != null)
        {
            // By this point ResetHeroInfo has read HeroActor, which refilled m_Actor from the new
            // top id.
            condition.TouchThis(0x6,m_Actor.Id);
        }
    }

    /// <summary>
    /// Stack of shown hero ids, kept in UIStat under a fixed key and created empty on first access,
    /// so it outlives a single window instance. The top is the current hero.
    /// </summary>
    static Stack<int> HeroIds
    {
        get
        {
            string uuid = "HEROINFO.STACK";
            if (!UIStat.instance.HasValue<Stack<int>>(uuid))
            {
                UIStat.instance.SetValue(uuid, new Stack<int>());
            }
            return UIStat.instance.GetValue<Stack<int>>(uuid);
        }
    }
    ExpressionBuilder m_expression;
    /// <summary>
    /// Gives the scale for a hero model from the m_ModelScales script. The script is parsed and
    /// evaluated once into m_expression. A variable named h&lt;id&gt;, or h&lt;id&gt;.trans for the
    /// transformed model, then overrides defVal when it is declared and numeric. For hero 1005
    /// transformed, the lookup is h1005.trans; without that variable, defVal is used on all three
    /// axes.
    /// </summary>
    Vector3 ModelScale(float defVal, int heroID, bool isTrans)
    {
        // The expression is built only when the inspector text is present. Empty text leaves
        // m_expression null, and every call then returns defVal.
        if (m_expression == null && !string.IsNullOrEmpty(m_ModelScales))
        {
            m_expression = new ExpressionBuilder(0);
            ExpressionTree tree = m_expression.buildExpressionTree(m_ModelScales);
            // The tree is evaluated once here; later calls only read variables from m_expression.
            if(tree != null)
                tree.getValue();
        }
        float scale = defVal;
        string name = "h" + heroID;
        if (isTrans)
            name += ".trans";
        if (m_expression != null && m_expression.isDeclared(name))
        {
            float fResult;
            if (Numberic.getFloat(m_expression.getVarValue(name), out fResult))
                scale = fResult;
        }
        return new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// The current hero, fetched from HeroManager by the top stack id and cached in m_Actor until
    /// something clears it. ResetHeroInfo closes the window when this is null.
    /// </summary>
    public ActorData HeroActor
    {
        get
        {
            if (m_Actor == null)
            {
                m_Actor = HeroManager.GetInstance().GetUnlockedActor(HeroDetailWindow.ReallyUniqueID);
            }
            return m_Actor;
        }
    }

    public override string WindowID
    {
        get
        {
            return HeroDetailWindow.NameString;
        }
    }

    /// <summary>
    /// Fills the order in which UpdateAttribute prints. Each hero_none marks the end of a group and
    /// becomes a blank line. The list is cleared first so that each call from ResetHeroInfo
    /// rebuilds it instead of appending.
    /// </summary>
    void InitAttrQueue()
    {
        m_queueAttributes.Clear();
        m_queueAttributes.Add(HeroAttType.patt_3);
        m_queueAttributes.Add(HeroAttType.matt_4);
        m_queueAttributes.Add(HeroAttType.hero_none);
        m_queueAttributes.Add(HeroAttType.pdef_11);
        m_queueAttributes.Add(HeroAttType.mdef_12);
        m_queueAttributes.Add(HeroAttType.hurt_boost_7);
        m_queueAttributes.Add(HeroAttType.hero_none);
        m_queueAttributes.Add(HeroAttType.cri_pro_1);
        m_queueAttributes.Add(HeroAttType.cri_hurt_2);
        m_queueAttributes.Add(HeroAttType.quick_14);
        m_queueAttributes.Add(HeroAttType.hitrate_pro_39);
        m_queueAttributes.Add(HeroAttType.pre_pro_40);
        m_queueAttributes.Add(HeroAttType.normal_skill_effect_5);
        m_queueAttributes.Add(HeroAttType.finish_skill_effect_6);
        m_queueAttributes.Add(HeroAttType.hero_none);

        m_queueAttributes.Add(HeroAttType.hp_25);
        m_queueAttributes.Add(HeroAttType.toughness_8);
        m_queueAttributes.Add(HeroAttType.parry_value_9);
        m_queueAttributes.Add(HeroAttType.parry_pro_10);
        m_queueAttributes.Add(HeroAttType.miss_pro_13);
        m_queueAttributes.Add(HeroAttType.hero_none);
        m_queueAttributes.Add(HeroAttType.healed_26);
        m_queueAttributes.Add(HeroAttType.blood_27);
        m_queueAttributes.Add(HeroAttType.mp_recover_30);
        m_queueAttributes.Add(HeroAttType.mp_32);
        m_queueAttributes.Add(HeroAttType.max_mp_35);
        m_queueAttributes.Add(HeroAttType.hero_none);
    }

    /// <summary>
    /// Clears the shared hero stack only when no trace of this window remains, so a screen that can
    /// still be reached by going back keeps its ids. Also detaches the two listeners added in
    /// Start.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (!CurrentWindow.HasWindowTrace(HeroDetailWindow.NameString))
        {
            HeroIds.Clear();
        }
        CittaUpGradeWindow.OnCittaCahange.Remove(onCittaChanged);
        HeroManager.GetInstance().HeroChange.Remove(onCIttaCompose);
    }

    /// <summary>
    /// Wires every button's handler. m_mySelfHeroList has to be built first, because the hero
    /// switch buttons are shown only when it holds at least two heroes.
    /// </summary>
    void InitButton()
    {
        //装备按钮
        for (int i = 0; i < m_Equip_Btn.Length; i++)
        {
            // All equip slots share one handler; Equip1_Click finds the slot by matching the
            // sender.
            if (m_Equip_Btn[i])
            {
                m_Equip_Btn[i].onVoid = Equip1_Click;
            }
        }
        //进阶按钮
        m_AdvanceBtn.onVoid = Advance_Click;
        //星图按钮
        m_StarMap.onVoid = StarMap_Click;
        m_StarMapSkillPoint.onVoid = StarMap_Click;
        //升级按钮
        if (m_LevelUp)
            m_LevelUp.onVoid = LevelUp_Click;

        //切换武将
        m_BtnChangeHeroLeft.onVoid = BtnPrevioursHero_Click;
        m_BtnChangeHeroRight.onVoid = BtnNextHero_Click;
        bool bActive = m_mySelfHeroList.Count > 1;
        m_BtnChangeHeroLeft.gameObject.SetActive(bActive);
        m_BtnChangeHeroRight.gameObject.SetActive(bActive);

		//快速佩戴按钮
		m_BtnOneKeyEquip.onVoid = OneKeyEquip_Click;
        //绝技及变身按钮
        if (m_Skill_Final)
        {
            m_Skill_Final.onVoid = Skill45_Click;
        }
        if (m_Skill_Trans)
        {
            m_Skill_Trans.onVoid = Skill45_Click;
        }
        // The re-lock button appears only when HeroToolkit.CanlockHeroTransform allows it.
        // UpdateSkill5State repeats this check after each refresh.
        if (HeroToolkit.CanlockHeroTransform(HeroActor) && m_LockChange)
        {
            m_LockChange.gameObject.SetActive(true);
            m_LockChange.onVoid = LockChange_Click;
        }
        else
        {
            m_LockChange.gameObject.SetActive(false);
		}
        m_ModelBtn.onVoid = ModelBtn_Click;
        // Activating the attribute tab refreshes its text.
        if (m_AttributeToggle)
            m_AttributeToggle.e_OnActivated = AttributePage_StatChanged;
    }

    private void AttributePage_StatChanged(GameObject sender)
    {
        if (m_AttributeToggle.Active)
        {
            UpdateAttribute();
        }
    }

    /// <summary>
    /// Moves to the next hero with wrap-around: with 5 heroes and the current one at index 4, (4 +
    /// 1) % 5 gives 0. If the current hero is missing from the list, IndexOf returns -1 and this
    /// picks index 0.
    /// </summary>
    void BtnNextHero_Click(GameObject button)
    {
        if (IsBusy)
        {
            return;
        }
        int index = m_mySelfHeroList.IndexOf(HeroActor);
        ActorData nextHero = m_mySelfHeroList[(index + 1) % m_mySelfHeroList.Count];
        ChangeHero(nextHero);
        // Set after ChangeHero so the voice plays when OnTransformProcess shows the new normal
        // model.
        m_bChangeHero = true;
    }

    /// <summary>
    /// Moves back with wrap-around. Adding Count before subtracting keeps the index non-negative,
    /// so index 0 of 5 gives (0 + 5 - 1) % 5 = 4.
    /// </summary>
    void BtnPrevioursHero_Click(GameObject button)
    {
        if (IsBusy)
        {
            return;
        }
        int index = m_mySelfHeroList.IndexOf(HeroActor);
        ActorData nextHero = m_mySelfHeroList[(index + m_mySelfHeroList.Count - 1) % m_mySelfHeroList.Count];
        ChangeHero(nextHero);
        m_bChangeHero = true;
    }

    /// <summary>
    /// Handles both the final skill button and the transform skill button, telling them apart by
    /// the sender.
    /// </summary>
    private void Skill45_Click(UnityEngine.GameObject button)
    {
        if (IsBusy)
        {
            return;
        }
        if (m_skip)
        {
            m_skip = false;
            return;
        }
        SkillManager.SkillType type = button == m_Skill_Trans.gameObject ? SkillManager.SkillType.Transform : SkillManager.SkillType.Final;
        // A locked transform skill either shows the star requirement message or, when unlocking is
        // allowed, asks the server to unlock it. Neither path opens the description window.
        if (type == SkillManager.SkillType.Transform && !HeroToolkit.IsHeroTransformUnlocked(HeroActor))
        {
            if (!HeroToolkit.CanUnlockHeroTransform(HeroActor))
            {
                // These values are declared for the message shown just below.
                UIParamsPool.PUBLIC.Declare("skillIcon", HeroActor.equipSkillLists[0][SkillManager.SECENDARY_SKILL_POS_INDEX].manualConf.icon_sprie_id);
                UIParamsPool.PUBLIC.Declare("heroStar", HeroActor.quality);
                UIParamsPool.PUBLIC.Declare("skillName", MainToolkit.LookUpDictionary(HeroActor.equipSkillLists[0][SkillManager.SECENDARY_SKILL_POS_INDEX].manualConf.name_image));
                MsgCenter.ShowMessage(MsgID.MSG_ID_TRANS_NEED_HIGH_STAR, null, new string[0]);
            }
            else
            {
                CSUnLockHeroBSSkill packet = PacketDistributed.CreatePacket(MessageID.CSUnLockHeroBSSkill) as CSUnLockHeroBSSkill;
                packet.SetHeroID(HeroActor.Id);
                // This unlock request sends switchType 1, and lockTransSkillCheck sends 0.
                // isunlockChange follows the last one sent.
                packet.switchType = 1;
                isunlockChange = true;
                MainToolkit.instance.Request(packet, MessageID.SCUnLockHeroBSSkill, OnUnlockTransSkillRet);
            }
            return;
        }
        // The skill data is sent to the description window before the jump to it.
        string json = SkillMsg.SerializeJson(new SkillMsg(HeroActor, type));
        CurrentWindow.SendMessage("SkillDescriptWindow", json, false);
        CurrentWindow.JumpToWindow("SkillDescriptWindow", JumpType.forward, this, button);
    }

    /// <summary>
    /// Asks for confirmation before locking the transform skill again; lockTransSkillCheck handles
    /// the answer.
    /// </summary>
    private void LockChange_Click(UnityEngine.GameObject button)
    {
        if (HeroToolkit.CanlockHeroTransform(HeroActor))
        {
            MsgCenter.ShowMessage(MsgID.MSG_ID_HERO_TRANSFORM_UNLOCK, new MsgCenter.MsgResult(lockTransSkillCheck), new string[0]);
        }
        else
        {
            Debug.LogError("LockChange_Click error");
        }
    }
    public bool isunlockChange = false;
    /// <summary>
    /// On success, plays the unlock sound and effect, refreshes the lock UI and requests the
    /// transformed model, which Update then swaps in.
    /// </summary>
    void OnUnlockTransSkillRet(int ret, object data)
    {
        if (ret == 0)
        {
            AudioSystem.Instance.play(128, null, AudioSystem.SwitchType.Fade, null);
            EffectManager.Instance.play(1053, null, m_Skill_Trans.gameObject, OnEffectCallback);
            UpdateSkill5State();
            m_UseTransformImage = true;
            m_HeroSkillTreeV2.UpdateTip();
        } 
    }
    /// <summary>
    /// Confirmation handler: events 1 and 3 send the lock request with switchType 0, and any other
    /// event sends nothing. It returns true in every case.
    /// </summary>
    bool lockTransSkillCheck(int evt)
    {
        if (evt == 3 || evt == 1)
        {
            CSUnLockHeroBSSkill packet = PacketDistributed.CreatePacket(MessageID.CSUnLockHeroBSSkill) as CSUnLockHeroBSSkill;
            packet.SetHeroID(HeroActor.Id);
            packet.switchType = 0;
            isunlockChange = false;
            MainToolkit.instance.Request(packet, MessageID.SCUnLockHeroBSSkill, OnlockTransSkillRet);
        }
        return true;
    }
    /// <summary>
    /// On success, switches back to the normal model and starts the tip effect when none is
    /// running.
    /// </summary>
    void OnlockTransSkillRet(int ret, object data)
    {
        if (ret == 0)
        {
            UpdateSkill5State();
            m_UseTransformImage = false;
            m_HeroSkillTreeV2.UpdateTip();
            if (m_TipEffect == null)
            {
                m_TipEffect = EffectManager.Instance.play(1052, null, m_Skill_Trans.gameObject);
            }
        }
    }
    void OnEffectCallback(Effect.EventType type, Effect target, GameObject go)
    {
    }
    /// <summary>
    /// Activates a freshly instantiated model, attaches ModelAI in the bottom render mode, then
    /// applies ModelScale. Particles are rescaled by the new world x scale divided by the prefab's
    /// own x scale. For example, a prefab at 1 under an unscaled parent that becomes 1.2 gets its
    /// particles scaled by 1.2.
    /// </summary>
    void InitModel(GameObject go, bool isTrans)
    {
        go.SetActive(true);
        m_ModelScript = go.AddComponent<ModelAI>();
        m_ModelScript.SetUIStatus(UpdateRenderQAsParentPanel.RenderType.bottom, 0);
        float nBaseScale;
        var v = go.transform.localScale;
        nBaseScale = v.x;
        go.transform.localScale = ModelScale(HeroActor.TheHeroMod.modelScale, HeroActor.Id, isTrans);
        // A base scale of zero or less skips the particle rescale, which avoids dividing by zero.
        if (nBaseScale > 0)
            ComponentToolkit.SetParticleScaleRecursively(go, go.transform.lossyScale.x / nBaseScale);
    }

    /// <summary>
    /// Plays the hero's select voice. Without change, a voice already running for this hero's clip
    /// is left alone. Otherwise any previous voice that SEToolkit still finds is stopped first, so
    /// it does not keep playing under the new one.
    /// </summary>
    void PlayHeroSound(bool change)
    {
        if (HeroActor == null)
        {
            return;
        }
        if (!change && m_SelectAudio != null && m_SelectAudio.state == AudioSystem.StateType.Run && m_SelectAudio.capsule.clipId == HeroActor.TheHeroMod.voice)
        {
            return;
        }
        if (m_SelectAudio != null && null != SEToolkit.FindAudioSrc(m_SelectAudio.capsule.clipId))
            m_SelectAudio.stop();
        m_SelectAudio = SEToolkit.PlayHeroSelectSound(HeroActor.TheHeroMod);
    }

    /// <summary>
    /// True when the transformed model exists and is active; m_bShowNormalModel is the same check
    /// for the normal model.
    /// </summary>
    private bool m_bShowTransModel {
        get { return m_TransModel != null && m_TransModel.activeSelf; }
    }

    private bool m_bShowNormalModel
    {
        get { return m_NormalModel != null && m_NormalModel.activeSelf; }
    }

    /// <summary>
    /// Only toggles the requested model; the swap happens on the next Update in OnTransformProcess.
    /// The click is ignored for heroes that cannot transform, during a swap, and before a model
    /// with a transform-capable ModelAI exists.
    /// </summary>
    void ModelBtn_Click(GameObject button)
    {
        if (IsBusy)
        {
            return;
        }
        if (!HeroActor.ActorTransforable() || m_bChangingModel || !m_ModelScript || !m_ModelScript.CanTransformable)
        {
            return;
        }
        AudioSystem.Instance.play(128, null, AudioSystem.SwitchType.Fade, null);
        m_UseTransformImage = !m_UseTransformImage;
        // Cleared here; OnTransformProcess reassigns it to the ModelAI of the model it shows.
        m_ModelScript = null;
    }

    /// <summary>
    /// Makes the shown model match m_UseTransformImage. The first time, the needed model is
    /// instantiated from the hero's asset; later it is only reactivated. The other model is hidden,
    /// m_ModelScript points at the shown model, and the hero is recorded as built. When nothing
    /// needs to change, it only plays a pending hero-switch voice.
    /// </summary>
    void OnTransformProcess(bool effect)
    {
        if (m_UseTransformImage && !m_bShowTransModel)
        {
            m_bChangingModel = true;
            if (!m_TransModel)
            {
                UnityEngine.Object res = GetAsset(HeroActor.TheHeroMod.model1, true);
                // Without the asset it returns early. m_bChangingModel stays true, and the next
                // frame tries the load again because m_lastActor was not set.
                if (!res)
                {
                    return;
                }
                m_TransModel = ComponentToolkit.Instantiate(m_ModelRoot, "TransModel", res);
                InitModel(m_TransModel, (bool)m_TransModel);
            }
            else
            {
                m_TransModel.gameObject.SetActive(true);
            }
            // effect is true only on the in-place toggle path from OnModelProcess, not on the
            // first load after a hero switch.
            if (effect)
            {
                EffectManager.Instance.play(1174, null, m_ModelRoot.gameObject);
            }
            m_ModelScript = m_TransModel.GetComponent<ModelAI>();
            if (m_NormalModel)
            {
                m_NormalModel.gameObject.SetActive(false);
            }
            m_lastActor = HeroActor;
            m_bChangingModel = false;
        }
        else if (!m_UseTransformImage && !m_bShowNormalModel)
        {
            m_bChangingModel = true;
            if (!m_NormalModel)
            {
                UnityEngine.Object res = GetAsset(HeroActor.TheHeroMod.model_id, true);
                if (!res)
                {
                    return;
                }
                m_NormalModel = ComponentToolkit.Instantiate(m_ModelRoot, "NormalModel", res);
                InitModel(m_NormalModel, (bool)m_TransModel);
            }
            else
            {
                m_NormalModel.gameObject.SetActive(true);
            }
            if (effect)
            {
                EffectManager.Instance.play(1174,null,m_ModelRoot.gameObject);
            }
            m_ModelScript = m_NormalModel.GetComponent<ModelAI>();
            if (m_TransModel)
            {
                m_TransModel.gameObject.SetActive(false);
            }
            m_lastActor = HeroActor;
            m_bChangingModel = false;
        }
        else
        {
            m_bChangingModel = false;
            // Plays the voice once after a hero switch, and only when the normal model is the one
            // shown.
            if (m_bChangeHero && m_bShowNormalModel)
            {
                PlayHeroSound(true);
                m_bChangeHero = false;
            }
        }
    }

    /// <summary>
    /// Runs every frame. While the built model belongs to the current hero, it only forwards to
    /// OnTransformProcess for toggles. After a hero switch it destroys both models and forces an
    /// asset clear. It then waits m_ModelDelayFrame frames, showing a spinning loader from the
    /// third frame on, before building the new model.
    /// </summary>
    void OnModelProcess()
    {
        if (m_ModelLoading.gameObject.activeSelf)
        {
            // Spins the loader at 240 degrees per second around its z axis.
            m_ModelLoading.Rotate(0f, 0f, -Time.deltaTime * 240f, Space.Self);
        }
        if (m_lastActor == HeroActor)
        {
            OnTransformProcess(true);
            return;
        }
        // Captured before destruction so the asset clear runs only when something was actually
        // destroyed.
        bool bHasModel = m_NormalModel || m_TransModel;
        if (m_NormalModel)
        {
            GameObject.Destroy(m_NormalModel);
            m_nFrameCounter = 0;
            m_NormalModel = null;
        }
        if (m_TransModel)
        {
			GameObject.Destroy(m_TransModel);
			m_nFrameCounter = 0;
            m_TransModel = null;
		}
        // Clearing it keeps later frames on this path until a new model is built.
        m_lastActor = null;
        if (bHasModel)
        {
            ResManager.Instance.forceClearAsset();
            m_nFrameCounter = 0;
        }
        // With the default of 30, calls with counter values 0 to 29 only count, and the 31st call
        // builds the model. The loader appears once the counter is above 1.
        if (m_nFrameCounter < m_ModelDelayFrame)
        {
            if (m_nFrameCounter > 1 && !m_ModelLoading.gameObject.activeSelf)
            {
                m_ModelLoading.gameObject.SetActive(true);
            }
            ++m_nFrameCounter;
            return;
        }
        OnTransformProcess(false);
        // The loader stays up if the build returned early.
        if (!m_bChangingModel)
        {
            m_ModelLoading.gameObject.SetActive(false);
        }
    }

    private GameObject m_TransModel;
    private GameObject m_NormalModel;
    /// <summary>
    /// Expression text that ModelScale parses; variables in it named h&lt;id&gt; or
    /// h&lt;id&gt;.trans override that model's scale.
    /// </summary>
    [UnityEngine.TextAreaAttribute(5, 3)]
    public string m_ModelScales;
    /// <summary>
    /// Model work runs before the tab switch each frame. A tab queued by OnRecievedMsg is applied
    /// here and then cleared, so each request selects its tab once.
    /// </summary>
    protected override void Update()
    {
        OnModelProcess();
        if (m_bHaveJumpTab > 0)
        {
            if (m_bHaveJumpTab == 1)
            {
                m_SkillToggle.Selected = true;
            }
            else if (m_bHaveJumpTab == 2)
            {
                m_AttributeToggle.Selected = true;
            }
            else if (m_bHaveJumpTab == 3)
            {
                m_StoryToggle.Selected = true;
            }
            m_bHaveJumpTab = 0;
        }
    }

    /// <summary>
    /// Pops the current hero so the previous screen's hero is on top again, then stops the voice.
    /// Returns true in every case.
    /// </summary>
    protected override bool OnCloseThisClick()
    {
        Stack<int> set = HeroIds;
        if (set.Count > 0)
        {
            set.Pop();
        }
        if (m_SelectAudio != null)
        {
            m_SelectAudio.stop();
            m_SelectAudio = null;
        }
        return true;
    }

    /// <summary>
    /// Server reply for an upgrade save. On failure nothing changes; on success a sound plays and
    /// the summary, skill and attribute panels refresh.
    /// </summary>
    void SaveUpgradeOkey(int ret, object data)
    {
        if (ret != 0)
        {
            return;
        }
        AudioSystem.Instance.play(114, null, AudioSystem.SwitchType.Fade, null);
		UpdateSummery();
		UpdateSkill();
		UpdateAttribute();
	}

    /// <summary>
    /// Called by m_EquipPushEffect for each arriving chunk. A positive value adds to the displayed
    /// force and plays the "1" tween variant. A negative value is the final marker: the force snaps
    /// to the real value rounded up, the tween is filtered by the marker's magnitude or "last", and
    /// the glow is refreshed. For -2, the filter matches "2" or "last".
    /// </summary>
    void TouchForceCallback(object value, float total)
    {
        Filter<string> ones = null;
        if ((float)value < 0.0f)
        {
            m_DesForce = (MyFloat)Mathf.Ceil(HeroToolkit.TheHeroForce(HeroActor));
            var ff = new SampleStrFilter(Mathf.Abs((float)value).ToString("0"), false);
            var ff1 = new SampleStrFilter("last", false);
            ones = new OrComplexFilter<string>(new Filter<string>[] { ff, ff1 });
            UpdateForceEffect();
        }
        else
        {
            m_DesForce = (MyFloat)((float)m_DesForce + (float)value);
            ones = new SampleStrFilter("1", false);
        }
        m_HeroForce.text = m_DesForce.ToString("0");
        if (m_ForceCtrl)
        {
            // When accumulating, the tween plays unfiltered and the accumulation flag is cleared.
            if (m_bForceAccu == false)
            {
                m_ForceCtrl.Play(ones, TweenCtrl.PlayMode.Forward);
            }
            else 
            {
                m_ForceCtrl.Play(TweenCtrl.PlayMode.Forward);
                m_bForceAccu = false;
            }
        }
    }

    /// <summary>
    /// Animates a force gain after equipment changes. It finds the changed slots against the cached
    /// snapshot and splits the rounded gain among them by the weight arise*10 + level. Each slot is
    /// refreshed with an effect. Its share is then either added to the label directly or sent as
    /// chunks through m_EquipPushEffect.
    /// </summary>
    IEnumerator EquipEffectProcess()
    {
        var cached = HeroDetailWindow.LastEquipData(HeroActor);
        if (cached != null)
        {
            // The starting force is the displayed value, and the snapshot is then set to it so the
            // next run starts from here.
            float oldForce = !m_bForceAccu ? (float)m_DesForce : (float)cached.force;
            cached.force = m_DesForce;
            float newForce = HeroToolkit.TheHeroForce(HeroActor);
            // Marker sent as the last chunk: -1 when the gain exceeds 20% of the old force,
            // otherwise -2. With old 1000 and new 1300, 300 > 200 gives -1.
            float nAddFlags = newForce - oldForce > oldForce * 0.2f ? -1 : -2;
            // Gain in whole numbers after rounding both forces up: going from 1000.4 to 1200.2
            // gives 1201 - 1001 = 200.
            float totalAr = Mathf.Ceil(newForce) - Mathf.Ceil(oldForce);
            BagData.Item[] rms = cached.equips;
            float fTotalScore = 0f;
            List<int> upates = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                BagData.Item a = HeroActor.equips[i];
                if (!m_bForceAccu)
                {
                    // Emptied slots are skipped as well, since a is null.
                    if (a == null || a == rms[i]) //如果没有变化则无需跳转点
                    {
                        continue;
                    }
                }
                else if (!m_bEquipUpdate[i])
                    continue;
                upates.Add(i);
                // Weight of a slot: arise times 10 plus equipment level, so arise 3 at level 5
                // weighs 35.
                fTotalScore += (a.confData.arise * 10 + a.equipAttr.level);
            }
            if (m_bForceAccu)
            {
                yield return new WaitForSeconds(2);
            }
            float[] perSecore = new float[upates.Count];
            float sum = 0f;
            for (int i = 0; i < upates.Count; i++)
            {
                int bodyIndex = upates[i];
                BagData.Item current = HeroActor.equips[bodyIndex];
                // Each slot but the last gets the floor of its proportional share, and the last
                // takes the remainder, so the shares sum to the total. For a gain of 100 with
                // weights 30 and 20, the first gets floor(100*30/50) = 60 and the last gets 100 -
                // 60 = 40.
                if (i < upates.Count - 1)
                {
                    float fActorScore = current.confData.arise * 10 + current.equipAttr.level;
                    perSecore[i] = Mathf.Floor(totalAr * fActorScore / fTotalScore);
                    sum += perSecore[i];
                }
                else
                {
                    perSecore[i] = (totalAr - sum);
                }
                if (!m_bForceAccu)
                {
                    AudioSystem.Instance.play(115, null, AudioSystem.SwitchType.Fade, null);
                    yield return new WaitForSeconds(0.05f);
                }
                EffectManager.Instance.play(1024, null, m_Equip_Btn[bodyIndex].gameObject);
                yield return new WaitForSeconds(0.15f);
                UpdateEquipment(bodyIndex);
                // Chunks are sent only when the push effect exists and the story tab is active;
                // otherwise the share is added to the label at once.
                if (!m_EquipPushEffect || !m_StoryToggle.Active)
                {
                    if (m_bForceAccu)
                    {
                        cached.force = (MyFloat)((float)cached.force + perSecore[i]);
                        m_HeroForce.text = cached.force.ToString("0");
                    }
                    else
                    {
                        m_DesForce = (MyFloat)((float)m_DesForce + perSecore[i]);
                        m_HeroForce.text = m_DesForce.ToString("0");
                    }
                }
                else
                {
                    // The chunk count is the share divided by m_MinAraisePerEquip, clamped to
                    // 1..m_MaxBullectPerEquip and truncated. A share of 25 gives 2.5, so 2 chunks
                    // of 12; a share of 60 gives 6 chunks of 10.
                    int split = (int)Mathf.Clamp(perSecore[i] / m_MinAraisePerEquip, 1, m_MaxBullectPerEquip);
                    int amount = (int)perSecore[i] / split;
                    int sum1 = 0;
                    for (int j = 0; j < split; j++)
                    {
                        if (j < split - 1)
                        {
                            sum1 += amount;
                            m_EquipPushEffect.Push((float)amount, m_Equip_Icon[bodyIndex].transform.position, m_BullectV0, m_SecPerBullect, j * m_SecDelayPerBullect);
                        }
                        else
                        {
                            // The final chunk of the last slot carries the marker instead of a
                            // number, which makes TouchForceCallback snap the label to the real
                            // force. Other slots send their share minus one chunk amount as their
                            // final chunk.
                            m_EquipPushEffect.Push((i != upates.Count - 1 ? (int)perSecore[i] - amount : nAddFlags), m_Equip_Icon[bodyIndex].transform.position, m_BullectV0, m_SecPerBullect, j * m_SecDelayPerBullect);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chooses the force glow from the average EquipFactor of the three slots. An average up to 0.4
    /// gives index 0, up to 0.6 gives 1, up to 0.75 gives 2, and anything higher gives 3. An
    /// average of 0.5 plays effect 1083 + 1 = 1084; index 0 stops the old glow and plays none.
    /// </summary>
    void UpdateForceEffect()
    {
        float averageStack = MainToolkit.Avg(HeroToolkit.EquipFactor(HeroActor.equips[0]),
                                                HeroToolkit.EquipFactor(HeroActor.equips[1]),
                                                HeroToolkit.EquipFactor(HeroActor.equips[2]));
        int effectIndex = 0;
        if (averageStack <= 0.4f)
        {
            effectIndex = 0;
        }
        else if (averageStack <= 0.6f)
        {
            effectIndex = 1;
        }
        else if (averageStack <= 0.75f)
        {
            effectIndex = 2;
        }
        else
        {
            effectIndex = 3;
        }
        // An unchanged index returns early, so the glow is not restarted on every refresh.
        if (m_nForceEffectStatus == effectIndex)
        {
            return;
        }

        m_nForceEffectStatus = effectIndex;
        if (mForceEffect != null)
            mForceEffect.stop();
		if (effectIndex > 0)
			mForceEffect = EffectManager.Instance.play(1083 + effectIndex, null, m_HeroForce.gameObject);
    }

    /// <summary>
    /// Runs the animation as a coroutine so its waits span frames.
    /// </summary>
    void PlayEquipEffect()
    {
        StartCoroutine(EquipEffectProcess());
    }

    /// <summary>
    /// Fills the final skill button from the main slot and the transform button from the secondary
    /// slot of the first skill list. The citta mark shows for skills whose citta_required is -1.
    /// Then the skill tree and the transform lock state are reloaded.
    /// </summary>
    void UpdateSkill()
    {
        if (m_Skill_Final)
        {
            SkillInfo sinf = HeroActor.equipSkillLists[0][SkillManager.MAIN_SKILL_POS_INDEX];
            m_Skill_Final.defaultTexture = sinf.manualConf.icon_sprie_id;
            m_Skill_Final.text = sinf.manualConf.name_image.LookUpDictionary();
            m_Skill_Final.disabledTexture = sinf.manualConf.description.LookUpDictionary();
            GameObject citta = m_Skill_Final.gameObject.FindChildByName("m_CittaMark");
            if (citta)
            {
                citta.SetActive(sinf.manualConf.citta_required == -1);
            }
        }
        if (m_Skill_Trans)
        {
            SkillInfo sinf = HeroActor.equipSkillLists[0][SkillManager.SECENDARY_SKILL_POS_INDEX];
            m_Skill_Trans.defaultTexture = sinf.manualConf.icon_sprie_id;
            m_Skill_Trans.text = sinf.manualConf.name_image.LookUpDictionary();
            m_Skill_Trans.disabledTexture = sinf.manualConf.description.LookUpDictionary();
            GameObject citta = m_Skill_Trans.gameObject.FindChildByName("m_CittaMark");
            if (citta)
            {
                citta.SetActive(sinf.manualConf.citta_required == -1);
            }
        }
        if (m_HeroSkillTreeV2)
        {
            m_HeroSkillTreeV2.LoadHeroSkill(HeroActor);
        }
        UpdateSkill5State();
    }

    /// <summary>
    /// Shows the transform lock overlay while the skill is locked, with text that depends on
    /// whether it can be unlocked now. The tip effect runs only while the skill is locked but
    /// unlockable. Also shows the re-lock button when it is allowed.
    /// </summary>
    void UpdateSkill5State()
    {
        bool unlocked = HeroToolkit.IsHeroTransformUnlocked(HeroActor);
        if (m_Translock)
        {
            m_Translock.gameObject.SetActive(!unlocked);
        }
        if (!unlocked)
        {
            if (m_Translock)
            {
                string tips = !HeroToolkit.CanUnlockHeroTransform(HeroActor) ? MainToolkit.LookUpDictionary(240008) : MainToolkit.LookUpDictionary(240009);
                tips = tips.DefaultComplateStr();
                m_TxtTransLock.text = tips;
                if (HeroToolkit.CanUnlockHeroTransform(HeroActor))
                {
                    if (m_TipEffect == null)
                    {
                        m_TipEffect = EffectManager.Instance.play(1052, null, m_Skill_Trans.gameObject);
                    }
                }
                else if (m_TipEffect != null)
                {
                    m_TipEffect.stop();
                    m_TipEffect = null;
                }
            }
        }
        else
        {
            if (m_TipEffect != null)
            {
                m_TipEffect.stop();
                m_TipEffect = null;
            }
        }
        if (HeroToolkit.CanlockHeroTransform(HeroActor) && m_LockChange)
        {
            m_LockChange.gameObject.SetActive(true);
            m_LockChange.onVoid = LockChange_Click;
        }
        else
        {
            m_LockChange.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the attribute text in m_queueAttributes order. The base value is read with argument 1
    /// and the extra with 2 and 3. Types where both values are 0, or whose formatted text is empty,
    /// are skipped. The date counter lets a hero_none add a newline only if no separator came since
    /// the last printed line, so runs of empty groups collapse into one blank line.
    /// </summary>
    void UpdateAttribute()
    {
        string matt = string.Empty;
        string life;
        HeroAttType t;
        float att, extra;
        int date = 0;
        for (int i = 0; i < m_queueAttributes.Count; ++i)
        {
            t = m_queueAttributes[i];
            if (t == HeroAttType.hero_none)
            {
                if (date < 1)
                {
                    matt += "\n";
                    ++date;
                }
                continue;
            }
            att = HeroToolkit.GetAttribute(HeroActor, t, 1);
            extra = HeroToolkit.GetAttribute(HeroActor, t, 2, 3);
            
            if (att == 0 && extra == 0)
            {
                continue;
            }
            life = AttrFormatNew(t, att, extra);
            if (string.IsNullOrEmpty(life))
            {
                continue;
            }
            life += "\n";
            date++;
            if (life != "\n")
            {
                date = 0;
            }
            matt += life;
        }
        m_AttributeLabel.RequestText(matt);
    }

    /// <summary>
    /// Formats one attribute as color-tagged rich text: the dictionary name, the base value, then
    /// the extra with "+" or "-" before its absolute value. Base 120 with extra -5 shows "120 - 5"
    /// after the name; an extra of 0 shows only the base.
    /// </summary>
    string AttrFormatNew(HeroAttType type, float att, float extra)
    {
        string life = Formatter.FormatAttValue(type, Mathf.Abs(att));

        string attr = Formatter.FormatAttValue(type, Mathf.Abs(extra));

        if (extra > 0)
        {
            return string.Format("<color=31281b>{0}:</color> <color=31281b>{1}</color> <color=166a20>+ {2}</color>", ((int)type).LookUpDictionary(), life, attr);
        }
        else
        {
            if (extra < 0)
            {
                return string.Format("<color=31281b>{0}:</color> <color=31281b>{1}</color> <color=166a20>- {2}</color>", ((int)type).LookUpDictionary(), life, attr);
            }
            else
            {
                return string.Format("<color=31281b>{0}:</color> <color=31281b>{1}</color>", ((int)type).LookUpDictionary(), life, attr);
            }
        }
    }

    /// <summary>
    /// Builds bracket-color text. Percentage types are multiplied by 100 and rounded up, so 0.153
    /// shows as 16%; other types are rounded up to whole numbers. The extra part is appended only
    /// when extra is nonzero.
    /// </summary>
    string AttrFormat(HeroAttType type, float att, float extra)
    {
        string matt = "[40f040][param:att]:[-] [f0f040][param:v1][-]";
        if (extra != 0)
        {
            matt += " [f04040]+[param:v2][-]";
        }
        if (Formatter.AttrValueType(type) == NumType.p100)
        {
            matt = MsgLang.Translate(matt, new string[] { "att=" + ((int)type).LookUpDictionary(), "v1=" + string.Format("{0}%", Mathf.CeilToInt(att * 100.0f)), "v2=" + string.Format("{0}%", Mathf.CeilToInt(extra * 100.0f)) });
        }
        else
        {
            matt = MsgLang.Translate(matt, new string[] { "att=" + ((int)type).LookUpDictionary(), "v1=" + string.Format("{0:0}", Mathf.CeilToInt(att)), "v2=" + string.Format("{0:0}", Mathf.CeilToInt(extra)) });
        }
        return matt;
    }

    /// <summary>
    /// Sets the fetter text, or a dictionary fallback when the hero has no relation info. It then
    /// fills the ability text from the four globalEffect values scaled by 0.01, so 250 shows as
    /// 2.5.
    /// </summary>
    void UpdateStory()
    {
        HeroStruct hs = new HeroStruct(HeroActor);
        if (m_TxtFetters)
        {
            if (hs.RelationInfo != null)
            {
                m_TxtFetters.text = hs.fetterInfo;
            }
            else
            {
                m_TxtFetters.text = 240268.LookUpDictionary();
            }
            m_TxtFetters.ResizeCollider();
        }
        // Asks the table holding the skill buttons to lay out again.
        UITable table = m_Skill_Final.transform.parent.GetComponent<UITable>();
        if (table)
        {
            table.repositionNow = true;
        }
        string heroAbility = 240562.LookUpDictionary();
        var model = HeroActor.TheHeroMod;
        heroAbility = heroAbility.DefaultComplateStr("hero_Ability0", (model.globalEffect[0]*0.01f).ToString(), "hero_Ability1", (model.globalEffect[1] * 0.01f).ToString(), "hero_Ability2", (model.globalEffect[2] * 0.01f).ToString(), "hero_Ability3", (model.globalEffect[3] * 0.01f).ToString());
        m_HeroAbility.RequestText(heroAbility);
    }

    /// <summary>
    /// Refreshes one slot's icon, frame and level text. An empty slot hides its icon along with the
    /// frame and level. The level shows in green once it has reached the player's level.
    /// </summary>
    void UpdateEquipment(int i)
    {
        BagData.Item a = HeroActor.equips[i];
        m_Equip_Icon[i].gameObject.SetActive(a);
        if (a)
        {
            m_Equip_Icon[i].setSprite(a.confData.icon);
            m_Equip_Lv[i].setSprite(Formatter.ReflectItemBoxSpr(a));
            m_Equip_Lv[i].gameObject.SetActive(true);
            m_Equip_LvNum[i].gameObject.SetActive(true);
            string str = "Lv" + a.equipAttr.level.ToString();
            if (a.equipAttr.level >= (int)PlayerManager.GetInstance().m_nLevel)
            {
                str = "[00ff00]" + str + "[-]";
            }
            m_Equip_LvNum[i].text = str;
        }
        else
        {
            m_Equip_Lv[i].gameObject.SetActive(false);
            m_Equip_LvNum[i].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Refreshes every slot. Unlike UpdateEquipment, it also sets an empty slot's icon to the
    /// fallback sprite.
    /// </summary>
    public void UpdateEquipments()
    {
        for (int i = 0; i < HeroActor.equips.Length; i++)
        {
            BagData.Item a = HeroActor.equips[i];
            m_Equip_Icon[i].gameObject.SetActive(a);
            if (a)
            {
                m_Equip_Icon[i].setSprite(a.confData.icon);
                m_Equip_Lv[i].setSprite(Formatter.ReflectItemBoxSpr( a));
                m_Equip_Lv[i].gameObject.SetActive(true);
                m_Equip_LvNum[i].gameObject.SetActive(true);
                string str = "Lv" + a.equipAttr.level.ToString();
                if (a.equipAttr.level >= (int)PlayerManager.GetInstance().m_nLevel)
                {
                    str = "[00ff00]" + str + "[-]";
                }
                m_Equip_LvNum[i].text = str;
            }
            else
            {
                m_Equip_Icon[i].setSprite(ma_defaultSpr[i]);
                m_Equip_Lv[i].gameObject.SetActive(false);
                m_Equip_LvNum[i].gameObject.SetActive(false);
            }
        }
    }

    //翻新相关
    public BagData.Item[] m_arrCompose
    {
        // These return the evolution check results stored by UpdateSummery or UpdateStuff, as of
        // whichever of them ran last.
        get { return m_nbrItemBase; }
    }
    public BagData.Item[] m_arrCompose_case
    {
        get { return m_nbrItemCase; }
    }
    public int m_nSilver
    {
        get { return m_nSlivyerNeed; }
    }
    public bool heroUpgradeSucess
    {
        get { return m_bCanCompose; }
    }
    public int composeNeedSilver
    {
        get { return m_nSlivyerNeed; }
    }
    // The advance costs and the hero under the names callers use.
    public BagData.Item[] mStuffGoods { get { return m_nbrItemBase; } }
    public BagData.Item[] mCostStuffs { get { return m_nbrItemCase; } }
    public int cost { get { return m_nSlivyerNeed; } }
    public bool IsItemOrCoinEnough { get { return m_bCanCompose; } }
    public ActorData hero { get { return HeroActor; } }
    public ActorData data { get { return HeroActor; } }
    public ActorData m_HeroInfo { get { return HeroActor; } }
    public static int hero_detail_last { get { return ReallyUniqueID; } }
    public static int myActorDataId { get { return ReallyUniqueID; } }
    // The hero this screen shows (the top of the hero-id stack).
    public static ActorData s_CurrentHeroInfo { get { return HeroManager.GetInstance().GetUnlockedActor(ReallyUniqueID); } }

    /// <summary>
    /// Refreshes the header: evolution costs, job and type icons, name, level, experience, level-up
    /// button, force and advance button. The name gets "+N" when the quality maps to an advance
    /// level N above 0, for example "Name+2".
    /// </summary>
    public void UpdateSummery()
    {
        m_bCanCompose = HeroToolkit.CheckHeroEvolution(HeroActor, out m_nbrItemBase, out m_nbrItemCase, out m_nSlivyerNeed);
        m_HeroJob.setSprite(Formatter.ReflectJobIconSpr(HeroActor.army));
        if (m_HeroType)
        {
            m_HeroType.setSprite(HeroActor.TheHeroBase.heroTypes[2] == 1 ? "Spr_PhyHero" : "Spr_MagHero");
        }
        int breakthrough = Formatter.AdvanceLvOfQuality(HeroActor.quality);

        m_HeroName.text = breakthrough <= 0 ? HeroActor.name : HeroActor.name + "+" + breakthrough;
        m_SprHeroBg.setSprite(Formatter.RefectHeroNameBG(HeroActor.quality));
        m_HeroLevel.text = "Lv" + HeroActor.level.ToString();
        int exp = 0;
        int total = 0;
        float current = 0f;
        HeroToolkit.HasHeroExpInfo(HeroActor, out current, out total, out exp);
        if (m_LevelUp)
        {
            // The button shows when exp has reached the requirement and the level is below the cap
            // read from const entry 26.
            m_LevelUp.showButton = HeroActor.exp >= exp && HeroActor.level < MainToolkit.ConstInteger(26);
            if (m_LevelUp.showButton)
            {
                m_LevelUp.text = 240084.LookUpDictionary();
            }
            else
            {
                m_HeroExpLabel.text = string.Format("{0}/{1}", total, exp);
            }
            m_LevelUp.gameObject.SetActive(m_LevelUp.showButton);
        }
        m_HeroExpLabel.text = string.Format("{0}/{1}", total, exp);
        m_HeroExpLabel.gameObject.SetActive(true);
        m_HeroExpBar.value = current;
        m_DesForce = (MyFloat)HeroToolkit.TheHeroForce(HeroActor);
        float t = Mathf.Ceil((float)m_DesForce);
        // While accumulating, the label keeps its animated value.
        if (!m_bForceAccu)
        {
            m_HeroForce.text = t.ToString("0");
        }
        // Declared for the advance button text filled just below.
        UIParamsPool.PUBLIC.Declare("starMax",GameDefines.HERO_MAX_QUALITY);
        UIParamsPool.PUBLIC.Declare("heroQuality", HeroActor.quality);
        string string_3039 = 240039.LookUpDictionary();
        m_AdvanceBtn.text = string_3039.DefaultComplateStr();
        // Advancing is offered only below the maximum quality GameDefines.HERO_MAX_QUALITY.
        m_AdvanceBtn.showButton = HeroActor.quality < GameDefines.HERO_MAX_QUALITY;
    }

    /// <summary>
    /// Sets a star's x position according to m_StarsAlign. "gathor" spaces stars for the maximum
    /// star count, "dispersed" spreads m_StarRange over the actual total, and "left" and "right"
    /// anchor on HERO_MAX_QUALITY slots from either end.
    /// </summary>
    void SetStarPosition(Transform star, int total, int size)
    {
        Vector3 pos = star.localPosition;
        switch (m_StarsAlign)
        {
            case HeroListItem.AlignType.gathor:
                pos.x = MainToolkit.RangeValue(m_StarRange / GameDefines.HERO_MAX_QUALITY, total, size);
                break;
            case HeroListItem.AlignType.dispersed:
                pos.x = MainToolkit.RangeValue(m_StarRange / total, total, size);
                break;
            case HeroListItem.AlignType.left:
                pos.x = MainToolkit.RangeValue(m_StarRange / GameDefines.HERO_MAX_QUALITY, GameDefines.HERO_MAX_QUALITY, size);
                break;
            case HeroListItem.AlignType.right:
                // Right alignment mirrors the slot index: with N slots, star 0 takes slot N - 1.
                pos.x = MainToolkit.RangeValue(m_StarRange / GameDefines.HERO_MAX_QUALITY, GameDefines.HERO_MAX_QUALITY, GameDefines.HERO_MAX_QUALITY - size - 1);
                break;
        }
        star.localPosition = pos;
    }

    /// <summary>
    /// Refreshes only the panel of the active tab.
    /// </summary>
    public void UpdateLeftInfo()
    {
        if (m_SkillToggle.Active)
            UpdateSkill();
        else if (m_AttributeToggle.Active)
            UpdateAttribute();
        else if (m_StoryToggle.Active)
            UpdateStory();
    }

    /// <summary>
    /// Opens the bag to pick equipment for the clicked slot, where slot index i becomes body type i
    /// + 1. The snapshot's equipment is refreshed first so that the change can be found when this
    /// window regains focus. The bag opens only when some candidate exists.
    /// </summary>
    void Equip1_Click(GameObject button)
    {
        if (IsBusy)
        {
            return;
        }
        int index = -1;
        for (int i = 0; i < m_Equip_Btn.Length; i++)
        {
            if( m_Equip_Btn[i] && m_Equip_Btn[i].gameObject == button)
            {
                index = i + 1;
                break;
            }
        }

        if (index < 0)
        {
            return;
        }

        EquipDatas cached = HeroDetailWindow.LastEquipData(HeroActor);
        cached.equips = HeroActor.copyEquips;

        EquipFilter you = new EquipFilter();
        you.type = (GameDefines.BodyType)index;
        you.myHeroArmy = HeroActor.army;
        you.excludeHeroId = HeroActor.Id;

        var results = BagData.theBagData.FindEquipments(you);
        if (results.Count == 0)
        {
            MsgCenter.ShowMessage(9, new string[0]);
            return;
        }
        UIStat.AddFlag(16ul);

        var record = DataManager.GetInstance().dataset;
        record.SetValue(NEW_EQUIP_JOB_POSITION, MainToolkit.NameAs(HeroActor.army, (GameDefines.BodyType)index));
        record.SetValue(NEW_EQUIP_JOB, HeroActor.army);
        record.SetValue(NEW_EQUIP_BODY, (GameDefines.BodyType)index);
        // The slot's current item comes from the snapshot at index - 1, turning the body type back
        // into a zero-based slot.
        BagWindow.Reset(16ul, 1, cached.equips[index - 1], 0);
        WindowActor.CurrentWindow.JumpToWindow("BagWindow", WindowActor.JumpType.forward, null, null);
    }

    /// <summary>
    /// ResetForce runs before the refreshes so that they read the hero after it.
    /// </summary>
    public void UpdateHeroInfo()
    {
        HeroActor.ResetForce();
        UpdateEquipments();
        UpdateSummery();
        UpdateAttribute();
    }

    void Advance_Click(GameObject button)
    {
        if (IsBusy)
        {
            return;
        }

        UpGradeWindow.currentAttrID = string.Empty;
        UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.HeroUpGrade, HeroActor.Id, null, false);
    }

    /// <summary>
    /// Without the citta function unlocked, a message is shown. A hero with stars goes to the citta
    /// upgrade screen. A hero without stars gets the compose window for the item reached through
    /// its first citta id.
    /// </summary>
    private void CittaBtn_Click(GameObject button)
    {
        if (IsBusy)
        {
            return;
        }
        if (!PlayerManager.GetInstance().HasAnyFunc(536870912u))
        {
            MsgCenter.ShowMessage(354, new string[0]);
        }
        else
        {
            if (HeroActor.star > 0)
            {
                CittaUpGradeWindow.CurHeroInfo = HeroActor;
                m_CittaEffectRoot.SetActive(false);
                CurrentWindow.JumpToWindow("CittaUpGradeWindow", JumpType.forward, null, null);
            }
            else
            {
                // The lookup chain runs from the hero's citta list, to the first citta's unlock
                // value as a Compose id, to that entry's forge_id as the item to compose.
                string citta = TableManager.GetInstance().GetData<HeroBase>(m_Actor.Id).citta;
                int[] cittaIds = MainToolkit.StringToIntArray(citta, ',', true);
                int extraIndex = TableManager.GetInstance().GetData<CittaBase>(cittaIds[0]).unlock;
                int itemIndex = TableManager.GetInstance().GetData<Compose>(extraIndex).forge_id;
                UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Compose, itemIndex, new BagData.Item(itemIndex), false);
            }
        }
    }

    /// <summary>
    /// Checks the star map function. When it is locked, a message names the dungeon from the
    /// function's unlock condition. Otherwise the star map hero is set and the zoom transition
    /// starts.
    /// </summary>
    void StarMap_Click(GameObject button)
    {
        if (IsBusy)
        {
            return;
        }
        if (!PlayerManager.GetInstance().HasAnyFunc(16777216u))
        {
            FunctionOpen func = MainToolkit.FoundFuncIDCondition(16777216u);
            if (func != null)
            {
                var config = TableManager.GetInstance().GetData<DungeonSchedule>(func.condition_id);
                if (config != null)
                {
                    UIParamsPool.PUBLIC.Declare("fbName", Strings.LookUpDictionary(config.name));
                    MsgCenter.ShowMessageIgnoreSame(126);
                }
            }
            return;
        }
        StarMapManager.HeroActor = HeroActor;
        StartCoroutine(OpenStarMapWindow());
    }

    //打开星图
    public IEnumerator OpenStarMapWindow()
    {
        // Zooms into the star map. Input is disabled and an effect plays. Each frame the UI
        // camera's size follows m_OpenStarMap times BACK_CAMERA_SIZE, while the window sits at 220
        // times one minus the curve; a curve value of 0.5 gives half size and x = 110. The loop
        // ends only when the size reaches 0, so the curve must fall to 0. Then the star map opens
        // and the position and input are restored.
        Camera cam = NGUITools.FindCameraForLayer(5);
        // Without a camera for that layer, nothing happens and input stays enabled.
        if (null != cam)
        {
            HeroDetailWindow thisWindow = WindowManager.GetInstance().findWindow(HeroDetailWindow.NameString) as HeroDetailWindow;
            GRoot.Instance.IsEnabled = false;
            ButtonAgent.enableClick = false;
            Effect buff = EffectManager.Instance.play( 1215, m_GoStarMap.gameObject, m_GoStarMap.gameObject);
            AudioSystem.Instance.play(196, GRoot.Instance.focusSound, AudioSystem.SwitchType.Fade, null);
            float time = 0;
            while (cam.orthographicSize > 0f)
            {
                time += Time.deltaTime;
                cam.orthographicSize = m_OpenStarMap.Evaluate(time) * WindowManager.BACK_CAMERA_SIZE;
                thisWindow.transform.localPosition = new Vector3(220f - 220f * m_OpenStarMap.Evaluate(time), 0, 0);
                yield return null;
            }

            CurrentWindow.JumpToWindow("Starmap", JumpType.popup, this, null);
            thisWindow.transform.localPosition = Vector3.zero;

            buff.stop();
            buff = null;

            ButtonAgent.enableClick = true;
            GRoot.Instance.IsEnabled = true;
        }
    }

    /// <summary>
    /// Equips the suggested set in one request. The snapshot is refreshed first, then the three
    /// equipment strings are joined with commas. OnChangeEquipOver handles the reply.
    /// </summary>
    void OneKeyEquip_Click(GameObject button)
    {
        if (HeroActor == null || m_arrBestEquips == null)
        {
            return;
        }
        EquipDatas cached = HeroDetailWindow.LastEquipData(HeroActor);
        cached.equips = HeroActor.copyEquips;
        CSChangeEquip packet = PacketDistributed.CreatePacket(MessageID.CSChangeEquip) as CSChangeEquip;
        packet.actorId = HeroActor.Id;
        string[] ea = MainToolkit.EquipmentsStr(m_arrBestEquips);
        packet.equips = string.Format("{0},{1},{2}", ea[0], ea[1], ea[2]);
        MainToolkit.instance.Request(packet, MessageID.SCChangeEquipRet, OnChangeEquipOver);
	}

	/// <summary>
	/// Clears the plan window's memory, sends it the hero id, then opens it.
	/// </summary>
	void EquipPlan_Click(GameObject button)
	{
		if (IsBusy)
		{
			return;
		}
        EquipPlanWindow.ClearMemory();
		WindowActor.CurrentWindow.SendMessage( "EquipPlanWindow", HeroActor.Id.ToString(), false);
		WindowActor.CurrentWindow.JumpToWindow( "EquipPlanWindow", WindowActor.JumpType.forward, null, null);
	}

    /// <summary>
    /// Compares each slot with the snapshot. The bonus and attribute panels are refreshed and the
    /// hero is notified; when any slot differs, the force animation plays. The one-key button is
    /// then re-checked against fresh suggestions. OnGainedFocus calls this with 0, so equipment
    /// picked in the bag window is noticed on return.
    /// </summary>
    void OnChangeEquipOver(int ret, object data)
    {
        if (ret != 0)
        {
            return;
        }
        EquipDatas cached = HeroDetailWindow.LastEquipData(HeroActor);

        bool force_change = false;
        bool equp_change;
        List<int> updats = new List<int>();
        for (int i = 0; i < HeroActor.equips.Length; i++)
        {
            equp_change = (HeroActor.equips[i] != cached.equips[i]);
            if (equp_change)
            {
                updats.Add(i);
                force_change = true;
            }
        }
        UpdateExtAttrs();
        UpdateAttribute();
        HeroActor.notify(0,null);
        if (force_change)
        {
        	PlayEquipEffect();
		}
		m_BtnOneKeyEquip.showButton = HeroToolkit.CheckSuggestEquipments(HeroActor, null, out m_arrBestEquips);
	}

    /// <summary>
    /// The hero list has to exist before InitButton. The push callback is attached here, and the
    /// two listeners that OnDestroy removes are registered.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        m_ForceCtrl = m_HeroForce.GetComponent<TweenCtrl>();
        m_AutoUnload = true;
        m_mySelfHeroList = HeroManager.GetInstance().FindActors(null);
        m_mySelfHeroList.Sort(new ActorSortor(false));
        HeroManager.GetInstance().HeroChange.Add(onCIttaCompose);
        ma_defaultSpr = new string[m_Equip_Icon.Length];
        InitButton();
        if (m_EquipPushEffect)
        {
            m_EquipPushEffect.m_This = TouchForceCallback;
        }
        ResetHeroInfo();
        m_GoStarMap.gameObject.SetActive(true);
        // When this window is the jump target, the voice plays once the first model shows.
        if (CurrentWindow.IsTargetWindow(HeroDetailWindow.NameString))
        {
            m_bChangeHero = true;
        }
        CittaUpGradeWindow.OnCittaCahange.Add(onCittaChanged);
        SelectSkillTab();
    }

    /// <summary>
    /// On a citta compose event, selects the skill tab, shows the citta effect, deletes the stored
    /// record key, and reloads the skill tree and buttons. Other event types are ignored.
    /// </summary>
    void onCIttaCompose(ActorData data,HeroDataType type)
    {
        if (type == HeroDataType.citta_compose)
        {
            SelectSkillTab();
            m_CittaEffectRoot.SetActive(true);
            RecordManager.instance.record.DeleteKey(cittaString);
            if (HeroActor != null)
            {
                m_HeroSkillTreeV2.LoadHeroSkill(HeroActor);
            }
            UpdateSkill();
        }
    }

    void onCittaChanged()
    {
        if (m_HeroSkillTreeV2)
        {
            m_HeroSkillTreeV2.LoadHeroSkill(HeroActor);
        }
        UpdateSkill();
    }

    /// <summary>
    /// Rebuilds everything for HeroActor, closing the window when there is no hero. It resets to
    /// the normal model and recomputes fight attributes and suggestions. It declares hero
    /// parameters, then refreshes every panel and tab state. The citta button shows only for heroes
    /// with a citta list.
    /// </summary>
    void ResetHeroInfo()
    {
        if (m_SkillEffect)
        {
            m_SkillEffect.gameObject.SetActive(false);
        }
        if (HeroActor == null)
        {
            CurrentWindow.CloseWindow(this, true);
            return;
        }
        if (m_CittaEffectRoot)
        {
            m_CittaEffectRoot.SetActive(false);
        }
        m_UseTransformImage = false;
        HeroActor.UpdateFightAttribute();
        UIParamsPool.PUBLIC.Declare("heroid",HeroActor.Id);
        HeroToolkit.CheckSuggestEquipments(HeroActor, null, out m_arrBestEquips);
		// The one-key button follows the tip system's suggest flag for this hero, not the
		// suggestion just computed.
		m_BtnOneKeyEquip.showButton = TipView.TipManager.HasTip(string.Format("Hero.{0}.suggest", HeroActor.Id));
        VersionHero hv = (TableManager.GetInstance().GetDataByKey(typeof(VersionHero), HeroActor.Id)) as VersionHero;
        UIParamsPool.PUBLIC.Declare("heroVersion", hv != null ? hv.version : 0);
        UIParamsPool.PUBLIC.Declare("awakeQuality", hv !=null? hv.breQu: 0);

        // Tip names are refilled after the parameters above are declared.
        TipView[] views = GetComponentsInChildren<TipView>(true);
        for(int i=0;i< views.Length; ++i)
        {
            views[i].ChangeName(views[i].m_TipName.DefaultComplateStr());
        }
        InitAttrQueue();
        UpdateSummery();
        UpdateEquipments();
        UpdateSkill();
        UpdateAttribute();
        UpdateStory();
        UpdateForceEffect();
        UpdateLevelUpEffect();
        m_SkillToggle.ResetStat();
        m_AttributeToggle.ResetStat();
        m_StoryToggle.ResetStat();
        UpdateExtAttrs();
        var data = TableManager.GetInstance().GetData<HeroBase>(m_Actor.Id).citta;
        if (!Strings.IsEmpty(data))
        {
            m_CittaBtn.gameObject.SetActive(true);
            m_CittaBtn.onVoid = CittaBtn_Click;
        }
        else
        {
            m_CittaBtn.gameObject.SetActive(false);
        }
        // Zero restarts the model delay count.
        m_nFrameCounter = 0;
        int id = RecordManager.instance.record.GetInt(cittaString, 0);
        SelectSkillTab();
        // When the stored citta record names this hero, the effect shows once and the record is
        // removed.
        if (id == m_Actor.Id)
        {
            SelectSkillTab();
            m_CittaEffectRoot.SetActive(true);
            RecordManager.instance.record.DeleteKey(cittaString);
        }
    }

    /// <summary>
    /// Only focus gain does any work, and every event returns true.
    /// </summary>
    protected override bool OnWindowEvent(WindowEvent e)
    {
        switch (e)
        {
            case WindowEvent.onCreated:
                break;
            case WindowEvent.onGainedFocus:
                OnGainedFocus();
                break;
        }
        return true;
    }

    /// <summary>
    /// Shows the level-up effect when the hero could level up now; otherwise it stops and drops the
    /// effect. This method only reactivates an existing effect and does not create one.
    /// </summary>
    void UpdateLevelUpEffect()
    {
        int exp = 0;
        int total = 0;
        float current = 0f;
        HeroToolkit.HasHeroExpInfo(HeroActor, out current, out total, out exp);
        bool see = HeroActor.exp >= exp && HeroActor.level < MainToolkit.ConstInteger(26);
        if (see)
        {
            if (mLevelUpEffect != null)
            {
                mLevelUpEffect.setActive(true);
            }
        }
        else if( mLevelUpEffect != null)
        {
            mLevelUpEffect.stop();
            mLevelUpEffect = null;
        }
    }

    /// <summary>
    /// Runs on returning to this window. It refreshes the effects and removes the flag that
    /// Equip1_Click added. It then treats the return as a successful equipment change, so any
    /// difference from the snapshot is animated.
    /// </summary>
    protected void OnGainedFocus()
    {
        UpdateLevelUpEffect();
        UpdateForceEffect();
        UIStat.RemoveFlag(16ul);
        OnChangeEquipOver(0, null);
    }

    BagData.Item[] m_nbrItemBase;
    BagData.Item[] m_nbrItemCase;
    int m_nSlivyerNeed;
    bool m_bCanCompose;
    Effect mForceEffect;
    /// <summary>
    /// Re-runs only the evolution check that UpdateSummery also makes.
    /// </summary>
    void UpdateStuff()
    {
        m_bCanCompose = HeroToolkit.CheckHeroEvolution(HeroActor, out m_nbrItemBase, out m_nbrItemCase, out m_nSlivyerNeed);
    }

    /// <summary>
    /// Sends a compose request for the first base item, but only when the last evolution check
    /// allowed it. Flag 512 stays set until the reply arrives.
    /// </summary>
    public void StartCompose()
    {
        if (m_bCanCompose)
        {
            UIStat.AddFlag(512ul);
            CSCompose packet = PacketDistributed.CreatePacket((MessageID.CSCompose)) as CSCompose;
            packet.baseId = m_nbrItemBase[0].confData.itemID;
            MainToolkit.instance.Request(packet, MessageID.SCComposeRet, OnComposeOver);
        }
    }

    /// <summary>
    /// The flag is cleared on any reply. On success, the cost items and silver are deducted
    /// locally, the panels refresh, and the upgrade effect and attribute animation play.
    /// </summary>
    void OnComposeOver(int ret, object data)
    {
        UIStat.RemoveFlag(512ul);
        if (ret != 0)
        {
            return;
        }
        foreach (BagData.Item hc in m_nbrItemCase)
        {
            if (hc)
            {
                DataManager.GetInstance().m_BagData.UseItem(hc.confData.itemID, null,(int)hc.nNum,true);
            }
        }
        PlayerManager pm = PlayerManager.GetInstance();
        pm.m_nSilver = (MyInt)((int)pm.m_nSilver - m_nSlivyerNeed);
        UpdateSummery();
        UpdateLeftInfo();
        EffectManager.Instance.play(1021, null, m_ModelRoot.gameObject);
        UpdateSkill5State();
        StartCoroutine("DisplayAttributeChange");
    }

    /// <summary>
    /// Refreshes after an upgrade. At the RED breakthrough quality it switches to the story tab
    /// first, then runs the attribute animation.
    /// </summary>
    public void UpdateHeroUpGradeInfo(Dictionary<int,float> attrs)
    {
        UpdateSummery();
        if (HeroActor.quality == (int)GameDefines.BreakThroughValue.RED&&!m_StoryToggle.Active)
        {
            m_StoryToggle.Selected = true;
        }
        UpdateLeftInfo();
        EffectManager.Instance.play(1021, null, m_ModelRoot.gameObject);
        
        UpdateSkill5State();
        StartCoroutine("DisplayAttributeChange",attrs);
    }

    //显示属性变化
    public static Dictionary<int,float> CompareAttributeChange(ActorData act,ActorData.FightAttribute ff)
    {
        // For each fight attribute that differs between the hero's first attribute set and ff,
        // adds the difference under a fixed id. Attack 120 against 100 adds key 110003 with 20.
        // Equal values add nothing, so an unchanged hero gives an empty dictionary.
        Dictionary<int, float> attrs = new Dictionary<int, float>();
        float diff = (float)act.fightAttributes[0].seckill_hurt - (float)ff.seckill_hurt;
        if (diff != 0)
        {
            attrs.Add(110002, diff);
        }
        diff = (float)act.fightAttributes[0].seckill_rate - (float)ff.seckill_rate;
        if (diff != 0)
        {
            attrs.Add(110001, diff);
        }
        diff = (float)act.fightAttributes[0].w_effect - (float)ff.w_effect;
        if (diff != 0)
        {
            attrs.Add(110005, diff);
        }
        diff = (float)act.fightAttributes[0].p_effect - (float)ff.p_effect;
        if (diff != 0)
        {
            attrs.Add(110006, diff);
        }
        diff = (float)act.fightAttributes[0].hurt_boost - (float)ff.hurt_boost;
        if (diff != 0)
        {
            attrs.Add(110007, diff);
        }
        diff = (float)act.fightAttributes[0].toughness - (float)ff.toughness;
        if (diff != 0)
        {
            attrs.Add(110008, diff);
        }
        diff = (float)act.fightAttributes[0].parry_val - (float)ff.parry_val;
        if (diff != 0)
        {
            attrs.Add(110009, diff);
        }
        diff = (float)act.fightAttributes[0].parry_rate - (float)ff.parry_rate;
        if (diff != 0)
        {
            attrs.Add(110010, diff);
        }
        diff = (float)act.fightAttributes[0].miss_rate - (float)ff.miss_rate;
        if (diff != 0)
        {
            attrs.Add(110013, diff);
        }
        diff = (float)act.fightAttributes[0].attack - (float)ff.attack;
        if (diff != 0)
        {
            attrs.Add(110003, diff);
        }
        diff = (float)act.fightAttributes[0].aspell - (float)ff.aspell;
        if (diff != 0)
        {
            attrs.Add(110004, diff);
        }
        diff = (float)act.fightAttributes[0].parry_def - (float)ff.parry_def;
        if (diff != 0)
        {
            attrs.Add(110015, diff);
        }
        diff = (float)act.fightAttributes[0].hp_up - (float)ff.hp_up;
        if (diff != 0)
        {
            attrs.Add(110016, diff);
        }
        diff = (float)act.fightAttributes[0].quik_up - (float)ff.quik_up;
        if (diff != 0)
        {
            attrs.Add(110017, diff);
        }
        diff = (float)act.fightAttributes[0].att_up - (float)ff.att_up;
        if (diff != 0)
        {
            attrs.Add(110018, diff);
        }
        diff = (float)act.fightAttributes[0].def_up - (float)ff.def_up;
        if (diff != 0)
        {
            attrs.Add(110019, diff);
        }
        diff = (float)act.fightAttributes[0].parry_def_percent - (float)ff.parry_def_percent;
        if (diff != 0)
        {
            attrs.Add(110047, diff);
        }
        diff = (float)act.fightAttributes[0].toughness_up - (float)ff.toughness_up;
        if (diff != 0)
        {
            attrs.Add(110048, diff);
        }
        diff = (float)act.fightAttributes[0].defence - (float)ff.defence;
        if (diff != 0)
        {
            attrs.Add(110011, diff);
        }
        diff = (float)act.fightAttributes[0].defence_magic - (float)ff.defence_magic;
        if (diff != 0)
        {
            attrs.Add(110012, diff);
        }
        diff = (float)act.fightAttributes[0].cri_hurt - (float)ff.cri_hurt;
        if (diff != 0)
        {
            attrs.Add(110020, diff);
        }
        diff = (float)act.fightAttributes[0].cri_pro - (float)ff.cri_pro;
        if (diff != 0)
        {
            attrs.Add(110021, diff);
        }
        diff = (float)act.fightAttributes[0].all_addition - (float)ff.all_addition;
        if (diff != 0)
        {
            attrs.Add(110022, diff);
        }
        diff = (float)act.fightAttributes[0].pre_pro - (float)ff.pre_pro;
        if (diff != 0)
        {
            attrs.Add(110023, diff);
        }
        diff = (float)act.fightAttributes[0].suck_blood - (float)ff.suck_blood;
        if (diff != 0)
        {
            attrs.Add(110024, diff);
        }
        diff = (float)act.fightAttributes[0].hp - (float)ff.hp;
        if (diff != 0)
        {
            attrs.Add(110025, diff);
        }
        diff = (float)act.fightAttributes[0].hit_rate - (float)ff.hit_rate;
        if (diff != 0)
        {
            attrs.Add(110035, diff);
        }
        diff = (float)act.fightAttributes[0].healed_rate - (float)ff.healed_rate;
        if (diff != 0)
        {
            attrs.Add(110026, diff);
        }
        diff = (float)act.fightAttributes[0].bleed_rate - (float)ff.bleed_rate;
        if (diff != 0)
        {
            attrs.Add(110027, diff);
        }
        diff = (float)act.fightAttributes[0].mp_recover - (float)ff.mp_recover;
        if (diff != 0)
        {
            attrs.Add(110030, diff);
        }
        diff = (float)act.fightAttributes[0].mp_max - (float)ff.mp_max;
        if (diff != 0)
        {
            attrs.Add(110031, diff);
        }
        diff = (float)act.fightAttributes[0].mp - (float)ff.mp;
        if (diff != 0)
        {
            attrs.Add(110032, diff);
        }
        diff = (float)act.fightAttributes[0].speed - (float)ff.speed;
        if (diff != 0)
        {
            attrs.Add(110014, diff);
        }
        return attrs;
    }

    /// <summary>
    /// Removes decreases. Iterating over a copy avoids changing the dictionary while it is being
    /// enumerated, which would throw.
    /// </summary>
    void FilterAttributes(Dictionary<int, float> attrs)
    {
        foreach (var diff in new List<KeyValuePair<int, float>>(attrs))
        {
            if (diff.Value < 0)
            {
                attrs.Remove(diff.Key);
            }
        }
    }

    /// <summary>
    /// Plays the level-up tween on the skill tab at m_UpEffect unless one is already running. It
    /// waits until the tween ends, or interrupts it if m_bAttrUpdate is cleared meanwhile, then
    /// refreshes the summary.
    /// </summary>
    IEnumerator DisplayAttributeChange(Dictionary<int, float> attrs)
    {
        var ones = new SampleStrFilter("LVUP", false);
        if (m_SkillEffect && !m_bAttrUpdate)
        {
            UpdateSkill();
            m_bAttrUpdate = true;
            m_SkillEffect.transform.position = m_UpEffect.position;
            m_SkillToggle.Selected = true;
            m_SkillEffect.gameObject.SetActive(true);
            m_SkillEffect.Play(ones);
            while (m_SkillEffect.running)
            {
                if (m_bAttrUpdate == false)
                {
                    m_SkillEffect.Interrupt();
                    break;
                }
                else
                {
                    yield return null;
                }
            }
            UpdateSummery();
            m_SkillEffect.gameObject.SetActive(false);
            m_bAttrUpdate = false;
        }
    }

    /// <summary>
    /// Opens the upgrade window in hero level-up mode.
    /// </summary>
    void LevelUp_Click(GameObject button)
    {
        if (IsBusy)
        {
            return;
        }
        UpGradeWindow.currentAttrID = string.Empty;
        UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.HeroUpLv, HeroActor.Id, null,false);
    }

    /// <summary>
    /// Confirmation handler. On event 1 it sends the level-up request if the item count declared in
    /// UIParamsPool is enough, and otherwise shows a message. It returns true for every event.
    /// </summary>
    public bool OnLevelUpConfirm(int evt)
    {
        if (evt == 1)
        {
            int need = (int)UIParamsPool.PUBLIC.GetValue("itemNum");
            int nowhas = (int)UIParamsPool.PUBLIC.GetValue("haveItemNum");
            if (need > nowhas)
            {
                MsgCenter.ShowMessage(5057);
            }
            else
            {
                CSHeroLevelup packet = PacketDistributed.CreatePacket(MessageID.CSHeroLevelup) as CSHeroLevelup;
                packet.uuid = HeroActor.Id;
                MainToolkit.instance.Request(packet, MessageID.SCHeroLevelup, OnLevelUpRet);
            }   
        }
        return true;
    }

    /// <summary>
    /// On success, shows a message and deducts the items locally. It then applies each returned
    /// attribute array, flagging the last one, and recomputes and refreshes. On failure, the code
    /// is shown as a message.
    /// </summary>
    void OnLevelUpRet(int ret, object data)
    {
        if (ret == 0)
        {
            MsgCenter.ShowMessage(35);
            //再次校正魂玉数量
            BagData.theBagData.UseItem(501, null, (int)UIParamsPool.PUBLIC.GetValue("itemNum"),true);

            SCHeroLevelup packet = data as SCHeroLevelup;
            for (int i = 0; i < packet.resultset.AttArray_Count; ++i)
            {
                HeroToolkit.SetHeroAttribute(HeroActor, packet.resultset.GetAttArray(i), i == packet.resultset.AttArray_Count - 1);
            }
            HeroActor.UpdateFightAttribute();
            UpdateSummery();
            UpdateSkill();
            UpdateAttribute();
        }
        else
        {
            MsgCenter.ShowMessage(ret);
        }
    }
    public void UpdateLevelUpInfo()
    {
        UpdateSummery();
        UpdateSkill();
        UpdateAttribute();
    }

    /// <summary>
    /// Blocks equipment level-up once the equipment's level reaches the player's, the same bound
    /// that UpdateEquipment colors green.
    /// </summary>
    void onLevelupEquip(GameObject button)
    {
        if (NewequipData.equipAttr.level >= (int)PlayerManager.GetInstance().m_nLevel)
        {
            MsgCenter.ShowMessage(44);
            return;
        }

        UpGradeWindow.currentAttrID = string.Empty;
        UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Equip, 0, NewequipData, false);
    }

    /// <summary>
    /// Two upgrade error codes block enchanting with their message; otherwise the enchant window
    /// opens for NewequipData.
    /// </summary>
    void onEnchantEquip(GameObject go)
    {
        if (UpGradeWindow.errorCode == 5245 || UpGradeWindow.errorCode == 5244)
        {
            MsgCenter.ShowMessage(UpGradeWindow.errorCode);
            return;
        }
        else {
            UpGradeWindow.currentAttrID = string.Empty;
            UpGradeWindow.ShowUpgradeWindow(UpGradeWindow.ActionType.Enchant, 0, NewequipData, false);
        }
    }

    /// <summary>
    /// The same guarded tween as DisplayAttributeChange, but at a given position and with forward
    /// play.
    /// </summary>
    IEnumerator HeroLevelUp(Vector3 pos)
    {

        SampleStrFilter ones = new SampleStrFilter("LVUP", false);
        if (m_SkillEffect && !m_bAttrUpdate)
        {
            UpdateSkill();
            m_bAttrUpdate = true;
            m_SkillEffect.transform.position = pos;
            m_SkillToggle.Selected = true;
            m_SkillEffect.gameObject.SetActive(true);
            m_SkillEffect.Play(ones, TweenCtrl.PlayMode.Forward);
            while (m_SkillEffect.running)
            {
                if (m_bAttrUpdate == false)
                {
                    m_SkillEffect.Interrupt();
                    break;
                }
                else
                {
                    yield return null;
                }
            }

            UpdateSummery();
            m_SkillEffect.gameObject.SetActive(false);
            m_bAttrUpdate = false;
        }
    }

    /// <summary>
    /// True when input should be ignored: the window is not active, a model swap is running, force
    /// chunks are still in flight, or the skill tree tip is showing.
    /// </summary>
    public bool IsBusy
    {
        get
        {
            if (this.WindowStatement != WindowStatement.active)
            {
                return true;
            }
            if (m_bChangingModel)
            {
                return true;
            }
            if (!m_EquipPushEffect.isComplate)
            {
                return true;
            }
            if (m_HeroSkillTreeV2 && m_HeroSkillTreeV2.isShowTip)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// After two seconds, declares the enchant quality of the slot's item.
    /// </summary>
    IEnumerator ShowEnchantEffect( int pos)
    {
        yield return new WaitForSeconds(2.0f);

        BagData.Item item = HeroActor.equips[pos];
        UIParamsPool.PUBLIC.Declare("enchant_quality", item.equipAttr.quality);
    }

    /// <summary>
    /// Reads JSON messages. A positive "select" queues a tab for Update, and a positive "citta" is
    /// stored in cittaJumpId. Other keys and non-positive values are ignored.
    /// </summary>
    protected override void OnRecievedMsg(string msg)
    {
        JObject r = (JObject)JsonConvert.DeserializeObject(msg);
        if (r == null)
        {
            return;
        }
        JToken t;
        if (r.TryGetValue("select", out t))
        {
            int num = t.ToObject<int>();
            if (num > 0)
            {
                m_bHaveJumpTab = num;
            }
        }
        if (r.TryGetValue("citta", out t))
        {
            int num1 = t.ToObject<int>();
            if (num1 > 0)
            {
                cittaJumpId = num1;
            }
        }
    }

    /// <summary>
    /// Rebuilds the bonus area from clones of m_ExtraTitle and m_ExtraSpr, destroying earlier
    /// clones first. Heroes with a citta list get a title and one icon per citta, labelled blue
    /// when the hero's kung_id holds that id and gray otherwise. Then five resonance rows come from
    /// const entry 350 and HeroExtra, and the parent layout is remapped.
    /// </summary>
    void UpdateExtAttrs()
    {
        m_CittaButtonList.Clear();
        if (m_CittaList != null)
        {
            for (int i = 0; i < m_CittaList.Count; i++)
            {
                GameObject.Destroy(m_CittaList[i]);
            }
        }
        if (m_ExtraList != null)
        {
            for (int i = 0; i < m_ExtraList.Count; i++)
            {
                GameObject.Destroy(m_ExtraList[i]);
            }
        }

        if (HeroActor == null)
        {
            return;
        }
        var cfg = TableManager.GetInstance().GetData<HeroExtra>(HeroActor.Id);
        if (cfg == null)
        {
            return;
        }
        // The resonance level decides which rows below are lit.
        int level = HeroToolkit.LvOfHeroResonate(HeroActor);
        //心法光环
        HeroBase bassCfg = TableManager.GetInstance().GetData<HeroBase>(HeroActor.Id);
        if (!Strings.IsEmpty(bassCfg.citta))
        {
            GameObject extraone = (GameObject)GameObject.Instantiate(m_ExtraTitle.gameObject);
            extraone.name = "B";
            extraone.transform.parent = m_ExtraTitle.transform.parent;
            extraone.transform.localScale = Vector3.one;
            m_ExtraList.Add(extraone);
            UILabel extraRes = extraone.GetComponent<UILabel>();
            extraRes.text = 241209.LookUpDictionary();
            int[] eos = MainToolkit.StringToIntArray(bassCfg.citta, ',', true);
            for (int i = 0; i < eos.Length; i++)
            {
                CittaData data = new CittaData(eos[i], HeroActor.star);
                GameObject extra = (GameObject)GameObject.Instantiate(m_ExtraSpr.gameObject);
                extra.SetActive(true);
                extra.name = "B" + i.ToString();
                extra.transform.parent =m_ExtraSpr.transform.parent;
                extra.transform.localScale = Vector3.one;
                m_CittaList.Add(extra);
                UISprite tempCitta = extra.GetComponent<UISprite>();
                tempCitta.setSprite(data.strCittaIcon);
                UISprite res = extra.FindChildByName("m_ShareBox").GetComponent<UISprite>();
                res.gameObject.SetActive(true);
                res.setSprite(Formatter.ReflectLevelBoxSpr(data.nLevel, false));
                ButtonAgent mbutton = extra.GetComponent<ButtonAgent>();
                m_CittaButtonList.Add(mbutton);
                mbutton.onVoid = onCittaIcon_Click;
                GameObject TempLable = extra.FindChildByName("m_ShareLable");
                TempLable.SetActive(true);
                UILabel lable = TempLable.GetComponent<UILabel>();
                if (lable)
                {
                    bool Have = false;
                    // A hero without kung_id data shows every citta in gray.
                    if (m_Actor.kung_id != null)
                    {
                        for (int j = 0; j < m_Actor.kung_id.Length; j++)
                        {
                            if (m_Actor.kung_id[j] == eos[i])
                            {
                                Have = true;
                            }
                        }
                        if (Have)
                        {
                            lable.text = "[3f6dee]" + data.strName;
                        }
                        else
                        {
                            lable.text = "[737373]" + data.strName;
                        }
                    }
                    else {
                        lable.text = "[737373]" + data.strName;
                    }
                }
            }
        }
        m_ExtraTitle.gameObject.SetActive(true);
        m_ExtraTitle.gameObject.name = "A";
        m_ExtraTitle.text = 240885.LookUpDictionary();
        ConstDefinition TempDef = TableManager.GetInstance().GetData<ConstDefinition>(350);
        string[] splitStr = TempDef.strConfig.Split(',');
        // Row i uses sprite i of the comma list and HeroExtra entries i + 1, so entry 0 is skipped
        // and the list needs at least five sprites. Row i is lit when the level is at least i + 2:
        // at level 3, rows 0 and 1 are lit and rows 2 to 4 are gray.
        for (int i = 0; i < 5; i++)
        {
            GameObject extra = (GameObject)GameObject.Instantiate(m_ExtraSpr.gameObject);
            extra.SetActive(true);
            extra.name = "A" + i.ToString();
            extra.transform.parent =m_ExtraSpr.gameObject.transform.parent;
            extra.transform.localScale = Vector3.one;
            m_CittaList.Add(extra);
            UISprite tempExtra = extra.GetComponent<UISprite>();
            tempExtra.setSprite(splitStr[i]);
            GameObject TempLable = extra.FindChildByName("m_ShareLable");
            TempLable.SetActive(true);
            UILabel lable = TempLable.GetComponent<UILabel>();
            lable.text = string.Format("[{0}]{1} +{2}[-]", level < i + 2 ? "737373" : "3f6dee", cfg.unlock_desc[i + 1].LookUpDictionary(), cfg.unlock_value[i + 1]);
        }
        FlowChildrenTrans flow = m_ExtraTitle.transform.parent.GetComponent<FlowChildrenTrans>();
        if (flow)
            flow.Remap();
    }

    /// <summary>
    /// Opens the reward info for the tapped citta. Buttons were added in citta-list order, so
    /// button i pairs with citta id i.
    /// </summary>
    void onCittaIcon_Click(GameObject mTouch)
    {
        string citta = TableManager.GetInstance().GetData<HeroBase>(m_Actor.Id).citta;
        if (Strings.IsEmpty(citta))
        {
            LogManager.GetInstance().LogError("错误：当前版本该英雄没有心法");
        }
        else
        {
            int[] eos = MainToolkit.StringToIntArray(citta, ',', true);
            for (int i = 0; i < m_CittaButtonList.Count; i++)
            {
                if (m_CittaButtonList[i] == null)
                {
                    continue;
                }
                if (mTouch.transform == m_CittaButtonList[i].gameObject.transform)
                {
                    RewardInfoWindow.m_Citta = new CittaData(eos[i], m_Actor.star);
                    CurrentWindow.JumpToWindow("RewardInfoWindow", JumpType.forward, null, mTouch);
                }
            }
        }
    }

}
