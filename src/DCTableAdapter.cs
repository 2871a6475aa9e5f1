/*
 * Loads cost data for a numbered series of battle attempts from the game tables, once, at
 * construction. Column3 of entry 372 gives the money type, amount, reset cost and reset cap.
 * Column3 of entry 380 lists the item 613 amounts for the last attempts. The getters return these
 * values, and GetPoolLevel maps an item ID to a pool number by checking three item groups.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using ElviTix.TableUtility;

public class DCTableAdapter
{
    /// <summary>
    /// One entry per attempt index, filled in order by Init.
    /// </summary>
    List<DCConsumeInfo> m_itemInfos = null;

    int m_resetMaxCount;
    int m_resetCost;

    ItemGroup m_arenaGroup = null;
    ItemGroup m_trialGroup = null;
    ItemGroup m_copyGroup = null;

    /// <summary>
    /// cooldownCount is the number of attempts, 8 by default.
    /// </summary>
    public DCTableAdapter(int cooldownCount = 8)
    {
        m_itemInfos = new List<DCConsumeInfo>(cooldownCount);
        Init(cooldownCount);
    }

    private void Init(int cooldownCount)
    {
        // An error, such as a missing row or too few comma fields, is logged. Fields not reached
        // before the error keep their defaults.
        try
        {
            ConstDefinition constD = TableManager.GetInstance().GetData<ConstDefinition>(372);
            string resultStr = constD.Column3;
            constD = TableManager.GetInstance().GetData<ConstDefinition>(380);
            string normalStr = constD.Column3;
            string[] items = normalStr.Split(',');
            int handlerId = 0;
            Queue<int> queue = new Queue<int>();
            for (int i = 0; i < items.Length; ++i)
            {
                // A field that does not parse becomes 0 and still takes a place in the queue.
                int.TryParse(items[i], out handlerId);
                queue.Enqueue(handlerId);
            }
            // The attempts before the queued ones cost money. E.g. 8 attempts and the list "1,1,2"
            // give 5 money entries, then item 613 entries costing 1, 1 and 2. A list longer than
            // the attempt count makes every attempt use item 613, and the extra values are not
            // used.
            int normalCount = cooldownCount - queue.Count;

            string[] strs = resultStr.Split(',');
            int moneyType = 0;
            int resultValue = 0;
            // Fields are read as moneyType, amount, resetCost, resetMaxCount; fewer than four
            // fields throws into the catch.
            int.TryParse(strs[0], out moneyType);
            int.TryParse(strs[1], out resultValue);
            int.TryParse(strs[2], out m_resetCost);
            int.TryParse(strs[3], out m_resetMaxCount);
            ItemBase xitem;
            ItemBase fitem = TableManager.GetInstance().GetData<ItemBase>(613);
            for (int i = 0; i < cooldownCount; ++i)
            {
                if (i < normalCount)
                {
                    xitem = TableManager.GetInstance().GetData<ItemBase>(moneyType);
                    // unit is Column1 of the Dictionary row named by the item's nameDictId.
                    m_itemInfos.Add(new DCConsumeInfo
                    {
                        consumeId = moneyType,
                        consumecount = resultValue,
                        consumeIcon = xitem.icon,
                        unit = TableManager.GetInstance().GetData<Dictionary>(xitem.nameDictId).Column1
                    });
                }
                else
                {
                    int extraId = queue.Dequeue();
                    m_itemInfos.Add(new DCConsumeInfo
                    {
                        consumeId = 613,
                        consumecount = extraId,
                        consumeIcon = fitem.icon,
                        unit = TableManager.GetInstance().GetData<Dictionary>(fitem.nameDictId).Column1
                    });
                }
            }
        // Groups 59, 61 and 60 back the arena, trial and copy checks in GetPoolLevel.
        m_arenaGroup = TableManager.GetInstance().GetData<ItemGroup>(59);
        m_trialGroup = TableManager.GetInstance().GetData<ItemGroup>(61);
        m_copyGroup = TableManager.GetInstance().GetData<ItemGroup>(60);
        }
        catch (Exception e) { Debug.LogError(e.Message); }
    }

    /// <summary>
    /// Get the consumption information of the first N battle opportunities
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public DCConsumeInfo GetConsumeInfo(int index)
    {
        // An index at or past the count returns a default-built DCConsumeInfo instead of throwing.
        if (m_itemInfos.Count > index)
            return m_itemInfos[index];
        return new DCConsumeInfo();
    }

    //重置上限
    public int GetResetMaxCount()
    {
        return m_resetMaxCount;
    }

    public int GetResetCost()
    {
        return m_resetCost;
    }

    //返回匹配上的池子类型（竞技场pk，副本pk，闯塔pk）
    public int GetPoolLevel(int itemId)
    {
        // Checks the arena, copy and trial groups in that order, so an ID in several groups gets
        // the first match. E.g. an ID found only in the copy group returns 2, and an ID in no
        // group returns 1, the same as arena.
        for (int i = 0; i < m_arenaGroup.ItemIds.Length; i++)
        {
            if (m_arenaGroup.ItemIds[i] == itemId)
                return 1;
        }
        for (int i = 0; i < m_copyGroup.ItemIds.Length; i++)
        {
            if (m_copyGroup.ItemIds[i] == itemId)
                return 2;
        }
        for (int i = 0; i < m_trialGroup.ItemIds.Length; i++)
        {
            if (m_trialGroup.ItemIds[i] == itemId)
                return 3;
        }
        return 1;
    }
}
