/*
 * Turns an activity message into a task whose state is driven by a completion expression. The
 * constructor parses the message's condition into an expression tree and its reward JSON into
 * rewards. JoinGroup binds a group of matching type and calls UpdateState, which sets waitting,
 * doing or complish from the group's admission, join and duration flags. ListenDatas subscribes
 * OnDataChanged to each variable the expression reads, so a data change can move a doing task to
 * complish and send a TaskCompelete notification.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class OperateTask : TOperateActivity {
    // TOperateActivity's names for the members below.
    public override int groupType { get { return TypeID; } }
    public override int actID { get { return id; } }
    public override int actOrder { get { return num; } }
    public override string __expression { get { return img; } }
    public override TaskState state { get { return State; } set { State = value; } }
    public override TaskReward[] taskRewards { get { return Rewards; } }
    public override OperateActivityGroup targetGroup { get { return Group; } }


    #region variable
    private com.elvitix.mo.message.OperateActivity _mo;
    JObject _data;
    TaskState _state;
    OperateActivityGroup _group;
    TaskReward[] _rewards;
    expression.fundation.ExpressionTree _task_completion_expression;
    #endregion

    #region Constructor Function

    public OperateTask(com.elvitix.mo.message.OperateActivity value){
        _mo=value;
        // If the factory yields null, the condition reads as false and ListenDatas does nothing.
        _task_completion_expression=TaskDataProvider.instance.ta_field_factory.buildExpressionTree(_mo.task_compelete_condition);
    	// reward
    	Newtonsoft.Json.Linq.JArray _rewardObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JArray> (_mo.reward_json);
        // One reward per item of the JSON array, in array order; an empty array gives zero
        // rewards.
        _rewards = new TaskReward[_rewardObject.Count];
    	for (int i = 0; i < _rewards.Length; i++) {
            _rewards [i] = TaskReward.NewReward (_rewardObject.GetItem (i));
    	}
    }

    #endregion

    #region privata properties

    private bool _task_compelete_condition_value {
        get {
            // With no tree, the task can never count as complete.
            if (_task_completion_expression == null) {
                return false;
            }
            return expression.fundation.tools.Logic.castBool(_task_completion_expression.getValue());
        }
    }
    #endregion

    public com.elvitix.mo.message.OperateActivity Mo {
        get {
            return _mo;
        }
    }

    #region TOperateActivity

    public int TypeID {
        get {
            return _mo.activity_type;
        }
    }
    public int id {
        get {
            return _mo != null ? _mo.id : 0;
        }
    }
    public int num {
        get {
            return _mo != null ? _mo.count : 0;
        }
    }
    public override string name {
        get {
            return Group != null ? Group.title : string.Empty;
        }
    }
    public override string desc {
        get {
            return _mo.task_descript.GetComplateStrWithBuilder ('`', '`');
        }
    }
    public string img {
        get {
            return _mo != null ? _mo.img : string.Empty;
        }
    }
    public TaskState State {
        get {
            return _state;
        }
        set {
            _state = value;
        }
    }

    public TaskReward[] Rewards {
        get {
            return _rewards;
        }
    }

    public OperateActivityGroup Group {
        get {
            return _group;
        }
    }

    public override T GetProperty<T> (string key) {
        Newtonsoft.Json.Linq.JToken _t;
        // Returns default(T) when no data is held or the key is absent; otherwise the token is
        // converted to T.
        if (_data != null && _data.TryGetValue (key, out _t)) { 
            return _t.ToObject<T> ();
        }
        return default(T);
    }

    public override bool JoinGroup (OperateActivityGroup group) {
        // A null group or one whose type differs from TypeID is refused and leaves the current
        // group and state unchanged.
        if (group != null && group.type == TypeID) {
            _group = group;
            UpdateState ();
            return true;
        }
        return false;
    }

    public override void	UpdateState () {
        if (_group == null || !_group.admitted) {
            _state = TaskState.waitting;
            return;
        }
        // Leaving the group or its duration resets the task to waitting, even from complish.
        if (!_group.IsJoined || !_group.IsInDuration) {
            _state = TaskState.waitting;
        } else if (_state < (TaskState)_mo.state_completion) {
            _state = _task_compelete_condition_value ? TaskState.complish : TaskState.doing;
        }
    }

    public override void ListenDatas (bool isOn) {
        if (_task_completion_expression == null) {
            return;
        }
        if (isOn) {
            // The set lists each variable once, so one callback is added per key.
            var _ = new HashSet<string> ();
            _task_completion_expression.getVariables (_);
            foreach (var key in _) {
                TaskDataProvider.instance.AddDataChangeCallback (key, OnDataChanged);
            }
        } else {
            // The variable set is rebuilt the same way, so removal matches the keys registered
            // when isOn was true.
            var _ = new HashSet<string> ();
            _task_completion_expression.getVariables (_);
            foreach (var key in _) {
                TaskDataProvider.instance.RemoveDataChangeCallback (key, OnDataChanged);
            }
        }
    }

    void OnDataChanged (string key, object overridezd, object newVal)
    {
        if (Group == null || !Group.IsInDuration) { 
            return;
        }

        // Only doing moves to complish here, and the state changes before notifying, so a later
        // change does not notify again unless the state is reset first.
        if (_state == TaskState.doing && _task_compelete_condition_value) {
            _state = TaskState.complish;
            OperateActivityManager.Instance.CacheEventNotify.NotifyCacheEvent (TaskEvent.TaskCompelete, this);
        }
    }

    #endregion
}
