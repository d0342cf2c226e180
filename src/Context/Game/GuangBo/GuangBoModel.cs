/*
 * Drives the rotating broadcast in the shared column and holds the queue used for top notices.
 * PlayGuangBo schedules QueuePlayGuangBo after a 5-second delay. When the top UI belongs to the
 * Main channel, QueuePlayGuangBo picks the next entry of DefaultChannelGuangBoInfos, dispatches
 * its text to GuangBoColumnCommand and saves the advanced index. It then starts an 8-second
 * countdown that hides the column at about 3 seconds left and calls QueuePlayGuangBo again at
 * zero. A non-null _currentPlayingGuangBoInfo marks a running cycle. Init must run before Clear or
 * any top notice, because it creates the queue.
 */
using System;
using System.Collections.Generic;
using strange.extensions.implicitBind;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Login;
using Random = UnityEngine.Random;

namespace com.bribevex.Context.Game.GuangBo
{
    public class TopNoticeObject
    {
        public string _content;
    }
    public class GuangBoModel : Singleton<GuangBoModel>, IModelSingleton
    {
        private const float _speed = 0.01f;
        private const int MaxInfosCount = 100;
        /// <summary>
        /// Returns a fixed 5 seconds; adding GuangBoIntervalTime gives the 8-second countdown per
        /// broadcast.
        /// </summary>
        public int GuangBoCDTime(int length) //获取广播播报时间  跑马灯的CD
        {
            return (int)(5);
        }

        private const float FirstGuangBoDelayTime = 5; //刚进入主场景后过一会在播
        private const float GuangBoIntervalTime = 3; //播完停3秒才能再播
        /// <summary>
        /// Shared with TopNoticeCommand, which enqueues, peeks and dequeues notices here.
        /// </summary>
        public Queue<TopNoticeObject> _topNoticeObject;
        
        /// <summary>
        /// The saved index is clamped to at least 0 here; an index past the end of the list is
        /// handled in QueuePlayGuangBo.
        /// </summary>
        public void Init()
        {
            _topNoticeObject = new Queue<TopNoticeObject>();
            DefaultGuangBoInfoIndex =
                Math.Max(0, UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.DefaultGuangBoInfoIndex);
        }

        /// <summary>
        /// Uses _topNoticeObject, so it throws unless Init has already created the queue.
        /// </summary>
        public void Clear()
        {
            DefaultChannelGuangBoInfos.Clear();
            _topNoticeObject.Clear();
            TableTemplateClientGuangbo.ClearData();
        }

        public void OnLoadData()
        {
            TableTemplateClientGuangbo.InitData();
        }

        public readonly List<GuangBoInfo> DefaultChannelGuangBoInfos = new List<GuangBoInfo>();
        /// <summary>
        /// Position of the next entry to play; it is written to the role record and saved after
        /// each broadcast, and Init reads it back from there.
        /// </summary>
        public int DefaultGuangBoInfoIndex = 0;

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
        /// Non-null while a cycle is running; QueuePlayGuangBo and PlayGuangBo test it through
        /// _isPlayingGuangBo.
        /// </summary>
        private GuangBoInfo _currentPlayingGuangBoInfo;

        /// <summary>
        /// Finds the first sGuangBoUIDic entry whose screen list contains the top UI's name and
        /// returns its channel; no open UI or no match gives All.
        /// </summary>
        private GuangBoDefine.GuangBoChannelType CurrentGuangBoType()
        {
            UIView topActiveUI = Singleton<UIModel>.Instance.GetTopActiveUI();
            if (topActiveUI == null)
            {
                return GuangBoDefine.GuangBoChannelType.All;
            }

            foreach (var pair in GuangBoDefine.sGuangBoUIDic)
            {
                if (pair.Value.Contains(topActiveUI.UIName))
                {
                    return pair.Key;
                }
            }

            return GuangBoDefine.GuangBoChannelType.All;
        }

        private bool _isPlayingGuangBo => _currentPlayingGuangBoInfo != null;

        private void QueuePlayGuangBo()
        {
            // Returns at once while a cycle runs, so a second call cannot start another countdown.
            if (_isPlayingGuangBo)
                return;

            // Hiding first keeps the column hidden whenever this pass ends up playing nothing.
            GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false); //先隐藏

            GuangBoDefine.GuangBoChannelType guangBoChannelType = CurrentGuangBoType();
            string content = string.Empty; //播出的内容

