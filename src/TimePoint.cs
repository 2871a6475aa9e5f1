/*
 * Describes a trigger time as a number of hours after the begin of a day, week or month cycle, or
 * after a start time when there is no such cycle, optionally limited to a fixed window. The first
 * constructor anchors on the current cycle and never expires; the second takes an explicit window
 * and expires at its end. PlaneAffairs in TimeManager uses IsTimeGreater to see whether the
 * trigger has passed, IsTheSameCycle to allow one run per cycle, and IsOutOfDate to drop the
 * entry.
 */
using System;

/// <summary>
/// 周期
/// </summary>
public struct TimePoint
{
    public TimePoint(TimeCycle cycle, float t, int offset)
    {
        _cycle = cycle;
        fixTime = false;
        var now = MoDateUtil.now;
        // Falls back to the system clock when MoDateUtil.now has no value yet.
        if (now == default(DateTime))
        {
            now = DateTime.Now;
        }
        switch (_cycle)
        {
            case TimeCycle.day:
                _startTime = MoDateUtil.TheDayBegin(now, offset);
                break;

            case TimeCycle.week:
                _startTime = MoDateUtil.TheWeekBegin(now, offset);
                break;

            case TimeCycle.month:
                _startTime = MoDateUtil.TheMonthBegin(now, offset);
                break;

            default:
                // For other cycles, the trigger counts from construction time.
                _startTime = now;
                break;
        }
        // _outdate equals _startTime here, but fixTime is false, so it never acts as an expiry.
        _outdate = _startTime;

        _time = t;
        _offset = offset;
    }

    public TimePoint(TimeCycle cycle, DateTime dt, DateTime outdate, float t, int offset)
    {
        _cycle = cycle;
        _startTime = dt;
        _outdate = outdate;
        fixTime = true;
        _time = t;
        _offset = offset;
    }

    /// <summary>
    /// 是过期
    /// </summary>
    public bool IsOutOfDate(DateTime dt)
    {
        // Only a fixed point can expire, at or after _outdate; any other cycle value never does.
        switch (_cycle)
        {
            case TimeCycle.day:
            case TimeCycle.week:
            case TimeCycle.month:
                return fixTime && dt.CompareTo(_outdate) >= 0;

            case TimeCycle.none:
                // A one-off point expires only once a fixed outdate is reached, so it stays live
                // when its trigger time comes due.
                return fixTime && dt.CompareTo(_outdate) >= 0;

            default:
                return false;

        }
    }

    /// <summary>
    /// 是否相同周期
    /// </summary>
    public bool IsTheSameCycle(DateTime timeOne, DateTime timeTwo)
    {
        switch (_cycle)
        {
            case TimeCycle.day:
                {
                    var _dBegOne = MoDateUtil.TheDayBegin(timeOne, _offset);
                    var _dBegTwo = MoDateUtil.TheDayBegin(timeTwo, _offset);
                    return _dBegOne.CompareTo(_dBegTwo) == 0;
                }

            case TimeCycle.week:
                {
                    var _wBegOne = MoDateUtil.TheWeekBegin(timeOne, _offset);
                    var _wBegTwo = MoDateUtil.TheWeekBegin(timeTwo, _offset);
                    return _wBegOne.CompareTo(_wBegTwo) == 0;
                }

            case TimeCycle.month:
                {
                    var _mBegOne = MoDateUtil.TheMonthBegin(timeOne, _offset);
                    var _mBegTwo = MoDateUtil.TheMonthBegin(timeTwo, _offset);
                    return _mBegOne.CompareTo(_mBegTwo) == 0;
                }

            default:
                // Cycles other than day, week and month count as one endless cycle.
                return true;

        }
    }

    /// <summary>
    /// 判断该节点的时间是当前时间
    /// </summary>
    /// <returns></returns>
    public bool IsTimeGreater(DateTime time)
    {
        DateTime _addTime;

        switch (_cycle)
        {
            case TimeCycle.day:
                {
                    var _cTime = MoDateUtil.TheDayBegin(time, _offset);
                    // The trigger is _time hours after the begin of the cycle containing time; a
                    // day cycle with _time 8 triggers from 08:00 of that day.
                    _addTime = _cTime.AddHours(_time);
                    if (fixTime)
                    {
                        // A fixed point also requires time to lie inside [_startTime, _outdate];
                        // the last term means time >= trigger.
                        return (time.CompareTo(_startTime) >= 0) && (time.CompareTo(_outdate) <= 0) && !(time.CompareTo(_addTime) < 0);
                    }
                    else
                    {
                        return (time.CompareTo(_addTime) >= 0);
                    }
                }

            case TimeCycle.month:
                {
                    var _cTime = MoDateUtil.TheMonthBegin(time, _offset);
                    _addTime = _cTime.AddHours(_time);
                    if (fixTime)
                    {
                        return (time.CompareTo(_startTime) >= 0) && (time.CompareTo(_outdate) <= 0) && !(time.CompareTo(_addTime) < 0);
                    }
                    else
                    {
                        return (time.CompareTo(_addTime) >= 0);
                    }
                }

            case TimeCycle.week:
                {
                    var _cTime = MoDateUtil.TheWeekBegin(time, _offset);
                    _addTime = _cTime.AddHours(_time);
                    if (fixTime)
                    {
                        return (time.CompareTo(_startTime) >= 0) && (time.CompareTo(_outdate) <= 0) && !(time.CompareTo(_addTime) < 0);
                    }
                    else
                    {
                        return (time.CompareTo(_addTime) >= 0);
                    }
                }

            default:
                // Without a cycle, the trigger is a single moment: _startTime plus _time hours.
                _addTime = _startTime.AddHours(_time);
                return (time.CompareTo(_addTime) >= 0);
        }
    }

    TimeCycle _cycle;
    bool fixTime;
    DateTime _startTime;
    DateTime _outdate;
    float _time;
    int _offset;
}
