/*
 * Makes a buff that lasts a number of hits, set from iParamB in Init. ActiveOnce, called from
 * BuffPool's damage queries, spends one hit and refreshes the icon count. Once no hits remain,
 * IsActive turns false and Update ends the buff.
 */
using UnityEngine;
using ElviTix.TableUtility;

public class HitTriggerBuff : Buff
{
	private int hitTimes;
	
	public HitTriggerBuff(TableBuff tableBuff,ActorDummy owner,ActorDummy caster) : base(tableBuff,owner,caster)
	{
	}
	
	public override void Update () 
	{
		// Zeroing before base.Update lets the pool remove the buff in the same frame; with iParamB
		// 0 it ends on its first update.
		if(hitTimes <= 0)
		{
			mainDurationSecond = 0;	// 次数用完直接摧毁
		}

        base.Update();
	}

	public override void Init(SkillInfo skill)
	{
		hitTimes = tableBuff.iParamB;
		
		base.Init(skill);
	}
	
	public override void MannualDestroy()
	{
		hitTimes = 0;
		
		base.MannualDestroy();
	}

	public void ActiveOnce()
	{
		if(hitTimes > 0)
		{
			hitTimes -= 1;
			AddEffectIcon();
		}
	}

    /// <summary>
    /// 是否有效
    /// </summary>
    /// <returns></returns>
    public override bool IsActive()
    {
        return hitTimes > 0;
    }

    public override int GetLevelCount()
    {
        return hitTimes;
    }

    public override void AddEffectIcon()
    {
        if (this.tableBuff.iEffectIcon != 0)
        {
            // Keyed by this object's hash code, the same key RemoveEffectIcon uses, and shows the
            // hits left.
            m_Owner.oBuffBar.addBuff(this.GetHashCode(), this.tableBuff.iEffectIcon, GetLevelCount());
        }
    }

    public override void RemoveEffectIcon()
    {
        if (this.tableBuff.iEffectIcon != 0 &&  null != m_Owner.oBuffBar)
        {
            m_Owner.oBuffBar.removeBuff(this.GetHashCode());
        }
    }
}
