/*
 * Serializable data holders for one player's red-coin state: creation and server timestamps, a
 * task list, and groups of fields sorted by value type (ints, int lists, longs, times and client
 * data). There are no methods; all state lives in public fields. StringData and
 * IntKeyValueListData declare no fields. The nested classes are marked [Serializable] but
 * BallPlayerInfo itself is not.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class BallPlayerInfo
    {
        public long createTime;
        public long serverTime;
        /// <summary>
        /// Each Work entry carries an id, a count, a status and a time kept as a string.
        /// </summary>
        public List<Work> taskList;
        public IntData intData;
        public IntListData intListData;
        public LongData longData;
        public StringData stringData;
        public TimeData timeData;
        public IntKeyValueListData intKeyValueListData;
        /// <summary>
        /// Wraps ClientData, which holds the client-side free and video red-coin counters.
        /// </summary>
        public Data data;

        [Serializable]
        public class IntData
        {
            //红包币签到天数
            public int redPackCoinSignDays;

            //现金签到天数
            public int cashSignDays;

            //红包币签到状态
            public int redPackCoinSignStatus;

            //现金签到状态
            public int cashSignStatus;

            //登录天数
            public int loginDays;

            //玩家红包大赛等级
            public int grade;

            //纸币等级
            public int paperMoneyLevel;

            //看视频的纸币次数
            public int paperMoneyFreeCount;

            //看视频纸币次数记录
            public int paperMoneyVideoCount;

            //获得视频红包币次数
            public int videoCount;
        }

        [Serializable]
        public class IntListData
        {
            public List<int> paymentList;

            //红包币签到奖励
            public List<int> redPackCoinSignReward;
        }

        [Serializable]
        public class LongData
        {
            //红包币
            public long redPackCoin;

            //纸币
            public long paperMoney;

            //创建纸片免费次数时间
            public long paperMoneyFree;
        }

        [Serializable]
        public class StringData
        {
        }

        [Serializable]
        public class TimeData
        {
            //上次登录时间
            public long loginLatest;

            //红包币签到时间
            public long redPackCoinSignTime;

            //现金签到时间
            public long cashSignTime;

            //纸币免费时间
            public long paperMoneyFreeTime;
        }

        [Serializable]
        public class IntKeyValueListData
        {
        }

        [Serializable]
        public class Data
        {
            public ClientData clientData;
        }

     

        [Serializable]
        public class RedCoinRecord
        {
            public long coin;
            /// <summary>
            /// Time and reason are both strings here, unlike the long timestamps used in TimeData.
            /// </summary>
            public string time,reason;
        }
        
        [Serializable]
        public class Work
        {
            public int id;
            public int count;
            public int status;
            /// <summary>
            /// Kept as a string, unlike the long timestamps elsewhere in this class.
            /// </summary>
            public string time;
        }
        
        [Serializable]
        public class ClientData
        {
            /// <summary>
            /// Stored as a long, like the fields of TimeData.
            /// </summary>
            public long lastRecFreeRedTime;

            public int videoRedCoinNum;
            public int freeRedCoinNum;
        }
    }
}
