/*
 * Keeps the buffs on one actor, grouped by effect ID into lists, and runs them each frame. AddBuff
 * first rolls the hit chance. It then applies the immunity and control gates and decides, by buff
 * type, whether to replace, reuse or stack. Last, it builds and initialises the buff and applies
 * any dizziness or cleanse that the effect ID calls for. Update ticks each buff and removes those
 * whose duration is spent or whose caster died, telling any parent group. Remove only zeroes
 * durations, so the next unpaused Update does the destroying, while the Get and Has queries read
 * table parameters of buffs under an effect ID.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElviTix;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using expression.fundation.tools;
using expression.fundation;
using expression;
using steam.cd.ai;

public class BuffPool : MonoBehaviour
{
  /// <summary>
  /// The actor the buffs act on; Update and AddBuff read it without a null check, so it must be set
  /// before the first frame.
  /// </summary>
  private ActorDummy m_Owner;
	
	/// <summary>
	/// Effect ID to the buffs of that effect; a key can map to an empty list, so presence checks
	/// also test Count.
	/// </summary>
	private Dictionary<int, List<Buff>> m_buffDic = new Dictionary<int, List<Buff>>();

	public static int bufftotal = 78;
	/// <summary>
	/// Same effect ID as the literal 72 that blocks positive buffs in AddBuff.
	/// </summary>
	public const int PeakDamageBuff = 72;   // 峰值伤害Buff

	#region 属性访问器
	/// <summary>
	/// Both properties read and write the same field.
	/// </summary>
	public ActorDummy oOwner
	{
		get { return m_Owner; }
		set { m_Owner = value; }
	}
	public ActorDummy Owner { get { return m_Owner; } set { m_Owner = value; } }
	#endregion


  /// <summary>
  /// Clear runs MannualDestroy on every buff before the references are dropped.
  /// </summary>
  protected void OnDestroy()
  {
    Clear();
    m_Owner = null;
    m_buffDic = null;
  }
  private void Update () 
	{
		// A paused owner freezes all timers, including durations zeroed by Remove.
		if (m_Owner.IsPause())
			return;

		var iter = m_buffDic.GetEnumerator();
		try
		{
			while (iter.MoveNext())
			{
				var buffList = iter.Current.Value;
				// Walking backwards lets RemoveAt drop the current entry without skipping the next
				// one.
				for (int i = buffList.Count - 1; i >= 0; i--)
				{
					Buff buff = buffList[i];
					buff.Update();
					// Buffs with iDispelTurn 1 end as soon as their caster dies; other values
					// outlive the caster.
					if (buff.mainDurationSecond <= 0f || (buff.caster.isDie && buff.tableBuff.iDispelTurn == 1))
					{
						buff.MannualDestroy();
						buffList.RemoveAt(i);
						// Tells the owning group that this child ended; MaskBuff.RemoveLinkedBuff
						// ignores a child it no longer lists, so this call does nothing after
						// Remove has already reported it.
						if (null != buff.parentBuff)
							buff.parentBuff.RemoveLinkedBuff(buff);
					}
				}
			}
		}
		catch (System.InvalidOperationException e)
		{
			//list更新时可能会删除，导致迭代器失效
			LogManager.GetInstance().LogWarning(m_Owner.name + " Buff Pool Update Exception. Buff Type:" + iter.Current.Key, LogManager.ModuleFilter.Default);
			LogManager.GetInstance().LogWarning(e.StackTrace, LogManager.ModuleFilter.Default);
		}
	}

	#region 特定Buff的增加及计算
	/// <summary>
	/// 添加Buff
	/// </summary>
	/// <param name="i_BuffID"></param>
	/// <returns></returns>
	public Buff AddBuff(int i_BuffID, ActorDummy caster, SkillInfo skill)
	{
		// 死亡的目标不能再被添加Buff(包括没上Buff就死了的，否则就残留Buff了)
		if (null == caster || caster.isDie)
			return null;

		//判断Buff是否计算命中
        TableBuff buffaTable = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), i_BuffID) as TableBuff;
		// Unity's float Range includes both ends, so a combined chance of 100 or more always hits.
		float fRandom = UnityEngine.Random.Range(0f, 100);    // 对目标进行 0～100 随机数运算
		float fHitRatio = 0f;   // 命中率初始化为 0，下面会重新计算，如果 skill为null，则直接算出一定命中(添加无命中率的Buff都传null)
		if (skill != null)
		{
			// 命中率修正为 0～100 范围内
			fHitRatio = skill.GetSkillEffectValue(caster.moHeroInfo, SkillManager.SkillEffect_BuffHit) * 100f;
		}

		// 判断命中的Buff添加真正的Buff
		if (fRandom <= buffaTable.iHitRatio + fHitRatio)
		{   // 命中给对方添加对应BuffID的Buff
            // A hit needs the roll to be at most the table chance plus the skill bonus: iHitRatio
            // 30 and a BuffHit value of 0.2 give 50. A miss returns null, just like a rejection.
            return AddBuff(buffaTable, caster, skill);
		}

		// 如果都不满足，则表示对方Buff失败
		return null;

	}
	/// <summary>
	/// No skill is passed, so only the table's own iHitRatio decides the roll.
	/// </summary>
	public Buff AddBuff(int i_BuffID, ActorDummy caster)
	{
		return AddBuff(i_BuffID, caster, null);
	}

    /// <summary>
    /// 添加Buff
    /// </summary>
    /// <param name="buffTable"></param>
    /// <returns></returns>
    public Buff AddBuff(TableBuff buffTable, ActorDummy caster, SkillInfo skill)
    {
		// 死亡的目标不能再被添加Buff(包括没上Buff就死了的，否则就残留Buff了)
		if (null == caster)
            return null;

        // Unlike the ID overload, a dead caster is still accepted here if it has the SkillID_FuHuo
        // skill.
        if (caster.isDie)
        {
            if (!caster.moHeroInfo.HasSkill(SkillManager.SkillID_FuHuo))
            {
                return null;
            }
        }
		// 开始添加对应BuffID的Buff
		// 首先判断对方是否有免疫负面Buff
		if (buffTable.iDebuffType == 1)
		{
			// Negative buffs: 43 and 72 skip all immunity, stuns 37 and 91 are blocked only by
			// effect 87, and any other debuff is blocked by effects 39, 29, 30, 45 or 87.
			switch (buffTable.iEffectID)
			{
			case 43:  // 致命Buff
			case 72:    // 峰值伤害-受特殊控制Buff
				break;
			case 37:  // 眩晕Buff
			case 91:  //全免疫眩晕
				// 免眩流检测,免疫任何眩晕效果
				if (HasBuff(87) == true)
				{
					// Each rejection shows an Immune number at the owner's head bone.
					DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(m_Owner.gameObject,"Bip001 Head").transform, DamageInfoManager.TypeID.Immune);
					return null;
				}
				break;

			default:// 其他负面Buff
				// 如果负面Buff存在，就不会给对方添加新Buff
				if (HasBuff(39) == true ||
					HasBuff(29) == true ||
					HasBuff(30) == true ||
					HasBuff(45) == true ||
					HasBuff(87) == true
					)
				{
					DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(m_Owner.gameObject,"Bip001 Head").transform, DamageInfoManager.TypeID.Immune);
					return null;
				}
				break;
			}
		}
        else
        {
			// Positive buffs: effects 39 and 87 always pass; any other is blocked while effect 72
			// is on the owner.
			switch (buffTable.iEffectID)
			{
			case 39:
			case 87:
				break;

			default:// 其他正面Buff
					// 如果存在72号Buff，就不会给对方添加正面Buff
				if (HasBuff(72) == true)
				{
					DamageInfoManager.Instance.showDamage(GHelper.getSubGameObjectByPath(m_Owner.gameObject,"Bip001 Head").transform, DamageInfoManager.TypeID.Immune);
					return null;
				}
				break;
			}
		}

        //免疫通用前置检查
        if (buffTable.iEffectID == 43 && (m_Owner.brainTreeObj.tableObj.iLockedState & buffTable.iParamA) == 0)
        {
            // Effect 43 needs the owner's iLockedState to share a bit with the buff's iParamA:
            // state 5 and iParamA 4 pass, iParamA 2 does not.
            return null;
        }

        if (buffTable.iEffectID == 37
            || buffTable.iEffectID == 84
            || buffTable.iEffectID == 91)
        {
            // Owners whose table disallows hard control can still be stunned by 37, 84 or 91 while
            // idle, but not in any other action state.
            if (m_Owner.brainTreeObj.tableObj.iEnableHardControl == 0 && m_Owner.curActionState.curStateHashName != ActorState.StateHash.hash_idle)
            {
                return null;
            }
        }

		// The list is created before the later rejections, so an effect ID can stay in the
		// dictionary with no buffs.
		if (m_buffDic.ContainsKey(buffTable.iEffectID) == false)
		{
			m_buffDic.Add(buffTable.iEffectID, new List<Buff>());
		}
		List<Buff> buffList = m_buffDic[buffTable.iEffectID];

		if(buffTable.iBuffType == 2)
		{
			// For these effects a second type-2 buff never stacks. The first live one keeps its
			// object and takes the longer duration, and null is returned. Example: with 1.5 s left
			// and a table duration of 3, the time becomes 3; with 4 s left it stays 4.
			if(buffTable.iEffectID == 37 || buffTable.iEffectID == 84 || buffTable.iEffectID == 39 || buffTable.iEffectID == 87 || buffTable.iEffectID == 91)
			{
				for(int i = 0; i < buffList.Count; i++)
				{
					if(buffList[i] != null)
					{
						if(buffTable.iDurationTime > buffList[i].mainDurationSecond)
						{
							buffList[i].mainDurationSecond = buffTable.iDurationTime;
						}
						return null;
					}
				}
			}
			// Other type-2 buffs replace whatever is under the effect ID; each old one is
			// destroyed before the new one is built.
			for(int i = 0; i < buffList.Count; i++)
			{
				if(buffList[i] != null)
				{
				buffList[i].MannualDestroy();
                buffList[i] = null;
				}
			}
			buffList.Clear();
		}

		Buff buff = null;

		// Only types 1 to 8 produce a buff; the calls after the switch use it without a null
		// check.
		switch (buffTable.iBuffType)
		{
		case 1: buff = new AttributeBuff(buffTable, m_Owner, caster); buffList.Add(buff); break;
		case 2: buff = new Buff(buffTable, m_Owner, caster); buffList.Add(buff); break;
		case 3: buff = new TimeTriggerBuff(buffTable, m_Owner, caster); buffList.Add(buff); break;
		case 4: buff = new HitTriggerBuff(buffTable, m_Owner, caster); buffList.Add(buff); break;
		case 5: buff = new EquipSkillBuff(buffTable, m_Owner, caster); buffList.Add(buff); break;

		case 6:
			// Type 6 reuses the first buff of the same iLevel, so the Init below runs on it again
			// instead of a second buff being added.
			for (int i = 0; i < buffList.Count; i++)
			{
				if (buffList[i].tableBuff.iLevel == buffTable.iLevel)
				{
					buff = buffList[i];
					break;
				}
			}
			if (buff == null) { buff = new OverlapBuff(buffTable, m_Owner, caster); buffList.Add(buff); }
			break;
		case 7:
			// Type 7 groups are keyed by iParamB, the mask table row. A new group is initialised
			// before AddLevel, and once AddLevel has raised its level count, the Init after the
			// switch skips the base setup.
			for (int i = 0; i < buffList.Count; i++)
			{
				if (buffList[i].tableBuff.iParamB == buffTable.iParamB)
				{
					buff = buffList[i];
					break;
				}
			}
			if (buff == null) 
			{ 
				buff = new MaskBuff(buffTable, m_Owner, caster); 
				buffList.Add(buff);
				buff.Init(skill);
			}
			(buff as MaskBuff).AddLevel(skill,buffTable);
			break;
        case 8: buff = new ExpressionBuff(buffTable, m_Owner, caster); buffList.Add(buff); break;
		}


        // HitTriggerBuff sets its hit count in Init, which AddEffectIcon then shows, so this order
        // matters.
        buff.Init(skill);
        buff.AddEffectIcon();


		// 初始化完后根据id 判断特殊状态
		switch (buffTable.iEffectID)
		{
		// Stun effects 37, 84 and 91 mark the owner dizzy, the same IDs GetDizzyBuff checks; only
		// 37 also runs OnBuff37.
		case 37:
			m_Owner.isDizzy = true;
			m_Owner.OnBuff37();
			break;
		case 84:
		case 91:
			m_Owner.isDizzy = true;
			break;
		// Effect 87 cleanses immune-flagged debuffs including stun 37; 39 does so but leaves 37;
		// 72 cleanses immune-flagged type-0 buffs. A cleanse that removed anything adds an
		// evaluation tag when the caster is isRussian and not a monster.
		case 87:
            if (Clear(1, true) && caster.isRussian && !caster.IsMonster())
            {
                //给自己的式神加评语tag
                DataManager.Instance.tagGame.addHeroEvaluate(ComboData.EvaluateType.DiJinQianHua, caster);
            }
			break;
		case 39:
            if (Clear(1, false) && caster.isRussian && !caster.IsMonster())
            {
                //给自己的式神加评语tag
                DataManager.Instance.tagGame.addHeroEvaluate(ComboData.EvaluateType.DiJinQianHua, caster);
            }
        	break;
		case 72:
			if (Clear(0, false) && caster.isRussian && !caster.IsMonster())
            {
                //给自己的式神加评语tag
                DataManager.Instance.tagGame.addHeroEvaluate(ComboData.EvaluateType.DiJinQianHua, caster);
            }
			break;
        default:
            break;
		}

		// 添加父有子无的Buff
		if (buff.tableBuff.iSubBuffID[0] != 0 && HasBuff(buff.tableBuff.iSubBuffID[0]) == true)
		{
			// iSubBuffID holds an effect ID and a number of seconds: with {52, 3} and effect 52
			// already on the owner, the new buff lasts 3 s longer.
			buff.mainDurationSecond += buff.tableBuff.iSubBuffID[1];    // 加上固定秒数
		}
		return buff;
	}

	/// <summary>
	/// 查询指定Buff类型获取BuffObject
	/// </summary> 
	/// <returns></returns>
	public Buff GetFirstBuff(int i_EffectID)
	{
		// Returns the first remaining entry, whether or not a HitTriggerBuff still has hits left.
		List<Buff> buffList = null;
		m_buffDic.TryGetValue(i_EffectID, out buffList);

		if (null != buffList && buffList.Count > 0)
		{
			return buffList[0];
		}

		return null;
	}

    /// <summary>
    /// 查询有效的Buff
    /// </summary> 
    /// <returns></returns>
    public Buff GetFirstActiveBuff(int i_EffectID)
    {
        // Skips entries whose IsActive is false, such as a HitTriggerBuff with no hits left that
        // Update has not removed yet.
        List<Buff> buffList = null;
        m_buffDic.TryGetValue(i_EffectID, out buffList);

        if (null != buffList )
        {
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i].IsActive())
                {
                    return buffList[i];
                }
            }
        }

        return null;
    }

	/// <summary>
	/// 判断特定的Buff是否存在
	/// </summary>
	/// <param name="i_EffectID"></param>
	/// <returns></returns>
	public bool HasBuff(int i_EffectID)
	{
		// An effect ID whose list has emptied answers false.
		List<Buff> buffList = null;
		m_buffDic.TryGetValue(i_EffectID, out buffList);

		if (null != buffList && buffList.Count > 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
    /// 判断特定的Buff是否存在,同时可指定ID,通过加成和不加成程度
	/// </summary>
	/// <param name="i_EffectID"></param>
	/// <returns></returns>
    public bool HasBuff(int i_EffectID, int id, int modification)
	{
		// An id of 0 or less matches any level. Non-attribute buffs match outright. An
		// AttributeBuff matches only as a debuff whose value has the sign of modification, or any
		// debuff when modification is 0. Example: value -20 with modification -1 gives 20 and
		// matches; with modification 1 it gives -20 and fails.
		List<Buff> buffList = null;
		m_buffDic.TryGetValue(i_EffectID, out buffList);

		if (null != buffList)
		{
			for (int i = 0; i < buffList.Count; i++)
			{
                if (id <= 0 || id == buffList[i].tableBuff.iLevel)
                {
                    if (buffList[i].tableBuff.iBuffType != 1)
                    {
                        return true;
                    }
                    AttributeBuff attBuff = buffList[i] as AttributeBuff;
                    if (attBuff.isDebuff && attBuff.fAttributeValue * modification >= 0f)
                    {
                        return true;
                    }
                }
			}
		}

		return false;
	}

	public int GetBuffCountByType(int i_EffectID)
	{
		if (m_buffDic.ContainsKey(i_EffectID) == false)
			return 0;
		int buffCount = 0;
		if (m_buffDic[i_EffectID] != null)
		{
			for (int i = 0; i < m_buffDic[i_EffectID].Count; i++)
			{
				Buff buff = m_buffDic[i_EffectID][i];
				if (null != buff)
				{
					// Each buff counts its levels, but at least 1: a HitTriggerBuff with 3 hits
					// left plus a MaskBuff with no levels counts 3 + 1 = 4.
					buffCount += Mathf.Max(1, buff.GetLevelCount());
				}
			}
		}
		return buffCount;
	}

    public List<Buff> GetBuffsByType(int effectID)
    {
        // Returns the pool's own list, not a copy, or null when the effect ID was never added or
        // has been removed.
        List<Buff> buffList = null;
        m_buffDic.TryGetValue(effectID, out buffList);
        return buffList;
    }


	public int GetBuffCountByID(int i_EffectID , int id)
	{
		if (m_buffDic.ContainsKey(i_EffectID) == false)
			return 0;
		int buffCount = 0;
		if (m_buffDic[i_EffectID] != null)
		{
			for (int i = 0; i < m_buffDic[i_EffectID].Count; i++)
			{
				Buff buff = m_buffDic[i_EffectID][i];
				// Counts like GetBuffCountByType, limited to buffs whose iLevel equals id.
				if (null != buff && buff.tableBuff.iLevel == id)
				{
					buffCount += Mathf.Max(1, buff.GetLevelCount());
				}
			}
		}
		return buffCount;
	}

	/// <summary>
	/// 清空Buff
	/// </summary>
	public void Clear()
	{
		var objEnumerator = m_buffDic.GetEnumerator();//本来是KeyValuePair<int, Dictionary> 结果在Clear 里面修改会出问题
		while(objEnumerator.MoveNext())
		{
			for (int i = 0; i < objEnumerator.Current.Value.Count; i++)
			{
				// MannualDestroy runs for every buff before the lists and the dictionary are
				// emptied.
				objEnumerator.Current.Value[i].MannualDestroy();
			}
			objEnumerator.Current.Value.Clear();
		}
		m_buffDic.Clear();
    }

    /// <summary>
    /// 清空Buff(根据Debuff类型)
    /// </summary>
    public bool Clear(int buffRule, bool specialImmune)
    {
        var immune = false;
        // Keys are copied so entries can be removed from the dictionary inside the loop.
        List<int> buffKeys = new List<int>(m_buffDic.Keys);
        for (int i = 0; i < buffKeys.Count; i++)
        {
            List<Buff> buffList = m_buffDic[buffKeys[i]];
            for (int j = buffList.Count - 1; j >= 0; j--)
            {
                Buff buff = buffList[j];
                // Stun 37 is cleansed only when specialImmune is set.
                if (buff.tableBuff.iEffectID == 37 && !specialImmune)
                {
                    continue;
                }
                // Only buffs flagged iImmune 1 whose iDebuffType equals buffRule are removed; the
                // result tells the caller whether any were.
                if (buff.tableBuff.iDebuffType == buffRule && buff.tableBuff.iImmune == 1)
                {
                    buffList[j].MannualDestroy();
                    buffList.RemoveAt(j);
                    immune = true;
                }
            }

            // Emptied effect IDs are dropped here, while Update leaves empty lists in place.
            if (buffList.Count == 0)
                m_buffDic.Remove(buffKeys[i]);
        }
        return immune;
    }
    /// <summary>
    /// 清空重生BUFF
    /// </summary>
    public void RebornClear()
    {
        List<int> buffKeys = new List<int>(m_buffDic.Keys);
        for (int i = 0; i < buffKeys.Count; i++)
        {
            List<Buff> buffList = m_buffDic[buffKeys[i]];
            for (int j = buffList.Count - 1; j >= 0; j--)
            {
                Buff buff = buffList[j];
                // Buffs with iDispelTurn 2 or more survive a rebirth; lower values are destroyed.
                if (buff.tableBuff.iDispelTurn < 2)
                {
                    buffList[j].MannualDestroy();
                    buffList.RemoveAt(j);
                }
            }

            if (buffList.Count == 0)
                m_buffDic.Remove(buffKeys[i]);
        }
    }

    /// <summary>
    /// 结束指定类型的全部Buff
    /// </summary>
    public void Remove(int i_EffectID)
    {
        if (m_buffDic.ContainsKey(i_EffectID) == false)
            return;
        if (m_buffDic[i_EffectID] != null)
        {
            for (int i = 0; i < m_buffDic[i_EffectID].Count; i++)
            {
                Buff buff = m_buffDic[i_EffectID][i];
                // Only zeroes the duration; the next unpaused Update destroys and removes the
                // buff.
                buff.mainDurationSecond = 0f;
                // Parent groups are told at once, so a MaskBuff level drops before the child is
                // actually gone.
                if (null != buff.parentBuff)
                    buff.parentBuff.RemoveLinkedBuff(buff);
            }
        }
    }

    /// <summary>
    /// 结束指定类型及ID的Buff
    /// </summary>
    public void Remove(int i_EffectID, int id)
    {
        if (m_buffDic.ContainsKey(i_EffectID) == false)
            return;
        if (m_buffDic[i_EffectID] != null)
        {
            for (int i = 0; i < m_buffDic[i_EffectID].Count; i++)
            {
                Buff buff = m_buffDic[i_EffectID][i];
                // Matches on iLevel, the same field that HasBuff and GetBuffCountByID compare with
                // id.
                if (buff.tableBuff.iLevel == id)
                {
                    buff.mainDurationSecond = 0f;
                    if (null != buff.parentBuff)
                        buff.parentBuff.RemoveLinkedBuff(buff);
                }
            }
        }
    }

	public float GetHurtBoost(ActorData actorData)
	{
		// Builds a percent sum that starts at 100, and each effect-81 buff whose iParamB exceeds
		// the actor's MP adds its iParamA. Example: MP 30 with buffs (20, 50) and (30, 10) gives
		// 120, returned as 1.2. With no effect-81 list the result is 1.
		float buff81Sum = 100f;
		List<Buff> buffList = null;
		m_buffDic.TryGetValue(81, out buffList);
		if(null == buffList)
			return 1;
		
		for(int i = 0; i < buffList.Count; i++)
		{
            if ((float)actorData.GetMp() < buffList[i].tableBuff.iParamB)
            {
                buff81Sum += buffList[i].tableBuff.iParamA;
            }
		}
		
		return buff81Sum*0.01f;
	}
		
    public float GetHurtReduce(SkillInfo info, out int skilltype)
	{
        // Expects info.skillObj to be a SkillHurt; type 1 selects effect 29, any other type
        // selects 30.
        SkillHurt hurt = info.skillObj as SkillHurt;
        int skillType = hurt.type;

        //29近程, 30远程, 45全
        HitTriggerBuff buff = null;

        if (skillType == 1)
        {
            buff = GetFirstActiveBuff(29) as HitTriggerBuff;
            skilltype = 1;
        }
        else
        {
            buff = GetFirstActiveBuff(30) as HitTriggerBuff;
            skilltype = 2;
        }

        // When the type-specific buff is absent or spent, effect 45 covers every skill type and
        // skilltype becomes 0, which is also reported when nothing matches.
        if (buff == null)
        {
            buff = GetFirstActiveBuff(45) as HitTriggerBuff;
            skilltype = 0;
        }
		if(buff != null)
		{
			// Each reduction spends one hit of the buff; iParamA 40 gives 0.4.
			buff.ActiveOnce();
			return buff.tableBuff.iParamA * 0.01f;
		}
		return 0;
	}

    /// <summary>
    /// Uses GetFirstBuff, so a buff whose hits ran out still counts until Update removes it.
    /// </summary>
    public bool HasHurtReduceBuff()
    {
        //29近程, 30远程, 45全
        if (GetFirstBuff(29) != null
           || GetFirstBuff(30) != null
           || GetFirstBuff(45) != null)
        {
            return true;
        }
        return false;
    }

	public int GetExtraMPRecover()
	{
		// Effects 33 and 34 return iParamA as a raw amount, not a percent.
		Buff buff = GetFirstBuff(33);
		if(buff == null)
		{
			return 0;
		}
		
		return buff.tableBuff.iParamA;
	}

	public float GetExtraMPReduce()
	{
		Buff buff = GetFirstBuff(34);
		if(buff == null)
		{
			return 0;
		}
		
		return buff.tableBuff.iParamA;
	}

	public float GetHpFeedBack()
	{
		Buff buff = GetFirstBuff(35);
		if(buff == null)
			return 0;
		
		if(buff.tableBuff.iParamA == 0)
			return 0;
		
		// iParamA is a percent: 25 gives 0.25.
		return buff.tableBuff.iParamA * 0.01f;
	}

	/// <summary>
	/// Bit flags, so a buff's iParamA can name several kinds: 5 covers FriendHero and EnemyHero.
	/// </summary>
	public enum EntityType
	{
		None = 0,
		FriendHero = 1 << 0,
		FriendPet = 1 << 1,
		EnemyHero = 1 << 2,
		EnemyPet = 1 << 3,
	}

	public float GetHpRecoverOnDie(EntityType type)
	{
		// HP recovery is a fraction (iParamB 30 gives 0.3), while GetMpRecoverOnDie returns its
		// iParamB unscaled.
		Buff buff = GetFirstBuff(36);
		if(buff != null && (buff.tableBuff.iParamA & (int)type) != 0)
			return buff.tableBuff.iParamB * 0.01f;

		return 0;
	}

    public float GetMpRecoverOnDie(EntityType type)
    {
        Buff buff = GetFirstBuff(49);
        if (buff != null && (buff.tableBuff.iParamA & (int)type) != 0)
            return buff.tableBuff.iParamB;

        return 0;
    }

    public List<int> GetBuffsOnDie(EntityType type)
    {
        // Collects every ID in the "id" field of each paramExt entry of matching effect-86 buffs;
        // null means no effect-86 list, and an empty list means none matched.
        List<Buff> buffList = this.GetBuffsByType(86);
        if (buffList != null)
        {
            List<int> intList = new List<int>();
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i] != null && (buffList[i].tableBuff.iParamA & (int)type) != 0)
                {
                    for (int j = 0; j < buffList[i].tableBuff.paramExt.Count; j++)
                    {
                        JObject info = (JObject)buffList[i].tableBuff.paramExt[j];
                        string buffIdInfo = info["id"].ToString();
                        int[] temp = GHelper.toIntArray(buffIdInfo);
                        for (int k = 0; k < temp.Length; k++)
                        {
                            intList.Add(temp[k]);
                        }
                    }

                }
            }
            return intList;
        }

        return null;
    }

	public float GethpRecoverOnMiss()
	{
		Buff buff = GetFirstBuff(47);
		if(buff == null)
			return 0;
		
		if(buff.tableBuff.iParamA == 0)
			return 0;
		
		return buff.tableBuff.iParamA * 0.01f;
	}

	public float GethpRecoverOnParry()
	{
		Buff buff = GetFirstBuff(48);
		if(buff == null)
			return 0;
		
		if(buff.tableBuff.iParamA == 0)
			return 0;
		
		return buff.tableBuff.iParamA * 0.01f;
	}

	//组合技最后一招无法释放的buff属性
    public bool GetDisableFinnalSkill(int iSkillID)
	{
        // The non-short-circuit | runs both lookups; the first checks an effect ID derived from
        // the skill ID plus CounterSkillIncrease.
        return HasBuff(iSkillID + SkillManager.CounterSkillIncrease) | HasBuff(83);
	}

	public bool GetDisablePlaySkill(int id)
	{
		// An id of 1 is blocked by 31 or 44 and 4 by 32 or 44; other ids are never blocked.
		if(id == 1)
			return HasBuff(31) || HasBuff(44);
		else if(id == 4)
			return HasBuff(32) || HasBuff(44);
		
		return false;
	}
	
	public bool GetDisableMpRecover()
	{
		return HasBuff(42);
	}
	
	public bool GetPileForbidden()
	{
		// Each check that finds a live effect-43 buff spends one of its hits.
		HitTriggerBuff buff = GetFirstActiveBuff(43) as HitTriggerBuff;
		if(buff != null)
		{
			buff.ActiveOnce();
			return true;
		}
		
		return false;
	}

	public int GetStrikeBackSkill(bool isActiveSkill)
	{
		// Effect 62 serves active skills and 61 the rest; the first buff's iParamA is returned, or
		// 0.
		if(isActiveSkill)
		{
			Buff buff = GetFirstBuff(62);
			if(buff != null)
				return buff.tableBuff.iParamA;
		}
		else
		{
			Buff buff = GetFirstBuff(61);
			if(buff != null)
				return buff.tableBuff.iParamA;
		}

		return 0;
	}

    public int GetStrikeBackBuff()
    {
        Buff buff = GetFirstBuff(75);
        if (buff != null)
            return buff.tableBuff.iParamA;

        return 0;

    }

    public void CheckBuffOnAttack()
    {
        Buff buff = GetFirstBuff(64);
        if (buff != null)
        {
            // Costs iParamA percent of GetHp(): 1000 and iParamA 10 change HP by -100.
            float num = -buff.tableBuff.iParamA * (float)m_Owner.moHeroInfo.GetHp() * 0.01f;
            m_Owner.ChangeHp(num, DamageInfoManager.NumberLevel.Normal, 0);

            // The follow-up buff goes through the hit roll, with the owner as its own caster.
            if (buff.tableBuff.iParamB != 0)
                m_Owner.oBuffPool.AddBuff(buff.tableBuff.iParamB, m_Owner, null);
        }
    }

    public void CheckBuffOnFirstHit(ActorDummy caster)
    {
        Buff buff = GetFirstBuff(65);
        if (null != buff)
        {
            // Adds iParamA to the owner when iParamB is 0, or when the attacker has an
            // effect-iTierIndex buff at level iParamB as counted by HasBuff with modification 0.
            if (buff.tableBuff.iParamB == 0 || caster.oBuffPool.HasBuff(buff.tableBuff.iTierIndex, buff.tableBuff.iParamB, 0))
                m_Owner.oBuffPool.AddBuff(buff.tableBuff.iParamA, m_Owner, null);
        }
    }

    public void ResetBuffTime (int i_EffectID)
    {
        List<Buff> buffList = null;
        m_buffDic.TryGetValue(i_EffectID, out buffList);
        if (null != buffList && buffList.Count > 0)
        {
            for (int i = 0; i < buffList.Count; i++)
            {
                // Every buff under the effect ID is reset with no skill.
                buffList[i].ResetTime(null);
            }
        }
    }
    /// <summary>
    /// 查询是否有眩晕效果
    /// </summary>
    /// <returns></returns>
    public bool GetDizzyBuff()
    {
        // The same IDs for which AddBuff sets isDizzy.
        return (HasBuff(37) || HasBuff(84) || HasBuff(91));
    }

    /// <summary>
    /// 最后判定buffGroup技能
    /// </summary>
    public void CheckMaskBuff()
    {
        CheckMaskBuff(66);
        CheckMaskBuff(67);
    }
    /// <summary>
    /// Every entry under 66 and 67 must be a MaskBuff; its mask row is read from iParamB, as in
    /// AddBuff type 7.
    /// </summary>
    protected void CheckMaskBuff(int i_EffectID)
    {
        if (m_buffDic.ContainsKey(i_EffectID))
        {
            List<Buff> buffList = m_buffDic[i_EffectID];
            for (int i = 0; i < buffList.Count; i++)
            {
                TableBuffMask maskBuffTable = TableManager.GetInstance().GetData<TableBuffMask>(buffList[i].tableBuff.iParamB);
                (buffList[i] as MaskBuff).CheckTrigger(maskBuffTable);
            }
        }
    }
	#endregion
}
