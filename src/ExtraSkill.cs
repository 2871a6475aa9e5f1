/*
 * Plays a one-shot extra action for an actor. The constructor builds a SkillInfo for the skill id,
 * detects targets or takes the given list, and resets hit counters. Update, called each frame,
 * then fires the parsed events in time order and returns true once all of them have fired.
 */
using com.elvitix.mo.message;
using Newtonsoft.Json.Linq;
using ElviTix;
using ElviTix.Common;
using ElviTix.TableUtility;
using System.Collections.Generic;
using UnityEngine;
using com.nucleus;

public class ExtraSkill
{
	private float globalTime;
	private int eventSeq;
	private int eventCount;
	private ActorDummy m_pOwner;
	private List<SkillEvent> events;
	private bool hasGivenTargets;
	public SkillInfo extraSkillInfo;
	public SkillInfo hitActorData { get { return extraSkillInfo; } }

	public ExtraSkill(ActorDummy pOwner, int skillID, List<ActorDummy> targets)
	{
		m_pOwner = pOwner;

		extraSkillInfo = new SkillInfo(skillID, 1, null);
		extraSkillInfo.ParseEvents();

		// With a given target list, DETECT_TARGET events are skipped, so the same targets stay for
		// the whole action.
		if (targets == null)
		{
			pOwner.DetectAttackTarget(extraSkillInfo);
		}
		else
		{
			// 用于追随式的额外动作，如葵雪儿
			extraSkillInfo.v_target = targets;
			hasGivenTargets = true;
		}

		pOwner.ResetHitCounter(extraSkillInfo);

		events = extraSkillInfo.Events.events;
		eventSeq = 0;
		eventCount = events.Count;
	}

	~ExtraSkill()
	{
		events.Clear();
		m_pOwner = null;
		extraSkillInfo = null;
	}

	public bool Update()
	{
		// The clock is scaled by animation speed, so slowing the owner also slows the action.
		globalTime += Time.deltaTime * m_pOwner.animCtrl.speed;
		while (eventSeq < eventCount && globalTime > events[eventSeq].时间)
		{
			OnExtraSkillEvent(events[eventSeq]);
			eventSeq++;
		}

		if (eventSeq >= eventCount)
		{
			return true;
		}

		return false;
	}

	//触发额外效果
	void OnExtraSkillEvent(SkillEvent evt)
	{
		if (BattleSceneManager.GetInstance().IsBattleFinished())
		{
			return;
		}

		switch (evt.evt_type)
		{
			case (int)ActorEvent.HURT_TARGET:
				m_pOwner.OnHitEventImp(extraSkillInfo, 0);
				break;
			case (int)ActorEvent.CREATE_EFFECT:
				m_pOwner.OnCreateEffectImp((int)evt.par1, extraSkillInfo);
				break;
			case (int)ActorEvent.APPEAR_SKILL_END:
				// Only an owner that is not a pet and is controlled gets the prepare-end callback.
				if (!m_pOwner.fightData.IsType(ActorType.Pet) && m_pOwner.isControlled)
				{
					m_pOwner.OnPerpareEndImp();
				}
				break;
			case (int)ActorEvent.DETECT_TARGET:
				if (!hasGivenTargets)
					m_pOwner.DetectAttackTarget(extraSkillInfo);
				break;
		}
	}
}
