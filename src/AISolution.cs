/*
 * Indexes which actor skills can answer each condition strategy type, then picks a usable one when
 * a decision is needed. Init rebuilds the index from an actor list, adding every actor's ultimate
 * before any actor's extra skill. Each entry is grouped under its skill's conditionStrategy value.
 * GetActiveSolution walks a group in that insertion order, so ultimates are tried before extras.
 * SolutionValue pairs an actor with the skill slot index that PlayMannualSkill receives.
 */
using System.Collections.Generic;
using UnityEngine;

public struct SolutionValue
{
    public ActorDummy actor;
    public int type;

    public SolutionValue(ActorDummy act, int t)
    {
        actor = act;
        type = t;

    }

}

public class AISolution
{
    /// <summary>
    /// Maps a condition strategy type to its candidate actor/slot pairs in insertion order; filled
    /// by AddSolution and read by GetActiveSolution.
    /// </summary>
    Dictionary<int, List<SolutionValue>> mStrategy2Solution = new Dictionary<int, List<SolutionValue>>();

    public AISolution()
    {

    }

    /// <summary>
    /// 刷新解决方案
    /// </summary>
    public void Init(List<ActorDummy> actors)
    {
        // Clearing first means each Init call fully replaces the previous actors instead of
        // appending duplicates.
        mStrategy2Solution.Clear();
        for (int i = 0; i < actors.Count; i++)
        {
            // Two passes, ultimates first, so within any strategy group all ultimate entries
            // precede all extra-skill entries.
            AddSolution(actors[i], SkillManager.ULTIMATESKILLINDEX);
        }
        for (int i = 0; i < actors.Count; i++)
        {
            AddSolution(actors[i], SkillManager.EXTRASKILLINDEX);
        }

        if (LogManager.GetInstance().mEnable)
        {
            foreach (KeyValuePair<int, List<SolutionValue>> keyValue in mStrategy2Solution)
            {
                int key = keyValue.Key;
                List<SolutionValue> value = keyValue.Value;

                string info = "技能策略类型 [" + key + "] 能够使用的解决方案有:\n";

                for (int i = 0; i < value.Count; i++)
                {
                    info += "{" + value[i].actor.name + " :" + value[i].type + "}\n";
                }
            }
        }
    }

    public void AddSolution(ActorDummy actor, int slashType)
    {
        // Reads the slot from skill set 0; empty slots and slots with skillId 0 are left out of
        // every group.
        SkillInfo info = actor.skillMgr.skills[0][slashType];
        if (info == null || info.skillId == 0)
        {
            return;
        }

        int conditionStrategyType = info.skillConfig.conditionStrategy;

        List<SolutionValue> solutionValueList = GetAISolution(conditionStrategyType);

        solutionValueList.Add(new SolutionValue(actor, slashType));
    }

    /// <summary>
    /// Returns the existing list for the type, or creates and registers an empty one, so
    /// AddSolution can append to it directly.
    /// </summary>
    public List<SolutionValue> GetAISolution(int strategyType)
    {
        if (mStrategy2Solution.ContainsKey(strategyType))
        {
            return mStrategy2Solution[strategyType];
        }
        List<SolutionValue> solutionValueList = new List<SolutionValue>();
        mStrategy2Solution.Add(strategyType, solutionValueList);
        return solutionValueList;
    }

    public SolutionValue GetActiveSolution(int strategyType, bool bIsInnerCondition)
    {
        List<SolutionValue> solutionValueList = null;
        if (mStrategy2Solution.TryGetValue(strategyType, out solutionValueList))
        {
            for (int i = 0; i < solutionValueList.Count; i++)
            {
                SolutionValue solutionValue = solutionValueList[i];
                // Null or dead actors are skipped. A ready extra skill is returned at once; a
                // ready ultimate is returned only when bIsInnerCondition is true or the random
                // roll passes.
                if (null != solutionValue.actor && !solutionValue.actor.isDead)
                {
                    if (solutionValue.type == SkillManager.EXTRASKILLINDEX && solutionValue.actor.isReadyExtra)
                    {
                        return solutionValue;
                    }

                    if (solutionValue.type == SkillManager.ULTIMATESKILLINDEX && solutionValue.actor.isReadyUltimate)
                    {
                        //埋藏条件判断提前，优先释放
                        if (bIsInnerCondition)
                        {
                            return solutionValue;
                        }
                        // Unity's integer Random.Range excludes the upper bound, giving 0 to 9999.
                        // With BuryTreasureProb 2500, about a quarter of checks return this
                        // ultimate; otherwise the loop continues to later entries.
                        int iRandVal = UnityEngine.Random.Range(0, 10000);
                        if (iRandVal < GameDefines.BuryTreasureProb)
                        {
                            return solutionValue;
                        }
                    }
                }
            }
        }
        // A default SolutionValue has a null actor, which is how ExcuteConditionStrategy tells
        // that nothing is usable.
        return default(SolutionValue);
    }


}
