/*
 * Stacking buff. Each Init call adds one level, up to the table's max, and each level applies its
 * own list of child buffs to the owner. The first Init parses per-level child IDs from paramExt
 * and runs base.Init once; later calls only add a level and refresh time. Children are kept
 * running indefinitely and follow this buff through ResetTime and MannualDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;

public class OverlapBuff : Buff
{
    private int maxLevel = 0;
    private int currLevel = 0;
    /// <summary>
    /// One array of child buff IDs per level, indexed from 0 to max - 1.
    /// </summary>
    private int[][] childBuffIds;
    private List<Buff> allChildBuffs = new List<Buff>();
    /****************************************************************************************************]
    /*
     * @brief constructor
     * @param p1, TableBuff, buff table data.
     * @param p2, Actor, actor inflicted this buff.
     * @param p3, Actor, actor receiving this buff.
     */
    public OverlapBuff(TableBuff tableBuff, ActorDummy ownerDummy, ActorDummy senderDummy) :
        base(tableBuff, ownerDummy, senderDummy)
    {
        // nothing
    }
	
    ~OverlapBuff()
    {
        childBuffIds = null;
        allChildBuffs = null;
    }
    /****************************************************************************************************]
    /*
     * @brief update per frame
     * @param none
     * @return none
     */
    public override void Update()
    {
        base.Update();
    }
    /****************************************************************************************************]
    /*
     * @brief triger this buff
     * @param p1, SkillInfo, skill caused this buff.
     * @return none
     */
    public override void Init(SkillInfo skillInfo)
    {
        // currLevel 0 marks the first application, so table parsing and base.Init happen only
        // once.
        if (currLevel == 0)
        {
            maxLevel = m_tableBuff.max;

            childBuffIds = new int[maxLevel][];
            for (int i = 0; i < maxLevel; i++)
            {
                JObject jo = m_tableBuff.paramExt[i] as JObject;
                string _tmpStr = jo["id"].ToString();
                // IDs are comma-separated: an id of "101,102" gives {101, 102} for that level.
                string[] _childBuffs = _tmpStr.Split(',');
                if (_childBuffs.Length == 0)
                {
                    continue;
                }

                childBuffIds[i] = new int[_childBuffs.Length];
                for (int j = 0; j < _childBuffs.Length; j++)
                {
                    childBuffIds[i][j] = int.Parse(_childBuffs[j]);
                }
            }

            base.Init(skillInfo);
        }

        AddLevel(skillInfo);
    }

    public override void MannualDestroy()
    {
        RemoveChildBuffs();
        base.MannualDestroy();
    }
    //--------------------------------- extended methods -----------------------------------------
    private void AddLevel(SkillInfo skillInfo)
    {
        // At max level nothing is added, but the time is still reset below, so reapplying the buff
        // refreshes its duration.
        if (currLevel < maxLevel)
        {
            for (int i = 0; i < childBuffIds[currLevel].Length; i++)
            {
                TableBuff _tableBuff = TableManager.GetInstance().
                    GetDataByKey(typeof(TableBuff), childBuffIds[currLevel][i]) 
                    as TableBuff;
                Buff _buff = m_owner.cBuffManagerExt.AddBuff(_tableBuff, m_sender, skillInfo);
                if (_buff != null) 
                {
                    // MaxValue keeps the child running until RemoveChildBuffs zeroes it; children
                    // that AddBuff returns as null aren't tracked.
                    _buff.m_activeTime = float.MaxValue;
                    allChildBuffs.Add(_buff);
                }
            }
            currLevel++;
        }

        ResetTime(skillInfo);
    }

    private void RemoveChildBuffs()
    {
        for (int i = 0; i < allChildBuffs.Count; i++)
        {
            allChildBuffs[i].m_activeTime = 0.0f;
        }
    }

    public override int GetLevelCount()
    {
        // Levels applied so far: three Inits with a max of 5 give 3, and extra Inits beyond the
        // max stay at the max.
        return currLevel;
    }

    public override void ResetTime(SkillInfo skillInfo)
    {
        // Children are refreshed together with this buff, so their timing stays in step with it.
        for (int i = 0; i < allChildBuffs.Count; i++)
        {
            allChildBuffs[i].ResetTime(skillInfo);
        }

        base.ResetTime(skillInfo);
    }
}
