/*
 * Static date helpers centred on worldTime, which is read from DataManager's remote clock and
 * exposed under many property names. The other members are pure calculations on DateTime values:
 * work days, period starts shifted by an offset, min/max/clamp and range tests. The settle-time
 * properties combine worldTime with a configured minute count.
 */
using UnityEngine;
using System;

public class MoDateUtil {
	public const long MillisecondsPerDay = 86400000L;
	public const long MillisecondsPerWeek = 604800000L;

	#region 世界时间
	public static DateTime worldTime { //世界时间在服务器只作为一个参考标准，各个客户端根据自己本地设置的时区来转换到自己想要显示的时区。
		get {
			return DataManager.Instance.remote.now;
		}
	}
	#endregion 世界时间
	public static DateTime ServerNow { get { return worldTime; } }
	public static DateTime DateTimeNow { get { return worldTime; } }
	public static DateTime Now { get { return worldTime; } }
	public static DateTime now { get { return worldTime; } }
	public static DateTime DateNow { get { return worldTime; } }
	public static DateTime dateNow { get { return worldTime; } }
	public static DateTime Today { get { return worldTime.Date; } }
	public static DateTime today { get { return worldTime; } }
	public static DateTime ServerTime { get { return worldTime; } }
	public static DateTime SeverNow { get { return worldTime; } }
	public static DateTime ServerTimeNow { get { return worldTime; } }
	public static DateTime ServerClock { get { return worldTime; } }
	public static DateTime NowTime { get { return worldTime; } }
	public static DateTime CurTime { get { return worldTime; } }
	public static DateTime curTime { get { return worldTime; } }
	public static DateTime CurrentTime { get { return worldTime; } }
	public static DateTime getZoneCurrentTime() { return worldTime; }
	public static DateTime GetSerTime() { return worldTime; }
	/// <summary>
	/// Milliseconds since the Unix epoch for the world time, taken through JDateTime.utcNow.
	/// </summary>
	public static long CurrentTimeMillis { get { return JDateTime.utcNow.millisecond; } }
	public static DateTime BASE_TIME { get { return worldTime; } }
	public static DateTime baseDate { get { return worldTime; } }
	public static DateTime JudgementTime { get { return worldTime; } }
	public static long ServerTimeDefault { get { return CurrentTimeMillis; } }
	public static DateTime _mCurServTimestamp { get { return worldTime; } }
	// The start of Unix time, in the local time that dates are shown in.
	public static DateTime Epoch { get { return JDateTime.s1970.localDateTime; } }

	/// <summary>
	/// Weekend days move forward to Monday, and the time of day is kept.
	/// </summary>
	public static DateTime NextWorkDay(DateTime dateTime) {
		switch (dateTime.DayOfWeek) {
		case DayOfWeek.Sunday:
				dateTime = dateTime.AddDays(1);
			break;
		case DayOfWeek.Saturday:
			dateTime = dateTime.AddDays(2);
			break;
		}

		return dateTime;
	}

	/// <summary>
	/// Weekend days move back to Friday.
	/// </summary>
	public static DateTime LastWorkDay(DateTime dateTime) {
		switch (dateTime.DayOfWeek) {
		case DayOfWeek.Sunday:
			return dateTime.AddDays(-2);
		case DayOfWeek.Saturday:
			return dateTime.AddDays(-1);
		default:
			return dateTime;
		}
	}

	/// <summary>
	/// Both ends are moved to a work day, and two days are subtracted for each weekend crossed; the
	/// start day itself is not counted. For example, Friday to the next Monday gives days 3, weeks
	/// (3+5-1)/7=1, result 1.
	/// </summary>
	public static int GetWorkDays(DateTime startTime, DateTime endTime)
	{
		DateTime lastStart = LastWorkDay(startTime);
		DateTime lastEnd = LastWorkDay(endTime);
		
		int days = (int)(lastEnd.Date - lastStart.Date).TotalDays;
		int weeks = (days + (int)lastStart.DayOfWeek - (int)lastEnd.DayOfWeek) / 7;
		return days - (weeks << 1);
	}
	
	public static int GetWorkDays(DateTime endTime)
	{
		// Counts from a fixed start date.
		return GetWorkDays(new DateTime(2014, 9, 1), endTime);
	}
	
	/// <summary>
	/// For example, 18:00 leaves 21600 seconds until midnight.
	/// </summary>
	public static float TheRestSecondsInDay(DateTime d)
	{
		DateTime start = d.Date;
		DateTime end = start.AddDays(1);
		return (float)end.Subtract(d).TotalSeconds;
	}

	/// <summary>
	/// A month starts off seconds after the 1st. If d is earlier than this month's start, the
	/// previous month's start is returned; with off 3600, the 1st at 00:30 gives last month's 1st
	/// at 01:00.
	/// </summary>
	public static DateTime TheMonthBegin(DateTime d, int off)
	{
		DateTime start = new DateTime(d.Year, d.Month, 1);
		var result = start.AddSeconds(off);
		if (d.CompareTo(result) < 0)
			result = result.AddMonths(-1);
		return result;
	}

