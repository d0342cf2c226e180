/*
 * Keeps the player's state for the idiom grid puzzle: level, stamina, gold, hints, unlocks,
 * companions and daily counters. It also holds the downloaded level data, plus the grid search
 * rules that decide which cells form an idiom and which answer cell comes next. Init copies the
 * role record into fields through LoadData, rebuilds stamina from the stored full-recovery
 * deadline, then requests level data. Level data arrives asynchronously in multi-level files; each
 * file is decrypted, parsed and cached in IdiomDatas, and CurrentIdiomData is set only when a
 * callback is given. Most mutators change fields, then call SaveData to copy them back into the
 * role record, and several dispatch UI refresh signals. The grid search helpers read
 * CurrentIdiomData, so they need a level already set.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.nativecode;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.RedPacket;
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// A single shared instance reached through Singleton&lt;IdiomModel&gt;. Of the IModelSingleton
    /// hooks, only Init has a body. Fields are public and changed in place, so a change reaches the
    /// role record only when SaveData runs.
    /// </summary>
    public class IdiomModel : Singleton<IdiomModel>, IModelSingleton
    {
        /// <summary>
        /// 每关最大红包数量
        /// </summary>
        public const int EveryLevelMaxRedPacketCount = 2;

        /// <summary>
        /// 限免卡Id
        /// </summary>
        public const int XianYouItemId = 6;

        /// <summary>
        /// 每个字的最大边长
        /// </summary>
        public int WordMaxLengthOfSide { get { return ManagerMediator.ConfigManager.IdiomConstantsConfig.WordMaxLengthOfSide; } }
        /// <summary>
        /// 字的尺寸
        /// </summary>
        public int WordSize { get { return ManagerMediator.ConfigManager.IdiomConstantsConfig.WordSize; } }
        /// <summary>
        /// 字的间隔
        /// </summary>
        public int WordInterval { get { return ManagerMediator.ConfigManager.IdiomConstantsConfig.WordInterval; } }
        /// <summary>
        /// 成语字数
        /// </summary>
        public int IdiomWordCount { get { return ManagerMediator.ConfigManager.IdiomConstantsConfig.IdiomWordCount; } }

        /// <summary>
        /// 缓存所有成语数据
        /// </summary>
        public Dictionary<int, IdiomData> IdiomDatas = new Dictionary<int, IdiomData>();
        
        //--------可操作数据----------

        /// <summary>
        /// 成语当前关卡
        /// </summary>
        public int Level = 0;
        /// <summary>
        /// 经济方面的随机关卡
        /// </summary>
        public int RandomLevel = 0;

        /// <summary>
        /// 体力全部回满的时间
        /// </summary>
        public long RecoverTiLiEndTime;

        /// <summary>
        /// 成语随机奖励GameObject（大厅）
        /// <summary>
        private Transform randomRewardMainViewTrans;

        /// <summary>
        /// 成语随机奖励GameObject（游戏内）
        /// <summary>
        private Transform randomRewardGameViewTrans;
        /// <summary>
        /// 是否有随机奖励
        /// <summary>
        public bool HasRandomReward;

        /// <summary>
        /// 随机奖励道具ID
        /// <summary>
       
        private int randomRewardID = -1;

        /// <summary>
        /// Template id into TableTemplateRandomReward for the pending random reward. A value of 0
        /// or less means none has been drawn yet; CheckRandomReward then draws one through
        /// GetRandomRewardID when it builds the reward button. SaveData persists it.
        /// </summary>
        public int RandomRewardItemId;


        /// <summary>
        /// 消耗体力盒子数量 每关加1 
        /// </summary>
        public int ConsumePhysicPower;
        
        /// <summary>
        /// 理体力
        /// </summary>
        public int LastTiLi;

        /// <summary>
        /// 体力
        /// </summary>
        public int TiLi;

        /// <summary>
        /// 金币
        /// </summary>
        public int Gold;

        /// <summary>
        /// 偷看提示数量
        /// </summary>
        public int HintCount;

        /// <summary>
        /// 解锁数量
        /// </summary>
        public int DeblockingCount;
      
        /// <summary>
        /// 刮奖转盘每日已刮次数
        /// </summary>
        public int TurntableCouont;

        /// <summary>
        /// 是否是三关后挑战的关卡
        /// </summary>
        public bool LastLevelIsPass;

        /// <summary>
        /// 是否领取过初次红包
        /// </summary>
        public bool FirstRedPacketIsGet;

        /// <summary>
        /// 上次点击刮奖活动时间
        /// </summary>
        public long LastTimeTurntable;

        /// <summary>
        /// 今日剩余刮奖次数
        /// </summary>
        public int RemainTimesTurntable;

        /// <summary>
        /// 刮奖次数
        /// </summary>
        public int TurntableTimes;

        /// <summary>
        /// 红包动画
        /// </summary>
        public bool IsTurnGetRed;
        public bool IsRedDispatch;

        /// <summary>
        /// 书生养成等级
        /// </summary>
        public int RoleLevel;

        /// <summary>
        /// 书房养成等级
        /// </summary>
        public int HomeLevel;

        /// <summary>
        /// 探索财神的次数
        /// </summary>
        public int XunXianTimes;

        /// <summary>
        /// 限免成功领取过的仙友
        /// </summary>
        public List<int> GodFriends;

        /// <summary>
        /// 限免成功领取过的拥有卡片的英雄Id
        /// </summary>
        public List<int> HeroIds;
        /// <summary>
        /// 仙友碎片兑换
        /// </summary>
        public HeroChipsSerializableDictionary GodFriendsChipNum = new HeroChipsSerializableDictionary();
        /// <summary>
        /// 当前关卡数据
        /// </summary>
        public IdiomData CurrentIdiomData;
        /// <summary>
        /// 新手教程是否结束
        /// </summary>
        public bool IsOpenBeginner;
        /// <summary>
        /// 上次获得现金时间
        /// </summary>
        public long LastGetRedPacketTime = 0;
        /// <summary>
        /// 当前等级是否已经使用了准备好的红包
        /// </summary>
        public bool CurrentLevelIsUsedReadyRedPacket = false;
        /// <summary>
        /// 当前关卡领取的红包数量
        /// </summary>
        public int CurrentLevelRedPacketCount;
        /// <summary>
        /// 总的已完成的成语数量
        /// </summary>
        public int TotalRightIdiomCount;
        /// <summary>
        /// 推广弹窗Id
        /// </summary>
        public int PromotePopupId;
        /// <summary>
        /// 最后操作时间
        /// </summary>
        public long LastOperationTime;
        /// 是否弹出大红包
        /// </summary>
        public bool IsPopupBigRedPacket;
        public RedPacketStrategy redPacketStrategy = RedPacketStrategy.RedPacket150Yuan;

        public IdiomActivity IdiomActivity;
        /// <summary>
        /// Set by ShowNative and cleared by CleanNative. The load callback in ShowNative checks it,
        /// so an ad that finishes loading after CleanNative is not shown.
        /// </summary>
        public bool IsNeedShowNative;
        public int LevelYuanBao;
        public long LastClickRedOpenTime;
        /// <summary>
        /// LoadData fills this from the role record and replaces a stored value of 0 or less with
        /// the current server time; SaveData writes it back.
        /// </summary>
        public long LastShowInterstitialAdTime;
        /// <summary>
        /// Daily counter. InitDianJiangTaiTimes resets it to 1 when LastTimeDianJiangTai is not
        /// today.
        /// </summary>
        public int RemainTimesDianJiangTai;
        public long LastTimeDianJiangTai;
        public int CurDianJiangChipNum;
        /// <summary>
        /// When true, IsNotShowRed returns true, and that makes RedPckageInit exit before touching
        /// the red-packet manager.
        /// </summary>
        public bool IsHaveADNoRed;
        public bool IsAllRedpcketHide;
        public bool IsQianDaoGetRed;

        /// <summary>
        /// Lazy caches for MaxTiLiCount and EveryoneTiLiRecoverTime. A value of -1 means not yet
        /// read, so each app config value is fetched once per instance and kept after that.
        /// </summary>
        private int tiliCount = -1;
        private int tiliTime = -1;
        /// <summary>
        /// 体力上限
        /// <summary>
        public int MaxTiLiCount { get { if (tiliCount < 0){ tiliCount = ConfigManager.AppInfoConfig.GetAppMaxTiliCount();} return tiliCount; } }
        /// <summary>
        /// 视频获得体力数量
        /// </summary>
        public int LookVideoGetTiLiCount { get { return ManagerMediator.ConfigManager.IdiomConstantsConfig.LookVideoGetTiLiCount; } }
        /// <summary>
        /// 恢复一点体力时间 分钟
        /// </summary>
        public int EveryoneTiLiRecoverTime { get { if (tiliTime < 0){ tiliTime = ConfigManager.AppInfoConfig.GetAppTiliTime();} return tiliTime; } }
        /// <summary>
        /// 数据关卡
        /// </summary>
        public int DataLevel { get { if(Level > ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxLevelCount) { return RandomLevel; }
        else
        { return Level; } } }

        /// <summary>
        /// 剩余恢复满体力的时间 
        /// <para>单位：毫秒</para>
        /// </summary>
        public long RemainRecoverTiLiTime {
            // Time left until stamina is full, as SystemTimeManager measures it from now to
            // RecoverTiLiEndTime, minus one. RecoverTiLiEndTime is 0 whenever stamina is full, and
            // SetTiLiAndStartRecoverTime divides this value by the per-point recovery time.
            get {
                //首先计算出到下个服务端时间时，体力恢复完毕
                long endTime = this.RecoverTiLiEndTime; //当前本地端记录的恢复满体力的倒计时
                long remainSeverTime = ManagerMediator.SystemTimeManager.GetCurrentTimeToTargerTime(endTime);//本地时间到服务时间(即服务端当前时间)的剩余时间
                return remainSeverTime - 1;
            }
        }

        /// <summary>
        /// 剩余恢复第n点体力时间 
        /// <para>单位：毫秒</para>
        /// </summary>
        /// <param name="lefttime">离恢复满体力相差时间</param>
        /// <returns></returns>
        public int RemainRecoverOneTiLiTime(int lefttime)
        {
            //例： 假设当前体力为 10/30, 5分钟恢复一点体力
            //  第n点体力时间：上一点体力时间 + 恢复1点体力所需时间(单位：分)

            // 已知上一体力为 当前体力10加1
            //得到30点恢复满体力 剩余时间， 减去 29 x 5 分钟，得出当前体力加1 点体力时间

            return lefttime - (MaxTiLiCount - TiLi - 1) * EveryoneTiLiRecoverTime;
        }

        /// <summary>
        /// 体力是否满了
        /// </summary>
        public bool IsMaxTiLi { get { return TiLi >= MaxTiLiCount; } }

        //--------Init-------
        public void Init ()
        {
            // IdiomActivity is created before anything else, and its own LoadData runs last.
            // LoadData must come before PreloadIdiomData because DataLevel is derived from the
            // Level and RandomLevel that LoadData reads.
            this.IdiomActivity = new IdiomActivity();
            LoadData();
            PreloadIdiomData(DataLevel);

            // The daily zero-hour callback restores the turntable count to the configured daily
            // maximum and saves. This covers a day change while the game stays open;
            // InitTurntableTimes covers a day change at load.
            ManagerMediator.DailyRefreshTimeManager.AddZeroObserver(() => {
                RemainTimesTurntable = ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxTimesTurntableEveryDay;
                SaveData();
            });
            // Each of the six clips is played between muting and unmuting the Short audio
            // category.
            ManagerMediator.AudioManager.SetMute(AudioManager.AudioSetType.Short, true);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Word);
            ManagerMediator.AudioManager.PlayAudio(AudioId.WordSign);
            ManagerMediator.AudioManager.PlayAudio(AudioId.LevelUp);
            ManagerMediator.AudioManager.PlayAudio(AudioId.Gold);
            ManagerMediator.AudioManager.SetMute(AudioManager.AudioSetType.Short, false);
            this.IdiomActivity.LoadData();
        }

        /// <summary>
        /// Clear and the other lifecycle hooks below have no body.
        /// </summary>
        public void Clear ()
        {
        }

        public void OnLoadData ()
        {
        }

        public void OnHumanLoginBefore ()
        {
        }

        public void OnHumanLogin ()
        {
        }

        public void OnHumanLoginAfter ()
        {
        }

        public void AfterEnterHallScene ()
        {

        }

        /// <summary>
        /// Nothing runs per frame. Stamina is never counted up over time here; it is recomputed
        /// from RecoverTiLiEndTime at load and shifted by SetTiLi.
        /// </summary>
        public void Tick (float deltaTimeInSecond)
        {
        }

        //--------LoadData-------

        public void LoadData ()
        {
            //从本地数据得到上一次体力值，根据时间差计算得到当前体力
            RoleSetting role = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role;
            // The stored TiLi is only a starting value. SetTiLiAndStartRecoverTime below
            // overwrites it from RecoverTiLiEndTime, and SaveData never writes TiLi, so stamina
            // persists only through the deadline. LastTiLi keeps the raw stored value.
            this.TiLi = role.TiLi;
            this.LastTiLi = this.TiLi;
            this.Gold = role.Gold;
            this.HintCount = role.HintCount;
            this.DeblockingCount = role.DeblockingCount;
            // These clamps cover a fresh or zeroed record: Level, RoleLevel and HomeLevel start at
            // 1, RandomLevel starts at 2, and XunXianTimes is never below 0.
            this.Level = Math.Max(1, role.Level);
            this.RandomLevel = Math.Max(2, role.RandomLevel);
            this.RecoverTiLiEndTime = role.RecoverTiLiEndTime;
            this.LastLevelIsPass = role.LastLevelIsPass;
            this.RoleLevel = Math.Max(1, role.RoleLevel);
            this.HomeLevel = Math.Max(1, role.HomeLevel);
            this.XunXianTimes = Math.Max(0, role.XunXianTimes);
            // When IsNextVersion is true, the stored companion and hero lists are ignored and
            // replaced by the fixed list 1 to 10. The next SaveData writes that list into the role
            // record.
            this.GodFriends = ConfigManager.AppInfoConfig.IsNextVersion() ? new List<int>() { 1, 2, 3, 4, 5, 6, 7,8,9,10 } : role.GodFriends;
            this.HeroIds = ConfigManager.AppInfoConfig.IsNextVersion() ? new List<int>() { 1, 2, 3, 4, 5, 6, 7,8,9,10} : role.HeroIds;
            this.FirstRedPacketIsGet = role.FirstRedPacketIsGet;
            this.LastTimeTurntable = role.LastTimeTurntable;
            this.PromotePopupId = role.PromotePopupId;
            this.HasRandomReward = role.HasRandomReward;
            this.RandomRewardItemId = role.RandomRewardItemId;
            LastShowInterstitialAdTime = role.LastShowInterstitialAdTime > 0 ?  role.LastShowInterstitialAdTime : ManagerMediator.SystemTimeManager.ServerTime;
            this.GodFriendsChipNum = role.GodFriendsChipNum;
            this.RemainTimesDianJiangTai = role.RemainTimesDianJiangTai;
            this.LastTimeDianJiangTai = role.LastTimeDianJiangTai;
            // These three calls read fields assigned above (LastTimeDianJiangTai,
            // RecoverTiLiEndTime, LastTimeTurntable and the stored counts), so they must stay
            // after the assignments. RemainTimesTurntable is not copied directly;
            // InitTurntableTimes decides it.
            InitDianJiangTaiTimes();
            SetTiLiAndStartRecoverTime();
            InitTurntableTimes();
           
        }

        public void SaveData ()
        {
            // Copies the fields back into the shared role record, then saves the whole record.
            // TiLi and LastTiLi are not written; the stamina state that persists is
            // RecoverTiLiEndTime.
            RoleSetting role = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role;
            role.Gold = this.Gold;
            role.HintCount = this.HintCount;
            role.DeblockingCount = this.DeblockingCount;
            role.Level = this.Level;
            role.RandomLevel = this.RandomLevel;
            role.RecoverTiLiEndTime = this.RecoverTiLiEndTime;
            role.LastLevelIsPass = this.LastLevelIsPass;
            role.RoleLevel = this.RoleLevel;
            role.HomeLevel = this.HomeLevel;
            role.XunXianTimes = this.XunXianTimes;
            role.GodFriends = this.GodFriends;
            role.HeroIds = this.HeroIds;
            role.FirstRedPacketIsGet = this.FirstRedPacketIsGet;
            // The turntable time is stamped with the current server time, not with the
            // LastTimeTurntable field. On the next load, InitTurntableTimes therefore treats the
            // saved remaining count as today's when the save happened today.
            role.LastTimeTurntable = ManagerMediator.SystemTimeManager.ServerTime;
            role.RemainTimesTurntable = this.RemainTimesTurntable;
            role.PromotePopupId = this.PromotePopupId;
            role.HasRandomReward = this.HasRandomReward;
            role.RandomRewardItemId = this.RandomRewardItemId;
            role.LastShowInterstitialAdTime = LastShowInterstitialAdTime;
            role.RemainTimesDianJiangTai = this.RemainTimesDianJiangTai;
            role.LastTimeDianJiangTai = this.LastTimeDianJiangTai;
            role.GodFriendsChipNum = this.GodFriendsChipNum;
     
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        public void InitDianJiangTaiTimes()
        {
            // If the last use was on an earlier day, the count resets to 1. Otherwise the stored
            // count is read again from the role record. The timestamp is then set to now, so it
            // records the latest check rather than the last use.
            if(!ManagerMediator.SystemTimeManager.IsToday(LastTimeDianJiangTai)){
                RemainTimesDianJiangTai = 1;
            }
            else
            {
                RemainTimesDianJiangTai = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.RemainTimesDianJiangTai;
            }
            LastTimeDianJiangTai = ManagerMediator.SystemTimeManager.ServerTime;
        }

        public void InitTurntableTimes()
        {
            // Same daily rule as InitDianJiangTaiTimes, except that the reset value is the
            // configured MaxTimesTurntableEveryDay.
            if (!ManagerMediator.SystemTimeManager.IsToday(LastTimeTurntable))
            {
                RemainTimesTurntable = ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxTimesTurntableEveryDay;
            }
            else
            {
                RemainTimesTurntable = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.RemainTimesTurntable;
            }
            LastTimeTurntable = ManagerMediator.SystemTimeManager.ServerTime;
        }

        /// <summary>
        /// 体力
        /// </summary>
        /// <param name="changeCount">体力变化量</param>
        public void SetTiLi(int changeCount)
        {
            // A spend is refused silently unless LastLevelIsPass is set. The flag is cleared when
            // a spend succeeds, so at most one spend happens per pass. Gains are applied whatever
            // the flag.
            if(!LastLevelIsPass && changeCount < 0)
            {
                return;
            }
            // Only the upper bound is applied: a gain stops at MaxTiLiCount. For example, 28 + 5
            // with a maximum of 30 gives 30.
            TiLi = Math.Min(TiLi + changeCount, MaxTiLiCount);
            if(changeCount < 0)
            {
                // ConsumePhysicPower counts successful spends. CheckRandomReward shows a reward
                // once the count reaches 3, then resets it.
                ConsumePhysicPower++;
                LastLevelIsPass = false;
            }
            // Below the maximum, the full-recovery deadline is moved; at or above the maximum, it
            // is cleared.
            if (TiLi < MaxTiLiCount)
            {
                if (RecoverTiLiEndTime > 0)
                {
                    // Each point gained pulls the deadline earlier by one period times 1000, and
                    // each point spent pushes it later. With period 5 and a spend of 1, the
                    // deadline moves 5000 later. The result is capped at now plus the remaining
                    // deficit times the period times 1000. The 1000L factor keeps the product in
                    // long arithmetic.
                    long time = RecoverTiLiEndTime - changeCount * EveryoneTiLiRecoverTime * 1000L;
                    long limitTime = ManagerMediator.SystemTimeManager.ServerTime + (MaxTiLiCount - TiLi) * EveryoneTiLiRecoverTime * 1000L;

                    if(time > limitTime){
                        time = limitTime;
                    }
                    RecoverTiLiEndTime = time;
                }
                else
                {
                    // No deadline was running, which means stamina was full. A new one starts from
                    // now for the whole deficit. Full 30 minus 1 with period 5 gives now + 1 * 5 *
                    // 1000.
                    RecoverTiLiEndTime = ManagerMediator.SystemTimeManager.ServerTime + (MaxTiLiCount - TiLi) * EveryoneTiLiRecoverTime * 1000L;
                }
            }
            else
            {
                // A deadline of 0 means full. This method and SetTiLiAndStartRecoverTime both read
                // 0 as no recovery in progress.
                RecoverTiLiEndTime = 0;
            }
            // The two UI refresh signals fire before the save, so views see the new stamina
            // immediately.
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainUIRefreshSignal.Dispatch();
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomFillInTheBlankSuccessUIRefreshSignal.Dispatch();
            SaveData();
        }

        /// <summary>
        /// 设置当前体力和开始角色的体力回复
        /// </summary>
        public void SetTiLiAndStartRecoverTime ()
        {
            // Rebuilds stamina at load. If more than 1000 remain before the deadline, the missing
            // points are the remaining time divided by the period, rounded up. Remaining 12 with
            // period 5 gives ceil(2.4) = 3 missing, so TiLi = max - 3.
            long time = RecoverTiLiEndTime - ManagerMediator.SystemTimeManager.ServerTime;
            if(time > 1000)
            {
                int tiLiCount = (int)Math.Ceiling((float)RemainRecoverTiLiTime / (float)EveryoneTiLiRecoverTime);
                TiLi = MaxTiLiCount - tiLiCount;
                // A computed missing count of zero or less means full, so the deadline is cleared
                // as well.
                if (TiLi >= MaxTiLiCount)
                {
                    TiLi =  MaxTiLiCount;
                    RecoverTiLiEndTime = 0;
                }
            }
            else
            {
                // A deadline already passed, within 1000 of now, or 0 is treated as full stamina.
                TiLi = MaxTiLiCount;
                RecoverTiLiEndTime = 0;
            }
        }
        
        /// <summary>
        /// 当前关卡
        /// </summary>
        /// <param name="action"></param>
        public void CurrentLevel(Action action = null)
        {
            // Past the last configured level, play uses RandomLevel through DataLevel. Without a
            // callback, a new RandomLevel is drawn straight after the current one is requested,
            // then saved and preloaded so the following call finds it cached. With a callback,
            // RandomLevel is left unchanged.
            if (Level > ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxLevelCount)
            {
                SetIdiomDataByLevel(DataLevel, action);
                if(action == null)
                {
                    RandomLevel = GetRandomLevel();
                }
                SaveData();
                if (!IdiomDatas.ContainsKey(RandomLevel))
                {
                    PreloadIdiomData(RandomLevel);
                }
                return;
            }
            // Within the configured levels, the next level is requested ahead of time. The current
            // one is then set through DataLevel, which equals Level here, and saved.
            if (!IdiomDatas.ContainsKey(Level + 1))
            {
                PreloadIdiomData(Level + 1);
            }
            SetIdiomDataByLevel(DataLevel, action);
            SaveData();
        }
        /// <summary>
        /// 随机下一关卡
        /// </summary>
        /// <returns></returns>
        public int GetRandomLevel()
        {
            // Random.Range with int arguments excludes the upper bound, so draws fall between 100
            // and MaxLevelCount - 1. The loop redraws until the value differs from the current
            // RandomLevel, and the field is updated as well as returned.
            int random = UnityEngine.Random.Range(100,ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxLevelCount);
            while(random == RandomLevel){
                random = UnityEngine.Random.Range(100,ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxLevelCount);
            }
            RandomLevel = random;
            return RandomLevel;
        }

        //--------下载数据-------
        /// <summary>
        /// 预加载关卡数据
        /// </summary>
        /// <param name="level">关卡等级</param>
        public void PreloadIdiomData(int level)
        {
            // With a null action, this only fills the cache and starts the explanation download;
            // CurrentIdiomData is not touched.
            SetIdiomDataByLevel(level, null);
        }

        /// <summary>
        /// 通过等级得到成语数据
        /// </summary>
        /// <param name="level">指定的关卡等级数量</param>
        /// <param name="action">回调</param>
        public void SetIdiomDataByLevel(int level,Action action)

        {
            // On a cached level, CurrentIdiomData is set and the action is run synchronously, but
            // only when an action was given. The explanation download is started either way.
            if (IdiomDatas.ContainsKey(level))
            {
                if(action != null)
                {
                    CurrentIdiomData = IdiomDatas[level];
                    action();
                }
                SetIdiomExplain(level);
                return;
            }
            // Levels are stored EachFileLevelCount per file, with files numbered from 1. With 50
            // per file, level 120 gives 119 / 50 + 1 = 3, and level 50 gives 1.
            int part = (level - 1) / ManagerMediator.ConfigManager.IdiomConstantsConfig.EachFileLevelCount + 1;
            string url = string.Format(PathUtils.IdiomCDNFilePath, part);
            // The download completes later, so CurrentIdiomData and the action are applied only
            // when the file arrives. Every level in the file is cached, not just the requested
            // one, so neighbouring levels need no further download.
            ManagerMediator.HttpManager.DownloadFile(url, (string str) => {
                IdiomLevelData idiomLevelData = JsonUtility.FromJson<IdiomLevelData>(EncryptDecipherTool_Decrypt.OnDecrypt(str));
                for (int i = 0; i < idiomLevelData.IdiomDatas.Count; i++)
                {
                    // A level already in the cache is logged and skipped, so the first copy stays.
                    // This happens, for example, when two requests for the same file both
                    // complete.
                    if (IdiomDatas.ContainsKey(idiomLevelData.IdiomDatas[i].Level))
                    {
                        LogManager.LogError("IdiomDatas already exist key: ", idiomLevelData.IdiomDatas[i].Level);
                    }
                    else
                    {
                        // Each new IdiomData gets its Init call before it enters the cache, so
                        // every cached entry has been through Init.
                        idiomLevelData.IdiomDatas[i].Init();
                        IdiomDatas.Add(idiomLevelData.IdiomDatas[i].Level, idiomLevelData.IdiomDatas[i]);
                    }
                }
                // If the file lacks the requested level, only an error is logged, and the action
                // is never invoked.
                if (!IdiomDatas.ContainsKey(level))
                {
                    LogManager.LogError("IdiomDatas don`t Level : ", level);
                }
                else
                {
                    if(action != null)
                    {
                        CurrentIdiomData = IdiomDatas[level];
                        action();
                    }
                    SetIdiomExplain(level);
                }
            });
        }

        /// <summary>
        /// 得到指定的关卡的解释数据
        /// </summary>
        /// <param name="level">指定的关卡</param>
        public void SetIdiomExplain(int level)
        {
            // Explanations are fetched per level and attached to the cached IdiomData. Nothing
            // happens if the level is not cached yet or already has an explanation.
            if (!IdiomDatas.ContainsKey(level))
            {
                return;
            }
            if (IdiomDatas[level].IdiomExplainLevelData != null)
            {
                return;
            }
            string url = string.Format(PathUtils.IdiomExplainCDNFilePath, level);
            ManagerMediator.HttpManager.DownloadFile(url, (string str) => {
                // When the file arrives, the callback writes through the captured level key into
                // the cached entry.
                IdiomDatas[level].IdiomExplainLevelData = JsonUtility.FromJson<IdiomExplainLevelData>(EncryptDecipherTool_Decrypt.OnDecrypt(str));
            });
        }

        //--------找规律-------

        /// <summary>
        /// 根据坐标得到某个格子的索引
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        /// <returns></returns>
        public int CoordinateToIndex(int x, int y)
        {
            // Row-major index. On a board 9 wide, (2, 3) gives 2 + 3 * 9 = 29.
            return x + y * WordMaxLengthOfSide;
        }

        /// <summary>
        /// 设置成语字的位置
        /// </summary>
        /// <param name="go">物体</param>
        /// <param name="x">坐标X</param>
        /// <param name="y">坐标Y</param>
        /// <param name="isAnswar">是否是答案文字</param>
        [IDTag(0)]
        public void SetIdiomWordPosition(RectTransform go, int x, int y, bool isAnswar)
        {
            if (isAnswar)
            {
                // Answer cells use AnswarSize plus AnswarInterval as the pitch. y is negated so
                // that rows run downward in local space: pitch 90 puts (2, 1) at (180, -90).
                int interval = ManagerMediator.ConfigManager.IdiomConstantsConfig.AnswarSize + ManagerMediator.ConfigManager.IdiomConstantsConfig.AnswarInterval;
                go.localPosition = new Vector3(x * interval, -y * interval);
            }
            else
            {
                // Board cells use WordSize plus WordInterval as the pitch, with the same downward
                // y.
                go.localPosition = new Vector3(x * (WordSize + WordInterval), -y * (WordSize + WordInterval));
            }
        }
        
        /// <summary>
        /// Splits a row-major index using the side length of the chosen grid, then delegates to the
        /// coordinate overload. On a board 9 wide, index 29 gives x 2 and y 3.
        /// </summary>
        [IDTag(1)]
        public void SetIdiomWordPosition(RectTransform go, int index, bool isAnswar = false)
        {
            int x;
            int y;
            if (isAnswar)
            {
                x = index % ManagerMediator.ConfigManager.IdiomConstantsConfig.AnswarMaxLengthOfSide;
                y = index / ManagerMediator.ConfigManager.IdiomConstantsConfig.AnswarMaxLengthOfSide;
            }
            else
            {
                x = index % WordMaxLengthOfSide;
                y = index / WordMaxLengthOfSide;
            }
            SetIdiomWordPosition(go, x, y, isAnswar);
        }

        /// <summary>
        /// 得到一组完整成语索引组
        /// </summary>
        /// <param name="index">成语字索引</param>
        /// <param name="isHorizontal">是否横向查找</param>
        /// <returns>成语字索引组</returns>
        public List<int> GetIdiomIndexs(int index, bool isHorizontal)
        {
            // Collects the run of occupied cells through index along one axis. The start cell
            // comes first, then cells backward until a gap, then cells forward if fewer than
            // IdiomWordCount were found. The list stays in scan order, not board order. A missing
            // start cell gives null.
            IdiomWord idiomWord = CurrentIdiomData.GetIdiomWord(index);
            if (idiomWord == null)
            {
                return null;
            }
            List<int> indexs = new List<int>();
            indexs.Add(index);
            int x = idiomWord.X;
            int y = idiomWord.Y;
            if (isHorizontal)
            {
                //横向查找
                if (x > 0)
                {
                    // The backward scan stops at a gap, at column 0, or at x - IdiomWordCount - 1.
                    // With IdiomWordCount 4 and x = 6, it checks columns 5 down to 1.
                    int maxcount = Math.Max(0, x - IdiomWordCount - 1);
                    for (int i = x - 1; i >= maxcount; i--)//向左查找
                    {
                        int foundIndex = GetIdiomWordIndexByCoordinate(i, y);
                        if (foundIndex == -1)
                        {
                            break;
                        }
                        indexs.Add(foundIndex);
                    }
                }
                if (indexs.Count < IdiomWordCount)
                {
                    // The forward scan is capped at the last column and at x + IdiomWordCount - 1.
                    // With IdiomWordCount 4 and x = 2, it checks columns 3 to 5.
                    int maxcount = Math.Min(WordMaxLengthOfSide - 1, x + IdiomWordCount - 1);
                    for (int i = x + 1; i <= maxcount; i++)//向右查找
                    {
                        int foundIndex = GetIdiomWordIndexByCoordinate(i, y);
                        if (foundIndex == -1)
                        {
                            break;
                        }
                        indexs.Add(foundIndex);
                    }
                }
            }
            else
            {
                //纵向查找
                if (y > 0)
                {
                    int maxcount = Math.Max(0, y - IdiomWordCount - 1);
                    for (int i = y - 1; i >= maxcount; i--)//向上查找
                    {
                        int foundIndex = GetIdiomWordIndexByCoordinate(x, i);
                        if (foundIndex == -1)
                        {
                            break;
                        }
                        indexs.Add(foundIndex);
                    }
                }
                if (indexs.Count < IdiomWordCount)
                {
                    int maxcount = Math.Min(WordMaxLengthOfSide - 1, y + IdiomWordCount - 1);
                    for (int i = y + 1; i <= maxcount; i++)//向下查找
                    {
                        int foundIndex = GetIdiomWordIndexByCoordinate(x, i);
                        if (foundIndex == -1)
                        {
                            break;
                        }
                        indexs.Add(foundIndex);
                    }
                }

            }
            // Only a run of exactly IdiomWordCount cells counts as an idiom. With 4, a run of 3 or
            // 5 returns null.
            if (indexs.Count != IdiomWordCount)
            {
                return null;
            }
            return indexs;
        }

        /// <summary>
        /// indexs是否存在障碍字
        /// </summary>
        /// <param name="indexs">成语索引组</param>
        /// <returns></returns>
        public bool IsExistBarrier(List<int> indexs)
        {
            // A null list logs an error and reports no barrier. Missing or done cells are skipped.
            // A barrier cell counts only when its word does not have IsIgnoreBarrier set.
            if (indexs == null)
            {
                LogManager.LogError("indexs == null");
                return false;
            }
            for (int i = 0; i < indexs.Count; i++)
            {
                IdiomWord idiomWord = CurrentIdiomData.GetIdiomWord(indexs[i]);
                if (idiomWord == null || idiomWord.IsDone)
                {
                    continue;
                }
                if (CurrentIdiomData.IsBarrier(indexs[i]) && !idiomWord.IsIgnoreBarrier)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 得到一个没有填写的答案文字的索引
        /// </summary>
        /// <param name="indexs">如果有依据成语得到答案文字的索引 优先，如果没有只有第一个答案字为选择优先</param>
        /// <returns></returns>
        public int GetNextAnswerIndex(List<int> indexs)
        {
            // First tries each given cell in order, asking GetFirstAnswerIndex for an open answer
            // along its row or column; the first hit wins. IdiomWords is indexed directly here, so
            // the indexes must be valid list positions.
            int index = -1;
            if (indexs != null)
            {
                //首先选择传入的indexs的答案字
                for (int i = 0; i < indexs.Count; i++)
                {
                    IdiomWord idiomWord = CurrentIdiomData.IdiomWords[indexs[i]];
                    index = GetFirstAnswerIndex(idiomWord.X, idiomWord.Y);
                    if (index != -1)
                    {
                        break;
                    }
                }
            }
            // With no list given, or no hit from it, scans every cell in CurrentIdiomData.Answers
            // for the usable one nearest the top left.
            if (indexs == null || index == -1)
            {
                // x and y start at the side length, a sentinel that no real coordinate can reach,
                // meaning no candidate yet.
                int x = WordMaxLengthOfSide;
                int y = WordMaxLengthOfSide;

                for (int i = 0; i < CurrentIdiomData.Answers.Count; i++)
                {
                    int fillIndex = CurrentIdiomData.Answers[i];
                    IdiomWord curIdiomWord = CurrentIdiomData.GetIdiomWord(fillIndex);
                    if (curIdiomWord == null || curIdiomWord.IsDone)
                    {
                        continue;
                    }
                    if (CurrentIdiomData.IsBarrier(fillIndex) && !curIdiomWord.IsIgnoreBarrier)
                    {
                        continue;
                    }

                    // vS holds the horizontal idiom's barrier result and hS the vertical one. Each
                    // stays true when no complete idiom runs in that direction.
                    bool vS = true;
                    bool hS = true;
                    List<int> hindexs = GetIdiomIndexs(fillIndex, true);
                    List<int> vindexs = GetIdiomIndexs(fillIndex, false);
                    if (hindexs != null)
                    {
                        vS = IsExistBarrier(hindexs);
                    }
                    if (vindexs != null)
                    {
                        hS = IsExistBarrier(vindexs);
                    }
                    // A cell is skipped when every direction that has a full idiom is blocked, or
                    // when neither direction has one.
                    if (vS && hS)
                    {
                        continue;
                    }
                    //最左上
                    if ((x == WordMaxLengthOfSide) ||
                        (curIdiomWord.X + curIdiomWord.Y < x + y && !curIdiomWord.IsSignWord))
                    {
                        // The first usable cell is taken unconditionally. A later one replaces it
                        // only when its X + Y is smaller and it is not a sign word. A candidate at
                        // (3, 1) replaces (2, 4) because 4 is less than 6.
                        x = curIdiomWord.X;
                        y = curIdiomWord.Y;
                        index = fillIndex;
                        continue;
                    }
                }
            }
            // Returns -1 when no open answer cell is found.
            return index;
        }

        /// <summary>
        /// 根据横纵坐标，优先横向向左上角找第一个空格子
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        /// <returns></returns>
        public int GetFirstAnswerIndex(int x, int y)
        {
            // Looks along the row, then along the column, through (x, y) for an open answer cell,
            // stopping at gaps. Meeting a barrier that is not ignored cancels that direction's
            // result.
            int index = -1;
            bool blocked = false;
            //横向向左寻找
            if (x > 0)
            {
                int maxcount = Math.Max(0, x - IdiomWordCount - 1);
                // The leftward scan overwrites index on every match, so it ends on the farthest
                // qualifying cell to the left. Unlike the rightward scan, it does not skip done
                // cells.
                for (int i = x - 1; i >= maxcount; i--)
                {
                    int foundIndex = GetIdiomWordIndexByCoordinate(i, y);
                    if (foundIndex == -1)
                    {
                        break;
                    }
                    IdiomWord curIdiomWord = CurrentIdiomData.IdiomWords[foundIndex];
                    if (CurrentIdiomData.IsBarrier(foundIndex) && !curIdiomWord.IsIgnoreBarrier)
                    {
                        blocked = true;
                        break;
                    }
                    if (CurrentIdiomData.IsAnswer(foundIndex) && !curIdiomWord.IsSignWord)
                    {
                        index = foundIndex;
                    }
                }
                // A barrier anywhere in the leftward run discards whatever was found there, and
                // the blocked flag also prevents the rightward scan.
                if (blocked)
                {
                    index = -1;
                }
            }
            //横向向右寻找
            if (!blocked && index == -1)
            {
                // The rightward scan runs only when the left found nothing and was not blocked.
                // Because of the index == -1 test, it keeps the nearest not-done answer to the
                // right.
                int maxcount = Math.Min(WordMaxLengthOfSide - 1, x + IdiomWordCount - 1);
                for (int i = x + 1; i <= maxcount; i++)
                {
                    int foundIndex = GetIdiomWordIndexByCoordinate(i, y);
                    if (foundIndex == -1)
                    {
                        break;
                    }


                    IdiomWord curIdiomWord = CurrentIdiomData.IdiomWords[foundIndex];
                    if (CurrentIdiomData.IsBarrier(foundIndex) && !curIdiomWord.IsIgnoreBarrier)
                    {
                        blocked = true;
                        break;
                    }
                    if (!curIdiomWord.IsSignWord && CurrentIdiomData.IsAnswer(foundIndex) && !curIdiomWord.IsDone && index == -1)
                    {
                        index = foundIndex;
                    }
                }
                if (blocked)
                {
                    index = -1;
                }
            }

            // The vertical search repeats the same rules upward, then downward, with its own
            // result and its own blocked flag.
            int index1 = -1;
            blocked = false;
            //纵向向上寻找
            if (y > 0 && index1 == -1)
            {
                int maxcount = Math.Max(0, y - IdiomWordCount - 1);
                for (int i = y - 1; i >= maxcount; i--)
                {
                    int foundIndex = GetIdiomWordIndexByCoordinate(x, i);
                    if (foundIndex == -1)
                    {
                        break;
                    }
                    IdiomWord curIdiomWord = CurrentIdiomData.IdiomWords[foundIndex];
                    if (CurrentIdiomData.IsBarrier(foundIndex) && !curIdiomWord.IsIgnoreBarrier)
                    {
                        blocked = true;
                        break;
                    }
                    if (CurrentIdiomData.IsAnswer(foundIndex) && !curIdiomWord.IsSignWord)
                    {
                        index1 = foundIndex;
                    }
                }
                if (blocked)
                {
                    index1 = -1;
                }
            }
            //纵向向下寻找
            if (!blocked && index1 == -1)
            {
                int maxcount = Math.Min(WordMaxLengthOfSide - 1, y + IdiomWordCount - 1);
                for (int i = y + 1; i <= maxcount; i++)
                {
                    int foundIndex = GetIdiomWordIndexByCoordinate(x, i);
                    if (foundIndex == -1)
                    {
                        break;
                    }
                    IdiomWord curIdiomWord = CurrentIdiomData.IdiomWords[foundIndex];
                    if (CurrentIdiomData.IsBarrier(foundIndex) && !curIdiomWord.IsIgnoreBarrier)
                    {
                        blocked = true;
                        break;
                    }
                    if (!curIdiomWord.IsSignWord && CurrentIdiomData.IsAnswer(foundIndex) && !curIdiomWord.IsDone && index1 == -1)
                    {
                        index1 = foundIndex;
                    }
                }
                if (blocked)
                {
                    index1 = -1;
                }
            }
            //如果横纵有找到目标格子
            if (index1 != -1 && index != -1)
            {
                // With a hit in both directions, the vertical cell wins when the horizontal one
                // lies at or left of x and the vertical one at or below y; otherwise the
                // horizontal cell wins. For example, a horizontal hit at (1, y) and a vertical hit
                // at (x, y + 2) returns the vertical one.
                if (CurrentIdiomData.IdiomWords[index].X <= x && CurrentIdiomData.IdiomWords[index1].Y >= y)
                {
                    return index1;
                }
                return index;
            }
            // When only one direction found a cell, that one is returned. When neither did, this
            // returns -1.
            if (index == -1)
            {
                return index1;
            }
            return index;
        }

        /// <summary>
        /// 根据坐标找到索引
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        /// <returns></returns>
        public int GetIdiomWordIndexByCoordinate(int x, int y)
        {
            // Off-board coordinates log an error and return -1, the same value as an empty cell,
            // so the scans treat the board edge like a gap. Otherwise a linear search returns the
            // list position of the first word at (x, y). Those positions are the indexes used
            // throughout.
            if (x < 0 || x >= WordMaxLengthOfSide || y < 0 || y >= WordMaxLengthOfSide)
            {
                LogManager.LogErrorFormat("Coordinate out rang: x:{0} y:{1}", x, y);
                return -1;
            }
            for (int i = 0; i < CurrentIdiomData.IdiomWords.Count; i++)
            {
                if (CurrentIdiomData.IdiomWords[i].X == x && CurrentIdiomData.IdiomWords[i].Y == y)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 得到要清除成语障碍物的索引
        /// </summary>
        /// <param name="indexs">是否有障碍物的索引组</param>
        /// <param name="isHorizontal">清除时是横向还是纵向的</param>
        /// <returns></returns>
        public List<int> GetClearBarrierIndexs(List<int> indexs, bool isHorizontal)
        {
            // For each given cell, takes its complete idiom in the chosen direction and gathers
            // the barrier cells not set to ignore. Cells without a complete idiom add nothing. A
            // barrier shared by two given cells' idioms is added once per idiom, so the list can
            // hold repeats.
            List<int> clearIndexs = new List<int>();
            for (int i = 0; i < indexs.Count; i++)
            {
                List<int> temp = GetIdiomIndexs(indexs[i], isHorizontal);
                if (temp == null)
                {
                    continue;
                }
                for (int j = 0; j < temp.Count; j++)
                {
                    IdiomWord curIdiomWord = CurrentIdiomData.GetIdiomWord(temp[j]);
                    if (curIdiomWord == null)
                    {
                        continue;
                    }
                    if (CurrentIdiomData.IsBarrier(temp[j]) && !curIdiomWord.IsIgnoreBarrier)
                    {
                        clearIndexs.Add(temp[j]);
                    }
                }
            }
            return clearIndexs;
        }

        /// <summary>
        /// 查看对应的成语的状态
        /// </summary>
        /// <param name="indexs">成语索引组</param>
        /// <returns>成语状态</returns>
        public IdiomState GetIdiomState(List<int> indexs)
        {
            // Starts from IdiomState's defaults, and flags are only ever cleared here. A live
            // barrier clears both flags and ends the loop. An answer cell not yet done clears
            // IsDone unless it is a sign word, and clears IsRight when its word is not right.
            IdiomState state = new IdiomState();
            for (int i = 0; i < indexs.Count; i++)
            {
                IdiomWord curIdiomWord = CurrentIdiomData.GetIdiomWord(indexs[i]);
                if (CurrentIdiomData.IsBarrier(indexs[i]) && !curIdiomWord.IsIgnoreBarrier)
                {
                    state.IsDone = false;
                    state.IsRight = false;
                    break;
                }
                if (CurrentIdiomData.IsAnswer(indexs[i]) && !curIdiomWord.IsDone)
                {
                    if (!curIdiomWord.IsSignWord)
                    {
                        state.IsDone = false;
                    }
                    if (!curIdiomWord.IsRight)
                    {
                        state.IsRight = false;
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// 得到转盘的随机数
        /// </summary>
        /// <returns>随机数</returns>
        public int GetTurntableIndex()
        {
            // Weighted draw. A random value in [0, WeightTotle) is walked through the running sum
            // of rows with positive weight. With weights 10, 0, 30 and a draw of 25, the sum
            // reaches 10, then 40 > 25 picks the third row. The result is TemplateId - 1, and the
            // loop repeats while nothing is picked or the picked row has no weight.
            int index = -1;
            while (index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateZhuanPan>(index + 1).Weight <= 0)
            {
                int random = UnityEngine.Random.Range(0, TableTemplateZhuanPan.WeightTotle);
                int wight = 0;
                bool isDone = false;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateZhuanPan>((tableRow) =>
                {
                    if(tableRow.Weight <= 0)
                    {
                        return;
                    }
                    wight += tableRow.Weight;
                    if (!isDone && wight > random)
                    {
                        index = tableRow.TemplateId - 1;
                        isDone = true;
                    }
                });
            }
            return index;
        }

        /// <summary>
        /// 当前可以仙授的Id组
        /// </summary>
        public List<int> CanChouXianYouTempalteIds()
        {
            // Keeps companions that are not yet owned, have ChipNum 0, and pass
            // IsKaiFangIdiomXianYou.
            List<int> ids = new List<int>();

            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateGodFriends>((tableRow) =>
            {
                if (GodFriends.Contains(tableRow.TemplateId) || tableRow.ChipNum != 0)
                {
                    return;
                }
                if(!IsKaiFangIdiomXianYou(tableRow.Type,tableRow.RenWu))
                {
                    return;
                }
                ids.Add(tableRow.TemplateId);
            });
            return ids;
        }

        public int GetChouXianYouTemplateId()
        {
            // XunXianTimes goes up on every call. While it is below 3 and a companion can still be
            // drawn, the result is the TableTemplateChouXianYou row whose ItemId is XianYouItemId,
            // taking the last such row in table order, or -1 if there is none. After that, a
            // weighted draw is used.
            var canChouXianYouTempalteIds = CanChouXianYouTempalteIds();
            bool isCanChouXianYou = canChouXianYouTempalteIds.Count > 0;
            int id = -1;
            if (XunXianTimes < 3 & isCanChouXianYou)
            {
                XunXianTimes++;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateChouXianYou>((tableRow) =>
                {
                    if (tableRow.ItemId == XianYouItemId )
                    {
                        id = tableRow.TemplateId;
                    }
                });
                return id;
            }

            XunXianTimes++;
            // The total counts only rows eligible in this call, leaving out XianYouItemId rows
            // when no companion can be drawn. It uses the same filter as the draw loop below, so
            // the random value lands inside the summed range.
            int weightTotle = 0;
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateChouXianYou>((tableRow) =>
            {
                if(tableRow.Weight <= 0)
                {
                    return;
                }
                if (tableRow.ItemId == XianYouItemId && !isCanChouXianYou)
                {
                    return;
                }
                weightTotle += tableRow.Weight;
            });
     
            // Redraws until a row with positive weight is picked. Unlike GetTurntableIndex, id
            // holds TemplateId itself, not TemplateId - 1.
            while (id == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateChouXianYou>(id).Weight <= 0)
            {
                int random = UnityEngine.Random.Range(0, weightTotle);
                int wight = 0;
                bool isDone = false;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateChouXianYou>((tableRow) =>
                {
                    if(tableRow.Weight <= 0)
                    {
                        return;
                    }
                    if (tableRow.ItemId == XianYouItemId && !isCanChouXianYou)
                    {
                        return;
                    }
                    wight += tableRow.Weight;
                    if (!isDone && wight > random)
                    {
                        id = tableRow.TemplateId;
                        isDone = true;
                    }
                });
            }
            return id;
        }

        public int GetGodFirendId()
        {
            // Picks uniformly among drawable companions. An empty list logs an error and returns
            // -1.
            var canChouXianYouTempalteIds = CanChouXianYouTempalteIds();
            if (canChouXianYouTempalteIds.Count <= 0)
            {
                LogManager.LogError("canChouXianYouTempalteIds.Count <= 0");
                return -1;
            }
            int random = UnityEngine.Random.Range(0, canChouXianYouTempalteIds.Count);
            return canChouXianYouTempalteIds[random];
        }

        /// <summary>
        /// 添加道具
        /// </summary>
        /// <param name="id">道具Id</param>
        /// <param name="count">数量</param>
        public void AddItem(int id, float count, int templateId = -1)
        {
            // count is truncated to int for every item. An id with no case still reaches the save
            // and the refresh signals. Stamina goes through SetTiLi, which saves and dispatches on
            // its own and can refuse a spend.
            switch (id)
            {
                case 1://金币
                    Gold += (int)count;
                    break;
                case 3://解锁
                    DeblockingCount += (int)count;
                    break;
                case 4://体力
                    SetTiLi((int)count);
                    break;
                case 5://偷看
                    HintCount += (int)count;
                    break;
                case 6://仙友
                    // A companion is added only for a positive template id not already owned, and
                    // it also gets a chip count entry of 0.
                    if(templateId > 0 && !GodFriends.Contains(templateId))
                    {
                        GodFriends.Add(templateId);
                        GodFriendsChipNum.Add(templateId,0);
                    }
                    break;
            }
            SaveData();
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainUIRefreshSignal.Dispatch();
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomFillInTheBlankUIRefreshSignal.Dispatch();
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomFillInTheBlankSuccessUIRefreshSignal.Dispatch();
        }

        public List<List<int>> GetSortIndexsLeftUpToRightDown()
        {
            // Groups word list positions by anti-diagonal X + Y, from 0 to 2 * (side - 1). A board
            // 9 wide has 17 possible lines; empty lines are dropped, so cells fan out from top
            // left to bottom right. Within a line, positions keep IdiomWords order.
            List<List<int>> temp = new List<List<int>>();
            int sumGridNum = 0;
            for (int i = 0, j = (WordMaxLengthOfSide - 1) * 2; i <= j; i++)
            {
                List<int> oneLine = new List<int>();
                for (int k = 0; k < CurrentIdiomData.IdiomWords.Count; k++)
                {
                    IdiomWord idiomWord = CurrentIdiomData.IdiomWords[k];
                    if ((idiomWord.X + idiomWord.Y) == i)
                    {
                        oneLine.Add(k);
                        sumGridNum++;
                    }
                }
                if (oneLine.Count > 0)
                {
                    temp.Add(oneLine);
                }
            }
            return temp;
        }

        /// <summary>
        /// 得到下一级台阶数据,null表示已经是最高等级数据
        /// </summary>
        /// <param name="level">等级</param>
        /// <returns></returns>
        public TableTemplateRole GetNextLevelTemplateRole(int level)
        {
            // Walks the Role table and keeps the first row in table order whose FinishLevel
            // exceeds level. The second delegate reports true once a row is held. The result is
            // null when no row qualifies.
            TableTemplateRole tableTemplateRole = null;
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateRole>((tableRow) =>
            {
                if (tableRow.FinishLevel > level)
                {
                    tableTemplateRole = tableRow;
                }
            },(TableTemplateRole tableRow)=>{
                return tableTemplateRole != null;
            });

            return tableTemplateRole;
        }
        
        public string GetYangChengIconName(string yangCheng,string buWei,int level)
        {
            // Builds the sprite name: ("A", "B", 3) gives Image_A_B_Lv3.
            return string.Format("Image_{0}_{1}_Lv{2}",yangCheng,buWei,level);
        }

        public void SetYangChengIcon(Image image,string yangCheng,string buWei,int level)
        {
            // If the sprite for level cannot be set, steps down one level at a time, with 2 or
            // below going to 1, and tries again. The nearest lower icon that exists is shown, and
            // the loop ends only once a sprite is set.
            int newLevel = level;
            bool isOk = RSpriteLoader.SetSprite(image, GetYangChengIconName(yangCheng, buWei, level));
            while (!isOk)
            {
                newLevel = newLevel <= 2 ? 1 : newLevel - 1;
                isOk = RSpriteLoader.SetSprite(image, GetYangChengIconName(yangCheng, buWei, newLevel));
            }
        }

        /// <summary>
        /// 得到养成的人物的spine
        /// </summary>
        /// <param name="spine"></param>
        /// <param name="level"></param>
        public void SetYangChengSpine(SkeletonGraphic spine, int level)
        {
            // Level 3 resolves the parts Player, Q3 and Q3_SkeletonData, joined by
            // PathUtils.CombinePath.
            string url = PathUtils.CombinePath(new string[]{"Player",
                                                            "Q" + level,
                                                            "Q" + level + "_SkeletonData"});
            RSkeletonDataAssetLoader.SetSkeletonDataAsset(spine, url);
        }

        /// <summary>
        /// 得到仙友的spine
        /// </summary>
        /// <param name="spine"></param>
        /// <param name="name">仙友名称</param>
        public void SetIdiomXianYouSpine(SkeletonGraphic spine, string name)
        {
            // The folder uses name as given, while the file name uses its lower-case form plus
            // _SkeletonData.
            string url = PathUtils.CombinePath(new string[]{"DaXia",
                                                            name,
                                                            name.ToLower() + "_SkeletonData"});
            RSkeletonDataAssetLoader.SetSkeletonDataAsset(spine, url);
        }
        
        public void SetIdiomXianYouIcon(Image image,string type, string name, string buWei = "")
        {
            // An empty buWei gives Image_{type}_{name}; otherwise _{buWei} is appended.
            string icon = string.Format("Image_{0}_{1}" + (string.IsNullOrEmpty(buWei) ? "" : "_{2}"),type,name,buWei);
            RSpriteLoader.SetSprite(image,icon);
        }

        /// <summary>
        /// 是否开放限友,通过Type，和RenWu
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns>返回true为开放</returns>
        public bool IsKaiFangIdiomXianYou(string type, string name)
        {
            // A companion counts as open exactly when TableTemplateSprite lists its
            // Image_{type}_{name}_JianYing sprite.
            string icon = string.Format("Image_{0}_{1}_JianYing", type, name);
            TableTemplateSprite.IsExist(icon);
            return TableTemplateSprite.IsExist(icon);
        }

        /// <summary>
        /// 获得当前养成模版
        /// </summary>
        /// <returns>null表示已经是最高等级</returns>
        public TableTemplateRole GetYangChengTemplate()
        {
            
            // Walks the finish-level keys in dictionary enumeration order. For each key that Level
            // has passed, returns that template if its track (RoleLevel, HomeLevel or
            // XunXianTimes, by Type) is still below the template's Level. The first key not passed
            // ends the search with null.
            Dictionary<int, TableTemplateRole> finishRoleTemplates = TableTemplateRole.RoleFinishLevelTemplates;
            List<int> keys = finishRoleTemplates.Keys.ToList();
            List<TableTemplateRole> values = finishRoleTemplates.Values.ToList();
            for (int i = 0; i < keys.Count; i++)
            {
                if (Level > keys[i])
                {
                    TableTemplateRole roleTemplate = values[i];
                    if (roleTemplate.Type == IdiomYangChengType.ROLE && RoleLevel < roleTemplate.Level
                        || roleTemplate.Type == IdiomYangChengType.HOME && HomeLevel < roleTemplate.Level
                        || roleTemplate.Type == IdiomYangChengType.TANKE_CARD && XunXianTimes < roleTemplate.Level)
                    {
                        return roleTemplate;
                    }
                }
                else
                {
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// 获得下一个养成模版
        /// </summary>
        /// <returns>null表示已经是最高等级</returns>
        public TableTemplateRole GetNextYangChengTemplate()
        {
            
            Dictionary<int, TableTemplateRole> finishRoleTemplates = TableTemplateRole.RoleFinishLevelTemplates;
            List<int> keys = finishRoleTemplates.Keys.ToList();
            List<TableTemplateRole> values = finishRoleTemplates.Values.ToList();
            // Level 1 returns the first template. Otherwise it finds i with keys[i] < Level <=
            // keys[i + 1] and returns values[i + 1] if its track is not yet at that level. With
            // keys 10, 20, 30 and Level 15, that is values[1]. Reaching the last key returns null.
            if (Level == 1) {
                return values[0];
            }
            for (int i = 0; i < keys.Count; i++)
            {
                if (i == keys.Count - 1) {
                    return null;
                }
                if (Level > keys[i] && Level <= keys[i + 1])
                {
                    TableTemplateRole roleTemplate = values[i + 1];
                    if (roleTemplate.Type == IdiomYangChengType.ROLE && RoleLevel < roleTemplate.Level
                        || roleTemplate.Type == IdiomYangChengType.HOME && HomeLevel < roleTemplate.Level
                        || roleTemplate.Type == IdiomYangChengType.TANKE_CARD && XunXianTimes < roleTemplate.Level)
                    {
                        return roleTemplate;
                    }
                }
            }
            return null;
        }

        //--------------------------成语随机奖励--------------------------//
        //提示音
        public void PlayHongBaoLaiLe()
        {
            // The sound is skipped while IsTurnGetRed is set or while the cash delivery detail UI
            // is open.
            if (IsTurnGetRed ||
                Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.CashDeliveryDetail))
            {
                return;
            }
            ManagerMediator.AudioManager.PlayAudio(AudioId.HongBaoLaiLa);
        }
        /// <summary>
        /// 展示原生，在当前关卡加载出来（最后一步加载出来）
        /// </summary>
        /// <param name="posy">展示位置</param>
        public void ShowNative(int posy = 300)
        {
            // Does nothing when IsNextVersion is true or in a debug build. The flag is set before
            // any load starts, so a load that finishes after CleanNative does not show the ad.
            if (ConfigManager.AppInfoConfig.IsNextVersion() || NativeCodeGlobalInterface.IsDebug())
            {
                return;
            }
            IsNeedShowNative = true;
            if(IdiomSDKManager.readyNative())
            {
                IdiomSDKManager.isShowNative = true;
                IdiomSDKManager.showNative(posy);
            }
            else
            {
                IdiomSDKManager.loadNative(() => {
                    if (IsNeedShowNative)
                    {
                        IdiomSDKManager.isShowNative = true;
                        IdiomSDKManager.showNative(posy);
                    }
                });
            }
        }

        /// <summary>
        /// 展示原生时加载一个新的原生在当前关卡加载出来待使用（切换关卡时会自动切换展示）
        /// </summary>
        public void CleanNative()
        {
            // Clears the pending request. If an ad is showing, it is cleaned up and another load
            // starts, so a loaded ad is ready for the next ShowNative.
            IsNeedShowNative = false;
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.isShowNative = false;
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative(); 
            }
        }

        /// <summary>
        /// 检查是否出现随机奖励
        /// </summary>
        /// <param name="parent">父节点</param>
        /// <param name="location">出现位置</param>
        public void CheckRandomReward(Transform parent, RandomRewardTransLocation location)
        {
            // Does nothing when IsNextVersion is true.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                return;
            }

            // Each location keeps its own reward object: StartGame uses the main-view one, and
            // every other location uses the in-game one.
            Transform RandomRewardObject;
            if (location == RandomRewardTransLocation.StartGame)
            {
                RandomRewardObject = randomRewardMainViewTrans;
            }
            else
            {
                RandomRewardObject = randomRewardGameViewTrans;
            }

            // Nothing appears unless a reward is already pending or at least 3 stamina spends have
            // happened since the last reset.
            if (!HasRandomReward && ConsumePhysicPower < 3)
            {
                return;
            }
            // A prefab is loaded only when the location has no object yet. The callback stores it
            // in that location's field, draws an item id if none is pending, and wires the click.
            if (RandomRewardObject == null)
            {
                RInstancePrefabLoader.Load(PathUtils.IdiomRewardResourcePath, true, parent, (isOk, obj) => {
                    if (isOk)
                    {
                        if (location == RandomRewardTransLocation.StartGame)
                        {
                            randomRewardMainViewTrans = ((GameObject)obj).transform;
                            RandomRewardObject = randomRewardMainViewTrans;
                        }
                        else
                        {
                            randomRewardGameViewTrans = ((GameObject)obj).transform;
                            RandomRewardObject = randomRewardGameViewTrans;
                        }
                        obj.name = "IdiomReward";

                        if (RandomRewardItemId <= 0)
                        {
                            RandomRewardItemId = GetRandomRewardID();
                        }

                        // Item id 1, which AddItem treats as gold, shows the gold icon; any other
                        // id shows the red-packet icon. A click opens the reward UI with the item
                        // id and the truncated count.
                        int itemID = ManagerMediator.DataManager.GetTableData<TableTemplateRandomReward>(RandomRewardItemId).ItemId;
                        float count = ManagerMediator.DataManager.GetTableData<TableTemplateRandomReward>(RandomRewardItemId).Count;
                        RSpriteLoader.SetSprite(RandomRewardObject.Find("Reward").Find("Icon").GetComponent<Image>(), itemID == 1 ? SpriteId.W_Gold_g : SpriteId.W_RedPacket);
                        //添加点击事件
                        RandomRewardObject.Find("Reward").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OpenReward(itemID, (int)count);
                        });

                    }
                });
            }
            // This runs right after the load request, before the prefab callback may fire. The
            // reward is marked pending and saved, and the spend counter is reset, whether or not
            // the prefab loads.
            HasRandomReward = true;
            SaveData();
            ConsumePhysicPower = 0;
        }

        /// <summary>
        /// 随机奖励的隐藏
        /// </summary>
        public void HideRandomReward()
        {
            // Destroys whichever reward objects exist. The fields are not set to null, but after
            // destruction Unity's overloaded null check treats them as null, so a later
            // CheckRandomReward loads new ones. HasRandomReward and RandomRewardItemId are left as
            // they are.
            if (randomRewardMainViewTrans != null)
            {
                GameObject.Destroy(randomRewardMainViewTrans.gameObject);
            }
            if (randomRewardGameViewTrans != null)
            {
                GameObject.Destroy(randomRewardGameViewTrans.gameObject);
            }
        }

        /// <summary>
        /// 随机得到一个随机奖金的Id
        /// </summary>
        /// <returns>Id</returns>
        private int GetRandomRewardID()
        {
            // Same weighted draw as GetTurntableIndex, but returns TemplateId directly and repeats
            // while the picked row has no positive weight.
            int index = -1;//从0开始
            while (index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateRandomReward>(index).Weight <= 0)
            {
                int random = UnityEngine.Random.Range(0, TableTemplateRandomReward.WeightTotle);
                int wight = 0;
                bool isDone = false;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateRandomReward>((tableRow) =>
                {
                    if (tableRow.Weight <= 0)
                    {
                        return;
                    }
                    wight += tableRow.Weight;
                    if (!isDone && wight > random)
                    {
                        index = tableRow.TemplateId;
                        isDone = true;
                    }
                });
            }
            return index;
        }

        //请求道具
        private void OpenReward(int id, int count)
        {
            // The reward UI receives the item id and the count, in that order, as ShowParams.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.IdiomReward,
                ShowParams = new object[]{id, count}
            });
        }

        public bool IsYYB()
        {
            // Compares the native package name with a fixed string; string.Equals is
            // case-sensitive.
            return NativeCodeGlobalInterface.GetPackageName().Equals("cn.pic.idiom.yyb");
        }

        //隐藏红包按钮
        public bool IsNotShowRed()
        {
            // Red packets are hidden when IsNextVersion is true or IsHaveADNoRed is set.
            return ConfigManager.AppInfoConfig.IsNextVersion() || IsHaveADNoRed;
        }

        /// <summary>
        /// 红包重新计时
        /// </summary>
        public void RestartCheckRedPackageTime()
        {
        }
        /// <summary>
        /// 红包初始化
        /// </summary>
        public void RedPckageInit()
        {
            // Exits when red packets are hidden or the manager instance is null. Otherwise it sets
            // the first-show wait and the cash limit from IdiomSDKManager, and turns on logging in
            // debug builds. It then initializes with a RedPacketListenerCustom and the app's
            // red-packet time, sets the tip text, and shows the entry.
            if (IsNotShowRed())
            {
                return;
            }
            
            if(RedPacketManager.Instance == null)
            {
                return;
            }
            //等待多久第一次展示
            RedPacketManager.Instance.SetWaitOpenTriggerInterval(10);
            int count = IdiomSDKManager.GetRedValue();
            //设置红包最大值
            RedPacketManager.Instance.SetMaxCashLimit(count);
            //开启红包日志
            RedPacketManager.Instance.IsOpenLog(NativeCodeGlobalInterface.IsDebug());

            string name = IdiomSDKManager.GetRedPackageName();
            LogManager.LogWarning("RedName:"+name);
            //伪装包名
            RedPacketManager.Instance.SetFakerPackName(name);
            //初始化红包
            RedPacketManager.Instance.Init(new RedPacketListenerCustom(), ConfigManager.AppInfoConfig.GetAppRedTime(), 10);
            //设置领取提示
            RedPacketManager.Instance.SetGetRedPacketTips(ManagerMediator.TextDict.GetString(TextDictType.GetRedPacketCondition));
            //展示红包入口
            RedPacketManager.Instance.Show();
        }
        /// <summary>
        /// 点击大红包
        /// </summary>
        public void CheckRedPackage()
        {
            // Does nothing when the red-packet manager instance is null.
            if(RedPacketManager.Instance == null)
            {
                return;
            }
            
            int rightCount = 0;
            for (int i = 0; i < CurrentIdiomData.IdiomWords.Count; i++)
            {
                if (CurrentIdiomData.IdiomWords[i].IsDone)
                {
                    rightCount++;
                }
            }
            // When no word is left undone, the level is complete and no check is made.
            if(CurrentIdiomData.IdiomWords.Count - rightCount <= 0)
            {
                return;
            }

            // Triggers a check on level 1 once at least 2 words are done, or anywhere once
            // TotalRightIdiomCount reaches 2. The counter is reset to 0 before the check.
            if (((Level == 1 && rightCount >= 2) || TotalRightIdiomCount >= 2))
            {
                TotalRightIdiomCount = 0;
                RedPacketManager.Instance.CheckRedPacket();
            }
        }

        /// <summary>
        /// 主动停止红包动画出现
        /// </summary>
        public void StopCheckRedPackage()
        {
        }
        public bool InitSignData(DateTime today)
        {
            // Returns true when fewer than 7 sign-ins exist and the last sign date differs from
            // today's date. From 7 sign-ins on, it always returns false.
            if (GetSignNum() < 7)
            {
                DateTime lastSignDay = GetLastSignDay();
                return !IsOneDay(lastSignDay, today);
            }
            return false;
        }
        public int SignIn(DateTime time)
        {
            // The date is stored before the count goes up; SaveData then saves the GameRecord that
            // holds both. A count of 3 becomes 4 and is returned.
            SetSignData(time);
            int num = GetSignNum() + 1;
            SetSignNum(num);
            SaveData();
            return num;
        }

        public bool IsOneDay(DateTime t1, DateTime t2)
        {
            // Only the calendar date parts are compared, so any two times on the same day match.
            return t1.Date == t2.Date;
        }

        public int GetSignNum()
        {
            return UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signNum;
        }

        private void SetSignNum(int num)
        {
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signNum = num;
        }

        public DateTime GetLastSignDay()
        {
            // An empty stored value is first replaced by DateTime.MinValue written as text and
            // then parsed back. DateTime.ToString and DateTime.Parse both use the current culture.
            string str = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signData;
            if (string.IsNullOrEmpty(str))
            {
                SetSignData(DateTime.MinValue);
                str = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signData;
            }
            return DateTime.Parse(str);
        }

        void SetSignData(DateTime data)
        {
            // Stored as DateTime.ToString text in the role record. It reaches disk only when
            // SaveData or GameRecord.Save runs afterwards.
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.signData = data.ToString();
        }
    }
}
