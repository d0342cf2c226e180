/*
 * Serializable containers for red-packet dispatch save data: the overall state and current round,
 * per-round timing, pool value and remaining counts, the player's totals, rank entries and display
 * records. The classes carry fields only, and their only behavior is in two constructors.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    /// <summary>
    /// 红包派送状态
    /// </summary>
    public enum RedDispatchState
    {
        /// <summary>
        /// Values are 0, 1 and 2 in declaration order, so default(RedDispatchState) is Waiting.
        /// </summary>
        Waiting,//未开始
        Opening,//进行中
        Ended,//已结束
    }

    /// <summary>
    /// 红包派送存档数据
    /// </summary>
    [Serializable]
    public class RedDispatchData
    {
        public List<RedDispatchRoundData> roundDatas;
        public List<RedDispatchRecordData> recordDatas;
        public RedDispatchUserInfo userInfo;
        public RedDispatchState state;
        public int currentRound;
    }

    /// <summary>
    /// 每一场的数据（时间单位：毫秒）
    /// </summary>
    [Serializable]
    public class RedDispatchRoundData
    {
        public long startTime;
        public long sustainTime;
        public float moneyPoolValue;
        public int remainAdTimes;
        public int remainDrawTimes;
        public List<int> drawRecords;
    }

    /// <summary>
    /// 玩家派送信息（金额单位：分）
    /// </summary>
    [Serializable]
    public class RedDispatchUserInfo
    {
        public string userID;
        public int totalDispatchTimes;
        public float totalDispatchCashValue;
        public string recentlyRoundStr;
        public int recentlyRoundTotalDispatchTimes;
        public float recentlyRoundTotalDispatchCashValue;
    }

    /// <summary>
    /// 排行榜数据
    /// </summary>
    [Serializable]
    public class RedDispatchRankData
    {
        public string userID;
        public float userCashNum;
        public int index;

        /// <summary>
        /// index is not assigned here and stays 0 until it is set.
        /// </summary>
        public RedDispatchRankData(string userID, float userCashNum)
        {
            this.userID = userID;
            this.userCashNum = userCashNum;
        }
    }

    /// <summary>
    /// 派送记录
    /// </summary>
    [Serializable]
    public class RedDispatchRecordData
    {
        public string timeStr;
        public string cashValueStr;

        public RedDispatchRecordData(string timeStr, string cashValueStr)
        {
            this.timeStr = timeStr;
            this.cashValueStr = cashValueStr;
        }
    }
}
