/*
 * Second-based time helpers. Durations are split into hours, minutes and seconds and formatted as
 * text, and dates are built as offsets from 2009-01-01. A server clock is also kept:
 * StoreServerTime records the server's seconds-since-2009 value together with the local
 * whole-second realtime, and CurrentServerTime, RuningTime and GetTimeSince2009InSecond add the
 * local seconds elapsed since that mark. GetWeek and GetTodayPassSeconds build on that clock.
 * Until StoreServerTime has been called, the server time is 0, which corresponds to 2009-01-01.
 */
using System;

public class TimeUtils
{
    static uint m_ElapseTime;
    static float m_ElapseTimeInfloat;
    /// <summary>
    /// 计算服务器剩余时间
    /// </summary>
    /// <param name="vServerTime">服务器时间</param>
    /// <param name="vMarkTime">计时开始标记(本地)</param>
    /// <returns></returns>
    public static uint RemainTime(uint vServerTime, uint vMarkTime)
    {
        // Counts whole seconds elapsed locally since vMarkTime and clamps the result at 0 once
        // that exceeds the server-provided duration. Example: duration 60 with 15 s elapsed gives
        // 45.
        m_ElapseTime = RealtimeSinceStartup - vMarkTime;
        if (m_ElapseTime > vServerTime)
            return 0;
        return vServerTime - m_ElapseTime;
    }

    public static float RemainTimeInFloat(float vServerTime, float vMarkTime)
    {
        // Same calculation as RemainTime, but with fractional seconds taken directly from Unity's
        // realtime clock.
        m_ElapseTimeInfloat = UnityEngine.Time.realtimeSinceStartup - vMarkTime;
        if (m_ElapseTimeInfloat > vServerTime)
            return 0;
        return vServerTime - m_ElapseTimeInfloat;
    }

    public static uint RealtimeSinceStartup
    {
        get
        {
            // Floors to whole seconds, so every mark and difference built on this value has
            // one-second resolution.
            return (uint)UnityEngine.Mathf.Floor(UnityEngine.Time.realtimeSinceStartup);
        }
    }

    private static DateTime m_baseDate = new DateTime(2009, 1, 1);

    private static uint oneDay = 86400;
    private static uint oneHour = 3600;
    private static uint oneMinus = 60;

    /// <summary>
    /// 多少天
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static uint GetDays(uint time)
    {
        return time / oneDay;
    }

    /// <summary>
    /// 多少小时
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static uint GetHours(uint time)
    {
        // Hours are not wrapped at a day: 90000 seconds gives 25.
        return time / oneHour;
    }

    /// <summary>
    /// 多少分钟
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static uint GetMinutes(uint time)
    {
        // Minutes within the current hour; for example 3725 gives 3725 % 3600 = 125, and 125 / 60
        // = 2.
        return (time % oneDay) % oneHour / oneMinus;
    }

    /// <summary>
    /// 多少秒
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static uint GetSeconds(uint time)
    {
        // oneDay*oneHour is a multiple of 60, so this yields time % 60, the seconds within the
        // current minute; for example 3725 gives 5.
        return (time % (oneDay * oneHour)) % oneMinus;
    }

    /// <summary>
    /// 返回字符串格式的时间
    /// </summary>
    /// <param name="time"></param>
    public static string GetTimeToString(uint time)
    {
        uint hour = GetHours(time);
        // Because hours come from GetHours, 90061 seconds is formatted as "25:01:01".
        string strHour = hour == 0 ? "00" : (hour < 10 ? "0" + hour : hour.ToString());
        uint minutes = GetMinutes(time);
        string strMinutes = minutes == 0 ? "00" : (minutes < 10 ? "0" + minutes : minutes.ToString());
        uint seconds = GetSeconds(time);
        string strSeconds = seconds == 0 ? "00" : (seconds < 10 ? "0" + seconds : seconds.ToString());
        return strHour + ":" + strMinutes + ":" + strSeconds;
    }

