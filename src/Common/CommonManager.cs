/*
 * Builds one instance of each shared service (data, GUIDs, clocks, HTTP, task queue, daily
 * refresh, countdowns and timers), holds it and drives it. The constructor creates the services
 * and InitAsync runs the coroutine-based start-up. Tick forwards each frame's elapsed time, and
 * OnHumanLogout passes logout on to both daily refresh managers.
 */
using com.bribevex.SDK;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace com.bribevex.Common
{
    public class CommonManager : Singleton<CommonManager>
    {
        public DataManager DataManager { get; private set; }
        public GuidGenerator GuidGenerator { get; private set; }

        public SystemTimeManager SystemTimeManager { get; private set; }

        public CentreServerSystemTimeManager CentreServerSystemTimeManager { get; private set; }

        public HttpManager HttpManager { get; private set; }
        public TaskQueueManager TaskQueueManager { get; private set; }

        public DailyRefreshTimeManager DailyRefreshTimeManager { get; private set; }

        public CentreServerDailyRefreshTimeManager CentreServerDailyRefreshTimeManager { get; private set; }

        public CountDownTimeManager CountDownTimeManager { get; private set; }
        
        public TimerTimeManager TimerTimeManager { get; private set; }

        /// <summary>
        /// If any creation throws, the exception is only logged and every property assigned after
        /// it stays null.
        /// </summary>
        public CommonManager()
        {
            try
            {
                DataManager = Singleton<DataManager>.Instance;
                GuidGenerator = new GuidGenerator();
                SystemTimeManager = new SystemTimeManager();
                CentreServerDailyRefreshTimeManager = new CentreServerDailyRefreshTimeManager();
                CentreServerSystemTimeManager = new CentreServerSystemTimeManager();
                HttpManager = new HttpManager();
                TaskQueueManager = new TaskQueueManager();
                DailyRefreshTimeManager = new DailyRefreshTimeManager();
                CountDownTimeManager = CountDownTimeManager.Instance;
                TimerTimeManager = TimerTimeManager.Instance;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
            
        }

        /// <summary>
        /// Waits for the resource manager to finish initializing, then initializes the GUID
        /// generator, then waits for data registration. Callers have to run this enumerator to the
        /// end, for example by yielding it from another coroutine.
        /// </summary>
        public IEnumerator InitAsync()
        {
            yield return Singleton<com.bribevex.SDK.ResourceManager>.Instance.InitAsync();
            GuidGenerator.Init();
            yield return DataManager.RegisterAsync();
        }

        public void OnHumanLogout()
        {
            DailyRefreshTimeManager.OnHumanLogout();
            CentreServerDailyRefreshTimeManager.OnHumanLogout();
        }

        /// <summary>
        /// The clock, countdown, timer and task queue managers get the elapsed seconds. The two
        /// daily refresh managers are ticked last and take no time argument.
        /// </summary>
        public void Tick(float deltaTimeInSecond)
        {
            SystemTimeManager.Tick(deltaTimeInSecond);
            CentreServerSystemTimeManager.Tick(deltaTimeInSecond);
            CountDownTimeManager.Tick(deltaTimeInSecond);
            TimerTimeManager.Tick(deltaTimeInSecond);
            TaskQueueManager.Tick(deltaTimeInSecond);
            DailyRefreshTimeManager.Tick();
            CentreServerDailyRefreshTimeManager.Tick();
        }
      
    }
}
