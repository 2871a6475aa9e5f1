/*
 * Holds the skill slot and effect constants and the static helpers for combat skills. The helpers
 * choose the effect class for an effect type, compute damage and healing from the first hero info
 * of the caster and the target, classify target selection types, roll summon ids from JSON odds,
 * and map a skill picture flag to an icon name. Damage is computed in two stages: the SkillInfo
 * overload takes the stat-based result of the three-int overload and scales it by the effect ratio
 * plus a buff ratio, then by per-hero multipliers.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;
using UnityEngine;

public class SkillManager
{
	//技能特效表现类型
	public enum SkillEffect
	{
		Hurt = 1,		//伤害
		Heal = 2,		//治疗
		Summon = 3,		//召唤
		passivity = 4,	//被动
		Transform = 5		//变身
	}

	public enum SkillType
	{
		None = 0,//无效
		Normal = 1, //普通技能
		Transform = 2,//变身技能
		EndingSkill = 3,//统御技能
		/// <summary>
		/// Final has the same value (3) as EndingSkill, so the two compare equal and one switch
		/// cannot list both.
		/// </summary>
		Final = EndingSkill,
		AutoSkill = 4,//自动技能
		PassivitySkill = 5,//被动技能
        DeadSkill = 6,//死亡技能
	}


	//技能特效表现类型
	public static int SKILL_EFFECT_NONE = 0;//不会播放任何技能特效
	public static int SKILL_EFFECT_HURT = 1;//伤害
	public static int SKILL_EFFECT_HEAL = 2;//治疗
	public static int SKILL_EFFECT_SUMMON = 3;//召唤
	public static int SKILL_EFFECT_PASSIVITY = 4;//被动
	public static int SKILL_EFFECT_TRANS = 5;//变身

	//技能特效数值类型
	public static int SKILL_EFFECT_VALUE_NONE = 38;
	public static int SKILL_EFFECT_VALUE_RATIO_HURT = 1;
	public static int SKILL_EFFECT_VALUE_RATIO_HEAL = 2;
	public static int SKILL_EFFECT_VALUE_SUMMON = 3;
	public static int SKILL_EFFECT_VALUE_BUFF = 4;
	public static int SKILL_EFFECT_VALUE_TRANS = 5;

	// Slots of an actor's skill table (ActorData.m_SkillInfos[form][slot]); the hero's skill loop
	// (HeroBase.skilllooparray) lists slots from NORMALSKILL and AUTOSKILL.
	public const int NORMALSKILL = 0;
	public const int AUTOSKILL = 1;
	public const int ENDSKILL = 2;
	public const int TRANSFORM = 3;
	public const int DEADSKILL = 4;
	/// <summary>
	/// Equals the number of slots, one past DEADSKILL.
	/// </summary>
	public const int TECKILL_MAX = 5;

	// The same slots and effect value kinds under the names other callers use.
	public const int normalAttackSkillIndex = NORMALSKILL;
	public const int kNormalSkillIndex = NORMALSKILL;
	public const int playerNormalSkillID = NORMALSKILL;
	public const int EXTRASKILLINDEX = AUTOSKILL;
	public const int kExtraSkillIndex = AUTOSKILL;
	public const int ULTIMATESKILLINDEX = ENDSKILL;
	public const int ultimate = ENDSKILL;
	public const int EndingSkillSlot = ENDSKILL;
	public const int playerRareSkillID = ENDSKILL;
	public const int LASTSLASH = ENDSKILL;
	public const int change = TRANSFORM;
	public const int TransformSkillSlot = TRANSFORM;
	public const int TRANSSLASH = TRANSFORM;
	public const int MAIN_SKILL_POS_INDEX = ENDSKILL;
	public const int SECENDARY_SKILL_POS_INDEX = AUTOSKILL;
	public const int SpellIndex = ENDSKILL;
	public const int SpellIndex2 = TRANSFORM;
	// Slots the arena sends as skill ids, the revive skill's slot, and the offset from a slot to the
	// buff that disables it (81 ending, 82 transform; 83 disables both).
	public const int MANUAL_SKILL_1_REAL_ID = ENDSKILL;
	public const int ENDING_ATTACK_ID = ENDSKILL;
	public const int ENDING_DEFENSE_ID = TRANSFORM;
	public const int ENDING_REMOTE = AUTOSKILL;
	public const int SkillID_FuHuo = DEADSKILL;
	public const int CounterSkillIncrease = 79;
	/// <summary>Slot a player's manual skill button plays.</summary>
	public static int GetHeroTag() { return ULTIMATESKILLINDEX; }
	public static int SkillEffect_BuffHit { get { return SKILL_EFFECT_VALUE_BUFF; } }
	public static int FightAttributeBuff { get { return SKILL_EFFECT_VALUE_BUFF; } }
	public static int FightAttributeAccelBuff { get { return SKILL_EFFECT_VALUE_BUFF; } }
	public static SkillManager Instance { get { return GetInstance(); } }
	/// <summary>Slot of the skill a slash plays: the ending skill.</summary>
	public int SkillId { get { return ENDSKILL; } }
	private static SkillManager _instance = null;
	/// <summary>
	/// Creates the instance on first use and returns the same object on every later call.
	/// </summary>
	public static SkillManager GetInstance() {
        if (_instance == null) {
            _instance = new SkillManager();
        }
        return _instance;
    }
	//获取该技能的表现类型
	public static Type GetEffectType(int type)
	{
		switch (type)
		{
			case 1:
				return typeof(SkillHurt);
			case 2:
				return typeof(SkillHeal);
			case 3:
				return typeof(SkillSummon);
			case 4:
				return null;
			case 5:
				return typeof(SkillMorph);
			default:
				return null;
		}
	}


	/// <summary>
	/// Worked example: a stat result of 200 with m_fHurtRatio 1.5 and a buff ratio of 0.2 gives 200
	/// × 1.7 = 340. An m_iHurtRatio entry that maps the target's heroid to 0.5 then halves it to
	/// 170. Every matching entry multiplies in turn, so two entries for the same hero compound.
	/// </summary>
	public static float CalculateBaseHurt(SkillInfo info, SkillHurt effectData, ActorDummy displayDummy, ActorData targetData)
	{


		// The buff ratio is added to the effect ratio rather than multiplied, so the two together
		// scale the stat result once.
		float buffRatio = (float)info.GetSkillEffectValue(displayDummy.m_csActorInfo, SKILL_EFFECT_VALUE_RATIO_HURT);
		float baseHurt = CalculateBaseHurt(effectData.m_iHurtType, displayDummy.m_csActorInfo, targetData);

		baseHurt = baseHurt * (effectData.m_fHurtRatio + buffRatio);

		for(int i = 0;i < effectData.m_iHurtRatio.Count;i++)
		{
			Newtonsoft.Json.Linq.JObject jHurtRatio = effectData.m_iHurtRatio[i].ToObject<Newtonsoft.Json.Linq.JObject>();
			JToken ratioValue;
			// Each entry is a JSON object keyed by hero id as a string. An entry without the
			// target's id leaves the damage unchanged.
			if (jHurtRatio.TryGetValue(targetData.m_csActorCfg.heroid.ToString(), out ratioValue))
			{
				baseHurt = baseHurt * ratioValue.ToObject<float>();
			}
		}

		return baseHurt;
	}

	/// <summary>计算伤害
	/// 
	/// </summary>
	/// <param name="hurtType">Hurt type.</param>
	/// <param name="actionData">Action data.</param>
	/// <param name="targetData">Target data.</param>
	/// 
	public static float CalculateBaseHurt(int hurtType, ActorData actionData, ActorData targetData)
	{
		float hurt = 0;
		float defValue = 0;
		// Type 1 uses crit attack against crit defence. Types 2 to 6 add physics attack to one
		// other attack kind, and physics defence to the matching defence. Any other type leaves
		// both at 0.
		switch (hurtType)
		{
			//CrtAtt
			case 1:
				hurt = (float)actionData.m_heroInfos[0].mCrtAttack;
				defValue = (float)targetData.m_heroInfos[0].mCrtDefence;
				break;
			case 2:
				hurt = (float)actionData.m_heroInfos[0].mPhysicsAttack + (float)actionData.m_heroInfos[0].mMagicAttack;
				defValue = (float)targetData.m_heroInfos[0].mPhysicsDefence + (float)targetData.m_heroInfos[0].mMagicDefence;
				break;
			case 3:
				hurt = (float)actionData.m_heroInfos[0].mPhysicsAttack + (float)actionData.m_heroInfos[0].mMixedAttack;
				defValue = (float)targetData.m_heroInfos[0].mPhysicsDefence + (float)targetData.m_heroInfos[0].mMixedDefence;
				break;
			case 4:
				hurt = (float)actionData.m_heroInfos[0].mPhysicsAttack + (float)actionData.m_heroInfos[0].mRealAttack;
				defValue = (float)targetData.m_heroInfos[0].mPhysicsDefence + (float)targetData.m_heroInfos[0].mRealDefence;
				break;
			case 5:
				hurt = (float)actionData.m_heroInfos[0].mPhysicsAttack + (float)actionData.m_heroInfos[0].mDefaultAttack;
				defValue = (float)targetData.m_heroInfos[0].mPhysicsDefence + (float)targetData.m_heroInfos[0].mDefaultDefence;
				break;
			case 6:
				hurt = (float)actionData.m_heroInfos[0].mPhysicsAttack + (float)actionData.m_heroInfos[0].mExtraAttack;
				defValue = (float)targetData.m_heroInfos[0].mPhysicsDefence + (float)targetData.m_heroInfos[0].mExtraDefence;
				break;
			default:
				hurt = 0;
				defValue = 0;
				break;
		}

		// A negative attack is clamped to 0 before defence is applied.
		if (hurt < 0)
		{
			hurt = 0;
		}
		// Ignore-defence lowers the target's defence. For types 1 to 6 the result is then raised
		// to at least the target's m_baseHurt entry at index hurtType − 1; for other types it is
		// raised to at least 0.
		defValue = defValue - (float)actionData.m_heroInfos[0].mIgnoreDefence;
		//法伤白字问题
		if (hurtType > 0 && hurtType < 7)
		{
			if (defValue < targetData.m_baseHurt[hurtType - 1])
			{
				defValue = targetData.m_baseHurt[hurtType - 1];
			}
		}
		else if (defValue < 0)
		{
			defValue = 0;
		}

		// The reduction is def / (def + BatlLevelFactor × target grade). For example, def 100,
		// factor 10 and grade 10 keep 1 − 100/200, half the attack. A higher target grade lowers
		// the reduction for the same defence.
		return hurt * (1 - defValue / (defValue + GameDefines.BatlLevelFactor * targetData.m_grade));
	}

	//治疗
	public static float CalculateBaseHeal(SkillInfo info, ActorData displayData, ActorData targetData)
	{
		SkillHeal healData = info.m_pstSkillEffect as SkillHeal;
		float buffRatio = (float)info.GetSkillEffectValue(displayData, SKILL_EFFECT_VALUE_RATIO_HEAL);

		float healValue = 0;

		// Type 2 heals a flat m_fHealRatio times (1 + buff ratio). The other types read the ratio
		// as a percent (× 0.01) plus the buff ratio. Type 1 applies it to the target's current HP;
		// types 3 to 8 apply it to the caster's physics attack plus one other attack. For example,
		// type 3 with attack 400, ratio 50 and buff 0.1 heals 400 × 0.6 = 240. Unknown types heal
		// 0.
		switch (healData.m_iHealType)
		{
			case 1:
				healValue = (float)targetData.m_heroInfos[0].mCurHp * (healData.m_fHealRatio * 0.01f + buffRatio);
				break;
			case 2:
				healValue = healData.m_fHealRatio * (1 + buffRatio);
				break; 
			case 3:
				healValue = (float)displayData.m_heroInfos[0].mPhysicsAttack * (healData.m_fHealRatio * 0.01f + buffRatio);
				break;
			case 4:
				healValue = ((float)displayData.m_heroInfos[0].mPhysicsAttack + (float)displayData.m_heroInfos[0].mMagicAttack) * (healData.m_fHealRatio * 0.01f + buffRatio);
				break;
			case 5:
				healValue = ((float)displayData.m_heroInfos[0].mPhysicsAttack + (float)displayData.m_heroInfos[0].mMixedAttack) * (healData.m_fHealRatio * 0.01f + buffRatio);
				break;
			case 6:
				healValue = ((float)displayData.m_heroInfos[0].mPhysicsAttack + (float)displayData.m_heroInfos[0].mRealAttack) * (healData.m_fHealRatio * 0.01f + buffRatio);
				break;
			case 7:
				healValue = ((float)displayData.m_heroInfos[0].mPhysicsAttack + (float)displayData.m_heroInfos[0].mDefaultAttack) * (healData.m_fHealRatio * 0.01f + buffRatio);
				break;
			case 8:
				healValue = ((float)displayData.m_heroInfos[0].mPhysicsAttack + (float)displayData.m_heroInfos[0].mExtraAttack) * (healData.m_fHealRatio * 0.01f + buffRatio);
				break;
		}

		// The target's heal multiplier applies last, for every type.
		healValue *= targetData.GetActorHealed();

		return healValue;
	}


	//判断是否为范围技能
	public static bool IsAOESkill(SkillInfo info)
	{
		return info.m_pCSkillCfg.sel_type == 7
			|| 8 == info.m_pCSkillCfg.sel_type;
	}

	public static bool IsRandomTarget(SkillInfo skillData)
	{
		if (skillData == null) return false;

		// Selection types 31 and 46 to 48 pick random targets; a null skill counts as not random.
		switch (skillData.m_pCSkillCfg.sel_type)
		{
			case 31:
			case 46:
			case 47:
			case 48:
				return true;
		}

		return false;
	}

	public static List<int> GetSummonIds(JArray jSummonIds)
	{
		List<int> rlSummonIds = new List<int>();
		// The shared static table is cleared on every call, so this method cannot run reentrantly.
		// A zero odds entry repeats a cumulative key, so that entry is skipped.
		_dicTmp.Clear ();
		float nOddsTmp = 0.0f;
		for(int i = 0;i < jSummonIds.Count;i++)
		{
			JObject jSummonId = (JObject)jSummonIds[i];
			nOddsTmp += float.Parse(jSummonId["odds"].ToString());
			if (!_dicTmp.ContainsKey(nOddsTmp))
				_dicTmp.Add(nOddsTmp,jSummonId["id"].ToString());
		}
		// Example: odds 30 and 70 give keys 30 and 100. A roll of 45 passes key 30 and stops at
		// key 100, returning that entry's ids. If the odds add up to less than 100, a high roll
		// can match no key and the list comes back empty.
		float nRand = UnityEngine.Random.Range(0.0f,100.0f);
		foreach (KeyValuePair<float, string> kvp in _dicTmp)
		{
			if(nRand <= kvp.Key)
			{
				// One entry may list several ids separated by commas, and all of them are
				// returned.
				var idStrs = kvp.Value.Split(',');
				for(int i = 0; i < idStrs.Length; ++i)
				{
					rlSummonIds.Add (int.Parse(idStrs[i]));
				}
				break;
			}
		}

		return rlSummonIds;
	}

	/// <summary>
	/// Only an array with exactly one entry yields a name. Its first comma-separated id is looked
	/// up as a Monster, that monster's heroid as a HeroBase, and the hero's name as a Dictionary
	/// row whose text is returned.
	/// </summary>
	public static string GetSummonName(JArray jSummonIds)
	{
		if(jSummonIds.Count == 1)
		{
			for(int i = 0;i < jSummonIds.Count;i++)
			{
				JObject jSummonId = (JObject)jSummonIds[i];
				string[] arrStrs = jSummonId["id"].ToString().Split(',');
				if(arrStrs.Length > 0)
				{
					Monster monsterData = TableManager.GetInstance().GetDataByKey (typeof(Monster), int.Parse (arrStrs [0])) as Monster;
					HeroBase heroData = TableManager.GetInstance().GetDataByKey (typeof(HeroBase), monsterData.heroid) as HeroBase;
					Dictionary dicData = TableManager.GetInstance ().GetDataByKey (typeof(Dictionary), heroData.name) as Dictionary;
					return dicData.context;
				}

			}
		}


		return string.Empty;
	}

	/// <summary>
	/// skillpic is matched as a single flag value, with 16 and 128 sharing one icon. A combined
	/// value, any other value or a null config gives an empty name.
	/// </summary>
	public static string GetSkillTypeIcon(SkillBase pSkillCfg)
	{
		if(pSkillCfg == null)
			return string.Empty;
		
		switch(pSkillCfg.skillpic)
		{
		case 1:
			return "skill_damage";
		case 2:
			return "skill_strong";
		case 4:
			return "skill_call";
		case 8:
			return "skill_protect";
		case 16:
		case 128:
			return "skill_limit";
		case 32:
			return "skill_stop";
		case 64:
			return "skill_heal";
		case 256:
			return "skill_aoe";
		}

		return string.Empty;
	}

    /// <summary>
    /// Scratch table for GetSummonIds, keyed by cumulative odds; being public and static, its
    /// contents are replaced on each call.
    /// </summary>
    public static Dictionary<float, string> _dicTmp = new Dictionary<float, string>();
};
