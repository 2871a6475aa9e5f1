/*
 * Drives one side's automatic skill use during battle. SetAI loads an AI row and resolves its
 * after, before and formula condition ids into cached objects. It sorts the skill conditions into
 * hero and monster lists by conditionRange, with the mapping reversed for player AI. Each event
 * hook clears the per-pass condition cache, then tries conditions in a fixed order. Each condition
 * leads to strategies; a strategy's condition check must pass before its solution types are looked
 * up in the AISolution index. The first skill that is actually played ends the pass.
 */
using ElviTix.TableUtility;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AISystem
{
    /// <summary>
    /// Id of the loaded AI row, used only for log text.
    /// </summary>
    int mCurAIId;
    /// <summary>
    /// Loaded AI row; null until SetAI succeeds, and every event hook does nothing while it is
    /// null.
    /// </summary>
    MonsterAI ai;
    /// <summary>
    /// Side this AI plays. It selects the actor list for AISolution, the cooldown flag, the
    /// condition checker and how conditionRange values are routed.
    /// </summary>
    bool bMonster = true;

    /// <summary>
    /// Index of this side's playable skills; rebuilt by ResetAISolution.
    /// </summary>
    AISolution mAISolution = new AISolution();

    /// <summary>
    /// 斩首AI可用的
    /// </summary>
    List<AISkillCondition> heroUsableSkillConditions = new List<AISkillCondition>();
    /// <summary>
    /// 怪物AI可用的
    /// </summary>
    List<AISkillCondition> monsterUsableSkillConditions = new List<AISkillCondition>();

    /// <summary>
    /// 斩首AI在行动前可用的
    /// </summary>
    List<AISkillCondition> herobUsableSkillBeforeCondition = new List<AISkillCondition>();
    /// <summary>
    /// 怪物AI在行动前可用的
    /// </summary>
    List<AISkillCondition> monsterbUsableSkillBeforeCondition = new List<AISkillCondition>();

    /// <summary>
    /// Formula conditions from the AI row in table order; shared by both sides.
    /// </summary>
    List<AIFormulaCondition> usableFormulaConditions = new List<AIFormulaCondition>();
    /// <summary>
    /// CheckCondition results for the current pass. Keys are added only after a ContainsKey miss,
    /// so Add never meets a duplicate key.
    /// </summary>
    Dictionary<int, bool> cacheCondition = new Dictionary<int, bool>();

    public AISystem()
    { }
    /// <summary>
    /// Static cache of parsed strategies keyed by table id, shared by every AISystem and by
    /// AISkillCondition; it is never cleared.
    /// </summary>
    static Dictionary<int, AIStrategy> mAIStrategyCache = new Dictionary<int, AIStrategy>();
    public void ClearAI()
    {
        // Drops the loaded AI and empties all five condition lists so SetAI can refill them
        // without leftovers; mAISolution and the caches are left as they are.
        ai = null;
        monsterUsableSkillConditions.Clear();
        monsterbUsableSkillBeforeCondition.Clear();
        heroUsableSkillConditions.Clear();
        herobUsableSkillBeforeCondition.Clear();
        usableFormulaConditions.Clear();
    }

    /// <summary>
    /// 设置AI
    /// </summary>
    public void SetAI(int id, bool isMonsterAI)
    {
        mCurAIId = id;
        bMonster = isMonsterAI;
        // ResetAISolution reads bMonster, so it must run after the assignment above to index the
        // new side's actors.
        ResetAISolution();
        ClearAI();
        // On an unknown id, ai stays null and the lists stay empty, which leaves this AI inactive
        // until the next SetAI.
        ai = TableManager.GetInstance().GetData<MonsterAI>(id);
        if (ai == null)
        {
            LogAIError("AI编号错误. Id = " + id);
            return;
        }

        // After-conditions: zero and non-integer ids are skipped. A conditionRange of 1 or 2 picks
        // the list; any other value drops the condition.
        string[] heroConditionStrArray = ai.afterConditions.Split(new char[] { ',' });
        int iRetValue;
        for (int i = 0; i < heroConditionStrArray.Length; i++)
        {
            if (int.TryParse(heroConditionStrArray[i], out iRetValue))
            {
                if (iRetValue != 0)
                {
                    AISkillCondition monsterAISkillCondition = AISkillCondition.GetAISkillCondition(iRetValue);

                    // Monster AI puts range 1 in the hero list and range 2 in the monster list;
                    // player AI swaps them.
                    if (bMonster)
                    {
                        if (monsterAISkillCondition.conditionRange == 1)
                        {
                            heroUsableSkillConditions.Add(monsterAISkillCondition);
                        }
                        else if (monsterAISkillCondition.conditionRange == 2)
                        {
                            monsterUsableSkillConditions.Add(monsterAISkillCondition);
                        }
                    }
                    else
                    {
                        if (monsterAISkillCondition.conditionRange == 1)
                        {
                            monsterUsableSkillConditions.Add(monsterAISkillCondition);
                        }
                        else if (monsterAISkillCondition.conditionRange == 2)
                        {
                            heroUsableSkillConditions.Add(monsterAISkillCondition);
                        }
                    }

                }
            }
        }

        // Before-conditions are routed by the same rule into the two before-lists, which only the
        // skill-spell hooks read.
        string[] playerConditionStrArray = ai.beforeConditions.Split(new char[] { ',' });
        for (int i = 0; i < playerConditionStrArray.Length; i++)
        {
            if (int.TryParse(playerConditionStrArray[i], out iRetValue))
            {
                if (iRetValue != 0)
                {
                    AISkillCondition playerAISkillCondition = AISkillCondition.GetAISkillCondition(iRetValue);

                    if (bMonster)
                    {
                        if (playerAISkillCondition.conditionRange == 1)
                        {
                            herobUsableSkillBeforeCondition.Add(playerAISkillCondition);
                        }
                        else if (playerAISkillCondition.conditionRange == 2)
                        {
                            monsterbUsableSkillBeforeCondition.Add(playerAISkillCondition);
                        }
                    }
                    else
                    {
                        if (playerAISkillCondition.conditionRange == 1)
                        {
                            monsterbUsableSkillBeforeCondition.Add(playerAISkillCondition);
                        }
                        else if (playerAISkillCondition.conditionRange == 2)
                        {
                            herobUsableSkillBeforeCondition.Add(playerAISkillCondition);
                        }
                    }

                }
            }
        }

        // Formula conditions are not split by side; MeetingCondition receives bMonster when they
        // are evaluated.
        string[] formulaStrArray = ai.formulaConditions.Split(new char[] { ',' });

        for (int i = 0; i < formulaStrArray.Length; i++)
        {
            if (int.TryParse(formulaStrArray[i], out iRetValue))
            {
                if (iRetValue != 0)
                {
                    AIFormulaCondition aiFormulaCondition = AIFormulaCondition.GetAIFormulaCondition(iRetValue);

                    usableFormulaConditions.Add(aiFormulaCondition);
                }
            }
        }

    }

    /// <summary>
    /// 重置AI解决方案
    /// </summary>
    public void ResetAISolution()
    {
        // Monster AI indexes the monster list and player AI the hero list, so solutions only ever
        // play this side's actors.
        if (bMonster)
        {
            mAISolution.Init(MonsterManager.GetInstance().mMonsterList);
        }
        else
        {
            mAISolution.Init(HeroManager.GetInstance().mHeroList);
        }
        LogAIMessage("刷新AI解决方案[" + mCurAIId + "]:");
    }

    /// <summary>
    /// Unity coroutine started with StartCoroutine. The battle, AI, cooldown and last-pile-actor
    /// checks run after the delay, so they see the state at that later moment. It proceeds only
    /// while the last pile actor is not a monster. Formula conditions are tried first, then each
    /// entry of the monster before-list, matched against the skill just spelled.
    /// </summary>
    public IEnumerator OnHeroSkillSpell(SkillInfo info, float fAfterConditionDelay)
    {
        yield return new WaitForSeconds(fAfterConditionDelay);
        if (BeheadSystem.GetInstance().bInBattleing && null != ai && !GetSkillCD() && !BeheadSystem.GetInstance().GetLastPileActor().IsMonster())
        {
            ResetConditionCaches();
            // The argument is true for player AI, which lets a ready ultimate play without the
            // random roll in GetActiveSolution.
            if (ExcuteFormulaCondition(!bMonster))
            {
                yield break;
            }
            for (int i = 0; i < monsterbUsableSkillBeforeCondition.Count; i++)
            {
                if (ExcuteSkillCondition(info, monsterbUsableSkillBeforeCondition[i], !bMonster))
                {
                    yield break;
                }

            }
        }

    }

    /// <summary>
    /// Mirror of OnHeroSkillSpell for a last pile actor that is a monster; after the formula
    /// conditions it walks the hero before-list.
    /// </summary>
    public IEnumerator OnMonsterSkillSpell(SkillInfo info, float fAfterConditionDelay)
    {
        yield return new WaitForSeconds(fAfterConditionDelay);
        if (BeheadSystem.GetInstance().bInBattleing && null != ai && !GetSkillCD() && BeheadSystem.GetInstance().GetLastPileActor().IsMonster())
        {
            ResetConditionCaches();
            if (ExcuteFormulaCondition(!bMonster))
            {
                yield break;
            }
            for (int i = 0; i < herobUsableSkillBeforeCondition.Count; i++)
            {
                if (ExcuteSkillCondition(info,  herobUsableSkillBeforeCondition[i], !bMonster))
                {
                    yield break;
                }

            }
        }
    }


    /// <summary>
    /// The gate passes monster AI always and player AI only when CanSkill(true) allows. The wait
    /// happens inside the gate, so a refused call ends immediately. The monster side's active
    /// skills are then matched against the hero list.
    /// </summary>
    public IEnumerator OnHeroSkillReady(float fAfterJudgmentDelay)
    {
        if (DataManager.Instance.gameData.levelData.CanSkill(!bMonster) || bMonster)
        {
            yield return new WaitForSeconds(fAfterJudgmentDelay);
            if (!BeheadSystem.GetInstance().bFistBattle && null != ai && !GetSkillCD())
            {
                ResetConditionCaches();
                if (ExcuteSkillCondition(true, false))
                {
                    yield break;
                }

            }
        }
    }

    /// <summary>
    /// Passes player AI always and monster AI only when CanSkill(false) allows; the hero side's
    /// active skills are then matched against the monster list.
    /// </summary>
    public IEnumerator OnMonsterSkillReady(float fAfterJudgmentDelay)
    {
        if (DataManager.Instance.gameData.levelData.CanSkill(!bMonster) || !bMonster)
        {
            yield return new WaitForSeconds(fAfterJudgmentDelay);
            if (!BeheadSystem.GetInstance().bFistBattle && null != ai && !GetSkillCD())
            {

                ResetConditionCaches();
                if (ExcuteSkillCondition(false, false))
                {
                    yield break;
                }
                    

            }
        }
    }



    /// <summary>
    /// Runs for monster AI always, and for player AI only when CanSlash(true) is false. It also
    /// requires the Fighting state, bLookFight false and a loaded AI.
    /// </summary>
    public void OnJudgment(ActorDummy Action)
    {
        if (!DataManager.Instance.gameData.levelData.CanSlash(!bMonster) || bMonster)
        {
            if (BattleSceneManager.GetInstance().mBattleState == BattleState.Fighting && !BeheadSystem.GetInstance().bLookFight && null != ai)
            {
                // A hero actor with a ready ultimate plays it directly, skipping all condition
                // checks for this call.
                if (Action.isReadyUltimate && Action.isHeroActor)
                {
                    Action.PlayMannualSkill(SkillManager.ULTIMATESKILLINDEX);
                    return;
                }
                ResetConditionCaches();
                // Tries the monster list against hero skills, then the hero list against monster
                // skills, then formula conditions, stopping at the first skill played. Each uses
                // bIsInnerCondition false, so ultimates go through the random roll.
                if (ExcuteSkillCondition(false, false))
                {
                    return;
                }
                if (ExcuteSkillCondition(true, false))
                {
                    return;
                }

                if (ExcuteFormulaCondition(false))
                {
                    return;
                }

            }
        }
    }

    /// <summary>
    /// bIsMonster chooses both the active-skill source and the condition list. True pairs monster
    /// skills with heroUsableSkillConditions; false pairs hero skills with
    /// monsterUsableSkillConditions. Returns true as soon as any condition plays a skill.
    /// </summary>
    protected bool ExcuteSkillCondition(bool bIsMonster, bool bIsInnerCondition)
    {
        if (bIsMonster)
        {
            List<SkillInfo> skills = MonsterManager.GetInstance().GetActiveSkills();
            for (int i = 0; i < heroUsableSkillConditions.Count; i++)
            {
                if (ExcuteSkillCondition(skills, heroUsableSkillConditions[i], bIsInnerCondition))
                {
                    return true;
                }

            }
        }
        else
        {
            List<SkillInfo> skills = HeroManager.GetInstance().GetActiveSkills();
            for (int i = 0; i < monsterUsableSkillConditions.Count; i++)
            {
                if (ExcuteSkillCondition(skills, monsterUsableSkillConditions[i], bIsInnerCondition))
                {
                    return true;
                }

            }
        }
        return false;

    }

    /// <summary>
    /// A skillIdZero condition runs its strategies even when infos is empty. Otherwise at least one
    /// active skill's config id must be in skillIdSet. The strategies run once, however many skills
    /// match.
    /// </summary>
    protected bool ExcuteSkillCondition(List<SkillInfo> infos, AISkillCondition skillCondition, bool bIsInnerCondition)
    {

        if (skillCondition.skillIdZero)
        {
            return ExcuteSkillCondition(skillCondition, bIsInnerCondition);
        }
        else
        {
            for (int i = 0; i < infos.Count; i++)
            {
                if (skillCondition.skillIdSet.Contains(infos[i].skillConfig.id))
                {
                    return ExcuteSkillCondition(skillCondition, bIsInnerCondition);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Single-skill variant used by the spell hooks: the condition applies when it matches any
    /// skill or names the spelled skill's config id.
    /// </summary>
    protected  bool ExcuteSkillCondition(SkillInfo info, AISkillCondition skillCondition, bool bIsInnerCondition)
    {

        if (skillCondition.skillIdZero || skillCondition.skillIdSet.Contains(info.skillConfig.id))
        {

            return ExcuteSkillCondition(skillCondition, bIsInnerCondition);
        }
        return false;
    }

    /// <summary>
    /// Tries the condition's strategies in table order and stops at the first one that plays a
    /// skill.
    /// </summary>
    protected bool ExcuteSkillCondition(AISkillCondition aiSkillCondition, bool bIsInnerCondition)
    {
        

        for (int j = 0; j < aiSkillCondition.conditionStrateges.Count; j++)
        {
            if (ExcuteConditionStrategy(aiSkillCondition.conditionStrateges[j], bIsInnerCondition))
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Only formula conditions whose MeetingCondition passes for this side are tried, in the order
    /// SetAI loaded them.
    /// </summary>
    protected bool ExcuteFormulaCondition(bool bIsInnerCondition)
    {
        for (int i = 0; i < usableFormulaConditions.Count; i++)
        {
            if (usableFormulaConditions[i].MeetingCondition(bMonster))
            {
                if (ExcuteFormulaCondition(usableFormulaConditions[i], bIsInnerCondition))
                {
                    return true;
                }
            }
        }
        return false;
    }

    protected bool ExcuteFormulaCondition(AIFormulaCondition aiFormulaCondition, bool bIsInnerCondition)
    {

        for (int j = 0; j < aiFormulaCondition.conditionStrateges.Count; j++)
        {
            if (ExcuteConditionStrategy(aiFormulaCondition.conditionStrateges[j], bIsInnerCondition))
            {
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// A failed strategy condition skips all its solutions. Otherwise each solution type is queried
    /// in list order until one yields an actor that may play.
    /// </summary>
    protected bool ExcuteConditionStrategy(AIStrategy strategy, bool bIsInnerCondition)
    {

        if (!CheckCondition(strategy.condition))
        {
            return false;
        }

       
        for (int k = 0; k < strategy.solutionList.Count; k++)
        {
            SolutionValue solution = mAISolution.GetActiveSolution(strategy.solutionList[k], bIsInnerCondition);
            if (null != solution.actor)
            {
                // The actor plays if it is not a hero actor, or its ActionId is 1, or
                // GetFriendsTransfer accepts it, or a last pile actor exists on the opposite side.
                // Otherwise the next solution type is tried.
                if (!solution.actor.isHeroActor || solution.actor.ActionId == 1 ||
                    BattleSceneManager.GetInstance().GetFriendsTransfer(solution.actor) ||
                    (null != BeheadSystem.GetInstance().GetLastPileActor() &&
                    solution.actor.IsMonster() != BeheadSystem.GetInstance().GetLastPileActor().IsMonster()))
                {
                    solution.actor.PlayMannualSkill(solution.type);
                    return true;
                }
            }
        }
        return false;
    }

    protected void LogAIMessage(string msg)
    {
        if (bMonster)
        {
        }
    }

    /// <summary>
    /// Adds a side-specific prefix and logs under the AI module filter.
    /// </summary>
    protected void LogAIError(string msg)
    {
        if (bMonster)
        {
            LogManager.GetInstance().LogError("【怪物】" + msg, LogManager.ModuleFilter.AI, null);
        }
        else
        {
            LogManager.GetInstance().LogError("【玩家】" + msg, LogManager.ModuleFilter.AI, null);
        }
    }

    /// <summary>
    /// Returns the cooldown flag of this AI's side; a true value stops the spell, ready and formula
    /// paths in the skill hooks.
    /// </summary>
    protected bool GetSkillCD()
    {
        if (bMonster)
        {
            return BeheadSystem.GetInstance().bMonsterSkillCD;
        }
        else
        {
            return BeheadSystem.GetInstance().bPlayerSkillCD;
        }

    }

    /// <summary>
    /// 根据ID查找技能选择策略
    /// </summary>
    public static AIStrategy GetAIStratery(int iId)
    {
        // Returns the cached parsed strategy, or reads the table row and caches a new one on first
        // request.
        if (mAIStrategyCache.ContainsKey(iId))
        {
            return mAIStrategyCache[iId];
        }
        ConditionStrategy s = TableManager.GetInstance().GetDataByKey(typeof(ConditionStrategy), iId) as ConditionStrategy;
        AIStrategy aiStatergy = new AIStrategy(s);
        mAIStrategyCache.Add(iId, aiStatergy);
        return aiStatergy;
    }


    /// <summary>
    /// Called at the start of every hook pass, so condition results are reused only within one
    /// decision.
    /// </summary>
    public void ResetConditionCaches()
    {
        cacheCondition.Clear();
    }
    /// <summary>
    /// Id 0 means "no condition" and is always true without being cached. Other ids reuse a cached
    /// result or go to the checker for this AI's side.
    /// </summary>
    public bool CheckCondition(int conditionId)
    {
        if (conditionId == 0)
        {
            return true;
        }

        if (cacheCondition.ContainsKey(conditionId))
        {
            return cacheCondition[conditionId];
        }

        if (bMonster)
        {
            return CheckConditionMonster(conditionId);
        }
        return CheckConditionPlayer(conditionId);
    }

    /// <summary>
    /// Cases 1 and 2 are true when any non-pet actor's ready hurt reaches its current HP, using
    /// hero ready hurts for 1 and monster ready hurts for 2. Cases 3 and 4 are false in exactly
    /// those situations, and also false when the chosen actor's recorded hurt is below 40% of its
    /// base HP; otherwise they are true.
    /// </summary>
    protected bool CheckConditionMonster(int condition)
    {
        switch (condition)
        {
            case 1: //判断怪物是否满足击杀范围
                {
                    Dictionary<ActorDummy, float> dicReadyHurt = BeheadSystem.GetInstance().HeroGetReadyHurts();
                    foreach (var kv in dicReadyHurt)
                    {
                        ActorDummy actor = kv.Key;
                        if (actor.mActorInfo.IsType(ActorType.Pet))     //宠物不作为斩杀的对象
                            continue;
                        float hurt = kv.Value;
                        // The comparison is inclusive: a ready hurt equal to the remaining HP
                        // already counts.
                        if (hurt >= actor.mActorInfo.GetHp())
                        {
                            cacheCondition.Add(condition, true);
                            return true;
                        }
                    }
                }
                break;
            case 2: //判断玩家是否满足击杀范围
                {
                    Dictionary<ActorDummy, float> dicReadyHurt = BeheadSystem.GetInstance().MonsterGetReadyHurts(false);
                    foreach (var kv in dicReadyHurt)
                    {
                        ActorDummy actor = kv.Key;
                        if (actor.mActorInfo.IsType(ActorType.Pet))     //宠物不作为斩杀的对象
                            continue;
                        float hurt = kv.Value;
                        if ((float)hurt >= actor.mActorInfo.GetHp())
                        {
                            cacheCondition.Add(condition, true);
                            return true;
                        }
                    }
                }
                break;
            case 3:
                {
                    if (null != MonsterManager.GetInstance().mChooseMonster)
                    {
                        ActorDummy actorDummy = MonsterManager.GetInstance().mChooseMonster;
                        // Example: with mActorExAttrDict[0].hp at 1000 the threshold is 400, so a
                        // recorded hurt of 350 gives false. A chosen monster absent from
                        // mDicMonsterHurt skips this test.
                        if (BeheadSystem.GetInstance().mDicMonsterHurt.ContainsKey(actorDummy) && BeheadSystem.GetInstance().mDicMonsterHurt[actorDummy] < ((float)actorDummy.mActorInfo.mActorExAttrDict[0].hp * 0.4f))
                        {
                            cacheCondition.Add(condition, false);
                            return false;
                        }
                    }

                    // Reached when the hurt test did not reject; the result is true only if no
                    // non-pet actor's ready hurt reaches its HP.
                    Dictionary<ActorDummy, float> dicReadyHurt = BeheadSystem.GetInstance().HeroGetReadyHurts();
                    foreach (var kv in dicReadyHurt)
                    {
                        ActorDummy actor = kv.Key;
                        if (actor.mActorInfo.IsType(ActorType.Pet))     //宠物不作为斩杀的对象
                            continue;
                        float hurt = kv.Value;
                        if ((float)hurt >= actor.mActorInfo.GetHp())
                        {
                            cacheCondition.Add(condition, false);
                            return false;
                        }
                    }
                    cacheCondition.Add(condition, true);
                    return true;
                }
            case 4:
                {
                    if (null != HeroManager.GetInstance().mChooseHeroActor)
                    {
                        ActorDummy actorDummy = HeroManager.GetInstance().mChooseHeroActor;
                        if (BeheadSystem.GetInstance().mDicHeroHurt.ContainsKey(actorDummy) && BeheadSystem.GetInstance().mDicHeroHurt[actorDummy] < ((float)actorDummy.mActorInfo.mActorExAttrDict[0].hp * 0.4f))
                        {
                            cacheCondition.Add(condition, false);
                            return false;
                        }
                    }
                    Dictionary<ActorDummy, float> dicReadyHurt = BeheadSystem.GetInstance().MonsterGetReadyHurts(false);
                    foreach (var kv in dicReadyHurt)
                    {
                        ActorDummy actor = kv.Key;

                        if (actor.mActorInfo.IsType(ActorType.Pet))     //宠物不作为斩杀的对象
                            continue;

                        float hurt = kv.Value;
                        if ((float)hurt >= actor.mActorInfo.GetHp())
                        {
                            cacheCondition.Add(condition, false);
                            return false;
                        }
                    }
                    cacheCondition.Add(condition, true);
                    return true;
                }
            case 5:
                {
                    // Case 5 is unconditionally true and cached like the others.
                    cacheCondition.Add(condition, true);
                    return true;
                }
            default:
                break;
        }
        // Unknown ids and failed cases 1 and 2 return false here without being stored, so they are
        // recomputed if asked again in the same pass.
        return false;
    }

    /// <summary>
    /// Same tests as CheckConditionMonster with the sides swapped. Cases 1 and 2 trade places, as
    /// do cases 3 and 4; case 5 and unknown ids behave the same.
    /// </summary>
    protected bool CheckConditionPlayer(int condition)
    {
        switch (condition)
        {
            case 1: //判断玩家是否满足击杀范围
                {
                    Dictionary<ActorDummy, float> dicReadyHurt = BeheadSystem.GetInstance().MonsterGetReadyHurts(false);
                    foreach (var kv in dicReadyHurt)
                    {
                        ActorDummy actor = kv.Key;
                        if (actor.mActorInfo.IsType(ActorType.Pet))     //宠物不作为斩杀的对象
                            continue;
                        float hurt = kv.Value;
                        if (hurt >= actor.mActorInfo.GetHp())
                        {
                            cacheCondition.Add(condition, true);
                            return true;
                        }
                    }
                }
                break;
            case 2: //判断怪物是否满足击杀范围
                {
                    Dictionary<ActorDummy, float> dicReadyHurt = BeheadSystem.GetInstance().HeroGetReadyHurts();
                    foreach (var kv in dicReadyHurt)
                    {
                        ActorDummy actor = kv.Key;
                        if (actor.mActorInfo.IsType(ActorType.Pet))     //宠物不作为斩杀的对象
                            continue;
                        float hurt = kv.Value;
                        if ((float)hurt >= actor.mActorInfo.GetHp())
                        {
                            cacheCondition.Add(condition, true);
                            return true;
                        }
                    }
                }
                break;
            case 3:
                {
                    if (null != HeroManager.GetInstance().mChooseHeroActor)
                    {
                        ActorDummy actorDummy = HeroManager.GetInstance().mChooseHeroActor;
                        // The chosen hero's recorded hurt is compared with 40% of its base HP, as
                        // in the monster checker's case 4.
                        if (BeheadSystem.GetInstance().mDicHeroHurt.ContainsKey(actorDummy) && BeheadSystem.GetInstance().mDicHeroHurt[actorDummy] < ((float)actorDummy.mActorInfo.mActorExAttrDict[0].hp * 0.4f))
                        {
                            cacheCondition.Add(condition, false);
                            return false;
                        }
                    }
                    Dictionary<ActorDummy, float> dicReadyHurt = BeheadSystem.GetInstance().MonsterGetReadyHurts(false);
                    foreach (var kv in dicReadyHurt)
                    {
                        ActorDummy actor = kv.Key;
                        if (actor.mActorInfo.IsType(ActorType.Pet))     //宠物不作为斩杀的对象
                            continue;
                        float hurt = kv.Value;
                        if ((float)hurt >= actor.mActorInfo.GetHp())
                        {
                            cacheCondition.Add(condition, false);
                            return false;
                        }
                    }
                    cacheCondition.Add(condition, true);
                    return true;
                }
            case 4:
                {
                    if (null != MonsterManager.GetInstance().mChooseMonster)
                    {
                        ActorDummy actorDummy = MonsterManager.GetInstance().mChooseMonster;
                        if (BeheadSystem.GetInstance().mDicMonsterHurt.ContainsKey(actorDummy) && BeheadSystem.GetInstance().mDicMonsterHurt[actorDummy] < ((float)actorDummy.mActorInfo.mActorExAttrDict[0].hp * 0.4f))
                        {
                            cacheCondition.Add(condition, false);
                            return false;
                        }
                    }

                    Dictionary<ActorDummy, float> dicReadyHurt = BeheadSystem.GetInstance().HeroGetReadyHurts();
                    foreach (var kv in dicReadyHurt)
                    {
                        ActorDummy actor = kv.Key;

                        if (actor.mActorInfo.IsType(ActorType.Pet))     //宠物不作为斩杀的对象
                            continue;

                        float hurt = kv.Value;
                        if ((float)hurt >= actor.mActorInfo.GetHp())
                        {
                            cacheCondition.Add(condition, false);
                            return false;
                        }
                    }
                    cacheCondition.Add(condition, true);
                    return true;
                }
            case 5:
                {
                    cacheCondition.Add(condition, true);
                    return true;
                }
            default:
                break;
        }
        // As in the monster checker, unknown ids and failed cases 1 and 2 are returned uncached.
        return false;
    }
}
