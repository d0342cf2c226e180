/*
 * Runs registered callbacks once a configured time of day has passed since their last run, judged
 * by the central server clock. AddObserver turns a time-of-day string into a one-element schedule
 * and stores it with a callback and that callback's last-run stamp. Tick is called repeatedly: it
 * asks the system time manager whether each stamp is behind the reset point, and if so runs the
 * callback and restamps it. The two query methods look an entry up by key and compare reset times
 * with those same stamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.bribevex.Common
{
    public class CentreServerDailyRefreshTimeManager
    {
        /// <summary>
        /// One schedule plus the callbacks that share it; Tick skips the entry unless both the
        /// schedule and the callback list exist.
        /// </summary>
        public class RefreshData
        {
            public class RefreshAction
            {
                /// <summary>
                /// Server time of this callback's last run; Tick compares it with the reset point
                /// and overwrites it after each run.
                /// </summary>
                public long LastRefreshTime;

                public Action Action;
            }

            public List<RefreshAction> ActionPairs;

            public bool IsDaily;

            public WeekTimeSpanOfDayArray TimeSpans;

            public bool Valid
            {
                get
                {
                    return null != TimeSpans && null != ActionPairs;
                }
            }

            /// <summary>
            /// Drops the callbacks but keeps the list non-null, so Valid stays true and Tick finds
            /// nothing to run.
            /// </summary>
            public void OnHumanLogout()
            {
                ActionPairs.Clear();
            }
        }

        public void OnLoadTable()
        {

        }

        public void OnHumanLogout()
        {
            foreach (var pair in _observers)
            {
                pair.Value.OnHumanLogout();
            }
        }

        public void AddObserver(string timeString, Action refreshAction, long lastRefreshTimeFunc = int.MaxValue)
        {
            var observerName = ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.Observer).ToString();
            // int.MaxValue in ServerTime marks a clock that is not yet set; registering before
            // login is refused with an error log, because the default stamp comes from that clock.
            if (ManagerMediator.CentreServerSystemTimeManager.ServerTime == int.MaxValue)
            {
                LogManager.LogError("服务器时间未初始化，说明还未登陆，那你不能在这个时刻注册，改到OnHumanLogin去注册");
                return;
            }
            // The int.MaxValue default means the caller supplied no stamp, so the current server
            // time is taken as the last run.
            var lastTime = int.MaxValue != lastRefreshTimeFunc ? lastRefreshTimeFunc : ManagerMediator.CentreServerSystemTimeManager.ServerTime;
            // TimeSpan.Parse throws on a malformed string; "00:00:03" gives three seconds after
            // midnight.
            var timeSpans = TimeSpan.Parse(timeString);
            var array = new TimeSpanOfDayArray(new List<TimeSpanOfDayArrayElement> {new TimeSpanOfDayArrayElement {TimeSpan = timeSpans, Valid = true}});
            var newPair = new RefreshData.RefreshAction {LastRefreshTime = lastTime, Action = refreshAction};
            if (!_observers.ContainsKey(observerName))
            {
                _observers.Add(observerName, new RefreshData {TimeSpans = new WeekTimeSpanOfDayArray(array), ActionPairs = new List<RefreshData.RefreshAction> {newPair}});
                return;
            }
            _observers[observerName].TimeSpans = new WeekTimeSpanOfDayArray(array);
            _observers[observerName].ActionPairs.Add(newPair);
        }

        public void AddZeroObserver(Action refreshAction, long lastRefreshTimeFunc = int.MaxValue)
        {
            // Schedules the callback for three seconds after midnight.
            AddObserver("00:00:03", refreshAction, lastRefreshTimeFunc);
        }

        public void Tick()
        {
            foreach (var pair in _observers)
            {
                if (!pair.Value.Valid)
                {
                    continue;
                }
                foreach (var info in pair.Value.TimeSpans.Elements)
                {
                    foreach (var innerPair in pair.Value.ActionPairs)
                    {
                        // Weekly elements also pass their weekday to NeedReset, while daily
                        // elements pass only the time of day; either way a false answer skips this
                        // callback on this pass.
                        if (info.IsWeek && !ManagerMediator.CentreServerSystemTimeManager.NeedReset(info.WeekDay, info.TimeSpan, innerPair.LastRefreshTime))
                        {
                            continue;
                        }
                        if (!info.IsWeek && !ManagerMediator.CentreServerSystemTimeManager.NeedReset(info.TimeSpan, innerPair.LastRefreshTime))
                        {
                            continue;
                        }
                        innerPair.Action();
                        // The stamp is written only after the callback returns, so a callback that
                        // throws keeps its old stamp and the exception leaves Tick.
                        innerPair.LastRefreshTime = ManagerMediator.CentreServerSystemTimeManager.ServerTime;
                    }
                }
            }
        }

        /// <summary>
        /// Takes each element's latest reset point and returns the first one that falls after some
        /// callback's last run and before now, that is, a reset that has passed but not been
        /// handled. Returns int.MaxValue when no such point exists or the key is unknown or
        /// invalid.
        /// </summary>
        public long GetNextRefreshTime(string observerName)
        {
            RefreshData data;
            if (!_observers.TryGetValue(observerName, out data) || !data.Valid)
            {
                return int.MaxValue;
            }
            foreach (var info in data.TimeSpans.Elements)
            {
                var nextResetTime = ManagerMediator.CentreServerSystemTimeManager.GetLastResetTime(info.TimeSpan);
                foreach (var pair in data.ActionPairs)
                {
                    if (nextResetTime > pair.LastRefreshTime && nextResetTime < ManagerMediator.CentreServerSystemTimeManager.ServerTime)
                    {
                        return nextResetTime;
                    }
                }
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Works like GetNextRefreshTime but uses today's reset point and skips elements that have
        /// none; a match is returned divided by 1000. If nothing matches, it falls back to the time
        /// from now until the first element's time of day.
        /// </summary>
        public long GetNextRefreshIntervalTime(string observerName)
        {
            RefreshData data;
            if (!_observers.TryGetValue(observerName, out data) || !data.Valid)
            {
                return int.MaxValue;
            }
            foreach (var info in data.TimeSpans.Elements)
            {
                long nextResetTime;
                if (!ManagerMediator.CentreServerSystemTimeManager.TryGetTodayResetTime(info.TimeSpan, out nextResetTime))
                {
                    continue;
                }
                foreach (var pair in data.ActionPairs)
                {
                    if (nextResetTime > pair.LastRefreshTime && nextResetTime < ManagerMediator.CentreServerSystemTimeManager.ServerTime)
                    {
                        return nextResetTime / 1000;
                    }
                }
            }
            return ManagerMediator.CentreServerSystemTimeManager.GetCurrentTimeToTargerTime(data.TimeSpans.Elements.First().TimeSpan);
        }

        /// <summary>
        /// Keyed by the generated observer name; each value holds one schedule and any number of
        /// callbacks.
        /// </summary>
        private readonly Dictionary<string, RefreshData> _observers = new Dictionary<string, RefreshData>();
    }
}
