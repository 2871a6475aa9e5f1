/*
 * Holds one hero's or pet's battle data (identity, level, quality, experience, worn equipment,
 * skills and talents) and recomputes its fight attributes from table rows and live game state.
 * UpdateFightAttribute drives the pipeline. Slot 1 gets base stats from level, growth and quality
 * scales. Slot 2 gets equipment, set, star map, citta, artifact and dye bonuses. Slot 3 gets
 * passive skill, social and dynamic artifact buffs, and slot 0 receives their sum before
 * mode-specific multipliers run. Skill slots are filled by ResetHeroSkills or ResetTalentSkill
 * into two parallel rows, after which InitUsedTriggers rebuilds the trigger lists, and notifying
 * setters push changes to HeroManager and listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix.Common;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using Sociaty = ElviTix.Sociaty;

/// <summary>
/// notify(code, null) calls below pass numeric codes: 0 after UpdateInfo, 1 on an experience
/// change, 2 on a level change, 110034 after InitHpMpInfo, and EVENT_SKILL_USED on writes to
/// IsSkillUsed. The many one-line properties are alternate names over the same few fields, so a
/// write through one is seen through all of them.
/// </summary>
public class ActorData : IData {
    #region Constant Define

    public const int EVENT_SKILL_INFO = 102;
    /// <summary>
    /// Sent by the IsSkillUsed setter on every write, even when the assigned value equals the old
    /// one.
    /// </summary>
    public const int EVENT_SKILL_USED = 101;

    #endregion

    #region Fight Attribute

    /// <summary>
    /// Value type: reading an element out of mFightAttribute, or through a property, yields a copy,
    /// while mFightAttribute[i].field += x on the array element changes the stored slot in place.
    /// The long property lists below are alternate names over the same fields, one group per
    /// caller; each alias reads and writes the field in its body, whatever its own name suggests.
    /// </summary>
    public struct FightAttribute {
        /// <summary>
        /// Returns a set with every field built as MyFloat 0 except m_ChargeRatio, built as 1. A
        /// freshly allocated array element is not initialised this way, so slots created with new
        /// FightAttribute[n] hold only the struct default until CleanFightAttribute or a builder
        /// writes them.
        /// </summary>
        public static FightAttribute Default() {
            FightAttribute att;

            att.cri_hurt = new MyFloat(0);
            att.cri_pro = new MyFloat(0);
            att.normal_skill_pro = new MyFloat(0);
            att.finish_skill_pro = new MyFloat(0);
            att.penetrate = new MyFloat(0);
            att.anti_penetrate = new MyFloat(0);
            att.parry_number = new MyFloat(0);
            att.parry_pro = new MyFloat(0);
            att.miss_pro = new MyFloat(0);
            att.pre_pro = new MyFloat(0);
            att.hitrate_pro = new MyFloat(0);
            att.patt = new MyFloat(0);
            att.matt = new MyFloat(0);
            att.att_light = new MyFloat(0);
            att.att_fire = new MyFloat(0);
            att.att_nature = new MyFloat(0);
            att.att_dark = new MyFloat(0);
            att.att_ice = new MyFloat(0);
            att.pdef = new MyFloat(0);
            att.mdef = new MyFloat(0);
            att.def_light = new MyFloat(0);
            att.def_fire = new MyFloat(0);
            att.def_nature = new MyFloat(0);
            att.def_dark = new MyFloat(0);
            att.def_ice = new MyFloat(0);
            att.hp = new MyFloat(0);
            att.max_mp = new MyFloat(0);
            att.quick_factor = new MyFloat(0);
            att.mp = new MyFloat(0);
            att.health = new MyFloat(0);
            att.blood = new MyFloat(0);
            att.mp_recover = new MyFloat(0);
            att.mp_save = new MyFloat(0);
            att.quick = new MyFloat(0);
            att.pro_hurt = new MyFloat(0);
            att.parry_def_percent = new MyFloat(0);
            att.toughness_up = new MyFloat(0);
            att.mControlRate = new MyFloat(0);
            att.extra1 = new MyFloat(0);
            att.extra2 = new MyFloat(0);
            att.m_GodAdd = new MyFloat(0);
            att.m_HurtRatioAdd = new MyFloat(0);
            att.m_DizzyDefenceAdd = new MyFloat(0);
            att.m_WeightAdd = new MyFloat(0);
            att.m_BuildinCDAdd = new MyFloat(0);
            att.m_DizzyReduceValue = new MyFloat(0);
            att.m_IgnoreDamageValue = new MyFloat(0);
            att.m_CannotDizzy = new MyFloat(0);
            att.m_DizzyAdd = new MyFloat(0);
            att.m_WeightChangeAdd = new MyFloat(0);
            att.m_CritRatioAdd = new MyFloat(0);
            att.m_ChargeRatio = new MyFloat(1);
            att.m_GodForceAdd = new MyFloat(0);
            att.m_FollowSpeedAdd = new MyFloat(0);
            // One chained assignment gives weaponMin, weaponMax, magicMin and magicMax the same
            // MyFloat value, zero.
            att.weaponMin = att.weaponMax = att.magicMin = att.magicMax = new MyFloat(0);

            return att;
        }

        /// <summary>
        /// Copies every field, including the buff-only ones and the weapon and magic ranges,
        /// written out field by field; the result equals what plain struct assignment gives.
        /// </summary>
        public FightAttribute Copy() {
            FightAttribute att;

            att.cri_hurt = cri_hurt;
            att.cri_pro = cri_pro;
            att.normal_skill_pro = normal_skill_pro;
            att.finish_skill_pro = finish_skill_pro;
            att.penetrate = penetrate;
            att.anti_penetrate = anti_penetrate;
            att.parry_number = parry_number;
            att.parry_pro = parry_pro;
            att.miss_pro = miss_pro;
            att.pre_pro = pre_pro;
            att.hitrate_pro = hitrate_pro;
            att.patt = patt;
            att.matt = matt;
            att.att_light = att_light;
            att.att_fire = att_fire;
            att.att_nature = att_nature;
            att.att_dark = att_dark;
            att.att_ice = att_ice;
            att.pdef = pdef;
            att.mdef = mdef;
            att.def_light = def_light;
            att.def_fire = def_fire;
            att.def_nature = def_nature;
            att.def_dark = def_dark;
            att.def_ice = def_ice;
            att.hp = hp;
            att.max_mp = max_mp;
            att.quick_factor = quick_factor;
            att.mp = mp;
            att.health = health;
            att.blood = blood;
            att.mp_recover = mp_recover;
            att.mp_save = mp_save;
            att.quick = quick;
            att.pro_hurt = pro_hurt;
            att.parry_def_percent = parry_def_percent;
            att.toughness_up = toughness_up;
            att.mControlRate = mControlRate;
            att.extra1 = extra1;
            att.extra2 = extra2;
            att.m_GodAdd = m_GodAdd;
            att.m_HurtRatioAdd = m_HurtRatioAdd;
            att.m_DizzyDefenceAdd = m_DizzyDefenceAdd;
            att.m_WeightAdd = m_WeightAdd;
            att.m_BuildinCDAdd = m_BuildinCDAdd;
            att.m_DizzyReduceValue = m_DizzyReduceValue;
            att.m_IgnoreDamageValue = m_IgnoreDamageValue;
            att.m_CannotDizzy = m_CannotDizzy;
            att.m_DizzyAdd = m_DizzyAdd;
            att.m_WeightChangeAdd = m_WeightChangeAdd;
            att.m_CritRatioAdd = m_CritRatioAdd;
            att.m_ChargeRatio = m_ChargeRatio;
            att.m_GodForceAdd = m_GodForceAdd;
            att.m_FollowSpeedAdd = m_FollowSpeedAdd;
            att.weaponMin = weaponMin;
            att.weaponMax = weaponMax;
            att.magicMin = magicMin;
            att.magicMax = magicMax;

            return att;
        }

        public MyFloat cri_hurt                 /**/;    // 暴击伤害加成
        public MyFloat cri_pro                  /**/;    // 暴击概率
        public MyFloat normal_skill_pro         /**/;    // 一般技能威力
        public MyFloat finish_skill_pro         /**/;    // 招式技能威力
        public MyFloat penetrate                /**/;    // 法术穿透
        public MyFloat anti_penetrate           /**/;    // 节省灵蕴/反穿透
        public MyFloat parry_number             /**/;    // 格挡数值
        public MyFloat parry_pro                /**/;    // 格挡概率
        public MyFloat miss_pro                 /**/;    // 闪避率
        public MyFloat pre_pro                  /**/;    // 精准
        public MyFloat hitrate_pro              /**/;    // 命中率
        public MyFloat patt                     /**/;    // 物攻
        public MyFloat matt                     /**/;    // 法伤
        public MyFloat att_light                /**/;    // 光神属性攻击
        public MyFloat att_fire                 /**/;    // 火神属性攻击
        public MyFloat att_nature               /**/;    // 自然属性攻击
        public MyFloat att_dark                 /**/;    // 暗神属性攻击
        public MyFloat att_ice                  /**/;    // 冰神属性攻击
        public MyFloat pdef                     /**/;    // 物防
        public MyFloat mdef                     /**/;    // 法防
        public MyFloat def_light                /**/;    // 光神属性攻击防御
        public MyFloat def_fire                 /**/;    // 火神属性攻击防御
        public MyFloat def_nature               /**/;    // 自然属性攻击防御
        public MyFloat def_dark                 /**/;    // 暗神属性攻击防御
        public MyFloat def_ice                  /**/;    // 冰神属性攻击防御
        public MyFloat hp                       /**/;    // 生命
        public MyFloat max_mp                   /**/;    // 灵蕴上限
        public MyFloat quick_factor             /**/;    // 攻速系数
        public MyFloat mp                       /**/;    // 初始灵蕴值
        public MyFloat health                   /**/;    // 被治疗效果
        public MyFloat blood                    /**/;    // 吸血效果
        public MyFloat mp_recover               /**/;    // 回灵效果
        public MyFloat mp_save                  /**/;    // 节省灵蕴
        public MyFloat quick                    /**/;    // 攻速
        public MyFloat pro_hurt                 /**/;    // 增减伤害百分比
        public MyFloat parry_def_percent        /**/;    // 格挡减伤百分比 (110047)
        public MyFloat toughness_up             /**/;    // 韧性加成 (110048)
        public MyFloat mControlRate             /**/;    // 控制率
        public MyFloat extra1                   /**/;
        public MyFloat extra2                   /**/;
        // buff 属性 (AttributeBuff) 中没有对应英雄属性的项
        public MyFloat m_GodAdd                 /**/;
        /// <summary>
        /// These buff-only fields, like extra1, extra2, the weapon and magic ranges,
        /// parry_def_percent, toughness_up and mControlRate, are neither zeroed by
        /// CleanFightAttribute nor summed into slot 0 by UpdateFightAttribute, so whatever is
        /// written to them stays in that slot until overwritten.
        /// </summary>
        public MyFloat m_HurtRatioAdd           /**/;
        public MyFloat m_DizzyDefenceAdd        /**/;
        public MyFloat m_WeightAdd              /**/;
        public MyFloat m_BuildinCDAdd           /**/;
        public MyFloat m_DizzyReduceValue       /**/;
        public MyFloat m_IgnoreDamageValue      /**/;
        public MyFloat m_CannotDizzy            /**/;
        public MyFloat m_DizzyAdd               /**/;
        public MyFloat m_WeightChangeAdd        /**/;
        public MyFloat m_CritRatioAdd           /**/;
        public MyFloat m_ChargeRatio            /**/;
        public MyFloat m_GodForceAdd            /**/;
        public MyFloat m_FollowSpeedAdd         /**/;
        // A pet (PetDummy) sums its heroes' weapon and magic ranges into these.
        public MyFloat weaponMin, weaponMax, magicMin, magicMax;
        /// <summary>
        /// maxMp is another name for max_mp, outside the caller groups below.
        /// </summary>
        public MyFloat maxMp { get { return max_mp; } set { max_mp = value; } }


        // 伤害计算 (SkillManager.CalculateBaseHurt) 的名字: 类型1物理, 2..6 法术加火/光/自然/暗/冰
        public MyFloat mCrtAttack { get { return patt; } set { patt = value; } }
        /// <summary>
        /// Each name here maps to the field in its body: mPhysicsAttack is matt, mMagicAttack is
        /// att_fire, mMixedAttack is att_light, mRealAttack is att_nature, mDefaultAttack is
        /// att_dark and mExtraAttack is att_ice, each with its matching defense. Go by the body,
        /// not the name.
        /// </summary>
        public MyFloat mCrtDefence { get { return pdef; } set { pdef = value; } }
        public MyFloat mPhysicsAttack { get { return matt; } set { matt = value; } }
        public MyFloat mPhysicsDefence { get { return mdef; } set { mdef = value; } }
        public MyFloat mMagicAttack { get { return att_fire; } set { att_fire = value; } }
        public MyFloat mMagicDefence { get { return def_fire; } set { def_fire = value; } }
        public MyFloat mMixedAttack { get { return att_light; } set { att_light = value; } }
        public MyFloat mMixedDefence { get { return def_light; } set { def_light = value; } }
        public MyFloat mRealAttack { get { return att_nature; } set { att_nature = value; } }
        public MyFloat mRealDefence { get { return def_nature; } set { def_nature = value; } }
        public MyFloat mDefaultAttack { get { return att_dark; } set { att_dark = value; } }
        public MyFloat mDefaultDefence { get { return def_dark; } set { def_dark = value; } }
        public MyFloat mExtraAttack { get { return att_ice; } set { att_ice = value; } }
        public MyFloat mExtraDefence { get { return def_ice; } set { def_ice = value; } }
        public MyFloat mIgnoreDefence { get { return penetrate; } set { penetrate = value; } }
        /// <summary>
        /// mCurHp and the five max-HP names all read the same hp field, so in this struct current
        /// and maximum HP are one value; the HP that changes during battle lives separately in
        /// m_nHP through GetHp, SetHp and SimpleChangeHp.
        /// </summary>
        public MyFloat mCurHp { get { return hp; } set { hp = value; } }
        public MyFloat qwMaxHp { get { return hp; } set { hp = value; } }
        public MyFloat totalHp { get { return hp; } set { hp = value; } }
        public MyFloat maxHp { get { return hp; } set { hp = value; } }
        public MyFloat maxHP { get { return hp; } set { hp = value; } }
        public MyFloat attackSpeed { get { return quick; } set { quick = value; } }
        public MyFloat ATK { get { return patt; } set { patt = value; } }
        // 持续伤害 buff (TimeTriggerBuff) 的名字
        public MyFloat Hp { get { return hp; } set { hp = value; } }
        /// <summary>
        /// For the damage-over-time names Pwr is matt and Mrv is patt, and the five short names
        /// after them follow the att_light, att_fire, att_nature, att_dark, att_ice order.
        /// </summary>
        public MyFloat Pwr { get { return matt; } set { matt = value; } }
        public MyFloat Mrv { get { return patt; } set { patt = value; } }
        public MyFloat Wpk { get { return att_light; } set { att_light = value; } }
        public MyFloat Spk { get { return att_fire; } set { att_fire = value; } }
        public MyFloat Wrd { get { return att_nature; } set { att_nature = value; } }
        public MyFloat Wak { get { return att_dark; } set { att_dark = value; } }
        public MyFloat Sak { get { return att_ice; } set { att_ice = value; } }
        public MyFloat mTerminalAtk { get { return finish_skill_pro; } set { finish_skill_pro = value; } }
        public MyFloat mNormalAtk { get { return normal_skill_pro; } set { normal_skill_pro = value; } }

        // buff 属性 (AttributeBuff) 的名字
        public MyFloat m_HpMax { get { return hp; } set { hp = value; } }
        /// <summary>
        /// In the AttributeBuff group m_AttackAdd and m_DefenceAdd reach only the physical pair
        /// patt and pdef, m_CriticalEvadeAdd writes anti_penetrate, m_PenetrateDefence writes
        /// penetrate and m_RecoverHpChange writes health.
        /// </summary>
        public MyFloat m_AttackAdd { get { return patt; } set { patt = value; } }
        public MyFloat m_DefenceAdd { get { return pdef; } set { pdef = value; } }
        public MyFloat m_AttackSpeed { get { return quick; } set { quick = value; } }
        public MyFloat m_CriticalAdd { get { return cri_pro; } set { cri_pro = value; } }
        public MyFloat m_CriticalEvadeAdd { get { return anti_penetrate; } set { anti_penetrate = value; } }
        public MyFloat m_EvadeAdd { get { return miss_pro; } set { miss_pro = value; } }
        public MyFloat m_DamageRatioAdd { get { return pro_hurt; } set { pro_hurt = value; } }
        public MyFloat m_CriticalValue { get { return cri_hurt; } set { cri_hurt = value; } }
        public MyFloat m_FireDefence { get { return def_fire; } set { def_fire = value; } }
        public MyFloat m_PenetrateDefence { get { return penetrate; } set { penetrate = value; } }
        public MyFloat m_NormalRate { get { return normal_skill_pro; } set { normal_skill_pro = value; } }
        public MyFloat m_RecoverHpChange { get { return health; } set { health = value; } }


        // 装备属性面板 (BagData.Item.fightAttribute) 的名字, 按属性编号 1100xx
        public MyFloat critHurt { get { return cri_hurt; } set { cri_hurt = value; } }
        public MyFloat critRate { get { return cri_pro; } set { cri_pro = value; } }
        public MyFloat attribute05 { get { return normal_skill_pro; } set { normal_skill_pro = value; } }
        public MyFloat attribute06 { get { return finish_skill_pro; } set { finish_skill_pro = value; } }
        public MyFloat hurtBoost { get { return penetrate; } set { penetrate = value; } }
        public MyFloat toughness { get { return anti_penetrate; } set { anti_penetrate = value; } }
        public MyFloat parryValue { get { return parry_number; } set { parry_number = value; } }
        public MyFloat parryRate { get { return parry_pro; } set { parry_pro = value; } }
        public MyFloat missRate { get { return miss_pro; } set { miss_pro = value; } }
        public MyFloat quickScale { get { return quick; } set { quick = value; } }
        /// <summary>
        /// attribute47 and attribute48 are the only equipment-panel names that reach
        /// parry_def_percent and toughness_up.
        /// </summary>
        public MyFloat attribute47 { get { return parry_def_percent; } set { parry_def_percent = value; } }
        public MyFloat attribute48 { get { return toughness_up; } set { toughness_up = value; } }
        /// <summary>
        /// attackMin and attackMax are patt and matt, and defenseMin and defenseMax below are pdef
        /// and mdef; they are two separate stats, not the ends of one range.
        /// </summary>
        public MyFloat attackMin { get { return patt; } set { patt = value; } }
        public MyFloat attackMax { get { return matt; } set { matt = value; } }
        public MyFloat attribute15 { get { return att_light; } set { att_light = value; } }
        public MyFloat attribute16 { get { return att_fire; } set { att_fire = value; } }
        public MyFloat attribute17 { get { return att_nature; } set { att_nature = value; } }
        public MyFloat attribute18 { get { return att_dark; } set { att_dark = value; } }
        public MyFloat attribute19 { get { return att_ice; } set { att_ice = value; } }
        public MyFloat defenseMin { get { return pdef; } set { pdef = value; } }
        public MyFloat defenseMax { get { return mdef; } set { mdef = value; } }
        public MyFloat attribute20 { get { return def_light; } set { def_light = value; } }
        public MyFloat attribute21 { get { return def_fire; } set { def_fire = value; } }
        public MyFloat attribute22 { get { return def_nature; } set { def_nature = value; } }
        public MyFloat attribute23 { get { return def_dark; } set { def_dark = value; } }
        public MyFloat attribute24 { get { return def_ice; } set { def_ice = value; } }
        public MyFloat attribute32 { get { return mp; } set { mp = value; } }
        public MyFloat healScale { get { return health; } set { health = value; } }
        public MyFloat bloodSuck { get { return blood; } set { blood = value; } }
        public MyFloat mpRecover { get { return mp_recover; } set { mp_recover = value; } }
        public MyFloat attribute31 { get { return mp_save; } set { mp_save = value; } }
        public MyFloat attribute35 { get { return max_mp; } set { max_mp = value; } }

        // 英雄属性变化 (HeroDetailWindow.CompareAttributeChange) 的名字, 按属性编号 1100xx
        public MyFloat seckill_hurt { get { return cri_hurt; } set { cri_hurt = value; } }
        /// <summary>
        /// In this group names and fields diverge most: parry_def through def_up write the five
        /// element attacks, all_addition writes def_nature, suck_blood writes def_ice, hit_rate
        /// writes max_mp and mp_max writes mp_save.
        /// </summary>
        public MyFloat seckill_rate { get { return cri_pro; } set { cri_pro = value; } }
        public MyFloat w_effect { get { return normal_skill_pro; } set { normal_skill_pro = value; } }
        public MyFloat p_effect { get { return finish_skill_pro; } set { finish_skill_pro = value; } }
        public MyFloat hurt_boost { get { return penetrate; } set { penetrate = value; } }
        public MyFloat parry_val { get { return parry_number; } set { parry_number = value; } }
        public MyFloat parry_rate { get { return parry_pro; } set { parry_pro = value; } }
        public MyFloat miss_rate { get { return miss_pro; } set { miss_pro = value; } }
        public MyFloat attack { get { return patt; } set { patt = value; } }
        public MyFloat aspell { get { return matt; } set { matt = value; } }
        public MyFloat parry_def { get { return att_light; } set { att_light = value; } }
        public MyFloat hp_up { get { return att_fire; } set { att_fire = value; } }
        public MyFloat quik_up { get { return att_nature; } set { att_nature = value; } }
        public MyFloat att_up { get { return att_dark; } set { att_dark = value; } }
        public MyFloat def_up { get { return att_ice; } set { att_ice = value; } }
        public MyFloat defence { get { return pdef; } set { pdef = value; } }
        public MyFloat defence_magic { get { return mdef; } set { mdef = value; } }
        public MyFloat all_addition { get { return def_nature; } set { def_nature = value; } }
        public MyFloat suck_blood { get { return def_ice; } set { def_ice = value; } }
        public MyFloat hit_rate { get { return max_mp; } set { max_mp = value; } }
        public MyFloat healed_rate { get { return health; } set { health = value; } }
        public MyFloat bleed_rate { get { return blood; } set { blood = value; } }
        public MyFloat mp_max { get { return mp_save; } set { mp_save = value; } }
        public MyFloat speed { get { return quick; } set { quick = value; } }

        // 升阶属性比较 (UpGradeCompose) 的名字
        public MyFloat mAttackSpeed { get { return quick; } set { quick = value; } }
        /// <summary>
        /// mHitRate is the only name in these groups for hitrate_pro; the rest repeat fields
        /// already named above.
        /// </summary>
        public MyFloat mHitRate { get { return hitrate_pro; } set { hitrate_pro = value; } }
        public MyFloat mCirt { get { return cri_pro; } set { cri_pro = value; } }
        public MyFloat mEvadeRate { get { return miss_pro; } set { miss_pro = value; } }
        public MyFloat mParryRate { get { return parry_pro; } set { parry_pro = value; } }
        public MyFloat mDefense { get { return pdef; } set { pdef = value; } }
        public MyFloat mMaxHP { get { return hp; } set { hp = value; } }
    }

    #endregion

    #region Member Variable

    /// <summary>
    /// Hero table id. It keys the HeroBase and HeroExtra rows, is compared with the grave boss hero
    /// id, and is the base of talent row ids (id * 100 + talent index).
    /// </summary>
    int m_nBaseID;                                          //! ID

    /// <summary>
    /// Hero level, starting at 1. UpdateBaseAttribute multiplies growth by it and SumEquipAttr2
    /// divides by it, so it must be at least 1 whenever attributes are recomputed.
    /// </summary>
    MyInt m_nLevel = (MyInt)1;                              //! 等级
    /// <summary>
    /// Filled by HeroToolkit.DecodeCitta in UpdateInfo; UpdateCittaProperty grows each entry for
    /// the job and adds it to slot 2. Null means there are no entries to add.
    /// </summary>
    public HeroAttValue[] mHeroPropertyValues;         // 灵格魂术属性

    /// <summary>
    /// Written through mnExpNum so that changes raise notifications.
    /// </summary>
    int m_expNum = 0;                                       //! 当前经验
    /// <summary>
    /// Key of the TableStarMap row whose stats UpdateEquipAttribute adds to slot 2; when no row
    /// exists there is no bonus.
    /// </summary>
    int m_nStarLevel = 0;                                   //! 星命等级

    /// <summary>
    /// Set from HeroBase.typeid in the hero constructor. Its integer value also picks the HeroGrow
    /// row in GetGrowAttributeValue and the bit in class_equip_affinity, matching the row
    /// UpdateBaseAttribute looks up by typeid as long as the job is not reassigned.
    /// </summary>
    public JobType m_jobType = JobType.Strength;                   //! 职业类型
    /// <summary>
    /// Bit flags: AddType ORs more in and IsType tests for any shared bit; Friend, Enemy,
    /// DisableArtifact and DisableSocial gate parts of the attribute pipeline.
    /// </summary>
    ActorType m_eType = ActorType.None;                     //! 角色类型

    /// <summary>
    /// Quality id, starting at 1. Write it through mnQualityLevel, which also reloads the six
    /// quality scales; assigning this field directly leaves the scales as they were.
    /// </summary>
    int m_qualityID = 1;                                    //! 品阶
    public string m_Name = string.Empty;                           //! 名称

    //----------- table data ------------
    HeroBase m_HeroData;                                    //! 表数据
    /// <summary>
    /// Loaded from HeroBase.modelid in the hero constructor; the pet constructor leaves it unset.
    /// </summary>
    HeroModel m_ModelData;                                  //! 模型表数据
    //-----------------------------------
    int[] m_nTalentLevelList;                               //! 所有天赋等级

    /// <summary>
    /// Index 0 scales patt and matt, 1 scales pdef and mdef and 2 scales hp in
    /// UpdateFightAttributeFactor; a coefficient of 1 leaves the stat unchanged.
    /// </summary>
    public float[] m_gainAppendCoefficients = new float[]{1f, 1f, 1f}; // 战斗力每项系数
    /// <summary>
    /// Passive skills rebuilt by ResetHeroSkills or ResetTalentSkill; UpdateSkillAttribute reads
    /// their buff ids into slot 3.
    /// </summary>
    public List<SkillInfo> m_HeroSkillList = new List<SkillInfo>();     // 英雄被动技能
    /// <summary>
    /// Two rows of per-slot skills indexed by the SkillManager slot constants. Each filling step
    /// sets row 0 and row 1 together from index 0 and index 1 of a table id pair, parsed with
    /// ParseEvents(0) and ParseEvents(1).
    /// </summary>
    SkillInfo[][] m_SkillInfos = new SkillInfo[2][];                    // 英雄技能Table数据[0-技能,1-效果]

    /// <summary>
    /// Row 0 and row 1 come from HeroBase.skilllooparray and skilllooparray2 in InitSkillLoop.
    /// </summary>
    public int[][] m_SkillLoops = new int[2][];                         // 技能表每回合使用技能，轮回使用
    /// <summary>
    /// InitUsedTriggers rebuilds both lists; m_UsedTriggers holds every trigger in m_skillTriggers
    /// plus the transform skill's trigger.
    /// </summary>
    public List<int> m_UsedTriggers = new List<int>();                  // 使用过的英雄技能触发时间
    public List<int> m_skillTriggers = new List<int>();                 // 英雄技能触发时间


    /// <summary>
    /// Index 0 is the physical entry and 1 to 5 combine mdef with the fire, light, nature, dark and
    /// ice defenses; ResetMinDefend fills it from slot 0.
    /// </summary>
    public float[] m_minDefend = new float[6];                          // 最低减伤
    /// <summary>
    /// Returns the same array as m_minDefend, not a copy, so writes through it change m_minDefend.
    /// </summary>
    public float[] m_baseHurt { get { return m_minDefend; } }


    /// <summary>
    /// Set by UpdateEquipmentSet: the set id worn on two or more pieces (0 when none) and how many
    /// pieces carry it.
    /// </summary>
    public int mEquipSetId;
    public int mEquipSetCount;
    /// <summary>
    /// Affix model of the first worn piece of the set; UpdateEquipmentSetAttribute reads its
    /// quality and first limit.
    /// </summary>
    public int mAffixID;
    /// <summary>
    /// int.MaxValue means no set piece has been seen; UpdateEquipmentSet lowers it to the lowest
    /// stage among the set's pieces, and set bonuses are valued at that stage.
    /// </summary>
    public int mEquipSetSlotStep = 2147483647;
    /// <summary>
    /// Set bonuses keyed by attribute type id, rebuilt by UpdateEquipmentSetAttribute and added
    /// once per sum by SumEquipAttr1 and SumEquipAttr2.
    /// </summary>
    public Dictionary<int, BagData.EquipAttributeValue> mEquipStaticAttrDict = new Dictionary<int, BagData.EquipAttributeValue>();

    /// <summary>
    /// Both are written through out parameters by HeroToolkit.DecodeCitta in UpdateInfo; a current
    /// level above 0 makes mTransformLvRange return data.
    /// </summary>
    public MyInt m_HeroCitta = (MyInt)(0);                  // 最大觉醒等级
    public MyInt m_HeroCittaLv = (MyInt)(0);                // 当前觉醒等级
    /// <summary>
    /// ref returns let callers assign into the field itself, so heroCitta = x changes m_HeroCitta;
    /// cittaLevel below returns a plain value instead.
    /// </summary>
    public ref MyInt heroCitta { get { return ref m_HeroCitta; } }
    public ref MyInt heroCittaLv { get { return ref m_HeroCittaLv; } }
    public ref HeroAttValue[] heroPropertyValues { get { return ref mHeroPropertyValues; } }
    public MyInt cittaLevel { get { return m_HeroCittaLv; } }
    /// <summary>
    /// Three body slots; slot i corresponds to GameDefines.BodyType value i + 1 in GetEquipSlots,
    /// and a null entry is an empty slot.
    /// </summary>
    private BagData.Item[] equipsInBody = new BagData.Item[3];
    public BagData.Item[] EquipsInBody {
        // Recreates an empty three-slot array if the field was set to null, so callers always get
        // an array; the private helpers read equipsInBody directly and skip this check.
        get {
            if (equipsInBody == null) {
                equipsInBody = new BagData.Item[3];
            }

            return equipsInBody;
        }
    }
    public BagData.Item[] equips { get { return EquipsInBody; } }
    public BagData.Item[] m_item { get { return EquipsInBody; } }
    public BagData.Item[] equipments { get { return EquipsInBody; } }
    public BagData.Item[] equipLst { get { return EquipsInBody; } }
    public BagData.Item[] m_BodyEquip { get { return EquipsInBody; } }
    public BagData.Item[] mHoldEquipArr { get { return EquipsInBody; } }
    public BagData.Item[] _equip { get { return EquipsInBody; } }
    public BagData.Item[] m_equip { get { return EquipsInBody; } }
    public BagData.Item[] equipList { get { return EquipsInBody; } }
    public BagData.Item[] mEquipments { get { return EquipsInBody; } }
    public BagData.Item[] Equipment { get { return EquipsInBody; } }
    public BagData.Item[] equipAttributes { get { return EquipsInBody; } }

    /// <summary>
    /// Counts by XOR: with isEmpty false a filled slot (true ^ false) counts, with isEmpty true an
    /// empty slot (false ^ true) counts. Example: slots [item, null, item] give 2 for false and 1
    /// for true.
    /// </summary>
    public int CountEquipmentSlots(bool isEmpty) {
        int count = 0;
        for (int i = 0; i < equipsInBody.Length; i++) {
            if ((null != equipsInBody[i]) ^ isEmpty) {
                count++;
            }
        }

        return count;
    }

    public BagData.Item[] SnapEquipmentSlots {
        get {
            // Copies the three slot entries into a fresh array, so reassigning a slot in the
            // snapshot leaves the worn set unchanged.
            BagData.Item[] equips = new BagData.Item[3];
            for (int i = 0; i < EquipsInBody.Length; i++) {
                equips[i] = EquipsInBody[i];
            }
            return equips;
        }
    }
    public BagData.Item[] copyEquips { get { return SnapEquipmentSlots; } }
    public BagData.Item[] m_EquipSlots { get { return SnapEquipmentSlots; } }

    // ! 战力属性值比较
    public FightAttribute[] mFightAttribute;
    /// <summary>
    /// Every name in this block returns the same array. For a hero it has four slots: 0 the total,
    /// 1 base stats, 2 equipment, star map, citta, artifact and dye bonuses, 3 skill and buff
    /// bonuses; the pet constructor makes only slot 0.
    /// </summary>
    public FightAttribute[] m_FightAttribute { get { return mFightAttribute; } }
    public FightAttribute[] fightAttributes { get { return mFightAttribute; } }
    public FightAttribute[] mStat { get { return mFightAttribute; } }
    public FightAttribute[] mFightAttributeList { get { return mFightAttribute; } }
    public FightAttribute[] m_propertyArray { get { return mFightAttribute; } }
    public FightAttribute[] mProperties { get { return mFightAttribute; } }
    public FightAttribute[] ActorProperties { get { return mFightAttribute; } }
    public FightAttribute[] m_heroInfos { get { return mFightAttribute; } }
    public FightAttribute[] fightingAttribute { get { return mFightAttribute; } }
    public FightAttribute[] m_FightAttributes { get { return mFightAttribute; } }
    public FightAttribute[] _iLevelAttrs { get { return mFightAttribute; } }
    public FightAttribute[] m_arrHero { get { return mFightAttribute; } }
    public FightAttribute[] actorAttrs { get { return mFightAttribute; } }
    public FightAttribute[] ValueList { get { return mFightAttribute; } }
    public FightAttribute[] mActorBaseData { get { return mFightAttribute; } }
    // Slot 0, the total, under the names callers use for one set of attributes.
    public FightAttribute attribute { get { return mFightAttribute[0]; } }
    /// <summary>
    /// Like attribute above, returns a copy of the slot 0 struct, so setting a field on the result
    /// leaves mFightAttribute[0] unchanged; read it after UpdateFightAttribute to get the current
    /// total.
    /// </summary>
    public FightAttribute attrs { get { return mFightAttribute[0]; } }
    //! 战力是否需要重新计算
    float m_force = 0f;
    bool mbInFixHp = false;
    bool mbInFixAtt = false;
    /// <summary>
    /// When true, UpdateFightAttribute scales attack, defense and hp of every slot by the arena
    /// strong-debuff factors.
    /// </summary>
    public bool mbInStrongDebuff = false;                   //! 强兵弱印

    //! 品阶属性加成
    float mAddtionAttScale = 1;
    /// <summary>
    /// These six scales start at 1 and are overwritten by the mnQualityLevel setter only when a
    /// HeroQuality row exists. The att, def, hp, heal and blood scales feed UpdateBaseAttribute;
    /// the force scale appears in GetBaseInfoStr.
    /// </summary>
    float mAddtionDefScale = 1;
    float mAddtionHpScale = 1;
    float mAddtionHealScale = 1;
    float mAddtionBloodScale = 1;
    float mAddtionForceScale = 1;

    //! 染色槽位信息 */
    public List<GameDefines.BodyType> GetEquipSlots(bool isEmpty) {
        // Same XOR filter as CountEquipmentSlots, but returns body types: slot index i maps to
        // (BodyType)(i + 1). Example: [item, null, item] with isEmpty true gives one entry, the
        // value 2.
        List<GameDefines.BodyType> slotPos = new List<GameDefines.BodyType>();
        for (int i = 0; i < equipsInBody.Length; ++i) {
            if ((null != equipsInBody[i]) ^ isEmpty) {
                slotPos.Add((GameDefines.BodyType)(i + 1));
            }
        }
        return slotPos;
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Builds a pet actor with only slot 0 of attributes and one placeholder skill (id 0, level 1)
    /// in row 0. Row 1 stays null and no HeroBase row is loaded, so the attribute pipeline, which
    /// writes slots 1 to 3 and reads mHeroData, expects the four-slot hero form.
    /// </summary>
    public ActorData(PetData pet) {
        mnHeroID = pet.mnPetID;
        mFightAttribute = new FightAttribute[1];
        m_SkillInfos[0] = new SkillInfo[1];
        m_SkillInfos[0][0] = new SkillInfo(0, 1, null);
        // the god sword's meter caps in normal battles and in battle type 131073 (ConstDefinition 56, 57), from empty
        slashInfo.limits[0] = (TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 56) as ConstDefinition).rate;
        slashInfo.limits[1] = (TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 57) as ConstDefinition).rate;
    }

    /// <summary>
    /// Builds a hero from table data. Order matters: id and level go first, then quality so its
    /// scales are loaded, then the HeroBase row, which the job, type, model, name, base attributes
    /// and normal skills all read. A hero id missing from HeroBase leaves the row null and the next
    /// line throws.
    /// </summary>
    public ActorData(int heroId, int quality, int level) {
        m_nBaseID = heroId;
        m_nLevel = (MyInt)level;
        // The quality setter runs before m_HeroData is loaded, so the HeroManager and task
        // notifications it sends see a hero with no HeroBase row yet.
        mnQualityLevel = quality;
        m_HeroData = TableManager.GetInstance().GetDataByKey(typeof(HeroBase), heroId) as HeroBase;
        m_jobType = (JobType)m_HeroData.typeid;
        m_eType = (ActorType)m_HeroData.actortype;
        m_ModelData = TableManager.GetInstance().GetDataByKey(typeof(HeroModel), m_HeroData.modelid) as HeroModel;
        ElviTix.TableUtility.Dictionary nameData = TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.Dictionary), m_HeroData.nameid) as ElviTix.TableUtility.Dictionary;
        m_Name = nameData.content;
        // Four slots: 0 total, 1 base, 2 equipment and related bonuses, 3 skills and buffs.
        mFightAttribute = new FightAttribute[4];
        // Fills slot 1 only; slot 0 keeps the struct default until UpdateFightAttribute or
        // ResetForce runs, so nForce, InitHpMpInfo and the slot 0 readers should follow one of
        // those.
        UpdateBaseAttribute();
        InitSkillInfo();
        InitSkillLoop();
    }

    #endregion
    #region Test

    /// <summary>
    /// Debug summary text. Skill levels come from row 0 only, with 0 printed for empty slots, and
    /// talents appear only when a talent list exists.
    /// </summary>
    public string GetBaseInfoStr {
        get {
            //ID 名字 类型 等级 装备 经验 剩余技能点 品阶 星命等级 技能等级 天赋等级 被动技能
            string str = "{ID:" + mnHeroID;
            str += " 名字:" + m_Name;
            str += " 类型:" + m_eType;
            str += " 等级:" + m_nLevel;
            str += " 装备ID:" + equipsInBody[0] + "/" + equipsInBody[1] + "/" + equipsInBody[2];
            str += " 经验值:" + m_expNum;
            str += " 剩余技能点:" + mSoulScore;
            str += " 品阶:" + m_qualityID;
            str += " 品阶加成:" + mAddtionAttScale + "/" + mAddtionDefScale + "/" + mAddtionHpScale + "/" + mAddtionHealScale + "/" + mAddtionBloodScale + "/" + mAddtionForceScale;
            str += " 星命等级:" + m_nStarLevel;
            str += " 技能等级:";
            for (int i = 0; i < m_SkillInfos[0].Length; ++i) {
                str += (((null == m_SkillInfos[0][i]) ? 0 : m_SkillInfos[0][i].mSkbLevel) + ",");
            }

            if (null != m_nTalentLevelList) {
                str += " 天赋等级:" + GetTalentString();
            }

            if (null != m_HeroSkillList && m_HeroSkillList.Count > 0) {
                str += " 被动技能:";
                for (int i = 0; i < m_HeroSkillList.Count; ++i) {
                    str += (m_HeroSkillList[i].GetSkillId() + ",");
                }
            }

            str += "}\n";
            return str;
        }
    }

    /// <summary>
    /// Debug dump of slot 0, so it reflects the last UpdateFightAttribute; the force shown is the
    /// cached m_force, which is 0 until nForce has been read.
    /// </summary>
    public string GetHeroFightAttributeStr {
        get {
            //ID 名字 生命值, 灵蕴， 物攻, 魔攻, 物防, 魔防，穿透，命中, 吸血, 格挡，闪避，攻速, 伤害加成，暴击，暴击防御 
            string str = "{ID:" + mnHeroID;
            str += "  名字:" + m_Name;
            str += "  生命上限:" + mFightAttribute[0].hp;
            str += "  灵蕴上限:" + mFightAttribute[0].max_mp;
            str += "  初始灵蕴:" + mFightAttribute[0].mp;
            str += "  物攻:" + mFightAttribute[0].patt;
            str += "  魔攻:" + mFightAttribute[0].matt;
            str += "  物防:" + mFightAttribute[0].pdef;
            str += "  魔防:" + mFightAttribute[0].mdef;
            str += "  穿透:" + mFightAttribute[0].penetrate;
            str += "  命中:" + mFightAttribute[0].hitrate_pro;
            str += "  精准:" + mFightAttribute[0].pre_pro;
            str += "  暴击伤害:" + mFightAttribute[0].cri_hurt;
            str += "  暴击率:" + mFightAttribute[0].cri_pro;
            str += "  格挡值:" + mFightAttribute[0].parry_number;
            str += "  格挡率:" + mFightAttribute[0].parry_pro;
            str += "  闪避率:" + mFightAttribute[0].miss_pro;
            str += "  攻速:" + mFightAttribute[0].quick;
            str += "  回灵:" + mFightAttribute[0].mp_recover;
            str += "  节省灵蕴:" + mFightAttribute[0].mp_save;
            str += "  吸血效果:" + mFightAttribute[0].blood;
            str += "  被治疗效果:" + mFightAttribute[0].health;
            str += "  终结技能效果:" + mFightAttribute[0].finish_skill_pro;
            str += "  一般技能效果:" + mFightAttribute[0].normal_skill_pro;
            str += "  战斗力:" + m_force;
            str += "}\n";
            return str;
        }
    }

    #endregion

    #region Property

    /// <summary>
    /// The many int id names below all return this one value, including guid, objId, heroType and
    /// heroIndex, so two actors built from the same table row report the same number through each
    /// of them.
    /// </summary>
    public int mnHeroID {
        get {
            return m_nBaseID;
        }

        set {
            m_nBaseID = value;
        }
    }
    public int Id { get { return mnHeroID; } }
    public int id { get { return mnHeroID; } }
    public int ID { get { return mnHeroID; } }
    public int m_Id { get { return mnHeroID; } }
    public int m_ID { get { return mnHeroID; } }
    public int mId { get { return mnHeroID; } }
    public int mID { get { return mnHeroID; } }
    public int m_nId { get { return mnHeroID; } }
    public int m_id { get { return mnHeroID; } }
    public int mHeroID { get { return mnHeroID; } }
    public int heroId { get { return mnHeroID; } }
    public int heroid { get { return mnHeroID; } }
    public int heroID { get { return mnHeroID; } }
    public int HeroId { get { return mnHeroID; } }
    public int m_TableID { get { return mnHeroID; } }
    public int TableID { get { return mnHeroID; } }
    public int mTypeID { get { return mnHeroID; } }
    public int m_actorID { get { return mnHeroID; } }
    public int mActorId { get { return mnHeroID; } }
    public int m_ActorID { get { return mnHeroID; } }
    public int actorID { get { return mnHeroID; } }
    public int ActorID { get { return mnHeroID; } }
    public int m_iHeroID { get { return mnHeroID; } }
    public int mHeroTableId { get { return mnHeroID; } }
    public int ConfigId { get { return mnHeroID; } }
    public int heroType { get { return mnHeroID; } }
    public int heroIndex { get { return mnHeroID; } }
    public int guid { get { return mnHeroID; } }
    public int objId { get { return mnHeroID; } }

    /// <summary>
    /// Level property. The setter raises HeroManager.NotifyHeroChanged(lv_hero) and notify(2) only
    /// when the value actually changes; it does not recompute attributes, so call ResetForce after
    /// changing level.
    /// </summary>
    public MyInt mHeroNextLv {
        get {
            return m_nLevel;
        }

        set {
            int old = (int)m_nLevel;
            m_nLevel = value;
            if ((MyInt)old != m_nLevel) {
                HeroManager.NotifyHeroChanged(this, HeroDataType.lv_hero);
                notify(2, null);
            }
        }
    }
    /// <summary>
    /// level through Star all return the hero level, while m_HeroLv returns the quality id; names
    /// in this block are no guide to which value they carry.
    /// </summary>
    public int level { get { return mHeroNextLv; } }
    public int mLevel { get { return mHeroNextLv; } }
    public int HeroLevel { get { return mHeroNextLv; } }
    public int lv { get { return mHeroNextLv; } }
    public int ActorLv { get { return mHeroNextLv; } }
    public int m_HeroLv { get { return mnQualityLevel; } }
    public int m_grade { get { return mHeroNextLv; } }
    public int Title { get { return mHeroNextLv; } }
    public int Star { get { return mHeroNextLv; } }
    public MyInt player_level { get { return mHeroNextLv; } set { mHeroNextLv = value; } }

    /// <summary>
    /// Awakening level range for SkillInfo: null while the current awakening level is 0 or the
    /// HeroBase row is missing, otherwise GHelper.toIntArray over HeroBase.ownexgrad with the level
    /// as second argument. Each read does a table lookup and parse, so ResetTalentSkill evaluates
    /// it once per SkillInfo it builds.
    /// </summary>
    public int[] mTransformLvRange {
        get {
            if ((int)m_HeroCittaLv > 0) {
                HeroBase baseData = TableManager.GetInstance().GetData<HeroBase>(mnHeroID);
                if (baseData != null) {
                    return GHelper.toIntArray(baseData.ownexgrad, (int)m_HeroCittaLv);
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Quality property. The setter stores the id, reloads the six scales from the HeroQuality row
    /// when it exists (keeping the previous scales when it does not), then notifies HeroManager and
    /// the task provider even when the value is unchanged. Attributes are not recomputed here.
    /// </summary>
    public int mnQualityLevel {
        get {
            return m_qualityID;
        }

        set {
            m_qualityID = value;
            HeroQuality qualityData = TableManager.GetInstance().GetData<HeroQuality>(m_qualityID);
            if (qualityData != null) {
                mAddtionAttScale = qualityData.addattack;
                mAddtionDefScale = qualityData.adddefend;
                mAddtionHpScale = qualityData.addhp;
                mAddtionHealScale = qualityData.addhealed;
                mAddtionBloodScale = qualityData.addblood;
                mAddtionForceScale = qualityData.addpower;
            }

            HeroManager.NotifyHeroChanged(this, HeroDataType.quality);
            TaskDataProvider.Instance.NotifyHeroQuality(this);
        }
    }
    /// <summary>
    /// slotStyle is the only alias in this block with a setter; the rest, including Level, Lv, star
    /// and rarity, read the quality id.
    /// </summary>
    public int slotStyle { get { return mnQualityLevel; } set { mnQualityLevel = value; } }
    public int quality { get { return mnQualityLevel; } }
    public int Level { get { return mnQualityLevel; } }
    public int Lv { get { return mnQualityLevel; } }
    public int mLevelType { get { return mnQualityLevel; } }
    public int slotStars { get { return mnQualityLevel; } }
    public int starNum { get { return mnQualityLevel; } }
    public int grade { get { return mnQualityLevel; } }
    public int mStar { get { return mnQualityLevel; } }
    public int m_Quality { get { return mnQualityLevel; } }
    public int mQuality { get { return mnQualityLevel; } }
    public int HeroQuality { get { return mnQualityLevel; } }
    public int star { get { return mnQualityLevel; } }
    public int starLV { get { return mnQualityLevel; } }
    public int starLv { get { return mnQualityLevel; } }
    public int mLvStar { get { return mnQualityLevel; } }
    public int m_StarLv { get { return mnQualityLevel; } }
    public int rarity { get { return mnQualityLevel; } }
    public int ResTableID { get { return mnQualityLevel; } }
    public int mStarLevel { get { return mnQualityLevel; } }

    //! 展示品阶
    public int mShowQualityLevel {
        // Display quality from the HeroQuality row's quality column; 1 when no row exists for the
        // current id.
        get {
            HeroQuality qualityData = TableManager.GetInstance().GetData<HeroQuality>(m_qualityID);
            if (qualityData != null) {
                return qualityData.quality;
            }

            return 1;
        }
    }

    //etc: 角色当前经验值
    public int mnExpNum {
        get {
            return m_expNum;
        }

        // Notifies HeroManager(exp) and notify(1) only when the value changes; setting the same
        // experience is silent.
        set {
            int old = m_expNum;
            m_expNum = value;

            if (old != m_expNum) {
                HeroManager.NotifyHeroChanged(this, HeroDataType.exp);
                notify(1, null);
            }
        }
    }
    public int exp { get { return mnExpNum; } }
    public int mCurExp { get { return mnExpNum; } set { mnExpNum = value; } }

    /// <summary>
    /// Plain star level; unlike level and experience, writing it raises no notification and does
    /// not recompute attributes.
    /// </summary>
    public int mnStarLevel {
        get {
            return m_nStarLevel;
        }

        set {
            m_nStarLevel = value;
        }
    }
    public int mStartMap { get { return mnStarLevel; } set { mnStarLevel = value; } }
    public int StarSkill { get { return mnStarLevel; } set { mnStarLevel = value; } }
    public int m_iStar { get { return mnStarLevel; } }
    public int starmap { get { return mnStarLevel; } }
    public int mStarMapLv { get { return mnStarLevel; } }
    public int currentStarId { get { return mnStarLevel; } }
    public int starid { get { return mnStarLevel; } set { mnStarLevel = value; } }

    public string mStrName {
        get {
            return m_Name;
        }

        set {
            m_Name = value;
        }
    }
    public string Name { get { return mStrName; } }
    public string name { get { return mStrName; } }
    public string nickName { get { return mStrName; } }
    public string m_NickName { get { return mStrName; } }
    public string mName { get { return mStrName; } }
    public string m_HeroName { get { return mStrName; } }
    public string GetHeroName() { return mStrName; }

    public JobType mjobType {
        get {
            return m_jobType;
        }

        set {
            m_jobType = value;
        }
    }
    public JobType job { get { return mjobType; } }
    public JobType Job { get { return mjobType; } }
    public JobType m_nJobType { get { return mjobType; } }
    public JobType m_job { get { return mjobType; } }
    public JobType mJob { get { return mjobType; } }
    public JobType jobId { get { return mjobType; } }
    public JobType army { get { return mjobType; } }
    public JobType proto { get { return mjobType; } }
    public JobType SerialType { get { return mjobType; } }
    public JobType mCareerType { get { return mjobType; } }
    public JobType mOccupation { get { return mjobType; } }
    public JobType HeroJob { get { return mjobType; } }
    public JobType actorJob { get { return mjobType; } }

    /// <summary>
    /// True when the flags share any bit. Example: an actor flagged Friend returns true for
    /// IsType(Friend | Enemy).
    /// </summary>
    public bool IsType(ActorType eType) {
        return (m_eType & eType) != 0;
    }

    /// <summary>
    /// Flags only accumulate here; this class has no method that clears a flag.
    /// </summary>
    public void AddType(ActorType type) {
        m_eType |= type;
    }

    /// <summary>
    /// Clears the cached force and rebuilds all slots, so the next nForce read recomputes force
    /// from the fresh slot 0.
    /// </summary>
    public void ResetForce() {
        m_force = 0;
        UpdateFightAttribute();
    }

    /// <summary>
    /// Force is cached in m_force and recomputed from slot 0 by HeroToolkit.TheForceV2 whenever the
    /// cache is 0, so a hero whose force computes to 0 recomputes it on every read.
    /// </summary>
    public float nForce {
        get {
            if (m_force == 0) {
                m_force = HeroToolkit.TheForceV2(mFightAttribute[0]);
            }
            return m_force;
        }
    }
    public float force { get { return nForce; } }
    public float Force { get { return nForce; } }
    public float mBurserk { get { return nForce; } }
    public float mForce { get { return nForce; } }
    public float fight { get { return nForce; } }
    public bool bForceIsAdd;                                //! 战力是否增加

    /// <summary>
    /// True only when row 0 has a transform skill with level above 0. The fallback in
    /// ResetHeroSkills builds that skill at level 0, so such a hero is not transformable until
    /// talents or SetTransSkillLevel raise the level.
    /// </summary>
    public bool ActorTransforable() {
        return m_SkillInfos[0][SkillManager.TRANSFORM] != null && m_SkillInfos[0][SkillManager.TRANSFORM].mSkbLevel > 0;
    }

    bool bSkillUsed = false;
    /// <summary>
    /// The setter sends EVENT_SKILL_USED on every assignment, including assigning the same value.
    /// </summary>
    public bool IsSkillUsed {
        get {
            return bSkillUsed;
        }

        set {
            bSkillUsed = value;
            notify(EVENT_SKILL_USED, null);
        }
    }

    public bool isAvatar;                                          //! 是否变身形态
    public int ActorIndex;                                  //! 竞技场中的角色位置

    bool m_isUnlocked = false;                              //! 是否已获得
    public bool isUnlocked { get { return m_isUnlocked; } set { m_isUnlocked = value; } }
    /// <summary>
    /// Escape reads the unlock flag, not a separate state.
    /// </summary>
    public bool Escape { get { return m_isUnlocked; } }

    bool m_isDispatch = false;                              //! 是否正在派遣
    public bool isDispatch { get { return m_isDispatch; } set { m_isDispatch = value; } }
    public bool mIsDispatch { get { return m_isDispatch; } }
    public bool dispatchState { get { return m_isDispatch; } }

    public bool isExHero;                                   //! 是否外传英雄
    public bool IsForView;
    public bool isPlayoff;
    public bool mIgnoreEquipDisable;
    public bool IsChengjiuHero;
    public bool IsUseSkin;

    public ActorData m_ActorObject { get { return this; } }

    /// <summary>
    /// Three names over the same onDataChanged delegate; assigning through one replaces what the
    /// others return.
    /// </summary>
    public OnDataChanged dataChanged { get { return onDataChanged; } set { onDataChanged = value; } }
    public OnDataChanged OnDataChangedEvent { get { return onDataChanged; } set { onDataChanged = value; } }
    public OnDataChanged addPropertyEvent { get { return onDataChanged; } set { onDataChanged = value; } }

    #endregion

    #region Init

    /// <summary>
    /// Applies a server HeroInfo: only fields the message marks present are written, through the
    /// notifying setters. Quality comes first so its scales are loaded, talents are rebuilt and
    /// star level set next, and ResetForce runs last so the new skills, star map and quality all
    /// feed the recomputed attributes before notify(0) tells listeners.
    /// </summary>
    public void UpdateInfo(HeroInfo info) {
        if (info.hasMprogress) {
            mnQualityLevel = info.mprogress;
        }

        if (info.hasProlev) {
            mHeroNextLv = (MyInt)info.prolev;
        }

        if (info.hasCpt) {
            mSoulScore = info.cpt;
        }

        if (info.hasExp) {
            mnExpNum = info.exp;
        }

        // A citta code of 0 leaves the current awakening values and properties untouched rather
        // than clearing them.
        if (info.hasCittaCode && info.cittaCode != 0) {
            HeroToolkit.DecodeCitta(info.cittaCode, out m_HeroCitta, out m_HeroCittaLv, out mHeroPropertyValues);
        }

        // Called even when the message has no talent field; an empty string returns at once and
        // keeps the current skills.
        ResetTalentSkill(info.talentLevel);

        if (info.hasStarLevel) {
            mnStarLevel = info.starLevel;
        }
        ResetForce();

        notify(0, null);
    }
    #endregion
    #region HP/MP

    //! 血量和蓝
    MyFloat m_nHP = (MyFloat)(0f);
    MyFloat m_nMP = (MyFloat)(0f);
    /// <summary>
    /// Battle HP and MP, kept apart from the hp and mp attributes; set by InitHpMpInfo, SetHp,
    /// SetMp and SimpleChangeHp.
    /// </summary>
    public MyFloat GetHp() { return m_nHP; }
    public void SetHp(float hp) {
        m_nHP = (MyFloat)(hp);
    }

    public MyFloat GetMp() { return m_nMP; }
    public void SetMp(float mp) {
        m_nMP = (MyFloat)(mp);
    }

    //! 初始化生命值和灵力值
    public void InitHpMpInfo() {
        // Starts battle HP and MP at slot 0's hp and mp, so it must run after UpdateFightAttribute
        // has filled slot 0.
        m_nHP = mFightAttribute[0].hp;
        m_nMP = mFightAttribute[0].mp;
        notify(110034, null);
    }
    //! 改变生命值
    public void SimpleChangeHp(float hp) {
        // A zero change returns early; otherwise the sum is clamped to 0..slot 0 hp. Example: HP
        // 80 of 100 plus 50 gives 100, and minus 120 gives 0. MP is not touched.
        if (hp == 0) {
            return;
        }
        m_nHP = (MyFloat)((float)m_nHP + hp);

        if ((float)m_nHP < 0) {
            m_nHP = (MyFloat)(0);
        }
        else if ((float)m_nHP > (float)mFightAttribute[0].hp) {
            m_nHP = mFightAttribute[0].hp;
        }
    }
    #endregion

    public HeroBase mHeroData {
        get {
            return m_HeroData;
        }

        set {
            m_HeroData = value;
        }
    }
    public HeroBase m_Base { get { return mHeroData; } }
    public HeroBase mHeroBase { get { return mHeroData; } }
    public HeroBase mBase { get { return mHeroData; } }
    public HeroBase Static { get { return mHeroData; } }
    public HeroBase TheHeroBase { get { return mHeroData; } }
    public HeroBase BaseData { get { return mHeroData; } }
    public HeroBase BasicData { get { return mHeroData; } }
    public HeroBase heroTemplate { get { return mHeroData; } }
    public HeroBase heroData { get { return mHeroData; } }
    public HeroBase config { get { return mHeroData; } }
    public HeroBase curConfig { get { return mHeroData; } }
    public HeroBase mHeroBaseInfo { get { return mHeroData; } }
    public HeroBase m_SheetCfg { get { return mHeroData; } }
    public HeroBase m_csActorCfg { get { return mHeroData; } }
    public HeroBase cardResConfig { get { return mHeroData; } }
    public HeroBase thumbnail { get { return mHeroData; } }
    public HeroBase mActorBase { get { return mHeroData; } }
    public HeroBase mVersionHero { get { return mHeroData; } }
    public HeroBase escapeStatic { get { return mHeroData; } }
    public HeroBase roleInfo { get { return mHeroData; } }
    public HeroBase m_heroBase { get { return mHeroData; } }
    public int GetRace { get { return mHeroData.race; } }
    public int GetRarity { get { return mHeroData.rarity; } }
    public HeroBase jobInfo { get { return mHeroData; } }

    public HeroModel mModelData {
        get {
            return m_ModelData;
        }

        set {
            m_ModelData = value;
        }
    }
    public HeroModel modelData { get { return mModelData; } }
    public HeroModel TheHeroMod { get { return mModelData; } }
    public HeroModel mModel { get { return mModelData; } }
    public HeroModel mActorModel { get { return mModelData; } }
    public HeroModel templete { get { return mModelData; } }
    public HeroModel GetIDInfo() { return mModelData; }
    public HeroModel ModelData { get { return mModelData; } }
    public HeroModel icurtAModel { get { return mModelData; } }
    public HeroModel baseRange { get { return mModelData; } }

    /// <summary>
    /// Returns the talent level at index param, or -1 when no list is loaded or param is past its
    /// end. Levels above the table maximum were already clamped by ResetTalentSkill.
    /// </summary>
    public int GetTalentLv(int param) {
        if (null == m_nTalentLevelList || param >= m_nTalentLevelList.Length)
            return -1;
        return m_nTalentLevelList[param];
    }

    /// <summary>
    /// Joins the levels with commas, e.g. [3, 0, 5] gives "3,0,5"; the list must be set, which
    /// GetBaseInfoStr checks before calling.
    /// </summary>
    public string GetTalentString() {
        string str = string.Empty;
        for (int i = 0; i < m_nTalentLevelList.Length; ++i) {
            str += m_nTalentLevelList[i];
            if (i != m_nTalentLevelList.Length - 1) {
                str += ",";
            }
        }
        return str;
    }

    public SkillInfo[][] GetSkillInfo {
        get {
            return m_SkillInfos;
        }

        set {
            m_SkillInfos = value;
        }
    }
    public SkillInfo[][] equipSkillLists { get { return GetSkillInfo; } }
    public SkillInfo[][] SkillInfos { get { return GetSkillInfo; } }
    public SkillInfo[][] skillLvList { get { return GetSkillInfo; } }
    public SkillInfo[][] m_skills { get { return GetSkillInfo; } }
    public SkillInfo[][] skills { get { return GetSkillInfo; } }
    public SkillInfo[][] skillMap { get { return GetSkillInfo; } }
    public SkillInfo[][] _iSkills { get { return GetSkillInfo; } }

    /// <summary>
    /// Same test as ActorTransforable for any slot: a skill must exist in row 0 with level above 0.
    /// </summary>
    public bool HasSkill(int slot) {
        return m_SkillInfos[0][slot] != null && m_SkillInfos[0][slot].mSkbLevel > 0;
    }
    //! 初始化英雄技能
    public void InitSkillInfo() {
        // Allocates both rows fresh, which drops any earlier skills, and fills only the normal
        // slot at level 1 from HeroBase.normalskillid[0] and [1]. The other slots wait for
        // ResetHeroSkills or ResetTalentSkill, and the trigger lists are not rebuilt here.
        m_SkillInfos[0] = new SkillInfo[SkillManager.TECKILL_MAX];
        m_SkillInfos[1] = new SkillInfo[SkillManager.TECKILL_MAX];

        //! 设置一般技能信息
        m_SkillInfos[0][SkillManager.NORMALSKILL] = new SkillInfo(mHeroData.normalskillid[0], 1, null);
        m_SkillInfos[0][SkillManager.NORMALSKILL].ParseEvents(0);
        m_SkillInfos[1][SkillManager.NORMALSKILL] = new SkillInfo(mHeroData.normalskillid[1], 1, null);
        m_SkillInfos[1][SkillManager.NORMALSKILL].ParseEvents(1);
    }

    //! 装配英雄技能
    public void ResetHeroSkills(List<int> skillIds, List<int> zskillIds) {
        // Rebuilds every slot except the normal skill from explicit id lists: skillIds for row 0
        // and zskillIds for row 1, matched by index, so zskillIds must be at least as long as
        // skillIds. Ids whose event row is missing are skipped, and a later id of the same type
        // replaces an earlier one.
        m_HeroSkillList.Clear();
        m_SkillInfos[0][SkillManager.AUTOSKILL] = null;
        m_SkillInfos[0][SkillManager.ENDSKILL] = null;
        m_SkillInfos[0][SkillManager.TRANSFORM] = null;
        m_SkillInfos[0][SkillManager.DEADSKILL] = null;

        m_SkillInfos[1][SkillManager.AUTOSKILL] = null;
        m_SkillInfos[1][SkillManager.ENDSKILL] = null;
        m_SkillInfos[1][SkillManager.TRANSFORM] = null;
        m_SkillInfos[1][SkillManager.DEADSKILL] = null;

        //! 设置傀儡技能信息 AUTO SKILL/CIITA_TEST
        for (int i = 0; i < skillIds.Count; ++i) {
            SkillInfo skillInfo = new SkillInfo(skillIds[i], 1, null);
            if (null == skillInfo.evtRow) {
                continue;
            }

            // The type comes from row 0's event row; the row 1 id at the same index is taken to be
            // the same kind of skill.
            switch ((SkillManager.SkillType)skillInfo.evtRow.type) {
                case SkillManager.SkillType.AutoSkill: {
                        m_SkillInfos[0][SkillManager.AUTOSKILL] = skillInfo;
                        m_SkillInfos[0][SkillManager.AUTOSKILL].ParseEvents(0);
                        m_SkillInfos[1][SkillManager.AUTOSKILL] = new SkillInfo(zskillIds[i], 1, null);
                        m_SkillInfos[1][SkillManager.AUTOSKILL].ParseEvents(1);
                    }
                    break;
                case SkillManager.SkillType.EndingSkill: {
                        m_SkillInfos[0][SkillManager.ENDSKILL] = skillInfo;
                        m_SkillInfos[0][SkillManager.ENDSKILL].ParseEvents(0);
                        m_SkillInfos[1][SkillManager.ENDSKILL] = new SkillInfo(zskillIds[i], 1, null);
                        m_SkillInfos[1][SkillManager.ENDSKILL].ParseEvents(1);
                    }
                    break;
                case SkillManager.SkillType.Transform: {
                        m_SkillInfos[0][SkillManager.TRANSFORM] = skillInfo;
                        m_SkillInfos[0][SkillManager.TRANSFORM].ParseEvents(0);
                        m_SkillInfos[1][SkillManager.TRANSFORM] = new SkillInfo(zskillIds[i], 1, null);
                        m_SkillInfos[1][SkillManager.TRANSFORM].ParseEvents(1);
                    }
                    break;
                case SkillManager.SkillType.PassivitySkill: {
                        // Passive skills are kept only in m_HeroSkillList with no row 1 entry;
                        // their zskillIds entry is ignored.
                        m_HeroSkillList.Add(skillInfo);
                    }
                    break;
                case SkillManager.SkillType.DeadSkill: {
                        m_SkillInfos[0][SkillManager.DEADSKILL] = skillInfo;
                        m_SkillInfos[0][SkillManager.DEADSKILL].ParseEvents(0);
                        m_SkillInfos[1][SkillManager.DEADSKILL] = new SkillInfo(zskillIds[i], 1, null);
                        m_SkillInfos[1][SkillManager.DEADSKILL].ParseEvents(1);
                    }
                    break;
                default:
                    break;
            }

        }

        // Ending and transform fall back to the HeroBase ids when no listed id supplied them, the
        // ending at level 1 and the transform at level 0; the auto and dead slots stay null.
        if (m_SkillInfos[0][SkillManager.ENDSKILL] == null) {
            m_SkillInfos[0][SkillManager.ENDSKILL] = new SkillInfo(mHeroData.finishskillid[0], 1, null);
            m_SkillInfos[0][SkillManager.ENDSKILL].ParseEvents(0);
            m_SkillInfos[1][SkillManager.ENDSKILL] = new SkillInfo(mHeroData.finishskillid[1], 1, null);
            m_SkillInfos[1][SkillManager.ENDSKILL].ParseEvents(1);
        }

        if (m_SkillInfos[0][SkillManager.TRANSFORM] == null) {
            m_SkillInfos[0][SkillManager.TRANSFORM] = new SkillInfo(mHeroData.skulltalent[0], 0, null);
            m_SkillInfos[0][SkillManager.TRANSFORM].ParseEvents(0);
            m_SkillInfos[1][SkillManager.TRANSFORM] = new SkillInfo(mHeroData.skulltalent[1], 0, null);
            m_SkillInfos[1][SkillManager.TRANSFORM].ParseEvents(1);
        }

        // Triggers must be rebuilt after the slots change, because they are read from the slots'
        // event rows.
        InitUsedTriggers();
    }

    #region ActorTalent
    //! 装配英雄天赋技能
    public void ResetTalentSkill(string talentLvString) {
        // Empty or null returns without touching the skills or the stored talent list.
        if (string.IsNullOrEmpty(talentLvString))
            return;
        // Index 12 of the talent string carries the transform level. Example: a 13-entry string
        // ending in 3 gives transLv 3, while 12 entries or fewer give 0. The ending base level is
        // always 1.
        int[] levels = GHelper.toIntArray(talentLvString);
        if (levels.Length > 12) {
            ResetTalentSkill(talentLvString, 1, levels[12]);
        }
        else {
            ResetTalentSkill(talentLvString, 1, 0);
        }
    }

    //! 装配英雄天赋技能
    public void ResetTalentSkill(string talentLvStr, int endingLv, int transLv) {
        // Clears the auto, ending, transform and dead slots in both rows plus the passive list,
        // then rebuilds them from talent levels; the normal skill is kept. endingLv and transLv
        // are base levels that a matching talent's level adds to.
        m_HeroSkillList.Clear();
        m_SkillInfos[0][SkillManager.AUTOSKILL] = null;
        m_SkillInfos[0][SkillManager.ENDSKILL] = null;
        m_SkillInfos[0][SkillManager.TRANSFORM] = null;
        m_SkillInfos[0][SkillManager.DEADSKILL] = null;

        m_SkillInfos[1][SkillManager.AUTOSKILL] = null;
        m_SkillInfos[1][SkillManager.ENDSKILL] = null;
        m_SkillInfos[1][SkillManager.TRANSFORM] = null;
        m_SkillInfos[1][SkillManager.DEADSKILL] = null;

        // An empty string keeps the previous m_nTalentLevelList, so only the fallbacks below run.
        if (!string.IsNullOrEmpty(talentLvStr)) {
            m_nTalentLevelList = GHelper.toIntArray(talentLvStr);
            for (int i = 0; i < m_nTalentLevelList.Length; i++) {
                // Only indices 0 to 11 are talents; index 12 is the transform level, and level 0
                // means the talent is not learned.
                if (i >= 12 || m_nTalentLevelList[i] == 0)
                    continue;

                // Talent rows are keyed hero id * 100 + index. Example: hero 1203 at index 4 gives
                // row 120304. A missing row logs an error and that talent is skipped.
                int ograde = mnHeroID * 100 + i;
                HeroSkills skillData = TableManager.GetInstance().GetData<HeroSkills>(ograde);
                if (null == skillData) {
                    LogManager.GetInstance().LogError(mStrName + " Can not Find Talent Id in Table HeroSkills: " + ograde);
                }
                else {
                    // Levels above lvmax are logged and clamped in the stored list itself, so
                    // GetTalentLv and GetTalentString report the clamped value.
                    if (m_nTalentLevelList[i] > skillData.lvmax) {
                        LogManager.GetInstance().LogError(mStrName + " Talent " + ograde + " Level " + m_nTalentLevelList[i] +
                                                          " is Bigger Than Max " + skillData.lvmax);
                        m_nTalentLevelList[i] = skillData.lvmax;
                    }
                    switch ((SkillManager.SkillType)skillData.type) {
                        case SkillManager.SkillType.Transform: {
                                // Transform and ending talents reuse the HeroBase skill ids and
                                // add the talent level to the base level: transLv 3 with talent
                                // level 2 gives level 5. Auto, passive and dead talents take their
                                // ids from the HeroSkills row instead, autoskid for row 0 and
                                // action for row 1.
                                m_SkillInfos[0][SkillManager.TRANSFORM] = new SkillInfo(mHeroData.skulltalent[0], transLv + m_nTalentLevelList[i], mTransformLvRange);
                                m_SkillInfos[0][SkillManager.TRANSFORM].ParseEvents(0);
                                m_SkillInfos[1][SkillManager.TRANSFORM] = new SkillInfo(mHeroData.skulltalent[1], transLv + m_nTalentLevelList[i], mTransformLvRange);
                                m_SkillInfos[1][SkillManager.TRANSFORM].ParseEvents(1);
                            }
                            break;
                        case SkillManager.SkillType.EndingSkill: {
                                m_SkillInfos[0][SkillManager.ENDSKILL] = new SkillInfo(mHeroData.finishskillid[0], endingLv + m_nTalentLevelList[i], mTransformLvRange);
                                m_SkillInfos[0][SkillManager.ENDSKILL].ParseEvents(0);
                                m_SkillInfos[1][SkillManager.ENDSKILL] = new SkillInfo(mHeroData.finishskillid[1], endingLv + m_nTalentLevelList[i], mTransformLvRange);
                                m_SkillInfos[1][SkillManager.ENDSKILL].ParseEvents(1);
                            }
                            break;
                        case SkillManager.SkillType.AutoSkill: {
                                m_SkillInfos[0][SkillManager.AUTOSKILL] = new SkillInfo(skillData.autoskid, m_nTalentLevelList[i], mTransformLvRange);
                                m_SkillInfos[0][SkillManager.AUTOSKILL].ParseEvents(0);
                                m_SkillInfos[1][SkillManager.AUTOSKILL] = new SkillInfo(skillData.action, m_nTalentLevelList[i], mTransformLvRange);
                                m_SkillInfos[1][SkillManager.AUTOSKILL].ParseEvents(1);
                            }
                            break;
                        case SkillManager.SkillType.PassivitySkill: {
                                SkillInfo skillInfo = new SkillInfo(skillData.autoskid, m_nTalentLevelList[i], mTransformLvRange);
                                m_HeroSkillList.Add(skillInfo);

                                // coverID lists skill ids to drop: for each id, the first passive
                                // in the list with that skillID is removed, which can include the
                                // skill just added. Talents run in index order, so a later talent
                                // can remove an earlier passive but not the reverse.
                                if (!Strings.IsEmpty(skillData.coverID)) {
                                    int[] coverIDs = GHelper.toIntArray(skillData.coverID);
                                    for (int j = 0; j < coverIDs.Length; ++j) {
                                        for (int k = 0; k < m_HeroSkillList.Count; ++k) {
                                            if (m_HeroSkillList[k].skillID == coverIDs[j]) {
                                                m_HeroSkillList.RemoveAt(k);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case SkillManager.SkillType.DeadSkill: {
                                m_SkillInfos[0][SkillManager.DEADSKILL] = new SkillInfo(skillData.autoskid, m_nTalentLevelList[i], mTransformLvRange);
                                m_SkillInfos[0][SkillManager.DEADSKILL].ParseEvents(0);
                                m_SkillInfos[1][SkillManager.DEADSKILL] = new SkillInfo(skillData.action, m_nTalentLevelList[i], mTransformLvRange);
                                m_SkillInfos[1][SkillManager.DEADSKILL].ParseEvents(1);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        // Fallbacks at the plain base levels when no talent supplied the slot; auto and dead stay
        // null when no talent filled them.
        if (m_SkillInfos[0][SkillManager.ENDSKILL] == null) {
            m_SkillInfos[0][SkillManager.ENDSKILL] = new SkillInfo(mHeroData.finishskillid[0], endingLv, mTransformLvRange);
            m_SkillInfos[0][SkillManager.ENDSKILL].ParseEvents(0);
            m_SkillInfos[1][SkillManager.ENDSKILL] = new SkillInfo(mHeroData.finishskillid[1], endingLv, mTransformLvRange);
            m_SkillInfos[1][SkillManager.ENDSKILL].ParseEvents(1);
        }

        if (m_SkillInfos[0][SkillManager.TRANSFORM] == null) {
            m_SkillInfos[0][SkillManager.TRANSFORM] = new SkillInfo(mHeroData.skulltalent[0], transLv, mTransformLvRange);
            m_SkillInfos[0][SkillManager.TRANSFORM].ParseEvents(0);
            m_SkillInfos[1][SkillManager.TRANSFORM] = new SkillInfo(mHeroData.skulltalent[1], transLv, mTransformLvRange);
            m_SkillInfos[1][SkillManager.TRANSFORM].ParseEvents(1);
        }

        // Triggers are rebuilt before notifying, so listeners see trigger lists that match the new
        // slots.
        InitUsedTriggers();
        HeroManager.NotifyHeroChanged(this, HeroDataType.lv_skill);
    }


    //! 变身技能运行之后调整转换技能
    public void SetTransSkillLevel(int lv) {
        // Rebuilds only the transform slot in both rows at lv, then writes lv back into talent
        // index 12 so the stored levels match the slot; with 12 or fewer stored entries the level
        // is not recorded.
        m_SkillInfos[0][SkillManager.TRANSFORM] = new SkillInfo(mHeroData.skulltalent[0], lv, mTransformLvRange);
        m_SkillInfos[0][SkillManager.TRANSFORM].ParseEvents(0);
        m_SkillInfos[1][SkillManager.TRANSFORM] = new SkillInfo(mHeroData.skulltalent[1], lv, mTransformLvRange);
        m_SkillInfos[1][SkillManager.TRANSFORM].ParseEvents(1);
        HeroManager.NotifyHeroChanged(this, HeroDataType.lv_skill);
        InitUsedTriggers();
        if (m_nTalentLevelList.Length > 12) {
            m_nTalentLevelList[12] = lv;
        }
    }

    //! 初始化使用过的技能触发时间
    public void InitUsedTriggers() {
        // Walks the slots below SkillManager.TRANSFORM in index order, mapping each row 0 skill's
        // event action through ActorState.ACTION_TRIGGER_MAP into both lists. Empty slots add
        // nothing, so list positions do not line up with slot indices.
        m_UsedTriggers.Clear();
        m_skillTriggers.Clear();
        for (int i = 0; i < SkillManager.TRANSFORM; ++i) {
            if (m_SkillInfos[0][i] != null) {
                m_UsedTriggers.Add(ActorState.ACTION_TRIGGER_MAP[m_SkillInfos[0][i].evtRow.action]);

                m_skillTriggers.Add(ActorState.ACTION_TRIGGER_MAP[m_SkillInfos[0][i].evtRow.action]);
            }
        }

        // The transform trigger goes only into m_UsedTriggers.
        if (m_SkillInfos[0][SkillManager.TRANSFORM] != null) {
            m_UsedTriggers.Add(ActorState.ACTION_TRIGGER_MAP[m_SkillInfos[0][SkillManager.TRANSFORM].evtRow.action]);
        }
    }

    //! 重设技能额外效果值
    public void ResetSkillExtraEffect() {
        // Resets both rows for each slot where row 0 is filled, relying on every fill step setting
        // row 1 together with row 0.
        for (int i = 0; i < SkillManager.TECKILL_MAX; ++i) {
            if (m_SkillInfos[0][i] != null) {
                m_SkillInfos[0][i].ResetExtraEffect();
                m_SkillInfos[1][i].ResetExtraEffect();
            }
        }
    }

    //! 初始化英雄技能轮回
    public void InitSkillLoop() {
        // Parses the loop strings from the HeroBase row, so it runs after m_HeroData is set, as in
        // the hero constructor.
        m_SkillLoops[0] = GHelper.toIntArray(mHeroData.skilllooparray);
        m_SkillLoops[1] = GHelper.toIntArray(mHeroData.skilllooparray2);
    }
    #endregion

    //! 更新每项属性的最小减伤百分比
    public void ResetMinDefend() {
        // Reads slot 0, so call it after UpdateFightAttribute. Example: with mdef 100, def_fire 20
        // and an ATTR_ACT_DEFEND_BASE of 0.001, entry 1 is (100 + 20) * 0.001 = 0.12.
        m_minDefend[0] = (float)mFightAttribute[0].pdef * GameDefines.ATTR_ACT_DEFEND_BASE;
        m_minDefend[1] = ((float)mFightAttribute[0].mdef + (float)mFightAttribute[0].def_fire) * GameDefines.ATTR_ACT_DEFEND_BASE;
        m_minDefend[2] = ((float)mFightAttribute[0].mdef + (float)mFightAttribute[0].def_light) * GameDefines.ATTR_ACT_DEFEND_BASE;
        m_minDefend[3] = ((float)mFightAttribute[0].mdef + (float)mFightAttribute[0].def_nature) * GameDefines.ATTR_ACT_DEFEND_BASE;
        m_minDefend[4] = ((float)mFightAttribute[0].mdef + (float)mFightAttribute[0].def_dark) * GameDefines.ATTR_ACT_DEFEND_BASE;
        m_minDefend[5] = ((float)mFightAttribute[0].mdef + (float)mFightAttribute[0].def_ice) * GameDefines.ATTR_ACT_DEFEND_BASE;
    }
    #region Calculate Attribute

    //! 清理属性
    public void CleanFightAttribute(int nPos) {
        // Zeroes the core fields of slot nPos; the buff-only fields, extra1, extra2, the weapon
        // and magic ranges, parry_def_percent, toughness_up, mControlRate and m_ChargeRatio keep
        // whatever they held.
        mFightAttribute[nPos].cri_hurt = (MyFloat)0;
        mFightAttribute[nPos].cri_pro = (MyFloat)0;
        mFightAttribute[nPos].normal_skill_pro = (MyFloat)0;
        mFightAttribute[nPos].finish_skill_pro = (MyFloat)0;
        mFightAttribute[nPos].penetrate = (MyFloat)0;
        mFightAttribute[nPos].anti_penetrate = (MyFloat)0;
        mFightAttribute[nPos].parry_number = (MyFloat)0;
        mFightAttribute[nPos].parry_pro = (MyFloat)0;
        mFightAttribute[nPos].miss_pro = (MyFloat)0;
        mFightAttribute[nPos].pre_pro = (MyFloat)0;
        mFightAttribute[nPos].hitrate_pro = (MyFloat)0;
        mFightAttribute[nPos].patt = (MyFloat)0;
        mFightAttribute[nPos].matt = (MyFloat)0;
        mFightAttribute[nPos].att_light = (MyFloat)0;
        mFightAttribute[nPos].att_fire = (MyFloat)0;
        mFightAttribute[nPos].att_nature = (MyFloat)0;
        mFightAttribute[nPos].att_dark = (MyFloat)0;
        mFightAttribute[nPos].att_ice = (MyFloat)0;
        mFightAttribute[nPos].pdef = (MyFloat)0;
        mFightAttribute[nPos].mdef = (MyFloat)0;
        mFightAttribute[nPos].def_light = (MyFloat)0;
        mFightAttribute[nPos].def_fire = (MyFloat)0;
        mFightAttribute[nPos].def_nature = (MyFloat)0;
        mFightAttribute[nPos].def_dark = (MyFloat)0;
        mFightAttribute[nPos].def_ice = (MyFloat)0;
        mFightAttribute[nPos].hp = (MyFloat)0;
        mFightAttribute[nPos].max_mp = (MyFloat)0;
        mFightAttribute[nPos].quick_factor = (MyFloat)0;
        mFightAttribute[nPos].mp = (MyFloat)0;
        mFightAttribute[nPos].mp_recover = (MyFloat)0;
        mFightAttribute[nPos].mp_save = (MyFloat)0;
        mFightAttribute[nPos].blood = (MyFloat)0;
        mFightAttribute[nPos].health = (MyFloat)0;
        mFightAttribute[nPos].quick = (MyFloat)0;
        mFightAttribute[nPos].pro_hurt = (MyFloat)0;
    }
    public void CleanFightAttribute() { CleanFightAttribute(0); }

    //! 计算属性
    // 计算英雄属性，未计算出的属性为需另外考虑的属性。
    public void UpdateFightAttribute(ActorData refator = null) {
        // Order matters: slot 0 is cleared, slots 1, 2 and 3 are rebuilt in that order because the
        // dynamic artifact bonuses in the skill step read slots 1 and 2, and only then is slot 0
        // summed. The refator argument is used only after the sum.
        CleanFightAttribute(0);
        UpdateBaseAttribute();//! 更新基础属性值
        UpdateEquipAttribute();//! 更新装备属性
        UpdateSkillAttribute();//! 更新技能属性

        // Adds each rebuilt slot into slot 0 field by field for the core fields. Example: patt 100
        // base, 40 from equipment and 10 from skills gives slot 0 a patt of 150.
        for (int i = 1; i < mFightAttribute.Length; i++) {
            mFightAttribute[0].cri_hurt += mFightAttribute[i].cri_hurt;
            mFightAttribute[0].cri_pro += mFightAttribute[i].cri_pro;
            mFightAttribute[0].normal_skill_pro += mFightAttribute[i].normal_skill_pro;
            mFightAttribute[0].finish_skill_pro += mFightAttribute[i].finish_skill_pro;
            mFightAttribute[0].penetrate += mFightAttribute[i].penetrate;
            mFightAttribute[0].anti_penetrate += mFightAttribute[i].anti_penetrate;
            mFightAttribute[0].parry_number += mFightAttribute[i].parry_number;
            mFightAttribute[0].parry_pro += mFightAttribute[i].parry_pro;
            mFightAttribute[0].miss_pro += mFightAttribute[i].miss_pro;
            mFightAttribute[0].pre_pro += mFightAttribute[i].pre_pro;
            mFightAttribute[0].pdef += mFightAttribute[i].pdef;
            mFightAttribute[0].mdef += mFightAttribute[i].mdef;
            mFightAttribute[0].def_light += mFightAttribute[i].def_light;
            mFightAttribute[0].def_fire += mFightAttribute[i].def_fire;
            mFightAttribute[0].def_nature += mFightAttribute[i].def_nature;
            mFightAttribute[0].def_dark += mFightAttribute[i].def_dark;
            mFightAttribute[0].def_ice += mFightAttribute[i].def_ice;
            mFightAttribute[0].hp += mFightAttribute[i].hp;
            mFightAttribute[0].max_mp += mFightAttribute[i].max_mp;
            mFightAttribute[0].mp += mFightAttribute[i].mp;
            mFightAttribute[0].blood += mFightAttribute[i].blood;
            mFightAttribute[0].health += mFightAttribute[i].health;
            mFightAttribute[0].mp_recover += mFightAttribute[i].mp_recover;
            mFightAttribute[0].mp_save += mFightAttribute[i].mp_save;
            mFightAttribute[0].quick += mFightAttribute[i].quick;
            mFightAttribute[0].pro_hurt += mFightAttribute[i].pro_hurt;
            mFightAttribute[0].quick_factor += mFightAttribute[i].quick_factor;
            mFightAttribute[0].patt += mFightAttribute[i].patt;
            mFightAttribute[0].matt += mFightAttribute[i].matt;
            mFightAttribute[0].att_light += mFightAttribute[i].att_light;
            mFightAttribute[0].att_fire += mFightAttribute[i].att_fire;
            mFightAttribute[0].att_nature += mFightAttribute[i].att_nature;
            mFightAttribute[0].att_dark += mFightAttribute[i].att_dark;
            mFightAttribute[0].att_ice += mFightAttribute[i].att_ice;
            mFightAttribute[0].hitrate_pro += mFightAttribute[i].hitrate_pro;
        }

        //! 继承外部传入数据
        UpdateInheritData(refator);

        //! 公共属性乘数
        UpdateFightAttributeFactor();
        //! 破阵杀因子影响
        UpdatePainKillFightAttribute();
        //! 墓地boss因子影响
        UpdateGraveBossFactor(refator);

        //! 更新强兵弱印属性
        if (mbInStrongDebuff) {
            // Attack, defense and hp factors are the arena config's entries 1 to 3 minus the
            // money-based entries 0 to 2, each floored at 0.5. Example: 0.9 - 0.5 = 0.4 becomes
            // 0.5, while 0.8 - 0.2 gives 0.6. Every slot is scaled, not only slot 0.
            long configId = ArenaProcessManager.Instance.mStrongId;
            int money = PlayerManager.GetInstance().mnMoney;
            float[] strongDebuff1 = GameDefines.GetStrongerDebuff1(configId);
            float[] strongDebuff2 = GameDefines.GetStrongerDebuff2(money);
            float[] debuff = new float[3];
            debuff[0] = (strongDebuff1[1] - strongDebuff2[0]);
            debuff[1] = (strongDebuff1[2] - strongDebuff2[1]);
            debuff[2] = (strongDebuff1[3] - strongDebuff2[2]);

            if (debuff[0] < 0.5f) {
                debuff[0] = 0.5f;
            }
            if (debuff[1] < 0.5f) {
                debuff[1] = 0.5f;
            }
            if (debuff[2] < 0.5f) {
                debuff[2]= 0.5f;
            }


            for (int i = 0; i < mFightAttribute.Length; i++) {
                mFightAttribute[i].matt = mFightAttribute[i].matt * (MyFloat)(debuff[0]);
                mFightAttribute[i].patt = mFightAttribute[i].patt * (MyFloat)(debuff[0]);
                mFightAttribute[i].pdef = mFightAttribute[i].pdef * (MyFloat)(debuff[1]);
                mFightAttribute[i].mdef = mFightAttribute[i].mdef * (MyFloat)(debuff[1]);
                mFightAttribute[i].hp = mFightAttribute[i].hp * (MyFloat)(debuff[2]);
            }
        }
        // Starting MP never exceeds the MP cap in slot 0; the other slots are not clamped.
        if ((float)mFightAttribute[0].mp > (float)mFightAttribute[0].max_mp) {
            mFightAttribute[0].mp = mFightAttribute[0].max_mp;
        }
    }

    //! 继承外部传入数据, 用在符咒机制上
    public void UpdateInheritData(ActorData refator) {
        // With a source actor, its slots replace this actor's penetration, parry value, attack,
        // element, hit, precision, defense and hp fields slot by slot after the sum, so slot 0
        // takes the source's totals. refator needs at least as many slots; crit, parry rate,
        // dodge, speed and MP fields stay this actor's own.
        if (refator == null) {
            return;
        }
        for (int i = 0; i < mFightAttribute.Length; i++) {
            mFightAttribute[i].penetrate = refator.mFightAttribute[i].penetrate;
            mFightAttribute[i].parry_number = refator.mFightAttribute[i].parry_number;
            mFightAttribute[i].patt = refator.mFightAttribute[i].patt;
            mFightAttribute[i].matt = refator.mFightAttribute[i].matt;
            mFightAttribute[i].att_light = refator.mFightAttribute[i].att_light;
            mFightAttribute[i].att_fire = refator.mFightAttribute[i].att_fire;
            mFightAttribute[i].att_nature = refator.mFightAttribute[i].att_nature;
            mFightAttribute[i].att_dark = refator.mFightAttribute[i].att_dark;
            mFightAttribute[i].att_ice = refator.mFightAttribute[i].att_ice;
            mFightAttribute[i].hitrate_pro = refator.mFightAttribute[i].hitrate_pro;
            mFightAttribute[i].pre_pro = refator.mFightAttribute[i].pre_pro;
            mFightAttribute[i].pdef = refator.mFightAttribute[i].pdef;
            mFightAttribute[i].mdef = refator.mFightAttribute[i].mdef;
            mFightAttribute[i].def_light = refator.mFightAttribute[i].def_light;
            mFightAttribute[i].def_fire = refator.mFightAttribute[i].def_fire;
            mFightAttribute[i].def_nature = refator.mFightAttribute[i].def_nature;
            mFightAttribute[i].def_dark = refator.mFightAttribute[i].def_dark;
            mFightAttribute[i].def_ice = refator.mFightAttribute[i].def_ice;
            mFightAttribute[i].hp = refator.mFightAttribute[i].hp;
        }
    }

    //! 公共属性乘数
    public void UpdateFightAttributeFactor() {
        // Scales every slot, not only slot 0, so each part stays in proportion to the total.
        // Example: with coefficient 0 at 1.2, slot 0 patt 100 becomes 120 and the base slot's 80
        // becomes 96.
        for (int i = 0; i < mFightAttribute.Length; i++) {
            mFightAttribute[i].matt = mFightAttribute[i].matt * (MyFloat)(m_gainAppendCoefficients[0]);
            mFightAttribute[i].patt = mFightAttribute[i].patt * (MyFloat)(m_gainAppendCoefficients[0]);
            mFightAttribute[i].pdef = mFightAttribute[i].pdef * (MyFloat)(m_gainAppendCoefficients[1]);
            mFightAttribute[i].mdef = mFightAttribute[i].mdef * (MyFloat)(m_gainAppendCoefficients[1]);
            mFightAttribute[i].hp = mFightAttribute[i].hp * (MyFloat)(m_gainAppendCoefficients[2]);
        }
    }

    //! 破阵杀加成因子 
    public void UpdateBuffAttributeFactor() {
    }

    //! 破阵杀因子影响属性
    public void UpdatePainKillFightAttribute() {
        // Applies only when a battle scene exists, GGameLogic.m_baseID is 327680 and
        // PainkillManager exists. Friends scale attacks by Factors[0], defenses by Factors[2] and
        // hp by Factors[1]; every other actor scales attacks and hp by NpcAddition and keeps its
        // defenses.
        if (null != BattleSceneManager.GetInstance() && IsType(ActorType.Friend) && GGameLogic.m_baseID == 327680)
        {
            for (int i = 0; i < mFightAttribute.Length; i++)
            {
                if (PainkillManager.GetInstance() != null) {
                    mFightAttribute[i].matt = mFightAttribute[i].matt * (MyFloat)(PainkillManager.GetInstance().Factors[0]);
                    mFightAttribute[i].patt = mFightAttribute[i].patt * (MyFloat)(PainkillManager.GetInstance().Factors[0]);
                    mFightAttribute[i].pdef = mFightAttribute[i].pdef * (MyFloat)(PainkillManager.GetInstance().Factors[2]);
                    mFightAttribute[i].mdef = mFightAttribute[i].mdef * (MyFloat)(PainkillManager.GetInstance().Factors[2]);
                    mFightAttribute[i].hp = mFightAttribute[i].hp * (MyFloat)(PainkillManager.GetInstance().Factors[1]);
                }
            }      
        }
        else if (null != BattleSceneManager.GetInstance() && !IsType(ActorType.Friend) && GGameLogic.m_baseID == 327680)
        {
            for (int i = 0; i < mFightAttribute.Length; i++)
            {
                if (PainkillManager.GetInstance() != null)
                {
                    mFightAttribute[i].matt = mFightAttribute[i].matt * PainkillManager.GetInstance().NpcAddition;
                    mFightAttribute[i].patt = mFightAttribute[i].patt * PainkillManager.GetInstance().NpcAddition;
                    mFightAttribute[i].hp = mFightAttribute[i].hp * PainkillManager.GetInstance().NpcAddition;
                }
            }
        }
    }

    //! 计算英雄基础属性
    void UpdateBaseAttribute() {
        // Rebuilds slot 1 from the HeroBase row, the HeroGrow row for the hero's type id, the
        // level and the quality scales; it needs m_HeroData loaded and a HeroGrow row for that
        // typeid.
        CleanFightAttribute(1);

        //! 成长表
        HeroGrow growTable = TableManager.GetInstance().GetDataByKey(typeof(HeroGrow), mHeroData.typeid) as HeroGrow;

        //! 各项额外属性值
        float mAddG = (float)(growTable.generali) * growTable.genalicoe * (int)m_nLevel;
        float mAddM = (float)(growTable.moral) * growTable.moralcoe * (int)m_nLevel;
        // General growth is damped by morale: mFinalAddG = mAddG * (1 - mAddM / (mAddM +
        // MORAL_UNIT_BASE * level)). Example: mAddG 50, mAddM 20 and a base term of 80 give 50 *
        // (1 - 0.2) = 40. At level 0 both terms of the ratio are 0, so level must stay at least 1.
        float mFinalAddG = mAddG * (1 - mAddM / (mAddM + GameDefines.MORAL_UNIT_BASE * (int)m_nLevel));
        // Level scales only the first term of each of these bonuses; the second term is a fixed
        // product. mFinalAddSP goes to hit rate and mFinalAddApSp to precision.
        float mFinalAddSP = (int)m_nLevel * growTable.sppowergrow + growTable.spspeedgrow * growTable.spspeedcoe;
        float mFinalAddApSp = (int)m_nLevel * growTable.atspeedgrow + growTable.aspowergrow * growTable.aspowercoe;

        // Crit, penetration, parry rate and element values copy the HeroBase row without growth;
        // skill effects, dodge, starting MP and damage bonus start at 0, while quick and
        // quick_factor start at 1.
        mFightAttribute[1].cri_hurt = (MyFloat)(mHeroData.cri_hurt);
        mFightAttribute[1].cri_pro = (MyFloat)(mHeroData.cri_pro);
        mFightAttribute[1].normal_skill_pro = (MyFloat)(0);
        mFightAttribute[1].finish_skill_pro = (MyFloat)(0);

        mFightAttribute[1].penetrate = (MyFloat)(mHeroData.penetrate);
        mFightAttribute[1].anti_penetrate = (MyFloat)(mHeroData.penetratedef);
        // Parry value grows with the damped general growth under the attack scale; hp below uses
        // the same damped growth under the hp scale and weapondamage.
        mFightAttribute[1].parry_number = (MyFloat)(mHeroData.parry_number + mFinalAddG * mAddtionAttScale * growTable.parrycoe);
        mFightAttribute[1].parry_pro = (MyFloat)(mHeroData.parry_pro);
        mFightAttribute[1].miss_pro = (MyFloat)(0);
        mFightAttribute[1].pre_pro = (MyFloat)(mHeroData.pre_pro + mFinalAddApSp);
        mFightAttribute[1].hitrate_pro = (MyFloat)(mHeroData.hitrate_pro + mFinalAddSP);
        // Each stat takes its matching quality scale: patt and matt use the att scale, pdef and
        // mdef the def scale, hp the hp scale, and health and blood the heal and blood scales.
        // Changing the pairing changes every hero's base stats.
        mFightAttribute[1].patt = (MyFloat)(mHeroData.attpa + (int)m_nLevel * growTable.pattgrow * growTable.genalicoe * mAddtionAttScale);
        mFightAttribute[1].matt = (MyFloat)(mHeroData.attma + (int)m_nLevel * growTable.mattgrow * growTable.mattcoe * mAddtionAttScale);
        mFightAttribute[1].att_light = (MyFloat)(mHeroData.attlight);
        mFightAttribute[1].att_fire = (MyFloat)(mHeroData.attfire);
        mFightAttribute[1].att_nature = (MyFloat)(mHeroData.attnature);
        mFightAttribute[1].att_dark = (MyFloat)(mHeroData.attdark);
        mFightAttribute[1].att_ice = (MyFloat)(mHeroData.attice);
        mFightAttribute[1].pdef = (MyFloat)(mHeroData.petpde + (int)m_nLevel * growTable.pdefcoe * growTable.moralcoe * mAddtionDefScale);
        mFightAttribute[1].mdef = (MyFloat)(mHeroData.petmde + (int)m_nLevel * growTable.mdefgrow * growTable.mdefcoe * mAddtionDefScale);
        mFightAttribute[1].def_light = (MyFloat)(mHeroData.deflight);
        mFightAttribute[1].def_fire = (MyFloat)(mHeroData.deffire);
        mFightAttribute[1].def_nature = (MyFloat)(mHeroData.defnature);
        mFightAttribute[1].def_dark = (MyFloat)(mHeroData.defdark);
        mFightAttribute[1].def_ice = (MyFloat)(mHeroData.defice);
        mFightAttribute[1].hp = (MyFloat)(mHeroData.pethp + mFinalAddG * (growTable.weapondamage * mAddtionHpScale));
        mFightAttribute[1].max_mp = (MyFloat)(mHeroData.petmp);
        mFightAttribute[1].quick_factor = (MyFloat)(1);
        mFightAttribute[1].mp = (MyFloat)(0);
        mFightAttribute[1].health = (MyFloat)(mHeroData.petorze * mAddtionHealScale);
        mFightAttribute[1].blood = (MyFloat)(mHeroData.petblood * mAddtionBloodScale);
        mFightAttribute[1].mp_recover = (MyFloat)(mHeroData.petmpret);
        mFightAttribute[1].mp_save = (MyFloat)(mHeroData.petmpdef);
        mFightAttribute[1].quick = (MyFloat)(1);
        mFightAttribute[1].pro_hurt = (MyFloat)(0);

        // In battles flagged m_skill_free, friendly actors get an mp_save of 200 in place of their
        // table value.
        if (null != BattleSceneManager.GetInstance() && BattleSceneManager.GetInstance().m_skill_free && IsType(ActorType.Friend)) {
            mFightAttribute[1].mp_save = (MyFloat)(200);
        }
    }

    //! 更新墓地boss因子的影响属性
    public void UpdateGraveBossFactor(ActorData refator = null) {
        // Applies when GGameLogic.m_baseID is 196610, no source actor was given, the current grave
        // boss has hp other than 0 and this actor is the boss hero. Its slot 0 attacks and hp drop
        // to a tenth, e.g. 5000 hp becomes 500; defenses and slots 1 to 3 are unchanged.
        if (GGameLogic.m_baseID == 196610 && refator == null
            && Sociaty.GraveManager.Instance.CurBossInfo != null && Sociaty.GraveManager.Instance.CurBossInfo.hp != 0) {
            if (mnHeroID == Sociaty.GraveManager.Instance.CurBossInfo.bossHero.heroId) {
                mFightAttribute[0].patt = (MyFloat)((float)mFightAttribute[0].patt * 0.1f);
                mFightAttribute[0].matt = (MyFloat)((float)mFightAttribute[0].matt * 0.1f);
                mFightAttribute[0].att_fire = (MyFloat)((float)mFightAttribute[0].att_fire * 0.1f);
                mFightAttribute[0].att_dark = (MyFloat)((float)mFightAttribute[0].att_dark * 0.1f);
                mFightAttribute[0].att_ice = (MyFloat)((float)mFightAttribute[0].att_ice * 0.1f);
                mFightAttribute[0].att_light = (MyFloat)((float)mFightAttribute[0].att_light * 0.1f);
                mFightAttribute[0].att_nature = (MyFloat)((float)mFightAttribute[0].att_nature * 0.1f);
                mFightAttribute[0].hp = (MyFloat)((float)mFightAttribute[0].hp * 0.1f);
            }
        }
    }

    //! 计算装备静态属性
    float SumEquipAttr1(int nKey) {
        // Sums one attribute id over the three slots from the main, sub, extra and tempering
        // dictionaries, then adds the set bonus; tempering values go through GetGrowAttributeValue
        // for the hero's job.
        float result = 0;
        for (int i = 0; i < 3; ++i) {
            if (equipsInBody[i] != null) {
                BagData.EquipAttribute equipAtt = equipsInBody[i].bagEquipAttribute;
                // equip basic property
                if (equipAtt.mainAttrDict.ContainsKey(nKey)) {
                    result += (float)equipsInBody[i].bagEquipAttribute.mainAttrDict[nKey].att_value;
                }
                // equip generated property
                if (equipAtt.subAttrDict.ContainsKey(nKey)) {
                    result += (float)equipsInBody[i].bagEquipAttribute.subAttrDict[nKey].att_value;
                }
                // equip reinforced property
                if (equipAtt.extraAttrDict.ContainsKey(nKey)) {
                    result += (float)equipsInBody[i].bagEquipAttribute.extraAttrDict[nKey].att_value;
                }
                // equip tempering property
                if (equipAtt.porceAttrDict.ContainsKey(nKey)) {
                    float value = equipsInBody[i].bagEquipAttribute.GetGemAtt((com.elvitix.mo.message.HeroAttType)nKey);
                    result += GetGrowAttributeValue((HeroAttType)nKey, value);
                }
            }
        }

        // The set bonus is counted once per call, not once per piece.
        if (mEquipStaticAttrDict.ContainsKey(nKey))//加上套装属性
            result += (float)mEquipStaticAttrDict[nKey].att_value;
        return result;
    }

    /// <summary>
    /// Like SumEquipAttr1, except main, sub and set values are multiplied by
    /// DISPLAYED_EQUIPMENT_POWER and divided by the level, while extra and tempering values are
    /// added unscaled. Example: main 30 with a power of 10 at level 5 adds 60.
    /// </summary>
    float SumEquipAttr2(int nKey) {
        float result = 0;
        for (int i = 0; i < 3; ++i) {
            if (equipsInBody[i] != null) {
                BagData.EquipAttribute equipAtt = equipsInBody[i].bagEquipAttribute;
                // equip basic property
                if (equipAtt.mainAttrDict.ContainsKey(nKey)) {
                    result += (float)equipsInBody[i].bagEquipAttribute.mainAttrDict[nKey].att_value * GameDefines.DISPLAYED_EQUIPMENT_POWER / (int)m_nLevel;
                }
                // equip generated property
                if (equipAtt.subAttrDict.ContainsKey(nKey)) {
                    result += (float)equipsInBody[i].bagEquipAttribute.subAttrDict[nKey].att_value * GameDefines.DISPLAYED_EQUIPMENT_POWER / (int)m_nLevel;
                }
                // equip reinforced property
                if (equipAtt.extraAttrDict.ContainsKey(nKey)) {
                    result += (float)equipsInBody[i].bagEquipAttribute.extraAttrDict[nKey].att_value;
                }
                // equip tempering property
                if (equipAtt.porceAttrDict.ContainsKey(nKey)) {
                    float value = equipsInBody[i].bagEquipAttribute.GetGemAtt((com.elvitix.mo.message.HeroAttType)nKey);
                    result += GetGrowAttributeValue((HeroAttType)nKey, value);
                }
            }
        }
        if (mEquipStaticAttrDict.ContainsKey(nKey))//加上套装属性
        {
            result += (float)mEquipStaticAttrDict[nKey].att_value * GameDefines.DISPLAYED_EQUIPMENT_POWER / (int)m_nLevel;
        }
        return result;
    }

    //! 计算装备属性
    private void UpdateEquipAttribute() {
        // Clears slot 2. Set detection must run before set bonuses, and both before the sums,
        // because SumEquipAttr1 and SumEquipAttr2 read mEquipStaticAttrDict.
        CleanFightAttribute(2);

        UpdateEquipmentSet();

        //! 计算装备套装属性
        UpdateEquipmentSetAttribute();

        // Rate and effect stats use the level-scaled SumEquipAttr2; parry value, attacks,
        // defenses, element values, hp and max MP use the plain SumEquipAttr1.
        mFightAttribute[2].cri_hurt = (MyFloat)(SumEquipAttr2((int)HeroAttType.cri_hurt_2));
        mFightAttribute[2].cri_pro = (MyFloat)(SumEquipAttr2((int)HeroAttType.cri_pro_1));
        mFightAttribute[2].normal_skill_pro = (MyFloat)(SumEquipAttr2((int)HeroAttType.normal_skill_effect_5));
        mFightAttribute[2].finish_skill_pro = (MyFloat)(SumEquipAttr2((int)HeroAttType.finish_skill_effect_6));
        mFightAttribute[2].penetrate = (MyFloat)(SumEquipAttr2((int)HeroAttType.hurt_boost_7));
        mFightAttribute[2].anti_penetrate = (MyFloat)(SumEquipAttr2((int)HeroAttType.toughness_8));
        mFightAttribute[2].parry_number = (MyFloat)(SumEquipAttr1((int)HeroAttType.parry_value_9));
        mFightAttribute[2].parry_pro = (MyFloat)(SumEquipAttr2((int)HeroAttType.parry_pro_10));
        mFightAttribute[2].miss_pro = (MyFloat)(SumEquipAttr2((int)HeroAttType.miss_pro_13));
        mFightAttribute[2].quick = (MyFloat)(SumEquipAttr2((int)HeroAttType.quick_14));

        // attack_36 and def_37 apply to both members of their pair, so one combined attack id
        // raises both patt and matt.
        mFightAttribute[2].patt = (MyFloat)(SumEquipAttr1((int)HeroAttType.patt_3) + SumEquipAttr1((int)HeroAttType.attack_36));
        mFightAttribute[2].matt = (MyFloat)(SumEquipAttr1((int)HeroAttType.matt_4) + SumEquipAttr1((int)HeroAttType.attack_36));
        mFightAttribute[2].att_light = (MyFloat)(SumEquipAttr1((int)HeroAttType.att_light_15));
        mFightAttribute[2].att_fire = (MyFloat)(SumEquipAttr1((int)HeroAttType.att_fire_16));
        mFightAttribute[2].att_nature = (MyFloat)(SumEquipAttr1((int)HeroAttType.att_nature_17));
        mFightAttribute[2].att_dark = (MyFloat)(SumEquipAttr1((int)HeroAttType.att_dark_18));
        mFightAttribute[2].att_ice = (MyFloat)(SumEquipAttr1((int)HeroAttType.att_ice_19));
        mFightAttribute[2].pdef = (MyFloat)(SumEquipAttr1((int)HeroAttType.pdef_11) + SumEquipAttr1((int)HeroAttType.def_37));
        mFightAttribute[2].mdef = (MyFloat)(SumEquipAttr1((int)HeroAttType.mdef_12) + SumEquipAttr1((int)HeroAttType.def_37));
        mFightAttribute[2].def_light = (MyFloat)(SumEquipAttr1((int)HeroAttType.def_light_20));
        mFightAttribute[2].def_fire = (MyFloat)(SumEquipAttr1((int)HeroAttType.def_fire_21));
        mFightAttribute[2].def_nature = (MyFloat)(SumEquipAttr1((int)HeroAttType.def_nature_22));
        mFightAttribute[2].def_dark = (MyFloat)(SumEquipAttr1((int)HeroAttType.def_dark_23));
        mFightAttribute[2].def_ice = (MyFloat)(SumEquipAttr1((int)HeroAttType.def_ice_24));
        mFightAttribute[2].hp = (MyFloat)(SumEquipAttr1((int)HeroAttType.hp_25));
        mFightAttribute[2].mp = (MyFloat)(SumEquipAttr2((int)HeroAttType.mp_32));
        mFightAttribute[2].health = (MyFloat)(SumEquipAttr2((int)HeroAttType.healed_26));
        mFightAttribute[2].blood = (MyFloat)(SumEquipAttr2((int)HeroAttType.blood_27));
        mFightAttribute[2].mp_recover = (MyFloat)(SumEquipAttr2((int)HeroAttType.mp_recover_30));
        mFightAttribute[2].mp_save = (MyFloat)(SumEquipAttr2((int)HeroAttType.mp_save_31));
        mFightAttribute[2].max_mp = (MyFloat)SumEquipAttr1((int)HeroAttType.max_mp_35);

        // 加入星图属性
        TableStarMap starData = TableManager.GetInstance().GetData<TableStarMap>(mnStarLevel);
        // Star map values are added on top of the equipment sums; attack_1 raises both patt and
        // matt and defanse_1 both pdef and mdef, with each value first passed through
        // GetGrowAttributeValue for the job.
        if (starData != null) {
            mFightAttribute[2].cri_pro += GetGrowAttributeValue(HeroAttType.cri_pro_1, starData.cri_pro);

            mFightAttribute[2].penetrate += GetGrowAttributeValue(HeroAttType.hurt_boost_7, starData.hurt_boost);
            mFightAttribute[2].anti_penetrate += GetGrowAttributeValue(HeroAttType.toughness_8, starData.toughness);
            mFightAttribute[2].quick += GetGrowAttributeValue(HeroAttType.quick_14, starData.quick);

            mFightAttribute[2].hitrate_pro += GetGrowAttributeValue(HeroAttType.hitrate_pro_39, starData.hit_rate);
            mFightAttribute[2].pre_pro += GetGrowAttributeValue(HeroAttType.pre_pro_40, starData.precise);

            mFightAttribute[2].patt += GetGrowAttributeValue(HeroAttType.patt_3, starData.attack_1);
            mFightAttribute[2].matt += GetGrowAttributeValue(HeroAttType.matt_4, starData.attack_1);
            mFightAttribute[2].pdef += GetGrowAttributeValue(HeroAttType.pdef_11, starData.defanse_1);
            mFightAttribute[2].mdef += GetGrowAttributeValue(HeroAttType.mdef_12, starData.defanse_1);

            mFightAttribute[2].hp += GetGrowAttributeValue(HeroAttType.hp_25, starData.hp);
        }

        // 加入染色主动加成属性
        UpdateCittaProperty();
        // 加入法宝静态属性
        UpdateArtifactAttributeStatic();
        // 加入染色拿套东西
        UpdateEquipmentColorAttribute();

        DebugEquipmentInfo();
    }
        
    //! 获取装备共通品阶
    public int GetEquipmentCommonColor() {
        // Returns 0 unless all three slots are filled, else the lowest color_id among them.
        // Example: colors 3, 5 and 4 give 3.
        if (CountEquipmentSlots(false) < 3) {
            return 0;
        }
        int color = Int32.MaxValue;
        for (int i = 0; i < equipsInBody.Length; ++i) {
            if (equipsInBody[i] != null) {
                BagData.EquipAttribute equipAtt = equipsInBody[i].bagEquipAttribute;
                if (equipAtt.equipColor.color_id < color) {
                    color = equipsInBody[i].bagEquipAttribute.equipColor.color_id;
                }
            }
        }
        return color != Int32.MaxValue ? color : 0;
    }

    //! 计算套装染色属性
    private void UpdateEquipmentColorAttribute() {
        // Unlocks the first N entries of the HeroExtra row's staAttr, where N is the common color
        // clamped to the array length. Example: common color 3 with five entries adds entries 0 to
        // 2 into slot 2. Entries of type 0 are skipped, and staAttrValue must be at least as long
        // as staAttr.
        HeroExtra extraInfo = TableManager.GetInstance().GetData<HeroExtra>(mnHeroID);
        if (extraInfo == null) {
            return;
        }
        
        var dyedCnt = GetEquipmentCommonColor();
        dyedCnt = Mathf.Clamp(dyedCnt, 0, extraInfo.staAttr.Length);
        for (int i = 0; i < dyedCnt; ++i) {
            if (extraInfo.staAttr[i] != 0) {
                AddAttribute((HeroAttType)extraInfo.staAttr[i], extraInfo.staAttrValue[i], 2);
            }
        }
    }
    
    //! 装备主动染色属性
    private void UpdateCittaProperty() {
        // Adds each decoded citta property to slot 2 after growing it for the hero's job.
        if (mHeroPropertyValues == null) {
            return;
        }
        for (int i = 0; i < mHeroPropertyValues.Length; ++i) {
            HeroAttValue att = mHeroPropertyValues[i];
            float grownValue = GetGrowAttributeValue(att.att, att.att_value);
            AddAttribute(att.att, grownValue, 2);
        }
    }



    //! 合入静态法宝配置表属性
    private void UpdateArtifactAttributeStatic() {
        // Only friendly actors not flagged DisableArtifact, and only while ArtifactManager exists;
        // each in-use artifact's static entries are grown by job and added flat to slot 2.
        if (!IsType(ActorType.DisableArtifact) && ArtifactManager.instance != null && IsType(ActorType.Friend)) {
            List<Artifact> artifacts = ArtifactManager.instance.usingArtifacts;
            for (int i = 0; i < artifacts.Count; i++) {
                ArtifactAttr attr = artifacts[i].artifactAttr;
                for (int j = 0; j < attr.StaticCount; j++) {
                    HeroAttValue att = attr.getStaticAtt(j);
                    float grownValue = GetGrowAttributeValue(att.att, att.att_value);
                    AddAttribute(att.att, grownValue, 2);
                }
            }            
        }

    }
    
    // 重新计算法宝动态属性
    private void UpdateArtifactAttributeDynamic() {
        // 敌我两方都计算法宝相关属性
        if ( IsType(ActorType.Friend) && BattleSceneManager.GetInstance() != null && !BattleSceneManager.GetInstance().isBattleJBD && PetManager.GetInstance().HeroPetInfo != null ) { 
            // Friends read the hero pet's artifact while a battle scene exists and isBattleJBD is
            // false. Values go through RefactorAttribute, so stat types become fractions of base
            // plus equipment written into slot 3.
            ArtifactAttr artifactAttr = PetManager.GetInstance().HeroPetInfo.globalStateData.mArtifactInstance.artifactAttr;
            for (int j = 0; j < artifactAttr.DynamicCount; j++) {
                HeroAttValue att = artifactAttr.getDynamicAtt(j);
                RefactorAttribute(att.att, att.att_value);
            }            
        }
        // Enemies read the enemy pet's artifact while the battle is not finished; an actor
        // carrying both flags takes both branches.
        if (IsType(ActorType.Enemy) && BattleSceneManager.GetInstance() != null && !BattleSceneManager.GetInstance().IsBattleFinished() && PetManager.GetInstance().PetEnemyInfo != null ) {
            ArtifactAttr artifactAttr = PetManager.GetInstance().PetEnemyInfo.globalStateData.mArtifactInstance.artifactAttr;
            for (int j = 0; j < artifactAttr.DynamicCount; j++) {
                HeroAttValue att = artifactAttr.getDynamicAtt(j);
                RefactorAttribute(att.att, att.att_value);
            }
        }
    }

    //! 计算技能属性
    private void UpdateSkillAttribute() {
        // Clears slot 3 and fills it from three sources in turn: passive skills, social and boss
        // buffs, then dynamic artifacts; each buff goes through AttributeBuff.ChangeAttribute with
        // slot 3.
        TableBuff buffRowCache = null;
        CleanFightAttribute(3);
        for (int i = 0; i < m_HeroSkillList.Count; ++i) {
            // Only passives whose event row has skilltype 4 and type 5 count, and of their buffs
            // only rows with targetMetric 13 and valueType 1 are applied here.
            if (m_HeroSkillList[i].evtRow.skilltype == 4 && m_HeroSkillList[i].evtRow.type == 5) {
                for (int index = 0; index < m_HeroSkillList[i].buffData.Count; ++index) {
                    buffRowCache = TableManager.GetInstance().GetData<TableBuff>(m_HeroSkillList[i].buffData[index]);       //! BUFF逻辑
                    if (buffRowCache != null && buffRowCache.targetMetric == 13
                        && buffRowCache.valueType == 1) {
                        AttributeBuff.ChangeAttribute(this, buffRowCache, 3, 0f);
                    }
                }
            }
        }

        //! 社团技能/称号技能静态加成属性
        if (!IsType(ActorType.DisableSocial) && Sociaty.SociatyManager.instance != null && IsType(ActorType.Friend)) {
            // Social buffs apply only to friendly actors not flagged DisableSocial while
            // SociatyManager exists. Each gang skill with skillState above 0 that passes
            // JobSuitable for this hero's type id applies its m_buff2 and m_buff5 rows.
            Sociaty.GangMember self = Sociaty.SociatyManager.instance.mGangMemberInfo;
            for (int index = 0; index < self.SkillCount(); index++) {
                Sociaty.GangSkill recordSkill = self.SkillAt(index);
                if (recordSkill.skillState > 0 && recordSkill.JobSuitable(mHeroData.typeid)) {
                    buffRowCache = TableManager.GetInstance().GetData<TableBuff>(recordSkill.m_buff2);       //! BUFF逻辑
                    if (buffRowCache != null) {
                        AttributeBuff.ChangeAttribute(this, buffRowCache, 3, 0f);
                    }

                    buffRowCache = TableManager.GetInstance().GetData<TableBuff>(recordSkill.m_buff5);       //! BUFF逻辑
                    if (buffRowCache != null) {
                        AttributeBuff.ChangeAttribute(this, buffRowCache, 3, 0f);
                    }
                }
            }
            // Boss buff entries already hold TableBuff rows and are applied as they are.
            if (Sociaty.SociatyManager.instance.mBossSkillData != null && Sociaty.SociatyManager.instance.mBossSkillData.m_BossBuffsData != null) {
                for (int index = 0; index < Sociaty.SociatyManager.instance.mBossSkillData.m_BossBuffsData.mlBufflist.Count; index++) {
                    buffRowCache = Sociaty.SociatyManager.instance.mBossSkillData.m_BossBuffsData.mlBufflist[index];       //! BUFF逻辑
                    if (buffRowCache != null) {
                        AttributeBuff.ChangeAttribute(this, buffRowCache, 3, 0f);
                    }
                }
            }

            // The boss data's custom value is a GwShop id; inside a battle scene its freezespeed
            // string lists further buff ids to apply.
            int exchangeId = (Sociaty.SociatyManager.instance != null && Sociaty.SociatyManager.instance.mBossSkillData != null) ? Sociaty.SociatyManager.instance.mBossSkillData.custom : 0;
            if (Sociaty.SociatyManager.instance.mBossSkillData != null && exchangeId > 0 && null != BattleSceneManager.GetInstance()) {
                GwShop gwTable = TableManager.GetInstance().GetData<GwShop>(exchangeId);
                if (gwTable != null && !Strings.IsEmpty(gwTable.freezespeed)) {
                    int[] buffs = GHelper.toIntArray(gwTable.freezespeed);
                    for (int index = 0; index < buffs.Length; ++index) {
                        TableBuff buffInfo = TableManager.GetInstance().GetData<TableBuff>(buffs[index]);       //! BUFF逻辑
                        if (buffInfo != null) {
                            AttributeBuff.ChangeAttribute(this, buffInfo, 3, 0f);
                        }
                    }
                }
            }
        }

        // Must run last, after slots 1 and 2 are rebuilt, because RefactorAttribute multiplies
        // their sum.
        UpdateArtifactAttributeDynamic();

    }


    //! 进入战场后重新计算英雄属性
    public void RefactorAttribute(HeroAttType att_type, float values) {

        // Writes into slot 3. Rate-like types add the value directly; stat types add the value
        // times base plus equipment (slots 1 and 2). Example: patt 100 base and 50 equipment with
        // values 0.2 add 30. Slot 0 is not touched, so the effect shows only after the next
        // summation.
        switch (att_type) {
            case HeroAttType.cri_pro_1:// 英雄主动技能暴击概率加成:给英雄基本属性的暴击概率加成
                mFightAttribute[3].cri_pro += values;
                break;
            case HeroAttType.cri_hurt_2:// 英雄主动技能暴击伤害加成(乘数):技能攻击让最终的伤害变为X倍给英雄基本属性的暴击伤害加成
                mFightAttribute[3].cri_hurt += values;
                break;
            case HeroAttType.patt_3://英雄主动技能物攻增益
                mFightAttribute[3].patt += ((float)mFightAttribute[1].patt + (float)mFightAttribute[2].patt) * values;
                break;
            case HeroAttType.matt_4:// 英雄主动技能法攻增益
                mFightAttribute[3].matt += ((float)mFightAttribute[1].matt + (float)mFightAttribute[2].matt) * values;
                break;
            case HeroAttType.normal_skill_effect_5:
                mFightAttribute[3].normal_skill_pro += ((float)mFightAttribute[1].normal_skill_pro + (float)mFightAttribute[2].normal_skill_pro) * values;
                break;
            case HeroAttType.finish_skill_effect_6:
                mFightAttribute[3].finish_skill_pro += ((float)mFightAttribute[1].finish_skill_pro + (float)mFightAttribute[2].finish_skill_pro) * values;
                break;
            case HeroAttType.hurt_boost_7:
                mFightAttribute[3].penetrate += ((float)mFightAttribute[1].penetrate + (float)mFightAttribute[2].penetrate) * values;
                break;
            case HeroAttType.toughness_8:// PVE中发送给外部的技能效果	反穿透增加	反穿透减少
                // toughness_8 adds the value itself, not a fraction of base plus equipment.
                mFightAttribute[3].anti_penetrate += values;
                break;
            case HeroAttType.parry_value_9:// 英雄主动技能格挡值获得(格挡值加法):技能攻击让该单位获得格挡值条
                mFightAttribute[3].parry_number += ((float)mFightAttribute[1].parry_number + (float)mFightAttribute[2].parry_number) * values;
                break;
            case HeroAttType.parry_pro_10:
                mFightAttribute[3].parry_pro += values;
                break;

            case HeroAttType.pdef_11:    // 英雄主动技能物防增益
                mFightAttribute[3].pdef += ((float)mFightAttribute[1].pdef + (float)mFightAttribute[2].pdef) * values;
                break;
            case HeroAttType.mdef_12:// 英雄主动技能法防增益
                mFightAttribute[3].mdef += ((float)mFightAttribute[1].mdef + (float)mFightAttribute[2].mdef) * values;
                break;
            case HeroAttType.miss_pro_13:
                mFightAttribute[3].miss_pro += values;
                break;
            case HeroAttType.quick_14:// 英雄回合战斗主动技能速度增益
                mFightAttribute[3].quick += values;
                break;
            case HeroAttType.att_light_15:// 英雄回合战斗主动技能光神永久增益
                mFightAttribute[3].att_light += ((float)mFightAttribute[1].att_light + (float)mFightAttribute[2].att_light) * values;
                break;
            case HeroAttType.att_fire_16:// 英雄单回合战斗主动技能火神增益
                mFightAttribute[3].att_fire += ((float)mFightAttribute[1].att_fire + (float)mFightAttribute[2].att_fire) * values;
                break;
            case HeroAttType.att_nature_17:// 英雄单回合战斗主动技能自然增益
                mFightAttribute[3].att_nature += ((float)mFightAttribute[1].att_nature + (float)mFightAttribute[2].att_nature) * values;
                break;
            case HeroAttType.att_dark_18:// 英雄单回合战斗主动技能暗神增益
                mFightAttribute[3].att_dark += ((float)mFightAttribute[1].att_dark + (float)mFightAttribute[2].att_dark) * values;
                break;
            case HeroAttType.att_ice_19:// 英雄单回合战斗主动技能冰神增益
                mFightAttribute[3].att_ice += ((float)mFightAttribute[1].att_ice + (float)mFightAttribute[2].att_ice) * values;
                break;
            case HeroAttType.def_light_20:// 英雄单回合战斗主动技能光神抗性增益
                mFightAttribute[3].def_light += ((float)mFightAttribute[1].def_light + (float)mFightAttribute[2].def_light) * values;
                break;
            case HeroAttType.def_fire_21:// 英雄单回合战斗主动技能火神抗性增益 
                mFightAttribute[3].def_fire += ((float)mFightAttribute[1].def_fire + (float)mFightAttribute[2].def_fire) * values;
                break;
            case HeroAttType.def_nature_22: // 英雄单回合战斗主动技能自然抗性增益 
                mFightAttribute[3].def_nature += ((float)mFightAttribute[1].def_nature + (float)mFightAttribute[2].def_nature) * values;
                break;
            case HeroAttType.def_dark_23: // 英雄单回合战斗主动技能暗神抗性增益 
                mFightAttribute[3].def_dark += ((float)mFightAttribute[1].def_dark + (float)mFightAttribute[2].def_dark) * values;
                break;
            case HeroAttType.def_ice_24: // 英雄单回合战斗主动技能冰神抗性增益 
                mFightAttribute[3].def_ice += ((float)mFightAttribute[1].def_ice + (float)mFightAttribute[2].def_ice) * values;
                break;
            case HeroAttType.hp_25: // 英雄单回合战斗主动技能生命值增益 
                mFightAttribute[3].hp += ((float)mFightAttribute[1].hp + (float)mFightAttribute[2].hp) * values;
                break;

            case HeroAttType.healed_26:
                mFightAttribute[3].health += values;
                break;
            case HeroAttType.blood_27:
                mFightAttribute[3].blood += values;
                break;
            case HeroAttType.mp_recover_30: //! 回灵效果	
                mFightAttribute[3].mp_recover += values;
                break;
            case HeroAttType.mp_save_31:    //! 节省灵蕴	
                mFightAttribute[3].mp_save += values;
                break;

            case HeroAttType.attack_36: 
                mFightAttribute[3].matt += ((float)mFightAttribute[1].matt + (float)mFightAttribute[2].matt) * values;
                mFightAttribute[3].patt += ((float)mFightAttribute[1].patt + (float)mFightAttribute[2].patt) * values;
                break;
            case HeroAttType.def_37:
                mFightAttribute[3].pdef += ((float)mFightAttribute[1].pdef + (float)mFightAttribute[2].pdef) * values;
                mFightAttribute[3].mdef += ((float)mFightAttribute[1].mdef + (float)mFightAttribute[2].mdef) * values;
                break;
            // Types without a case, such as mp_32, max_mp_35, pro_hurt_38 and the hit and
            // precision ids, only log an error and change nothing.
            default:
                LogManager.GetInstance().LogError(mStrName + " Do not support attribute type: " + att_type);
                break;
        }
    }

    // 英雄属性
    public void AddAttribute(HeroAttType nType, float nKey, int nSlot) {
        // Adds nKey as a flat amount to the chosen slot; despite its name, nKey is the value and
        // nSlot the target slot.
        switch (nType) {
            case HeroAttType.cri_hurt_2:// 英雄主动技能暴击伤害加成(乘数):技能攻击让最终的伤害变为X倍给英雄基本属性的暴击伤害加成
                mFightAttribute[nSlot].cri_hurt += nKey;
                break;
            case HeroAttType.cri_pro_1:// 英雄主动技能暴击概率加成:给英雄基本属性的暴击概率加成
                mFightAttribute[nSlot].cri_pro += nKey;
                break;
            case HeroAttType.normal_skill_effect_5:
                mFightAttribute[nSlot].normal_skill_pro += nKey;
                break;
            case HeroAttType.finish_skill_effect_6:
                mFightAttribute[nSlot].finish_skill_pro += nKey;
                break;
            case HeroAttType.hurt_boost_7:
                mFightAttribute[nSlot].penetrate += nKey;
                break;
            case HeroAttType.toughness_8:// PVE中发送给外部的技能效果	反穿透增加	反穿透减少
                mFightAttribute[nSlot].anti_penetrate += nKey;
                break;
            case HeroAttType.parry_value_9:// 英雄主动技能格挡值获得(格挡值加法):技能攻击让该单位获得格挡值条
                mFightAttribute[nSlot].parry_number += nKey;
                break;
            case HeroAttType.parry_pro_10:
                mFightAttribute[nSlot].parry_pro += nKey;
                break;
            case HeroAttType.miss_pro_13:
                mFightAttribute[nSlot].miss_pro += nKey;
                break;
            case HeroAttType.quick_14:// 英雄回合战斗主动技能速度增益
                mFightAttribute[nSlot].quick += nKey;
                break;

            case HeroAttType.patt_3://英雄主动技能物攻增益
                mFightAttribute[nSlot].patt += nKey;
                break;
            case HeroAttType.matt_4:// 英雄主动技能法攻增益
                mFightAttribute[nSlot].matt += nKey;
                break;
            case HeroAttType.att_light_15:// 英雄回合战斗主动技能光神永久增益
                mFightAttribute[nSlot].att_light += nKey;
                break;
            case HeroAttType.att_fire_16:// 英雄单回合战斗主动技能火神增益
                mFightAttribute[nSlot].att_fire += nKey;
                break;
            case HeroAttType.att_nature_17:// 英雄单回合战斗主动技能自然增益
                mFightAttribute[nSlot].att_nature += nKey;
                break;
            case HeroAttType.att_dark_18:// 英雄单回合战斗主动技能暗神增益
                mFightAttribute[nSlot].att_dark += nKey;
                break;
            case HeroAttType.att_ice_19:// 英雄单回合战斗主动技能冰神增益
                mFightAttribute[nSlot].att_ice += nKey;
                break;
            case HeroAttType.pdef_11:    // 英雄主动技能物防增益
                mFightAttribute[nSlot].pdef += nKey;
                break;
            case HeroAttType.mdef_12:// 英雄主动技能法防增益
                mFightAttribute[nSlot].mdef += nKey;
                break;
            case HeroAttType.def_light_20:// 英雄单回合战斗主动技能光神抗性增益
                mFightAttribute[nSlot].def_light += nKey;
                break;
            case HeroAttType.def_fire_21:// 英雄单回合战斗主动技能火神抗性增益 
                mFightAttribute[nSlot].def_fire += nKey;
                break;
            case HeroAttType.def_nature_22: // 英雄单回合战斗主动技能自然抗性增益 
                mFightAttribute[nSlot].def_nature += nKey;
                break;
            case HeroAttType.def_dark_23: // 英雄单回合战斗主动技能暗神抗性增益 
                mFightAttribute[nSlot].def_dark += nKey;
                break;
            case HeroAttType.def_ice_24: // 英雄单回合战斗主动技能冰神抗性增益 
                mFightAttribute[nSlot].def_ice += nKey;
                break;
            case HeroAttType.hp_25: // 英雄单回合战斗主动技能生命值增益 
                mFightAttribute[nSlot].hp += nKey;
                break;

            case HeroAttType.mp_32:
                mFightAttribute[nSlot].mp += nKey;
                break;
            case HeroAttType.healed_26:
                mFightAttribute[nSlot].health += nKey;
                break;
            case HeroAttType.blood_27:
                mFightAttribute[nSlot].blood += nKey;
                break;
            case HeroAttType.mp_recover_30: //! 回灵效果	
                mFightAttribute[nSlot].mp_recover += nKey;
                break;
            case HeroAttType.mp_save_31:    //! 节省灵蕴	
                mFightAttribute[nSlot].mp_save += nKey;
                break;
            case HeroAttType.max_mp_35:
                mFightAttribute[nSlot].max_mp += nKey;
                break;
            case HeroAttType.attack_36:
                mFightAttribute[nSlot].matt += nKey;
                mFightAttribute[nSlot].patt += nKey;
                break;
            case HeroAttType.def_37:
                mFightAttribute[nSlot].mdef += nKey;
                mFightAttribute[nSlot].pdef += nKey;
                break;
            case HeroAttType.pro_hurt_38:
                mFightAttribute[nSlot].pro_hurt += nKey;
                break;


            // Hit rate and precision ids have no case here and only log an error.
            default:
                LogManager.GetInstance().LogError(mStrName + " Do not support attribute type: " + nType);
                break;
        }
    }

    #endregion

    #region Attribute Maniput

    //! 根据属性类型取得对应的属性值
    public static float GetGrowAttributeValue(HeroAttType attribute_type, float originalValue, int addAttrPosition) {
        // Parry value and hp are rescaled by the ratio of a HeroGrow column in row addAttrPosition
        // to the same column in row 0; other types return the value unchanged. Example: hp 100
        // with weapondamage 1.5 in the job row and 1.0 in row 0 gives 150.
        switch (attribute_type) {
            case HeroAttType.parry_value_9: {
                    HeroGrow orignalData = TableManager.GetInstance().GetData<HeroGrow>(0);
                    HeroGrow addAttrData = TableManager.GetInstance().GetData<HeroGrow>(addAttrPosition);
                    return originalValue * addAttrData.armoramounts / orignalData.armoramounts;
                }
            case HeroAttType.hp_25: {
                    HeroGrow orignalData = TableManager.GetInstance().GetData<HeroGrow>(0);
                    HeroGrow addAttrData = TableManager.GetInstance().GetData<HeroGrow>(addAttrPosition);
                    return originalValue * addAttrData.weapondamage / orignalData.weapondamage;
                }

            default:
                return originalValue;
        }
    }

    //! 根据属性类型取得对应的属性值
    public float GetGrowAttributeValue(HeroAttType attribute_type, float originalValue) {
        // Uses the job type's integer as the HeroGrow row, which the hero constructor takes from
        // the same HeroBase.typeid that UpdateBaseAttribute looks up.
        return GetGrowAttributeValue(attribute_type, originalValue, (int)mjobType);
    }

    //! 计算攻击属性总和
    public float SumAttackValue() {
        // Sum of slot 0's physical, magic and five element attacks.
        return (float)mFightAttribute[0].patt + (float)mFightAttribute[0].matt + (float)mFightAttribute[0].att_light + (float)mFightAttribute[0].att_dark + (float)mFightAttribute[0].att_ice
            + (float)mFightAttribute[0].att_nature + (float)mFightAttribute[0].att_fire;
    }
    public float Attack { get { return SumAttackValue(); } }

    //! 获取被治疗效果
    public float GetActorHealed() {
        // Clamped to HEALED_MIN..HEALED_MAX.
        return Mathf.Clamp((float)mFightAttribute[0].health, GameDefines.HEALED_MIN, GameDefines.HEALED_MAX);
    }

    //! 获取吸血效果
    public float GetActorBlood(float fAve) {
        // Clamps the value passed in, not this actor's blood attribute.
        return Mathf.Clamp(fAve, GameDefines.BLOOD_MIN, GameDefines.BLOOD_MAX);
    }

    //! 获取角色速度
    public float GetActorSpeed() {
        // Speed is quick times quick_factor, clamped to the attack speed limits; quick 1.2 with
        // factor 1 gives 1.2 when that lies inside the range.
        return Mathf.Clamp((float)mFightAttribute[0].quick * (float)mFightAttribute[0].quick_factor, GameDefines.ATTACK_SPEED_MIN, GameDefines.ATTACK_SPEED_MAX);
    }

    #endregion

    #region Buff
    public bool mbAddtionAtt {
        get {
            return mbInFixAtt;
        }

        set {
            mbInFixAtt = value;
        }
    }

    public bool mbAddtionHp {
        get {
            return mbInFixHp;
        }

        set {
            mbInFixHp = value;
        }
    }

    int m_soulScore;                            // 灵魄评分
    public int mSoulScore {                     // 灵魄评分
        get {
            return m_soulScore;
        }
        // Notifies HeroManager with skillPoint only when the score changes.
        set {
            int old = m_soulScore;
            m_soulScore = value;
            if (old != m_soulScore) {
                HeroManager.NotifyHeroChanged(this, HeroDataType.skillPoint);
            }
        }
    }
    public int SkillPoints { get { return mSoulScore; } }

    #endregion

    #region Caller Names
    // Names callers use for members above.
    public ActorData heroInfo { get { return this; } }
    /// <summary>
    /// Job type as an int.
    /// </summary>
    public int roleClass { get { return (int)mjobType; } }
    /// <summary>
    /// One bit per job: job value 2 gives 1 &lt;&lt; 2 = 4, so it can be tested against a mask of
    /// allowed jobs.
    /// </summary>
    public int class_equip_affinity { get { return 1 << (int)mjobType; } }
    public SkillInfo[][] m_arrUnit { get { return GetSkillInfo; } }        // [0] normal form, [1] transformed form
    public SkillInfo[][] hitActorData { get { return GetSkillInfo; } }
    public FightAttribute[] mActorExAttrDict { get { return mFightAttribute; } }
    /// <summary>
    /// Rarity column of the HeroBase row.
    /// </summary>
    public int _stc { get { return GetRarity; } }
    public string heroIconStr { get { return mHeroData.icon; } }
    public ActorData HeadIconData { get { return this; } }
    public ActorData mOccu { get { return this; } }
    public string key { get { return mHeroData.icon; } }
    public string m_IconAtlas { get { return mHeroData.icon; } }
    public string szName { get { return mStrName; } }
    public int SceneId { get { return mnHeroID; } }
    public int nUID { get { return mnHeroID; } }
    public int eyeType { get { return mnHeroID; } }
    public int camp { get { return GetRace; } }
    /// <summary>
    /// Returns slot 0 hp rounded up as text: 1234.2 gives "1235".
    /// </summary>
    public string heroModel { get { return Mathf.CeilToInt((float)mFightAttribute[0].hp).ToString(); } }
    /// <summary>
    /// Same array as m_TabCittaData.
    /// </summary>
    public int[] kung_id { get { return m_TabCittaData; } }

    // Values that only callers name; nothing else holds them.
    public class SlashGauge {
        public int[] limits = new int[2];                   //! [0] normal battles, [1] battle type 131073
        /// <summary>
        /// Current meter values, starting at 0; the limits are read in the pet constructor.
        /// </summary>
        public int[] values = new int[2];
    }
    public SlashGauge slashInfo = new SlashGauge();
    public class AttributeValue {
        public MyFloat CurrentValue;
    }
    public AttributeValue[] Attributes = { new AttributeValue() };      //! [0] slash damage (PVP arena state)
    public int[] m_TabCittaData;                                       //! citta ids the hero owns
    /// <summary>
    /// Returns the same coefficient array, so writes through it change m_gainAppendCoefficients.
    /// </summary>
    public float[] m_StatusParameter { get { return m_gainAppendCoefficients; } }
    public bool IsGetOff;
    public int mBlood;
    public int mLifeValue;
    public ActorData mysave { get { return this; } }
    public int mCurrentStarpartID = 1;
    public ActorData soul { get { return this; } }
    public int bigQuantity = 1;                                        //! deepest x row the actor may stand in (1..3)
    public int consZ;
    public ActorData _iBaseAttr { get { return this; } }
    public bool hpMpModified;
    #endregion

    #region EquipSet
    /// <summary>
    /// Resets the set fields, then finds a set id worn on at least two pieces, its piece count, the
    /// affix of its first piece and the lowest stage among its pieces.
    /// </summary>
    public void UpdateEquipmentSet() {
        this.mEquipSetId = 0;
        this.mEquipSetCount = 0;
        mAffixID = 0;
        mEquipSetSlotStep = int.MaxValue;
        // Counts set ids across filled slots; set_id 0 means no set and is ignored.
        Dictionary<int, int> SetIdCountDic = new Dictionary<int, int>();//套装ID 与 数目
        for (int i = 0; i < 3; i++) {
            if (equipsInBody[i] != null) {
                BagData.EquipAttribute att = equipsInBody[i].bagEquipAttribute;
                if (att.equipColor.set_id != 0) {
                    if (SetIdCountDic.ContainsKey(equipsInBody[i].bagEquipAttribute.equipColor.set_id)) {
                        SetIdCountDic[equipsInBody[i].bagEquipAttribute.equipColor.set_id]++;
                    }
                    else
                        SetIdCountDic.Add(equipsInBody[i].bagEquipAttribute.equipColor.set_id, 1);
                }
            }
        }
        // With three slots at most one set id can reach two pieces, so at most one entry
        // qualifies. Example: set ids 7, 7 and 0 with stages 5 and 3 give set 7, count 2, step 3.
        foreach (var item in SetIdCountDic) {
            if (item.Value > 1) {
                mEquipSetId = item.Key;
                mEquipSetCount = item.Value;
                for (int i = 0; i < 3; i++) {
                    if (equipsInBody[i] != null) {
                        if (mEquipSetId == equipsInBody[i].bagEquipAttribute.equipColor.set_id) {
                            // The affix comes from the first slot, in slot order, that carries the
                            // set.
                            if (mAffixID == 0) {
                                mAffixID = equipsInBody[i].bagEquipTemplate.affix_model;
                            }
                            if (equipsInBody[i].bagEquipAttribute.stage < mEquipSetSlotStep) {
                                mEquipSetSlotStep = equipsInBody[i].bagEquipAttribute.stage;
                            }
                        }
                    }
                }
            }
        }
    }

    //! 计算套装属性
    public void UpdateEquipmentSetAttribute() {
        // Rebuilds set bonuses from the EquipmentSet row: the two-piece string applies at count 2
        // or more and the three-piece string is added on top at count 3. Each bonus is valued by
        // HeroToolkit.GetHeroEquipAttribute at the lowest set piece stage with the affix row's
        // quality and first limit.
        mEquipStaticAttrDict.Clear();
        if (mEquipSetId == 0)
            return;

        // 套装属性 
        EquipmentSet setInfo = TableManager.GetInstance().GetDataByKey(typeof(EquipmentSet), mEquipSetId) as EquipmentSet;
        AffixModel setRow = TableManager.GetInstance().GetDataByKey(typeof(AffixModel), mAffixID) as AffixModel;
        if (mEquipSetCount >= 2 && !Strings.IsEmpty(setInfo.m_2addition)) {
            string[] atts = setInfo.m_2addition.Split(new char[] { ',' });
            // The strings are id,value pairs, and a trailing unpaired entry is ignored by the i +
            // 1 bound. Example: "3,100,25,500" gives entries keyed 3 and 25 with raw values 100
            // and 500. Non-numeric text makes int.Parse throw.
            for (int i = 0; i + 1 < atts.Length; i = i + 2) {
                HeroAttType att_type = (HeroAttType)int.Parse(atts[i]);
                int att_value = int.Parse(atts[i + 1]);
                BagData.EquipAttributeValue value = new BagData.EquipAttributeValue();
                value.attType = att_type;
                value.att_value = (MyFloat)HeroToolkit.GetHeroEquipAttribute(att_type, att_value, mEquipSetSlotStep, setRow.quality, setRow.limits[0], false);
                value.qualityStageModel = (MyInt)(mEquipSetSlotStep);
                // Dictionary.Add throws on a repeated key, so an attribute id may appear only once
                // across both strings.
                mEquipStaticAttrDict.Add((int)att_type, value);
            }
        }
        if (mEquipSetCount >= 3 && !Strings.IsEmpty(setInfo.m_3addition)) {
            string[] atts = setInfo.m_3addition.Split(new char[] { ',' });
            for (int i = 0; i + 1 < atts.Length; i = i + 2) {
                HeroAttType att_type = (HeroAttType)int.Parse(atts[i]);
                int att_value = int.Parse(atts[i + 1]);
                BagData.EquipAttributeValue value = new BagData.EquipAttributeValue();
                value.attType = att_type;
                value.att_value = (MyFloat)HeroToolkit.GetHeroEquipAttribute(att_type, att_value, mEquipSetSlotStep, setRow.quality, setRow.limits[0], false);
                value.qualityStageModel = (MyInt)(mEquipSetSlotStep);
                mEquipStaticAttrDict.Add((int)att_type, value);
            }
        }
    }

    // ! 查看三件装备信息和套装加成
    public void DebugEquipmentInfo() {
        // Does its work only when logging is active for the Attribute module; it gathers each worn
        // item's text and the formatted set bonuses into one string.
        if (LogManager.GetInstance().isActiveLogger && LogManager.GetInstance().LogModuleEnabled(LogManager.ModuleFilter.Attribute)) {
            string eqiupInfo = string.Empty;
            for (int i = 0; i < 3; i++) {
                if (equipsInBody[i] != null) {
                    eqiupInfo += equipsInBody[i].equipStringInfo + "\n";
                }
            }
            if (!string.IsNullOrEmpty(eqiupInfo)) {
                eqiupInfo = "【" + mStrName + "】 装备信息:\n" + eqiupInfo;
            }
            if (this.mEquipStaticAttrDict.Count > 0) {
                eqiupInfo += "套装属性: ";
                foreach (BagData.EquipAttributeValue value in this.mEquipStaticAttrDict.Values) {
                    eqiupInfo += Formatter.FormatHeroAttribute((int)value.attType, "attribute=value0", new float[] { (float)value.att_value }) + " ";
                }
            }
        }
    }
    #endregion
}
