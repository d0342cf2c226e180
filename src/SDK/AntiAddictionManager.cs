/*
 * Anti-addiction: a player without real-name authentication, or a minor, may play one hour a day.
 * Play time is counted while the game runs and kept per day in PlayerPrefs; when it is used up the
 * player is in the anti-addiction state until the next day. Init (at login and when the game
 * comes back) asks an unauthenticated player once per session to authenticate, and asks again
 * once the time is used up; an authenticated minor is shown the time-limit notice instead.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class AntiAddictionManager : Singleton<AntiAddictionManager>
    {
        private enum RealNameState
        {
            None = 0,
            Minor,
            Adult,
        }

        /// <summary>
        /// 未实名或未成年每天可玩的时间(秒)
        /// </summary>
        private const float LimitedPlaySecondsPerDay = 3600;

        private const int AdultAge = 18;

        private const string RealNameStateKey = "AntiAddictionRealNameState";
        private const string PlayDayKey = "AntiAddictionPlayDay";
        private const string PlaySecondsKey = "AntiAddictionPlaySeconds";
        private const string TimeUpGroupName = "AntiAddictionTimeUp";

        private bool _isCounting;
        private float _countStartTime;
        private bool _isPopupedThisSession;

        /// <summary>
        /// 实名认证界面是否为本次登录的首次弹出（首次弹出可取消后继续游戏）
        /// </summary>
        public bool IsFirstPopupRealnameAuthentication { get; set; }

        /// <summary>
        /// 今天的可玩时间已用完
        /// </summary>
        public bool IsAntiAddictionState => IsLimited && PlayedSeconds >= LimitedPlaySecondsPerDay;

        /// <summary>
        /// 防沉迷结束的时间（明天0点，毫秒时间戳）
        /// </summary>
        public long EndTime => new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();

        /// <summary>
        /// 距防沉迷结束的秒数
        /// </summary>
        public float RemainEndTime => (float)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;

        private RealNameState State => (RealNameState)PlayerPrefs.GetInt(RealNameStateKey, (int)RealNameState.None);

        private bool IsLimited => State != RealNameState.Adult;

        private string Today => DateTime.Today.ToString("yyyyMMdd");

        private float PlayedSeconds
        {
            get
            {
                var saved = PlayerPrefs.GetString(PlayDayKey, string.Empty) == Today ? PlayerPrefs.GetFloat(PlaySecondsKey, 0) : 0;
                return saved + (_isCounting ? Time.realtimeSinceStartup - _countStartTime : 0);
            }
        }

        public void Init()
        {
            if (!IsLimited) return;

            Start(false);
            if (IsAntiAddictionState)
            {
                OpenLimitUI();
            }
            else if (State == RealNameState.None && !_isPopupedThisSession)
            {
                _isPopupedThisSession = true;
                IsFirstPopupRealnameAuthentication = true;
                OpenUI(UIDefine.Name.RealNameAuthentication);
            }
        }

        /// <summary>
        /// 重新开始计时；isRealName为true表示刚完成实名认证
        /// </summary>
        public void Start(bool isRealName)
        {
            SavePlayedSeconds();
            ManagerMediator.TaskQueueManager.StopGroup(TimeUpGroupName);
            if (isRealName) IsFirstPopupRealnameAuthentication = false;
            if (!IsLimited)
            {
                _isCounting = false;
                return;
            }

            _isCounting = true;
            _countStartTime = Time.realtimeSinceStartup;
            var remainSeconds = LimitedPlaySecondsPerDay - PlayedSeconds;
            if (remainSeconds <= 0) return;

            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                SavePlayedSeconds();
                if (IsAntiAddictionState) OpenLimitUI();
            }, remainSeconds, TimeUpGroupName);
        }

        /// <summary>
        /// 实名认证：记下已实名，按身份证号第7-14位的出生日期记下是否成年（读不出日期按未成年）
        /// </summary>
        public void RealNameAuthentication(string name, string idNumber, Action<bool> callback)
        {
            DateTime birthday;
            var isAdult = DateTime.TryParseExact(idNumber.Substring(6, 8), "yyyyMMdd", null,
                System.Globalization.DateTimeStyles.None, out birthday) && birthday.AddYears(AdultAge) <= DateTime.Today;

            SavePlayedSeconds();
            PlayerPrefs.SetInt(RealNameStateKey, (int)(isAdult ? RealNameState.Adult : RealNameState.Minor));
            PlayerPrefs.Save();
            callback?.Invoke(true);
        }

        private void OpenLimitUI()
        {
            IsFirstPopupRealnameAuthentication = false;
            OpenUI(State == RealNameState.None ? UIDefine.Name.RealNameAuthentication : UIDefine.Name.AntiAddiction);
        }

        private static void OpenUI(UIDefine.Name uiName)
        {
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = uiName });
        }

        private void SavePlayedSeconds()
        {
            if (!_isCounting) return;

            var playedSeconds = PlayedSeconds;
            _countStartTime = Time.realtimeSinceStartup;
            PlayerPrefs.SetString(PlayDayKey, Today);
            PlayerPrefs.SetFloat(PlaySecondsKey, playedSeconds);
            PlayerPrefs.Save();
        }
    }
}
