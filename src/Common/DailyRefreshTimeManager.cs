/*
 * Fires callbacks once a day at a set time of day, judged by ManagerMediator.SystemTimeManager.
 * AddObserver wraps a time string in a one-element daily schedule inside a RefreshData record
 * holding the callback and its last refresh time. Tick must be called regularly: for each
 * callback, it asks the time manager whether the time has come since the last refresh, then runs
 * it and stamps the current server time. OnHumanLogout forwards to every record.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 每日刷新管理器：按本地系统时间（ManagerMediator.SystemTimeManager）在每天的指定时刻回调观察者，
    /// 与CentreServerDailyRefreshTimeManager相同，只是时间来源不同
    /// </summary>
    public class DailyRefreshTimeManager
    {
        private readonly List<CentreServerDailyRefreshTimeManager.RefreshData> _observers = new List<CentreServerDailyRefreshTimeManager.RefreshData>();

        public void OnLoadTable()
        {

        }

        public void OnHumanLogout()
        {
            foreach (var data in _observers)
            {
                data.OnHumanLogout();
            }
        }

        /// <summary>
        /// 注册每天timeString（hh:mm:ss）时刻的刷新回调，lastRefreshTime为上次刷新时间（毫秒），缺省取当前时间
        /// </summary>
        public void AddObserver(string timeString, Action refreshAction, long lastRefreshTime = int.MaxValue)
        {
            // int.MaxValue is the "not given" marker, so that exact value is replaced by
            // ServerTime at registration.
            var lastTime = int.MaxValue != lastRefreshTime ? lastRefreshTime : ManagerMediator.SystemTimeManager.ServerTime;
            // "08:30:00" parses to 8 h 30 min. A malformed string makes TimeSpan.Parse throw
            // before anything is added.
            var array = new TimeSpanOfDayArray(new List<TimeSpanOfDayArrayElement> {new TimeSpanOfDayArrayElement {TimeSpan = TimeSpan.Parse(timeString), Valid = true}});
            _observers.Add(new CentreServerDailyRefreshTimeManager.RefreshData
            {
                TimeSpans = new WeekTimeSpanOfDayArray(array),
                ActionPairs = new List<CentreServerDailyRefreshTimeManager.RefreshData.RefreshAction>
                {
                    new CentreServerDailyRefreshTimeManager.RefreshData.RefreshAction {LastRefreshTime = lastTime, Action = refreshAction}
                }
            });
        }

        /// <summary>
        /// 注册每天零点（00:00:03）的刷新回调
        /// </summary>
        public void AddZeroObserver(Action refreshAction, long lastRefreshTime = int.MaxValue)
        {
            AddObserver(SystemTimeManager.ZeroRefreshTime, refreshAction, lastRefreshTime);
        }

        public void Tick()
        {
            // The indexed loop rereads Count, so an observer added by a callback during Tick is
            // checked in the same pass.
            for (var i = 0; i < _observers.Count; ++i)
            {
                var data = _observers[i];
                // Records that aren't Valid are skipped entirely.
                if (!data.Valid)
                {
                    continue;
                }
                foreach (var info in data.TimeSpans.Elements)
                {
                    foreach (var pair in data.ActionPairs)
                    {
                        // Weekly elements are also checked against their weekday. AddObserver only
                        // builds daily ones, but Tick handles both kinds.
                        if (info.IsWeek && !ManagerMediator.SystemTimeManager.NeedReset(info.WeekDay, info.TimeSpan, pair.LastRefreshTime))
                        {
                            continue;
                        }
                        if (!info.IsWeek && !ManagerMediator.SystemTimeManager.NeedReset(info.TimeSpan, pair.LastRefreshTime))
                        {
                            continue;
                        }
                        pair.Action();
                        // The stamp comes after the call, so the same time doesn't fire again on
                        // the next Tick. If the action throws, the stamp is not set and the
                        // exception leaves Tick.
                        pair.LastRefreshTime = ManagerMediator.SystemTimeManager.ServerTime;
                    }
                }
            }
        }
    }
}
