/*
 * Keeps an app clock, appTime, seeded from a millisecond timestamp and advanced every frame, and
 * converts between DateTime values and millisecond timestamps counted from a 1970 epoch in local
 * time. The formatting helpers turn timestamps into year-month-day text and remaining time into
 * days and hours.
 */
using UnityEngine;
using System;

namespace NetEngine
{
    public class DateTimeUtils : MonoBehaviour
    {
        public static DateTimeUtils instance;

        /// <summary>
        /// Static, so the static helpers and the instance getters read the same clock; until
        /// initDefaultDateTime runs it starts from DateTime's default value.
        /// </summary>
        public static DateTime appTime;

        void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Unscaled delta keeps the clock running even when Time.timeScale is zero.
            float deltaTime = Time.unscaledDeltaTime;
            appTime = appTime.AddSeconds(deltaTime);
        }

        public static void initDefaultDateTime(long appStartLongMillis)
        {
            // The format string yields the literal text 1970-01-01 00:00:00, which ToLocalTime
            // treats as UTC. Integer division drops the milliseconds, so 1500 ms seeds only 1
            // second.
            appTime = DateTime.Parse(DateTime.Now.ToString("1970-01-01 00:00:00")).AddSeconds(appStartLongMillis/1000).ToLocalTime();
        }

        public DateTime getCurrentDateTime()
        {
            return appTime;
        }

        public long getCurrentDateTimeLong()
        {
            return ConvertDataTime_To_Long(appTime);
        }

        //获得时间  To  年月日
        public static string GetOneTimeString(string _time)
        {
            long l = long.Parse(_time);
            DateTime dt_1970 = DateTime.Parse(DateTime.Now.ToString("1970-01-01 00:00:00")).AddSeconds(l / 1000).ToLocalTime();
            return "" + dt_1970.Year + "年" + dt_1970.Month + "月" + dt_1970.Day + "日";
        }

        //DateTime To long
        public static long ConvertDataTime_To_Long(DateTime dt)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = dt.Subtract(dtStart);
            long timeStamp = toNow.Ticks;
            // Ticks are 100 ns, so cutting the last four digits divides by 10000 to give
            // milliseconds: 15000000 ticks becomes 1500.
            timeStamp = long.Parse(timeStamp.ToString().Substring(0, timeStamp.ToString().Length - 4));
            return timeStamp;
        }

        //long  To DateTime
        public static DateTime ConvertLong_To_DateTime(long d)
        {
            DateTime dt_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending four zeros multiplies by 10000, turning milliseconds back into ticks.
            long lTime = long.Parse(d + "0000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dt_1970.Add(toNow);
        }

        // 根据Unity Update（）开始时之前的时间，计算this时间与 beforeDateTime时间差了多少秒
        public int CompareDateTimeDifferSeconds(DateTime beforeDateTime)
        {
            TimeSpan difference = appTime - beforeDateTime.ToLocalTime();
            return (int)difference.TotalSeconds;
        }

        //功能函数-剩余时间(秒)
        public static long DistanceEndTime(string s_endTime)
        {
            long i_endTime = long.Parse(s_endTime);
            TimeSpan span = ConvertLong_To_DateTime(i_endTime) - appTime;
            // Negative once appTime passes the end time; the fraction of a second is truncated.
            return (int)span.TotalSeconds;
        }

        //功能函数-剩余时间(秒) To  天小时
        public static string DistanceEndTime_To_String0(string s_endTime)
        {
            long distanceSecond = DistanceEndTime(s_endTime);
            // Example: 90061 seconds gives 1天1小时, with the remaining minutes and seconds dropped.
            return "" + distanceSecond / 86400 + "天" + distanceSecond % 86400 / 3600 + "小时";
        }
    }
}
