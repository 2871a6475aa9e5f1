/*
 * Turns a FormulaCondition table row into a check over the live battle. The constructor copies the
 * row's fields and resolves its comma-separated strategy ids through AISystem, and
 * GetAIFormulaCondition caches one instance per condition id. MeetingCondition asks whether any
 * target picked by TargetDetector has the chosen attribute above or below the threshold.
 */
using System;
using System.Collections.Generic;
using ElviTix.TableUtility;

public class AIFormulaCondition
{
    public int target;
    public int option;
    public int optionType;
    public int value;

    public FormulaCondition data;
    public List<AIStrategy> AIStrageyList = new List<AIStrategy>();
    public List<AIStrategy> conditionStrateges { get { return AIStrageyList; } }

    public AIFormulaCondition(FormulaCondition condition)
    {
        this.data = condition;
        this.target = condition.Target;
        this.option = condition.Option;
        this.optionType = condition.OptionType;
        this.value = condition.Value;

        // Entries that are not integers are skipped: "3,x,5" yields the strategies for 3 and 5.
        string[] temp = condition.Strategies.Split(',');
        foreach (var item in temp)
        {
            int AIId;
            if (int.TryParse(item, out AIId))
            {
                AIStrategy strategy = AISystem.GetAIStratery(AIId);

                AIStrageyList.Add(strategy);
            }
        }
    }

    static Dictionary<int, AIFormulaCondition> dic = new Dictionary<int, AIFormulaCondition>();
    public static AIFormulaCondition GetAIFormulaCondition(int conditionId)
    {
        // The table row is read only once per id; later calls return the cached instance.
        if (dic.ContainsKey(conditionId))
        {
            return dic[conditionId];
        }
        FormulaCondition data = TableManager.GetInstance().GetDataByKey(typeof(FormulaCondition), conditionId) as FormulaCondition;

        AIFormulaCondition AICondition = new AIFormulaCondition(data);
        dic.Add(conditionId, AICondition);
        return AICondition;
    }

    public bool MeetingCondition(bool isHero)
    {
        List<ActorDummy> Camp1;
        List<ActorDummy> Camp2;

        if (isHero)
        {
            Camp1 = HeroManager.GetInstance().heroList;
            Camp2 = MonsterManager.GetInstance().m_MonsterList;
        }
        else
        {
            Camp1 = MonsterManager.GetInstance().m_MonsterList;
            Camp2 = HeroManager.GetInstance().heroList;
        }

        // isHero puts heroes in Camp1 and monsters in Camp2. With Camp2 empty there is no actor to
        // search from, so the check fails.
        if (Camp2.Count == 0)
        {
            return false;
        }

        ActorDummy self = Camp2[0];
        //判断条件是否满足
        List<ActorDummy> dummyList = TargetDetector.FindMainTarget(self, Camp2, Camp1, target, TargetType.All);
        //遍历所有目标，满足条件就释放该技能
        for (int i = 0; i < dummyList.Count; ++i)
        {
            ActorDummy actor = dummyList[i];
            //存在目标血量满足判定条件
            float val = HeroToolkit.GetAttribute(actor.actorData, (com.elvitix.mo.message.HeroAttType)option, new int[1]);
            // optionType 1 asks for at least value and optionType 2 for at most value; any other
            // optionType never succeeds.
            if (optionType == 1 && val >= this.value)
                return true;
            else if (optionType == 2 && val <= this.value)
                return true;
        }
        return false;
    }
}
