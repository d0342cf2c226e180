/*
 * Keeps a client-side estimate of the server clock and turns millisecond timestamps into local
 * calendar boundaries, countdowns, reset checks and display strings. A server value is stored
 * together with the device time at which it was assigned, and ServerTime adds the device time
 * elapsed since then. Most of the day, week and reset helpers take "now" from that estimate.
 * Timestamps are milliseconds since EpochTime, and ConvertUTCDateTime and ConvertDateTimeToUTC map
 * them to and from local DateTime values, so day and week starts fall on local midnight and
 * Monday. Tick accumulates frame time and _beginTime measures wall-clock time since construction,
 * both separate from the server estimate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    public class SystemTimeManager
    { 
        /// <summary>
        /// The Unix epoch expressed in the device's current zone, and all millisecond timestamps in
        /// this class count from it. Being static readonly, it is computed once, so the zone offset
        /// in force when the type initialises applies to every later conversion.
        /// </summary>
        public static readonly DateTime EpochTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        public const string ZeroTime = "00:00:00";
        public const string ZeroRefreshTime = "00:00:03";
        public const long MaxDaysPerMonth = 31;
        public const long SecondsPerMinute = 60;
        public const long MinutesPerHour = 60;
        public const long HoursPerDay = 24;
        public const long DaysPerWeek = 7;
        public const long MilliSecondsPerWeek = 604800000;
        public const long MilliSecondsPerDay = 86400000;
        public const long MilliSecondsPerHour = 3600000;
        public const long SecondsPerHour = 3600;
        public const long SecondsPerDay = 86400;
        public const long SecondsPerWeek = 604800;
        public const float MinutesPerSecond = 1.0f / SecondsPerMinute;
        public const float HoursPerMinute = 1.0f / MinutesPerHour;
        public const float DaysPerHour = 1.0f / HoursPerDay;
        public const float WeeksPerDay = 1.0f / DaysPerWeek;
        /// <summary>
        /// Precomputed float reciprocals (about 1/3600, 1/3600000, 1/86400 and 1/604800).
        /// GetRoughTime multiplies by them to rescale seconds instead of dividing.
        /// </summary>
        public const float HoursPerSecond = 0.0002777778f;
        public const float HoursPerMilliSecond = 2.7777781e-07f;
        public const float DaysPerSecond = 1.1574076e-05f;
        public const float WeeksPerSecond = 1.6534395e-06f;
        public const long MilliSecondsPerSecond = 1000;
        public const long MilliSecondsPerMinute = 60 * MilliSecondsPerSecond;
        public const long MicroSecondsPerSecond = 1000000;
        public const float SecondsPerMilliSecond = 1.0f / MilliSecondsPerSecond;
        public const float SecondsPerMicroSecond = 1.0000001e-06f;
        /// <summary>
        /// DateTime ticks are 100 ns, so there are 10^7 per second. SecondsPerTicks is the
        /// reciprocal used by GetSeconds and its siblings.
        /// </summary>
        public const long TicksPerSecond = 1000_0000;
        public const float SecondsPerTicks = 1.0000001e-07f; 
        public const long InvalidTime = int.MaxValue;
        /// <summary>
        /// Three days in seconds (259200), the same cap GetRoughTimeAgo uses by default.
        /// </summary>
        public const float MaxRoughTimeAgo = 3 * SecondsPerDay;
        /// <summary>
        /// Although it is built from MinutesPerHour, this is simply 60, and GetRoughTime compares
        /// it against a value in seconds.
        /// </summary>
        public const float MinRoughTimeAgo = 1 * MinutesPerHour;     // 小于n分钟用秒为单位

        /// <summary>
        /// Device time in epoch ms at the moment this instance was constructed.
        /// </summary>
        public long StartTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Estimated server clock in epoch ms. Setting it also records the device time, and reading
        /// adds the device time elapsed since then. For example, if it is set to 1,000,000 while
        /// the device reads 500 and read when the device reads 2,500, the result is 1,002,000.
        /// Changing the device clock between the set and the read shifts the result by the same
        /// amount.
        /// </summary>
        public long ServerTime
        {
            get
            {
                return _serverTime + ConvertDateTimeToUTC(DateTime.Now) - _clientTime;
            }
            set
            {
                _serverTime = value;
                ResetClientTime();
            }
        }

        /// <summary>
        /// Last server timestamp assigned. It is only meaningful together with _clientTime.
        /// </summary>
        private long _serverTime = InvalidTime;
        /// <summary>
        /// Device time, in epoch ms, at which _serverTime was last assigned.
        /// </summary>
        private long _clientTime;

        /// <summary>
        /// Wall-clock origin for GetSeconds, GetMilliSeconds and GetMicroSeconds.
        /// </summary>
        private DateTime _beginTime;
        /// <summary>
        /// Milliseconds accumulated by Tick, independent of the device clock.
        /// </summary>
        private long _currentRunTime;

        /// <summary>
        /// Both fields start from the same device reading, so until a server value is assigned
        /// ServerTime equals device time.
        /// </summary>
        public SystemTimeManager()
        {
            ResetTime();
            _clientTime = ConvertDateTimeToUTC(DateTime.Now);
            _serverTime = _clientTime;
            StartTime = _clientTime;
        }

        /// <summary>
        /// Each call truncates to whole milliseconds before adding, so 0.0167 s contributes 16 ms
        /// and the remainder is dropped.
        /// </summary>
        public void Tick(float deltaTimeInSecond)
        {
            _currentRunTime += (long)(deltaTimeInSecond * 1000);
        }


        private void ResetTime()
        {
            _serverTime = 0;
            _clientTime = 0;
            _beginTime = DateTime.Now;
            _currentRunTime = 0;
        }


        private void ResetClientTime()
        {
            _clientTime = ConvertDateTimeToUTC(DateTime.Now);
        }

        /// <summary>
        /// Sends a server-time request through the SDK message manager and hands it the callback
        /// unchanged.
        /// </summary>
        public static void SyncServerTime(Action action)
        {
            com.bribevex.SDK.MessageManager.Instance.SendServerTimeMsg(action);
        }

        public long GetCurrentRunTime()
        {
            return _currentRunTime;
        }

        /// <summary>
        /// Converts milliseconds to float seconds, so 2500 becomes 2.5.
        /// </summary>
        public float GetCurrentRunTimeBySeconds()
        {
            return _currentRunTime * SecondsPerMilliSecond;
        }

        public float GetSeconds()
        {
            // A 1.5 s gap is 15,000,000 ticks, and multiplying by 1e-7 gives 1.5.
            return (DateTime.Now.Ticks - _beginTime.Ticks) * SecondsPerTicks;
        }

        public long GetMilliSeconds()
        {
            return (long)((DateTime.Now.Ticks - _beginTime.Ticks) * SecondsPerTicks * 1000);
        }

        public long GetMicroSeconds()
        {
            return (long)((DateTime.Now.Ticks - _beginTime.Ticks) * SecondsPerTicks * 1000000);
        }

        /// <summary>
        /// Being static, it reads the shared instance's ServerTime rather than this one. A
        /// timestamp 90,000 ms in the past gives 90, and a timestamp ahead of the estimate gives a
        /// negative value.
        /// </summary>
        public static float GetTimeDistanceAfterTimestampBySeconds(long timeStamp)//获取距离此刻的时间戳过了多久 单位：s
        {
            return (ManagerMediator.SystemTimeManager.ServerTime - timeStamp) * SecondsPerMilliSecond;
        }

        public static long GetTimeStampBeforeGetServerTime()
        {
            // Uses the device clock only and returns whole seconds by integer division, so it
            // works before any server time has been assigned.
            return ConvertDateTimeToUTC(DateTime.Now) / MilliSecondsPerSecond;
        }

        public long GetStartTimeOfToday()
        {
            return GetStartTimeOfThisDay(ServerTime);
        }

        public long GetStartTimeOfThisDay(long utc)
        {
            // Converts to a local DateTime and subtracts the hour, minute, second and millisecond
            // to reach local midnight. For 13:45:30.250 that removes 49,530,250 ms.
            DateTime time = ConvertUTCDateTime(utc);
            utc -= time.Hour * SecondsPerHour * MilliSecondsPerSecond;
            utc -= time.Minute * SecondsPerMinute * MilliSecondsPerSecond;
            utc -= time.Second * MilliSecondsPerSecond;
            utc -= time.Millisecond;
            return utc;
        }

        public long GetStartTimeOfThisWeek(long utc)
        {
            DateTime time = ConvertUTCDateTime(utc);
            // GetDayOfWeek returns 1 for Monday and 7 for Sunday, so stepping back (day − 1) days
            // lands on Monday. A Sunday steps back six days.
            utc -= (GetDayOfWeek(utc) - 1) * SecondsPerDay * MilliSecondsPerSecond;
            utc -= time.Hour * SecondsPerHour * MilliSecondsPerSecond;
            utc -= time.Minute * SecondsPerMinute * MilliSecondsPerSecond;
            utc -= time.Second * MilliSecondsPerSecond;
            utc -= time.Millisecond;
            return utc;
        }

        public long GetStartTimeOfThisMonth(long utc)
        {
            DateTime time = ConvertUTCDateTime(utc);
            // Steps back Day − 1 whole days, so the 15th loses 14 days before the time of day is
            // stripped.
            utc -= (time.Day - 1) * SecondsPerDay * MilliSecondsPerSecond;
            utc -= time.Hour * SecondsPerHour * MilliSecondsPerSecond;
            utc -= time.Minute * SecondsPerMinute * MilliSecondsPerSecond;
            utc -= time.Second * MilliSecondsPerSecond;
            utc -= time.Millisecond;
            return utc;
        }

        public long GetStartTimeOfThisYear(long utc)
        {
            DateTime time = ConvertUTCDateTime(utc);
            // Steps back DayOfYear − 1 days, so any date in a year maps to local midnight of 1
            // January.
            utc -= (time.DayOfYear - 1) * SecondsPerDay * MilliSecondsPerSecond;
            utc -= time.Hour * SecondsPerHour * MilliSecondsPerSecond;
            utc -= time.Minute * SecondsPerMinute * MilliSecondsPerSecond;
            utc -= time.Second * MilliSecondsPerSecond;
            utc -= time.Millisecond;
            return utc;
        }

        public int CompareToDay(long left, long right, long delay = 0)
        {
            // Compares the local days containing each time. delay shifts both times before
            // bucketing, which moves the day boundary. With delay = −5 h, 03:00 becomes 22:00 of
            // the previous day, so the day effectively rolls over at 05:00.
            return GetStartTimeOfThisDay(left + delay).CompareTo(GetStartTimeOfThisDay(right + delay));
        }

        public int CompareToWeek(long left, long right, long delay = 0)
        {
            // Works the same way with Monday-based weeks. Two times compare equal when, after
            // shifting by delay, they fall between the same two Monday midnights.
            return GetStartTimeOfThisWeek(left + delay).CompareTo(GetStartTimeOfThisWeek(right + delay));
        }

        public int CompareToMonth(long left, long right, long delay = 0)
        {
            return GetStartTimeOfThisMonth(left + delay).CompareTo(GetStartTimeOfThisMonth(right + delay));
        }

        public int CompareToYear(long left, long right, long delay = 0)
        {
            return GetStartTimeOfThisYear(left + delay).CompareTo(GetStartTimeOfThisYear(right + delay));
        }

        public long GetTodayTargerTime(TimeSpan timeSpan)
        {
            // Only the Hours, Minutes and Seconds components are used, so a span's days and
            // milliseconds are ignored: "1.02:00:00" targets 02:00 today.
            return GetStartTimeOfThisDay(ServerTime) + timeSpan.Hours * SecondsPerHour * MilliSecondsPerSecond + timeSpan.Minutes * SecondsPerMinute * MilliSecondsPerSecond + timeSpan.Seconds * MilliSecondsPerSecond;
        }

        public long GetThisWeekTargerTime(int weekDay, TimeSpan timeSpan)
        {
            // weekDay follows GetDayOfWeek, from 1 for Monday to 7 for Sunday. A value of 8
            // reaches next Monday.
            return GetStartTimeOfThisWeek(ServerTime) + (weekDay - 1) * SecondsPerDay * MilliSecondsPerSecond + timeSpan.Hours * SecondsPerHour * MilliSecondsPerSecond + timeSpan.Minutes * SecondsPerMinute * MilliSecondsPerSecond + timeSpan.Seconds * MilliSecondsPerSecond;
        }

        public int GetCurrentTimeToTargerTime(string timeSpanStr)
        {
            // Returns −1 for null or empty input. Any other text goes through TimeSpan.Parse,
            // which throws on an unparsable format.
            if (!string.IsNullOrEmpty(timeSpanStr))
            {
                return GetCurrentTimeToTargerTime(TimeSpan.Parse(timeSpanStr));
            }
            return -1;
        }

        public int GetCurrentTimeToTargerTime(TimeSpan timeSpan)
        {
            // Gives seconds until the next occurrence of this time of day, adding one day if
            // today's has passed. With now at 23:00 and a target of 01:00, −22 h + 24 h gives 7200
            // s, and exactly now gives 0.
            long value = GetTodayTargerTime(timeSpan) - ServerTime;
            if (value < 0)
            {
                value += MilliSecondsPerDay;
            }
            return (int)(value * SecondsPerMilliSecond);
        }

        public int GetCurrentTimeToTargerTime(long targetTime)
        {
            // Gives seconds until an absolute timestamp, clamped to 0 once that time is reached.
            long value = targetTime - ServerTime;
            if (value < 0)
            {
                return 0;
            }
            return (int)(value * SecondsPerMilliSecond);
        }

        public long GetTargetTimeToCurrentTime(long targetTime)
        {
            // Gives milliseconds elapsed since targetTime, or 0 while it is still ahead.
            long value = ServerTime - targetTime;
            if (value >= 0)
            {
                return value;
            }
            return 0;
        }

        public long GetTargetTimeToCurrentTime(TimeSpan timeSpan1, TimeSpan timeSpan2)
        {
            long targetTime1 = GetTodayTargerTime(timeSpan1);
            long targetTime2 = GetTodayTargerTime(timeSpan2);
            // Both targets share today's start, so ServerTime cancels out. The result is timeSpan1
            // − timeSpan2 in ms, using the h/m/s parts only and clamped at 0.
            long value = targetTime1 - targetTime2;
            if (value >= 0)
            {
                return value;
            }
            return 0;
        }

        public long GetTargetTimeToCurrentTime(int weekDay, TimeSpan timeSpan)
        {
            // Unlike the other overloads of this name, this one returns seconds. A target already
            // passed this week is wrapped forward by one week.
            long value = MathUtils.SafeDivideLong((GetThisWeekTargerTime(weekDay, timeSpan) - ServerTime), MilliSecondsPerSecond);
            if (value >= 0)
            {
                return value;
            }
            return value + SecondsPerWeek;
        }

        public bool IsArriveTargerTime(int weekDay, TimeSpan timeSpan)
        {
            // True from the target instant until the following Monday midnight, when the target
            // moves into the new week.
            return GetThisWeekTargerTime(weekDay, timeSpan) - ServerTime <= 0;
        }

        public bool IsArriveTargerTime(TimeSpan timeSpan)
        {
            long targetTime = GetTodayTargerTime(timeSpan);
            // The target moves to the new day at local midnight, so this turns false again then.
            return ServerTime >= targetTime;
        }

        public bool IsArriveTargerTime(TimeSpan targetSpan, long assignTime)
        {
            long targetTime = GetTodayTargerTime(targetSpan);
            // Checks a supplied time instead of ServerTime, but the target day is still today
            // according to ServerTime.
            return assignTime >= targetTime;
        }

        public bool IsArriveSomeDayTargerTime(TimeSpan targetSpan, long assignTime, int days)
        {
            long targetTime = GetTodayTargerTime(targetSpan);
            // Moves today's target back by the given number of whole days. With days = 1, this
            // asks whether assignTime is at or after yesterday's target.
            return assignTime >= targetTime - days * MilliSecondsPerDay;
        }


        public long GetLastResetTime(string resetTimeOfDay)
        {
            TimeSpan timeSpan = TimeSpan.Parse(resetTimeOfDay);
            // Returns the most recent occurrence at or before now. With a 05:00 reset and now at
            // 03:00, today's 05:00 is still ahead, so yesterday's 05:00 is returned. Exactly at
            // 05:00, today's is returned.
            long theory = GetTodayTargerTime(timeSpan);
            if (theory > ServerTime)
            {
                theory -= MilliSecondsPerDay;
            }
            return theory;
        }

        public bool TryGetTodayResetTime(TimeSpan timeSpanOfDay, out long resetTime)
        {
            // The out value holds today's occurrence whether or not it has passed. The result
            // tells whether that occurrence is still in the future.
            resetTime = GetTodayTargerTime(timeSpanOfDay);
            return resetTime > ServerTime;
        }

        public long GetLastResetTime(TimeSpan timeSpanOfDay)
        {
            long theory = GetTodayTargerTime(timeSpanOfDay);
            if (theory > ServerTime)
            {
                theory -= MilliSecondsPerDay;
            }
            return theory;
        }

        public long GetLastResetTime(int weekDay, TimeSpan timeSpanOfDay)
        {
            // Weekly counterpart: returns this week's instant, or last week's if this week's is
            // still ahead.
            long theory = GetThisWeekTargerTime(weekDay, timeSpanOfDay);
            if (theory > ServerTime)
            {
                theory -= MilliSecondsPerWeek;
            }
            return theory;
        }

        public bool NeedReset(int weekDay, TimeSpan resetTimeSpan, long lastResetTime)
        {
            // True when the stored time is before the latest weekly reset instant, meaning a reset
            // has occurred since it. Equal values mean no reset is due.
            return lastResetTime < GetLastResetTime(weekDay, resetTimeSpan);
        }

        public bool NeedReset(TimeSpan resetTimeSpan, long lastResetTime)
        {
            return lastResetTime < GetLastResetTime(resetTimeSpan);
        }

        public bool IsInTimQuantumSystemTime(TimeSpan startTimeSpan, TimeSpan sndTimeSpan)
        {
            // The window is half-open, [start, end), on today's date. Equal bounds are always
            // false, and a start later than the end, such as a window crossing midnight, is logged
            // and rejected.
            if (startTimeSpan > sndTimeSpan)
            {
                LogManager.LogError("开始时间大于结束时间", startTimeSpan, sndTimeSpan);
                return false;
            }
            return IsArriveTargerTime(startTimeSpan) && !IsArriveTargerTime(sndTimeSpan);
        }

        public bool IsInTimQuantumSystemTime(string startTime, string endTime)
        {
            // TimeSpan.Parse throws on bad input before the range check is reached.
            TimeSpan a = TimeSpan.Parse(startTime);
            TimeSpan b = TimeSpan.Parse(endTime);
            if (a > b)
            {
                LogManager.LogError("开始时间大于结束时间", a, b);
                return false;
            }
            return IsArriveTargerTime(a) && !IsArriveTargerTime(b);
        }

        /// <summary>
        /// 计算剩余时间
        /// </summary>
        /// <param name="startTimeMilliseconds">开始时间</param>
        /// <param name="existTimeMinutes">存在的时间</param>
        /// <returns></returns>
        public int GetRemainTimeSeconds(long startTimeMilliseconds, int existTimeMinutes) 
        {
            // Reads the shared instance through ManagerMediator rather than this one, and a start
            // in the future counts as 0 elapsed. For 10 minutes started 90 s ago, the result is
            // 600 − 90 = 510.
            var source = ManagerMediator.SystemTimeManager.GetTargetTimeToCurrentTime(startTimeMilliseconds);
            float time = existTimeMinutes * 60 - source * SecondsPerMilliSecond;//时间单位和存在的时间单位一致
            return (int)Math.Max(0f, time);
        }

        public TimeSpan GetNearestTime(List<TimeSpan> timeSpans)
        {
            if (timeSpans == null)
            {
                return TimeSpan.MinValue;
            }
            // Finds the earliest time of day not yet reached today. If all have passed, it returns
            // the smallest value, which is tomorrow's first occurrence. Null gives
            // TimeSpan.MinValue and an empty list gives TimeSpan.MaxValue.
            TimeSpan minTimeSpan = TimeSpan.MaxValue;
            TimeSpan minPassedTimeSpan = TimeSpan.MaxValue;
            foreach (var timeSpan in timeSpans)
            {
                if (minPassedTimeSpan > timeSpan)
                {
                    minPassedTimeSpan = timeSpan;
                }
                if (!IsArriveTargerTime(timeSpan) && minTimeSpan > timeSpan)
                {
                    minTimeSpan = timeSpan;
                }
            }
            return minTimeSpan == TimeSpan.MaxValue ? minPassedTimeSpan : minTimeSpan;
        }

        public int GetCurrentTimeInSecondsToTargerTime(TimeSpan timeSpan)
        {
            long value = GetTodayTargerTime(timeSpan) - ServerTime;
            if (value < 0)
            {
                value += MilliSecondsPerDay;
            }
            // Integer division by 1000 in long arithmetic, so 1999 ms gives 1.
            return (int)(value / MilliSecondsPerSecond);
        }

        /// <summary>
        /// 返回1~7， 7为周日
        /// </summary>
        /// <param name="utc"></param>
        /// <returns></returns>
        public int GetDayOfWeek(long utc)
        {
            DateTime time = ConvertUTCDateTime(utc);
            // DayOfWeek numbers Sunday 0 and Monday 1, so only Sunday needs remapping, to 7.
            return time.DayOfWeek  == DayOfWeek.Sunday ? 7 : (int)time.DayOfWeek;
        }

        public int GetTodayOfWeek()
        {
            return GetDayOfWeek(ServerTime);
        }

        public int DaysInMonth(long utc)
        {
            DateTime time = ConvertUTCDateTime(utc);
            // Uses the local year and month of the timestamp, so any time in February 2024 gives
            // 29.
            return DateTime.DaysInMonth(time.Year, time.Month);
        }

        //计算时间差值 得到两个时间的时间差
        public int GetDaysBetween1And2(long firstT, long secondT)
        {
            var firstTime = GetStartTimeOfThisDay(firstT);

            // Both ends are snapped to local midnight first, so 23:59 and 00:01 the next day are
            // one day apart. The absolute value makes argument order irrelevant.
            return Math.Abs((int)MathUtils.SafeDivideLong(GetStartTimeOfThisDay(secondT) - firstTime, MilliSecondsPerDay));
        }

        public int GetDaysBetween1And2(long secondT)
        {
            long firstTime = GetStartTimeOfThisDay(ServerTime);
            // Same calculation, measured against today's start taken from ServerTime.
            return Math.Abs((int)MathUtils.SafeDivideLong(GetStartTimeOfThisDay(secondT) - firstTime, MilliSecondsPerDay));
        }

        public bool IsMaxSencondTime(long secondT)
        {
            long curentTime = GetStartTimeOfThisDay(ServerTime);
            long secondTime = GetStartTimeOfThisDay(secondT);
            // True when secondT falls on a local calendar day before today.
            return curentTime > secondTime;
        }

        public int BetweenDaysWithCurrent(long utc)
        {
            // Divides raw elapsed ms by a day, truncating toward zero, without aligning to
            // midnight. A time 36 h ago gives 1, and a time 36 h ahead gives −1.
            return (int)((ServerTime - utc) / MilliSecondsPerDay);
        }


        public string GetTimeByTimestamp(long timestamp)
        {
            return string.Empty;
        }

        public bool IsToday(long time)
        {
            return CompareToDay(time, ServerTime) == 0;
        }

        public bool IsYesterdayOrEarlier(long time)
        {
            return CompareToDay(time, ServerTime) < 0;
        }

        public bool IsTomorrowOrLater(long time)
        {
            return CompareToDay(time, ServerTime) > 0;
        }

        public static DateTime ConvertUTCDateTime(long utc)
        {
            // Inverse of ConvertDateTimeToUTC. The result is local time because EpochTime is.
            return EpochTime.AddMilliseconds(utc);
        }

        public static long ConvertDateTimeToUTC(DateTime time)
        {
            // The cast drops any fraction of a millisecond.
            return (long)(time - EpochTime).TotalMilliseconds;
        }


        public static string GetTimeHourMinuteSecondFormat(long seconds)
        {
            // Hours appear only from 3600 s up: 3725 gives "01:02:05" and 125 gives "02:05". More
            // than 99 hours prints more digits.
            if (seconds / SecondsPerHour > 0)
            {
                return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / SecondsPerHour,
                    seconds % SecondsPerHour / SecondsPerMinute,
                    seconds % SecondsPerHour % SecondsPerMinute);
            }
            return string.Format("{0:D2}:{1:D2}", seconds % SecondsPerHour / SecondsPerMinute,
                seconds % SecondsPerHour % SecondsPerMinute);
        }

        public static string GetTimeSecondFormat(long seconds)
        {
            return string.Format("{0:D2}秒", seconds);
        }


        public string GetTimeMinuteSecondFormat(long timestamp)
        {
            // Shows elapsed hours and minutes since timestamp, with hours uncapped, so 26 h 5 min
            // gives "26时05分". A future timestamp gives zeros.
            long tims = ServerTime - timestamp;

            if (tims < 0)
                return "00时00分";
            return string.Format("{0:D2}时{1:D2}分", (uint)(tims / MilliSecondsPerHour), (uint)((tims % MilliSecondsPerHour) / MilliSecondsPerMinute));
        }

        public static string GetTimeDayMinuteSecondFormat(long seconds)
        {
            // Leading zero units are omitted: 90061 gives "01天01时01分01秒", 3725 gives "01时02分05秒"
            // and 65 gives "01分05秒". The minute modulus uses SecondsPerMinute, which also equals
            // 60.
            if (seconds >= SecondsPerDay)
            {
                return string.Format("{0:D2}天{1:D2}时{2:D2}分{3:D2}秒", seconds / SecondsPerDay, (seconds / SecondsPerHour) % HoursPerDay, (seconds / SecondsPerMinute) % SecondsPerMinute, seconds % SecondsPerMinute);
            }
            else if (seconds >= SecondsPerHour)
            {
                return string.Format("{0:D2}时{1:D2}分{2:D2}秒", seconds / SecondsPerHour, (seconds / SecondsPerMinute) % SecondsPerMinute, seconds % SecondsPerMinute);
            }
            else if (seconds >= SecondsPerMinute)
            {
                return string.Format("{0:D2}分{1:D2}秒", seconds / SecondsPerMinute, seconds % SecondsPerMinute);
            }
            
            return string.Format("{0:D2}秒", seconds % SecondsPerMinute);
        }

        public static string GetDayHourMinuteSecondFormat(long seconds)
        {
            // Always shows all four units, so 59 gives "00天00时00分59秒".
            return string.Format("{0:D2}天{1:D2}时{2:D2}分{3:D2}秒", 
                seconds / SecondsPerDay, (seconds / SecondsPerHour) % HoursPerDay,
                (seconds / SecondsPerMinute) % SecondsPerMinute, seconds % SecondsPerMinute);
        }
        
        public static string GetTimeDayHourMinuteSecondFormat(long seconds)
        {
            // The day count is unpadded and followed by clock style, so 90061 gives "1天01:01:01".
            // Below an hour, only minutes and seconds remain, so 125 gives "02:05".
            if (seconds >= SecondsPerDay)
            {
                return string.Format("{0}天{1:D2}:{2:D2}:{3:D2}", seconds / SecondsPerDay, (seconds / SecondsPerHour) % HoursPerDay,
                    (seconds / SecondsPerMinute) % SecondsPerMinute, seconds % SecondsPerMinute);
            }
            else if (seconds >= SecondsPerHour)
            {
                return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / SecondsPerHour, (seconds / SecondsPerMinute) % SecondsPerMinute, seconds % SecondsPerMinute);
            }
            
            return string.Format("{0:D2}:{1:D2}", (seconds / SecondsPerMinute) % SecondsPerHour, seconds % SecondsPerMinute);
        }

        public static string GetTimeMonthDayFormat(long timestamp)
        {
            // Reads the local month and day of an epoch ms timestamp.
            DateTime time = ConvertUTCDateTime(timestamp);
            return string.Format("{0:D2}月{1:D2}日", time.Month, time.Day);
        }


        public static string GetTimeMonthDayHourMinuteFormat(long timestamp)
        {
            DateTime time = ConvertUTCDateTime(timestamp);
            return string.Format("{0:D2}-{1:D2} {2:D2}:{3:D2}", time.Month, time.Day, time.Hour, time.Minute);
        }

        public static string GetTimeMonthDayHourMinuteSecondFormat(long timestamp)
        {
            DateTime time = ConvertUTCDateTime(timestamp);
            return string.Format("{0:D2}-{1:D2} {2:D2}:{3:D2}:{4:D2}", time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        public static string GetTimeYearMonthDayHourMinuteSecondFormat(long timestamp)
        {
            DateTime time = ConvertUTCDateTime(timestamp);
            // The year is padded to four digits, and all fields are local time.
            return string.Format("{0:D4}年 {1:D2}月{2:D2}日{3:D2}时{4:D2}分{5:D2}秒", time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        public static string GetTimeHourMinuteSecondFormatByMillionSeconds(long timestamp)
        {
            // Takes an epoch ms timestamp and prints its local clock time, not a duration.
            DateTime time = ConvertUTCDateTime(timestamp);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hour, time.Minute, time.Second);
        }

        public static string GetTimeFormat(long seconds, string format)
        {
            if (seconds < 0)
                return string.Empty;
            // Adds the seconds to DateTime's zero value (1 January, year 1) and formats the
            // result. With "HH:mm:ss", 3725 gives "01:02:05", and a day or more spills into the
            // date fields rather than the hours. Negative input returns an empty string.
            var time = new DateTime().AddSeconds(seconds);
            return time.ToString(format);
        }
        

        public string GetRoughTime(float timeInSeconds, float minShowTime = int.MaxValue,//默认含义传入的timeInSeconds（单位s） 显示到s
         float maxShowTime = int.MaxValue //默认含义 传入的timeInSeconds（单位s）显示到周
        )
        {
            // Each bound applies only when it is not int.MaxValue. The largest unit the value
            // reaches is then chosen and the scaled value floored. For example, 5000 s is under a
            // day, and 5000 × HoursPerSecond ≈ 1.39 prints as "1" followed by the hour name.
            float seconds = MathUtils.IsEqual(maxShowTime, int.MaxValue) ? timeInSeconds : Math.Min(timeInSeconds, maxShowTime);
            seconds = MathUtils.IsEqual(minShowTime, int.MaxValue) ? seconds : Math.Max(seconds, minShowTime);
            TextDictType suffixType;
            // MinRoughTimeAgo is 60, so this branch covers values under one minute.
            if (seconds < MinRoughTimeAgo)
            {
                suffixType = TextDictType.SecondsName;
            }
            else if (seconds < SecondsPerHour)
            {
                suffixType = TextDictType.MinuteName;
                seconds *= MinutesPerSecond;
            }
            else if (seconds < SecondsPerDay)
            {
                suffixType = TextDictType.HourName;
                seconds *= HoursPerSecond;
            }
            else if (seconds < SecondsPerWeek)
            {
                suffixType = TextDictType.DayName;
                seconds *= DaysPerSecond;
            }
            else
            {
                suffixType = TextDictType.WeekName;
                seconds *= WeeksPerSecond;
            }
            return StringUtils.LinkText(Math.Floor(seconds).ToString(System.Globalization.CultureInfo.InvariantCulture),
                ManagerMediator.TextDict.GetString(suffixType));
        }

        public string GetRoughTimeAgo(float timeInSeconds, 
            float minShowTime = 1f * MinutesPerHour,//默认含义传入的timeInSeconds（单位s）小于1分钟 按1分钟显示
            float maxShowTime = 3f * SecondsPerDay)//默认含义 传入的timeInSeconds（单位s）大于3天 显示到前
        {
            // With the defaults, 30 s is raised to 60 and shows as 1 minute, and 5 days is capped
            // at 3 days. The rough text is then inserted into the TimeAgo template.
            return ManagerMediator.TextDict.GetString(TextDictType.TimeAgo, GetRoughTime(timeInSeconds, minShowTime, maxShowTime));
        }

        /// <summary>
        /// Scratch values for GetUniformedTimeString. Being static, they are shared by every call.
        /// </summary>
        private static int _temptimesec = 0;
        private static int _temptimemin = 0;
        private static int _temptimehour = 0;

        public static string GetUniformedTimeString(int mTime)
        {
            // Parts are not zero-padded, so 3725 gives "1:2:5" and 125 gives "2:5".
            _temptimesec = mTime % 60;
            _temptimemin = mTime / 60;
            _temptimehour = _temptimemin / 60;
            _temptimemin %= 60;

            if (_temptimehour > 0) 
            {
                return StringUtils.LinkText(_temptimehour.ToString(), ":", _temptimemin.ToString(), ":", _temptimesec.ToString());
            }
            return StringUtils.LinkText(_temptimemin.ToString(), ":", _temptimesec.ToString());
        }

        public static long GetSecendTimesByDays(int days) 
        {
            // The multiplication promotes days to long, so large counts do not wrap as int.
            return days * SecondsPerDay;
        }

        public long GetAfterTargetTime(long time)
        {
            // time is an offset in ms added to the current server estimate.
            return ServerTime + time;
        }

        public int GetServerKaiFuDays()
        {
            int count = 0;
            return count;
        }

        /// 获取当前秒级时间戳
        public long GetTimeStamp()
        {
            // Uses the device UTC clock, not ServerTime. Convert.ToInt64 rounds to the nearest
            // second rather than truncating.
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds);
        }

        /// 获取指定秒级时间戳
        public long GetSpecifiedTimeStamp(int year, int month, int day, int hour, int minute, int second)
        {
            // The components are local wall-clock values. Their Unspecified kind makes
            // ToUniversalTime treat them as local before the UTC epoch is subtracted, and
            // out-of-range components make the constructor throw.
            DateTime dt = new DateTime(year, month, day, hour, minute, second);
            TimeSpan toNow = dt.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(toNow.TotalSeconds);
        }
        public long GetTodaySpecifiedTimeStamp(TimeSpan span) //  ms
        {
            // Gives the same result as GetTodayTargerTime: hours, minutes and seconds added to
            // today's start from ServerTime.
            return GetStartTimeOfToday() + span.Hours * 3600 * 1000 + span.Minutes * 60 * 1000 + span.Seconds * 1000;
        }
        public TimeSpan GetTodaySpecificTimeSpan(long timeStamp)
        {
            long todayStampStart = GetStartTimeOfToday();
            // Offset from today's local midnight, so timestamps on earlier days give negative
            // spans.
            return TimeSpan.FromMilliseconds(timeStamp - todayStampStart);
        }

        public bool IsClientToday(long time)
        {
            // Uses the device clock through GetTimeStamp, which is in whole seconds, so the
            // millisecond part is lost before the day comparison.
            return CompareToDay(time, GetTimeStamp() * MilliSecondsPerSecond) == 0;
        }


        public DateTime ConvertIntDateTime(double d)
        {
            DateTime time = DateTime.MinValue;
            // The same epoch as EpochTime, recomputed on each call. d is in milliseconds and is
            // converted to seconds before adding.
            DateTime converted = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
            time = converted.AddSeconds(d / 1000);
            return time;
        }

        public static string GetTimeString(long time)
        {
            // Milliseconds are truncated to whole seconds, and hours are not wrapped at 24, so
            // 3725000 gives "1 : 02 : 05".
            int totalSec = (int)(time / 1000);
            int h = totalSec / (60 * 60);
            int m = (totalSec % 3600) / 60;
            int s = (totalSec % 60);
            return string.Format("{0} : {1} : {2}", h, m.ToString("d2"), s.ToString("d2"));
        }
    }
}