            if (guangBoChannelType == GuangBoDefine.GuangBoChannelType.Main &&
                DefaultChannelGuangBoInfos.Count != 0)
            {
                // Example: 4 entries and a saved index of 7 gives a random start from 0 to 3.
                if (DefaultChannelGuangBoInfos.Count <= DefaultGuangBoInfoIndex)
                {
                    DefaultGuangBoInfoIndex = Random.Range(0, DefaultChannelGuangBoInfos.Count);
                }

                _currentPlayingGuangBoInfo = DefaultChannelGuangBoInfos[DefaultGuangBoInfoIndex];

                int skippedCount = 0;
                // Skips client entries marked IsCanControl while IsGuangBoShow is false, wrapping
                // from the last entry to 0. Example: with 3 entries that are all skippable,
                // skippedCount reaches 3 on the third check and the method returns with no
                // countdown, until QueuePlayGuangBo is scheduled again.
                while (!Singleton<LoginModel>.Instance.IsGuangBoShow && _currentPlayingGuangBoInfo.IsClientGuangBo && _currentPlayingGuangBoInfo.IsCanControl)
                {
                    // 一轮都不能播时不播，等下次界面打开再试
                    if (++skippedCount >= DefaultChannelGuangBoInfos.Count)
                    {
                        _currentPlayingGuangBoInfo = null;
                        return;
                    }

                    DefaultGuangBoInfoIndex++;
                    if (DefaultChannelGuangBoInfos.Count == DefaultGuangBoInfoIndex)
                    {
                        DefaultGuangBoInfoIndex = 0;
                    }

                    _currentPlayingGuangBoInfo = DefaultChannelGuangBoInfos[DefaultGuangBoInfoIndex];
                }

                content = _currentPlayingGuangBoInfo.Content;
                Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.GuangBoColumnSignal.Dispatch(content);

                // Example: with 3 entries, index 2 plays and becomes 3; on the next call the check
                // above sees Count <= index and picks a random start instead of 0.
                DefaultGuangBoInfoIndex++;
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.DefaultGuangBoInfoIndex =
                    DefaultGuangBoInfoIndex; //先计入内存
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save(); //存盘
            }
            else if (guangBoChannelType != GuangBoDefine.GuangBoChannelType.Main)
            {
                _currentPlayingGuangBoInfo = null;
                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc(ToString());
                return;
            }

            // Measures the text in the given font and size, then starts the countdown keyed by the
            // model's ToString(). When the channel is Main but the list is empty, neither branch
            // above runs, so content is still empty here and the countdown still runs, retrying
            // when it ends.
            StringUtils.GetStrWight(content, "UI/Fonts/SimHei/SimHei", 20, length =>
            {
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc(ToString(),
                    GuangBoCDTime(length) + GuangBoIntervalTime, pTime =>
                    {
                        if (pTime <= 0)
                        {
                            // Clearing the entry first is needed, or the _isPlayingGuangBo guard
                            // would stop the next pass at once.
                            _currentPlayingGuangBoInfo = null;
                            QueuePlayGuangBo();
                        }

                        // With the 8-second countdown this hides the column about 5 seconds in,
                        // leaving a 3-second gap before the next broadcast.
                        if (Math.Abs(pTime - GuangBoIntervalTime) < 0.1f)
                        {
                            GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false);
                        }
                    });
            });
        }

        /// <summary>
        /// Acts as a toggle: while a cycle runs it only stops it. Otherwise it cancels pending
        /// tasks in the group keyed by ToString() and schedules QueuePlayGuangBo after
        /// FirstGuangBoDelayTime.
        /// </summary>
        public void PlayGuangBo()
        {
            if (_isPlayingGuangBo)
            {
                StopGuangBo();
                return;
            }

            ManagerMediator.TaskQueueManager.StopGroup(ToString());
            ManagerMediator.TaskQueueManager.DelayAction(QueuePlayGuangBo, FirstGuangBoDelayTime, ToString());
        }

        /// <summary>
        /// The saved index is left as it is, so after a restart the rotation resumes at the entry
        /// following the last one shown.
        /// </summary>
        public void StopGuangBo()
        {
            _currentPlayingGuangBoInfo = null;
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc(ToString());
            GameObjectHelper.SetActiveSilent(Singleton<UIModel>.Instance.GuangBoColumn, false);
        }
    }
}