	public static DateTime TheWeekBegin(DateTime d, int off)
	{
		DateTime start = d.Date;
		// DayOfWeek counts Sunday as 0, so weeks begin on Sunday plus off.
		var result = start.AddDays(- (int)d.DayOfWeek).AddSeconds(off);
		if (d.CompareTo(result) < 0)
			result = result.AddDays(-7);
		return result;
	}

	public static DateTime TheDayBegin(DateTime d, int off)
	{
		// With off 14400, 03:00 falls before today's 04:00 start, so yesterday's 04:00 is
		// returned.
		var result = d.Date.AddSeconds(off);
		if (d.CompareTo(result) < 0)
			result = result.AddDays(-1);
		return result;
	}

	public static DateTime MaxDateTime(DateTime d, params DateTime[] dts)
	{
		DateTime iMax = d;
		for (int i=0; i<dts.Length; ++i)
		{
			if (dts[i].CompareTo(iMax) > 0)
				iMax = dts[i];
		}
		return iMax;
	}

	public static DateTime MinDateTime(DateTime d, params DateTime[] dts)
	{
		DateTime iMin = d;
		for (int i=0; i<dts.Length; ++i)
		{
			if (dts[i].CompareTo(iMin) < 0)
				iMin = dts[i];
		}
		return iMin;
	}

	public static bool IsTimeContinued(DateTime b1, DateTime e1, DateTime b2, DateTime e2)
	{
		// This is an overlap test. Because an end is tested against the other range's inclusive
		// start, ranges that only touch, such as [1,2) and [2,3), also count.
		return IsTimeInRange(b1, b2, e2) ||
		IsTimeInRange(e1, b2, e2) ||
		IsTimeInRange(b2, b1, e1) ||
		IsTimeInRange(e2, b1, e1);
	}
	
	public static DateTime Clamp(DateTime d, DateTime min, DateTime max)
	{
		DateTime result = d;
		if (result.CompareTo(min) < 0)
			result = min;
		else if (result.CompareTo(max) > 0)
			result = max;
		return result;
	}

	public static TimeSpan GetTimeSpan(string str)
	{
		string[] times = str.Split(':');
		// Expects "h:m:s", such as "01:30:00". Fewer than three parts throw
		// IndexOutOfRangeException, and non-numbers throw FormatException.
		return new TimeSpan(int.Parse(times[0]), int.Parse(times[1]), int.Parse(times[2]));
	}

	public static bool IsTimeInRange(DateTime time, DateTime min, DateTime max)
	{
		DateTime lower;
		DateTime upper;

		if (min.CompareTo(max) < 0)
		{
			lower = min;
			upper = max;
		}
		else
		{
			lower = max;
			upper = min;
		}

		// The bounds may come in either order. The lower bound is inclusive and the upper
		// exclusive, so equal bounds never match.
		return time.CompareTo(lower) >= 0 && time.CompareTo(upper) < 0;
	}

	public static DateTime NextSettleTime
	{
		get
		{
			int off = MainToolkit.ConstInteger(25); //当天结算时间（分钟）
			DateTime tHome = worldTime;
			// Today's midnight plus the configured minutes moves to tomorrow only once it is
			// strictly past, so exactly at settle time it returns now.
			DateTime end = tHome.Date.AddMinutes(off);
			if (end.CompareTo(tHome) < 0)
				end = end.AddDays(1);
			return end;
		}
	}
	
	public static TimeSpan TSSettleBeginTime
	{
		get
		{
			int off = MainToolkit.ConstInteger(25); //当天结算时间（分钟）
			DateTime tHome = worldTime;
			DateTime end = tHome.Date.AddMinutes(off);
			if (end.CompareTo(tHome) < 0)
				end = end.AddDays(1);
			
			// The result is zero or negative: the time left until the next settle, negated.
			return tHome - end;
		}
	}
	
	public static int GetCurWeekIdx()
	{
		DateTime t1 = worldTime;
		DateTime t2 = new DateTime(2014,9,1);
		TimeSpan t = t1 - t2;
		int week = t.Days / 7 % 4;
		int day = t.Days % 7;  
		int i = 0;
		if(t2.DayOfWeek != DayOfWeek.Sunday)
		{  
			// i is the number of days from the start date's weekday to the following Sunday. Once
			// the day within the week passes it, the index advances, so the result cycles through
			// 1 to 4.
			i = 7 - (int)(t2.DayOfWeek);  
		}  
		if(day>i){  
			week = (week+1) % 4;  
		}
		return week + 1;
	}

	public static bool IsUpdateData(DateTime timetag)
	{
		// Data stamped strictly earlier than the world time counts as needing an update.
		if(timetag < worldTime)
			return true;
		return false;
	}
}
