/*
 * Base buff that binds a table row to a target actor and an origin actor and handles its shared
 * visuals and lifetime. Init plays or reuses the listed effects, sets the table state, tints the
 * model and sets the remaining time. Update counts that time down each frame. MannualDestroy
 * releases effects, the icon, the state and the tint. Several properties are aliases over the same
 * few fields.
 */
using UnityEngine;
using System.Collections.Generic;
using ElviTix.TableUtility;
using GarmetroLib.CsUtility;
using System;

/// <summary>
/// Buff基类
/// </summary>
public class Buff
{
    /// <summary>
    /// 所引用的属性
    /// </summary>
    public TableBuff m_Info;
    public TableBuff tableBuff { get { return m_Info; } }
    public TableBuff m_tableBuff { get { return m_Info; } }
    /// <summary>
    /// 作用目标
    /// </summary>
    public ActorDummy m_Target;
    public ActorDummy m_owner { get { return m_Target; } }
    public ActorDummy m_Owner { get { return m_Target; } }
    /// <summary>
    /// 作用来源
    /// </summary>
    public ActorDummy m_Origin;
    public ActorDummy m_sender { get { return m_Origin; } }
    public ActorDummy caster { get { return m_Origin; } }
    /// <summary>
    /// 挂在Buff上的Buff
    /// </summary>
    public Buff m_LinkedBuff;
    public Buff parentBuff { get { return m_LinkedBuff; } set { m_LinkedBuff = value; } }
    /// <summary>
    /// 开始时间
    /// </summary>
    public float m_StartTime;
    /// <summary>
    /// 剩余时间
    /// </summary>
    public float m_RestTime = float.MaxValue;
    public float mainDurationSecond { get { return m_RestTime; } set { m_RestTime = value; } }
    public float m_activeTime { get { return m_RestTime; } set { m_RestTime = value; } }
    /// <summary>
    /// 特效
    /// </summary>
    protected List<Effect> m_Effect = new List<Effect>();
	/// <summary>
	/// 构造函数
	/// </summary>
	public Buff()
	{

	}
	/// <summary>
	/// 构造函数
	/// </summary>
	public Buff(TableBuff a_Info, ActorDummy a_Target, ActorDummy a_Origin)
	{
        m_Info = a_Info;
        m_Target = a_Target;
        m_Origin = a_Origin;
	}
	/// <summary>
	/// 析构函数
	/// </summary>
	~Buff()
	{
        m_Info = null;
        m_Target = null;
        m_Origin = null;
        m_Effect.Clear();
	}
	/// <summary>
	/// 更新
	/// </summary>
	public virtual void Update()
	{
        // Type 68 buffs keep their time frozen while BeheadSystem's m_KillMonsterAdd is set, and
        // the early return skips both countdowns.
        if (m_Info.m_AttributeType == 68)
        {
            if (BeheadSystem.GetInstance().m_KillMonsterAdd)
            {
                return;
            }
        }

        // This decreases without a floor and can go negative. This class does not act on expiry.
        m_RestTime -= Time.deltaTime;

        if (m_StartTime > 0)
        {
            m_StartTime -= Time.deltaTime;
        }
	}
    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init(SkillInfo a_SkillInfo)
    {
        if (m_Info.m_EffectList != null)
        {
            // m_EffectList is comma-separated effect IDs. int.Parse throws on any entry that is
            // not an integer, and ID 0 entries are skipped.
            string[] m_EffectArray = m_Info.m_EffectList.Split(new char[]{','});

            foreach (string tmpStr in m_EffectArray)
            {
                int l_EffectID = int.Parse(tmpStr);
                if (l_EffectID == 0)
                {
                    continue;
                }

                Effect l_Effect = m_Target.GetEffect(l_EffectID);

                // An effect already on the target is shared rather than played again, and
                // m_UsedCount counts the buffs holding it.
                if (l_Effect != null)
                {
                    l_Effect.m_UsedCount++;

                    m_Effect.Add(l_Effect);
                }
                else
                {
                    l_Effect = EffectManager.Instance.play(l_EffectID, m_Origin.m_TransformObj, m_Target.m_TransformObj, m_Target.OnEffectCallBack, null);

                    m_Effect.Add(l_Effect);

                    m_Target.AddEffect(l_Effect);

                    // Category 6 effects are also registered with the origin actor.
                    if (l_Effect.m_Info.m_CategoryType == 6)
                    {
                        m_Origin.AddEffect(l_Effect);
                    }
                }
            }
        }

        if (m_Info.m_State != 0)
        {
            m_Target.m_StatePackage.setState(m_Info.m_State);
        }

        if (m_Info.m_effectColor[0] != -1)
        {
            ChangeModelColor();
        }

        ResetTime(a_SkillInfo);
    }
	/// <summary>
	/// 手动销毁
	/// </summary>
	public virtual void MannualDestroy()
	{
        if (null != m_Target)
        {
            RemoveEffectIcon();
            // Shared effects are only decremented, and the target removes an effect only when this
            // buff is its last user: a count of 1 or less, or a null entry.
            for (int i = 0; i < m_Effect.Count; i++)
            {
                Effect l_Effect = m_Effect[i];
                if (l_Effect != null && l_Effect.m_UsedCount > 1)
                {
                    l_Effect.m_UsedCount -= 1;
                }
                else
                {
                    m_Target.RemoveEffect(l_Effect);
                }
            }
            if (m_Info.m_State != 0 && null != m_Target.m_StatePackage)
            {
                m_Target.m_StatePackage.removeState(m_Info.m_State);
            }
            if (m_Info.m_effectColor[0] != -1)
            {
                m_Target.RecoverMaterial();
            }
        }
	}
    /// <summary>
    /// 重置时间
    /// </summary>
    public virtual void ResetTime(SkillInfo a_SkillInfo)
    {
        // Only a positive table time sets the duration. The origin's skill bonus is added as extra
        // seconds on top, since the countdown subtracts Time.deltaTime.
        if (m_Info.m_Time > 0)
        {
            m_RestTime = m_Info.m_Time;

            if (a_SkillInfo != null && (null != m_Origin))
            {
                float l_BuffExtra = a_SkillInfo.GetSkillEffectValue(m_Origin.m_ActorData, SkillManager.FightAttributeAccelBuff);

                m_RestTime += l_BuffExtra;
            }
        }
    }
    /// <summary>
    /// 改变模型颜色
    /// </summary>
    protected void ChangeModelColor()
    {
        // The material is backed up before tinting so RecoverMaterial in MannualDestroy can
        // restore it. Color channels come from 0 to 255 table values: 255 gives 1.
        m_Target.BackupMaterial();
        Color l_Color = new Color(m_Info.m_effectColor[0] / 255f, m_Info.m_effectColor[1] / 255f, m_Info.m_effectColor[2] / 255f);
        m_Target.SetMainColor(0, l_Color);
        m_Target.SetMainColor(1, l_Color);
    }
    /// <summary>
    /// 是否在激活状态
    /// </summary>
    public virtual bool IsActive()
    {
        return true;
    }
    /// <summary>
    /// 获得等级
    /// </summary>
    public virtual int GetLevelCount()
    {
        return 0;
    }
    /// <summary>
    /// 增加图标
    /// </summary>
    public virtual void AddEffectIcon()
    {
        if (m_Info.m_IconID != 0)
        {
            // The icon ID is passed for both identifiers, with the level from GetLevelCount, which
            // is 0 in this class.
            m_Target.m_StatePackage.addBuff(m_Info.m_IconID, m_Info.m_IconID, GetLevelCount());
        }
    }
    /// <summary>
    /// 移除图标
    /// </summary>
    public virtual void RemoveEffectIcon()
    {
        if (m_Info.m_IconID != 0 && null != m_Target.m_StatePackage)
        {
            m_Target.m_StatePackage.removeBuff(m_Info.m_IconID);
        }
    }
    public virtual void RemoveLinkedBuff(Buff a_Buff)
    {

    }
}
