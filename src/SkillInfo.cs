/*
 * Builds a runtime skill from table rows and JSON effect lists, and keeps the per-use counters and
 * extra-effect totals that battle code reads. The constructor picks the SkillBase row for base id
 * plus level, falling back to level 1. It may then swap to another skill id when an equipped citta
 * matches, and next loads the effect row, buff, owner extra effects, per-effect multipliers, hit
 * ranges and citta requirements, in that order. AddExtraEffect and RemoveExtraEffect apply and
 * undo JSON effect entries on the shared ExtraEffect object, and ResetExtraEffect rebuilds it from
 * the owner effects alone. Hit and miss counters are keyed per actor and raise combo evaluations
 * at set counts, while GetSkillEffectValue scales an actor's normal or terminal attack by a
 * configured multiplier.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;

/// <summary>
/// 保存技能信息+技能特殊效果运行时影响计算的信息.
/// </summary>
public class SkillInfo
{
	public int SkillIDBase;  //技能Id基础部分.
	/// <summary>
	/// Each of these aliases reads SkillIDBase live, so after a citta swap in the constructor they
	/// all return the swapped id, not the idbase argument.
	/// </summary>
	public int skillId { get { return SkillIDBase; } }
	public int skillID { get { return SkillIDBase; } }
	public int SkillConfig { get { return SkillIDBase; } }
	public int se { get { return SkillIDBase; } }
	/// <summary>
	/// The SkillBase row in use. It stays null when both constructor lookups fail or the citta swap
	/// row is missing. Action1, ResetExtraEffect and GetSkillEffectValue read it without a null
	/// check, so they need a loaded row.
	/// </summary>
	public SkillBase mSkillData;
	/// <summary>
	/// All the SkillBase properties from here down to heroInfo are read-only aliases of mSkillData.
	/// </summary>
	public SkillBase evtRow { get { return mSkillData; } }
	public SkillBase manualConf { get { return mSkillData; } }
	public SkillBase skillConfig { get { return mSkillData; } }
	public SkillBase m_skill_template { get { return mSkillData; } }
	public SkillBase m_pCSkillCfg { get { return mSkillData; } }
	public SkillBase config { get { return mSkillData; } }
	public SkillBase SpellInfo { get { return mSkillData; } }
	public SkillBase index { get { return mSkillData; } }
	public SkillBase heroInfo { get { return mSkillData; } }
	/// <summary>
	/// Effect row of the type mEffectType, keyed by mSkillTypeID. It is left null when the effect
	/// type is unknown or the constructor took the fallback path.
	/// </summary>
	public TableBase mEffectData;
	public TableBase skillObj { get { return mEffectData; } }
	public TableBase m_pstSkillEffect { get { return mEffectData; } }
	public TableBase effect { get { return mEffectData; } }
	/// <summary>
	/// Null on the fallback path or for an unknown skill type; GetHitCounter compares it with
	/// typeof(SkillHurt).
	/// </summary>
	public System.Type mEffectType; //对应的技能效果的数据类型.
	/// <summary>
	/// Null until ParseEvents finds a nonzero event id in the chosen slot.
	/// </summary>
	public SkillEvents mEvents;  //技能事件定义
	public SkillEvents Events { get { return mEvents; } }
	/// <summary>
	/// Holds whatever SkillEvents.ParseEvents returns, and stays 0 when no events were parsed.
	/// </summary>
	public float mWeight;  //选择权重

	/// <summary>
	/// The constructor always overwrites this with nextLevel, even when the fallback row base+1 was
	/// loaded, so GetSkillId then still adds the requested level.
	/// </summary>
	public int mSkillLevel = 1; //技能等级.
	public int mSkbLevel { get { return mSkillLevel; } }
	public int level { get { return mSkillLevel; } }
	public int sHp { get { return mSkillLevel; } }
	/// <summary>
	/// Filled from the comma-separated mHitTargets text, e.g. "1,3,5" becomes [1, 3, 5]; it stays
	/// empty when that text is empty.
	/// </summary>
	public List<int> mHitRanges = new List<int>();  //伤害目标判断的格子规则或技能命中率.
	/// <summary>
	/// Filled only for skill type 1. Its count is also the miss threshold in AddMissCounter.
	/// </summary>
	public List<int> mReqCittas = new List<int>();  //需要什么心法.
	public List<int> mHitPercents = new List<int>();  //每段打击的伤害百分比.
	/// <summary>
	/// The constructor adds at most the single BuffId of the row.
	/// </summary>
	public List<int> mBuffIds = new List<int>();  //技能附带的buff.
	public List<int> buffData { get { return mBuffIds; } }
	public bool mFirstHit = true;  //本次使用是否还未命中过 (首次命中效果).

	/// <summary>
	/// Shared accumulator that AddExtraEffect adds to and RemoveExtraEffect subtracts from.
	/// ResetExtraEffect swaps in a new instance, so a reference read earlier through _Skill keeps
	/// pointing at the old one.
	/// </summary>
	public ExtraEffect mExtraEffect = new ExtraEffect();  //技能拥有的额外效果.
	public ExtraEffect _Skill { get { return mExtraEffect; } }
	/// <summary>The skill's first action: its animation trigger.</summary>
	public struct SkillAction { public string name; }
	/// <summary>
	/// Builds a new struct on each read from the row's animName, so writing to the returned copy
	/// changes nothing here.
	/// </summary>
	public SkillAction Action1 { get { SkillAction a; a.name = mSkillData.animName; return a; } }

	/// 标志当前技能是否可用.技能使用失败之后还是会进入判断,技能命中未命中,或者mp不足的时候.
	public bool mStatus = true;

	//技能命中计数.表示某方对当前技能攻击的命中次数.
	//用于解解技能或者技能属性计算的时候的计数.(目前好像没有第二方的需求...)
	public Dictionary<ActorDummy, int> hitCounter = new Dictionary<ActorDummy, int>();

	//技能未命中计数.
	public Dictionary<ActorDummy, int> missCounter = new Dictionary<ActorDummy, int>();

	//被命中的目标列表
	public List<ActorDummy> hitTargets = new List<ActorDummy>();
	/// <summary>
	/// Only v_target can replace the list; the other aliases read the field each time, so they see
	/// the replacement.
	/// </summary>
	public List<ActorDummy> v_target { get { return hitTargets; } set { hitTargets = value; } }
	public List<ActorDummy> m_targets { get { return hitTargets; } }
	public List<ActorDummy> AllTargets { get { return hitTargets; } }
	public List<ActorDummy> mTargetList { get { return hitTargets; } }
	public List<ActorDummy> enemyList { get { return hitTargets; } }
	public List<ActorDummy> actors { get { return hitTargets; } }

	//---------【技能效果用到的参数】---------

	private Dictionary<int, float> mSkillEffect = new Dictionary<int, float>();  //技能/终结技能影响的效果


	/// <summary>
	/// Loads row idbase+nextLevel, e.g. 1000 at level 3 reads row 1003. chittas lists the equipped
	/// cittas and may be null, which skips the citta swap.
	/// </summary>
	public SkillInfo(int idbase, int nextLevel, int[] chittas)
	{
		SkillIDBase = idbase;
		mSkillLevel = nextLevel;
		mSkillData = TableManager.GetInstance().GetData<SkillBase>(SkillIDBase + nextLevel);
		if (mSkillData == null)
		{
			// Falls back to the level-1 row, e.g. 1001. This path returns early, so no effect row,
			// buff, extra effects, multipliers, hit ranges or citta requirements are loaded.
			mSkillData = TableManager.GetInstance().GetData<SkillBase>(SkillIDBase + 1);
			if (mSkillData == null)
			{
				LogManager.GetInstance().LogError("技能Id配置错误(1):" + SkillIDBase + ". 等级:" + nextLevel, LogManager.ModuleFilter.Default);
			}
			else
			{
				// The citta swap here uses level 1 to match the fallback row.
				CheckCittaSkillInfo(1, chittas);
			}
			return;
		}
		// May replace SkillIDBase and mSkillData with the mTransSelf skill, so every step below
		// reads the swapped row.
		CheckCittaSkillInfo(nextLevel, chittas);
		// The swap lookup can leave the row null; stop before anything dereferences it.
		if (mSkillData == null)
		{
			return;
		}

		int effectType = mSkillData.mSkillType;
		// The skill type selects the effect table's C# type. A null type skips both the effect row
		// and the 100% hit entry.
		mEffectType = SkillManager.GetEffectType(effectType);
		if (mEffectType != null)
		{
			mEffectData = TableManager.GetInstance().GetDataByKey(mEffectType, mSkillData.mSkillTypeID);
			// A damage skill hits once at full damage: ProcessHurtEffect reads mHitPercents[hit] as the
			// percent of that hit.
			if (mEffectData is SkillHurt)
			{
				mHitPercents.Add(100);
			}
		}
		if (mSkillData.BuffId != 0)
		{
			mBuffIds.Add(mSkillData.BuffId);
		}

		// Owner effects go in with equipSkill 0, so they are not recorded as equipment effects,
		// and ResetExtraEffect can replay them alone.
		AddExtraEffect(mSkillData.mOwnerEffect);

		// Fills the eid-to-multiplier map read by GetSkillEffectValue(theActor, eid); this is the
		// only place it is filled.
		ParseSkillEffect(mSkillData.mSkillEffect);

		//命中率或者伤害范围.
		if (mSkillData.mHitTargets.Length != 0)
		{
			string[] rawRanges = mSkillData.mHitTargets.Split(',');
			mHitRanges.Clear();
			for (int i = 0; i < rawRanges.Length; i++)
			{
				// int.Parse throws on a non-numeric entry, and the constructor has no catch, so
				// the exception leaves it.
				mHitRanges.Add(int.Parse(rawRanges[i]));
			}
		}

		//心法需求,有的技能需要好几个心法.
		if (mSkillData.mSkillType == 1)
		{
			mReqCittas.Clear();
			// Type 1 relies on mEffectData being a SkillHurt row; the as-cast gives null for any
			// other row type.
			SkillHurt t = mEffectData as SkillHurt;
			// Comma-separated citta ids, e.g. "12,15" gives two required cittas.
			string[] rawcittas = t.mCittaRequire.Split(',');
			for (int i = 0; i < rawcittas.Length; i++)
			{
				mReqCittas.Add(int.Parse(rawcittas[i]));
			}
		}
	}
	public SkillInfo(int idbase, int nextLevel) : this(idbase, nextLevel, null)
	{
	}

	/// <summary>
	/// Swaps to the skill named by mTransSelf when any equipped citta equals the row's mReqCitta;
	/// with no chittas, or mReqCitta 0, the row is kept. The swap keeps the level, e.g. mTransSelf
	/// 2000 at level 3 loads row 2003, and the first match ends the search.
	/// </summary>
	void CheckCittaSkillInfo(int nextLevel, int[] chittas)
	{
		if (chittas == null)
		{
			return;
		}

		//需要什么心法才满足条件.
		if (mSkillData.mReqCitta == 0)
		{
			return;
		}


		for (int i = 0; i < chittas.Length; i++)
		{
			if (chittas[i] == mSkillData.mReqCitta)     //角色装备了对应的内功.
			{
				SkillIDBase = mSkillData.mTransSelf;
				mSkillData = TableManager.GetInstance().GetData<SkillBase>(SkillIDBase + nextLevel); //重新获得skillid
				// A missing swap row is logged and leaves mSkillData null, which the constructor
				// checks next.
				if (mSkillData == null)
				{
					LogManager.GetInstance().LogError("技能Id配置错误(2):" + SkillIDBase + ". 等级:" + nextLevel, LogManager.ModuleFilter.Default);
				}
				break;
			}
		}
	}

	/**
	 * 暂时的处理方案.
	 */
	public void ParseEvents(int evid)
	{
		// evid indexes the row's mEvents array. A zero entry leaves mEvents and mWeight as they
		// were, while a nonzero one replaces both.
		if (mSkillData != null && mSkillData.mEvents[evid] != 0)
		{
			this.mEvents = new SkillEvents();
			this.mWeight = this.mEvents.ParseEvents(mSkillData.mEvents[evid]);
		}
	}
	public void ParseEvents()
	{
		// Parses event slot 0.
		ParseEvents(0);
	}

	/**
	 * 重置技能额外效果.
	 */
	public void ResetExtraEffect()
	{
		// Drops every effect added since construction, including equipment effects, and rebuilds
		// the totals from the owner effects only.
		mExtraEffect = new ExtraEffect();
		AddExtraEffect(mSkillData.mOwnerEffect);
	}

	/**
	 * 技能扩展效果增加.
	 * @param ja: 
	 */
	public void AddExtraEffect(JArray ja, int equipSkill = 0)
	{
		// Entries apply in array order. Any parse failure, or a null ja, is caught and logged, so
		// entries before the failing one stay applied.
		try
		{
			for (int i = 0; i < ja.Count; i++)
			{
				JObject jo = (JObject)ja[i];
				int eid = int.Parse(jo["id"].ToString());
				// Every entry is recorded against the equipment skill before the switch, even ids
				// the switch ignores.
				if (equipSkill != 0)
				{
					mExtraEffect.AddEquipEffect(eid, equipSkill);
				}
				switch (eid)
				{
					//自己减伤
					case (int)SkillEffectId.ReduceHurt:
						int rh = int.Parse(jo["value"].ToString());
						// An integer percent becomes a fraction, e.g. value 20 adds 0.2; repeated
						// entries add up.
						mExtraEffect.mReduceHurt += rh * 0.01f;
						break;
					//自己增伤
					case (int)SkillEffectId.AddHurt:
						// Raw value, not scaled by 0.01 like ReduceHurt.
						mExtraEffect.mAddHurt += float.Parse(jo["value"].ToString());
						break;
					//自己暴击伤害提升
					case (int)SkillEffectId.CritHurtUp:
						mExtraEffect.mCritAdd += float.Parse(jo["value"].ToString());
						break;
					//术保持伤害不变.
					case (int)SkillEffectId.SameAsLastTime:
						// Count effects only track how many sources grant them, so each added
						// source needs a matching removal.
						mExtraEffect.mSameAsLastCount++;
						break;
					//伤害保持不变后如果没有减速,就附加昏迷.
					case (int)SkillEffectId.LastTimeOkOrFast:
						mExtraEffect.mLastTimeOkOrFastCount++;
						break;
					//按目标指针位置恢复对应目标怒气
					case (int)SkillEffectId.PlusFlyTargetFactor:
						//回复消耗MP的%x
						mExtraEffect.mReturnMpCount += int.Parse(jo["value"].ToString()) * 0.01f;
						break;
					case (int)SkillEffectId.ReturnMpToTarget:
						// List effects append one object per entry, so duplicate entries stack.
						mExtraEffect.mTargetAddList.Add(new PlusMPToTarget(jo));
						break;
					case (int)SkillEffectId.ReturnMpToSelf:		//汲氤珠
						mExtraEffect.mReturnMpSelfValue += int.Parse(jo["value"].ToString()) * 0.01f;
						break;
					case (int)SkillEffectId.AutoControllMp:		//血咤珠
						mExtraEffect.mAutoControllMp++;
						break;
					case (int)SkillEffectId.AutoReturnMp:		//盈神珠
						mExtraEffect.mAutoReturnMpCount++;
						break;
					case (int)SkillEffectId.DrawMpCalcBuff:		//天须珍芜石
						mExtraEffect.mDMBuff.Add(new DrawMpReturn(jo));
						break;
					case (int)SkillEffectId.ReduceMpTotal:		//沉肃贝:精简消耗.
						mExtraEffect.mMpTotalOff += float.Parse(jo["value"].ToString()) * 0.01f;
						break;
					case (int)SkillEffectId.ReduceMpFirst:		//绮琅竹印.
						mExtraEffect.mMpFirstReduce += float.Parse(jo["value"].ToString()) * 0.01f;
						break;
					case (int)SkillEffectId.AddMpOnReduceReturn:	//噬云金瞻
						mExtraEffect.mMpOnReduceReturn++;
						break;
					case (int)SkillEffectId.AddBuffOnBuffLvUp:
						mExtraEffect.mEHDBuff.Add(new EnemyHurtBoost(jo));
						break;
					case (int)SkillEffectId.AutoControllHp:			//华鼎玉
						mExtraEffect.mAutoControllHp++;
						break;
					case (int)SkillEffectId.SlowTime:				//缠云琉光结
						mExtraEffect.mSlowTime += float.Parse(jo["value"].ToString());
						break;
					case (int)SkillEffectId.PlusMpToTarget:			//酥花翠露笛
						mExtraEffect.mPlusMpTargetList.Add(new PlusMPToTarget(jo));
						break;
					case (int)SkillEffectId.PlusEnemyBuffTime:	//黑笔
						mExtraEffect.mEBuffAddList.Add(new EnemyPlusBuff(jo));
						break;
					case (int)SkillEffectId.PlusDrawLucky:			//  昭阳冠(运势蒲竭鼠)
						mExtraEffect.mDrawLucky += float.Parse(jo["value"].ToString());
						break;
					//影响伤害的对象.
					case (int)SkillEffectId.AffectToDrawHurt:
						mExtraEffect.mDrawHurtInfo.Add(new AffectTarget(jo));
						break;
					//为减加速,状态计数系数
					case (int)SkillEffectId.CountFactor:
						// Single-slot effects overwrite, so the last such entry in the array wins.
						mExtraEffect.mCountFactor = new BuffCountEffect(jo);
						break;
					//增加提示类型.
					case (int)SkillEffectId.AddBuffHint:
						mExtraEffect.mBuffHint.Add(int.Parse(jo["buff_type"].ToString()));
						break;
					//复活之后行动次数变化.
					case (int)SkillEffectId.ReviveJoinTimeChange:
						mExtraEffect.mRjtcCount += int.Parse(jo["n"].ToString());
						break;
					//复活之后必然施法.
					case (int)SkillEffectId.ReviveCastSkill:
						mExtraEffect.mRcsCount++;
						break;
					case (int)SkillEffectId.EnemyPlusBuffTime:
						mExtraEffect.mEnemyBuffTimeList.Add(new EnemyPlusBuff(jo));
						break;
					case (int)SkillEffectId.HPReturn:
						mExtraEffect.mHPRDMGList.Add(new HpReturn(jo));
						break;
					case (int)SkillEffectId.BuffLevelUpOnRelease:
						mExtraEffect.mBLURList.Add(new EnemyHurtBoost(jo));
						break;
					case (int)SkillEffectId.ReplaceSkill:
						mExtraEffect.mReplaceSkill = new ReplaceSkillInfo(jo);
						break;
					case (int)SkillEffectId.YuWenSkill:
						mExtraEffect.mYuWenSkill = new YuWenSkill(jo);
						break;
					case (int)SkillEffectId.ChengYaoJinSkill:
						mExtraEffect.mChengyaojinSkill = new ChengYaoJinSkill(jo);
						break;
					case (int)SkillEffectId.XYMPPLUS:
						mExtraEffect.mXYMPPLUS += float.Parse(jo["value"].ToString());
						break;
					case (int)SkillEffectId.BuffAlwaysOutput:
						mExtraEffect.mBAOList.Add(int.Parse(jo["buff_id"].ToString()));
						break;
					case (int)SkillEffectId.PanguSkill:
						mExtraEffect.mPanguSkill.Add(new PanguSkill(jo));
						break;
					case (int)SkillEffectId.TianLongBa:				//天龙八
						// Set, not added: a later entry replaces the time.
						mExtraEffect.mTimeSlower = float.Parse(jo["time"].ToString());
						break;
					case (int)SkillEffectId.HpRecover:
						mExtraEffect.mHprList.Add(new HpRecover(jo));
						break;
					case (int)SkillEffectId.ExtraHurtPercent:
						mExtraEffect.mExtraHurtPercent += float.Parse(jo["value"].ToString());
						break;
					case (int)SkillEffectId.QinQiongSkill:
						mExtraEffect.mQqSkill = new QinQiongSkill(jo);
						break;
					case (int)SkillEffectId.TurnStateFactor:
						mExtraEffect.mTurnStateFactor += float.Parse(jo["factor"].ToString());
						break;
					case (int)SkillEffectId.ReleaseBuffByCount:
						mExtraEffect.mReleaseBuffByCount.Add(new BuffCountEffect(jo));
						break;
					case (int)SkillEffectId.BaseOnLastHurt:
						mExtraEffect.mBaseOnLastHurt++;
						break;
					case (int)SkillEffectId.XYSkill:
						mExtraEffect.mXySkill.Add(new XYSkill(jo));
						break;
					case (int)SkillEffectId.NotReduceSpeed:
						string buffs0 = jo["buffs"].ToString();
						// buffs holds buff ids turned into ints by GHelper.toIntArray, and each id
						// is added in turn.
						int[] buffarray0 = GHelper.toIntArray(buffs0);
						for (int j0 = 0; j0 < buffarray0.Length; j0++)
						{
							mExtraEffect.mNotReducedSpeed.Add(buffarray0[j0]);
						}
						break;
					case (int)SkillEffectId.ReleaseBuffByBuffs:
						string buffs1 = jo["buffs"].ToString();
						int[] buffarray1 = GHelper.toIntArray(buffs1);
						for (int j1 = 0; j1 < buffarray1.Length; j1++)
						{
							mExtraEffect.mReleaseBuffByBuffs.Add(buffarray1[j1]);
						}
						break;
					case (int)SkillEffectId.UsuallyHurtFactor:
						mExtraEffect.mUsuallyHurtFactor += float.Parse(jo["factor"].ToString());
						break;
					// Unknown ids are ignored, apart from the equipment record made above.
					default:
						break;
				}
			}
		}
		catch (System.Exception e)
		{
			LogManager.GetInstance().LogException("特殊技能效果配置错误.", e, LogManager.ModuleFilter.Battle);
		}
	}

	/// <summary>
	/// Undoes AddExtraEffect for the same JSON: sums are subtracted with the same scaling, counts
	/// are decremented and single slots are cleared. As on the add path, an exception stops the
	/// loop with earlier entries already undone.
	/// </summary>
	public void RemoveExtraEffect(JArray ja)
	{
		try
		{
			for (int i = 0; i < ja.Count; i++)
			{
				JObject jo = (JObject)ja[i];
				int eid = int.Parse(jo["id"].ToString());
				switch (eid)
				{
					//自己减伤
					case (int)SkillEffectId.ReduceHurt:
						int rh = int.Parse(jo["value"].ToString());
						// Must scale by 0.01 exactly as the add path did, or the total drifts.
						mExtraEffect.mReduceHurt -= rh * 0.01f;
						break;
					//自己增伤
					case (int)SkillEffectId.AddHurt:
						mExtraEffect.mAddHurt -= float.Parse(jo["value"].ToString());
						break;
					//自己暴击伤害提升
					case (int)SkillEffectId.CritHurtUp:
						mExtraEffect.mCritAdd -= float.Parse(jo["value"].ToString());
						break;
					//术保持伤害不变.
					case (int)SkillEffectId.SameAsLastTime:
						mExtraEffect.mSameAsLastCount--;
						break;
					//伤害保持不变后如果没有减速,就附加昏迷.
					case (int)SkillEffectId.LastTimeOkOrFast:
						mExtraEffect.mLastTimeOkOrFastCount--;
						break;
					//按目标指针位置恢复对应目标怒气
					case (int)SkillEffectId.PlusFlyTargetFactor:
						//回复消耗MP的%x
						mExtraEffect.mReturnMpCount -= int.Parse(jo["value"].ToString()) * 0.01f;
						break;
					case (int)SkillEffectId.ReturnMpToTarget:
						// List.Remove matches through the element type's Equals. An entry is
						// removed only when that comparison treats a freshly built object from the
						// same JSON as equal to the stored one.
						mExtraEffect.mTargetAddList.Remove(new PlusMPToTarget(jo));
						break;
					case (int)SkillEffectId.ReturnMpToSelf:		//汲氤珠
						mExtraEffect.mReturnMpSelfValue -= int.Parse(jo["value"].ToString()) * 0.01f;
						break;
					case (int)SkillEffectId.AutoControllMp:		//血咤珠
						mExtraEffect.mAutoControllMp--;
						break;
					case (int)SkillEffectId.AutoReturnMp:		//盈神珠
						mExtraEffect.mAutoReturnMpCount--;
						break;
					case (int)SkillEffectId.DrawMpCalcBuff:		//天须珍芜石
						mExtraEffect.mDMBuff.Remove(new DrawMpReturn(jo));
						break;
					case (int)SkillEffectId.ReduceMpTotal:		//沉肃珠:精简消耗.
						mExtraEffect.mMpTotalOff -= float.Parse(jo["value"].ToString()) * 0.01f;
						break;
					case (int)SkillEffectId.ReduceMpFirst:		//绮琅竹印.
						mExtraEffect.mMpFirstReduce -= float.Parse(jo["value"].ToString()) * 0.01f;
						break;
					case (int)SkillEffectId.AddMpOnReduceReturn:	//噬云金瞻
						mExtraEffect.mMpOnReduceReturn--;
						break;
					case (int)SkillEffectId.AddBuffOnBuffLvUp:
						mExtraEffect.mEHDBuff.Remove(new EnemyHurtBoost(jo));
						break;
					case (int)SkillEffectId.AutoControllHp:			//华鼎玉
						mExtraEffect.mAutoControllHp--;
						break;
					case (int)SkillEffectId.SlowTime:				//缠云琉光结
						mExtraEffect.mSlowTime -= float.Parse(jo["value"].ToString());
						break;
					case (int)SkillEffectId.PlusMpToTarget:			//酥花翠露笛
						mExtraEffect.mPlusMpTargetList.Remove(new PlusMPToTarget(jo));
						break;
					case (int)SkillEffectId.PlusEnemyBuffTime:	//黑笔
						mExtraEffect.mEBuffAddList.Remove(new EnemyPlusBuff(jo));
						break;
					case (int)SkillEffectId.PlusDrawLucky:			//  昭阳冠(运势蒲竭鼠)
						mExtraEffect.mDrawLucky -= float.Parse(jo["value"].ToString());
						break;
					case (int)SkillEffectId.AffectToDrawHurt:
						mExtraEffect.mDrawHurtInfo.Remove(new AffectTarget(jo));
						break;
					case (int)SkillEffectId.CountFactor:
						// Clears the slot no matter which entry set it, so removing one of two
						// CountFactor sources leaves none.
						mExtraEffect.mCountFactor = null;
						break;
					//增加提示类型.
					case (int)SkillEffectId.AddBuffHint:
						// Removes only the first matching hint type, matching one Add.
						mExtraEffect.mBuffHint.Remove(int.Parse(jo["buff_type"].ToString()));
						break;
					//复活之后行动次数变化.
					case (int)SkillEffectId.ReviveJoinTimeChange:
						mExtraEffect.mRjtcCount -= int.Parse(jo["n"].ToString());
						break;
					//复活之后必然施法.
					case (int)SkillEffectId.ReviveCastSkill:
						mExtraEffect.mRcsCount--;
						break;
					case (int)SkillEffectId.EnemyPlusBuffTime:
						mExtraEffect.mEnemyBuffTimeList.Remove(new EnemyPlusBuff(jo));
						break;
					case (int)SkillEffectId.HPReturn:
						mExtraEffect.mHPRDMGList.Remove(new HpReturn(jo));
						break;
					case (int)SkillEffectId.BuffLevelUpOnRelease:
						mExtraEffect.mBLURList.Remove(new EnemyHurtBoost(jo));
						break;
					case (int)SkillEffectId.ReplaceSkill:
						mExtraEffect.mReplaceSkill = null;
						break;
					case (int)SkillEffectId.YuWenSkill:
						mExtraEffect.mYuWenSkill = null;
						break;
					case (int)SkillEffectId.ChengYaoJinSkill:
						mExtraEffect.mChengyaojinSkill = null;
						break;
					case (int)SkillEffectId.XYMPPLUS:
						mExtraEffect.mXYMPPLUS -= float.Parse(jo["value"].ToString());
						break;
					case (int)SkillEffectId.BuffAlwaysOutput:
						mExtraEffect.mBAOList.Remove(int.Parse(jo["buff_id"].ToString()));
						break;
					case (int)SkillEffectId.PanguSkill:
						mExtraEffect.mPanguSkill.Remove(new PanguSkill(jo));
						break;
					case (int)SkillEffectId.TianLongBa:				//天龙八
						// Resets to -1 rather than subtracting, since the add path overwrote the
						// value.
						mExtraEffect.mTimeSlower = -1;
						break;
					case (int)SkillEffectId.HpRecover:
						mExtraEffect.mHprList.Remove(new HpRecover(jo));
						break;
					case (int)SkillEffectId.ExtraHurtPercent:
						mExtraEffect.mExtraHurtPercent -= float.Parse(jo["value"].ToString());
						break;
					case (int)SkillEffectId.QinQiongSkill:
						mExtraEffect.mQqSkill = null;
						break;
					case (int)SkillEffectId.TurnStateFactor:
						mExtraEffect.mTurnStateFactor -= float.Parse(jo["factor"].ToString());
						break;
					case (int)SkillEffectId.ReleaseBuffByCount:
						mExtraEffect.mReleaseBuffByCount.Remove(new BuffCountEffect(jo));
						break;
					case (int)SkillEffectId.BaseOnLastHurt:
						mExtraEffect.mBaseOnLastHurt--;
						break;
					case (int)SkillEffectId.XYSkill:
						mExtraEffect.mXySkill.Remove(new XYSkill(jo));
						break;
					case (int)SkillEffectId.NotReduceSpeed:
						string buffs0 = jo["buffs"].ToString();
						int[] buffarray0 = GHelper.toIntArray(buffs0);
						for (int j0 = 0; j0 < buffarray0.Length; j0++)
						{
							mExtraEffect.mNotReducedSpeed.Remove(buffarray0[j0]);
						}
						break;
					case (int)SkillEffectId.ReleaseBuffByBuffs:
						string buffs1 = jo["buffs"].ToString();
						int[] buffarray1 = GHelper.toIntArray(buffs1);
						for (int j1 = 0; j1 < buffarray1.Length; j1++)
						{
							mExtraEffect.mReleaseBuffByBuffs.Remove(buffarray1[j1]);
						}
						break;
					case (int)SkillEffectId.UsuallyHurtFactor:
						mExtraEffect.mUsuallyHurtFactor -= float.Parse(jo["factor"].ToString());
						break;
					default:
						break;
				}
			}
		}
		catch (System.Exception e)
		{
			LogManager.GetInstance().LogException("删除技能特殊效果出现错误.", e, LogManager.ModuleFilter.Battle);
		}
	}


	/**
	 * 获得skillId.
	 */
	public int GetSkillId()
	{
		// After a citta swap this uses the swapped base. After the fallback it still adds the
		// requested level, e.g. base 1000 at level 3 returns 1003 even though row 1001 was loaded.
		return (SkillIDBase + mSkillLevel);
	}

	/**
	 * 记录命中的次数,不管分别是影响什么...
	 * @param target: 默认都是敌人,除非一些特殊的技能....转账? 转血?...
	 */
	public int GetHitCounter(ActorDummy skillOwner, ActorDummy target)
	{
		// Counts are keyed by skillOwner, not target; the first call for an owner inserts 0 and
		// returns it.
		if (!hitCounter.ContainsKey(skillOwner))
		{
			// The check below passes only at the insert that makes the map hold exactly two keys,
			// so the equipment notify and evaluation fire at most once for these counters; a third
			// key no longer matches.
			hitCounter.Add(skillOwner, 0);
			//如果这个技能有哪个目标count到对方有两个目标了,就表示hitcounter增加了,打到第二个目标了.
			if (hitCounter.Count == 2 && BeheadSystem.GetInstance().hasNormalSkillFlagOpened && mEffectType == typeof(SkillHurt))
			{
				if (mSkillData.mSkillClass == 3 || mSkillData.mSkillClass == 2)//被攻击的目标数>1
				{
					//触发装备技能. 被攻击的目标数>1
					target.NotifyEquipSkillDelegate(EquipmentSkill.NormalPlus, 1);
					//成就：隔山打牛	
					if (skillOwner.IsMonster())
					{
						// The evaluation is credited to target, while the monster check is made on
						// skillOwner.
						DataManager.Instance.mUserData.addHeroEvaluate(ComboData.EvaluateType.GeShanDaNiu, target);
					}
				}
			}
		}
		return hitCounter[skillOwner];
	}

	/**
	 * 命中计数+1;
	 * @param anObj: 
	 */
	public void AddHitCounter(ActorDummy anObj)
	{
		// Creates the entry at 0 first, so the first call for an actor leaves 1.
		if (!hitCounter.ContainsKey(anObj))
		{
			hitCounter.Add(anObj, 0);
		}
		hitCounter[anObj]++;
	}


	/**
	 * 在伤害没有计算之前(伤害的计算就说明已经命中).
	 */
	public void AddMissCounter(ActorDummy selfActor, ActorDummy target)
	{
		//未命中的角色
		if (!missCounter.ContainsKey(target))
		{
			// Misses are keyed by target, unlike hits.
			missCounter.Add(target, 0);
		}
		missCounter[target]++;
		// Fires only on exact equality with the citta requirement count, e.g. with two required
		// cittas the second miss on one target triggers and the third does not. With none required
		// it never fires, since the count is at least 1 here.
		if (missCounter[target] == mReqCittas.Count && selfActor.IsMonster())
		{
			DataManager.Instance.mUserData.addHeroEvaluate(ComboData.EvaluateType.BuDongRuShan, selfActor);
		}
	}

	/**
	 * 每回合有分析=>所以需要每回合重置一些附加效果的参数..
	 */
	public void ResetExtraEffectValue(ActorDummy am)
	{

		//技能状态数的影响.
		if (mExtraEffect.mCountFactor != null)
		{
			// Counts matching buffs on am, e.g. 3 buffs with mFactor 0.1 give mValue 1.3, and no
			// buffs give 1.
			int count = am.buffPool.GetBuffCountByID(mExtraEffect.mCountFactor.mBuffType, mExtraEffect.mCountFactor.mKeyWord);
			mExtraEffect.mCountFactor.mValue = 1 + count * mExtraEffect.mCountFactor.mFactor;
		}

		//伤害相反
		if (mExtraEffect.mYuWenSkill != null)
		{
			// Clears the target held from the previous round.
			mExtraEffect.mYuWenSkill.mCurrentTarget = null;
		}

		if (mExtraEffect.mChengyaojinSkill != null)
		{
			// Zeroes the count of times the effect has run, so it starts fresh each round.
			mExtraEffect.mChengyaojinSkill.mEffectTimes = 0;
		}
	}



	/**
	 * 一般技能/终结技能，技能影响的效果解析.
	 * <data id="1" factor="1.5" value="0"/>
	 * @param ja 
	 */
	private void ParseSkillEffect(JArray ja)
	{
		// Reads id and value from each entry. A duplicate id makes Dictionary.Add throw, which is
		// caught and logged, so that entry and all after it are dropped while earlier ones stay.
		try
		{
			for (int i = 0; i < ja.Count; i++)
			{
				JObject jo = (JObject)ja[i];
				int eid = int.Parse(jo["id"].ToString());
				float eFactor = float.Parse(jo["value"].ToString());
				mSkillEffect.Add(eid, eFactor);
			}
		}
		catch (System.Exception e)
		{
			LogManager.GetInstance().LogException("终结/一般技能影响的效果配置错误.", e, LogManager.ModuleFilter.Battle);
		}
	}

	public float GetSkillEffectValue(ActorData theActor)
	{
		// Skill classes 2 and 3 use the terminal attack of the actor's first property set; every
		// other class uses normal attack.
		if (mSkillData.mSkillClass == 2 || mSkillData.mSkillClass == 3)
		{
			//terminal.
			return theActor.mProperties[0].mTerminalAtk;
		}
		else
		{
			return theActor.mProperties[0].mNormalAtk;
		}
	}

	/**
	 * @param eid:  
	 * */
	public float GetSkillEffectValue(ActorData theActor, int eid)
	{
		// The configured value multiplies the base attack, e.g. 1.5 with normal attack 200 gives
		// 300. An eid that is not configured yields 0 rather than the base.
		if (mSkillEffect.ContainsKey(eid))
		{
			return mSkillEffect[eid] * GetSkillEffectValue(theActor);
		}
		return 0;
	}
}
