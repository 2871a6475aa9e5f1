/*
 * Runs one equipment skill for an actor from its TableEquipmentSkill row. With act_condition 0,
 * the constructor attaches the effect to matching live units at once; otherwise IncreaseData is
 * registered for that trigger code. IncreaseData sums the reported amounts and, at each skill_cost
 * threshold, rolls the odds and checks both conditions. If they pass, TriggerSkill applies buffs
 * and starts the extra action, whose events fire only while Update runs each frame.
 */
using com.elvitix.mo.message;
using Newtonsoft.Json.Linq;
using ElviTix;
using ElviTix.Common;
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;
using UnityEngine;


//扩展效果对象
public class EquipmentSkill
{
	public static int BT_NONE;

	public static int BT_BASE_ATTR_ADD              = 1;//1.基本属性
	public static int BT_LIFE_REGEN                 = 2;//2.生命回复
	public static int BT_ATTACK_ATTACK              = 3;//3.攻击攻击
	public static int BT_ATTACK_POWER               = 4;//4.攻击力
	public static int BT_CRIT_RATE                  = 5;//5.暴击率
	public static int BT_CRIT_RATE_ADD              = 6;//6.暴击率加成
	public static int BT_CRIT_TARGET                = 7;//7.暴击对象
	public static int BT_RECOVER_MP                 = 8;//8.恢复魔力
	public static int BT_MP_COMSUM_ADD              = 9;//9.魔力消耗增加
	public static int BT_GLOBAL_DMG_PLUS            = 10;//10.全体伤害加成
	public static int BT_RECOVER_MP_BY_TAG          = 11;//11.关卡目标恢复魔力
	public static int BT_POPO_ADD_BUFF              = 12;//12.增加泡泡buff
	public static int BT_CONTINUE_MP_REGEN          = 13;//13.持续魔力恢复
	public static int BT_PARRY_RATE                 = 14;//14.格挡率加成
	public static int BT_CRIT_SELF_ADD              = 15;//15.自身攻击力加成
	public static int BT_ADD_BUFF_ROUND             = 16;//16.战斗开始作用Buff

	// 泡泡冲撞-召唤追随精灵
	public static int BT_CRUSH_BY_GHOST             = 17;//-召唤追随精灵

	// 魔法阵
	public static int BT_CIRCLE = 18;
	// 背对背
	public static int BT_BACKBITCH = 19;

	// Trigger codes that the battle reports through NotifyEquipSkillDelegate, matched against a
	// skill's act_condition.
	public static int BATTLE_START = 20;// 战斗开始
	public static int RESIDENT = 21;// 每帧, 按经过的时间
	public static int NormalPlus = 22;// 被攻击的目标数>1
	public static int SELF_CRIT = 23;// 自身暴击
	public static int TARGET_PARRY = 24;// 目标格挡
	public static int ATTACK = 25;// 发起攻击
	public static int BE_ATTACKED = 26;// 被攻击
	public static int TARGET_CAST_SKILL3 = 27;// 目标释放3类技能
	public static int TARGET_CAST_SKILL2 = 28;// 目标释放2类技能
	public static int ATTACK_HIT = 29;// 攻击命中
	public static int LOSE_HP = 30;// 损失生命, 按最大生命的比例
	public static int HIT_BY_AOE = 31;// 被范围技能击中
	public static int MP_RECOVERED = 32;// 恢复魔力, 按恢复量
	public static int CAST_SKILL1 = 33;// 释放1类技能
	public static int CAST_SKILL = 34;// 释放技能
	public static int DEAL_DAMAGE = 35;// 造成伤害
	public static int BE_HEALED = 36;
	public static int BE_HIT = 37;
	public static int SKILL_EVENT = 38;// 技能事件

	/// <summary>
	/// Sum of every amount passed to IncreaseData. It is never reset, so thresholds count from
	/// construction.
	/// </summary>
	private float timeElapse;
	/// <summary>
	/// Number of skill_cost thresholds already used up. IncreaseData raises it by at most one per
	/// call.
	/// </summary>
	private int currentNum;
	/// <summary>
	/// Seconds of lockout left after a trigger. While this is positive, IncreaseData drops incoming
	/// amounts instead of saving them.
	/// </summary>
	private float cactchTime;
	private int equipSkillID; // 装备技能ID
	private ActorDummy m_pOwner;
	private TableEquipmentSkill equipSkillTable;
	// 额外动作数据
	private SkillInfo actionData;
	// hp配置的buff
	private List<TableBuff> m_HPBuffs = new List<TableBuff>();
	// mp配置的buff
	private List<int> m_MPBuffs = new List<int>();
	private bool bCheckModify = false;
	private List<SkillEvent> events;

	private float globalTime;
	private int eventSeq;
	private int eventCount;

