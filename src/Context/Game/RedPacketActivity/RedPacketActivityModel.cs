/*
 * Runs a daily schedule of timed red packet rounds and fills ranking lists with generated entries.
 * InitRedDispatchData loads the config, restores or creates the saved round data and saves it.
 * UpdateCurrentState then picks Waiting, Opening or Ended from server time, rebuilds the final
 * ranking, starts or stops a dynamic ranking coroutine, and schedules its own next call through
 * SetNextUpdateStateTime. Ranking entries come from System.Random instances seeded from the round
 * ID, so a given round and five-second window always produce the same entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Common.DateTimeUtils;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    /// <summary>
    /// Init is the only interface hook with behaviour; the remaining IModelSingleton members are
    /// empty.
    /// </summary>
    public class RedPacketActivityModel : Singleton<RedPacketActivityModel>, IModelSingleton
    {
        /// <summary>
        /// Start times of the day's rounds, as strings read by TimeSpan.Parse. Index i matches
        /// roundDatas[i] and index i of the app config money and duration lists.
        /// </summary>
        public List<string> roundStartTimes;
        public RedDispatchData redDispatchData;
        public List<RedDispatchRankData> finalRankDatas;
        public List<RedDispatchRankData> dynamicRankDatas;
        public RedDispatchConfig config;
        private SystemTimeManager timeManager;
        /// <summary>
        /// Both seeds are set by GenerateFinalRankDatas and reused by GenerateDynamicRankDatas, so
        /// the final list must be built before the coroutine starts, which is the order
        /// UpdateCurrentState keeps.
        /// </summary>
        private int cashNumSeed;
        private int userIDSeed;
        private System.Random userIDRandom;
        private System.Random cashNumRandom;
        /// <summary>
        /// Every state change stops this coroutine first, so at most one dynamic ranking loop is
        /// meant to run.
        /// </summary>
        private Coroutine rankDataCoroutine;

        /// <summary>
        /// Everything after loading happens in the loader callback, so the model fields stay null
        /// until the config arrives.
        /// </summary>
        public void InitRedDispatchData()
        {
            var roleSetting = ManagerMediator.GameRecord.Role;
            timeManager = ManagerMediator.SystemTimeManager;
            RSimpleResourceLoader<RScriptObjectLoader<RedDispatchConfig>, RedDispatchConfig>.Load(
                PathUtils.DispatchCfgPath,
                (bool isOK, RedDispatchConfig target) =>
                {
                    config = target;
                    roundStartTimes = config.roundStartTimes;
                    finalRankDatas = new List<RedDispatchRankData>();
                    dynamicRankDatas = new List<RedDispatchRankData>();
                    redDispatchData = JsonUtility.FromJson<RedDispatchData>(roleSetting.RedDispatchRecord);
                    // A missing or unreadable saved record is replaced by a fresh one with one
                    // round per configured start time.
                    if (redDispatchData == null)
                    {
                        redDispatchData=new RedDispatchData();
                        redDispatchData.roundDatas=new List<RedDispatchRoundData>();
                        for (int i = 0; i < roundStartTimes.Count; i++)
                        {
                            redDispatchData.roundDatas.Add(new RedDispatchRoundData());
                            redDispatchData.roundDatas[i].drawRecords=new List<int>();
                            // Each round starts with two ad uses and two draw uses;
                            // ResetDataByNewDay restores these same counts on a new day.
                            redDispatchData.roundDatas[i].remainAdTimes = 2;
                            redDispatchData.roundDatas[i].remainDrawTimes = 2;
                        }

                        redDispatchData.recordDatas=new List<RedDispatchRecordData>();
                        redDispatchData.userInfo=new RedDispatchUserInfo();
                        // The player's ID goes through GetUserIDSelf, whose first letter is y or
                        // z, never one of the a to x letters given to generated entries.
                        redDispatchData.userInfo.userID=GetUserIDSelf(Random.Range(10000000,99999999)).ToString();
                    }
                    // Order matters: ResetDataByNewDay compares against the stored LastLoginTime,
                    // and SaveData overwrites that value with the current server time.
                    ResetRoundDataByAppInfo();
                    ResetDataByNewDay();
                    SaveData();
                }, false);
        }
        /// <summary>
        /// Keeps open windows consistent after a state change: the rank window is closed, and a
        /// main window on top is swapped for the detail window once a round is open.
        /// </summary>
        private void ResetUIViewForStateChange()
        {
            if (UIModel.Instance.IsUIActive(UIDefine.Name.CashDeliveryRank))
            {
                UISignalManager.Instance.CloseUISignal.Dispatch(UIDefine.Name.CashDeliveryRank);
            }

            if (UIModel.Instance.GetTopActiveUI().UIName == UIDefine.Name.CashDeliveryMain &&
                redDispatchData.state == RedDispatchState.Opening)
            {
                UISignalManager.Instance.CloseUISignal.Dispatch(UIDefine.Name.CashDeliveryMain);
                UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.CashDeliveryDetail
                });
            }
        }

        /// <summary>
        /// Rebuilds each round's timing and pool from today's date and app config. For example, a
        /// start time of "12:00" becomes today's 12:00 timestamp, and a duration of "600" becomes
        /// 600000 ms. Both config lists and roundStartTimes need at least as many entries as
        /// roundDatas.
        /// </summary>
        private void ResetRoundDataByAppInfo()
        {
            List<string> dayValue = ConfigManager.AppInfoConfig.GetDeliveryMoney();
            List<string> durationValue = ConfigManager.AppInfoConfig.GetDeliveryMoneyTime();
            List<string> roundStartTimes = this.roundStartTimes;
            for (int i = 0; i < redDispatchData.roundDatas.Count; i++)
            {
                TimeSpan time = TimeSpan.Parse(roundStartTimes[i]);
                redDispatchData.roundDatas[i].startTime = timeManager.GetTodaySpecifiedTimeStamp(time);
                redDispatchData.roundDatas[i].sustainTime = durationValue[i].ToLong() * 1000;
                redDispatchData.roundDatas[i].moneyPoolValue = dayValue[i].ToFloat();
            }
        }

        private void ResetDataByNewDay()
        {
            // Counters reset only when the last save was not today, so reopening the app on the
            // same day keeps the remaining uses.
            if (!timeManager.IsToday(ManagerMediator.GameRecord.Role.LastLoginTime))
            {
                for (int i = 0; i < redDispatchData.roundDatas.Count; i++)
                {
                    redDispatchData.roundDatas[i].remainAdTimes = 2;
                    redDispatchData.roundDatas[i].remainDrawTimes = 2;
                }
            }
        }

        /// <summary>
        /// The server time is synced first, so every comparison below uses server time rather than
        /// device time.
        /// </summary>
        public void UpdateCurrentState()
        {
            //重写校准时间函数，先刷写服务器时间
            SystemTimeManager.SyncServerTime(() =>
            {
                RedDispatchRoundData currentRound;
                redDispatchData.state = RedDispatchState.Ended;
                // Ended with the last round is the default when no round is still upcoming or
                // running.
                redDispatchData.currentRound = redDispatchData.roundDatas.Count - 1;
                long serverTime = timeManager.ServerTime;
                ResetRoundDataByAppInfo();
                for (int i = 0; i < redDispatchData.roundDatas.Count; i++)
                {
                    currentRound = redDispatchData.roundDatas[i];
                    // The first round that has not started yet means the app is between rounds, so
                    // the state is Waiting for that round.
                    if (timeManager.ServerTime < currentRound.startTime)
                    {
                        redDispatchData.state=RedDispatchState.Waiting;
                        redDispatchData.currentRound = i;
                        GenerateFinalRankDatas();
                        if (rankDataCoroutine != null)
                        {
                            ContextEntranceUtils.StaticStopCoroutine(rankDataCoroutine);
                        }
                        ResetRoundDataByAppInfo();
                        ResetUIViewForStateChange();
                        Singleton<IdiomSignalManager>.Instance.ViewSignalManager.RefreshDeliverySignal.Dispatch();
                        SetNextUpdateStateTime();
                        return;
                    }

                    // The first round whose end (start plus sustainTime, in ms) is still ahead is
                    // the open one; it gets the dynamic ranking coroutine.
                    if (timeManager.ServerTime < currentRound.startTime + currentRound.sustainTime)
                    {
                        redDispatchData.state = RedDispatchState.Opening;
                        redDispatchData.currentRound = i;
                        GenerateFinalRankDatas();
                        if (rankDataCoroutine != null)
                        {
                            ContextEntranceUtils.StaticStopCoroutine(rankDataCoroutine);
                        }
                        // This runs after GenerateFinalRankDatas has set the seeds the coroutine
                        // reads.
                        rankDataCoroutine=ContextEntranceUtils.StaticStartCoroutine(GenerateDynamicRankDatas());
                        ResetRoundDataByAppInfo();
                        ResetUIViewForStateChange();
                        Singleton<IdiomSignalManager>.Instance.ViewSignalManager.RefreshDeliverySignal.Dispatch();
                        SetNextUpdateStateTime();
                        
                        return;
                    }
                }

                //如果当日以经全部结束
                redDispatchData.state = RedDispatchState.Ended;
                // When every round is over, the final ranking comes from the last round's ID, and
                // the next update is scheduled at the next midnight.
                GenerateFinalRankDatas();
                if (rankDataCoroutine != null)
                {
                    ContextEntranceUtils.StaticStopCoroutine(rankDataCoroutine);
                }
                ResetRoundDataByAppInfo();
                ResetUIViewForStateChange();
                Singleton<IdiomSignalManager>.Instance.ViewSignalManager.RefreshDeliverySignal.Dispatch();
                SetNextUpdateStateTime();
            });
        }

        //设置下一次时间状态开始的定时器
        public void SetNextUpdateStateTime()
        {
            // The remaining times are in milliseconds and are divided by 1000 before being passed
            // to DelayAction; for example, 90000 ms left until opening gives 90.
            switch (redDispatchData.state)
            {
                case RedDispatchState.Waiting:
                    ManagerMediator.TaskQueueManager.DelayAction(() =>
                    {
                        UpdateCurrentState();
                    }, GetRemainTimeBeforeOpen(redDispatchData.currentRound) / 1000);
                    break;
                case RedDispatchState.Opening:
                    ManagerMediator.TaskQueueManager.DelayAction(() =>
                    {
                        UpdateCurrentState();
                    }, GetRemainTimeBeforeClose() / 1000);
                    break;
                case RedDispatchState.Ended:
                    ManagerMediator.TaskQueueManager.DelayAction(() =>
                    {
                        UpdateCurrentState();
                    }, GetRemainTimeBeforeReset() / 1000);
                    break;
            }
        }

        public float GetRemainTimeBeforeOpen(int round)
        {
            return redDispatchData.roundDatas[round].startTime - timeManager.ServerTime;
        }

        public float GetRemainTimeBeforeClose()
        {
            RedDispatchRoundData tempRound = redDispatchData.roundDatas[redDispatchData.currentRound];
            return (tempRound.startTime + tempRound.sustainTime) - timeManager.ServerTime;
        }

        public float GetRemainTimeBeforeReset()
        {
            
                // The reset point is the start of today plus 86400000 ms, which is the next
                // midnight by server time.
                return (timeManager.GetStartTimeOfToday() + 24 * 60 * 60 * 1000) - timeManager.ServerTime;
            
        }

        public DateTime GetLastRoundStartTime()
        {
            DateTime dateTime;
            // Round 0 has no earlier round today, so yesterday's last round is used: today's last
            // start time moved back one day.
            if (redDispatchData.currentRound == 0) //如果是每天第一场默认退出
            {
                dateTime = timeManager.ConvertIntDateTime(redDispatchData.roundDatas[redDispatchData.roundDatas.Count - 1].startTime);
                dateTime = dateTime.AddDays(-1);
            }
            else
            {
                dateTime = timeManager.ConvertIntDateTime(redDispatchData.roundDatas[redDispatchData.currentRound - 1].startTime);
            }
            return dateTime;
        }

        public int GetLastRound()
        {
            if (redDispatchData.currentRound==0)
            {
                return redDispatchData.roundDatas.Count-1;
            }
            return redDispatchData.currentRound - 1;
        }

        /// <summary>
        /// Builds the seed string from month, day and round index; for example, round 2 on March 7
        /// gives "372". While Waiting, the round that most recently ran is used instead of the
        /// upcoming one.
        /// </summary>
        public string GetRecentlyRoundID()
        {
            if (redDispatchData.state!=RedDispatchState.Waiting)
            {
                var date = timeManager.ConvertIntDateTime(timeManager.ServerTime);
                var round =redDispatchData.currentRound;
                return date.Month.ToString()+date.Day.ToString()+round;
            }
            else
            {
                var date = GetLastRoundStartTime();
                var round = GetLastRound();
                return date.Month.ToString()+date.Day.ToString()+round;
            }
        }

        /// <summary>
        /// Stores the whole record as JSON and stamps LastLoginTime, which ResetDataByNewDay reads
        /// on the next start.
        /// </summary>
        public void SaveData()
        {
            ManagerMediator.GameRecord.Role.RedDispatchRecord = JsonUtility.ToJson(redDispatchData);
            ManagerMediator.GameRecord.Role.LastLoginTime = timeManager.ServerTime;
            ManagerMediator.GameRecord.SaveRole();
        }

        private IEnumerator GenerateDynamicRankDatas()
        {
            var round = redDispatchData.roundDatas[redDispatchData.currentRound];
            // Starting at 5 means the first refresh happens one frame after the loop starts, not
            // five seconds later.
            var time = 5f; //避免第一次计算进度为0
            while (true)
            {
                if (time > 5f) //每5秒更新一次记录
                {
                    // Progress is the elapsed share of the round; for example, 150000 ms into a
                    // 600000 ms round gives 0.25.
                    var progress = (float) (timeManager.ServerTime - round.startTime) /
                                   round.sustainTime; //当前时间计算进度
                    // The round's curve value is inverted and then scales both cash limits, so
                    // amounts follow the curve through the round.
                    progress = 1f - config.curves[redDispatchData.currentRound].Evaluate(progress); //求发红包概率
                    var dateTime = timeManager.ConvertIntDateTime(timeManager.ServerTime);
                    // Seconds are rounded down to a multiple of 5, so 17 becomes 15. Appending
                    // this to the seed, for example 373 and 15 giving "37315", yields the same
                    // draws for the whole five-second window.
                    var second = dateTime.Second - dateTime.Second % 5;
                    var numSeed = (userIDSeed + "" + second).ToInt();
                    var cashSeed = (cashNumSeed + "" + second).ToInt();
                    var userIDRandom = new System.Random(numSeed); //设置种子
                    var cashNumRandom = new System.Random(cashSeed); //设置种子
                    for (int i = 0; i < 10; i++)
                    {
                        var userID = GetUserIDRank(userIDRandom.Next(10000000, 99999999)); //1千万到1亿
                        // Amounts are drawn in cents and divided by 100 to get two decimals.
                        var cashNum = cashNumRandom.Next((int)(progress * config.lowerLimit),
                                          (int)(progress * config.upperLimit)) / //保留两位小数
                                      100f;
                        // A generated ID that already exists replaces the older entry rather than
                        // duplicating it.
                        dynamicRankDatas = RemoveSameID(dynamicRankDatas, userID);
                        dynamicRankDatas.Add(new RedDispatchRankData(userID, cashNum));
                    }

                    // The player's own entry is always refreshed with the current round total,
                    // converted from cents.
                    dynamicRankDatas=RemoveSameID(dynamicRankDatas,redDispatchData.userInfo.userID);
                    dynamicRankDatas.Add(new RedDispatchRankData(redDispatchData.userInfo.userID,
                        redDispatchData.userInfo.recentlyRoundTotalDispatchCashValue/100f));

                    // The list is sorted in descending order of cash and trimmed to 10, so entries
                    // from earlier ticks stay only while they rank high enough.
                    dynamicRankDatas.Sort((x, y) => -x.userCashNum.CompareTo(y.userCashNum));
                    if (dynamicRankDatas.Count>10)
                    {
                        dynamicRankDatas.RemoveRange(10,dynamicRankDatas.Count-10);
                    }

                    for (int i = 0; i < dynamicRankDatas.Count; i++)
                    {
                        dynamicRankDatas[i].index = i;
                    }
                    time = 0f;
                }
                time += Time.deltaTime;
                yield return null;
            }
        }

        /// <summary>
        /// Removes every entry with the given ID from the list in place. The index steps back after
        /// each removal so that the element shifted into slot i is checked too.
        /// </summary>
        internal List<RedDispatchRankData> RemoveSameID(List<RedDispatchRankData>rankDatas, string userID)
        {
            for (int i = 0; i < rankDatas.Count; i++)
            {
                if (rankDatas[i].userID == userID)
                {
                    rankDatas.RemoveAt(i);
                    i--;
                }
            }
            return rankDatas;
        }

        
        /// <summary>
        /// Builds 10 generated entries for the most recent round, sorts them in descending order
        /// and gives each its rank index.
        /// </summary>
        public void GenerateFinalRankDatas()
        {
            finalRankDatas.Clear();

            var numSeed = GetRecentlyRoundID(); //生成种子
            cashNumSeed = numSeed.ToInt(); //红包金额种子也用场次种子
            // The user ID seed is the cash seed plus one, so the two generators draw different
            // sequences from the same round ID.
            userIDSeed = cashNumSeed+1;
            userIDRandom = new System.Random(userIDSeed); //设置种子
            cashNumRandom = new System.Random(cashNumSeed); //设置种子
            for (int i = 0; i < 10; i++)
            {
                var userID = GetUserIDRank(userIDRandom.Next(10000000, 99999999)); //1千万到1亿
                var cashNum = cashNumRandom.Next(config.lowerLimit, config.upperLimit) / 100f; //保留两位小数

                finalRankDatas.Add(new RedDispatchRankData(userID, cashNum));
            }

            //排序
            finalRankDatas.Sort((x, y) => -x.userCashNum.CompareTo(y.userCashNum));
            for (int i = 0; i < finalRankDatas.Count; i++)
            {
                finalRankDatas[i].index = i;
            }
        }

        /// <summary>
        /// Turns an eight-digit number into two letters and four digits. For example, 12345678
        /// gives 12, 34 and 5678; 12 % 24 + 97 is 'm' and 34 % 24 + 97 is 'k', so the result is
        /// "mk5678". The letters are always in the range a to x.
        /// </summary>
        private string GetUserIDRank(int randomID) //用于剔除数字，增加字母
        {
            var tempHigh=randomID/1000000;
            var tempSmall=(randomID%1000000)/10000;
            var lastNumber=randomID%10000;
            var surname = (char)(tempHigh % 24 + 97); //设值字母a的ACSII码为97
            var name = (char)(tempSmall % 24 + 97);
            return surname.ToString()+name+lastNumber.ToString("d4");
        }

        private string GetUserIDSelf(int randomID) //用于剔除数字，增加字母
        {
            var tempHigh=randomID/1000000;
            var tempSmall=(randomID%1000000)/10000;
            var lastNumber=randomID%10000;
            // 121 plus 0 or 1 gives 'y' or 'z', so for 12345678 the result is "yk5678".
            var surname = (char)(tempHigh % 2 + 121);
            var name = (char)(tempSmall % 24 + 97);
            return surname.ToString()+name+lastNumber.ToString("d4");
        }

        /// <summary>
        /// While a round is open, callers get the live dynamic list; in any other state they get
        /// the fixed final list.
        /// </summary>
        public List<RedDispatchRankData> GetTopTenRankData() //用于排行榜与红包界面的排行榜单刷新
        {
            if (redDispatchData.state == RedDispatchState.Opening)
            {
                return dynamicRankDatas;
            }
            return finalRankDatas;
        }

        #region 接口实现部分

        /// <summary>
        /// This is the model's entry point: loading starts here, and the data is ready once the
        /// loader callback runs.
        /// </summary>
        public void Init()
        {
            InitRedDispatchData();
        }

        public void Clear()
        {
        }

        public void OnLoadData()
        {
        }

        public void OnHumanLoginBefore()
        {
        }

        public void OnHumanLogin()
        {
        }

        public void OnHumanLoginAfter()
        {
        }

        public void AfterEnterHallScene()
        {
        }

        public void Tick(float deltaTimeInSecond)
        {
        }
        #endregion
    }
}
