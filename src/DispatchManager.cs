/*
 * Keeps the client-side state of hero dispatch missions. A lazily created singleton holds the
 * mission list, the shared dispatch progress record and a CallbackToolkit, and server handlers
 * feed them through HandleMyDispatch and the Update and Remove methods. A TimeManager job polls
 * for finished missions and raises event 1024, while progress changes raise 512. The static
 * helpers compute rewards, experience, success rates and mastery bonuses from table rows and the
 * shared record, and removing a mission passes its heroes to HeroManager.RemoveDispatchHero.
 * GetInstance must run before any static helper that reads the record, and Destory tears the state
 * down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Manager;

/// <summary>
/// 派遣管理器
/// </summary>
public class DispatchManager
{
    /// <summary>
    /// Set only by GetInstance and cleared by Destory. The Instance and dispatchManager getters
    /// return it as is, so they yield null until GetInstance has run.
    /// </summary>
    public static DispatchManager instance;
    /// <summary>
    /// 任务列表
    /// </summary>
    private List<DispatchMissionInfo> mMissionInfoList;

    /// <summary>
    /// Static, so the static calculators and getters can read it without an instance. OnInit
    /// creates it, HandleMyDispatch recreates it if null, and SaveLocalData sets it to null, after
    /// which the static getters return null.
    /// </summary>
    private static DispatchInfo mDispatchInfo;

    /// <summary>
    /// Event channel for listeners. 512 follows changes to the progress record, and 1024 is raised
    /// when a mission may have finished or been claimed.
    /// </summary>
    public CallbackToolkit mCallback;

    // Tips listen to mCallback's events 512 and 1024 through data listeners.
    public CallbackToolkit dispatchDataEvent { get { return mCallback; } }


    /// <summary>
    /// Creates the manager on the first call and runs OnInit, which also registers the polling job.
    /// Later calls reuse the same object, so the job is not registered twice until Destory clears
    /// it.
    /// </summary>
    public static DispatchManager GetInstance()
    {
        if (instance == null)
        {
            instance = new DispatchManager();
            instance.OnInit();
        }

        return instance;
    }

    /// <summary>
    /// SaveLocalData runs before instance is cleared so that the polling job is unregistered;
    /// otherwise the job would keep calling CheckIsHaveDone on a manager whose callback is null.
    /// The next GetInstance builds a fresh manager and registers the job again.
    /// </summary>
    public static void Destory()
    {
        if (instance != null)
        {
            instance.SaveLocalData();
        }

        instance = null;
    }

    private void OnInit()
    {
        mMissionInfoList = new List<DispatchMissionInfo>();
        mDispatchInfo = new DispatchInfo();
        mCallback = new CallbackToolkit();

        // The job name is the key SaveLocalData uses to unregister the job, so both strings must
        // stay equal.
        TimeManager.Instance.RegistAffairs("CheckIsHaveDone", CheckIsHaveDone, TimeManager.TimeType.real_time, 10.0f, 600.0f, -1, true);
    }

    private void SaveLocalData()
    {
        // Nulling mDispatchInfo also empties the static getters. It leaves the static calculators
        // that read DispatchInfo without a record until OnInit runs again.
        mMissionInfoList = null;
        mDispatchInfo = null;
        mCallback = null;

        TimeManager.Instance.UnRegistAffairs("CheckIsHaveDone");
    }

    private void CheckIsHaveDone()
    {
        // Polled by the TimeManager job; it only notifies listeners and leaves the mission list
        // untouched.
        if (IsHaveDone())
        {
            mCallback.NotifyEvent(1024, null, this);
        }
    }

    /// <summary>
    /// 是否有派遣任务完成
    /// </summary>
    public bool IsHaveDone()
    {
        // Both this method and IsCanDispatchHero return false when the player lacks this function
        // flag, so nothing is reported before the feature is open.
        if (!PlayerManager.GetInstance().HasAnyFunc(4194304u))
        {
            return false;
        }

        if (mMissionInfoList == null || mMissionInfoList.Count < 1)
        {
            return false;
        }

        for (int i = 0; i < mMissionInfoList.Count; i++)
        {
            // A zero end time marks a mission that has not started. A started mission counts as
            // finished once server time reaches its end; for example, an end of 1000 with server
            // time 1000 gives true.
            if (mMissionInfoList[i].dispatchEndTime > 0
                && mMissionInfoList[i].dispatchEndTime <= DataManager.Instance.timeData.serverTime)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 派遣任务已经领取，刷新红点
    /// </summary>
    public void DispatchDone()
    {
        // Called after a reward is claimed. It raises the same event as the poll, so listeners can
        // recheck IsHaveDone without waiting for the next tick.
        mCallback.NotifyEvent(1024, null, this);
    }

    #region 武将派遣

    /// <summary>
    /// 是否可以派遣武将
    /// </summary>
    public bool IsCanDispatchHero()
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(4194304u))
        {
            return false;
        }

        //派遣次数是否已满
        bool flag1 = false;
        // The daily count check. With expeditionNum 3 and an upper limit of 3 in the current
        // level's row, the method stops here with false.
        DispatchBase dataDispatchBase = TableManager.GetInstance().GetData<DispatchBase>(mDispatchInfo.curLevel);
        if (mDispatchInfo.expeditionNum < dataDispatchBase.expeditionUpperLimit)
        {
            flag1 = true;
        }
        else
        {
            return false;
        }

        //是否有正在派遣的任务
        bool flag2 = false;
        int num = 0;
        // At least one mission must have status 2; the count itself is only compared with zero.
        for (int i = 0; i < MissionInfoList.Count; i++)
        {
            if (MissionInfoList[i].status == 2)
            {
                num++;
            }
        }

        if (num == 0)
        {
            return false;
        }

        flag2 = true;

        //是否有空闲武将
        bool flag3 = false;

        List<ActorData> list = new List<ActorData>();
        list.Clear();

        // Idle heroes are the unlocked heroes whose dispatchState is false.
        foreach (ActorData actorData in HeroManager.GetInstance().unlockedActors.Values)
        {
            if (actorData.dispatchState == false)
            {
                list.Add(actorData);
            }
        }

        //没有空闲武将
        if (list.Count < 1)
        {
            return false;
        }

        List<int> dispatchMissionList = new List<int>();

        dispatchMissionList.Clear();
        if (mMissionInfoList == null || mMissionInfoList.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < mMissionInfoList.Count; i++)
        {
            // Candidate missions have a positive taskLevel and an end time of zero, meaning they
            // have not started.
            if (mMissionInfoList[i].taskLevel > 0 && mMissionInfoList[i].dispatchEndTime == 0)
            {
                dispatchMissionList.Add(mMissionInfoList[i].taskLevel);
            }
        }

        // If every mission has already started, or none has a positive task level, this list is
        // empty and no hero can be dispatched.
        if (dispatchMissionList.Count < 1)
        {
            return false;
        }
        int minTask = dispatchMissionList[0];
        for (int i = 1; i < dispatchMissionList.Count; i++)
        {
            if (dispatchMissionList[i] < minTask)
            {
                minTask = dispatchMissionList[i];
            }
        }

        // A hero can be sent only if the idle hero count reaches the smallest taskLevel among the
        // candidates. For example, 3 idle heroes and candidates with taskLevel 2 and 4 give
        // minTask 2 and true. By this point flag1 and flag2 are both true, so the result equals
        // flag3.
        if (list.Count >= minTask)
        {
            flag3 = true;
        }

        return (flag1 && flag2 && flag3) ? true : false;
    }
    #endregion

    #region 数据管理
    public void HandleMyDispatch(int ret, DispatchInfo dispatch)
    {
        // A nonzero ret or null data leaves the record and listeners untouched. On success the
        // four fields are copied into the existing record, so objects obtained through the static
        // getters see the new values, and then 512 is raised.
        if (ret == 0
            && dispatch != null)
        {
            if (mDispatchInfo == null)
            {
                mDispatchInfo = new DispatchInfo();
            }

            mDispatchInfo.expeditionNum = dispatch.expeditionNum;
            mDispatchInfo.curLevel = dispatch.curLevel;
            mDispatchInfo.curExp = dispatch.curExp;
            mDispatchInfo.curCurrency = dispatch.curCurrency;

            mCallback.NotifyEvent(512, null);
        }
    }
    /// <summary>
    /// 更新派遣任务信息
    /// </summary>
    /// <param name="info"></param>
    public void UpdateDispatchInfo(DispatchMissionInfo info)
    {
        bool flag = false;
        // Walks backwards so that removing an entry does not skip the next index. A matched
        // mission first releases its heroes and then has its replacement appended, so an updated
        // mission moves to the end of the list. Unknown ids are simply appended.
        for (int i = mMissionInfoList.Count - 1; i >= 0; i--)
        {
            if (mMissionInfoList[i].missionId == info.missionId)
            {
                RemoveDispatchHero(mMissionInfoList[i].heroId);
                mMissionInfoList.Remove(mMissionInfoList[i]);
                mMissionInfoList.Add(info);
                flag = true;
            }
        }
        if (!flag)
        {
            mMissionInfoList.Add(info);
        }

        
    }
    /// <summary>
    /// 更新派遣经验
    /// </summary>
    /// <param name="exp"></param>
    public void UpdateDispatchExp(int exp)
    {
        // Values above the current level's maxExp, or a missing level row, are ignored without
        // raising any event.
        DispatchBase data = TableManager.GetInstance().GetData<DispatchBase>(mDispatchInfo.curLevel);
        if (data != null)
        {
            if (exp <= data.maxExp)
            {
                mDispatchInfo.curExp = exp;
            }
        }
    }
    /// <summary>
    /// 更新派遣等级
    /// </summary>
    /// <param name="level"></param>
    public void UpdateDispatchLevel(int level)
    {

        // Row 172's value serves as the level cap and a higher level is dropped; CreateAward
        // divides by the same cap.
        ConstDefinition data = TableManager.GetInstance().GetData<ConstDefinition>(172);
        if (data != null)
        {
            int maxLevel = data.value;
            if (level <= maxLevel)
            {
                mDispatchInfo.curLevel = level;
            }
        }

    }
    /// <summary>
    /// 更新派遣次数
    /// </summary>
    /// <param name="com"></param>
    public void UpdateDispatchComplete(int com)
    {

        DispatchBase data = TableManager.GetInstance().GetData<DispatchBase>(mDispatchInfo.curLevel);

        // The old count is read first so the event check compares against it. With a limit of 5
        // and an old count of 3, com 4 is stored and raises 512, com 6 is not stored but still
        // raises 512, and com 3 raises nothing.
        int temp = mDispatchInfo.expeditionNum;

        if (data != null)
        {
            if (com <= data.expeditionUpperLimit)
            {
                mDispatchInfo.expeditionNum = com;
            }
            if (temp != com)
            {
                mCallback.NotifyEvent(512, null);
            }
        }

    }
    /// <summary>
    /// 清空已经结束任务
    /// </summary>
    /// <param name="info"></param>
    public void RemoveDispatchIndex(DispatchMissionInfo info)
    {
        // Walks backwards so removal is safe; every mission with the id frees its heroes before it
        // leaves the list.
        for (int i = mMissionInfoList.Count - 1; i >= 0; i--)
        {
            if (mMissionInfoList[i].missionId == info.missionId)
            {
                RemoveDispatchHero(mMissionInfoList[i].heroId);
                mMissionInfoList.Remove(mMissionInfoList[i]);
            }

        }
    }
    public void RemoveDispatchHero(string heroId)
    {
        // heroId holds the mission's hero ids as one string. Each parsed id is looked up among the
        // unlocked heroes and passed to HeroManager, and an empty parse does nothing.
        int[] tempId = MainToolkit.StringToIntArray(heroId);
        if (tempId.Length > 0)
        {
            for (int j = 0; j < tempId.Length; j++)
            {
                ActorData actorData = HeroManager.GetInstance().GetUnlockedActor(tempId[j]);
                HeroManager.GetInstance().RemoveDispatchHero(actorData);
            }
        }
    }
    #endregion

    #region 任务奖励
    /// <summary>
    /// 时间转换
    /// </summary>
    public static int NeedTimeTransform(int type)
    {
        // Row 182's parm is parsed into an int array and type is used as a zero-based index into
        // it, so type must be within that array.
        ConstDefinition dataCons = TableManager.GetInstance().GetData<ConstDefinition>(182);
        int[] needTime = null;
        if (dataCons != null)
        {
            needTime = GHelper.toIntArray(dataCons.parm);
        }

        return needTime[type]; 
    }
    /// <summary>
    /// 经验获得的的计算
    /// </summary>
    /// <param name="info">派遣任务</param>
    public static int CreateExp(DispatchMissionInfo info)
    {
        DispatchTaskType dataType = TableManager.GetInstance().GetData<DispatchTaskType>(info.taskTypeId);
        if (dataType != null && info.dispatchTime >= 0)
        {
            // dispatchTime indexes timeTypeRatio, and tExp supplies its last entry at tlength - 1.
            // For example, missionLevel 7 with a ratio of 1.5 and every other factor at 1 gives
            // 10.5, which rounds up to 11. CreateAward repeats this formula for its experience
            // reward.
            int expValue = Mathf.CeilToInt(info.missionLevel * dataType.aExp * dataType.timeTypeRatio[info.dispatchTime] * dataType.tExp[dataType.tlength - 1] * dataType.CExp);

            return expValue;
        }

        // A missing task type row or a negative dispatchTime yields 0.
        return 0;
    }
    /// <summary>
    /// 奖励计算
    /// </summary>
    /// <param name="taskInfo"></param>
    public static List<TaskReward> CreateAward(DispatchMissionInfo taskInfo)
    {

        List<TaskReward> dispatchAward = new List<TaskReward>();

        DispatchTaskType dataType = TableManager.GetInstance().GetData<DispatchTaskType>(taskInfo.taskTypeId);
        ConstDefinition dataMax = TableManager.GetInstance().GetData<ConstDefinition>(172);
        int MaxValue = dataMax.value;
        // Scales missionLevel against the cap from row 172 on a 1.001-based curve. The result is 0
        // at level 0 and 1 at the cap; with a cap of 100, level 50 gives about 0.49.
        float levelValue = (Mathf.Pow(1.001f, taskInfo.missionLevel) - 1) / (Mathf.Pow(1.001f, MaxValue) - 1);

        if (dataType != null && taskInfo.dispatchTime >= 0 && dataMax != null)
        {
            // A zero currency id in a slot means that slot gives no reward, so the list holds
            // between zero and three entries.
            if (dataType.Currency1 != 0)
            {
                TaskReward tempCurrency1 = new TaskReward();
                tempCurrency1.attType = PlayerAttType.player_none;
                tempCurrency1.type = TaskReward.RewardType.item;
                tempCurrency1.id = dataType.Currency1;
                // taskLevel indexes CurrencyA1 from one, while dispatchTime indexes the T and TU
                // arrays from zero. The TU amount is added after scaling: levelValue 0.5, A 100, T
                // 2, C 1 and TU 10 give 110.
                tempCurrency1._count = Mathf.CeilToInt(levelValue * dataType.CurrencyA1[taskInfo.taskLevel - 1] * dataType.CurrencyT1[taskInfo.dispatchTime] * dataType.CurrencyC1 + dataType.CurrencyTU1[taskInfo.dispatchTime]);

                dispatchAward.Add(tempCurrency1);
            }
            if (dataType.Currency2 != 0)
            {
                TaskReward tempCurrency2 = new TaskReward();
                tempCurrency2.attType = PlayerAttType.player_none;
                tempCurrency2.type = TaskReward.RewardType.item;
                tempCurrency2.id = dataType.Currency2;
                tempCurrency2._count = Mathf.CeilToInt(levelValue * dataType.CurrencyA2[taskInfo.taskLevel - 1] * dataType.CurrencyT2[taskInfo.dispatchTime] * dataType.CurrencyC2 + dataType.CurrencyTU2[taskInfo.dispatchTime]);

                dispatchAward.Add(tempCurrency2);
            }
            if (dataType.hasExp == 1)
            {
                TaskReward tempExp = new TaskReward();
                // The experience entry is identified by attType player_dispatch_exp with id 0,
                // which is the case NumAddCount checks for.
                tempExp.attType = PlayerAttType.player_dispatch_exp;
                tempExp.type = TaskReward.RewardType.none;
                tempExp.id = 0;
                tempExp._count = Mathf.CeilToInt(taskInfo.missionLevel * dataType.aExp * dataType.timeTypeRatio[taskInfo.dispatchTime] * dataType.tExp[dataType.tlength - 1] * dataType.CExp);

                dispatchAward.Add(tempExp);
            }

        }

        return dispatchAward;
    }
    #endregion

    #region 成功率计算
    /// <summary>
    /// 基础成功率
    /// </summary>
    public static int CreateBaseSuccessRate(DispatchMissionInfo taskInfo)
    {
        DispatchTaskType dataType = TableManager.GetInstance().GetData<DispatchTaskType>(taskInfo.taskTypeId);

        ConstDefinition dataBase = TableManager.GetInstance().GetData<ConstDefinition>(170);
        ConstDefinition dataNeed = TableManager.GetInstance().GetData<ConstDefinition>(171);
        ConstDefinition dataDelta = TableManager.GetInstance().GetData<ConstDefinition>(198);
        ConstDefinition dataMax = TableManager.GetInstance().GetData<ConstDefinition>(174);

        if (dataType != null && dataBase != null && dataNeed != null && dataDelta != null && dataMax != null)
        {
            int[] needPart = MainToolkit.StringToIntArray(dataType.taskNeedPart);
            // For any non-empty needPart this reduces to half of row 171's value, rounded up. With
            // 3 parts and a value of 10 it gives 15 - 2 * 5 = 5; with no parts it gives minus
            // half.
            int tempValue = Mathf.CeilToInt(needPart.Length / 2.0f * dataNeed.value - Mathf.Abs(1 - needPart.Length) * (dataNeed.value / 2.0f));
            // Starts from row 174 and subtracts for task level, for parts beyond row 198's count,
            // for task length, and for mission levels above the player's dispatch level; a lower
            // mission level raises the rate. With row 174 at 120, taskLevel 2, row 170 at 10, 2
            // parts, row 198 at 1, row 171 at 10, tlength 1 and equal levels, the result is 120 -
            // 20 - 10 - 0 - 0 = 90.
            int resultValue = Mathf.CeilToInt(dataMax.value - taskInfo.taskLevel * dataBase.value - (needPart.Length - dataDelta.value) * dataNeed.value - (dataType.tlength - 1) * tempValue - tempValue * (taskInfo.missionLevel - DispatchInfo.curLevel));

            if (resultValue >= 100)
            {
                resultValue = 100;
            }
            else if (resultValue < 0)
            {
                resultValue = 0;
            }

            return resultValue;

        }
        // -100 marks a missing table row and stays distinct from the clamped range 0 to 100.
        return -100;
        
    }
    /// <summary>
    /// 总的成功率
    /// </summary>
    /// <param name="heroes"></param>
    public static int TotalSuccessRate(DispatchMissionInfo task, List<ActorData> heroes, int[] suitable)
    {
        DispatchTaskType dataType = TableManager.GetInstance().GetData<DispatchTaskType>(task.taskTypeId);
        
        ConstDefinition dataCondition = TableManager.GetInstance().GetData<ConstDefinition>(170);
        ConstDefinition dataComplete = TableManager.GetInstance().GetData<ConstDefinition>(171);

        if (dataType != null && dataCondition != null && dataComplete != null)
        {
            int baseValue = CreateBaseSuccessRate(task);

            // Adds row 170's value per hero and row 171's value per matched property. For example,
            // a base of 90 with two heroes at 10 and one match at 10 gives 120, which is capped to
            // 100. Only the top is capped, so a -100 base carries into the sum.
            int totalseValue = Mathf.CeilToInt(baseValue + heroes.Count * dataCondition.value + dataComplete.value * ProSpecaialCount(heroes, suitable));

            if (totalseValue > 100)
            {
                return 100;
            }
            else
            {
                return totalseValue;
            }
        }
        return 0;
    }
    /// <summary>
    /// 成功率颜色显示
    /// </summary>
    /// <param name="Value"></param>
    public static string ShowSuccessRateColor(int Value)
    {
        // 100 is green, 80 to 99 blue and 40 to 79 orange; everything else, including values above
        // 100 or below 0, is brown.
        if (Value == 100)
        {
            return GameDefines.COLOR_WORDGREEN;
        }
        else if (Value < 100 && Value >= 80)
        {
            return GameDefines.COLOR_WORDBLUE;
        }
        else if (Value < 80 && Value >= 40)
        {
            return GameDefines.COLOR_WORDORANGE;
        }
        else
        {
            return GameDefines.COLOR_WORDBROWN;
        }
    }
    /// <summary>
    /// 匹配属性的武将数目
    /// </summary>
    /// <param name="heroes"></param>
    /// <param name="suitable"></param>
    public static int ProSpecaialCount(List<ActorData> heroes, int[] suitable)
    {

        if (heroes.Count < 1)
        {
            return 0;
        }

        List<int> suitableList = new List<int>();
        suitableList.AddRange(suitable);

        List<int> heroProList = new List<int>();
        for (int i = 0; i < heroes.Count; i++)
        {
            // Team properties come from each hero's current config, split on commas.
            int[] tempHeroPro = MainToolkit.StringToIntArray(heroes[i].curConfig.delegateProperty, ',', true);
            heroProList.AddRange(tempHeroPro);

        }

        // Intersect keeps distinct values, so each suitable property counts once however many
        // heroes share it. Suitable [1, 2, 2, 5] against heroes with [2, 3] and [2, 5] gives 2.
        List<int> result = suitableList.Intersect(heroProList).ToList();

        return result.Count;
    }
    /// <summary>
    /// 当前武将是否是任务所需要的
    /// </summary>
    /// <param name="heroes"></param>
    /// <param name="suitable"></param>
    /// <param name="hero"></param>
    public static bool CurHeroIsNeed(List<ActorData> heroes, int[] suitable,ActorData hero)
    {
        List<int> suitableList = new List<int>();
        suitableList.AddRange(suitable);

        // The candidate's properties come from its HeroBase row, while the team's properties below
        // come from each hero's current config.
        HeroBase dataHero = TableManager.GetInstance().GetData<HeroBase>(hero.heroID);
        int[] tempHeroPro = MainToolkit.StringToIntArray(dataHero.delegateProperty);
        List<int> homeHeroList = new List<int>();
        homeHeroList.AddRange(tempHeroPro);

        List<int> proSuit = suitableList.Intersect(homeHeroList).ToList();


        if (proSuit.Count < 1)//与当前属性不匹配
        {
            return false;
        }

        if (heroes.Count < 1)
        {
            return true;
        }

        List<int> heroProList = new List<int>();
        for (int i = 0; i < heroes.Count; i++)
        {
            int[] tempPro = MainToolkit.StringToIntArray(heroes[i].curConfig.delegateProperty, ',', true);
            heroProList.AddRange(tempPro);

        }

        // The candidate is needed only if it brings a matching property the team lacks. With
        // suitable [1, 2], a candidate with [1, 2] and a team holding 2, the leftover is [1] and
        // the result is true.
        List<int> result = proSuit.Except(heroProList).ToList();

        if (result.Count >= 1)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 武将熟练度加成计算
 
    /// <summary>
    /// Returns the mastery bonus a team gives a reward. Each property of each hero is looked up in
    /// DispatchMastery and counted when one of its nonzero attributes matches the reward:
    /// DISPATCH_EXP_ATTRIBUTE for the experience reward, or reward.id for items.
    /// </summary>
    public static float NumAddCount(List<ActorData> heroes, TaskReward reward)
    {
        if (heroes.Count < 1)
        {
            return 0;
        }

        DispatchMastery data = null;

        List<int> buffRandom = null;

        int count = 0;

        float temp = 0;

        List<int> heroMaster = new List<int>();

        for (int i = 0; i < heroes.Count; i++)
        {
            int[] tempManager = MainToolkit.StringToIntArray(heroes[i].curConfig.delegateProperty, ',', true);
            heroMaster.AddRange(tempManager);
        }

        // The loop stops at the first property without a mastery row, and the method returns 0
        // outright when a row has no attributes.
        for (int i = 0; i < heroMaster.Count; i++)
        {
            data = TableManager.GetInstance().GetData<DispatchMastery>(heroMaster[i]);

            if (data != null)
            {
                if (data.attribute == null || data.attribute.Length < 1)
                {
                    return 0;
                }
                else
                {
                    buffRandom = new List<int>();
                    for (int j = 0; j < data.attribute.Length; j++)
                    {
                        if (data.attribute[j] != 0)
                        {
                            buffRandom.Add(data.attribute[j]);
                        }
                    }
                    for (int j = 0; j < buffRandom.Count; j++)
                    {
                        if (reward.attType == PlayerAttType.player_dispatch_exp)
                        {
                            if (buffRandom[j] == GameDefines.DISPATCH_EXP_ATTRIBUTE)
                            {
                                temp = data.value;
                                count++;
                                break;
                            }
                        }
                        else
                        {
                            if (buffRandom[j] == reward.id)
                            {
                                temp = data.value;
                                count++;
                                break;
                            }
                        }

                    }
                }

                
            }
            else
            {
                break;
            }
        }

        // temp holds the value of the last matching row, so two matches with values 0.1 and 0.2
        // give 2 * 0.2 = 0.4.
        float totalValue = count * temp;

        return totalValue;
    }
    #endregion



    public static void OnDailyTask()
    {
        // Sends a CSDispatchSync request, naming SCDispatchSync as the reply, only when the player
        // has the same function flag IsHaveDone checks.
        if (PlayerManager.GetInstance().HasAnyFunc(4194304u))
        {
            CSDispatchSync req = PacketDistributed.CreatePacket(MessageID.CSDispatchSync) as CSDispatchSync;
            MainToolkit.Instance.Request(req, MessageID.SCDispatchSync);
        }
    }

    /// <summary>
    /// Unlike GetInstance, this getter never creates the manager.
    /// </summary>
    public static DispatchManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// 任务列表
    /// </summary>
    public List<DispatchMissionInfo> MissionInfoList
    {
        get
        {
            return mMissionInfoList;
        }
    }

    public static DispatchManager dispatchManager { get { return instance; } }
    /// <summary>
    /// These static aliases all return the shared record and are null after Destory.
    /// </summary>
    public static DispatchInfo m_info { get { return mDispatchInfo; } }
    public static DispatchInfo dispatch { get { return mDispatchInfo; } }
    public static DispatchInfo dispatchData { get { return mDispatchInfo; } }
    /// <summary>
    /// Both aliases return the live list, so changes made through them change the manager's state.
    /// </summary>
    public List<DispatchMissionInfo> missionList { get { return mMissionInfoList; } }
    public List<DispatchMissionInfo> m_MisInfo { get { return mMissionInfoList; } }
    //派遣等级
    public int Myadvel { get { return mDispatchInfo.Level; } }
    /// <summary>
    /// Level and Exp are read off the shared record, which must exist.
    /// </summary>
    public int dispatchLevel { get { return mDispatchInfo.Level; } }
    public int dispatchExp { get { return mDispatchInfo.Exp; } }

    /// <summary>
    /// The property shares its type's name. Inside this class, DispatchInfo.curLevel resolves to
    /// this property and so to mDispatchInfo.
    /// </summary>
    public static DispatchInfo DispatchInfo
    {
        get
        {
            return mDispatchInfo;
        }
    }
}
