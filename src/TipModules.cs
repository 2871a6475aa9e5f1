/*
 * Keeps the red-dot tip tree in TipManager in step with game state by turning task, activity,
 * guild, trading and artifact data into dotted tip keys. Each class derives from TipCondition,
 * registers callbacks in StartListen, often sets initial tips there, and unregisters in
 * StopListen. NewTaskTip and ActivityTips spread their first full check over several steps with a
 * ProcessMono callback that handles one queued item per call. NewTaskTip also saves the "new"
 * marks of one mission branch to the client record on StopListen and restores them when its first
 * pass ends.
 */
using UnityEngine;
using static TipView;
using System;
using System.Collections.Generic;
using System.Text;
using ElviTix;
using ElviTix.Sociaty;
using ElviTix.Manager;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class NewTaskTip : TipCondition
{
    /// <summary>
    /// Tasks still waiting for their first tip update; it is set to null once drained, which is
    /// also the cue for CheckProcess to restore saved marks.
    /// </summary>
    List<BaseTask> newtasks = null;
    public NewTaskTip(string loc) : base(loc){}

    public override void StartListen()
    {
         // Takes every task in the doing or complish state with no filters as the queue for the
         // stepped first pass.
         newtasks = TaskManager.GetInstance().GetTaskQueue(new TaskState[]{  
       	   TaskState.doing,
       	   TaskState.complish
       },new Filter<BaseTask>[] { });
        // The state-change callback also removes its task from this queue, so a task that changes
        // during the first pass is not handled again from a stale entry.
        TaskManager.GetInstance().AddTaskStateChangeCallback(TaskStateChangeCallback);
        ProcessMono.StartProcess("CheckTaskProcess", CheckProcess, null, null);
    }

    public override void StopListen()
    {
        TaskManager.GetInstance().RemoveTaskStateChangeCallback(TaskStateChangeCallback);
        SaveTips();
    }

    string recordkey
    {
        get
        {
            // Scopes the saved marks per character, e.g. itemdefid 5 and userName "abc" give
            // "5.abc.NewAchTips".
            return string.Format("{0}.{1}.NewAchTips", PlayerManager.GetInstance().itemdefid,PlayerManager.GetInstance().userName);
        }
    }

    /// <summary>
    /// Sets three tips per task, e.g. missionType 1, taskTypeID 2, taskID 15 give
    /// "Mission.1.Open.2.15"; Open is on only while doing, Complish only while complish, and New is
    /// written only when newtaskdetect is true.
    /// </summary>
    void UpdateTaskTips(BaseTask task,bool newtaskdetect)
    {
        if (newtasks != null)
        {
            newtasks.Remove(task);
        }

        if (newtaskdetect)
        {
            // New follows the doing state, so a change to any other state turns the New mark off
            // for that task.
            TipManager.SetTip(string.Format("Mission.{0}.New.{1}.{2}", (int)task.missionType, task.row.taskTypeID, task.row.taskID), task.uiState == TaskState.doing);
        }
        TipManager.SetTip(string.Format("Mission.{0}.Open.{1}.{2}", (int)task.missionType, task.row.taskTypeID, task.row.taskID), task.uiState == TaskState.doing);
        TipManager.SetTip(string.Format("Mission.{0}.Complish.{1}.{2}", (int)task.missionType, task.row.taskTypeID, task.row.taskID), task.uiState == TaskState.complish);
    }

    void TaskStateChangeCallback(BaseTask task, TaskState src, TaskState dest)
    {
        //只用于添加，当领取了会有协议过来删除
        if (task == null) return;
      
        // Any state change counts as a new-task detection, unlike the stepped first pass.
        UpdateTaskTips(task, true);
    }

    public override void TouchThis(int nrow)
    {
        // The row number is used directly as a task ID; only the New mark is cleared, so Open and
        // Complish stay as they are.
        BaseTask task = TaskManager.GetInstance().FindTaskByID(nrow);
        if (task == null) return;
        TipManager.RemoveTip(string.Format("Mission.{0}.New.{1}.{2}", (int)task.missionType, task.row.taskTypeID, task.row.taskID));
    }


    /// <summary>
    /// Handles one queued task per call without touching New marks; once the queue is empty or
    /// null, LoadTips runs a single time and the method returns false, otherwise true.
    /// </summary>
    bool CheckProcess(ProcessMono sender)
    {
        if (newtasks != null && newtasks.Count > 0)
        {
            var task = newtasks[0];
            newtasks.RemoveAt(0);

            UpdateTaskTips(task, false);
        }
        else
        {
            newtasks = null;
        }

        if (newtasks == null)
        {
            LoadTips();
        }
        return newtasks != null;
    }


    void SaveTips()
    {
        // Only the direct children of "Mission.1.New" are saved, so New marks of other mission
        // types are not kept between sessions.
        Tip tip = TipManager.tipRoot;
        Tip mine = tip.FindChildren("Mission.1.New");
        List<Tip> children = mine != null ? mine.NextLvTips : null;

        string result = string.Empty;
        if (children != null)
        {
            for (int i = 0; i < children.Count; i++)
            {
                // Joins the self value of each child with commas, e.g. children "3" and "7" give
                // "3,7".
                result += children[i].self;
                if (i < children.Count - 1)
                    result += ',';
            }
        }
        // With nothing to save the record is left untouched; LoadTips deletes it after reading, so
        // a stale list is not restored twice.
        if (!string.IsNullOrEmpty(result))
        {
            RecordManager.GetClientRecord().SetString(recordkey, result);
        }
    }

    void LoadTips()
    {
        string key = recordkey;
        string result = RecordManager.GetClientRecord().GetString(key, string.Empty);

        // Deleting right after reading makes each saved list restore at most once.
        RecordManager.GetClientRecord().DeleteKey(key);
        // An empty record splits into one empty entry, which TryParse rejects, so nothing is
        // restored.
        string[] ids = result.Split(new char[] { ',' });
        foreach (string id in ids)
        {
            int nid;
            if (int.TryParse(id, out nid))
            {
                var task = TaskManager.GetInstance().FindTaskByID(nid);
                // Only tasks that are still in the doing state get their New mark back.
                if (task != null && task.uiState == TaskState.doing)
                {
                    TipManager.AddTip(string.Format("Mission.1.New.{0}.{1}", task.row.taskTypeID, task.row.taskID));
                }
            }
        }
    }
}


