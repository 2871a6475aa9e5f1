/*
 * Describes a time window as a start hour and a length in hours, placed inside each day, week or
 * month cycle or inside a fixed pair of dates. It can be shifted by an offset in hours and bounded
 * by overall start and end dates. It is built from a JSON token or plain values, and every
 * constructor normalises the hours with FixOffsetHours. Callers ask whether a moment is inside the
 * window, whether the range has expired, and which window is current or next via
 * HasFirstTimeRange; cycle begins come from MoDateUtil.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// 时间段
/// </summary>
public struct TimeRange
{
    public TimeRange(JToken token)
        : this()
    {
        offset = 0f;
        // The cycle is read by enum name; Enum.Parse throws if the name matches no TimeCycle
        // member.
        cycle = (TimeCycle)(int)Enum.Parse(typeof(TimeCycle), token.Value<string>("cycle"));
        bool result1 = DateTime.TryParse(token.Value<string>("start"), out _start);
        bool result2 = DateTime.TryParse(token.Value<string>("end"), out _end);
        // The range counts as fixed if either date parses; the missing side is opened to
        // DateTime.MinValue or MaxValue.
        fixTime = result1 || result2;

        if (fixTime)
        {
            if (!result1)
            {
                _start = DateTime.MinValue;
            }

            if (!result2)
            {
                _end = DateTime.MaxValue;
            }
        }
        // The JSON offset key is the start hour within the cycle, not the offset field; delay is
        // the window length in hours.
        _preProcessTime = token.Value<float>("offset");
        _duration = token.Value<float>("delay");

        FixOffsetHours();
    }

    public TimeRange(float offset, JToken token)
        : this()
    {
        // Here offset is the shift applied to cycle begins; it is multiplied by 3600 when passed
        // to MoDateUtil.
        this.offset = offset;
        cycle = (TimeCycle)(int)Enum.Parse(typeof(TimeCycle), token.Value<string>("cycle"));

        bool result1 = DateTime.TryParse(token.Value<string>("start"), out _start);
        bool result2 = DateTime.TryParse(token.Value<string>("end"), out _end);
        fixTime = result1 || result2;

        if (fixTime)
        {
            if (!result1)
            {
                _start = DateTime.MinValue;
            }

            if (!result2)
            {
                _end = DateTime.MaxValue;
            }
        }
        _preProcessTime = token.Value<float>("offset");
        _duration = token.Value<float>("delay");

        FixOffsetHours();
    }

    public TimeRange(float _os, DateTime _st, DateTime _ed, float _pt, float _dur, TimeCycle _ct)
    {
        offset = _os;
        cycle = _ct;
        _start = _st;
        _end = _ed;
        // The bounds make the range fixed only when start is strictly before end.
        fixTime = _start.CompareTo(_end) < 0;
        _preProcessTime = _pt;
        _duration = _dur;

        FixOffsetHours();
    }

    /// <summary>
    /// Keeps the window inside one cycle: the start hour is capped at the cycle length and the
    /// length at what remains. A negative length means the window runs to the end of the cycle.
    /// </summary>
    private void FixOffsetHours()
    {
        switch (cycle)
        {
            case TimeCycle.day:
                this._preProcessTime = Mathf.Min(this._preProcessTime, 24);
                if (this._duration < 0)
                {
                    // Day example: start hour 20 with a length of either -1 or 10 gives 4 hours,
                    // ending at the day's 24th hour.
                    this._duration = 24 - this._preProcessTime;
                }
                else
                {
                    this._duration = Mathf.Min(24 - this._preProcessTime, this._duration);
                }
                break;

            case TimeCycle.week:
                this._preProcessTime = Mathf.Min(this._preProcessTime, 7 * 24);
                if (this._duration < 0)
                {
                    this._duration = 7 * 24 + 10 - this._preProcessTime;
                }
                else
                {
                    this._duration = Mathf.Min(7 * 24 + 10 - this._preProcessTime, this._duration);
                }
                break;

            case TimeCycle.month:
                this._preProcessTime = Mathf.Min(this._preProcessTime, 31 * 24);
                if (this._duration < 0)
                {
                    this._duration = 31 * 24 - this._preProcessTime;
                }
                else
                {
                    this._duration = Mathf.Min(31 * 24 - this._preProcessTime, this._duration);
                }
                break;

            default:
                // A fixed range without a cycle clamps the start hour into its total span. A
                // length of 0 or less is kept, and is later read as running to _end.
                if (fixTime)
                {
                    var limite = (float)(this.end - this.start).TotalHours;
                    this._preProcessTime = Mathf.Clamp(this._preProcessTime, 0, limite);
                    if (this._duration > 0)
                    {
                        // For example, a 48-hour span with start hour 50 and length 10 becomes
                        // start 48 and length 0.
                        this._duration = Mathf.Min(this._duration, limite - this._preProcessTime);
                    }
                }
                break;
        }
    }

    public TimeCycle Cycle
    {
        get
        {
            return cycle;
        }
    }

    /// <summary>
    /// 无限时间
    /// </summary>
    public bool IsInfinite
    {
        get
        {
            // A fixed range is infinite only when both bounds are open; otherwise only the
            // infinite cycle is.
            if (fixTime)
            {
                return _start == DateTime.MinValue && _end == DateTime.MaxValue;
            }
            else
            {
                return cycle == TimeCycle.infinite;
            }
        }
    }

    public bool IsFixTime
    {
        get
        {
            return fixTime;
        }
    }

    // Under the names callers use: the bounds of the whole range, whether it never ends, whether
    // it repeats in periods, its description.
    public DateTime time { get { return start; } }
    public DateTime startTime { get { return start; } }
    public DateTime dueTime { get { return start; } }
    public DateTime endTime { get { return end; } }
    public DateTime maxRange { get { return end; } }
    public DateTime hideTime { get { return end; } }
    public DateTime newStartTime { get { return end; } }
    public bool anytime { get { return IsInfinite; } }
    public bool hasLast { get { return !IsFixTime; } }
    public bool multiMode { get { return !IsFixTime; } }
    public string naturalDescription { get { return text; } }

    public DateTime start
    {
        get
        {
            return _start;
        }
    }

    public DateTime end
    {
        get
        {
            return _end;
        }
    }

    /// <summary>
    /// 修饰上下限的时间范围修正
    /// </summary>    
    void HasCycleTimeCritical(DateTime now, int offset, out DateTime startTime, out DateTime outdateTime)
    {
        // Fixed ranges anchor on MoDateUtil.MaxDateTime of now and _start, so a range that has not
        // opened yet yields its first cycle instead of the current one.
        var temp = fixTime ? MoDateUtil.MaxDateTime(now, new[] { _start }) : now;
        // The offset field is in hours; the parameter named offset shadows it and counts whole
        // cycles to move forward.
        var _secondOffset = (int)(this.offset * 3600);
        switch (cycle)
        {
            case TimeCycle.day:
                {
                    startTime = MoDateUtil.TheDayBegin(temp, _secondOffset);
                    if (offset != 0)
                    {
                        startTime = startTime.AddDays(offset);
                    }
                    // The end bound is one full cycle after the begin.
                    outdateTime = startTime.AddDays(1);
                }
                break;

            case TimeCycle.week:
                {
                    startTime = MoDateUtil.TheWeekBegin(temp, _secondOffset);
                    if (offset != 0)
                    {
                        startTime = startTime.AddDays(offset * 7);
                    }
                    outdateTime = startTime.AddDays(7);
                }
                break;

            case TimeCycle.month:
                {
                    startTime = MoDateUtil.TheMonthBegin(temp, _secondOffset);
                    if (offset != 0)
                    {
                        startTime = startTime.AddMonths(offset);
                    }
                    outdateTime = startTime.AddMonths(1);
                }
                break;

            default:
                {
                    // Without a cycle, the whole fixed range is the bound.
                    startTime = _start;
                    outdateTime = _end;
                }
                break;
        }
    }

    /// <summary>
    /// 修饰上下限的时间范围修正[修正修饰上下限之后对region邊界的修正]
    /// </summary>
    void FixCycleTimeCritical(int offset, ref DateTime startTime, ref DateTime outdateTime)
    {
        // Shifts both ends by offset whole cycles; other cycle values are left as they are.
        switch (cycle)
        {
            case TimeCycle.day:
                {
                    if (offset != 0)
                    {
                        startTime = startTime.AddDays(offset);
                        outdateTime = outdateTime.AddDays(offset);
                    }
                }
                break;

            case TimeCycle.week:
                {
                    if (offset != 0)
                    {
                        startTime = startTime.AddDays(offset * 7);
                        outdateTime = outdateTime.AddDays(offset * 7);
                    }
                }
                break;

            case TimeCycle.month:
                {
                    if (offset != 0)
                    {
                        startTime = startTime.AddMonths(offset);
                        outdateTime = outdateTime.AddMonths(offset);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 活动周期
    /// </summary>
    /// <param name="now"></param>
    /// <param name="st"></param>
    /// <param name="ed"></param>
    /// <returns></returns>    
    public bool HasFirstTimeRange(DateTime now, out DateTime st, out DateTime ed)
    {
        st = now;
        ed = now;

        // On false, st and ed stay equal to now.
        if ((cycle == TimeCycle.infinite) || this.IsOutOfDate(now))
        {
            return false;
        }

        if (cycle == TimeCycle.none)
        {
            if (fixTime)
            {
                // A fixed one-off window starts _preProcessTime hours after _start and lasts
                // _duration hours, or runs to _end when _duration is 0 or less.
                st = this._start.AddHours(_preProcessTime);
                ed = (_duration > 0 ? st.AddHours(_duration) : this._end);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            DateTime startTime, outdateTime;

            this.HasCycleTimeCritical(now, 0, out startTime, out outdateTime);
            // The window is clamped inside the cycle found by HasCycleTimeCritical.
            st = MoDateUtil.Clamp(startTime.AddHours(_preProcessTime), startTime, outdateTime);
            ed = MoDateUtil.Clamp(startTime.AddHours(_preProcessTime + _duration), startTime, outdateTime);
            // A window that is already over moves one cycle on. For a day cycle with start hour 8,
            // length 4 and now 13:00, today's 08:00-12:00 is past, so tomorrow's 08:00-12:00 is
            // returned.
            if (now.CompareTo(ed) >= 0)
            {
                FixCycleTimeCritical(1, ref st, ref ed);
            }

            if (this.fixTime)
            {
                // Clamping to the overall bounds can empty the window, in which case false is
                // returned.
                st = MoDateUtil.Clamp(st, _start, _end);
                ed = MoDateUtil.Clamp(ed, _start, _end);
                return st.CompareTo(ed) < 0;
            }
            return true;

        }
    }

    /// <summary>
    /// 时间是否在范围内
    /// </summary>
    public bool IsTimeInRange(DateTime time)
    {
        if (cycle == TimeCycle.infinite)
        {
            return true;
        }
        // Outside the overall bounds nothing is in range, whatever the cycle.
        if (fixTime)
        {
            if (!MoDateUtil.IsTimeInRange(time, this._start, this._end))
            {
                return false;
            }
        }
        DateTime startTime;
        var _offset = (int)(this.offset * 3600);
        switch (cycle)
        {
            case TimeCycle.day:
                {
                    startTime = MoDateUtil.TheDayBegin(time, _offset);
                }
                // The window is taken in the cycle that contains time itself, so only that cycle's
                // start hour and length count.
                return MoDateUtil.IsTimeInRange(time, startTime.AddHours(this._preProcessTime), startTime.AddHours((double)(this._preProcessTime + this._duration)));

            case TimeCycle.week:
                {
                    startTime = MoDateUtil.TheWeekBegin(time, _offset);
                }
                return MoDateUtil.IsTimeInRange(time, startTime.AddHours(this._preProcessTime), startTime.AddHours((double)(this._preProcessTime + this._duration)));

            case TimeCycle.month:
                {
                    startTime = MoDateUtil.TheMonthBegin(time, _offset);
                }
                return MoDateUtil.IsTimeInRange(time, startTime.AddHours(this._preProcessTime), startTime.AddHours((double)(this._preProcessTime + this._duration)));

            default:
                if (fixTime)
                {
                    startTime = this._start.AddHours(this._preProcessTime);
                    var _end = (_duration <= 0 ? this._end : startTime.AddHours(_duration));
                    return MoDateUtil.IsTimeInRange(time, startTime, _end);
                }
                else
                {
                    // Reached only when fixTime is false, so a non-fixed range without a cycle is
                    // never in range.
                    return fixTime;
                }
        }
    }

    /// <summary>
    /// 时间是否过期
    /// </summary>
    public bool IsOutOfDate(DateTime time)
    {
        if (cycle == TimeCycle.infinite)
        {
            return false;
        }
        // A range without a cycle is out of date at once unless it is fixed; a fixed one expires
        // only strictly after _end.
        if (cycle == TimeCycle.none)
        {
            return !fixTime || time.CompareTo(_end) > 0;
        }

        return fixTime && time.CompareTo(_end) > 0;
    }

    /// <summary>
    /// True when the window covers a whole cycle from its begin; for a range without a cycle, that
    /// means start hour 0 and a negative length.
    /// </summary>
    public bool IsFullCycleTime
    {
        get
        {
            switch (cycle)
            {
                case TimeCycle.day:
                    return _preProcessTime == 0 && _duration >= 24;

                case TimeCycle.month:
                    return (_preProcessTime == 0 && _duration >= 31 * 24)
                        || _duration < 0;

                case TimeCycle.week:
                    return (_preProcessTime == 0 && _duration >= 7 * 24)
                        || _duration < 0;

                default:
                    return _preProcessTime == 0 && _duration < 0;
            }
        }
    }

    /// <summary>
    /// 周期时间是否过期
    /// </summary>
    public bool IsOutOfCycleDate(DateTime time)
    {
        if (cycle == TimeCycle.infinite)
        {
            return false;
        }
        if (cycle == TimeCycle.none)
        {
            return !fixTime || time.CompareTo(_end) > 0;
        }
        else
        {
            var _offset = (int)(this.offset * 3600);
            DateTime startTime;
            switch (cycle)
            {
                case TimeCycle.day:
                    startTime = MoDateUtil.TheDayBegin(time, _offset);
                    break;

                case TimeCycle.week:
                    startTime = MoDateUtil.TheWeekBegin(time, _offset);
                    break;

                case TimeCycle.month:
                    startTime = MoDateUtil.TheMonthBegin(time, _offset);
                    break;

                default:
                    startTime = this._start;
                    break;

            }

            // Compares against the end of this cycle's window. For a day cycle with start hour 8
            // and length 4, 13:00 is past 12:00, so the result is true.
            startTime = startTime.AddHours(_preProcessTime + _duration);
            return time.CompareTo(startTime) > 0;
        }

    }

    /// <summary>
    /// Debug text: the start hour plus offset and the length are converted to seconds for
    /// Strings.FormatTime, a negative length is shown as -, and fixed bounds are appended.
    /// </summary>
    public string text
    {
        get
        {
            string str = string.Empty;
            DateTime _st, _ed;
            var _hasTimeRange = this.HasFirstTimeRange(JDateTime.now.Date, out _st, out _ed);
            str += string.Format(" offset:{0} delay:{1} cycle:{2}",
                Strings.FormatTime((float)(3600 * (this._preProcessTime + this.offset))),
                (this._duration >= 0 ? Strings.FormatTime((float)(this._duration * 3600)) : "-"),
                this.cycle);

            if (this.fixTime)
            {
                str += string.Format(" in[{0} -> {1}]", _start.ToString("yyyy-MM-dd HH:mm:ss"), _end.ToString("yyyy-MM-dd HH:mm:ss"));

            }
            return str;

        }
    }

    /// <summary>
    /// Shift of cycle begins, in hours.
    /// </summary>
    float offset;
    TimeCycle cycle;
    bool fixTime;
    DateTime _start;
    DateTime _end;
    /// <summary>
    /// Start of the window, in hours after the cycle begin.
    /// </summary>
    float _preProcessTime;
    /// <summary>
    /// Window length in hours; zero or negative values take the meanings set by FixOffsetHours.
    /// </summary>
    float _duration;
}
