/*
 * Keeps the activity's daily phone-draw counters: videos watched, red packets opened and draws
 * left, plus the chip counts. LoadData copies the saved values from the persistent game record, or
 * resets them when the last draw was not today. SetChouJiangNums derives the remaining draws from
 * these counters and the game constants, and SaveData writes the counters back. The lifecycle
 * hooks are all empty.
 */
using System;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using com.bribevex.SDK.UI.View;
using DG.Tweening;
using strange.extensions.mediation.api;
using SevenZip;
using com.bribevex.SDK.UI.FX;


namespace com.bribevex.Context.Game.Activity
{
    public class ActivityModel : Common.Singleton<ActivityModel>, IModelSingleton
    {
        // 连续签到天数
        public int phoneSignDay;
        public long phoneSignMs;
        //手机壳碎片
        public int PhoneChip;
        public int RedChip;
        //累计已抽取次数
        public int phoneDrawCount;
        //当天看视频次数
        public int ShowVideoCount;
        //当天打开红包次数
        public int OpenRedPacketCount;
        //上一次免费抽奖次数
        public long LastGetChouJiangTime;
        public int HaveChouJiangTimes;
        public bool IsHaveSub;

        public void Init()
        {
        }

        /// <summary>
        /// Only these fields come from the record. Chips, sign-in data and phoneDrawCount keep
        /// their current values.
        /// </summary>
        public void LoadData()
        {
            RoleSetting temp = Common.UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role;
            LastGetChouJiangTime = temp.LastGetChouJiangTime;
            IsHaveSub = temp.IsHaveSub;
            //记录时间不是今天 初始化免费次数
            if (!ManagerMediator.SystemTimeManager.IsToday(LastGetChouJiangTime))
            {
                // On a new day the stored counts are ignored, and the remaining draws reset to the
                // daily free number without subtracting phoneDrawCount.
                ShowVideoCount = 0;
                OpenRedPacketCount = 0;
                HaveChouJiangTimes = ManagerMediator.ConfigManager.GameConstantsConfig.PHONE_EVERYDAY_FREE_CHANCE_NUM;
                return;
            }
            ShowVideoCount = temp.ShowVideoCount;
            OpenRedPacketCount = temp.OpenRedPacketCount;
            SetChouJiangNums();
        }

        public void SetHaveSub()
        {
            IsHaveSub = true;
            UnitySDKManager.Instance.GameRecord.Role.IsHaveSub = IsHaveSub;
            UnitySDKManager.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Adds capped video chances, capped chances from opened red packets and the free chances,
        /// then subtracts draws already taken. The red packets give one chance per
        /// PHONE_EVERYDAY_OPEN_RED_PACKET_NUM opened, by integer division, so that constant must
        /// not be zero. Example: 5 videos with a cap of 3 give 3; 7 packets at 3 per chance give 2,
        /// within a cap of 2; 1 free chance; 2 draws taken. That makes 3 + 2 + 1 - 2 = 4.
        /// </summary>
        public void SetChouJiangNums()
        {
            var constants = ManagerMediator.ConfigManager.GameConstantsConfig;
            HaveChouJiangTimes = Math.Min(ShowVideoCount, constants.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX) +
                                 Math.Min(OpenRedPacketCount / constants.PHONE_EVERYDAY_OPEN_RED_PACKET_NUM,
                                     constants.PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX) +
                                 constants.PHONE_EVERYDAY_FREE_CHANCE_NUM - phoneDrawCount;
        }

        //看视频 看到达每天最大次数后 不算入免费次数
        public bool IsHaveVideoCount()
        {
            return ShowVideoCount < ManagerMediator.ConfigManager.GameConstantsConfig.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX;
        }

        /// <summary>
        /// HaveChouJiangTimes is not saved; LoadData rebuilds it from the saved counts.
        /// </summary>
        public void SaveData()
        {
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.LastGetChouJiangTime =
                LastGetChouJiangTime;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.ShowVideoCount = ShowVideoCount;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.OpenRedPacketCount = OpenRedPacketCount;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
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

        /// <summary>
        /// Item types other than the two chip kinds are ignored.
        /// </summary>
        public void AddItem(Common.ItemType type, int count)
        {
            switch (type)
            {
                case Common.ItemType.RED_PACK_CHIP:
                    RedChip += count;
                    break;

                case Common.ItemType.PHONE_CHIP:
                    PhoneChip += count;
                    break;
            }
        }

        public void InitMessage()
        {
        }
    }

}
