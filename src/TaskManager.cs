/*
 * Holds the task set in one lazily created manager. Reset loads each table row whose task can
 * begin into an id-keyed ordered pool, and InitTasks then settles each task's starting state,
 * files it into a per-state bucket and links the live tasks to the data keys they depend on. After
 * that, state changes come from two paths: data-key changes reported through TaskDataProvider and
 * a round-robin OnPulse sweep. Both end in UpdateTaskStatement, which either moves the task
 * between buckets and fires the state-change listeners or fires only the refresh listeners. Static
 * helpers apply a server reward message to bag, hero, artifact and player data, and record what
 * was given as TaskReward entries.
 */
using System;
using System.Collections.Generic;
using ElviTix.TableUtility;

// 任务管理
public class TaskManager
{
    /// <summary>
    /// Signature shared by both listener lists; for a refresh without a state change, original and
    /// current are equal.
    /// </summary>
    public delegate void TaskStateChangedNotify(BaseTask task, TaskState original, TaskState current);

    /// <summary>
    /// Created on first access through inst; every other static accessor returns the same object.
    /// </summary>
    static TaskManager _instance;

    /// <summary>
    /// Position of the next task OnPulse will visit; it is wrapped to zero once it reaches the pool
    /// size, so it may point past the end between calls.
    /// </summary>
    private int _visitingIdx;
    OrderedDictionary<int, BaseTask> _tasksPool = new OrderedDictionary<int, BaseTask>();     // 任务池（容纳所有任务（任务ID -> 任务）的索引表）
    /// <summary>
    /// One bucket per state; each task should sit in exactly the bucket matching its current state,
    /// which ChangeTaskStatement keeps true by removing before it reassigns state.
    /// </summary>
    Dictionary<TaskState, List<BaseTask>> _tasksQueue = new Dictionary<TaskState, List<BaseTask>>();
    /// <summary>
    /// Listeners called only when a task's state actually changes, always before the refresh
    /// listeners for that same change.
    /// </summary>
    List<TaskStateChangedNotify> _onTaskStateChangedCallbacks =
        new List<TaskStateChangedNotify>();

    /// <summary>
    /// Listeners called after every evaluation of a task, whether or not its state changed.
    /// </summary>
    List<TaskStateChangedNotify> _onTaskRefreshCallbacks =
        new List<TaskStateChangedNotify>();

    /// <summary>
    /// Data key to the non-done tasks that depend on it; OnDataChanged uses it to re-evaluate only
    /// the affected tasks, and empty lists are removed rather than kept.
    /// </summary>
    Dictionary<string, List<BaseTask>> dataTriggerTasks = new Dictionary<string, List<BaseTask>>();

    public static TaskManager Instance { get { return inst; } }