	/// <summary>
	/// skillID selects the table row. equipEffectID is the id handed to AddExtraEffect and shown in
	/// the skill tip, and 0 shows no tip.
	/// </summary>
	public EquipmentSkill(ActorDummy pOwner, int skillID, int equipEffectID)
	{
		equipSkillID = equipEffectID;
		m_pOwner = pOwner;
		equipSkillTable = TableManager.GetInstance().GetDataByKey(typeof(TableEquipmentSkill), skillID) as TableEquipmentSkill;

		if (equipSkillTable.act_condition == 0)
		{
			// 立即生效的
			try
			{
				// Side 0 slots are scanned and the same index i is used on side 1, so an enemy
				// gets the effect only through the slot of a qualifying side-0 unit. Any exception
				// ends the loop and is logged.
				for (int i = 0; i < pOwner.fightData.m_arrUnit[0].Length; i++)
				{
					if (pOwner.fightData.m_arrUnit[0][i] == null || pOwner.fightData.m_arrUnit[0][i].sHp <= 0)
					{
						continue;
					}

					// Here class_filter is a role class the unit must have, whereas CheckCondition
					// reads the same field as a condition kind.
					if (pOwner.fightData.m_arrUnit[0][i].heroInfo.roleClass != equipSkillTable.class_filter)
					{
						continue;
					}

					// para is a bit mask: 1 affects the own unit, 2 affects the enemy in the same
					// slot, and 3 affects both.
					if ((1 & equipSkillTable.para) != 0)
					{
						// 己方
						pOwner.fightData.m_arrUnit[0][i].AddExtraEffect(equipSkillTable.type, equipEffectID);
					}

					if ((2 & equipSkillTable.para) != 0)
					{
						// 敌方
						if (pOwner.fightData.m_arrUnit[1][i] != null)
						{
							pOwner.fightData.m_arrUnit[1][i].AddExtraEffect(equipSkillTable.type, equipEffectID);
						}
					}
				}
			}
			catch (Exception e)
			{
				LogManager.GetInstance().LogException("装备技能配置错误.", e);
			}
		}
		else
		{
			pOwner.RegisterEquipSkillDelegate(equipSkillTable.act_condition, IncreaseData);
			int index = 0;
			// hp_buff and mp_buff are comma-separated id lists, and pieces that are not integers
			// are skipped.
			foreach (string buff in equipSkillTable.hp_buff.Split(','))
			{
				if (int.TryParse(buff, out index))
				{
					TableBuff buffAttr = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), index) as TableBuff;
					m_HPBuffs.Add(buffAttr);
				}
			}

			index = 0;
			foreach (string buff in equipSkillTable.mp_buff.Split(','))
			{
				if (int.TryParse(buff, out index))
				{
					m_MPBuffs.Add(index);
				}
			}

