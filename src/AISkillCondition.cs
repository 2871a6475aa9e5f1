/*
 * Turns one skill-condition table row into a ready-to-use form. The comma-separated skill ids
 * become a lookup set, or a match-any flag. The comma-separated strategy ids become AIStrategy
 * objects, taken from AISystem's shared cache. GetAISkillCondition builds one instance per id and
 * reuses it afterwards, so every AI that names the same id shares one object.
 */
using ElviTix.TableUtility;
using System.Collections.Generic;

public class AISkillCondition
{
    public int conditionRange;
    /// <summary>
    /// True when the skill id list contains 0; callers then accept any skill and do not consult
    /// skillIdSet.
    /// </summary>
    public bool skillIdZero = false;

    public SkillCondition skillCondition;

    public HashSet<int> skillIdSet = new HashSet<int>();

    public List<AIStrategy> conditionStrateges = new List<AIStrategy>();

    public AISkillCondition(SkillCondition skillCondition)
    {
        this.skillCondition = skillCondition;
        conditionRange = skillCondition.conditionRange;
        // Example: "101,0,102" yields skillIdSet {101} and skillIdZero true, because parsing stops
        // at the 0. Entries that are not integers are skipped.
        string[] strArray =  skillCondition.skillId.Split(new char[] { ',' });
        int iRet;
        for (int i = 0; i < strArray.Length; i++)
        {
            if (int.TryParse(strArray[i], out iRet))
            {
                if (iRet == 0)
                {
                    skillIdZero = true;
                    break;
                }
                skillIdSet.Add(iRet);
            }
        }

        string[] battleActStrs = skillCondition.battleId.Split(new char[] { ',' });
        for (int i = 0; i < battleActStrs.Length; i++)
        {
            if (int.TryParse(battleActStrs[i], out iRet))
            {
               
                // Strategies are fetched through AISystem's static cache, so identical strategy
                // ids share one AIStrategy.
                AIStrategy conditionStrategy = AISystem.GetAIStratery(iRet);
               
                conditionStrateges.Add(conditionStrategy);                
            }
        }
    }

    static Dictionary<int, AISkillCondition> mSkillConditionCache = new Dictionary<int, AISkillCondition>();

    /// <summary>
    /// Returns the cached wrapper for a table id, or builds and stores it on first request; the
    /// static cache is never cleared.
    /// </summary>
    public static AISkillCondition GetAISkillCondition(int iId)
    {
        if (mSkillConditionCache.ContainsKey(iId))
        {
            return mSkillConditionCache[iId];
        }
        SkillCondition skillCondition = TableManager.GetInstance().GetDataByKey(typeof(SkillCondition), iId) as SkillCondition;
        AISkillCondition aiSkillCondition = new AISkillCondition(skillCondition);
        mSkillConditionCache.Add(iId, aiSkillCondition);
        return aiSkillCondition;
    }
}
