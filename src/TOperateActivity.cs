using expression.fundation;
using com.elvitix.mo.message;
using com.elvitix.mo.message.converter;

// 活动对象(运行时)
// (1)活动分组上只保留了直接子部件(叶子节点)
// (2)不关心具体运行时类型
public abstract class TOperateActivity
{
    /// 活动ID
    public abstract int actID{get;}
    /// 分组ID
    public abstract int groupType{get;}
    /// 排序
    public abstract int actOrder{get;}
    /// 名称
    public abstract string name{get;}
    /// 描述
    public abstract string desc{get;}
    /// Expression
    public abstract string __expression{get;}
    /// 任务状态
    public abstract TaskState state{get;set;}

    /// 监听或者反监听任务数据
    public abstract void ListenDatas( bool listen );
    /// 所属分组
    public abstract OperateActivityGroup targetGroup{get;}
    /// 获取运营活动数据
    public abstract T GetProperty< T >( string tag );

    /// 加入分组
    public abstract bool JoinGroup( OperateActivityGroup group );

    /// 奖励列表
    public abstract TaskReward[] taskRewards{get;}

    /// 重新更新状态
    public abstract void UpdateState();

    /// The members above under the names callers use.
    public int id { get { return actID; } }
    public TaskState State { get { return state; } set { state = value; } }
    public OperateActivityGroup OwnerGroup { get { return targetGroup; } }
    public TaskReward[] rewards { get { return taskRewards; } }
    public int ID { get { return actID; } }
    public int proID { get { return actID; } }
    public TaskState stateOfCurRole { get { return state; } }
    public int groupId { get { return groupType; } }
    public int type { get { return groupType; } }
    public int step { get { return groupType; } }
    public string label { get { return name; } }
    // Values the server sends in the activity's own properties.
    public string icon { get { return GetProperty<string>("icon"); } }
    public int completeValue { get { return GetProperty<int>("completeValue"); } }

    /// The fixed ids callers look up: Haotian is the tower's group type, FirstRechage the
    /// first top-up activity's id (the kind byte over its group, as the other fixed ids are).
    public enum Type
    {
        FirstRechage = 0x41000001,
        Haotian = 50,
    }

    public TOperateActivity() { }

    /// 重新加载时调用
    public virtual void OnReload()
    {

    }

    /// <summary>
    /// Called by the group's OnCycleTask for each child; by default it does nothing.
    /// </summary>
    public virtual void OnCycleTask ( TimeCycle cycle )
    {
    }

    public override string ToString()
    {
        return string.Format("OA_{0}[Name:{1},Descript:{2},State:{3},Group:{4}]", actID, name, desc, state, groupType);
    }
}
