/*
 * Keeps named countdowns in one static list and reports whole seconds remaining to each entry's
 * callback. Callers add an entry under a string, an enum member name or a generated key. Adding
 * starts the entry at the current real time and calls the callback once with the full duration.
 * Tick must be called from outside. It runs at most about once per real second, passes the seconds
 * left to every running entry and marks expired ones. Expired entries stay in the list until
 * RemoveFromTimeCalc deletes them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 倒计时管理器(由计时和倒计时组成)
/// </summary>
public class CountDownTimeManager : com.bribevex.Common.Singleton<CountDownTimeManager>
{
    /// <summary>
    /// Receives the remaining whole seconds, which can be 0 or negative on the last call.
    /// </summary>
    public delegate void TimeCalcIntDelegate(int x);

    /// <summary>
    /// One countdown entry. AddEveryDelegateToTimeCalc removes any entry with the same key before
    /// adding, so each key appears at most once.
    /// </summary>
    private class TimeCalc
    {
        public string key;
        /// <summary>
        /// Set to true when the entry is stopped, or by Tick once the elapsed time passes
        /// OverTimeDuration. From then on Tick skips the entry.
        /// </summary>
        public bool IsOverTime;
        /// <summary>
        /// Holds a Time.realtimeSinceStartup value, or -1 while the entry is not running.
        /// </summary>
        public float StartTime;
        public float OverTimeDuration;
        public TimeCalcIntDelegate TimeCalcInt_Delegate;
        public int DelegateMode; //模式1为倒计时，模式0为计时

        /// <summary>
        /// Static, so every instance of the manager shares the same entries.
        /// </summary>
        public static readonly List<TimeCalc> TimeCalcList = new List<TimeCalc>();

        /// <summary>
        /// Linear scan comparing strings by value.
        /// </summary>
        public static bool ContainsKey(string key)
        {
            for (var j = 0; j < TimeCalcList.Count; j++)
                if (TimeCalcList[j].key == key)
                    return true;

            return false;
        }

        /// <summary>
        /// Returns the first entry whose key matches, or null if no entry has that key.
        /// </summary>
        public static TimeCalc GetTimeCalc(string key)
        {
            if (!ContainsKey(key)) return null;

            for (var j = 0; j < TimeCalcList.Count; j++)
            {
                var t = TimeCalcList[j];
                if (t.key == key)
                    return t;
            }
            return TimeCalcList[0];
        }

        // ReSharper disable once UnusedMember.Local
        public TimeCalc(string key)
        {
            this.key = key;
        }

        // ReSharper disable once UnusedMember.Local
        public TimeCalc()
        {
        }
    }

    /// <summary>
    /// Real time of the last Tick that did work. It starts at 0, so the first Tick does work once
    /// more than one second of real time has passed.
    /// </summary>
    private float _timeCalcLastTime;


    /// <summary>
    /// Setting StartTime to -1 makes GetCalcTime return -1, and Tick skips the entry.
    /// </summary>
    void StopCalc(string key)
    {
        if (!TimeCalc.ContainsKey(key)) return;

        TimeCalc.GetTimeCalc(key).IsOverTime = true;
        TimeCalc.GetTimeCalc(key).StartTime = -1;
    }


    /// <summary>
    /// Gives elapsed real seconds since StartCalc, or -1 for an unknown or stopped key. For
    /// example, a start at 100.0 read at 103.4 gives 3.4.
    /// </summary>
    public float GetCalcTime(string key)
    {
        if (!TimeCalc.ContainsKey(key)) return -1;

        if (TimeCalc.GetTimeCalc(key).StartTime >= 0)
        {
            return Time.realtimeSinceStartup - TimeCalc.GetTimeCalc(key).StartTime;
        }
        return -1;
    }
    bool IsTimeCalcKeyExist(string key)
    {
        return TimeCalc.ContainsKey(key);
    }
    /// <summary>
    /// Does nothing for an unknown key, so the entry must be in the list before this is called.
    /// </summary>
    void StartCalc(string key)
    {
        if (!TimeCalc.ContainsKey(key)) return;

        TimeCalc.GetTimeCalc(key).IsOverTime = false;
        TimeCalc.GetTimeCalc(key).StartTime = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// add time calcure f(t) That will run until stop
    /// 增加一个时间计函数(为了简化，少加参数。按秒计时) 直到删除为止
    /// </summary>
    /// <param name="key">index用于回调函数</param>
    /// <param name="duration"></param>
    /// <param name="intDelegate">delegate</param>
    [IFix.Core.IDTagAttribute(1)]
    public bool AddEveryDelegateToTimeCalc(CountDownTimeDefine.CountDownType key, float duration,TimeCalcIntDelegate intDelegate = null)
    {
        // A member such as CountDownType.YouTianBox becomes the key "YouTianBox", so this overload
        // and the string overload share entries.
        return AddEveryDelegateToTimeCalc(key.ToString(), duration, intDelegate);
    }
    /// <summary>
    /// add time calcure f(t) That will run until stop
    /// 增加一个时间计函数(为了简化，少加参数。按秒计时) 直到删除为止
    /// </summary>
    /// <param name="key">index用于回调函数</param>
    /// <param name="duration"></param>
    /// <param name="intDelegate">delegate</param>
    [IFix.Core.IDTagAttribute(0)]
    public bool AddEveryDelegateToTimeCalc(string key, float duration, TimeCalcIntDelegate intDelegate = null)
    {
        // Adding an existing key first removes it, so adding again restarts the countdown instead
        // of failing.
        if (IsTimeCalcKeyExist(key))
            RemoveFromTimeCalc(key);

        if (TimeCalc.ContainsKey(key)) return false;

        // The callback fires right away with the truncated duration, for example 60 for 60.7. It
        // fires even when the next check rejects the duration.
        if ((intDelegate != null))
            intDelegate((int)duration);

        // A duration of zero or less adds nothing.
        if (duration <= 0)return false;

        TimeCalc.TimeCalcList.Add(new TimeCalc() { key = key, IsOverTime = true, StartTime = -1, OverTimeDuration = duration, TimeCalcInt_Delegate = intDelegate, DelegateMode = 1, });

        // StartCalc must come after the Add, because it only starts entries already in the list.
        StartCalc(key);
        return true;
    }
    /// <summary>
    /// add time calcure f(t) That will run until stop
    /// 增加一个时间计函数(为了简化，少加参数。按秒计时) 直到删除为止
    /// </summary>
    /// <param name="duration"></param>
    /// <param name="intDelegate">delegate</param>
    [IFix.Core.IDTagAttribute(2)]
    public string AddEveryDelegateToTimeCalc(float duration, TimeCalcIntDelegate intDelegate = null)
    {
        // A fresh GUID key avoids clashing with enum or caller keys.
        var key = com.bribevex.ManagerMediator.GuidGenerator.GenerateGUID(com.bribevex.Common.ObjectType.CountDown).ToString();
        AddEveryDelegateToTimeCalc(key, duration, intDelegate);
        // The caller keeps this key to remove the entry later. It names no entry when duration is
        // zero or less.
        return key;
    }

    /// <summary>
    /// 删除一个计时函数
    /// </summary>
    /// <param name="key">时间计函数的索引，要做出判定</param>
    [IFix.Core.IDTagAttribute(1)]
    public bool RemoveFromTimeCalc(CountDownTimeDefine.CountDownType key)
    {
        return RemoveFromTimeCalc(key.ToString());
    }

    /// <summary>
    /// 删除一个计时函数
    /// </summary>
    /// <param name="key">时间计函数的索引，要做出判定</param>
    [IFix.Core.IDTagAttribute(0)]
    public bool RemoveFromTimeCalc(string key)
    {
        // Stopping first marks the entry as over, so a copy that Tick already holds is skipped.
        StopCalc(key);

        if (!TimeCalc.ContainsKey(key))return false;

        TimeCalc.TimeCalcList.Remove(TimeCalc.GetTimeCalc(key));
        return true;
    }


    public void Tick(float deltaTimeInSecond)
    {
        // Uses unscaled real time and ignores deltaTimeInSecond, so the cadence is just over one
        // second and is not affected by Time.timeScale.
        if (Time.realtimeSinceStartup - _timeCalcLastTime <= 1.0) return;

        // Collects candidates into a separate list before calling callbacks. A callback can then
        // add or remove entries without changing the list being enumerated.
        var n = new List<TimeCalc>();
        foreach (var t in TimeCalc.TimeCalcList)
        {
            // Only countdown-mode entries that are running and not yet over are processed.
            if (t.DelegateMode != 1 || !(t.StartTime >= 0) || t.IsOverTime) continue;
            n.Add(t);
        }
        for (var j = 0; j < n.Count; j++)
        {
            // Once elapsed time passes the duration, the entry is marked over but still gets this
            // final callback.
            if (Time.realtimeSinceStartup - n[j].StartTime > n[j].OverTimeDuration)
            {
                n[j].IsOverTime = true;
            }
            // Both values are truncated before subtracting. Duration 30.9 with 12.6 elapsed gives
            // 30 - 12 = 18. Duration 10 with 11.2 elapsed gives the final value -1.
            if (n[j].TimeCalcInt_Delegate != null)
                n[j].TimeCalcInt_Delegate((int)n[j].OverTimeDuration - (int)GetCalcTime(n[j].key));
        }

        _timeCalcLastTime = Time.realtimeSinceStartup;
    }
}
