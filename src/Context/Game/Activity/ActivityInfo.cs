/*
 * Serializable data shapes for activity state: the piggy bank with its rent, time and task
 * records, daily tasks, newcomer award progress and records, rank lists, red packet records,
 * friend data, and the reasons a red packet was received. The classes hold only public fields and
 * nest inside ActivityInfo, so outside code names them as ActivityInfo.PiggyBank and so on.
 * RedPacketReceiveType numbers its members from 1 to 16, so its default value 0 names no member.
 */
using com.bribevex.Common;
using System.Collections.Generic;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Activity
{
   
    [System.Serializable]
    public class ActivityInfo
    {
        [System.Serializable]
        public class PiggyBank
        {
            public int money;
            //可以提现小猪等级
            public int level;
            //保存的租金数据
            public List<RaiseRentData> raiseRentData;
            /// <summary>
            /// Each piggy bank holds a single TimeData, while its rent and task records are lists
            /// that can hold any number of entries, including none.
            /// </summary>
            public TimeData timeData;
            public List<TaskData> taskData;
        }

        //时间数据
        [System.Serializable]
        public class TimeData
        {
            //免费次数
            public int freeRentCount;
            //上一次免费租金时间
            public long freeRentMs;

            //看视频次数
            public int videoRentCount;
            //加时间按钮次数
            public int raiseRentCount;
            //视频租金时间
            public int videoRent;
        }

        [System.Serializable]
        public class RaiseRentData
        {
            //id
            public int id;
            //时间
            public long time;
        }

        //任务
        [System.Serializable]
        public class TaskData
        {
            //任务ID
            public int id;
            //完成进度
            public int curNumber;
            //状态
            public string status;
        }
        //每日任务（游戏内）
        [System.Serializable]
        public class ServerDailyTaskData
        {
            /// <summary>
            /// type is a string here, as is RedPacketRecordVO.receiveType, even though red packet
            /// reasons also exist as the RedPacketReceiveType enum.
            /// </summary>
            public string type;
            public int curNumber;
        }
        /// <summary>
        /// 新手红包环节进度
        /// </summary>
        [System.Serializable]
        public class NewerAwardProgress
        {
            public int id;
            public int count;
        }
        /// <summary>
        /// 新手红包环节获奖记录
        /// </summary>
        [System.Serializable]
        public class NewerAwardRecord
        {
            /// <summary>
            /// noticeTime is a long, like the other time fields such as RaiseRentData.time and
            /// RedPacketRecordVO.receiveTime.
            /// </summary>
            public int taskId;
            public long noticeTime;
        }
        /// <summary>
        /// RankList has the same two fields as RankData, declared in the other order.
        /// </summary>
        [System.Serializable]
        //榜单信息
        public class RankList
        {
            public int id;
            public int createDay;
        }
        //红包数据
        [System.Serializable]
        public class RedPacketRecordVO
        {
            //红包id
            public string receiveType;
            //红包数量
            public int amount;
            //提现金额
            public int realyAmount;
            //时间
            public long receiveTime;
        }

        //好友
        [System.Serializable]
        public class FriendRec
        {
            //玩家id
            public int targetPlayerId;
            /// <summary>
            /// A friend's profile and level sit in nested objects, so reading the level goes
            /// through targetData.level.
            /// </summary>
            public WeixinData targetWeixinData;
            public GameData targetData;
        }
        [System.Serializable]
        public class GameData
        {
            //等级
            public int level;
        }
        [System.Serializable]
        public class WeixinData
        {
            //头像
            public string avatar;
            //昵称
            public string nickName;
        }

        [System.Serializable]
        public class FriendVO
        {
            //领取好友任务
            public List<int> taskIds;
        }

        /// <summary>
        /// FriendEntity stores weixin as an int, while WeixinData holds the avatar and nickname
        /// strings.
        /// </summary>
        [System.Serializable]
        public class FriendEntity
        {
            public int level;
            public int weixin;
        }
        //榜单更新信息
        [System.Serializable]
        public class RankData
        {
            //日期
            public int createDay;
            public int id;
        }
        //红包归属原因
        public enum RedPacketReceiveType
        {
            //车库升级
            GARAGE_LEVEL_UP = 1,
            //看视频
            VIDEO = 2,
            //走路或跑步达到多少米
            RANDOM_GOLD = 3,
            //转盘
            ZHUAN_PAN = 4,
            //随机触发怪物跑道游行
            TRIGGER = 5,
            //租客家被抢劫
            RENTER_EVENT = 6,
            //礼包
            BONUS = 7,
            //新手引导
            GUIDE = 8,
            //活动积分
            ACTIVITY = 9,
            //百元基金
            HUNDRED_BASE = 10,
            //分享
            DAILY_SHARE = 11,
            //助力好友
            FRIEND_HELP = 12,
            //绑定好友
            FRIEND_BIND = 13,
            //好友邀好友(现在需求改了，和分享功能是一样的)
            INVITE = 14,
            //好友等级提升
            FRIEND_LEVEL_UP = 15,
            //系统提现
            CASH_OUT = 16,
        }
    }
}