    /// <summary>
    /// 返回字符串格式的时间, HH:MM
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static string GetTimeToHoursMinutes(uint seconds)
    {
        uint hours = TimeUtils.GetHours(seconds);
        string strHours = hours == 0 ? "00" : ((hours < 10) ? "0" + hours : hours.ToString());
        uint minutes = TimeUtils.GetMinutes(seconds);
        string strMinutes = minutes == 0 ? "00" : ((minutes < 10) ? "0" + minutes : minutes.ToString());
        return strHours + ":" + strMinutes;
    }

    /// <summary>
    /// 返回字符串格式的时间, MM:SS
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static string GetTimeToMinutesSeconds(uint seconds)
    {
        uint minutes = TimeUtils.GetMinutes(seconds);
        string strMinutes = minutes == 0 ? "00" : ((minutes < 10) ? "0" + minutes : minutes.ToString());
        uint second = TimeUtils.GetSeconds(seconds);
        string strSeconds = second == 0 ? "00" : ((second < 10) ? "0" + second : second.ToString());
        return strMinutes + ":" + strSeconds;
    }

    

    /// <summary>
    /// 星期
    /// </summary>
    public static uint GetWeek
    {
        get
        {
            // GetTimeSince2009InSecond returns seconds since 0001-01-01, so multiplying by 10^7
            // rebuilds the ticks of the current server date, and the weekday is read from that
            // date, with 0 meaning Sunday.
            DateTime date = new DateTime((long)(GetTimeSince2009InSecond() * Math.Pow(10, 7)));

            uint week = (uint)Convert.ToInt32(date.DayOfWeek.ToString("d"));
            return week;
        }
    }

    /// <summary>
    /// 今天已经过了的时间
    /// </summary>
    public static uint GetTodayPassSeconds
    {
        get 
        {
            long time = GetTimeSince2009InSecond();
            // The count starts at midnight of 0001-01-01, so taking it modulo 86400 gives the
            // seconds elapsed since midnight on the server clock's current day.
            return (uint)(time % (long)oneDay);
        }
    }

    /// <summary>
    /// 1970年至今的秒数
    /// </summary>
    public static uint TimeSince1970
    {
        get 
        {
            DateTime time1970 = new DateTime(1970, 1, 1);
            TimeSpan timeSpan = DateTime.UtcNow - time1970;
            // Summing the TimeSpan parts gives whole seconds since 1970 in UTC; any fraction of a
            // second is dropped.
            uint sec = (uint)(timeSpan.Seconds + timeSpan.Minutes * 60 + timeSpan.Hours * 3600 + timeSpan.Days * 86400);
            return sec;
        }
    }

    /// <summary>
    /// 2009年至今的秒数
    /// </summary>
    public static ulong TimeSince2009
    {
        get
        {
            DateTime time1970 = new DateTime(2009, 1, 1);
            // Uses the local clock, not UTC and not the stored server time.
            TimeSpan timeSpan = DateTime.Now - time1970;
            ulong sec = (ulong)(timeSpan.Seconds + timeSpan.Minutes * 60 + timeSpan.Hours * 3600 + timeSpan.Days * 86400);
            return sec;
        }
    }

    /// <summary>
    /// 以2009为基础的现在的时间
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    /// <param name="hour"></param>
    /// <param name="min"></param>
    /// <returns></returns>
    public static string GetNowTime(out uint year, out uint month, out uint day, out uint hour, out uint min)
    {
        DateTime time = new DateTime(2009, 1, 1);
        // Formats the local clock's seconds since 2009 through GetTimeSince2009, which also splits
        // the date into the out parameters.
        return GetTimeSince2009((uint)((DateTime.Now - time).TotalSeconds), out year, out month, out day, out hour, out min);
    }

    public static string GetNowTime()
    {
        DateTime time = new DateTime(2009, 1, 1);
        return GetTimeSince2009((uint)((DateTime.Now - time).TotalSeconds));
    }

    /// <summary>
    /// 现在的时间的多少秒之前的时间
    /// </summary>
    public static uint TimeSpanToNowWithSceond(uint time)
    {
        DateTime time1970 = new DateTime(2009, 1, 1);
        TimeSpan timeSpan = DateTime.Now - time1970;
        uint sec = (uint)timeSpan.TotalSeconds;
        // Subtracts the given seconds from the local seconds-since-2009 count.
        return sec - time;
    }

