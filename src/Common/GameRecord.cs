/*
 * Stores three layers of settings as JSON strings in Unity PlayerPrefs: a device-wide
 * SystemSetting under a fixed key, an AccountSetting under an account name, and a RoleSetting
 * under the numeric role id. GameRecord loads these lazily through its properties. SaveAccoundInfo
 * switches the remembered account, updates SystemSetting.LastAccount and then writes all records.
 * PlayerPrefsSystem is a singleton wrapper that sends int, float and string values to the matching
 * PlayerPrefs call by runtime type, and by default flushes to disk after each write. Account
 * depends on System already being loaded, and RoleId must be set before role data is read or
 * written.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Context.UI;
using DataPacker;
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    public class GameRecord
    {
        // 系统设置标记key
        private const string _systemSettingKey = "SystemSetting";

        /// <summary>
        /// Filled by the constructor through Load, and LoadSystem never leaves it null, so the null
        /// check in the getter only guards use before construction finishes.
        /// </summary>
        private SystemSetting _system;
        public SystemSetting System
        {
            get
            {
                if (_system == null)
                {
                    LoadSystem();
                }
                return _system;
            }
        }

        private AccountSetting _account;
        public AccountSetting Account
        {
            get
            {
                // Loads only once _system exists, using System.LastAccount as the storage key. If
                // nothing is stored under that key, a fresh AccountSetting is returned instead of
                // null.
                if (_account == null && _system != null)
                {
                    LoadAccount(System.LastAccount);
                }
                return _account;
            }
        }

        private RoleSetting _role;
        public RoleSetting Role
        {
            get
            {
                // While RoleId is still -1, the first access yields an empty RoleSetting and logs
                // an error once. After that _role is non-null, so the getter no longer reloads.
                if (_role == null)
                {
                    LoadRole();
                }
                return _role;
            }
        }

        /// <summary>
        /// -1 means no role is selected yet. LoadRole and SaveRole both skip PlayerPrefs while it
        /// holds.
        /// </summary>
        private long _roleId = -1;
        public long RoleId
        {
            get { return _roleId; }
            // Assigning the id reloads immediately and replaces the in-memory role with the record
            // stored under the new id, or a fresh one. Unsaved changes to the previous role are
            // lost unless SaveRole runs before the switch.
            set
            {
                _roleId = value;
                LoadRole();
            }
        }

        public GameRecord()
        {
            Load();
        }

        [IDTag(1)]
        private void Load()
        {
            LoadSystem();
        }

        [IDTag(1)]
        public void SaveAccoundInfo(string account, string password)
        {
            // Channel and SDK data come from the account record currently held, loaded through
            // Account if needed. Calling this with only a new password therefore keeps those
            // values.
            SaveAccoundInfo(account, password, Account?.LastChannel, Account?.SDKData);
        }

        [IDTag(0)]
        public void SaveAccoundInfo(string account, string password, string channelID, SDKData sDKData)
        {
            // An empty account name is ignored and nothing is written.
            if (string.IsNullOrEmpty(account))
            {
                return;
            }

            if (_system == null)
            {
                LoadSystem();
            }

            // On an account switch the remembered account changes, a loaded role is reloaded from
            // its stored record, and red-point state is cleared.
            if (System.LastAccount != account)
            {
                System.LastAccount = account;
                if (_role != null)
                {
                    LoadRole();
                }

                Singleton<UIRedPointManager>.Instance.Clear();
            }


            // Loads only when no account record is in memory; an already loaded record is reused
            // and its fields are overwritten below.
            if (_account == null)
            {
                LoadAccount(account);
            }

            _account.LastPassword = password;
            _account.LastChannel = channelID;
            _account.SDKData = sDKData;
            // Writes system, account and role records. Each write flushes through
            // PlayerPrefsSystem.SetString's default, so this can trigger up to three disk saves.
            Save();
        }

        [IDTag(1)]
        public void Save()
        {
            SaveSystem();
            SaveAccount();
            SaveRole();
        }

        public void LoadSystem()
        {
            string content = Load(_systemSettingKey);
            // A missing key returns an empty string, which yields null here. A JSON payload that
            // does not convert to SystemSetting also gives null through the `as` cast, and both
            // cases fall back to a new SystemSetting on the next line.
            _system = string.IsNullOrEmpty(content)
                ? null
                : JsonUtil.ImportFromJsonContent(content, typeof(SystemSetting)) as SystemSetting;
            _system = _system ?? new SystemSetting();
        }

        public void SaveSystem()
        {
            if (_system == null)
            {
                return;
            }

            Save(_systemSettingKey, JsonUtil.ToJson(_system));
        }

        /// <summary>
        /// Uses the same fallback as LoadSystem: no stored content or a failed cast leaves _account
        /// as a fresh AccountSetting, never null.
        /// </summary>
        public void LoadAccount(string account)
        {
            string content = Load(account);
            _account = string.IsNullOrEmpty(content)
                ? null
                : JsonUtil.ImportFromJsonContent(content, typeof(AccountSetting)) as AccountSetting;
            _account = _account ?? new AccountSetting();
        }

        public void SaveAccount()
        {
            // The account object does not carry its own key, so it can only be written once
            // System.LastAccount names the account.
            if (_account == null || _system == null || string.IsNullOrEmpty(_system.LastAccount))
            {
                return;
            }

            Save(_system.LastAccount, JsonUtil.ToJson(_account));
        }

        /// <summary>
        /// Unlike the system and account loaders, a stored payload that fails the `as` cast leaves
        /// _role null. The fresh object created first only survives on the -1 path.
        /// </summary>
        void LoadRole()
        {
            if (_role == null)
            {
                _role = new RoleSetting();
            }

            if (_roleId == -1)
            {
                LogManager.LogError("LoadRole _roleId is invalid!");
                return;
            }

            // The storage key is the decimal text of the id; for example, role 10023 is read from
            // and written to key "10023".
            var content = Load(_roleId.ToString());
            if (!string.IsNullOrEmpty(content))
            {
                _role = JsonUtil.ImportFromJsonContent(content, typeof(RoleSetting)) as RoleSetting;
            }
            else
            {
                _role = new RoleSetting();
            }
        }

        public void SaveRole()
        {
            // Unlike LoadRole, this logs at normal level and leaves _role untouched.
            if (_roleId == -1)
            {
                LogManager.Log("SaveRole _roleId is invalid!（可能调用时机太早）");
                return;
            }

            if (_role == null)
            {
                return;
            }

            Save(_roleId.ToString(), JsonUtil.ToJson(_role));
        }

        [IDTag(0)]
        private string Load(string key)
        {
            // GetString defaults to an empty string, which every loader above treats as no stored
            // record.
            return Singleton<PlayerPrefsSystem>.Instance.GetString(key);
        }


        [IDTag(0)]
        private void Save(string sKey, string sValue)
        {
            Singleton<PlayerPrefsSystem>.Instance.SetString(sKey, sValue);
        }

        /// <summary>
        /// Updates or adds the entry for lastServerId in the SystemSetting reached through
        /// ManagerMediator.GameRecord, then writes this instance's system record. With the default
        /// arguments an existing entry's name and level are overwritten with empty strings.
        /// </summary>
        public void SetSystemSettingPlayerInfo(int lastServerId, string playerName = "", string playerLevel = "")
        {
            if (ManagerMediator.GameRecord.System.AccountServerInfoList.ContainsKey(lastServerId))
            {
                ManagerMediator.GameRecord.System.AccountServerInfoList[lastServerId].RoleName = playerName;
                ManagerMediator.GameRecord.System.AccountServerInfoList[lastServerId].RoleLevel = playerLevel;
            }
            else
            {
                ManagerMediator.GameRecord.System.AccountServerInfoList.Add(lastServerId, new SystemSetting.AccountServerData
                    (playerName, playerLevel));
            }

            SaveSystem();
        }
    }

    /// <summary>
    /// Singleton facade over PlayerPrefs. Setters take an isSaveImmediately flag that defaults to
    /// true, and the array helpers spread one logical value over indexed keys.
    /// </summary>
    public class PlayerPrefsSystem : Singleton<PlayerPrefsSystem>
    {
        /// <summary>
        /// 清除历史数据
        /// </summary>
        public void Clear()
        {
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// 同步, 将所有改动保存到硬盘
        /// 如果只修改1个或几个Key, 建议用SetString(key, value)或GetString方式; 
        /// 如修改大部分数据, 建议用GetCache后修改缓存, 保存时调用SaveToPlayerPref
        /// </summary>
        public void Save()
        {
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 删除 键为key 的value
        /// 若该值不存在, 不产生错误
        /// </summary>
        public void DeletePref(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        /// <summary>
        /// 查找对应的key在不在
        /// </summary>
        public bool HasPref(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        /// <summary>
        /// Flushes to disk after the write unless isSaveImmediately is false; batch writes can pass
        /// false and call Save once.
        /// </summary>
        public void SetInt(string key, int value, bool isSaveImmediately = true)
        {
            SetValue(key, value, isSaveImmediately);
        }

        public int GetInt(string key, int defaultValue = -1)
        {
            return GetValue(key, defaultValue);
        }

        public void SetFloat(string key, float value, bool isSaveImmediately = true)
        {
            SetValue(key, value, isSaveImmediately);
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            return GetValue(key, defaultValue);
        }

        public void SetString(string key, string value, bool isSaveImmediately = true)
        {
            SetValue(key, value, isSaveImmediately);
        }

        public string GetString(string key, string defaultValue = "")
        {
            // Calls GetValue<object> so the runtime type check sees string, then casts back. A
            // null defaultValue would throw inside GetValue, so callers must pass a non-null
            // default.
            return (string) GetValue<object>(key, defaultValue);
        }

        [IDTag(0)]
        public void SetValueList(string key, int[] value, bool isSaveImmediately = true)
        {
            SetValueArray(key, value, isSaveImmediately);
        }

        [IDTag(0)]
        public int[] GetValueList(string key, int count, int defaultValue = -1)
        {
            return GetValueArray(key, count, defaultValue);
        }

        [IDTag(1)]
        public void SetValueList(string key, float[] value, bool isSaveImmediately = true)
        {
            SetValueArray(key, value, isSaveImmediately);
        }

        [IDTag(1)]
        public float[] GetValueList(string key, int count, float defaultValue = 0)
        {
            return GetValueArray(key, count, defaultValue);
        }

        [IDTag(2)]
        public void SetValueList(string key, string[] value, bool isSaveImmediately = true)
        {
            SetValueArray(key, value, isSaveImmediately);
        }

        [IDTag(2)]
        public string[] GetValueList(string key, int count, string defaultValue = "")
        {
            return GetValueArray(key, count, defaultValue);
        }

        private void SetValue<T>(string key, T value, bool isSaveImmediately = true)
        {
            // The branch depends on the runtime type, not T. Types other than int, float and
            // string are not stored, but the flush below still runs. A null value throws at
            // GetType.
            Type type = value.GetType();
            if (typeof(int) == type)
            {
                PlayerPrefs.SetInt(key, (int) (object) value);
            }
            else if (typeof(float) == type)
            {
                PlayerPrefs.SetFloat(key, (float) (object) value);
            }
            else if (typeof(string) == type)
            {
                PlayerPrefs.SetString(key, (string) (object) value);
            }

            if (isSaveImmediately)
            {
                Save();
            }
        }

        private T GetValue<T>(string key, T defaultValue)
        {
            // For a type that matches no branch, the default passes through unchanged.
            object value = defaultValue;
            Type type = defaultValue.GetType();
            if (typeof(int) == type)
            {
                value = PlayerPrefs.GetInt(key, (int) (object) defaultValue);
            }
            else if (typeof(float) == type)
            {
                value = PlayerPrefs.GetFloat(key, (float) (object) defaultValue);
            }
            else if (typeof(string) == type)
            {
                value = PlayerPrefs.GetString(key, (string) (object) defaultValue);
            }

            return (T) value;
        }

        private void SetValueArray<T>(string key, T[] value, bool isSaveImmediately = true)
        {
            if (value == null)
            {
                return;
            }

            for (int i = 0; i < value.Length; ++i)
            {
                // Element i goes under key plus its index. For example, key "Slot" with three
                // elements writes "Slot0", "Slot1" and "Slot2", with a single flush at the end.
                // The length is not stored, so writing a shorter array later leaves the old
                // trailing keys in place.
                SetValue(key + i, value[i], false);
            }

            if (isSaveImmediately)
            {
                Save();
            }
        }

        private T[] GetValueArray<T>(string key, int count, T defaultValue)
        {
            // The caller supplies the element count because it is not persisted. Zero or a
            // negative count returns null, and each missing element takes defaultValue.
            if (count <= 0)
            {
                return null;
            }

            T[] valueList = new T[count];
            for (int i = 0; i < count; ++i)
            {
                valueList[i] = GetValue(key + i, defaultValue);
            }

            return valueList;
        }
    }

    /// <summary>
    /// Per-role game progress and counters, serialized as JSON by GameRecord under the role id. The
    /// field initializers give the values a newly created role starts with.
    /// </summary>
    public class RoleSetting : JsonData
    {
        [Serializable]
        public class IdiomDianGuData
        {
            public bool IsCollected;
            public List<int> WordNums = new List<int>();
            public bool IsFirstGet = true; //是否第一次获取成语
            public bool IsFirstReward = true; //是否第一次获取成语奖励

            /// <summary>
            /// Keeps the caller's list instance rather than copying it, so later changes to that
            /// list show up here.
            /// </summary>
            public IdiomDianGuData(List<int> wordNums, bool isFirstGet = true, bool isCollected = false
                , bool isFirstReward = true)
            {
                WordNums = wordNums;
                IsFirstGet = isFirstGet;
                IsCollected = isCollected;
                IsFirstReward = isFirstReward;
            }
        }

        #region 主界面信息
        public int Level;//关卡等级
        public int RandomLevel;//随机关卡等级
        public bool LastLevelIsPass = true;// 上关是否通过标识
        /// <summary>
        /// -1 means no server has been recorded for this role.
        /// </summary>
        public int ServerId = -1; //上次登录服务器id 
        #endregion

        #region  基础功能字段
        public long RecoverTiLiEndTime;    // 恢复一点体力结束时间
        public int Gold;   //拥有金币
        public int TiLi;    //拥有体力
        public int HintCount;   //拥有提示顺序次数
        public int DeblockingCount; //拥有解锁次数

        public bool FirstRedPacketIsGet;    //第一次红包关卡是否获取
        public int PromotePopupId;  //无法闯入下一关时-推荐的装备关卡id
        public int RemainTimesTurntable;    //转盘剩余次数
        public long LastTimeTurntable;  //最近一次转盘时间

        public int RandomRewardItemId;  //随机奖励id
        public bool HasRandomReward;    //是否有随机奖励
        #endregion

        #region 新手引导

        public bool BeginnerGuidFirstLevel; //第一关新手引导
        public bool BeginnerGuidFirstDeblocking;//第一次解锁新手引导
        public bool BeginnerGuidFirstError; //第一次出错新手引导
        public bool BeginnerGuidFirstAnswer;    //第一次回答正确引导

        #endregion

        #region 大挑战

        public int RoleLevel;
        public int HomeLevel; // 捕梦家园等级
        public List<int> GodFriends = new List<int>(); //获得的神仙好友
        public int XunXianTimes;//今日已寻仙大挑战次数

        #endregion

        #region 挑战
        public int TiaoZhanLevel;//挑战关卡id
        public long PreTiaoZhanTime;
        public long TiaoZhanUseTime;//挑战关卡用时
        public int TiaoZhanTimes;//挑战关卡次数
        public int TiaoZhanTiShiTimes;//挑战提示次数
        #endregion

        #region 修炼

        public int XiuLianLevel;//修炼关卡id
        public long PreXiuLianTime;
        public int XiuLianTimes;
        public int XiuLianUseTime;//修炼关卡用时
        public int XiuLianRandomLevel;//修炼随机组id
        #endregion

        #region 广播
        public int MaxRedTimes; //历史最高连续答对次数（广播消息用）
        public int DefaultGuangBoInfoIndex; //广播玩法状态
        #endregion

        #region 红包
        public int ShowVideoCount;  //广告观看次数（红包）
        public int OpenRedPacketCount;  //每日首次领取红包抽奖次数（广播玩法用）
        #endregion

        #region 抽奖
        public long LastGetChouJiangTime;   //上次抽奖时间
        #endregion

        #region 公众号
        public bool IsHaveSub;  //是否订阅
        #endregion

        public bool HaveAgreement = false;//是否同意协议

        //================================================华丽的分割线

        public long LastShowInterstitialAdTime; //最近一次展示插屏广告时间（6像素方块成语）
        public int RemainTimesDianJiangTai; //领取奖励的剩余次数（点将台）
        public long LastTimeDianJiangTai;  //最近一次领取点将台奖励时间（点将台）
        public HeroChipsSerializableDictionary GodFriendsChipNum = new HeroChipsSerializableDictionary(); //获得的神仙好友
        public List<int> HeroIds = new List<int>(); //已解锁的武将Ids
        public ChatPrivateSerializableDictionary ChatPrivateDictionary = new ChatPrivateSerializableDictionary();

        //成语古墓
        public IdiomDianGuCollectionSerializableDictionary IdiomDianGuDictionary =
            new IdiomDianGuCollectionSerializableDictionary();

        public int signNum;
        public string signData;
        public string CashDeliveryDatas; //已领取的提现分期信息
        public string RedDispatchRecord; //领红包缓存记录
        public long LastLoginTime; //上次登录时间
    }


    /// <summary>
    /// Device-wide settings, serialized as JSON by GameRecord under the SystemSetting key. They
    /// hold the last account, recently used servers, audio and quality choices, and per-server role
    /// summaries.
    /// </summary>
    public class SystemSetting : JsonData
    {
        [Serializable]
        public class AccountServerData
        {
            public string RoleName;
            public string RoleLevel;

            public AccountServerData(string roleName, string value)
            {
                RoleName = roleName;
                RoleLevel = value;
            }
        }

        public bool EnteredGame; //true：已进入游戏
        /// <summary>
        /// Private, but marked SerializeField so Unity serialization includes it. It caches the
        /// result of LastServerId.
        /// </summary>
        [SerializeField] private int _lastServerId;
        public const int MaxServerCount = 12;
        public List<int> ServerIds;
        public QualityLevel QualityLevel;
        public bool IsMusicOn;

        /// <summary>
        /// Walks ServerIds, most recent first, and caches the first id that the server list config
        /// still contains. If none matches, the previous cached value stays. A cached value of 0
        /// falls back to the first configured server, or -1 if there is none. Reading this property
        /// changes _lastServerId.
        /// </summary>
        public int LastServerId
        {
            get
            {
                if (ServerIds != null)
                    foreach (int id in ServerIds)
                    {
                        if (ManagerMediator.ConfigManager.ServerListConfig.ExistId(id))
                        {
                            _lastServerId = id;
                            break;
                        }
                    }

                if (_lastServerId == 0)
                {
                    _lastServerId = GetDefaultServerID();
                }

                return _lastServerId;
            }
        }

        /// <summary>
        /// 记录到最近使用区服中
        /// </summary>
        /// <param name="id"></param>
        public void SetServerIds(int id)
        {
            if (ServerIds == null)
            {
                ServerIds = new List<int>();
            }

            // A known id is moved to the front instead of being duplicated, for example [5, 3]
            // becomes [3, 5] for id 3. A new id on a full list first removes the element returned
            // by ContainerUtils.Last, keeping the count at MaxServerCount.
            if (ServerIds.Contains(id))
            {
                ServerIds.Remove(id);
            }
            else if (ServerIds.Count >= MaxServerCount)
            {
                int removeId = ContainerUtils.Last(ServerIds);
                ServerIds.Remove(removeId);
            }

            ServerIds.Insert(0, id);
            // Red-point state is cleared whenever the recent-server list changes.
            Singleton<UIRedPointManager>.Instance.Clear();
        }

        /// <summary>
        /// Returns -1 when the config has no servers, which LastServerId then caches.
        /// </summary>
        public int GetDefaultServerID()
        {
            var config = ManagerMediator.ConfigManager.ServerListConfig.GetFirstServer();
            if (config == null)
            {
                return -1;
            }

            return config.Id;
        }

        //下面字段不需要加逗号，针对以前的版本
        public string LastAccount = string.Empty; //最近一次登录账号
        public int PreLastServerId = -1; //前一次最后登录服务器id
        /// <summary>
        /// Keyed by server id and filled by GameRecord.SetSystemSettingPlayerInfo, with role name
        /// and level stored as strings.
        /// </summary>
        public AccountServerDataSerializableDictionary AccountServerInfoList = new AccountServerDataSerializableDictionary();
        public bool IsUploadLogFiles = true;
        public bool IsSoundEffectOn = true;
        #region 防沉迷
        public string Name;
        public string IdCard;
        public int TodayOnlineTime;
        public long StopTime;
        public long EndTime;
        #endregion
    }
}