			if (equipSkillTable.action_id != 0)
			{
				actionData = new SkillInfo(equipSkillTable.action_id, 1, null);
				actionData.ParseEvents();
			}
		}
	}

	public TableEquipmentSkill Table
	{
		get
		{
			return equipSkillTable;
		}
	}

	public void Update()
	{
		if (cactchTime > 0)
		{
			cactchTime -= Time.deltaTime;
		}

		if (bCheckModify)
		{
			globalTime += Time.deltaTime * m_pOwner.animCtrl.speed;
			// Fires every event whose time the scaled clock has passed, several in one frame if
			// needed.
			while (eventSeq < eventCount && globalTime > events[eventSeq].时间)
			{
				OnEquipSkillEvent(events[eventSeq]);
				eventSeq++;
			}

			if (eventSeq >= eventCount)
			{
				bCheckModify = false;
			}
		}
	}

	//触发额外效果
	private void OnEquipSkillEvent(SkillEvent evt)
	{
		if (BattleSceneManager.GetInstance().IsBattleFinished())
		{
			return;
		}

		switch (evt.evt_type)
		{
			case (int)ActorEvent.HURT_TARGET:
				m_pOwner.OnHitEventImp(actionData, 0);
				break;
			case (int)ActorEvent.CREATE_EFFECT:
				m_pOwner.OnCreateEffectImp((int)evt.par1, actionData);
				break;
			case (int)ActorEvent.DETECT_TARGET:
				m_pOwner.DetectAttackTarget(actionData);
				break;
		}
	}

	/// <summary>
	/// Example with skill_cost 100: calls of 60 then 60 reach 120, and floor 1 exceeds 0, so
	/// currentNum becomes 1 and one roll is made. A single call of 250 also makes only one roll,
	/// and the second threshold it crossed is used on the next call.
	/// </summary>
	public void IncreaseData(float point)
	{
		if (cactchTime > 0)
		{
			return;
		}

		timeElapse += point;
		if (Mathf.FloorToInt(timeElapse / equipSkillTable.skill_cost) > currentNum)
		{
			++currentNum;
			// Random.Range over ints excludes 10000, so act_odds is in ten-thousandths and 2500
			// fires on 25% of rolls. A threshold is used up even when the roll or a condition
			// fails.
			int ratio = UnityEngine.Random.Range(0, 10000);
			int actionNum = CheckCondition();
			if (ratio < equipSkillTable.act_odds && actionNum > 0 && CheckAttributeCondition())
			{
				TriggerSkill(actionNum);
			}
		}
	}

	//检查触发装备的条件
	private int CheckCondition()
	{
		// Returns how many times to trigger, or 0 to block. class_filter picks the test and para
		// is its limit or key: with para 30 and hp 250 of totalHp 1000, the ratio 0.25 passes case
		// 1 (below 30%) and fails case 2. Kinds not listed, including 0, return 1.
		switch (equipSkillTable.class_filter)
		{
			case 1:
				if ((float)m_pOwner.fightData.GetHp() / (float)m_pOwner.fightData.m_arrHero[0].totalHp >= equipSkillTable.para * 0.01f)
				{
					return 0;
				}
				break;

			case 2:
				if ((float)m_pOwner.fightData.GetHp() / (float)m_pOwner.fightData.m_arrHero[0].totalHp <= equipSkillTable.para * 0.01f)
				{
					return 0;
				}
				break;

			case 3:
				if ((float)m_pOwner.fightData.GetMp() <= equipSkillTable.para)
				{
					return 0;
				}
				break;

			case 4:
				if ((float)m_pOwner.fightData.GetMp() >= equipSkillTable.para)
				{
					return 0;
				}
				break;

			case 5:
				{
					int buffType = equipSkillTable.para;
					if (!m_pOwner.buffMgr.HasBuff(Mathf.Abs(buffType), -1, buffType))
					{
						return 0;
					}
				}
				break;

			case 6:
				{
					int iEnemyBuff = 0;
					int buffType = equipSkillTable.para;
					List<ActorDummy> pEnemys = m_pOwner.GetEnemyList();
					for (int i = 0; i < pEnemys.Count; ++i)
					{
						if (pEnemys[i].buffMgr.HasBuff(Mathf.Abs(buffType),-1, buffType))
						{
							++iEnemyBuff;
						}
					}
					// Returns the number of enemies that carry the buff, so TriggerSkill repeats
					// once per such enemy, and no such enemy means no trigger.
					return iEnemyBuff;
				}

			case 7:
				if ((m_pOwner.unitData.heroInfo.class_equip_affinity & equipSkillTable.para) != 0)
				{
					return 1;
				}
				return 0;

			case 8:
				if (m_pOwner.unitData.heroInfo.roleClass == equipSkillTable.para)
				{
					return 1;
				}
				return 0;
		}

		return 1;
	}

	private bool CheckAttributeCondition()
	{
		// att_type 0 skips the check. Otherwise the attribute must lie in the half-open range
		// [para_miner[0], para_miner[1]), so for [50,100) a value of 50 passes and 100 fails.
		if (equipSkillTable.att_type == 0)
		{
			return true;
		}

		float value = HeroToolkit.GetFigthAttValue(m_pOwner.fightData.m_arrHero[0], (HeroAttType)equipSkillTable.att_type);
		if (value >= equipSkillTable.para_miner[0] && value < equipSkillTable.para_miner[1])
		{
			return true;
		}

		return false;
	}

	//触发动作
	private void TriggerSkill(int num)
	{
		cactchTime = equipSkillTable.lock_time;

		// Buffs are applied num times, but the playback state is reset on every pass, so the
		// action plays once from its start.
		for (int i = 0; i < num; ++i)
		{
			// hp buff
			for (int j = 0; j < m_HPBuffs.Count; ++j)
			{
				if (m_HPBuffs[j].target_type == 0)
				{
					m_pOwner.ProcessSkillBuffToTarget(m_HPBuffs[j]);
				}
				else
				{
					m_pOwner.ProcessSkillBuff(m_HPBuffs[j], null, 0);
				}
			}

			// action
			if (actionData != null)
			{
				actionData.ResetExtraEffectValue(m_pOwner);
				m_pOwner.DetectAttackTarget(actionData);
				m_pOwner.ResetHitCounter(actionData);

				bCheckModify = true;
				globalTime = 0;
				events = actionData.Events.events;
				eventSeq = 0;
				eventCount = events.Count;
			}
		}

		BattleWindow wnd = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
		// No tip is shown for equipSkillID 0 or for a BT_CIRCLE trigger.
		if (null != wnd && equipSkillID != 0 && equipSkillTable.act_condition != EquipmentSkill.BT_CIRCLE)
		{
			wnd.showSkillTip(m_pOwner, 0, equipSkillID);
		}
	}
}
