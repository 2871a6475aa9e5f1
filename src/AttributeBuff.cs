/*
 * Applies a table-driven stat change to a target actor and switches it on or off as the target's
 * MP or HP crosses a threshold. Init computes the change once through the static ChangeAttribute,
 * which writes it into fight attribute layer 0 and returns the amount. That amount is kept in
 * m_AttributeValue, and the private ChangeAttribute reapplies or reverts it whenever CheckActive
 * sees the threshold crossed. Update runs CheckActive every frame before the base countdown.
 * MannualDestroy reverts the change only while it is still applied, so one application is not
 * undone twice.
 */
using UnityEngine;
using ElviTix.TableUtility;

/// <summary>
/// 属性Buff
/// </summary>
public class AttributeBuff : Buff
{
    /// <summary>
    /// 条件量
    /// </summary>
    private float m_ChargeValue;
    /// <summary>
    /// 是否加成了效果
    /// </summary>
    public bool m_IsActive;
    /// <summary>
    /// 属性效果
    /// </summary>
    public float m_AttributeValue;
    /// <summary>
    /// Read-only alias of m_AttributeValue.
    /// </summary>
    public float fAttributeValue { get { return m_AttributeValue; } }
    /// <summary>The buff lowers the attribute.</summary>
    public bool isDebuff { get { return m_AttributeValue < 0f; } }
	/// <summary>
	/// 构造函数
	/// </summary>
	public AttributeBuff(TableBuff a_Info, ActorDummy a_Target, ActorDummy a_Origin) : 
        base(a_Info, a_Target, a_Origin)
	{

	}
	/// <summary>
	/// 更新
	/// </summary>
	public override void Update()
	{
        CheckActive();
		base.Update();
	}
	/// <summary>
	/// 初始化
	/// </summary>
	public override void Init(SkillInfo a_SkillInfo)
	{
        // Skill bonus that scales the buff. It stays 0 without a skill or an origin, which leaves
        // the table value alone.
        float l_BuffExtra = 0;
        if (a_SkillInfo != null && (null != m_Origin))
        {
            l_BuffExtra = a_SkillInfo.GetSkillEffectValue(m_Origin.m_ActorData, SkillManager.FightAttributeBuff);
        }
        // Index 0 writes the change straight into the target's live layer, so the buff starts out
        // applied and m_IsActive is set to true below to match.
        m_AttributeValue = ChangeAttribute(m_Target.m_ActorData, m_Info, 0, l_BuffExtra);
        // For type 1 the static call has already raised max HP by m_AttributeValue, so max minus
        // value is the old max. Current HP is rescaled to keep its ratio: HP 500 of old max 1000
        // with value 200 gives 500*200/1000 = 100, which is 600 of 1200.
        if (m_Info.m_AttributeType == 1)
        {
            float l_HpChange = (float)m_Target.m_ActorData.GetHp() * m_AttributeValue / ((float)m_Target.m_ActorData.m_FightAttribute[0].m_HpMax - m_AttributeValue);
            m_Target.m_ActorData.SimpleChangeHp(l_HpChange);
        }
        m_IsActive = true;
        // The threshold must exist before CheckActive reads it. If the condition does not hold
        // yet, CheckActive reverts the change at once. Charge types outside 1 to 4 leave the
        // change on for the whole life of the buff.
        InitChargeValue();
        CheckActive();
		// The base Init plays effects, sets state and color, and resets the duration after the
		// stat change is in place.
		base.Init(a_SkillInfo);
        // For types 50 and 69 an evaluation is recorded for the origin when BeheadSystem is
        // active, the target is a monster, and the matching layer 0 value is still 0 or less after
        // this buff.
        if (m_Info.m_AttributeType == 50)
        {
            if (BeheadSystem.GetInstance().m_Active && (float)m_Target.m_ActorData.m_FightAttribute[0].m_DizzyAdd <= 0f)
            {
                if (m_Target.IsMonster())
                {
                    DataManager.Instance.m_EvaluateData.addHeroEvaluate(ComboData.EvaluateType.ZhiCan, m_Origin);
                }
            }
        }
        if (m_Info.m_AttributeType == 69)
        {
            if (BeheadSystem.GetInstance().m_Active && (float)m_Target.m_ActorData.m_FightAttribute[0].m_GodForceAdd <= 0f)
            {
                if (m_Target.IsMonster())
                {
                    DataManager.Instance.m_EvaluateData.addHeroEvaluate(ComboData.EvaluateType.JiZhongHuoLi, m_Origin);
                }
            }
        }
	}
	/// <summary>
	/// 手动销毁
	/// </summary>
	public override void MannualDestroy()
	{
        // A change that CheckActive has already reverted is skipped, so it is not undone twice.
        // Without a battle scene manager the revert is skipped too.
        if (m_IsActive && null != BattleSceneManager.GetInstance())
        {
            ChangeAttribute(m_AttributeValue, true);
        }
		base.MannualDestroy();
	}
    /// <summary>
    /// 初始化条件量
    /// </summary>
    private void InitChargeValue()
    {
        switch (m_Info.m_ChargeType)
        {
            case 1:
            case 2:
                {
                    m_ChargeValue = m_Info.m_ChargeValue;
                }
                break;
            case 3:
            case 4:
                {
                    m_ChargeValue = m_Info.m_ChargeValue * 0.01f * (float)m_Target.m_ActorData.m_FightAttribute[0].m_HpMax;
                }
                break;
        }
    }
    /// <summary>
    /// 检查是否在激活状态
    /// </summary>
    private void CheckActive()
    {
        switch(m_Info.m_ChargeType)
        {
            case 1:
                {
                    if (!m_IsActive)
                    {
                        if ((float)m_Target.m_ActorData.GetMp() < m_ChargeValue)
                        {
                            m_IsActive = true;
                            ChangeAttribute(m_AttributeValue, false);
                        }
                    }
                    else
                    {
                        // The comparison is the exact complement of the activation test, so
                        // equality always falls on one defined side: at MP equal to the threshold,
                        // type 1 is off.
                        if ((float)m_Target.m_ActorData.GetMp() >= m_ChargeValue)
                        {
                            m_IsActive = false;
                            ChangeAttribute(m_AttributeValue, true);
                        }
                    }
                }
                break;
            case 2:
                {
                    if (!m_IsActive)
                    {
                        if ((float)m_Target.m_ActorData.GetMp() > m_ChargeValue)
                        {
                            m_IsActive = true;
                            ChangeAttribute(m_AttributeValue, false);
                        }
                    }
                    else
                    {
                        if ((float)m_Target.m_ActorData.GetMp() <= m_ChargeValue)
                        {
                            m_IsActive = false;
                            ChangeAttribute(m_AttributeValue, true);
                        } 
                    }
                }
                break;
            case 3:
                {
                    if (!m_IsActive)
                    {
                        if ((float)m_Target.m_ActorData.GetHp() < m_ChargeValue)
                        {
                            m_IsActive = true;
                            ChangeAttribute(m_AttributeValue, false);
                        }
                    }
                    else
                    {
                        if ((float)m_Target.m_ActorData.GetHp() >= m_ChargeValue)
                        {
                            m_IsActive = false;
                            ChangeAttribute(m_AttributeValue, true);
                        } 
                    }
                }
                break;
            case 4:
                {
                    if (!m_IsActive)
                    {
                        if ((float)m_Target.m_ActorData.GetHp() > m_ChargeValue)
                        {
                            m_IsActive = true;
                            ChangeAttribute(m_AttributeValue, false);
                        }
                    }
                    else
                    {
                        if ((float)m_Target.m_ActorData.GetHp() <= m_ChargeValue)
                        {
                            m_IsActive = false;
                            ChangeAttribute(m_AttributeValue, true);
                        } 
                    }
                }
                break;
        }
    }
    /// <summary>
    /// 改变属性
    /// </summary>
    private void ChangeAttribute(float a_AttributeValue, bool a_Revert)
    {
        if (a_Revert)
        {
            if (m_Info.m_AttributeType != 79)
            {
                a_AttributeValue = -a_AttributeValue;
            }
            else
            {
                a_AttributeValue = 1f / a_AttributeValue;
            }
        }
        float l_HpChange;
        switch (m_Info.m_AttributeType)
        {
            // Type 1 moves current HP in proportion before max HP changes, keeping the ratio.
            // Reverting -200 from HP 600 of 1200 gives 600*-200/1200 = -100, which is 500 of 1000.
            case 1:
                {
                    l_HpChange = (float)m_Target.m_ActorData.GetHp() * a_AttributeValue / (float)m_Target.m_ActorData.m_FightAttribute[0].m_HpMax;
                    m_Target.m_ActorData.m_FightAttribute[0].m_HpMax += a_AttributeValue;
                    m_Target.m_ActorData.SimpleChangeHp(l_HpChange);
                }
                break;
            case 2:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_AttackAdd += a_AttributeValue;
                }
                break;
            case 3:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_DefenceAdd += a_AttributeValue;
                }
                break;
            case 4:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_FollowSpeedAdd += a_AttributeValue;
                }
                break;
            case 5:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_AttackSpeed += a_AttributeValue;
                }
                break;
            case 6:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_CriticalAdd += a_AttributeValue;
                }
                break;
            case 7:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_CriticalEvadeAdd += a_AttributeValue;
                }
                break;
            case 8:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_EvadeAdd += a_AttributeValue;
                }
                break;
            case 9:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_GodAdd += a_AttributeValue;
                }
                break;
            case 10:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_DamageRatioAdd += a_AttributeValue;
                }
                break;
            case 11:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_HurtRatioAdd += a_AttributeValue;
                }
                break;
            case 12:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_DizzyDefenceAdd += a_AttributeValue;
                }
                break;
            case 13:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_CriticalValue += a_AttributeValue;
                }
                break;
            case 14:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_WeightAdd += a_AttributeValue;
                }
                break;
            case 15:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_BuildinCDAdd += a_AttributeValue;
                }
                break;
            case 16:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_DizzyReduceValue += a_AttributeValue;
                }
                break;
            case 17:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_FireDefence += a_AttributeValue;
                }
                break;
            case 18:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_IgnoreDamageValue += a_AttributeValue;
                }
                break;
            case 19:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_PenetrateDefence += a_AttributeValue;
                }
                break;
            case 20:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_NormalRate += a_AttributeValue;
                }
                break;
            case 38:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_RecoverHpChange += a_AttributeValue;
                }
                break;
            case 46:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_CannotDizzy += a_AttributeValue;
                }
                break;
            case 50:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_DizzyAdd += a_AttributeValue;
                }
                break;
            case 51:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_WeightChangeAdd += a_AttributeValue;
                }
                break;
            case 76:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_CritRatioAdd += a_AttributeValue;
                }
                break;
            // Type 79 is the only multiplicative attribute here, which is why the revert above
            // uses a reciprocal for it.
            case 79:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_ChargeRatio *= a_AttributeValue;
                }
                break;
            case 69:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_GodForceAdd += a_AttributeValue;
                }
                break;
            // Types 76 and 82 both write m_CritRatioAdd, but the static ChangeAttribute computes
            // their amounts differently.
            case 82:
                {
                    m_Target.m_ActorData.m_FightAttribute[0].m_CritRatioAdd += a_AttributeValue;
                }
                break;
        }
        // Both BeheadSystem sums are called after every apply and revert, including attribute
        // types no case matched.
        BeheadSystem.GetInstance().MonsterSumEndingSkillHurt();
        BeheadSystem.GetInstance().HeroSumEndingSkillHurt();
    }
    /// <summary>
    /// 改变属性
    /// </summary>
    public static float ChangeAttribute(ActorData a_Target, TableBuff a_Buff, int a_Index, float a_BuffExtra)
    {
        float l_AttributeValue = 0f;
        int l_AttributeValueInt = a_Buff.m_AttributeValueInt;
        // With m_3MoreParam 1 the table value is replaced by the missing share of HP in
        // ten-thousandths: HP 250 of max 1000 gives (1 - 0.25) * 10000 = 7500.
        if (a_Buff.m_3MoreParam == 1)
        {
            l_AttributeValueInt = (int)((1 - (float)a_Target.GetHp() / (float)a_Target.m_FightAttribute[0].m_HpMax) * 10000);
        }
        // The extra is flipped for negative values so the skill bonus strengthens a reduction
        // instead of weakening it: an int of -2000 with an extra of 0.05 gives a rate of -0.25.
        if (l_AttributeValueInt < 0)
        {
            a_BuffExtra = -a_BuffExtra;
        }
        switch (a_Buff.m_AttributeType)
        {
            case 1:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_HpMax + (float)a_Target.m_FightAttribute[2].m_HpMax) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_HpMax += l_AttributeValue;
                }
                break;
            case 2:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_AttackAdd + (float)a_Target.m_FightAttribute[2].m_AttackAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_AttackAdd += l_AttributeValue;
                }
                break;
            case 3:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_DefenceAdd + (float)a_Target.m_FightAttribute[2].m_DefenceAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_DefenceAdd += l_AttributeValue;
                }
                break;
            case 4:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_FollowSpeedAdd + (float)a_Target.m_FightAttribute[2].m_FollowSpeedAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_FollowSpeedAdd += l_AttributeValue;
                }
                break;
            case 5:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_AttackSpeed + (float)a_Target.m_FightAttribute[2].m_AttackSpeed) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_AttackSpeed += l_AttributeValue;
                }
                break;
            case 6:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_CriticalAdd + (float)a_Target.m_FightAttribute[2].m_CriticalAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_CriticalAdd += l_AttributeValue;
                }
                break;
            case 7:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_CriticalEvadeAdd + (float)a_Target.m_FightAttribute[2].m_CriticalEvadeAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_CriticalEvadeAdd += l_AttributeValue;
                }
                break;
            case 8:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_EvadeAdd + (float)a_Target.m_FightAttribute[2].m_EvadeAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_EvadeAdd += l_AttributeValue;
                }
                break;
            case 9:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_GodAdd + (float)a_Target.m_FightAttribute[2].m_GodAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_GodAdd += l_AttributeValue;
                }
                break;
            case 10:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_DamageRatioAdd + (float)a_Target.m_FightAttribute[2].m_DamageRatioAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_DamageRatioAdd += l_AttributeValue;
                }
                break;
            case 11:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_HurtRatioAdd + (float)a_Target.m_FightAttribute[2].m_HurtRatioAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_HurtRatioAdd += l_AttributeValue;
                }
                break;
            case 12:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_DizzyDefenceAdd + (float)a_Target.m_FightAttribute[2].m_DizzyDefenceAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_DizzyDefenceAdd += l_AttributeValue;
                }
                break;
            case 13:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_CriticalValue + (float)a_Target.m_FightAttribute[2].m_CriticalValue) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_CriticalValue += l_AttributeValue;
                }
                break;
            case 14:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_WeightAdd + (float)a_Target.m_FightAttribute[2].m_WeightAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_WeightAdd += l_AttributeValue;
                }
                break;
            case 15:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_BuildinCDAdd + (float)a_Target.m_FightAttribute[2].m_BuildinCDAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_BuildinCDAdd += l_AttributeValue;
                }
                break;
            case 16:
                {
                    // Types 16 to 19, 38, 46, 50 and 69 add the rate itself rather than a share of
                    // a base stat: an int of 500 gives 0.05.
                    l_AttributeValue = l_AttributeValueInt * 0.0001f + a_BuffExtra;
                    a_Target.m_FightAttribute[a_Index].m_DizzyReduceValue += l_AttributeValue;
                }
                break;
            case 17:
                {
                    l_AttributeValue = l_AttributeValueInt * 0.0001f + a_BuffExtra;
                    a_Target.m_FightAttribute[a_Index].m_FireDefence += l_AttributeValue;
                }
                break;
            case 18:
                {
                    l_AttributeValue = l_AttributeValueInt * 0.0001f + a_BuffExtra;
                    a_Target.m_FightAttribute[a_Index].m_IgnoreDamageValue += l_AttributeValue;
                }
                break;
            case 19:
                {
                    l_AttributeValue = l_AttributeValueInt * 0.0001f + a_BuffExtra;
                    a_Target.m_FightAttribute[a_Index].m_PenetrateDefence += l_AttributeValue;
                }
                break;
            case 20:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_NormalRate + (float)a_Target.m_FightAttribute[2].m_NormalRate) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_NormalRate += l_AttributeValue;
                }
                break;
            case 38:
                {
                    l_AttributeValue = l_AttributeValueInt * 0.0001f + a_BuffExtra;
                    a_Target.m_FightAttribute[a_Index].m_RecoverHpChange += l_AttributeValue;
                }
                break;
            case 46:
                {
                    l_AttributeValue = l_AttributeValueInt * 0.0001f + a_BuffExtra;
                    a_Target.m_FightAttribute[a_Index].m_CannotDizzy += l_AttributeValue;
                }
                break;
            case 50:
                {
                    l_AttributeValue = l_AttributeValueInt * 0.0001f + a_BuffExtra;
                    a_Target.m_FightAttribute[a_Index].m_DizzyAdd += l_AttributeValue;
                }
                break;
            case 51:
                {
                    // Types 51 and 82 use the integer unscaled, with the extra acting as a
                    // multiplier: 40 with an extra of 0.5 gives 60.
                    l_AttributeValue = l_AttributeValueInt * (1 + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_WeightChangeAdd += l_AttributeValue;
                }
                break;
            case 76:
                {
                    l_AttributeValue = ((float)a_Target.m_FightAttribute[1].m_CritRatioAdd + (float)a_Target.m_FightAttribute[2].m_CritRatioAdd) * (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_CritRatioAdd += l_AttributeValue;
                }
                break;
            case 79:
                {
                    // Type 79 yields a multiplier from a percentage: 150 with no extra gives 1.5,
                    // which multiplies m_ChargeRatio. An int of 0 would zero the ratio.
                    l_AttributeValue = l_AttributeValueInt * 0.01f * (1 + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_ChargeRatio *= l_AttributeValue;
                }
                break;
            case 69:
                {
                    l_AttributeValue = (l_AttributeValueInt * 0.0001f + a_BuffExtra);
                    a_Target.m_FightAttribute[a_Index].m_GodForceAdd += l_AttributeValue;
                }
                break;
            case 82:
                {
                    l_AttributeValue = (l_AttributeValueInt * (1 + a_BuffExtra));
                    a_Target.m_FightAttribute[a_Index].m_CritRatioAdd += l_AttributeValue;
                }
                break;
        }
        return l_AttributeValue;
    }
}
