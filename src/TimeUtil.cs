/*
 * Counts the whole days from the fixed start in d1 to the current local time, giving a day index
 * for daily resets.
 */
using System;
using UnityEngine;

public class TimeUtil
{
    public TimeUtil()
    {
    }

    /// <summary>
    /// 相距天数
    /// </summary>
    public static int GetTimeSpanDays()
    {
        DateTime d1 = new DateTime(1970, 1, 1);
        DateTime d2 = DateTime.Now;
        TimeSpan d1Ticks = new TimeSpan(d1.Ticks);
        TimeSpan d2Ticks = new TimeSpan(d2.Ticks);
        TimeSpan toNow = d2Ticks.Subtract(d1Ticks);
        // TotalDays is fractional and the cast truncates, so 19000.6 becomes 19000; the count
        // steps up at local midnight.
        return (int)toNow.TotalDays;
    }
}
