/*
 * Predicts, per target, the damage a unit's skill in one slot would deal. The constructor takes
 * the skill from the unit's current skill group. It stops early when the skill is missing, has
 * level 0, or has a targetType other than 1, leaving damageInfo empty. Otherwise it adds base hurt
 * for each main target found within the skill range. When exactly one main target is found, it
 * also adds scaled hurt on extra targets. speculateInfo is the same dictionary as damageInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using ElviTix.TableUtility;

public class SlashInfo
{
	public SkillInfo skill;
	public Dictionary<ActorDummy, float> damageInfo = new Dictionary<ActorDummy, float>();
	public Dictionary<ActorDummy, float> speculateInfo { get { return damageInfo; } }
	public SlashInfo(ActorDummy unit, int skillSlot)
	{
		this.skill = unit.roleData.skillMap[unit.skillGroup][skillSlot];

		if (skill == null || skill.level == 0) { return; }
		if (skill.config.targetType != 1) { return; }
		SkillHurt skillHurt = skill.effect as SkillHurt;
		List<ActorDummy> min = new List<ActorDummy>();
		List<ActorDummy> unit_enemyList = unit.GetEnemyList();
		List<ActorDummy> defenders = TargetDetector.FindMainTarget(unit, min, unit_enemyList, (int)skill.config.range, TargetType.All);
		if (defenders != null)
		{
			for (int i = 0; i < defenders.Count; i++)
			{
				float hurt = SkillManager.CalculateBaseHurt(skill, skillHurt, unit, defenders[i].roleData);
				AddSlashHurtInfo(defenders[i], hurt);
			}

			if (defenders.Count == 1)
			{
				List<ActorDummy> temp = TargetDetector.FindExtraTarget(unit, defenders[0], skillHurt);
				for (int i = 0; i < temp.Count; i++)
				{
					// extraHurtPercent is a percentage, so 50 adds half of the base hurt computed
					// for that extra target.
					float hurt = SkillManager.CalculateBaseHurt(skill, skillHurt, unit, temp[i].roleData) * skillHurt.extraHurtPercent * 0.01f;
					AddSlashHurtInfo(temp[i], hurt);
				}
			}
		}
	}

	/// <summary>
	/// Sums hurt per target. A unit hit as both a main and an extra target gets the total; for
	/// example, 100 and then 40 store 140.
	/// </summary>
	public void AddSlashHurtInfo(ActorDummy target, float hurt)
	{
		if (damageInfo.ContainsKey(target))
		{
			hurt += damageInfo[target];
		}
		damageInfo[target] = hurt;
	}
}
