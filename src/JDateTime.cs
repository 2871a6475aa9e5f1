/*
 * Wraps a DateTime held in UTC and converts it to and from milliseconds since the Unix epoch and
 * to local time. The now getters build values from MoDateUtil.worldTime or the device clock, both
 * stored as UTC, while the instance getters convert back to local time for display and for the
 * implicit DateTime conversion. Every same-valued alias routes through millisecond or
 * localDateTime, so changing those two changes all of them.
 */
using UnityEngine;
using System;

public struct JDateTime {
	/// <summary>
	/// This is the only state. millisecond reads its raw ticks whatever its Kind, so it must hold
	/// UTC for the epoch values to be right.
	/// </summary>
	private System.DateTime _innerTime;

	#region 构造函数
	public JDateTime(System.DateTime dateTime) {
		this._innerTime = dateTime;
	}

	public JDateTime(long utcMilliseconds) {
		// 62135596800000 is the millisecond count from DateTime's year-1 origin to the Unix epoch,
		// so 0 gives the epoch and 1000 gives one second after it.
		this._innerTime = new System.DateTime((utcMilliseconds + 62135596800000L) * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
	}
	#endregion 构造函数
	
	#region 静态属性
	/// <summary>
	/// 获取世界时间
	/// </summary>
	/// <value>世界时间.</value>
	public static JDateTime utcNow {
		get {
			JDateTime jDateTime = new JDateTime {
				_innerTime = MoDateUtil.worldTime.ToUniversalTime()
			};
			return jDateTime;
		}
	}

	/// <summary>
	/// 获取本地时间
	/// </summary>
	public static JDateTime localNow {
		get {
			// Reads the device clock, not the world time, and stores it as UTC like every other
			// value.
			JDateTime jDateTime = new JDateTime {
				_innerTime = System.DateTime.Now.ToUniversalTime()
			};
			return jDateTime;
		}
	}
	// Now (the world time) and the epoch under the names callers use.
	public static JDateTime Now { get { return utcNow; } }
	public static JDateTime now { get { return utcNow; } }
	public static JDateTime instance { get { return utcNow; } }
	public static JDateTime current { get { return utcNow; } }
	public static JDateTime timeSync { get { return utcNow; } }
	public static JDateTime s1970 { get { return new JDateTime(0L); } }
	#endregion 静态属性
	
	#region 实例属性
	/// <summary>
	/// 获取或设置UTC时间
	/// </summary>
	/// <value>UTC时间</value>
	public System.DateTime utcDateTime {
		get {
			return this._innerTime;
		}
		set {
			this._innerTime = value;
		}
	}

	/// <summary>
	/// 获取或设置本地时间
	/// </summary>
	/// <value>本地时间</value>
	public System.DateTime localDateTime {
		get {
			// ToLocalTime treats a stored value of Unspecified kind as UTC.
			return this._innerTime.ToLocalTime();
		}
		set {
			this._innerTime = value.ToUniversalTime();
		}
	}

	public long millisecond {
		get {
			return this._innerTime.Ticks / TimeSpan.TicksPerMillisecond - 62135596800000L;
		}
		set {
			this._innerTime = new System.DateTime((value + 62135596800000L) * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
		}
	}
	public System.DateTime localTime { get { return localDateTime; } }
	public System.DateTime localDate { get { return localDateTime; } }
	public System.DateTime time { get { return localDateTime; } }
	public System.DateTime currentTime { get { return localDateTime; } }
	public System.DateTime dt { get { return localDateTime; } }
	public System.DateTime Date { get { return localDateTime.Date; } }
	public long milliseconds { get { return millisecond; } }
	public long ticks { get { return millisecond; } }
	public long nowTicks { get { return millisecond; } }
	public long Timestamp { get { return millisecond; } }
	public System.DateTime Value { get { return localDateTime; } }
	public long TotalMiliSeconds { get { return millisecond; } }
	public long msTimestamp { get { return millisecond; } }
	// Where a plain date is wanted, the time is the local one.
	public static implicit operator System.DateTime(JDateTime t) { return t.localDateTime; }
	/// <summary>
	/// Counts ticks from DateTime's year-1 origin, not from the Unix epoch, so it differs from
	/// millisecond by the epoch offset and by its unit.
	/// </summary>
	public TimeSpan originTimeSpan { get { return new TimeSpan(_innerTime.Ticks); } }
	#endregion 实例属性

	#region 覆盖基类的方法
	public override string ToString() {
		return this.localDateTime.ToString();
	}
	#endregion 覆盖基类的方法

	#region 工具方法
	/// <summary>
	/// Uses the same epoch as the millisecond constructor but the result has Local kind; for
	/// example, 0 gives the epoch in the device time zone.
	/// </summary>
	public static System.DateTime MillisecondsToLocalTime(long milliseconds)
	{
		DateTime roadMapStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		DateTime curDateTime = roadMapStartTime.AddMilliseconds(milliseconds);
		curDateTime = curDateTime.ToLocalTime();
		return curDateTime;
	}
	#endregion 工具方法
}