public class ActivityTips : TipCondition
{
    /// <summary>
    /// Queue of activities drained one per OnProcess step; Recheck replaces it with a fresh list.
    /// </summary>
    List<ActivityObject> useractivities = new List<ActivityObject>();

    List<TOperateActivity> useroperate = new List<TOperateActivity>();

    /// <summary>
    /// True only for the pass started by StartListen; while set, PromotionActivity entries that are
    /// doing or complish get a "new" mark, and it is cleared when both queues are empty.
    /// </summary>
    bool firstcheck = false;

    /// <summary>
    /// The running step process; Recheck starts another only when this tests false.
    /// </summary>
    ProcessMono mono;
    public ActivityTips(string loc) : base(loc){}

    public override void StartListen()
    {
        ActivityManager.GetInstance().AddActivityListener(OnActivityStateChanged);
        PlayerManager.GetInstance().listeners.Add(OnPlayerDataChanged);
        OperateActivityManager.GetInstance().Event.AddEventListener(OnOperateStateChanged, 4);
        //使用协程方式确保初次检查清除new标记的成就是在协程检查时进行
        firstcheck = true;
        // Both lists are queued so the first pass covers plain and operate activities.
        Recheck(true, true);
    }

    public override void StopListen()
    {
        ActivityManager.RemoveActivityListener(OnActivityStateChanged);
        PlayerManager.GetInstance().listeners.Remove(OnPlayerDataChanged);
        OperateActivityManager.GetInstance().Event.RemoveEventListener(OnOperateStateChanged, 4);//移除监听运营活动
        if (mono)
        {
            mono.StopProcess();
            mono = null;
        }
    }


    public override void TouchThis()
    {
        // The three overloads clear the "new" mark at a different depth: the whole branch, one
        // step, or one step and proID.
        TipManager.RemoveTip(string.Format("OActivity.new"));
    }

    public override void TouchThis(int key0)
    {
        TipManager.RemoveTip(string.Format("OActivity.new.{0}", key0));
    }

    public override void TouchThis(int key0, int key1)
    {
        TipManager.RemoveTip(string.Format("OActivity.new.{0}.{1}", key0, key1));
    }

