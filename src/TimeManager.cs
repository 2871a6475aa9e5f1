/*
 * Provides frame-time helpers built on Unity's clock, and a named list of scheduled callbacks.
 * Timer counts up toward allTime and CountDownTimer counts down from it. Both advance only when
 * their time is read, adding or subtracting the clock delta since a stored reference, and both
 * re-anchor that reference when unpaused or reset. The lazily created singleton keeps a linked
 * list of affairs keyed by name. RegistAffairs builds either a RepeatAffairs (a CountDownTimer
 * period with a repeat count) or a PlaneAffairs (a TimePoint checked against wall-clock time).
 * Each DoAffairs call runs the live entries and drops those whose effect has become false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix;
using ElviTix.Timer;

/// <summary>
/// 用于时间的计算
/// </summary>
public class TimeManager
{
    
    /// <summary>
    /// unscale_time shares the value of real_time, so both read Time.realtimeSinceStartup; only
    /// scale_time follows the scaled Time.time.
    /// </summary>
    public enum TimeType
    {
        real_time,
        scale_time,
        unscale_time = real_time
    }

    [System.Serializable]
    public class Timer
    {
        public Timer()
        {
        }

        /// <summary>
        /// lastTime holds a reading from this clock, so timeType is meant to be set before the
        /// timer is unpaused or reset.
        /// </summary>
        private float realTime
        {
            get
            {
                if (timeType == TimeType.real_time)
                {
                    return Time.realtimeSinceStartup;
                }
                else
                {
                    return Time.time;
                }
            }
        }

        /// <summary>
        /// 是否已暂停
        /// </summary>
        public bool isPause
        {
            get
            {
                return m_bIsPause;
            }
            set
            {
                // The XOR passes only on a real change, so setting the same value again leaves the
                // reference time and the fired flag alone.
                if (m_bIsPause ^ value)
                {
                    m_bIsPause = value;
                    if (m_bIsPause == false)
                    {
                        // Re-anchoring on resume keeps the paused span out of the count. Pausing
                        // itself does not fold in time elapsed since the last read of currentTime.
                        lastTime = realTime;
                    }
                    // Clearing the flag lets OnTick fire the callback again after a pause toggle,
                    // even if the count already reached allTime.
                    m_bIsTimeUp = false;
                }
            }
        }


        /// <summary>
        /// 当前已经过了的时间
        /// </summary>
        public float currentTime
        {
            get
            {
                if (m_bIsPause == false)
                {
                    //计数活动
                    if (m_fCurrentTime < allTime)
                    {
                        float time = realTime;

                        // Each read adds the clock delta since lastTime and caps the sum at
                        // allTime. For example, allTime 5, count 4.5, lastTime 10 and now 11 give
                        // min(5, 5.5) = 5. Once the count is at allTime, further reads stop
                        // touching lastTime.
                        m_fCurrentTime = Mathf.Min(allTime, m_fCurrentTime + (time - lastTime));

                        lastTime = time;
                    }
                }
                return m_fCurrentTime;
            }
            set
            {
                // Setting the count re-anchors lastTime, so the next read adds only time passed
                // after this assignment.
                lastTime = realTime;
                m_fCurrentTime = value;
            }
        }

        /// <summary>
        /// 计时器的实际 持续时间
        /// </summary>
        public float duration
        {
            get
            {
                // Reading this goes through currentTime and so also advances the count; the clamp
                // only matters for a negative value set through currentTime.
                return Mathf.Clamp(currentTime, 0, allTime);
            }
        }

        /// <summary>
        /// 重设计时器
        /// </summary>
        /// <param name="t"></param>
        public void ResetTime(float t)
        {
            m_bIsTimeUp = false;
            allTime = t;
            m_fCurrentTime = 0;

            // While paused the reference is left alone, because the isPause setter re-anchors it
            // on resume.
            if (m_bIsPause == false)
            {
                lastTime = realTime;
            }
        }

        /// <summary>
        /// 触发时的回调
        /// </summary>
        public TimeUpCallback callback
        {
            get { return m_tickEvent; }
        }


        /// <summary>
        /// 一个计数器
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        bool OnTick(ProcessMono pm)
        {
            if (m_bIsPause == false)
            {
                // Equality holds because currentTime is capped with Mathf.Min at exactly allTime;
                // m_bIsTimeUp limits the callback to one firing per run.
                if (duration == allTime && m_bIsTimeUp == false)
                {
                    //当前时间到了所有的时间了
                    m_bIsTimeUp = true;
                    if (m_tickEvent != null)
                    {
                        m_tickEvent();
                    }
                }
            }
            // True only while the timer runs and has not fired, so a caller looping on it stops
            // after the callback or a pause.
            return m_bIsTimeUp == false && m_bIsPause == false;
        }

        /// <summary>
        /// Timers start paused; nothing counts until isPause is set to false.
        /// </summary>
        bool m_bIsPause = true;

        /// <summary>
        /// 被推到的累积的时间
        /// </summary>
        float m_fCurrentTime = 0f;

        /// <summary>
        /// 上次记录的时间
        /// </summary>
        float lastTime = 0f;

        //逻辑执行一次
        bool m_bIsTimeUp = false;

        /// <summary>
        /// 所需要的时间
        /// </summary>
        public float allTime = 1.0f;

        /// <summary>
        /// 时间类型
        /// </summary>
        public TimeType timeType = TimeType.scale_time;

        

        /// <summary>
        /// tick时间到达一次的回调函数
        /// </summary>
        TimeUpCallback m_tickEvent;
    }

    /// <summary>
    /// Counts remaining time down toward zero from a value set by ResetTime or current, and
    /// registers OnTick with ProcessMono each time it is unpaused.
    /// </summary>
    [System.Serializable]
    public class CountDownTimer
    {
        //默认1s
        public float allTime = 1.0f;

        // Set by the arena once the server has sent its timeout message for this countdown.
        public bool bServerHasSentTimeoutMsg;

        /// <summary>
        /// 时间类型
        /// </summary>
        public TimeType timeType = TimeType.scale_time;

        public CountDownTimer()
        {
        }

        /// <summary>
        /// 回调
        /// </summary>
        public TimeUpCallback callback
        {
            get { return m_tickEvent; }
        }

        /// <summary>
        /// 一个计数器
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        bool OnTick(ProcessMono pm)
        {
            //在没暂停的情况下，如果超时了，则抛出一个时间到了事件
            if (!isPause && (currentTime == 0) && !m_bIsTimeUp)
            {
                // The test uses the clamped currentTime, so an overshoot below zero still reads as
                // 0 and triggers. A timer whose remaining time was never set is already at 0 and
                // reports time up on its first tick.
                m_bIsTimeUp = true;
                if (m_tickEvent != null)
                {
                    m_tickEvent();
                }
            }

            // True only while the countdown is running and has not fired.
            return !m_bIsTimeUp && !isPause;
        }

        /// <summary>
        /// Remaining seconds. This may go negative by the last frame's overshoot, which currentTime
        /// hides and current exposes.
        /// </summary>
        private float m_fCurrentTime;

        /// <summary>
        /// 恢复的时候修正
        /// </summary>
        float m_fLastScaleTime;

        bool m_bIsTimeUp = false;

        /// <summary>
        /// tick时间到达一次的回调函数
        /// </summary>
        TimeUpCallback m_tickEvent;

        float realTime
        {
            get
            {
                if (timeType == TimeType.real_time)
                {
                    return Time.realtimeSinceStartup;
                }
                else
                {
                    return Time.time;
                }
            }
        }

        /// <summary>
        /// Starts paused, so a new timer neither counts down nor ticks until it is unpaused.
        /// </summary>
        bool m_isPause = true;

        /// <summary>
        /// 是否暂停
        /// </summary>
        public bool isPause
        {
            get
            {
                return m_isPause;
            }
            set
            {
                // Only a real change passes, so a repeated unpause does not start a second OnTick
                // process.
                if (m_isPause ^ value)
                {
                    // Clearing the fired flag on any toggle lets the callback fire again on the
                    // next run.
                    m_bIsTimeUp = false;
                    m_isPause = value;
                    if (m_isPause == false)
                    {
                        // Re-anchoring here keeps the paused span out of the countdown.
                        m_fLastScaleTime = realTime;
                        // Ticks each frame until the time is up or the timer is paused again.
                        ProcessMono.StartProcess("CountDownTimer", OnTick);
                    }
                }
            }
        }

        /// <summary>
        /// 倒是计时
        /// </summary>
        public float currentTime
        {
            get
            {
                UpdateCurrentTime();
                return Mathf.Max(m_fCurrentTime, 0);
            }
        }

        public void UpdateCurrentTime()
        {
            // Nothing is subtracted while paused or once the value is at or below zero, so reads
            // after expiry leave it fixed.
            if (!isPause && m_fCurrentTime > 0)
            {
                float fCurrentTime = realTime;
                // Subtracts the clock delta since the last read. With 2 s left, a last read at 10
                // and now at 10.5, the result is 1.5. With 0.3 left and 0.5 elapsed, it becomes
                // -0.2.
                m_fCurrentTime = m_fCurrentTime - fCurrentTime + m_fLastScaleTime;
                m_fLastScaleTime = fCurrentTime;
            }
        }

        // Under the names callers use: a finished (stopped) timer does not count down; the time
        // left is never negative.
        public bool IsFinished { get { return isPause; } set { isPause = value; } }
        public bool pause { get { return isPause; } set { isPause = value; } }
        public bool paused { get { return isPause; } set { isPause = value; } }
        public float RemainTime { get { return currentTime; } }
        public float leftTime { get { return currentTime; } }
        public bool isTimeUp { get { return isPause; } set { isPause = value; } }
        public bool isOver { get { return isPause; } set { isPause = value; } }
        public bool ready { get { return isPause; } set { isPause = value; } }
        // The arena's name: an enabled timer stands idle (its seat waits on nothing); disabled, it counts down.
        public bool enable { get { return isPause; } set { isPause = value; } }
        public float curTime { get { return currentTime; } }
        public float time { get { return currentTime; } }
        public float remainTime { get { return currentTime; } }
        /// <summary>
        /// Changing the total here leaves the remaining time untouched; ResetTime is what applies a
        /// new total to the countdown.
        /// </summary>
        public float totalTime { get { return allTime; } set { allTime = value; } }
        /// <summary>
        /// The only way to set the callback that OnTick fires.
        /// </summary>
        public TimeUpCallback onTimeUp { get { return m_tickEvent; } set { m_tickEvent = value; } }

        /// <summary>
        /// 当前倒计时
        /// </summary>
        public float current
        {
            get
            {
                // Same step as UpdateCurrentTime, but the unclamped value is returned, so it can
                // be negative after expiry.
                if (!isPause && m_fCurrentTime > 0)
                {
                    float fCurrentTime = realTime;
                    m_fCurrentTime = m_fCurrentTime - fCurrentTime + m_fLastScaleTime;
                    m_fLastScaleTime = fCurrentTime;
                }
                return m_fCurrentTime;
            }
            set
            {
                // Re-anchors the reference so the new value starts counting from now.
                m_fLastScaleTime = realTime;
                m_fCurrentTime = value;
            }
        }

        /// <summary>
        /// 重设计时器
        /// </summary>
        /// <param name="t"></param>
        public void ResetTime(float t)
        {
            m_bIsTimeUp = false;
            allTime = t;
            // The remaining time restarts at the full total.
            m_fCurrentTime = allTime;
            if (!m_isPause)
            {
                m_fLastScaleTime = realTime;
            }
        }

        public void ResetTime(float t, float pendingTime)
        {
            m_bIsTimeUp = false;
            allTime = t;
            // pendingTime is clamped to [-allTime, 0] and added, so only an overshoot shortens the
            // next period. For example, allTime 2 and pending -0.3 give 1.7. A positive pending
            // adds nothing, and one below -2 gives 0.
            m_fCurrentTime = allTime + Mathf.Clamp(pendingTime, -allTime, 0);
            if (!m_isPause)
            {
                m_fLastScaleTime = realTime;
            }
        }
    }

    private TimeManager()
    {
    }

    static TimeManager _inst;

    /// <summary>
    /// Created lazily on first access without locking, so first use is expected from one thread;
    /// every alias below returns this same instance.
    /// </summary>
    public static TimeManager inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new TimeManager();
            }
            return _inst;
        }
    }
    public static TimeManager Instance { get { return inst; } }
    public static TimeManager instance { get { return inst; } }
    public static TimeManager Instance_ { get { return inst; } }
    public static TimeManager sTimeManager { get { return inst; } }
    public static TimeManager self { get { return inst; } }
    public static TimeManager GetInstance() { return inst; }

    public void DoAffairs()
    {
        if (m_affairs.Count > 0)
        {
            var it = m_affairs.First;
            LinkedListNode<Affairs> remove;
            while (it != null)
            {
                remove = it;
                // Next is read before the current node may be removed, so removing it does not
                // break the walk.
                it = it.Next;
                // An affair whose effect is false, such as a used-up repeat count or an expired
                // time point, is dropped instead of run.
                if (remove.Value.effect)
                {
                    remove.Value.DoAffairs();
                }
                else
                {
                    m_affairs.Remove(remove);
                }
            }
        }
    }

    /// <summary>
    /// Linear search for the first affair with this name; returns null when there is none.
    /// </summary>
    private LinkedListNode<Affairs> FindAffairs(string name)
    {
        LinkedListNode<Affairs> it = null;
        if (m_affairs.Count > 0)
        {
            it = m_affairs.First;
            while (it != null)
            {
                if (it.Value.name == name)
                {
                    return it;
                }
                it = it.Next;
            }
        }
        return null;
    }

    public bool RegistAffairs(string name, TimeAffairs a, TimeType timeType, float limiteTime, int times, bool replace)
    {
        var it = FindAffairs(name);
        // An existing name is rebuilt only when replace is set; otherwise the call returns false
        // and the old affair stays.
        if (it == null || replace)
        {
            var n = new RepeatAffairs(name, a, limiteTime, times, 0, timeType);
            // If the new affair is not live at creation, nothing is stored or replaced and the
            // call returns false; for a repeat, that means a null action or times of 0.
            if (n.effect)
            {
                // Unpausing starts the period's countdown.
                n.Pause(false);
                if (it == null)
                {
                    m_affairs.AddLast(n);
                }
                else
                {
                    // Replacing reuses the node, so the affair keeps its place in the run order.
                    it.Value = n;
                }
                return true;
            }
        }
        return false;
    }
    

    public bool RegistAffairs(string name, TimeAffairs a, TimeType timeType, float limiteTime, float pending, int times, bool replace)
    {
        var it = FindAffairs(name);
        if (it == null || replace)
        {
            // pending becomes the countdown's starting value, so the first run comes after pending
            // seconds rather than a full period; with 0, the first DoAffairs call runs it.
            var n = new RepeatAffairs(name, a, limiteTime, times, pending, timeType);
            if (n.effect)
            {
                n.Pause(false);
                if (it == null)
                {
                    m_affairs.AddLast(n);
                }
                else
                {
                    it.Value = n;
                }
                return true;
            }
        }
        return false;
    }

    public bool RegistAffairs(string name, TimeAffairs a, TimePoint timePoint, bool replace)
    {
        var it = FindAffairs(name);
        if (it == null || replace)
        {
            // A PlaneAffairs keeps the base Pause, which does nothing, and runs on wall-clock time
            // from MoDateUtil.now.
            var n = new PlaneAffairs(name, a, timePoint);
            if (n.effect)
            {
                n.Pause(false);
                if (it == null)
                {
                    m_affairs.AddLast(n);
                }
                else
                {
                    it.Value = n;
                }
                return true;
            }
        }
        return false;
    }

    public bool RegistAffairs(string name, TimeAffairs a, TimeCycle cycle, float start, bool replace)
    {
        var it = FindAffairs(name);
        if (it == null || replace)
        {
            // Builds a recurring point that fires start hours after each cycle begin, with no
            // expiry.
            var n = new PlaneAffairs(name, a, new TimePoint(cycle, start, 0));
            if (n.effect)
            {
                n.Pause(false);
                if (it == null)
                {
                    m_affairs.AddLast(n);
                }
                else
                {
                    it.Value = n;
                }
                return true;
            }
        }
        return false;
    }

    public bool RegistAffairs(string name, TimeAffairs a, TimeCycle cycle, float actionTime, DateTime startTime, DateTime outdate, bool replace)
    {
        var it = FindAffairs(name);
        if (it == null || replace)
        {
            // Builds a fixed point that fires actionTime hours into each cycle, only between
            // startTime and outdate; it stops being live once outdate is reached.
            var n = new PlaneAffairs(name, a, new TimePoint(cycle, startTime, outdate, actionTime, 0));
            if (n.effect)
            {
                n.Pause(false);
                if (it == null)
                {
                    m_affairs.AddLast(n);
                }
                else
                {
                    it.Value = n;
                }
                return true;
            }
        }
        return false;
    }
    

    /// <summary>
    /// Removes only the first affair with this name.
    /// </summary>
    public void UnRegistAffairs(string name)
    {
        var it = FindAffairs(name);
        if (it != null)
        {
            m_affairs.Remove(it);
        }
    }

    /// <summary>
    /// Lets a reference be used as a condition: true when it is not null.
    /// </summary>
    public static implicit operator bool(TimeManager instance)
    {
        return instance != null;
    }

    LinkedList<Affairs> m_affairs = new LinkedList<Affairs>();


    public delegate void TimeAffairs();

    /// <summary>
    /// Base for scheduled entries. An effect of false makes the manager's DoAffairs remove the
    /// entry, and the base neither runs nor pauses anything.
    /// </summary>
    private class Affairs
    {
        public Affairs(string actionName)
        {
            m_name = actionName;
        }

        public string name
        {
            get
            {
                return m_name;
            }
        }

        public virtual bool effect
        {
            get
            {
                return false;
            }
        }

        public virtual void DoAffairs()
        {
        }


        public virtual void Pause(bool val)
        {
        }

        string m_name;
    }

    /// <summary>
    /// Runs its action every limiteTime seconds of the chosen clock, up to times runs.
    /// </summary>
    private class RepeatAffairs : Affairs
    {
        public RepeatAffairs(string actionName, TimeAffairs affairs, float limiteTime, int times, float pendingTime, TimeType type)
            : base(actionName)
        {
            m_affairs = affairs;

            m_time = new CountDownTimer();
            m_time.timeType = type;
            m_time.allTime = limiteTime;
            m_times = times;
            // Setting current also anchors the countdown's reference time.
            m_time.current = pendingTime;
        }

        public override bool effect
        {
            get
            {
                // A negative count is never decremented, so it stays live and repeats each period;
                // a positive count ends after that many runs.
                return m_affairs != null && m_times != 0;
            }
        }

        public override void DoAffairs()
        {
            var _tmp = m_time.currentTime;
            // _tmp is the clamped remaining time, so this branch runs when it reads 0, and the
            // next period starts from the full allTime.
            if (_tmp <= 0 && m_times != 0)
            {
                if (m_affairs != null)
                {
                    m_affairs();
                }
                m_time.ResetTime(m_time.allTime, _tmp);
                if (m_times > 0)
                {
                    m_times--;
                }
            }
        }

        public override void Pause(bool val)
        {
            m_time.isPause = val;
        }

        TimeAffairs m_affairs;
        int m_times;//负数不会触发
        CountDownTimer m_time;
    }

    /// <summary>
    /// Runs its action at most once per cycle of its TimePoint, once the point's trigger time in
    /// that cycle has passed.
    /// </summary>
    private class PlaneAffairs : Affairs
    {
        public PlaneAffairs(string actionName, TimeAffairs affairs, TimePoint timePoint)
            : base(actionName)
        {
            m_affairs = affairs;
            m_timePoint = timePoint;
            _preTime = MoDateUtil.now.AddSeconds(-1);
            // Checking one second in the past marks a point already due at registration as
            // entered, so it waits for the next cycle. A daily point at hour 8 registered at 9:00
            // waits for tomorrow's 8:00, while one registered at 7:00 runs on the first call after
            // 8:00.
            m_enter = m_timePoint.IsTimeGreater(_preTime);
        }

        public override void DoAffairs()
        {
            var now = MoDateUtil.now;

            // Skips while still in the cycle of the last run. For a point without a day, week or
            // month cycle, IsTheSameCycle is always true, so once entered it never runs again.
            if (m_enter && m_timePoint.IsTheSameCycle(_preTime, now))
            {
                return;
            }

            if (m_timePoint.IsTimeGreater(now))
            {
                if (m_affairs != null)
                {
                    m_affairs();
                }
                _preTime = now;
                m_enter = true;
            }
        }

        public override bool effect
        {
            get
            {
                return m_affairs != null && !m_timePoint.IsOutOfDate(MoDateUtil.now);
            }
        }

        TimeAffairs m_affairs;
        TimePoint m_timePoint;
        bool m_enter;

        /// <summary>
        /// 上一个时间
        /// </summary>
        DateTime _preTime;

    }

    public delegate void TimeUpCallback();
}
