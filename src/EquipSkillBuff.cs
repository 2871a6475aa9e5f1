/*
 * Gives the owner an equipment skill chosen by table iParamA for the buff's lifetime: Init adds it
 * before the base setup, and MannualDestroy removes that same skill object before the base
 * teardown.
 */
using com.elvitix.mo.message;
using UnityEngine;
using ElviTix.TableUtility;

public class EquipSkillBuff : Buff
{
    private EquipmentSkill equipSkill;
    
	public EquipSkillBuff(TableBuff tableBuff,ActorDummy owner,ActorDummy caster) : base(tableBuff,owner,caster)
	{
	}

    ~EquipSkillBuff()
    {
        equipSkill = null;
    }

    public override void Update () 
	{
        base.Update();
	}

	public override void Init(SkillInfo skill)
	{
        equipSkill = m_Owner.AddEquipmentSkill(tableBuff.iParamA);
		base.Init(skill);
	}
	
	public override void MannualDestroy()
	{
        m_Owner.RemoveEquipmentSkill(equipSkill);
       base.MannualDestroy();
	}
}
