using System;
using System.Globalization;
using expression.fundation.tools;

/// <summary>
/// The time functions that task and activity conditions call (time, timeOf, servDate). A time is
/// the Unix milliseconds of the server's clock, as the "now" data's jmillies field gives it.
/// </summary>
public static class TimeFunctions
{
    static readonly string[] Formats = { TaskDataProvider.DefaultTime, TaskDataProvider.DefaultDate,
        TaskDataProvider.DefaultAfternoon, TaskDataProvider.DefaultHour };

    /// <summary>
    /// time() is now; time(text) reads text in one of TaskDataProvider's formats (a time of day
    /// alone is today's); time(text, format) reads it in that format; a number is already a time.
    /// </summary>
    public static object ParseTime(object[] args)
    {
        if (args.Length == 0 || args[0] == null) { return JDateTime.Now.millisecond; }
        if (!(args[0] is string)) { return ToMillis(args[0]); }
        string[] formats = args.Length > 1 && args[1] != null ? new string[] { args[1].ToString() } : Formats;
        DateTime time = DateTime.ParseExact(((string)args[0]).Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        JDateTime jtime = new JDateTime();
        jtime.localDateTime = time;
        return jtime.millisecond;
    }

    /// <summary>
    /// timeOf(time, field): a field of a time, named or numbered as TimeData.TimeField, or else a
    /// date format.
    /// </summary>
    public static object GetTimeField(object[] args)
    {
        DateTime time = new JDateTime(ToMillis(args[0])).localDateTime;
        return new TimeData("timeOf", time).GetData(Convert.ToString(args[1], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// servDate(days): the start of the day that lies days days after the server's opening day.
    /// </summary>
    public static object GetServDate(object[] args)
    {
        DateTime open = new JDateTime(ToMillis(TaskDataProvider.Instance.getVarValue("R39"))).localDateTime;
        int days;
        Numberic.getInt(args[0], out days);
        JDateTime jtime = new JDateTime();
        jtime.localDateTime = open.Date.AddDays(days);
        return jtime.millisecond;
    }

    static long ToMillis(object value)
    {
        if (value is string)
        {
            return (long)ParseTime(new object[] { value });
        }
        Numberic number = new Numberic();
        return number.tryNumberic(value) ? number.getLong() : 0L;
    }
}
