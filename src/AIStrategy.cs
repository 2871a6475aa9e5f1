/*
 * Parses one condition-strategy row into its condition id and its solution strategy types. For
 * example, "3,0,x,5" becomes [3, 5], because zeros and non-integer entries are dropped.
 */
using ElviTix.TableUtility;
using System.Collections.Generic;

public class AIStrategy
{
    public int condition;
    public ConditionStrategy conditionStrategy;
    public List<int> solutionList = new List<int>();


    public AIStrategy(ConditionStrategy strategy)
    {
        conditionStrategy = strategy;
        condition = strategy.condition;
        string[] subStrategyStrArray = strategy.strategies.Split(new char[] { ',' });
        int iRet = 0;
        for (int i = 0; i < subStrategyStrArray.Length; i++)
        {
            if (int.TryParse(subStrategyStrArray[i], out iRet))
            {
                if (iRet != 0)
                {
                    solutionList.Add(iRet);
                }
            }
        }
    }
}