    /// <summary>
    /// Drains plain activities before operate activities, one item per call, and returns false only
    /// when both lists are empty.
    /// </summary>
    bool OnProcess(ProcessMono mono)
    {
        if (useractivities.Count > 0)
        {
            var ava = useractivities[0];
            useractivities.RemoveAt(0);
            // The Open tip is on only for an opened activity whose go-action is a reward, e.g. key
            // "Activity.Open.2.4" for step 2 and type 4.
            TipManager.SetTip(string.Format("Activity.Open.{0}.{1}", ava.data.step, ava.data.type),
                ava.state == ActivityStatement.opened && ava.actionDetails.goactiontype == ActivityObject.GoActionType.reward);
            return true;
        }
        else if (useroperate.Count > 0)
        {
            var op = useroperate[0];
            useroperate.RemoveAt(0);

            if ((op is DrawCardActivity) == true)//抽卡活动单独做逻辑，不会显示到界面上
            {
                // Draw-card activities are removed from the queue without setting any tip.
                return true;
            }

            //特殊检查答题活动，答题没有开启状态
            if (op is AnswerActivity)
            {
                // For answer activities the doing state drives the Complish tip, and no Open tip
                // is set.
                TipManager.SetTip(string.Format("OActivity.Complish.{0}.{1}", op.step, op.proID), op.state == TaskState.doing);
            }
            else
            {
                TipManager.SetTip(string.Format("OActivity.Open.{0}.{1}", op.step, op.proID), op.state == TaskState.doing);
                TipManager.SetTip(string.Format("OActivity.Complish.{0}.{1}", op.step, op.proID), op.state == TaskState.complish);
            }

            if (firstcheck == true)
            {
                if (op.state == TaskState.doing || op.state == TaskState.complish)
                {
                    if (op is PromotionActivity)
                    {
                        // Only promotion activities get a "new" mark from the first pass; later
                        // passes started by Recheck leave marks alone.
                        TipManager.AddTip(string.Format("OActivity.new.{0}.{1}", op.step, op.proID));
                    }
                }
            }
            return true;
        }
        else
        {
            firstcheck = false;
            return false;
        }
    }


    public void OnActivityStateChanged(ActivityObject ao)
    {
        // Updates the changed activity at once, then re-queues all plain activities so the others
        // are refreshed step by step.
        TipManager.SetTip(string.Format("Activity.Open.{0}.{1}", ao.data.step, ao.data.type),
                ao.state == ActivityStatement.opened && ao.actionDetails.goactiontype == ActivityObject.GoActionType.reward);

        Recheck(true, false);
    }

    void OnPlayerDataChanged(int index, object data = null)
    {
        if (index == 1000)
        {
            // A full recheck of both lists, but without the first-pass "new" marks, since only
            // StartListen sets firstcheck.
            Recheck(true, true);
        }
        else if (index == 1190)
        {
            if (PlayerManager.GetInstance().masterID == 0)
            {
                // The answer window is refreshed only when masterID is 0.
                AnswerActivityWindow.UpdateTipView();
            }
        }
    }

    void OnOperateStateChanged(int message, object sender, params object[] args)
    {
        // Senders that are not operate activities are ignored.
        TOperateActivity operate = sender as TOperateActivity;
        if (operate != null)
        {
            if (operate is AnswerActivity)
            {
                TipManager.SetTip(string.Format("OActivity.Complish.{0}.{1}", operate.step, operate.proID), operate.state == TaskState.doing);
            }
            else
            {
                TipManager.SetTip(string.Format("OActivity.Open.{0}.{1}", operate.step, operate.proID), operate.state == TaskState.doing);
                TipManager.SetTip(string.Format("OActivity.Complish.{0}.{1}", operate.step, operate.proID), operate.state == TaskState.complish);

                if (operate.state == TaskState.doing)
                {
                    // Unlike the first pass, any non-answer activity entering doing gets a "new"
                    // mark, including draw-card activities; complish leaves the mark unchanged.
                    TipManager.AddTip(string.Format("OActivity.new.{0}.{1}", operate.step, operate.proID));
                }
                //领取奖励后显示"new"特效功能置空
                else if (operate.state == TaskState.unopen || operate.state == TaskState.done)
                {
                    TipManager.RemoveTip(string.Format("OActivity.new.{0}.{1}", operate.step, operate.proID));
                }
            }
        }
    }

