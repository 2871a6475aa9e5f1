/*
 * Holds named AnimationCurves and drives every tween started with them. init loads the AC/AC
 * prefab synchronously and marks loading as done; curves enter the dictionary through addAC, which
 * AnimCurves components call from Awake. Neither Play overload starts anything until that flag is
 * set and the curve name is known. They build tweeners through ACTween.newTweener and keep the
 * started ones in the active set. Update must be called every frame: it advances each active
 * tweener and drops those no longer tweening, which is also how tweeners ended by StopTween leave
 * the set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理AnimationCurve
/// </summary>
public class ACManager
{
    static ACManager mInstance;
    /// <summary>
    /// Set only by onLoadFinish; until then both Play overloads return 0 or false, even for curve
    /// names already registered.
    /// </summary>
    bool mLoadOver = false;

    /// <summary>
    /// k:AC名称 v:AC文件
    /// </summary>
    private System.Collections.Generic.Dictionary<string, AnimationCurve> curvesDic = new System.Collections.Generic.Dictionary<string, AnimationCurve>();
    /// <summary>
    /// 活动的tweener
    /// </summary>
    private HashSet<ACTween.Tweener> actTweenerSet = new HashSet<ACTween.Tweener>();

    public void init()
    {
        // Clears the map before loading, so curves registered before this call are dropped unless
        // they register again.
        curvesDic.Clear();
        onLoadFinish(ResManager.Instance.loadSync("AC/AC", ResManager.ResideType.None), null, null, null);
    }

    public void deinit()
    {

    }

    /// <summary>
    /// Created on first access; the three members below return this same object.
    /// </summary>
    static public ACManager Instance
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance;
            }
            mInstance = new ACManager();
            return mInstance;
        }
    }

    // The manager under the names other callers use.
    public static ACManager GetInstance() { return Instance; }
    public static ACManager getInstance() { return Instance; }
    public static ACManager instance { get { return Instance; } }

    public AnimationCurve ac(System.String name)
    {
        if (!this.curvesDic.ContainsKey(name))
            return null;
        return this.curvesDic[name];
    }

    public void addAC(AnimCurves c)
    {
        // A later component with the same acName replaces the earlier curve.
        curvesDic[c.acName] = c.ac;
    }

    private void onLoadFinish(GameObject prefab, System.Object param1 = null,
    System.Object param2 = null, System.Object param3 = null)
    {
        // The prefab object is not kept; the manager holds only the AnimationCurve references in
        // its dictionary.
        UnityEngine.Object.Destroy(prefab);
        mLoadOver = true;
    }

    public void Update()
    {
        if (actTweenerSet.Count > 0)
        {
            // Iterates over a copy, so a notify callback that starts or stops tweens during
            // TweenThis does not change the set being enumerated. Finished tweeners are collected
            // and removed after the loop.
            var it = new HashSet<ACTween.Tweener>(actTweenerSet).GetEnumerator();
            HashSet<ACTween.Tweener> deadSet = new HashSet<ACTween.Tweener>();
            while (it.MoveNext())
            {
                it.Current.TweenThis();

                if (!it.Current.IsTweening)
                {
                    deadSet.Add(it.Current);
                }
            }
            if (deadSet.Count > 0)
            {
                it = deadSet.GetEnumerator();
                while (it.MoveNext())
                {
                    actTweenerSet.Remove(it.Current);
                }
            }
        }
    }

    /// <param name="identify">区分不同tween的唯一名称</param>
    /// <param name="forward">正向播放还是反向播放（真实时间还是游戏时间由timeType决定）</param>
    public byte Play(System.String identify, System.String curvName, float time,
    TimeManager.TimeType timeType, bool forward, ObjectList<GameObject> targetList,
    ObjectList<Vector3> fromVectList, ObjectList<Vector3> toVectList, byte playType,
    ACTween.TweenNotify tNotify)
    {
        if (curvesDic.ContainsKey(curvName) && this.mLoadOver)
        {
            AnimationCurve curve = this.curvesDic[curvName];
            byte result = 0;
            byte curType = 1;
            int index = 0, index1 = 0, index2 = 0;
            // Walks the five TweenType bits from 0x01 to 0x10. The list indices advance only for
            // bits set in playType, so the lists hold one entry per requested type in bit order:
            // with playType 0x06, scale takes entry 0 and alpha takes entry 1. The returned byte
            // has a bit set for each tween that actually started.
            for (int i = 0; i < 5; ++i)
            {
                curType = (byte)(1 << i);
                if ((playType & curType) == 0)
                {
                    continue;
                }
                ACTween.Tweener tween = ACTween.newTweener((ACTween.TweenType)(curType));
                if (tween == null)
                {
                    // Stops at the first type newTweener cannot build; bits for tweens already
                    // started stay in the result.
                    break;
                }
                tween.Identify = identify;
                tween.curve = curve;
                tween.SetTarget(targetList.Get(index++));
                tween.SetFromTo(fromVectList.Get(index1++), toVectList.Get(index2++));
                tween.notify = tNotify;

                if (tween.Play(time, forward, timeType, ACTween.PlayMode.Once))
                {
                    result |= curType;
                    actTweenerSet.Add(tween);
                }
            }
            return result;
        }
        return 0;
    }

    public bool Play(System.String identify, System.String curvName, float time, GameObject target,
        Vector3 fromPos, Vector3 toPos, ACTween.TweenType type, bool forward = true,
        ACTween.PlayMode playType = ACTween.PlayMode.Once, TimeManager.TimeType timeType = TimeManager.TimeType.scale_time,
        ACTween.TweenNotify tNotify = null)
    {
        if (!curvesDic.ContainsKey(curvName) || !mLoadOver)
            return false;
        AnimationCurve curve = curvesDic[curvName];
        ACTween.Tweener tween = ACTween.newTweener(type);
        tween.Identify = identify;
        tween.curve = curve;
        tween.SetTarget(target);
        tween.SetFromTo(fromPos, toPos);
        tween.notify = tNotify;
        if (tween.Play(time, forward, timeType, playType))
        {
            actTweenerSet.Add(tween);
            return true;
        }
        return false;
    }

    // Callers that give no type tween the scale.
    public byte PlayForward(System.String name, float time, GameObject target, Vector3 fromPos, Vector3 toPos)
    {
        return PlayForward(name, time, target, fromPos, toPos, (byte)ACTween.TweenType.scale);
    }

    public byte PlayForward(System.String name, float time, GameObject target,Vector3 fromPos, Vector3 toPos, 
    byte tweenType, ACTween.TweenNotify tNotify = null)
    {
        // The name serves both as the identify key for StopTween and as the curve name.
        return Play(name, name, time, TimeManager.TimeType.scale_time, true,
        new ObjectList<GameObject>(new GameObject[] { target }),
        new ObjectList<Vector3>(new Vector3[] { fromPos }),
        new ObjectList<Vector3>(new Vector3[] { toPos }),
        tweenType, tNotify);
    }

    /// <summary>
    /// 停止tween
    /// </summary>
    /// <param name="identify">执行tween时候使用的唯一识别字符串,必须是Play方法中的'identify'</param>
    public void StopTween(System.String identify)
    {
        // Works on a copy, since TweenOver may run a notify callback. Stopped tweeners stay in the
        // set until the next Update sees IsTweening false and removes them.
        var it = new HashSet<ACTween.Tweener>(actTweenerSet).GetEnumerator();
        while(it.MoveNext())
        {
            if(it.Current.Identify == identify)
            {
                it.Current.TweenOver();
            }
        }
    }
}
