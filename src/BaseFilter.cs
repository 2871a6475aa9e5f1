/*
 * Builds item predicates and applies them to single objects or collections. Each filter's
 * FilterTarget returns true to keep an object. FilterSingleTarget and the list overload of
 * FilterTargets keep an object only if every non-null filter keeps it. The And and Or filters
 * combine other filters. CastFilter and GeneralFilter let a filter typed on object and a filter
 * typed on T wrap each other. The concrete filters test strings, bag items, gems, grid items,
 * actors and tasks, and most of them XOR their test with a negation flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Filter<T> : IFilter<T>
{
    /// <summary>
    /// 过滤结果取反
    /// </summary>
	private bool inverse = false;  

	/// <summary>
	/// Stays "Default Filter" unless the name constructor sets it; some subclasses pass null or
	/// string.Empty here.
	/// </summary>
	private string filterName = "Default Filter";

	public Filter() {}

	public Filter(string name) { filterName = name;}

	private bool enabled = true;

	/// <summary>A grid applies only its enabled filters.</summary>
	public bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	/// <summary>
	/// Second spelling of isEnabled, backed by the same enabled field, so setting either one
	/// changes both.
	/// </summary>
	public bool IsEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	public bool inverseResult
	{
		get{ return inverse;}
		set {inverse = value;}
	}

    /// <summary>
    /// bool FilterTarget(T target)
    /// 表示该过滤器是否保留这个对象,返回true表示保留该对象,返回false表示将对象过滤掉
    /// 派生类应该实现该方法
    /// </summary>
    public virtual bool FilterTarget(T target) { return true; }

    /// <summary>
    /// 取得该过滤器的名称
    /// </summary>
	public string filterName_get
    {
		get { return filterName; }
	}
				
    /// <summary>
    /// 返回是否应该使用该对象
    /// </summary>
    public static bool FilterSingleTarget(T t, params Filter<T>[] filters)
    {
        // A null target is rejected even when no filters are given.
        if (t == null) { return false; }
        // With a null or empty filter array, every non-null target is kept.
        if (filters == null || filters.Length == 0) { return true; }
        // AND semantics with early exit, and null entries are skipped. For filters [A keeps, null,
        // B rejects], the loop reaches B and returns false.
        for (int i = 0; i < filters.Length; i++)
        {
            Filter<T> filter = filters[i];
            if (filter == null) { continue; }
            if (!filter.FilterTarget(t))
            {
                return false;
            }
        }
        return true;  
    }

    /// <summary>
    /// 过滤一组对象
    /// </summary>
    public static List<T> FilterTargets(List<T> ts, params Filter<T>[] filters)
    {
        // ts must not be null, since ts.Count is read directly; the order of the kept items
        // follows the input order.
        List<T> results = new List<T>();
        for (int i = 0; i < ts.Count; i++)
        {
            T t = ts[i];
            // Null elements are dropped here before FilterSingleTarget runs, which would reject
            // them anyway.
            if (t == null){continue;}
			if( Filter<T>.FilterSingleTarget(t,filters) )
            {
                results.Add(t);
            }
        }
        return results;
    }

    /// <summary>
    /// Appends to tarList without clearing it, and uses one filter only. A null filter copies every
    /// element, and null elements are not skipped here, unlike the list overload.
    /// </summary>
    public static void FilterTargets(ICollection<T> originList, ICollection<T> tarList, Filter<T> filter)
    {
        if (originList == null || tarList == null)
        {
            return;
        }
        var enumerator = originList.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var target = enumerator.Current;
            if (filter == null || filter.FilterTarget(target))
            {
                tarList.Add(target);
            }
        }
    }

    /// <summary>
    /// Tests only whether the reference exists, so `if (filter)` says nothing about what
    /// FilterTarget would return.
    /// </summary>
    public static implicit operator bool(Filter<T> self)
    {
        return self != null;
    }
}

public class GeneralFilter<T> : Filter<T>
{
    /// <summary>
    /// Optional filter typed on object; each target is handed to it as object.
    /// </summary>
    private Filter<object> mDirectFilter;

    public GeneralFilter() { }

    public Filter<object> directFilter
    {
        get { return mDirectFilter; }
        set { mDirectFilter = value; }
    }

    public override bool FilterTarget(T target)
    {
        // No direct filter means keep everything.
        return directFilter == null || directFilter.FilterTarget(target);
    }
}

/// <summary>
/// Wraps a Filter&lt;T&gt; so it can sit where a Filter&lt;object&gt; is expected, for example as a
/// GeneralFilter's directFilter.
/// </summary>
public class CastFilter<T> : Filter<object>
{
    private Filter<T> mFilter;

    public CastFilter(string name) : base(name) { }

    public Filter<T> filter
    {
        get { return mFilter; }
        set { mFilter = value; }
    }

    public override bool FilterTarget(object target)
    {
        // Unlike GeneralFilter, a missing inner filter rejects; null targets and targets that are
        // not a T are rejected too.
        if (filter == null || target == null || !(target is T))
        {
            return false;
        }

        var trueTarget = (T)target;
        return filter.FilterTarget(trueTarget);
    }
}

/// <summary>
/// 复合filter
/// </summary>
public class AndComplexFilter<T> : Filter<T>
{
    private Filter<T>[] mFilters;

    public AndComplexFilter(params Filter<T>[] filters)
    {
        // Stores the array itself. A caller who passes an explicit array and later edits it
        // changes this filter's result.
        mFilters = filters;
    }

    public override bool FilterTarget(T target)
    {
        // No sub-filters means keep.
        if (mFilters == null || mFilters.Length == 0)
            return true;

        for (int i = 0; i < mFilters.Length; ++i)
        {
            // Null entries are neutral; the first sub-filter that rejects ends the loop with
            // false.
            if (mFilters[i] != null && !mFilters[i].FilterTarget(target))
                return false;
        }

        return true;
    }
}

public class OrComplexFilter<T> : Filter<T>
{
    private Filter<T>[] mFilters;

    /// <summary>
    /// Takes an explicit array, not params, and stores the reference as given.
    /// </summary>
    public OrComplexFilter(Filter<T>[] filters)
    {
        mFilters = filters;
    }

    public override bool FilterTarget(T target)
    {
        // An empty set keeps the target; it does not reject it.
        if (mFilters == null || mFilters.Length == 0)
            return true;

        for (int i = 0; i < mFilters.Length; ++i)
        {
            // A null entry counts as a pass. So [rejects, null] returns true at the null, and any
            // null entry makes the whole filter keep everything.
            if (mFilters[i] == null || mFilters[i].FilterTarget(target))
                return true;
        }

        return false;
    }
}

/// <summary>
/// 字符串的简单筛选，包含即表示合法
/// </summary>
public class SampleStrFilter : Filter<string>
{
    /// <summary>
    /// 关键字
    /// </summary>
    private string mKeyword;

    /// <summary>
    /// 取反,1不包含,则表合法
    /// </summary>
    private bool mNot;

    /// <summary>
    /// The name serves both as the filter name and as the keyword.
    /// </summary>
    public SampleStrFilter(string name) : base(name) { keywords = name; }

    /// <summary>
    /// Passes a null filter name to the base class.
    /// </summary>
    public SampleStrFilter(string keyword, bool not) : base(null)
    { keywords = keyword; isNot = not; }

    /// <summary>
    /// keywords, Key, text and filterKey are four spellings of the same mKeyword field.
    /// </summary>
    public string keywords
    {
        get { return mKeyword; }
        set { mKeyword = value; }
    }

    public string Key
    {
        get { return mKeyword; }
        set { mKeyword = value; }
    }

    public string text
    {
        get { return mKeyword; }
        set { mKeyword = value; }
    }

    public string filterKey
    {
        get { return mKeyword; }
        set { mKeyword = value; }
    }

    public bool isNot
    {
        get { return mNot; }
        set { mNot = value; }
    }

    public override bool FilterTarget(string str)
    {
        // A null or empty string is kept by a plain filter and rejected by a negated one.
        if (string.IsNullOrEmpty(str))
            return !isNot;
        else
        {
            // keywords must be non-null here, since string.Contains throws on a null argument. The
            // match is case-sensitive.
            var contain = str.Contains(keywords);
            // With keyword "b", "abc" gives true, or false when isNot is set; "xyz" gives the
            // reverse.
            return contain ^ isNot;
        }
    }

    /// <summary>
    /// Lets a plain string stand in for a non-negated filter that uses it as its keyword.
    /// </summary>
    public static implicit operator SampleStrFilter(string str)
    { return new SampleStrFilter(str, false); }
}

public class StrFilter : Filter<string>
{
    public enum FilterType
    {
        none,
        contains,
        contains_ignoreCase,
        starts_with,
        starts_with_ignoreCase,
        ends_with,
        ends_with_ignoreCase,
        equals,
        equals_ignoreCase
    }
    /// <summary>
    /// New instances match by case-sensitive containment.
    /// </summary>
    public StrFilter(string name) : base(name) { filterType = FilterType.contains; }

    public static bool TestStr(string str1, string str2, FilterType type)
    {
        // An empty operand fails before any mode is checked, so a negated StrFilter keeps every
        // null or empty string.
        if (string.IsNullOrEmpty(str1) || string.IsNullOrEmpty(str2)) { return false; }
        switch (type)
        {
            case FilterType.contains:
                return str1.Contains(str2);
            case FilterType.contains_ignoreCase:
                // The ignore-case modes lowercase both sides with ToLower, which depends on the
                // current culture.
                return str1.ToLower().Contains(str2.ToLower());
            case FilterType.starts_with:
                return str1.StartsWith(str2);
            case FilterType.starts_with_ignoreCase:
                return str1.ToLower().StartsWith(str2.ToLower());
            case FilterType.ends_with:
                return str1.EndsWith(str2);
            case FilterType.ends_with_ignoreCase:
                return str1.ToLower().EndsWith(str2.ToLower());
            case FilterType.equals:
                return str1.Equals(str2);
            case FilterType.equals_ignoreCase:
                return str1.ToLower().Equals(str2.ToLower());
        }
        // Reached for FilterType.none and any other value not listed, so those modes keep every
        // non-empty pair.
        return true;
    }

    private string keyword;
    public string keywords
    {
        get { return keyword; }
        set { keyword = value; }
    }
    /// <summary>
    /// m_strFilter and targetKey are further aliases of keyword, as m_eMethod and mType are of type
    /// below.
    /// </summary>
    public string m_strFilter { get { return keyword; } set { keyword = value; } }
    public string targetKey { get { return keyword; } set { keyword = value; } }

    private bool not;
    public bool isNot
    {
        get { return not; }
        set { not = value; }
    }

    private FilterType type;
    public FilterType filterType
    {
        get { return type; }
        set { type = value; }
    }
    public FilterType m_eMethod { get { return filterType; } set { filterType = value; } }
    public FilterType mType { get { return filterType; } set { filterType = value; } }

    public override bool FilterTarget(string str)
    {
        // The keyword is the second argument: str must contain, start with, end with or equal it.
        return TestStr(str, keywords, filterType) ^ isNot;
    }
}

public class OneKeyDecomposeFilter : Filter<BagData.Item>
{
    private bool mNot;

    public OneKeyDecomposeFilter(bool not)
    {
        isNot = not;
    }

    public bool isNot
    {
        get { return mNot; }
        set { mNot = value; }
    }

    public override bool FilterTarget(BagData.Item item)
    {
        if (item == null)
        {
            // A null item is rejected whatever isNot is.
            return false;
        }

        // True only when all three hold: the item is on no actor, its config protoType is below 2
        // and it is locked.
        bool check = (item.curActor == null && item.config.protoType < 2 && item.locked);

        return check ^ isNot;
    }
}

public class HeroEquipFilter : Filter<BagData.Item>
{
    private bool mNot;

    public HeroEquipFilter(bool not)
    {
        isNot = not;
    }

    public bool isNot
    {
        get { return mNot; }
        set { mNot = value; }
    }

    public override bool FilterTarget(BagData.Item item)
    {
        if (item == null)
        {
            return false;
        }

        // Keeps locked items, or unlocked items when isNot is set. A null item is rejected in both
        // cases.
        return item.locked ^ isNot;
    }
}

public class EquipFilter : Filter<BagData.Item>
{
    private JobType mProfession;
    private GameDefines.BodyType mBodyType;

    private int mWeaponType;

    private bool mIsFree;
    private bool mNot;

    private int mQualityLevel;

    // The hero whose own equipment is left out; 0 leaves none out.
    private int mExcludeHeroId;

    /// <summary>
    /// Both constructors set the same defaults, and every criterion starts off. mExcludeHeroId
    /// keeps the field default of 0.
    /// </summary>
    public EquipFilter() : base("EquipFilter")
    {
        mProfession = JobType.None;
        mBodyType = GameDefines.BodyType.none;
        mWeaponType = 0;
        mIsFree = false;
        mNot = false;
        mQualityLevel = 0;
    }

    public EquipFilter(string name) : base(name)
    {
        mProfession = JobType.None;
        mBodyType = GameDefines.BodyType.none;
        mWeaponType = 0;
        mIsFree = false;
        mNot = false;
        mQualityLevel = 0;
    }

    public JobType profession
    {
        get { return mProfession; }
        set { mProfession = value; }
    }

    public GameDefines.BodyType bodyType
    {
        get { return mBodyType; }
        set { mBodyType = value; }
    }

    public int weaponType
    {
        get { return mWeaponType; }
        set { mWeaponType = value; }
    }

    public bool isFree
    {
        get { return mIsFree; }
        set { mIsFree = value; }
    }

    public bool isNot
    {
        get { return mNot; }
        set { mNot = value; }
    }

    public int quality
    {
        get { return mQualityLevel; }
        set { mQualityLevel = value; }
    }

    public int excludeHeroId
    {
        get { return mExcludeHeroId; }
        set { mExcludeHeroId = value; }
    }

    /// <summary>
    /// type and body_type alias bodyType, job_type and myHeroArmy alias profession, and
    /// equipper_on_hero aliases excludeHeroId.
    /// </summary>
    public GameDefines.BodyType type { get { return bodyType; } set { bodyType = value; } }
    public GameDefines.BodyType body_type { get { return bodyType; } set { bodyType = value; } }
    public JobType job_type { get { return profession; } set { profession = value; } }
    public JobType myHeroArmy { get { return profession; } set { profession = value; } }
    public int equipper_on_hero { get { return excludeHeroId; } set { excludeHeroId = value; } }

    /// <summary>
    /// item, item.config and item.equipConfig are read without null checks. The criteria are tested
    /// in order, and the first one that fails sets the result to false.
    /// </summary>
    public override bool FilterTarget(BagData.Item item)
    {
        bool check = true;

        var actor = item.curActor;
        // Only items whose config itemType is 1 can pass; equipConfig is read only after this
        // check.
        if (item.config.itemType != 1)
        {
            check = false;
        }
        else if (profession != JobType.None && profession != item.equipConfig.job)
        {
            check = false;
        }
        else if (bodyType != GameDefines.BodyType.none && bodyType != item.equipConfig.bodyType)
        {
            check = false;
        }
        else if (mWeaponType > 0 && mWeaponType != item.equipConfig.weaponType)
        {
            check = false;
        }
        else if (mExcludeHeroId > 0 && actor != null && actor.Id == mExcludeHeroId)
        {
            check = false;
        }
        else
        {
            // isFree rejects any item currently on an actor.
            if (isFree && actor != null)
            {
                check = false;
            }
            else
            {
                // The quality test uses initGem, and items whose initGem is 0 or less pass it.
                // With quality 3, initGem 0 keeps the item and initGem 2 rejects it.
                if (quality > 0)
                {
                    var itemQuality = item.equipConfig.initGem;
                    if (itemQuality > 0)
                    {
                        if (item.equipConfig.initGem != quality)
                        {
                            check = false;
                        }
                    }
                }
            }
        }

        // With isNot set, the result flips for every branch, so items that are not type 1 are kept
        // too.
        return check ^ isNot;
    }
}

public class GemFilter : Filter<BagData.Item>
{
    private int type;

    public GemFilter(int inType) : base("GemFilter")
    {
        type = inType;
    }

    /// <summary>
    /// Leaves type at 0, which turns off the type check.
    /// </summary>
    public GemFilter(string name) : base(name)
    {
    }

    public override bool FilterTarget(BagData.Item item)
    {
        bool check = true;

        if (!item.isGem)
        {
            check = false;
        }

        // A type mismatch returns at once, while a non-gem only clears check. The result is true
        // exactly when the item is a gem and type is 0 or less or equals mType.
        if (type > 0)
        {
            if (type != item.mType)
            {
                return false;
            }
        }

        return check;
    }
}

public class GemLevelFilter : Filter<BagData.Item>
{
    private int type;

    /// <summary>
    /// Optional set of items. When it is null, the lock test below is skipped.
    /// </summary>
    public HashSet<BagData.Item> LockList;

    public GemLevelFilter(int inType) : base("GemLevelFilter")
    {
        type = inType;
    }

    /// <summary>
    /// Leaves type at 0, so any level passes the level check.
    /// </summary>
    public GemLevelFilter(string name) : base(name)
    {
    }

    public override bool FilterTarget(BagData.Item item)
    {
        bool check = true;

        if (!item.isGem)
        {
            check = false;
        }

        if (type > 0)
        {
            if (type != item.mLevel)
            {
                return false;
            }
        }

        // Listed items are rejected only while evolveLv is below 2; a listed item at evolveLv 2 or
        // above can still pass.
        if (LockList != null && LockList.Contains(item) && item.evolveLv < 2)
        {
            return false;
        }

        return check;
    }
}

/// <summary>
/// 根据GridItem的名字进行过滤
/// </summary>
public class GridItemFilter : Filter<GridItem>
{
    /// <summary>
    /// String test applied to the grid item's GameObject name; null keeps every item.
    /// </summary>
    private Filter<string> mStr;

    public GridItemFilter(Filter<string> str)
        : base(string.Empty)
    {
        mStr = str;
    }

    public override bool FilterTarget(GridItem item)
    {
        if (mStr == null)
        {
            return true;
        }

        // item must be non-null, since its gameObject is read directly.
        return mStr.FilterTarget(item.gameObject.name);
    }
}

/// <summary>
/// 根据英雄的等级进行过滤
/// </summary>
public class ActorStarFilter : Filter<ActorData>
{
    private int mMinLev;
    private int mMaxLev;
    private bool mNotTag;

    public ActorStarFilter(int min, int max)
        : base(string.Empty)
    {
        minLev = min;
        maxLev = max;
    }

    public int minLev
    {
        get { return mMinLev; }
        set { mMinLev = value; }
    }

    public int maxLev
    {
        get { return mMaxLev; }
        set { mMaxLev = value; }
    }

    public bool notTag
    {
        get { return mNotTag; }
        set { mNotTag = value; }
    }

    public override bool FilterTarget(ActorData a)
    {
        if (a == null)
        {
            // A null actor is rejected even when notTag is set.
            return false;
        }

        // The range is inclusive. With min 3 and max 5, star 5 passes and star 6 fails. If min is
        // above max, nothing passes unless notTag is set.
        return notTag ^ (a.star >= minLev && a.star <= maxLev);
    }
}

/// <summary>
/// 根据英雄的职业进行过滤
/// </summary>
public class ActorJobFilter : Filter<ActorData>
{
    private JobType mJob;
    private bool mNotTag;

    public ActorJobFilter(JobType job, bool notTag)
    {
        this.job = job;
        this.notTag = notTag;
    }

    public JobType job
    {
        get { return mJob; }
        set { mJob = value; }
    }

    public bool notTag
    {
        get { return mNotTag; }
        set { mNotTag = value; }
    }

    public override bool FilterTarget(ActorData a)
    {
        if (a == null)
        {
            return false;
        }

        // == binds tighter than ^, so this reads (actorJob == mJob) ^ notTag.
        return a.actorJob == mJob ^ notTag;
    }
}

/// <summary>
/// 根据任务类型进行过滤
/// </summary>
public class TaskTypeFilter : Filter<BaseTask>
{
    private int mType;

    private bool mNot;

    /// <summary>
    /// requiredType stays 0 here, which matches every task type.
    /// </summary>
    public TaskTypeFilter() { }

    public TaskTypeFilter(string name) : base(name) { }

    public TaskTypeFilter(string name, int type) : base(name)
    {
        requiredType = type;
    }

    public int requiredType
    {
        get { return mType; }
        set { mType = value; }
    }

    /// <summary>
    /// Alias of requiredType over the same mType field.
    /// </summary>
    public int typeId
    {
        get { return mType; }
        set { mType = value; }
    }

    public bool isNot
    {
        get { return mNot; }
        set { mNot = value; }
    }

    public override bool FilterTarget(BaseTask task)
    {
        if (task == null)
        {
            return false;
        }

        // A requiredType of 0 matches every task, so with isNot set every non-null task is
        // rejected.
        return (task.taskInfo.taskType == requiredType || requiredType == 0) ^ isNot;
    }
}

/// <summary>
/// 根据任务系统进行过滤
/// </summary>
public class TaskGroupFilter : Filter<BaseTask>
{
	private TaskGroup mTaskGroup;

    private bool mNot;

    public TaskGroupFilter(TaskGroup tgroup)
    {
        taskGroup = tgroup;
        isNot = false;
    }

    public TaskGroup taskGroup
    {
        get { return mTaskGroup; }
        set { mTaskGroup = value; }
    }

    public bool isNot
    {
        get { return mNot; }
        set { mNot = value; }
    }

    public override bool FilterTarget(BaseTask task)
    {
        if (task == null)
        {
            return false;
        }

		// Treats the groups as bit flags: a task passes when it shares at least one set bit with
		// taskGroup. A taskGroup of 0 matches nothing.
		return ((task.taskGroup & taskGroup) != 0) ^ isNot;
    }
}