    void Recheck(bool check_activity,bool check_operateActivity)
    {
        // With both flags false nothing is refetched and no process is started.
        if (!check_activity && !check_operateActivity) return;

        if (check_activity)
        {
            useractivities.Clear();
            useractivities = ActivityManager.GetInstance().FindActivities(null);
        }

        if (check_operateActivity)
        {
            useroperate.Clear();
            useroperate = OperateActivityManager.GetInstance().FindActivities(null);
        }

        //开启协程，初始检查是否有开启成就时，在协程中显示，影响new标记清理检查
        if (!mono)
        {
            // If a process is already running it reads the replaced lists, so the new entries join
            // the current pass instead of starting a second one.
            mono = ProcessMono.StartProcess("CheckActivity", OnProcess, null, OnProcessEnd);
        }
    }

    void OnProcessEnd(ProcessMono mono)
    {
        // Only the plain activity list is cleared when the process ends.
        useractivities.Clear();
    }
}

//帮会图标提示
public class SociatyTips : TipCondition
{
    public SociatyTips(string loc)
        : base(loc)
    {
    }

    public override void StartListen()
    {
        // Tips are set before listeners are added, so they start from the current guild state; the
        // Painkill listener is added only on create_gang or load_my_gang.
        InitTips();

        if (SociatyManager.GetInstance() != null)
        {
            SociatyManager.GetInstance().AddEventListener(OnSociatyEvent, GangEvent.none);
        }

        if (GraveManager.GetInstance().Event != null)
        {
            GraveManager.GetInstance().Event.AddEventListener(OnGraveUpdate, 0);
        }

        PlayerManager.GetInstance().listeners.Add(onPlayAttChange);
    }

    void onPainkillEvent(int act, object data)
    {
        switch (act)
        {
            // Act codes -3, -2, -1 and 3 refresh both DevilClean tips; other codes are ignored.
            case -3:
            case -2:
            case -1:
            case 3:
                {
                    TipManager.SetTip("Sociaty.DevilClean.Fete", PainkillManager.GetInstance().BossAlive);
                    TipManager.SetTip("Sociaty.DevilClean.Reward", PainkillManager.GetInstance().AnyBoxExist);
                }
                break;
        }
    }


    void InitTips()
    {
        // Guild tips are computed only for a member of a guild (gangID not 0); otherwise the whole
        // "Sociaty" branch is removed.
        if (SociatyManager.GetInstance() != null && SociatyManager.GetInstance().InclusiveInfo.gangID != 0)
        {
            if (PainkillManager.GetInstance() != null)
            {
                TipManager.SetTip("Sociaty.DevilClean.Fete", PainkillManager.GetInstance().BossAlive);
                TipManager.SetTip("Sociaty.DevilClean.Reward", PainkillManager.GetInstance().AnyBoxExist);
            }
            TipManager.SetTip("Sociaty.Donate", SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.contributionToday > 0);
            TipManager.SetTip("Sociaty.Salary", SociatyManager.GetInstance().InclusiveInfo.canGetSalary);
            
            for (int i = 1; i <= 5; i++)
            {
                // Tip numbers are one-based and skill indices zero-based, e.g. "Sociaty.Skill.1"
                // shows CanUpgradeSkill(0).
                TipManager.SetTip("Sociaty.Skill." + i, SociatyManager.GetInstance().InclusiveInfo.CanUpgradeSkill(i - 1));
            }

            // While the grave feature is closed the three FB tips are not written, so they keep
            // their previous values.
            if (!GraveManager.GetInstance().isClose)
            {
                for (int index2 = 1; index2 <= 3; index2++)
                {
                    GraveField grave = GraveManager.GetInstance().GetGrave(index2);
                    TipManager.SetTip("Sociaty.Activity.FB." + index2, grave != null && grave.MyState == GraveBossState.CAN_CHG);
                }
            }
            // Without goods 22 the Ruins tip is left unchanged; with it, it needs a positive
            // amount and the function flag.
            GoodsObject goods = GoodsManager.GetInstance().FindGoods(22);
            if (goods != null)
                TipManager.SetTip("Sociaty.Activity.Ruins", goods.amount>0 && PlayerManager.GetInstance().HasAnyFunc(134217728u));
        }
        else
        {
            TipManager.RemoveTip("Sociaty");
        }

    }

