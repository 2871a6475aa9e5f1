/*
 * Collects the activities of one ActivityGroup table row into an ordered list of ActivityObject
 * entries, built once by the constructor from the row's activity ids, and turns the row's show
 * start and end entries into TimeRange arrays. Callers walk the list by index or with the next and
 * previous helpers, pick the activity to display through default_activity_obj, and read a refresh
 * cycle derived from the group's sort value. Setting the show count pushes a notification to each
 * activity that has a callback, so views bound to those activities learn of count changes.
 */
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActivityNode
{
    /// <summary>
    /// The group must be non-null, because its time lists and activity id array are read without
    /// checks.
    /// </summary>
    public ActivityNode(ActivityGroup id)
    {
        _activity_objs = new List<ActivityObject>();
        _group = id;

        // One TimeRange per configured entry, kept in table order; an empty list gives an empty
        // array.
        _show_stime_range = new TimeRange[_group.show_stime.Count];
        for (int i = 0;i < _show_stime_range.Length;i++)
        {
            _show_stime_range[i] = new TimeRange(_group.show_stime[i]);
        }
        _show_etime_range = new TimeRange[_group.show_etime.Count];
        for (int i = 0; i < _show_etime_range.Length; i++)
        {
            _show_etime_range[i] = new TimeRange(_group.show_etime[i]);
        }

        for(int i=0;i<_group.activitiet_array.Length;i++){
            ActivityCfg cfg = TableManager.GetInstance().GetData<ActivityCfg>(_group.activitiet_array[i]);
            // Ids with no ActivityCfg row are skipped, so count can be smaller than
            // activitiet_array and list indexes need not match array indexes.
            if (cfg != null)
            {
                _activity_objs.Add(new ActivityObject(this,cfg));
            }
        }
    }

    private List<ActivityObject> _activity_objs;

    private ActivityGroup _group;
    public ActivityGroup group { get { return _group; } }

    /// <summary>
    /// Looks up the text for name_id with no format arguments; a null group yields an empty string.
    /// </summary>
    public string name { get { return _group != null ? Strings.LookUpDictionary(_group.name_id, new string[0]) : string.Empty; } }

    private TimeRange[] _show_stime_range;
    private TimeRange[] _show_etime_range;

    public TimeRange[] show_stime { get { return _show_stime_range; } }
    public TimeRange[] show_etime { get { return _show_etime_range; } }

    private int _max_show_count;
    private int _max_challenge_count;
    /// <summary>
    /// After the value is stored, each activity with a callback is handed itself and the key
    /// "ChanllengeCount", in list order. UsedCount and challengeCount also go through this setter,
    /// while the challenge count setter notifies nobody.
    /// </summary>
    public int max_show_count { get { return _max_show_count; } set { _max_show_count = value; 
        for(int i=0;i<count;i++){
            if (this[i].Callback != null)
            {
                this[i].Callback(this[i], "ChanllengeCount");
            }
        }
    } }
    public int max_challenge_count { get { return _max_challenge_count; } set { _max_challenge_count = value; } }

    public int prior { get { return _group.sort; } }
    public ActivityObject first_activity_obj
    {
        get
        {
            return _activity_objs.Count > 0 ? _activity_objs[0] : null;
        }
    }

    private ActivityObject default_obj = null;
    /// <summary>
    /// An assigned object wins. Otherwise, for a non-zero sort value, the first activity in list
    /// order with the opened state is chosen, falling back to the first activity, or null for an
    /// empty list. Sort 0 always gives the first activity, and assigning null restores the computed
    /// choice.
    /// </summary>
    public ActivityObject default_activity_obj { get {

        if (default_obj != null)
            return default_obj;
               //has opened
        for(int i=0;i<count && prior != 0;++i){
            ActivityObject obj = _activity_objs[i];
            if (obj.HasAnyStat(ActivityStatement.opened))
                return obj;
        }

        return first_activity_obj;
    } 
    set { 
        default_obj = value; 
    } }

    /// <summary>
    /// Null is rejected up front; otherwise membership follows List.Contains and the activity
    /// type's equality.
    /// </summary>
    public bool HasActivity(ActivityObject obj){
        if (obj == null)
            return false;
        return _activity_objs.Contains(obj);
    }

    public int count { get { return _activity_objs.Count; } }

    // The node's values under the names callers use: the used and extra counts of the state
    // packet are the show and challenge counts.
    public ActivityGroup Group { get { return _group; } }
    public int activityID { get { return _group.ID; } }
    public ActivityGroup _Data { get { return _group; } }
    public ActivityGroup Info { get { return _group; } }
    // The activity the board last published from this node.
    public ActivityObject _Panel;
    public int Count { get { return count; } }
    public int nodeCount { get { return count; } }
    public TimeCycle RefreshCycle { get { return cycle; } }
    public TimeCycle refreshType { get { return cycle; } }
    /// <summary>
    /// Both return the node's own arrays, not copies: TimeRanges gives the show start ranges and
    /// BonusTimeRanges the show end ranges.
    /// </summary>
    public TimeRange[] TimeRanges { get { return show_stime; } }
    public TimeRange[] BonusTimeRanges { get { return show_etime; } }
    public int UsedCount { get { return max_show_count; } set { max_show_count = value; } }
    public int challengeCount { get { return max_show_count; } set { max_show_count = value; } }
    public int ExtraCount { get { return max_challenge_count; } set { max_challenge_count = value; } }
    public int exitCount { get { return max_challenge_count; } set { max_challenge_count = value; } }
    public ActivityObject _RootObject { get { return first_activity_obj; } }
    public ActivityObject everObject { get { return default_activity_obj; } }
    public ActivityObject this[int index] { get { return _activity_objs[index]; } }

    public int FindIndex(ActivityObject a)
    {
        return _activity_objs.IndexOf(a);
    }

    /// <summary>
    /// An object not in this node gives null. Past the last entry it wraps to index 0 when cycle is
    /// set and returns null otherwise; with three activities, next of index 2 is index 0 when
    /// cycling.
    /// </summary>
    public ActivityObject NextActivityObj(ActivityObject cur,bool cycle)
    {
        int idx = _activity_objs.IndexOf(cur);
        if (idx < 0)
            return null;
        idx++;
        if (idx == _activity_objs.Count)
        {
            if (!cycle)
                return null;
            idx = 0;
        }
        return _activity_objs[idx];
    }
    /// <summary>
    /// From index 0 it wraps to Count - 1 when cycle is set, else returns null; a one-entry node
    /// returns the same object when cycling.
    /// </summary>
    public ActivityObject PrevioursActivityObj(ActivityObject cur, bool cycle)
    {
        int idx = _activity_objs.IndexOf(cur);
        if (idx < 0)
            return null;
        idx--;
        if (idx < 0)
        {
            if (!cycle)
                return null;
            idx = _activity_objs.Count -1;
        }
        return _activity_objs[idx];
    }

    /// <summary>
    /// Bands on the sort value: up to 100 is daily, 101 to 200 weekly, 201 to 300 monthly, anything
    /// higher infinite. Sort 150 gives week, and negative values fall in the daily band.
    /// </summary>
    public TimeCycle cycle
    {
        get {
            if (prior <= 100) return TimeCycle.day;
            if (prior <= 200) return TimeCycle.week;
            if (prior <= 300) return TimeCycle.month;
            return TimeCycle.infinite;
        }
    }
}
