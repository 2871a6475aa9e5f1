/*
 * Manages a stacking group of child buffs driven by a mask table row. The constructor collects the
 * base buff rows from iParamA and the "id" fields of paramExt. Each AddLevel, up to iMaskMaximum,
 * adds all of them through the pool as linked children tagged with one level number, then
 * refreshes times and runs CheckTrigger. Children report their end through RemoveLinkedBuff, which
 * lowers the level count when a level's last child goes and ends the group with the last child.
 * When the group's own time runs out, Update ends every child.
 */
using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;
using ElviTix;

public class MaskBuff : Buff
{
    private int num;

    private List<Buff> childBuffList;
    /// <summary>
    /// Maps each child to the level number it was added with; num counts the distinct levels still
    /// present.
    /// </summary>
    private Dictionary<Buff, int> childLevelMap = new Dictionary<Buff, int>();
    private int levelSerial;
    private List<Buff> triggerBuffList;

    private List<TableBuff> baseBuffList;

	public MaskBuff(TableBuff tableBuff,ActorDummy owner,ActorDummy caster) : base(tableBuff,owner,caster)
	{
        childBuffList = new List<Buff>();
        triggerBuffList = new List<Buff>();
        baseBuffList = new List<TableBuff>();

        if (this.tableBuff.iParamA != 0)
        {
            TableBuff buffTable = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), this.tableBuff.iParamA) as TableBuff;
            baseBuffList.Add(buffTable);
        }

        for (int i = 0; i < this.tableBuff.paramExt.Count; i++)
        {
            var buff = this.tableBuff.paramExt[i];
            string param = buff["id"].ToString();
            int[] id = GHelper.toIntArray(param);
            for (int j = 0; j < id.Length; j++)
            {
                TableBuff buffTable = TableManager.GetInstance().GetDataByKey(typeof(TableBuff), id[j]) as TableBuff;
                baseBuffList.Add(buffTable);
            }
        }
	}

    ~MaskBuff()
    {
        childBuffList = null;
        triggerBuffList = null;
        baseBuffList = null;
    }

	public override void Update () 
	{
        base.Update();

        //没有BUFF剩余后，去除-iMask=0
        if (mainDurationSecond <= 0)
        {
            // Children are only timed out here, and the lists are cleared, so their later reports
            // through RemoveLinkedBuff find nothing to remove.
            RemoveChildBuffs();
            childBuffList.Clear();
            childLevelMap.Clear();
            num = 0;
        }
	}

	public override void Init(SkillInfo skill)
	{
        // Base setup runs only for a fresh group, because BuffPool calls Init again after
        // AddLevel.
        if (num == 0)
        {
            base.Init(skill);
        }
    }
	
	public override void MannualDestroy()
	{
        RemoveChildBuffs();

       base.MannualDestroy();

}

    public void AddLevel(SkillInfo skill,TableBuff tableBuff)
    {
        TableBuffMask maskBuffTable = TableManager.GetInstance().GetData<TableBuffMask>(tableBuff.iParamB);
        // Levels beyond iMaskMaximum are not added, yet times are still reset and the trigger
        // rechecked. A level counts even if the pool rejected all its children.
        if (num < maskBuffTable.iMaskMaximum && baseBuffList.Count > 0)
        {
            for (int i = 0; i < baseBuffList.Count; i++)
            {
                Buff buff = m_Owner.oBuffPool.AddBuff(baseBuffList[i], caster, skill);
                if (null != buff)
                {
                    buff.parentBuff = this;
                    childBuffList.Add(buff);
                    // Example: levels 0 and 1 with children A, B and C, D give num 2. When A ends,
                    // B remains, so num stays 2; when B then ends, num drops to 1.
                    childLevelMap[buff] = levelSerial;
                }
            }

            levelSerial ++;
            num ++;
        }

        ResetTime(skill);
        CheckTrigger (maskBuffTable);
       
    }

    public void CheckTrigger(TableBuffMask maskBuffTable)
    {

        //判定触发条件
        if (num >= maskBuffTable.iTrigger)
        {
            //如果不限制m_ActiveType==1(主),或者有触发ICON数量，始终触发
            if (m_Owner.m_ActiveType == 1 || maskBuffTable.iAmount > 0)
            {
                //如果有额外groud攻击，触发
                if (maskBuffTable.iExGroud != 0)
                    m_Owner.TriggerExtraSkill(maskBuffTable.iExGroud);

                if (maskBuffTable.iExTargetGroud != 0)
                    m_Owner.SetNextSkill(maskBuffTable.iExTargetGroud);

                //判定是否有触发ICON，有ICON就起用ICON逻辑，没有ICON就触发BUFF ID
                //判断是否有Icon存在，如果任何一个Icon的触发BUFF结束就全部结束并统一重新创建
                for (int i = 0; i < triggerBuffList.Count; i++)
                {
                    // A missing icon buff (the pool returned null) or an expired one ends all
                    // icons, so the whole set is rebuilt together below.
                    if (triggerBuffList[i] == null || triggerBuffList[i].mainDurationSecond <= 0)
                    {
                        //让全部icon结束
                        for (int j = 0; j < triggerBuffList.Count; j++)
                        {
                            if (triggerBuffList[j] != null)
                            {
                                triggerBuffList[j].mainDurationSecond = 0;
                            }
                        }
                        triggerBuffList.Clear();
                        break;
                    }
                }

                //重置Icon时间
                if (triggerBuffList.Count > 0)
                {
                    for (int i = 0; i < triggerBuffList.Count; i++)
                    {
                        triggerBuffList[i].ResetTime(null);
                    }
                }
                else if (!Strings.IsEmpty(maskBuffTable.iTriggerParamIcon))
                {
                    // iTriggerParamIcon is a comma-separated list of buff IDs added to the owner;
                    // int.Parse throws on any entry that is not a number.
                    var iconIDs = maskBuffTable.iTriggerParamIcon.Split(',');
                    foreach (var table in iconIDs)
                    {
                        int buffId = int.Parse(table);
                        //Icon目前不能指定为custom，当永久buff时custom=1，指定时间时custom=0
                        triggerBuffList.Add(m_Owner.oBuffPool.AddBuff(buffId, m_Owner, null));
                    }
                }

                // A refreshable mask ends itself once triggered; its children are then timed out
                // when the pool updates and destroys it.
                if (maskBuffTable.iRefreshable > 0)
                {
                    mainDurationSecond = 0;
                }

            }
        }
    }


    private void RemoveChildBuffs()
    {
        for (int i = 0; i < childBuffList.Count; i++)
        {
            childBuffList[i].mainDurationSecond = 0;
        }
    }

    /// <summary>
    /// When the last child of a level ends, the level drops by one, and removing the last child ends the group.
    /// </summary>
    public override void RemoveLinkedBuff(Buff buff)
    {
        // 值还在 说明是有buff自己结束time
        if (childBuffList.Remove(buff))
        {
            int level;
            if (childLevelMap.TryGetValue(buff, out level))
            {
                childLevelMap.Remove(buff);
                if (!childLevelMap.ContainsValue(level))
                    num--;
            }
            // The group's icon is keyed by its iEffectIcon, and it shows the remaining level count
            // until the last child goes.
            if (childBuffList.Count == 0)
            {
                m_Owner.oBuffBar.removeBuff(this.tableBuff.iEffectIcon);
                mainDurationSecond = 0;
            }
            else
            {
                m_Owner.oBuffBar.addBuff(this.tableBuff.iEffectIcon, this.tableBuff.iEffectIcon, num);
            }
        }
    }

    public override int GetLevelCount()
    {
        return num;
    }

    /// <summary>
    /// Resets every child's time before the group's own, so adding a level keeps all earlier levels
    /// alive.
    /// </summary>
    public override void ResetTime(SkillInfo skill)
    {
        for (int i = 0; i < childBuffList.Count; i++)
        {
            childBuffList[i].ResetTime(skill);
        }
        base.ResetTime(skill);
    }
}