    /// <summary>
    /// 从2009年开始转换到现在的年月日时分
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    /// <param name="hour"></param>
    /// <param name="min"></param>
    /// <returns></returns>
    public static string GetTimeSince2009(uint second, out uint year, out uint month, out uint day, out uint hour, out uint min)
    {
        DateTime dataTime = new DateTime(2009, 1, 1);
        // Example: 90000 seconds gives 2009-01-02 01:00, formatted as "2009-01-02-01:00".
        dataTime = dataTime.AddSeconds(second);
        year = (uint)dataTime.Year;
        month = (uint)dataTime.Month;
        day = (uint)dataTime.Day;
        hour = (uint)dataTime.Hour;
        min = (uint)dataTime.Minute;
        return dataTime.ToString("yyyy-MM-dd-HH:mm");
    }

    /// <summary>
    /// 作list的时间解析
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
    public static string GetTimeSince2009(uint second)
    {
        DateTime dataTime = new DateTime(2009, 1, 1);
        dataTime = dataTime.AddSeconds(second);
        return dataTime.ToString("yyyy-MM-dd-HH:mm");
    }

    /// <summary>
    /// 由秒获取剩余时间
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
    public static string GetTimeFormat(uint second)
    {
        uint hour = GetHours(second);
        uint minutes = GetMinutes(second);
        uint seconds = GetSeconds(second);
        // Zero parts are left out, so 3605 gives "1时5秒" and 0 gives an empty string.
        return (hour == 0 ? string.Empty : hour + "时") + (minutes == 0 ? string.Empty : minutes + "分") + (seconds == 0 ? string.Empty : seconds + "秒");
    }



    //-------服务器时间--------
    /// <summary>
    /// 服务器时间，时间:s
    /// </summary>
    public static uint m_ServerTime = 0;
    /// <summary>
    /// 上一次的服务器时间，时间:s
    /// </summary>
    public static uint m_LastLoginTime = 0;

    /// <summary>
    /// The local realtime second at which m_ServerTime was stored; each server-clock read adds the
    /// time elapsed since this mark.
    /// </summary>
    static uint m_MarkTime = 0;

    /// <summary>
    /// 存储当前服务器时间
    /// </summary>
    /// <param name="vServerTime"></param>
    public static void StoreServerTime(uint vServerTime)
    {
        // The previously stored server time is kept in m_LastLoginTime before it is replaced.
        m_LastLoginTime = m_ServerTime;
        m_ServerTime = vServerTime;
        m_MarkTime = RealtimeSinceStartup;
    }

    /// <summary>
    /// 注意当前为服务器时间
    /// </summary>
    /// <returns></returns>
    public static long GetTimeSince2009InSecond()
    {
        DateTime dataTime = new DateTime(2009, 1, 1);
        // The server's seconds-since-2009 plus the local seconds since the mark, added to the 2009
        // base date; the tick count divided by 10^7 then gives seconds since 0001-01-01.
        dataTime = dataTime.AddSeconds(m_ServerTime + (RealtimeSinceStartup - m_MarkTime));
        double tick = dataTime.Ticks;
        double tickDaty = Math.Pow(10, 7);
        double val = tick / tickDaty;
        return (long)val;
    }

    /// <summary>
    /// 当前的服务器时间
    /// </summary>
    public static uint CurrentServerTime
    {
        // Example: stored 1000 at local second 50 and read at local second 80 gives 1030.
        get { return m_ServerTime + (RealtimeSinceStartup - m_MarkTime); }
    }

    /// <summary>
    /// 已经过去的时间
    /// </summary>
    /// <param name="s">记录的秒</param>
    /// <returns></returns>
    public static uint RuningTime(uint s)
    {
        // Adds the local seconds elapsed since the last StoreServerTime call to the recorded value
        // s.
        uint time = s + (RealtimeSinceStartup - m_MarkTime);
        return time;
    }
}