    public static TaskManager inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TaskManager();
            }

            return _instance;
        }
    }

    // The manager and its pools under the names callers use.
    public static TaskManager GetInstance() { return inst; }
    public static TaskManager instance { get { return inst; } }
    public static TaskManager m_Instance { get { return inst; } }
    public OrderedDictionary<int, BaseTask> allTask { get { return _tasksPool; } }
    public OrderedDictionary<int, BaseTask> dTasks { get { return _tasksPool; } }
    public List<TaskReward> AchievementGood { get { return _rewards; } }

    private TaskManager()
    {
        // Runs after the field initializers, so the collections Reset clears already exist.
        Reset();
    }

    public OrderedDictionary<int, BaseTask> tasksPool
    {
        get
        {
            return _tasksPool;
        }
    }

    public Dictionary<TaskState, List<BaseTask>> TaskStateGroup { get { return tasksQueue; } }

    public Dictionary<TaskState, List<BaseTask>> tasksQueue
    {
        get
        {
            return _tasksQueue;
        }
    }

    private List<TaskReward> _rewards = new List<TaskReward>();

    public List<TaskReward> rewards
    {
        get
        {
            return _rewards;
        }
    }

    private List<BaseTask> _mutualExclusionTasks = new List<BaseTask>();

    public List<BaseTask> mutualExclusionTasks
    {
        get
        {
            return _mutualExclusionTasks;
        }
    }

    /// <summary>
    /// A null reward is ignored. Existing rewards are offered to TaskReward.TryCombieReward from
    /// newest to oldest, and the first one it reports true for ends the call without appending, so
    /// a reward lands in the list at most once.
    /// </summary>
    public void AddReward( TaskReward reward )
    {
        if (reward == null)
        {
            return;
        }

        for (int i = _rewards.Count - 1; i >= 0; i--)
        {
            if (TaskReward.TryCombieReward(_rewards[i], reward))
            {
                return;
            }
        }


        _rewards.Add(reward);
    }

    // 构建任务所有关联的数据
    public void BuildDTRelationship(BaseTask task)
    {
        if (task == null)
        {
            return;
        }

        // A tag found in both lists is left registered; only tags that are removed and not
        // re-added are dropped.
        List<string> removeList = new List<string>();
        List<string> addList = new List<string>();

        // Live states register the task under every begin-task id and required-data id; done
        // unregisters it. Any other state changes nothing.
        switch (task.state)
        {
            case TaskState.waitting:
            case TaskState.doing:
            case TaskState.complish:
                addList.AddRange(task.beginTaskIds);
                addList.AddRange(task.requiredDataIds);
                break;
            case TaskState.done:
                removeList.AddRange(task.beginTaskIds);
                removeList.AddRange(task.requiredDataIds);
                break;
        }

        for (int i = removeList.Count - 1; i >= 0; i--)
        {
            string tag = removeList[i];
            if (addList.Contains(tag))
            {
                continue;
            }

            if (dataTriggerTasks.ContainsKey(tag))
            {
                List<BaseTask> ts = dataTriggerTasks[tag];
                ts.Remove(task);

                // Dropping the empty list keeps dataTriggerTasks.ContainsKey meaningful for
                // OnDataChanged.
                if (ts.Count == 0)
                {
                    dataTriggerTasks.Remove(tag);
                }
            }
        }

        for (int i = addList.Count - 1; i >= 0; i--)
        {
            string tag = addList[i];

            List<BaseTask> ts = GetOrCreateRelativedTasks(tag);
            // Guards against registering the same task twice under one tag when it is rebuilt
            // while still live.
            if (!ts.Contains(task))
            {
                ts.Add(task);
            }
        }
    }

    private List<BaseTask> GetOrCreateRelativedTasks(string tag)
    {
        if (dataTriggerTasks.ContainsKey(tag))
        {
            return dataTriggerTasks[tag];
        }
        else
        {
            List<BaseTask> ts = new List<BaseTask>();
            dataTriggerTasks.Add(tag, ts);
            return ts;
        }
    }

    public void AddTaskToQueue( BaseTask task )
    {
        if (task == null)
        {
            return;
        }

        List<BaseTask> queue;
        // Creates the bucket on first use, so buckets only exist for states some task has reached.
        if (!_tasksQueue.ContainsKey(task.state))
        {
            queue = new List<BaseTask>();
            _tasksQueue.Add(task.state, queue);
        }
        else
        {
            queue = _tasksQueue[task.state];
        }

        if (!queue.Contains(task))
        {
            queue.Add(task);
        }
    }

    public void RemoveTaskFromQueue( BaseTask task )
    {
        if (task == null)
        {
            return;
        }

        // Looks up the bucket by the task's current state, so this must run before task.state is
        // changed.
        if (_tasksQueue.ContainsKey(task.state))
        {
            _tasksQueue[task.state].Remove(task);
        }
    }

    public int GetTaskReward(MainToolkit.RecieveNetMsgBrodcast callback, params BaseTask[] tasks)
    {
        // The result is a mask with one bit per claimable task: each task found in the complish
        // bucket takes the next bit, and a task that isn't found consumes no bit. For example,
        // with tasks A, B and C where only A and C are complished, the result is 0b11, not 0b101.
        int bits = 0;

        List<BaseTask> complishes;
        if (!_tasksQueue.TryGetValue(TaskState.complish, out complishes))
        {
            // With no complish bucket the call returns 0 without building a packet or sending
            // anything.
            return bits;
        }

        com.elvitix.mo.message.CSGetTaskReward req =
            PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetTaskReward)
                as com.elvitix.mo.message.CSGetTaskReward;

        int bit = 1;
        for (int i = 0; i < tasks.Length; i++)
        {
            if (complishes.Contains(tasks[i]))
            {
                bits |= bit;
                req.AddTaskIds(tasks[i].data.id);
                bit <<= 1;
            }
        }

        // The request is sent only if at least one task qualified; the callback is handed to the
        // network system together with the expected reply id.
        if (bits != 0)
        {
            MainToolkit.netMsgSystem.Request
            (
                req,
                    com.elvitix.mo.message.MessageID.SCGetTaskReward,
                callback
            );
        }

        return bits;
    }

    public List<BaseTask> GetTaskQueue(params Filter<BaseTask>[] fs)
    {
        List<BaseTask> queue = new List<BaseTask>();

        List<BaseTask> tmpQueue;
        // Without filters, the four buckets are read directly in the order waitting, doing,
        // complish, done. The result is always a new list, so callers can change it without
        // touching the buckets.
        if (fs == null || fs.Length == 0)
        {
            if (_tasksQueue.TryGetValue(TaskState.waitting, out tmpQueue))
            {
                if (tmpQueue != null && tmpQueue.Count > 0)
                {
                    queue.AddRange(tmpQueue);
                }
            }

            if (_tasksQueue.TryGetValue(TaskState.doing, out tmpQueue))
            {
                if (tmpQueue != null && tmpQueue.Count > 0)
                {
                    queue.AddRange(tmpQueue);
                }
            }

            if (_tasksQueue.TryGetValue(TaskState.complish, out tmpQueue))
            {
                if (tmpQueue != null && tmpQueue.Count > 0)
                {
                    queue.AddRange(tmpQueue);
                }
            }

            if (_tasksQueue.TryGetValue(TaskState.done, out tmpQueue))
            {
                if (tmpQueue != null && tmpQueue.Count > 0)
                {
                    queue.AddRange(tmpQueue);
                }
            }
        }
        else
        {
            // With filters, each state is filtered separately through the single-state overload,
            // keeping the same state order in the result.
            tmpQueue = GetTaskQueue(TaskState.waitting, fs);
            if (tmpQueue != null && tmpQueue.Count > 0)
            {
                queue.AddRange(tmpQueue);
            }

            tmpQueue = GetTaskQueue(TaskState.doing, fs);
            if (tmpQueue != null && tmpQueue.Count > 0)
            {
                queue.AddRange(tmpQueue);
            }

            tmpQueue = GetTaskQueue(TaskState.complish, fs);
            if (tmpQueue != null && tmpQueue.Count > 0)
            {
                queue.AddRange(tmpQueue);
            }

            tmpQueue = GetTaskQueue(TaskState.done, fs);
            if (tmpQueue != null && tmpQueue.Count > 0)
            {
                queue.AddRange(tmpQueue);
            }
        }

        return queue;
    }

    public List<BaseTask> GetTaskQueue(TaskState[] states, params Filter<BaseTask>[] fs)
    {
        List<BaseTask> queue = new List<BaseTask>();

        // A null or empty state array yields an empty list rather than every task.
        if (states == null || states.Length == 0)
        {
            return queue;
        }

        for (int i = 0; i < states.Length; i++)
        {
            List<BaseTask> tmpQueue = GetTaskQueue(states[i], fs);
            if (tmpQueue != null && tmpQueue.Count > 0)
            {
                queue.AddRange(tmpQueue);
            }
        }

        return queue;
    }

    public List<BaseTask> GetTaskQueue(TaskState state, params Filter<BaseTask>[] fs)
    {
        List<BaseTask> queue = new List<BaseTask>();

        // A state that no task has reached yet has no bucket and gives an empty list.
        if (!_tasksQueue.ContainsKey(state))
        {
            return queue;
        }

        if (fs == null || fs.Length == 0)
        {
            queue.AddRange(_tasksQueue[state]);
        }
        else
        {
            queue.AddRange
                (
                    Filter<BaseTask>.FilterTargets(_tasksQueue[state], fs)
                );
        }

        return queue;
    }

    public int CountTaskQueue(TaskState state, params Filter<BaseTask>[] fs)
    {
        if (!_tasksQueue.ContainsKey(state))
        {
            return 0;
        }

        // With no filters this returns the bucket size directly and does not build a filtered
        // copy.
        if (fs.Length == 0)
        {
            return _tasksQueue[state].Count;
        }
        else
        {
            return Filter<BaseTask>.FilterTargets(_tasksQueue[state], fs).Count;
        }
    }


    public void ChangeTaskStatement(BaseTask task, TaskState state)
    {
        // Setting a task to the state it already has is a no-op, so no listeners fire.
        if (task == null || task.state == state)
        {
            return;
        }

        TaskState originalState = task.state;

        // The order matters: removing first uses the old state to find the old bucket. If the
        // state were assigned first, the task would stay in its old bucket as well as the new one.
        this.RemoveTaskFromQueue(task);
        task.state = state;
        this.AddTaskToQueue(task);

        this.OnTaskStateChanged(task, originalState, state);
    }

    // 重新刷新任务状态 -- 满足条件就使任务变成完成
    public void UpdateTaskStatement(BaseTask task)
    {
        TaskState currentState = task.state;

        // Done is terminal; nothing here moves a task out of it.
        if (currentState == TaskState.done)
        {
            return;
        }

        if( task.CanTrigger())
        {
            // Complish is kept as long as the task can still trigger, even if IsCompleted would
            // now say false. Losing the trigger condition sends the task back to waitting from
            // doing or complish.
            if ( task.state == TaskState.complish || task.IsCompleted())
            {
                currentState = TaskState.complish;
            }
            else
            {
                currentState = TaskState.doing;
            }
        }
        else
        {
            currentState = TaskState.waitting;
        }

        TaskState previousState = task.state;

        // A real change goes through ChangeTaskStatement, which fires both listener lists.
        // Otherwise only the refresh listeners hear about the evaluation.
        if (currentState != previousState)
        {
            this.ChangeTaskStatement(task, currentState);
        }
        else
        {
            this.OnTaskRefresh(task, previousState, currentState);
        }
    }

    public void OnPulse()
    {
        // Evaluates one task per call in pool order. For example, with three tasks, successive
        // calls visit indexes 0, 1 and 2, and the fourth call resets to 0.
        if (_tasksPool.Count == 0) return;

        if (_visitingIdx >= _tasksPool.Count)
        {
            _visitingIdx = 0;
        }

        BaseTask task = _tasksPool.ValueAt(_visitingIdx++);
        UpdateTaskStatement(task);
    }

    public BaseTask FindTaskByID(int id)
    {
        // Reads through the pool's indexer, so the behaviour for an unknown id is whatever
        // OrderedDictionary does for a missing key.
        return _tasksPool[id];
    }

    public void AddTaskStateChangeCallback( TaskStateChangedNotify cbFun )
    {
        // The same delegate is registered only once, so adding it twice does not cause duplicate
        // calls.
        if (!_onTaskStateChangedCallbacks.Contains(cbFun))
        {
            _onTaskStateChangedCallbacks.Add(cbFun);
        }
    }
    public void AddTaskRefreshCallback( TaskStateChangedNotify cbFun )
    {
        if (!_onTaskRefreshCallbacks.Contains(cbFun))
        {
            _onTaskRefreshCallbacks.Add(cbFun);
        }
    }

    public void RemoveTaskStateChangeCallback( TaskStateChangedNotify cbFun )
    {
        _onTaskStateChangedCallbacks.Remove(cbFun);
    }

    public void RemoveTaskRefreshCallback( TaskStateChangedNotify cbFun )
    {
        _onTaskRefreshCallbacks.Remove(cbFun);
    }

    public void ClearTaskStateChangeCallback()
    {
        _onTaskStateChangedCallbacks.Clear();
    }

    public void ClearTaskRefreshCallback()
    {
        _onTaskRefreshCallbacks.Clear();
    }

    void OnTaskRefresh( BaseTask task, TaskState originalState, TaskState currentState )
    {
        // Walking backwards lets a listener remove itself during its call without the loop
        // skipping the next listener.
        for (int i = _onTaskRefreshCallbacks.Count - 1; i >= 0; i--)
        {
            _onTaskRefreshCallbacks[i](task, originalState, currentState);
        }
    }

    void OnTaskStateChanged(BaseTask task, TaskState original, TaskState current)
    {
        // Entering complish clears this UIStat flag before the listeners run.
        if (current == TaskState.complish)
        {
            UIStat.RemoveFlag(8192ul);
        }

        for (int i = _onTaskStateChangedCallbacks.Count - 1; i >= 0; i--)
        {
            _onTaskStateChangedCallbacks[i](task, original, current);
        }

        // On done, the "succ_<task id>" data key is reported as changing from 0 to 1, the same key
        // InitTasks triggers for tasks already done. The SDK is notified after the state-change
        // listeners have run.
        if (current == TaskState.done)
        {
            TaskDataProvider.inst.OnDataChanged(string.Concat("succ_", task.data.id), 0, 1);
            SDKManager.OnTaskComplete(task);
        }

        // Refresh listeners always run last, after the state-change listeners and any done
        // handling.
        OnTaskRefresh(task, original, current);
    }

    public void SaveDatas()
    {
    }

    public void LoadDatas()
    {
    }

    public void Reset()
    {
        // Clearing the listeners here means anything registered before a Reset has to register
        // again. The reward and mutual-exclusion lists and the pulse index are left as they are.
        _tasksPool.Clear();
        _tasksQueue.Clear();
        _onTaskStateChangedCallbacks.Clear();
        _onTaskRefreshCallbacks.Clear();
        dataTriggerTasks.Clear();

        // Each table row becomes a BaseTask, but only those whose CanBegin is true are kept, keyed
        // by row id; a repeated id would overwrite the earlier entry.
        Dictionary<int, TableBase> tasksTable = TableManager.GetInstance().GetDataPool(typeof(MissionBase));
        foreach (TableBase d in tasksTable.Values)
        {
            MissionBase md = d as MissionBase;
            BaseTask task = new BaseTask(md);
            if (!task.CanBegin())
            {
                continue;
            }

            _tasksPool[md.id] = task;
        }
    }

    // 初始化任务
    public void InitTasks()
    {
        foreach (BaseTask task in _tasksPool.Values)
        {
            // These comparisons rely on the enum order waitting < doing < complish < done. A task
            // that can trigger and is already completed keeps its loaded state here, and is left
            // for UpdateTaskStatement to promote.
            if (task.state < TaskState.done)
            {
                if (!task.CanTrigger())
                {
                    task.state = TaskState.waitting;
                }
                else if (task.state < TaskState.complish)
                {
                    if (!task.IsCompleted())
                    {
                        task.state = TaskState.doing;
                    }
                }
            }
            // The tip key is built from the task model number, group and id, and is switched on
            // exactly while the task is in complish.
            TipView.TipManager.SetTip(string.Format("Mission.{0}.Complish.{1}.{2}", (int)task.TaskModel, task.data.Group, task.data.id), task.state == TaskState.complish);

            if (task.state == TaskState.done)
            {
                TaskDataProvider.inst.TriggerData(string.Concat("succ_", task.data.id), "null");
            }


            // Filing into buckets must finish for every task before ListenTaskDatas, which reads
            // the buckets to find the live tasks.
            TaskManager.inst.AddTaskToQueue(task);
        }


        ListenTaskDatas();
    }

    // 监听任务数据
    private void ListenTaskDatas()
    {
        // Done tasks are left out, so only tasks that can still change are linked to data keys.
        List<BaseTask> tasks = GetTaskQueue(new TaskState[] { TaskState.waitting, TaskState.doing, TaskState.complish });
        for (int i = tasks.Count - 1; i >= 0; i--)
        {
            BaseTask task = tasks[i];
            BuildDTRelationship(task);
        }

        // From here on, data changes reported by TaskDataProvider reach OnDataChanged.
        TaskDataProvider.inst.AddDataChangeCallback(OnDataChanged);


    }

    // 数据发生改变进行相关回调
    private void OnDataChanged(string key, object oldValue, object newValue)
    {
        if (dataTriggerTasks.ContainsKey(key))
        {
            // Iterates over a copy because the updates can run listeners or relationship rebuilds
            // that change the stored list while the loop is still running.
            List<BaseTask> tasks = new List<BaseTask>(dataTriggerTasks[key]);

            for (int i = tasks.Count - 1; i >= 0; i--)
            {

                BaseTask task = tasks[i];
                UpdateTaskStatement(task);



            }
        }

    }

    public static void ShowHasReward(TaskReward reward)
    {
        // Item rewards are always shown. Other rewards are shown only when they carry a player
        // attribute type other than none.
        if( reward.type == TaskReward.RewardType.item )
        {
            ShowHasItemMessage(reward.id, reward.count);
            return;
        }

        if (reward.attType == com.elvitix.mo.message.PlayerAttType.none)
        {
            return;
        }

        ShowHasPlayerAtt(reward.attType, reward.count);
    }

    public static void ShowHasItemMessage(int itemId, int count)
    {
        string name = MainToolkit.FoundItemName(itemId);
        UIParamsPool.inst.Declare("itemName", name);
        UIParamsPool.inst.Declare("itemNum", count);
        MsgCenter.ShowMessage(47);
    }

    public static void ShowHasPlayerAtt(com.elvitix.mo.message.PlayerAttType attType, int count)
    {
        // A zero or negative amount shows nothing, and neither does an attribute that has no
        // display name.
        if( count <= 0 )
        {
            return;
        }

        string attName = PlayerProperty.NameOfPlayerAtt(attType);
        int c = count;

        if (!string.IsNullOrEmpty(attName))
        {
            UIParamsPool.inst.Declare("itemName", attName);
            UIParamsPool.inst.Declare("itemNum", c);
            MsgCenter.ShowMessage(47);
        }
    }

    public static void PutReward(com.elvitix.mo.message.RewardMsg rewardMsg, bool showReward, List<TaskReward> rewards, string logo)
    {
        // Entries go to the caller's list when one is given, and otherwise to
        // TaskReward.rewardsCollector. If that is null too, nothing is recorded, but the data is
        // still applied.
        List<TaskReward> finalRewards = TaskReward.rewardsCollector;
        if ( rewards != null )
        {
            finalRewards = rewards;
        }

        for (int i = 0; i < rewardMsg.ArtifactCount; ++i)
        {
            Artifact artifact = ArtifactManager.inst.Update(rewardMsg.GetArtifactInfo(i));
            if (showReward)
                ArtifactDisplay.ShowArtifact(artifact, WindowActor.JumpType.forward);
        }

        for (int i = 0; i < rewardMsg.PlayerAttCount; ++i)
        {
            com.elvitix.mo.message.AttStruct attn = rewardMsg.GetPlayerAttArray(i);
            int addedPlayerProps = HeroToolkit.SetPlayerAttribute(attn, false, logo);

            if ( showReward )
            {
                ShowHasPlayerAtt((com.elvitix.mo.message.PlayerAttType)(attn.sessionId), addedPlayerProps);
            }

            if (finalRewards != null)
            {
                TaskReward re = new TaskReward();
                re.attType = (com.elvitix.mo.message.PlayerAttType)(attn.sessionId);
                // For the heads attribute the entry records the value as its id and leaves the
                // count alone. Every other attribute records the amount that
                // HeroToolkit.SetPlayerAttribute returned.
                if ( re.attType == com.elvitix.mo.message.PlayerAttType.player_heads )
                {
                    re.id = attn.headsValue;
                }
                else
                {
                    re._count = addedPlayerProps;
                }

                finalRewards.Add(re);
            }
        }

        for (int i = 0; i < rewardMsg.ItemCount; ++i)
        {
            com.elvitix.mo.message.ItemInfo itemInfo = rewardMsg.GetItemList(i);
            int value = 0;
            // A positive count adds the item to the bag. A zero or negative count uses the negated
            // amount instead and rewrites the message's count from the result. For example, with
            // count -3 the call is UseItem(id, null, 3); if that returns 2, both itemInfo.count
            // and the recorded value become -2.
            if (itemInfo.count > 0)
            {
                BagData.Item item = DataManager.Manager.bagData.AddItem(itemInfo);
                if (showReward)
                {
                    ShowHasItemMessage(item.itemBase.id, rewardMsg.GetItemList(i).count);
                }

                SDKManager.OnGetItem(item, itemInfo.count, logo);
                value = itemInfo.count;
            }
            else
            {
                int newValue = BagData.OP.UseItem(itemInfo.ItemID, null, -itemInfo.count);
                itemInfo.count = -newValue;
                value = -newValue;
                SDKManager.OnUseItem(itemInfo.ItemID, newValue, logo);
            }
            if (finalRewards != null)
            {
                TaskReward re = new TaskReward();
                re.type = TaskReward.RewardType.item;
                re.id = itemInfo.ItemID;
                re._count = value;
                finalRewards.Add(re);
            }
        }

        for (int i = 0; i < rewardMsg.EquipCount; ++i)
        {
            com.elvitix.mo.message.EquipmentInfo equipInfo = rewardMsg.GetEquipList(i);
            // Each equipment entry is one item. Its entry keeps the equipment's uid as well as its
            // table id.
            BagData.Item item = DataManager.Manager.bagData.AddItem(equipInfo);

            SDKManager.OnGetItem(item, 1, logo);
            if (showReward)
                ShowHasItemMessage(item.itemBase.id, 1);

            if (finalRewards != null)
            {
                TaskReward re = new TaskReward();
                re.type = TaskReward.RewardType.item;
                re.uniqueID = equipInfo.uid;
                re.id = equipInfo.dbID;
                re._count = 1;
                finalRewards.Add(re);
            }
        }

        for (int i = 0; i < rewardMsg.HeroListCount; ++i)
        {
            com.elvitix.mo.message.RewardHero heroInfo = rewardMsg.GetHeroList(i);

            // 英雄数据更新
            HeroToolkit.UpdateRewardHero(heroInfo);

            // A hero reward that comes as an item is recorded as that item; otherwise, one with
            // hero attributes is recorded as one hero. Each hero gives at most one entry.
            if (heroInfo.item != null && finalRewards != null)
            {
                TaskReward re = new TaskReward();
                re.type = TaskReward.RewardType.item;
                re.id = heroInfo.item.ItemID;
                re._count = heroInfo.item.count;
                finalRewards.Add(re);
            }
            else if( heroInfo.heroAtt != null && finalRewards != null )
            {
                TaskReward re = new TaskReward();
                re.type = TaskReward.RewardType.hero;
                re.id = heroInfo.heroID;
                re._count = 1;
                finalRewards.Add(re);
            }
        }

        for (int i = 0; i < rewardMsg.PlayerHeroAttCount; ++i)
        {
            com.elvitix.mo.message.HeroAtt heroAtt = rewardMsg.GetPlayerHeroAtt(i);
            ActorData actorData = HeroManager.GetInstance().GetUnlockedActor(heroAtt.hero_id);
            // Hero attribute keys apply only to heroes that are already unlocked. The last
            // argument is true only for the final key in each group.
            if (actorData != null && heroAtt.Count > 0)
            {
                for (int idx = 0; idx < heroAtt.Count; idx++)
                {
                    HeroToolkit.SetHeroAttribute(actorData, heroAtt.GetKeyList(idx), idx == heroAtt.Count - 1);
                }
            }
        }

        // Task data carried in the reward message is passed to TaskDataProvider last, after all
        // other rewards have been applied.
        if( rewardMsg.tasks_update_Count > 0 )
        {
            TaskDataProvider.inst.UpdateDatas( rewardMsg.GetTasks_updateList() );
        }
    }
}
