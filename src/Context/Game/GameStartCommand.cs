/*
 * Startup command for the game context. A coroutine binds shared managers into the injector,
 * starts the UI and feature contexts, initialises each registered model and wires model ticks and
 * broadcast playback to GameRoot events. It then uploads logs and picks a login path from
 * IdiomModel's red packet settings: opening the Login UI, calling GotoLogin at once, or calling it
 * after RedPacketManager finishes initialising.
 */
using System;
using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.Game.Player;
using com.bribevex.Context.Game.RedPacketActivity;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace com.bribevex.Context.Game
{
    public class GameStartCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        public override void Execute()
        {
            // Execute returns at once; the work continues in a coroutine across several frames.
            ContextEntranceUtils.StaticStartCoroutine(InitContextAsync());
        }


        private IEnumerator InitContextAsync()
        {
            yield return null;

            // Bound as existing instances with CrossContext, so the contexts started below inject
            // these same managers.
            InjectionBinder.Bind<CommonManager>()
                .ToValue(Singleton<CommonManager>.Instance)
                .ToSingleton()
                .CrossContext();
            InjectionBinder.Bind<UnitySDKManager>()
                .ToValue(UnitySingletonPersistent<UnitySDKManager>.Instance)
                .ToSingleton()
                .CrossContext();
            // UIRoot gets null for both arguments, while the other contexts receive this context
            // view's transform and their own model singleton.
            ContextUtils.StartContext<UIRoot>(null, null);
            ContextUtils.StartContext<GuangBoRoot>(ContextView.transform, Singleton<GuangBoModel>.Instance);
            ContextUtils.StartContext<IdiomRoot>(ContextView.transform, Singleton<IdiomModel>.Instance);
            // 登陆相关context
            ContextUtils.StartContext<LoginRoot>(ContextView.transform, Singleton<LoginModel>.Instance);
            ContextUtils.StartContext<PlayerRoot>(ContextView.transform, Singleton<PlayerModel>.Instance);
            ContextUtils.StartContext<SceneRoot>(ContextView.transform, Singleton<SceneModel>.Instance);
            ContextUtils.StartContext<RedPacketActivityRoot>(
                ContextView.transform, Singleton<RedPacketActivityModel>.Instance);
            ContextUtils.StartContext<NewerRedCoinRoot>(
                ContextView.transform, Singleton<NewerRedCoinModel>.Instance);

            // RoleId is reset before any model loads its data.
            ManagerMediator.GameRecord.RoleId = 0;

            yield return null;

            // 添加异常处理，确保单个模型初始化失败不会阻塞整个游戏启动
            foreach (var modelSingleton in ContextUtils.AllModelSingletons)
            {
                // If Init throws, that model's OnLoadData is skipped, the exception is logged and
                // the loop goes on to the next model.
                try
                {
                    modelSingleton.Init();
                    modelSingleton.OnLoadData();
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                }
            }

            // Ticks are subscribed only after every model has run Init.
            ContextRoot<GameRoot, GameContext>.Instance.UpdateEvent += Singleton<UIModel>.Instance.Tick;
            ContextRoot<GameRoot, GameContext>.Instance.UpdateEvent += ContextUtils.TickModel;
            ContextRoot<GameRoot, GameContext>.Instance.WhenAppInactive +=
                Singleton<GuangBoModel>.Instance.StopGuangBo;
            // WhenAppActive and WhenAppInactive are raised by GameRoot's pause and focus flag
            // sequence.
            ContextRoot<GameRoot, GameContext>.Instance.WhenAppActive += Singleton<GuangBoModel>.Instance.PlayGuangBo;

            // 玩法数据打点上报
            Singleton<CommonManager>.Instance.HttpManager.UploadLogFiles();

            // 初始化登陆信息
            yield return InitLoginAsync();
        }

        private IEnumerator InitLoginAsync()
        {
            LogManager.Log("InitLoginAsync");
            // When the system record asks for it, a data point is logged and the log files are
            // uploaded again.
            if (ManagerMediator.GameRecord.System.IsUploadLogFiles)
            {
                LogManager.LogDataInfo(LogManager.DaDianDefine.InitAfterHotUpdate_1);
                Singleton<CommonManager>.Instance.HttpManager.UploadLogFiles();
            }

            LogManager.Log("InitLoginAsync::UploadLogFiles end");

            // Stops short audio when sound effects are turned off.
            if (ManagerMediator.GameRecord.System.IsSoundEffectOn == false)
            {
                ManagerMediator.AudioManager.StopAudio(
                    SDK.Audio.AudioManager.AudioSetType.Short, null);
            }

            yield return null;

            // This path opens the Login UI and ends without calling GotoLogin.
            if (Singleton<IdiomModel>.Instance.redPacketStrategy == RedPacketStrategy.NewRedCoin)
            {
                //新红包：先微信登录，LOGIN返回后再去登陆
                Singleton<NewerRedCoinModel>.Instance.MessageInit();
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.Login });
                yield break;
            }

            // Both branches end in GotoLogin; when red packets are shown, WaitUntil first checks
            // RedPacketManager.IsInitSuccess each frame, with no time limit.
            if (Singleton<IdiomModel>.Instance.IsNotShowRed())
            {
                //先进入loadingContext
                Singleton<LoginModel>.Instance.GotoLogin();
            }
            else
            {
                //等待初始化结束
                yield return new WaitUntil(() => RedPacketManager.IsInitSuccess);
                //先进入loadingContext
                Singleton<LoginModel>.Instance.GotoLogin();
            }
        }
    }
}
