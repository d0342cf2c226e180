/*
 * Binds the main idiom screen. OnRegister subscribes view refresh methods to game signals and to
 * the newer-red-coin signal manager, hooks a per-frame tick on the game root, and maps the buttons
 * to actions. Those actions play sounds, open other UIs, change levels and settings in the model
 * or game record, and forward to view handlers. OnRemove detaches the listeners and the tick,
 * drops the map, and stops the view's dispatch countdown coroutine if one is running.
 */
using System.Collections.Generic;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;
using strange.extensions.context.impl;
using UnityEngine;
using System;
using System.Text;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomMainUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomMainUIView View { set; get; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Each listener added here is removed with the same delegate in OnRemove.
            SignalManager.ViewSignalManager.IdiomMainUIRefreshSignal.AddListener(View.Refresh);
            SignalManager.ViewSignalManager.IdiomRefreshDianJiangTaiRedPointSignal.AddListener(View.RefreshDianJiangRedPointState);
            SignalManager.ViewSignalManager.IdiomRefreshHeroCardInfoUISignal.AddListener(View.RefreshHeroCardInfo);
            SignalManager.ViewSignalManager.IdiomMainUIRedPacketRefreshSignal.AddListener(View.RefreshRedPacket);
            SignalManager.ViewSignalManager.IdiomMainRedPacketMoneySignal.AddListener(View.SetRedPacketMoney);
            SignalManager.ViewSignalManager.TurnStartLotterySignal.AddListener(View.StartLottery);
            // The red-coin signals come from a separate singleton manager, and their handlers live
            // on the nested NewerRedCoinView.
            var redCoinSignals = Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager;
            redCoinSignals.TowerMainRedPacketMoneySignal.AddListener(View.NewerRedCoinView.SetNewerRedCoinMoney);
            redCoinSignals.RefreshFreeRecRedSignal.AddListener(View.NewerRedCoinView.RefreshFreeNum);
            redCoinSignals.RefreshVideoRecRedSignal.AddListener(View.NewerRedCoinView.RefreshVideoNum);
            redCoinSignals.RefreshSignRedDotSignal.AddListener(View.NewerRedCoinView.RefreshSignRedDot);
            redCoinSignals.RefreshWalletRedDotSignal.AddListener(View.NewerRedCoinView.RefreshWalletRedDot);
            redCoinSignals.RefreshTiXianRedDotSignal.AddListener(View.NewerRedCoinView.RefreshTiXianRedDot);
            redCoinSignals.RefreshFreeRedDotSignal.AddListener(View.NewerRedCoinView.RefreshFreeRedDot);
            redCoinSignals.RefreshVideoRedDotSignal.AddListener(View.NewerRedCoinView.RefreshVideoRedDot);
            // The event holds a reference to this mediator until the matching unsubscribe in
            // OnRemove runs.
            ContextRoot<GameRoot, GameContext>.Instance.UpdateEvent += NewerRedCoinTick;

            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {View.GoToAnswer, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // With no stamina, the stamina popup opens instead and nothing is consumed.
                    if (Model.TiLi <= 0)
                    {
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.IdiomGetTiLi,
                        });
                        return;
                    }
                    // Raycasts are blocked for the length of the delay so the button cannot be
                    // pressed again before the level opens. The delayed action lifts the block.
                    UIModel.UIBlockRaycastShow = true;
                    // After a passed level, a consume animation moves from the title's stamina
                    // icon to the button's icon, and the level opens after 1.1 s. Otherwise the
                    // delay is 0.
                    if (Model.LastLevelIsPass)
                    {
                        ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.ConsumeTiLi).Play(viewGameObject =>
                        {
                        }, parameters:new object[]{
                                View.IdiomUITitleView.TiLiIcon, View.GoToAnswerTiLiIcon});
                    }

                    ManagerMediator.TaskQueueManager.DelayAction(()=>
                    {
                        UIModel.UIBlockRaycastShow = false;
                        // The first-answer flag is set and saved only once.
                        if (!ManagerMediator.GameRecord.Role.BeginnerGuidFirstAnswer)
                        {
                            ManagerMediator.GameRecord.Role.BeginnerGuidFirstAnswer = true;
                            Model.SaveData();
                        }
                        // The level UI receives true as show parameter 0.
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.IdiomFillInTheBlank,
                            ShowParams = new object[] {true}
                        });
                    }, Model.LastLevelIsPass ? 1.1f : 0);

                    // This runs immediately, before the delayed open, and passes -1 to SetTiLi.
                    Model.SetTiLi(-1);
                }},
                {View.Promote, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // Promotion acts on the role the view currently holds; a null role does
                    // nothing.
                    if (View.Role == null) return;
                    // PLAYER and HOME each raise their level by one, save, refresh their view part
                    // and report the new level. Any other type opens the XunXian UI instead.
                    if (View.Role.Type == IdiomYangChengType.PLAYER)
                    {
                        Model.RoleLevel++;
                        Model.SaveData();
                        View.RefreshPlayer(View.Role);
                        AllSDKManager.PlayerReport("level", Model.RoleLevel.ToString());
                    }
                    else if (View.Role.Type == IdiomYangChengType.HOME)
                    {
                        Model.HomeLevel++;
                        Model.SaveData();
                        View.ChangeChangjing(View.Role);
                        AllSDKManager.BuildingReport("level", Model.HomeLevel.ToString());
                    }
                    else
                    {
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.IdiomXunXian,
                        });
                        AllSDKManager.FriendReport("clicked", "open");
                    }
                }},
                {View.SoundEffect, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // Toggles the sound-effect flag and saves the system record. The close marker
                    // shows when sound effects end up off.
                    ManagerMediator.GameRecord.System.IsSoundEffectOn = !ManagerMediator.GameRecord.System.IsSoundEffectOn;
                    ManagerMediator.GameRecord.SaveSystem();
                    View.SoundEffectClose.SetActiveSilent(!ManagerMediator.GameRecord.System.IsSoundEffectOn);
                }},
                {View.ClickBuild, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // The build and player buttons open the same level-up UI; only the type passed
                    // as show parameter 0 differs.
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.IdiomRoleLevelUp,
                            ShowParams = new object[] {IdiomYangChengType.HOME}
                        });
                }},
                {View.ClickPlayer, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.IdiomRoleLevelUp,
                            ShowParams = new object[] {IdiomYangChengType.PLAYER}
                        });
                }},
                {View.DianJiangTai, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.IdiomDianJiangTai,
                    });
                }},
                {View.RedPacketTiXian, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.RedPacketTiXian,
                    });
                }},
                {View.PassRedPacket, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // Both red-packet buttons call PassRedPacketEvent; this one uses the default
                    // argument, and the go-to-answer button passes false.
                    View.PassRedPacketEvent();
                }},
                {View.GetRedPacket, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // This button only shows a prompt; it grants nothing.
                    UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.DontPassAllLevel));
                }},
                {View.PassRedPacketGoToSnswer, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    View.PassRedPacketEvent(false);
                }},
                {View.Turntable, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // When the app config's GetAppIsTurn is true, the click goes to
                    // AllSDKManager.showTuiaAD and the built-in turntable is not opened.
                    if(ConfigManager.AppInfoConfig.GetAppIsTurn())
                    {
                        AllSDKManager.showTuiaAD("click");
                        return;
                    }

                    View.TurntableEvent(true);
                }},
                {View.CloseTurntable, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Close);
                    View.TurntableEvent(false);
                }},
                {View.TuJian, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.IdiomXianYouTuJian,
                    });
                }},
                {View.StartTurn, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    View.StartTurntableEvent();
                }},
                {View.Service, () =>
                {
                    View.OpenServiceUrl();
                }},
                {View.Private, () =>
                {
                    View.OpenPrivateUrl();
                }},
                {View.HongBaoPaiSong, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // Level gate. For example, with openLevel 10 and Level 7, the prompt reads
                    // "达到10级解锁" and the event is not called.
                    if(Model.Level < View.dispatchConfig.openLevel)
                    {
                        UISignalManager.ShowPromptSignal.Dispatch(string.Format("达到{0}级解锁" , View.dispatchConfig.openLevel));
                        return;
                    }
                    View.HongBaoPaiSongEvent();
                }},
                {View.NewerRedCoinView.FreeBtn, View.NewerRedCoinView.FreeBtnEvent},
                {View.NewerRedCoinView.SignBtn, View.NewerRedCoinView.SignBtnEvent},
                {View.NewerRedCoinView.WalletBtn, View.NewerRedCoinView.WalletBtnEvent},
                {View.NewerRedCoinView.VideoBtn, View.NewerRedCoinView.VideoBtnEvent},
                {View.NewerRedCoinView.LingHuaBtn, View.NewerRedCoinView.LingHuaBtnEvent},
                {View.NewerRedCoinView.CashBtn, View.NewerRedCoinView.CashBtnEvent},
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Teardown mirrors OnRegister: base first, then signals, the update hook and the
            // action map.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.IdiomMainUIRefreshSignal.RemoveListener(View.Refresh);
            SignalManager.ViewSignalManager.IdiomRefreshDianJiangTaiRedPointSignal.RemoveListener(View.RefreshDianJiangRedPointState);
            SignalManager.ViewSignalManager.IdiomRefreshHeroCardInfoUISignal.RemoveListener(View.RefreshHeroCardInfo);
            SignalManager.ViewSignalManager.RefreshDeliverySignal.RemoveListener(View.RefreshDeliverIconState);
            SignalManager.ViewSignalManager.IdiomMainUIRedPacketRefreshSignal.RemoveListener(View.RefreshRedPacket);
            SignalManager.ViewSignalManager.IdiomMainRedPacketMoneySignal.RemoveListener(View.SetRedPacketMoney);
            SignalManager.ViewSignalManager.TurnStartLotterySignal.RemoveListener(View.StartLottery);
            var redCoinSignals = Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager;
            redCoinSignals.TowerMainRedPacketMoneySignal.RemoveListener(View.NewerRedCoinView.SetNewerRedCoinMoney);
            redCoinSignals.RefreshFreeRecRedSignal.RemoveListener(View.NewerRedCoinView.RefreshFreeNum);
            redCoinSignals.RefreshVideoRecRedSignal.RemoveListener(View.NewerRedCoinView.RefreshVideoNum);
            redCoinSignals.RefreshSignRedDotSignal.RemoveListener(View.NewerRedCoinView.RefreshSignRedDot);
            redCoinSignals.RefreshWalletRedDotSignal.RemoveListener(View.NewerRedCoinView.RefreshWalletRedDot);
            redCoinSignals.RefreshTiXianRedDotSignal.RemoveListener(View.NewerRedCoinView.RefreshTiXianRedDot);
            redCoinSignals.RefreshFreeRedDotSignal.RemoveListener(View.NewerRedCoinView.RefreshFreeRedDot);
            redCoinSignals.RefreshVideoRedDotSignal.RemoveListener(View.NewerRedCoinView.RefreshVideoRedDot);
            ContextRoot<GameRoot, GameContext>.Instance.UpdateEvent -= NewerRedCoinTick;
            ViewEventTriggerActions = null;

            // The dispatch countdown coroutine is stopped through the static helper only if the
            // view has one stored.
            if(View.redDispatchCountDown != null) ContextEntranceUtils.StaticStopCoroutine(View.redDispatchCountDown);
        }

        /// <summary>
        /// 新红包计时：挂在游戏根节点的Update上，关卡、钱包等界面在上时也继续
        /// </summary>
        private void NewerRedCoinTick(float deltaTime)
        {
            // Forwards the tick only while the red-packet strategy is NewRedCoin.
            if (Model.redPacketStrategy == RedPacketStrategy.NewRedCoin)
                View.NewerRedCoinView.NewerRedCoinUpdate();
        }
    }
}