    public override void StopListen()
    {
        if (SociatyManager.GetInstance() != null)
        {
            SociatyManager.GetInstance().RemoveEventListener(OnSociatyEvent, GangEvent.none);
        }


        if (GraveManager.GetInstance().Event != null)
        {            
            GraveManager.GetInstance().Event.RemoveEventListener(OnGraveUpdate, 0);
        }

        if (PainkillManager.GetInstance() != null)
        {
            // Removes the Painkill listener that the create_gang and load_my_gang events add.
            PainkillManager.GetInstance().notifyList.Remove(onPainkillEvent);
        }


        PlayerManager.GetInstance().listeners.Remove(onPlayAttChange);
    }

    void OnSociatyEvent(GangEvent type, object sender, params object[] args)
    {
        switch (type)
        {
            case GangEvent.create_gang://创建帮会
            case GangEvent.load_my_gang://读取帮会
            {
                if (PainkillManager.GetInstance() != null)
                {
                    PainkillManager.GetInstance().notifyList.Add(onPainkillEvent);
                }
                InitTips();
                break;
            }
            case GangEvent.prepared:
            {
                TipManager.SetTip("Sociaty.Donate", SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.contributionToday > 0);
                // Unlike InitTips, these handlers add a gangID check into each tip value instead
                // of removing the branch.
                TipManager.SetTip("Sociaty.Salary", SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.canGetSalary);
                for (int i = 1; i <= 5; i++)
                {
                    TipManager.SetTip("Sociaty.Skill." + i, SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.CanUpgradeSkill(i - 1));
                }
            }
            break;
            case GangEvent.donated:
            {
                TipManager.SetTip("Sociaty.Donate", SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.contributionToday > 0);
                TipManager.SetTip("Sociaty.Salary", SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.canGetSalary);
            }
            break;
            case GangEvent.got_salary:
                {
                    TipManager.SetTip("Sociaty.Salary", SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.canGetSalary);
                    
                }
                break;
            case GangEvent.skill_upgraded:
            {
                // A skill upgrade sets no tips here; skill tips are refreshed on contribution
                // changes, on upgrades of building 2 and on player attribute type 1002.
                break;
            }
            case GangEvent.append_applicant:
            case GangEvent.deal_applicant: //审核申请加入者
            {
                // The applicant tip needs guild membership, permission to accept members, and at
                // least one pending applicant.
                TipManager.SetTip("Sociaty.Message.applicant", SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.HasPermission(GangCMDID.accept_member) && SociatyManager.GetInstance().MemberInfo.applicants.Count > 0);
                break;
            }
            case GangEvent.quit_member:
            {
                if (SociatyManager.GetInstance().InclusiveInfo.gangID == 0)
                {
                    // Leaving the guild clears the whole branch; a quit_member event that leaves
                    // gangID set changes nothing.
                    TipManager.RemoveTip("Sociaty");
                }
                break;
            }
            case GangEvent.update_att:
            {
                // args[0] must be a boxed int, and only the contribution attribute triggers the
                // skill refresh.
                PlayerAttType t_att = (PlayerAttType)(int)args[0];
                if(t_att == PlayerAttType.player_gang_contribution)
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        TipManager.SetTip("Sociaty.Skill." + i, SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.CanUpgradeSkill(i - 1));
                    }
                }
                break;
            }
            case GangEvent.gang_upgraded:
            {
                //更新技能可升级状态
                GangBuilding gangBuild  = args[0] as GangBuilding;
                if(gangBuild.id == 2)//大教堂
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        TipManager.SetTip("Sociaty.Skill." + i, SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.CanUpgradeSkill(i - 1));
                    }
                }
            }
            break;
        }
    }

    void OnGraveUpdate(int flag, object sender, params object[] args)
    {
        // Only flag values with bit 8 set are handled, e.g. 12 (8|4) is, 4 is not.
        if ((flag & 8) != 0)
        {
            if (GraveManager.GetInstance().isClose)
            {
                // Closing removes the FB branch as a whole instead of turning each of the three
                // tips off.
                TipManager.RemoveTip("Sociaty.Activity.FB");
            }
            else
            {
                for (int i = 1; i <= 3; i++)
                {
                    GraveField grave = GraveManager.GetInstance().GetGrave(i);
                    TipManager.SetTip("Sociaty.Activity.FB." + i, SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && grave != null && grave.MyState == GraveBossState.CAN_CHG);
                }
            }
        }
    }
    void onPlayAttChange(int type, object obj)
    {
        // Runs only for attribute type 1002 while in a guild.
        if (type == 1002 && SociatyManager.GetInstance() != null && SociatyManager.GetInstance().InclusiveInfo.gangID != 0)
        {
            for (int i = 1; i <= 5; i++)
            {
                TipManager.SetTip("Sociaty.Skill." + i, SociatyManager.GetInstance().InclusiveInfo.gangID != 0 && SociatyManager.GetInstance().InclusiveInfo.CanUpgradeSkill(i - 1));
            }
        }
    }
}

//交易行
public class SalesTips : TipCondition
{
    public SalesTips(string loc)
        : base(loc)
    { }
    public override void StartListen()
    {
        //交易行；上线会下发数据，面板没打开，接受数据不做刷新
        SyncSaleManager.GetInstance().AddIDataEventListener(OnSalesDataChanged, 256);
        //交易行tip是否显示更改为显示，添加标记
        int openSales = RecordManager.GetClientRecord().GetInt(SyncSaleManager.SYNCSALES_OPENFUNC, 0);

        bool showGetPower = SyncSaleManager.IsCanGetPower();
        TipManager.SetTip("SalesTips.Main", openSales == 0 ? true : showGetPower);
    }

    public override void StopListen()
    {
        SyncSaleManager.GetInstance().RemoveIDataEventListener(OnSalesDataChanged, 256);
    }


    public void OnSalesDataChanged(int index, object _)
    {
        if (index == 256)
        {
            bool showGetPower = SyncSaleManager.IsCanGetPower();
            // Later updates read exchangeState instead of the saved record, with the same rule: 0
            // always shows the tip.
            TipManager.SetTip("SalesTips.Main", SyncSaleManager.exchangeState == 0 ? true : showGetPower);
        }
    }
}

//神器
public class ArtifactTips : TipCondition
{
    /// <summary>
    /// Item IDs from level-up row 101 whose count changes trigger a recheck; they stay 0 if that
    /// row is missing.
    /// </summary>
    int oilLvUp = 0;
    int matLvUp = 0;
    public ArtifactTips(string loc)
        : base(loc)
    { }

    /// <summary>
    /// Asks ArtifactManager.CheckLVUP to check artifact indices 1 to 10; this class sets no tips
    /// itself and only decides when that check runs.
    /// </summary>
    void Recheck()
    {
        for (int i = 1; i <= 10; i++)
        {
            ArtifactManager.CheckLVUP(i);
        }
    }

    public override void StartListen()
    {
        ArtifactLevelUp lvUpData = TableManager.GetInstance().GetData<ArtifactLevelUp>(101);//一段升级神器
        if (lvUpData != null)
        {
            oilLvUp = lvUpData.compstar1;
            matLvUp = lvUpData.compstar2;
        }

        Recheck();

        BagData.GetInstance().ItemCountNotifyEvent.Add(OnItemCountChanged);
        PlayerManager.GetInstance().listeners.Add(OnCoinChanged);
        ArtifactManager.GetInstance().EventActiveSkillSelect.AddEventListener(OnArtiLvup, 0);
    }

    public override void StopListen()
    {
        BagData.GetInstance().ItemCountNotifyEvent.Remove(OnItemCountChanged);
        PlayerManager.GetInstance().listeners.Remove(OnCoinChanged);
        ArtifactManager.GetInstance().EventActiveSkillSelect.RemoveEventListener(OnArtiLvup, 0);
    }

    void OnItemCountChanged(int itemID, int count)
    {
        // Other item changes are ignored, so only the two level-up materials trigger the full
        // recheck.
        if (itemID == oilLvUp || itemID == matLvUp)
        {
            Recheck();
        }
    }

    void OnCoinChanged(int index, object _)
    {
        // Only player data index 1002 triggers the full recheck.
        if (index == 1002)
        {
            Recheck();
        }
    }

    void OnArtiLvup(int msg, object sender, params object[] args)
    {
        // Messages 1, 2 and 3 recheck only the artifact that sent them, not all ten.
        if (msg == 1 || msg == 2 || msg == 3)
        {
            var art = sender as Artifact;
            if (art != null)
            {
                ArtifactManager.CheckLVUP(art.artifactIndex);
            }
        }
    }
}
