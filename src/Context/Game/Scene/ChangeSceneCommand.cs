/*
 * Switches the game from the current scene to the one named in the injected CommandParam. Execute
 * resets time scale and the UI mask, then queues a delayed action. That action sets IsChangeScene,
 * shows the loading screen and starts UnloadOldScene as a coroutine. UnloadOldScene records the
 * outgoing scene and its UI lists, unless returning to an old scene, and tears down UI, actors,
 * effects and prefab pools. It then yields to StartToLoadSceneAsync, which sets the new scene id,
 * restores or opens UIs, collects garbage, rewires the load-finish listeners and dispatches
 * LoadSceneSignal. IsChangeScene stays true until LoadSceneCommand clears it at the end of
 * loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Battle;
using com.bribevex.Context.Hall;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using DataPacker;
using IFix.Core;
using strange.extensions.injector.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Scene
{

    /// <summary>
    /// 切换场景
    /// </summary>
    public class ChangeSceneCommand : SceneBaseCommand
    {

        #region 字段

        /// <summary>
        /// 切换场景用的命令参数
        /// </summary>
        [Inject]
        public CommandParam Param { get; set; }
        /// <summary>
        /// 场景切换，从关闭之前场景的资源的过程，到场景关闭画面关闭的延迟时间
        /// 由于缓动效果关闭UI场景关闭后立即关闭（手动隐藏）激活的UI会出现痕迹
        /// </summary>
        public static float ChangeSceneCloseDelayTime = 0.05f;

        #endregion 字段

        #region 公开方法


        /// <summary>
        /// 执行（命令将参数传递到游戏运行中）
        /// </summary>
        public override void Execute()
        {
            //恢复原始时间流速
            Time.timeScale = 1;

            Singleton<UIModel>.Instance.IsUIMaskShow = false;
            // IsFirstEnterScene is true only when CurrentSceneId is not a defined SceneId value,
            // such as the invalid default that CommandParam.SceneId starts with.
            this.Model.IsFirstEnterScene = !TypeUtils.IsEnumDefined<SceneId>(this.Model.CurrentSceneId);
            // The last argument is a predicate on IsChangeScene. The action itself sets the flag
            // true and LoadSceneCommand sets it false after loading, so this action is tied to no
            // other scene change being in progress.
            ManagerMediator.TaskQueueManager.DelayAction(null, delegate ()
            {
                this.Model.IsChangeScene = true;
                Singleton<LogManager>.Instance.StartWatch();//开始记录日志

                // NextLoadingCloseDelayTime is set equal to ChangeSceneCloseDelayTime here.
                // LoadSceneCommand.PlayBgmAudio plays BGM only when the delay is strictly greater,
                // and 0.05 > 0.05 is false, so this value alone does not start the BGM.
                Model.NextLoadingCloseDelayTime = ChangeSceneCloseDelayTime;
                Singleton<SceneSignalManager>.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal.Dispatch(true);
                //开启协程（协程中包含要延迟的内容，如果放在有条件的延迟任务队列则无法在（如网络断开后）场景被销毁的时候停止执行后续的协程内容）
                ContextEntranceUtils.StaticStartCoroutine(this.UnloadOldScene());
            }, () => !this.Model.IsChangeScene);
        }

        #endregion 公开方法

        #region 私有方法

        /// <summary>
        /// 卸载旧场景，一定要使用协程，由于会有销毁场景的动画。
        /// </summary>
        private IEnumerator UnloadOldScene()
        {
            // Next, unless the command returns to an old scene, the outgoing scene id and the
            // current full-screen and popup UI name lists are pushed onto OpenedScenes, so a later
            // return can restore them.
            Singleton<LogManager>.Instance.PrintWatch("卸载旧场景");

            //由于上个场景存储数据的Model可能会在关闭场景时被销毁，可以不记录场景ID，只预留位置
            if (!Param.IsReturnToOldScene)
                this.Model.OpenedScenes.Add(SceneModel.OpenedSceneData
                    .SetValue(new SceneModel.OpenedSceneData(), this.Model.CurrentSceneId, this.UIModel.FullScreenUINames.ToList(), this.UIModel.PopupUINames));

            // The broadcast column, the scene background and the battle canvas are hidden silently
            // before all UIs are closed.
            UIModel.GuangBoColumn.SetActiveSilent(false);
            this.UISignalManager.ShowOrHideSceneBackgroundSignal.Dispatch(false, TypeUtils.GetEnumInvalid<SpriteId>());
            this.UIModel.BattleCanvas.gameObject.SetActiveSilent(false);

            //关闭所有UI，只能在加载新场景之前关闭旧场景的UI（关闭动态UI管理者同时会关闭所有动态UI）
            this.UISignalManager.CloseAllUIBeforeChangeSceneSignal.Dispatch();
            // The waiting-for-server-response state is reset so it is not carried into the new
            // scene.
            this.UIModel.IsShowWaitServerResponse = false;
            // This is the only manager here with a null check; the others are called directly.
            if (ManagerMediator.UIDynamicEffectManager != null)
                ManagerMediator.UIDynamicEffectManager.Clear();



            //取消音频暂停
            ManagerMediator.AudioManager.UnPauseAudio(AudioManager.AudioSetType.Music);
            //删除所有动态场景（动态场景中记录了动态创建的摄像机、画布等），可能会导致有手动操作的对象无法被清理而卡住游戏，这里需要做个修复处理，但是不能牵扯到预设池管理者的删除
            ManagerMediator.DynamicSceneManager.Clear();

            //清空所有角色对象
            ManagerMediator.ActorObjectManager.Destroy();
            //清空特效
            ManagerMediator.EffectManager.Clear();


            //必须放在销毁GameObject之后
            ManagerMediator.PrefabPoolManager.DeleteAllPrefabPools();

            //清理UI中的GameObject（UIView类中有很多缓存，如果持有预设破坏会导致读取资源失败），等待场景关闭动画等执行结束再清理资源
            this.UIModel.DestroyAllCachedUIViews();

            // The loading coroutine is yielded on, so UnloadOldScene finishes only after
            // StartToLoadSceneAsync completes.
            yield return null; // 需要等它清理掉不再被引用的Prefab资源文件（必须放在清理了资源引用之后）

            //开启协程加载新场景（协程中包含要延迟的内容，如果放在有条件的延迟任务队列则无法在（如网络断开后）场景被销毁的时候停止执行后续的协程内容）
            yield return ContextEntranceUtils.StartCoroutineWithWatch(this.StartToLoadSceneAsync(), "开启协程加载新场景");

        }

        /// <summary>
        /// 开始异步加载场景
        /// </summary>
        private IEnumerator StartToLoadSceneAsync()
        {
            //修改新场景的预加载完成情况
            this.Model.IsPreloadSceneComplete = false;
            // Both preload flags are reset before the scene id changes, so preloading of the new
            // scene is tracked from false.
            this.Model.IsPreloadOtherComplete = false;

            //场景ID
            this.Model.CurrentSceneId = this.Param.SceneId;


            // Clone is a shallow MemberwiseClone, so the copy shares the delegate references.
            // Param's later changes to its fields do not affect the copy passed on.
            var param = this.Param.Clone() as CommandParam;
            this.ShowUIsAfterChangeScene(param);

            // 再清理一次
            while (AbstractResourceLoader.UnUsesLoaders.Count > 0)
                AbstractResourceLoader.DoGarbageCollect();

            //立即回收未被使用的资源
            yield return Resources.UnloadUnusedAssets();

            // A managed GC runs only after Unity has unloaded unused assets.
            System.GC.Collect();
            //设置加载过程中的结束执行动作
            SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.RemoveAllListeners();
            // All listeners are removed first so actions from earlier scene changes do not fire
            // again. EndAction stays on Param, so it is registered again on every execution of
            // this command.
            if (this.Param.EndAction != null)
                SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.AddListener(this.Param.EndAction);
            //设置加载过程中的结束执行动作
            SignalManager.CommandSignalManager.OnAfterShowCameraSignal.RemoveAllListeners();
            if (this.Param.AfterShowCameraAction != null)
            {
                SignalManager.CommandSignalManager.OnAfterShowCameraSignal.AddListener(this.Param.AfterShowCameraAction);
                // The field is cleared only after the listener is attached, so the action fires on
                // one camera show. The clone made earlier still holds the delegate.
                this.Param.AfterShowCameraAction = null;
            }

            //加动态场景信号（该加载使用协程法）
            SignalManager.CommandSignalManager.LoadSceneSignal.Dispatch();
        }

        /// <summary>
        /// 切入场景后可显示的UI
        /// </summary>
        private void ShowUIsAfterChangeScene(CommandParam param)
        {
            // When returning, OpenedScenes is treated as a stack and trimmed back to the target
            // scene.
            if (param.IsReturnToOldScene)
            {
                // The search runs from the top, so the most recent entry wins. For example, with
                // [A, B, C, D], returning to B finds index 1 and RemoveRange(2, 2) leaves [A, B].
                // If no entry matches, nothing is removed.
                for (int i = this.Model.OpenedScenes.Count - 1; i >= 0; i--)
                {
                    if(this.Model.OpenedScenes[i].SceneId == param.SceneId)
                    {
                        if (i != this.Model.OpenedScenes.Count - 1)
                            this.Model.OpenedScenes.RemoveRange(i + 1, this.Model.OpenedScenes.Count - i - 1);
                        break;
                    }
                }
                if (this.Model.OpenedScenes.Count > 0)
                {
                    // The top entry writes its saved UI names back into UIModel's full-screen and
                    // popup lists.
                    this.Model.OpenedScenes[this.Model.OpenedScenes.Count - 1].GetValue(UIModel.FullScreenUINames, UIModel.PopupUINames);
                }
				// An explicitly named UI takes priority; otherwise the former UIs are reopened,
				// with HallMain as the argument.
				if (TypeUtils.IsEnumDefined<UIDefine.Name>(param.UIName)) 
				{
					this.UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = param.UIName });
				} 
                else
                {
					//打开之前激活的UI
					this.UISignalManager.BackOpenFormerUIsSignal.Dispatch(UIDefine.Name.HallMain);
                }
            }
            else
            {
				// On a new scene, a UI is opened only if UIName is a defined value.
				if (TypeUtils.IsEnumDefined<UIDefine.Name>(param.UIName)) 
				{
					this.UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = param.UIName });
				}
            }
        }

        #endregion 私有方法

        #region 新增

        /// <summary>
        /// 切换场景使用的命令参数
        /// </summary>
        public class CommandParam : ICloneable
        {
            /// <summary>
            /// 场景ID（一般用于尝试返回旧场景）
            /// </summary>
            public SceneId SceneId = TypeUtils.GetEnumInvalid<SceneId>();
            /// <summary>
            /// 场景加载完毕后显示的UI名称
            /// </summary>
            public UIDefine.Name UIName = TypeUtils.GetEnumInvalid<UIDefine.Name>();
            /// <summary>
            /// Attached to OnLoadSceneFinishStep2Signal, which LoadSceneCommand.AfterSceneLoad
            /// dispatches after the loading screen is handled.
            /// </summary>
            public Action EndAction;
            /// <summary>
            /// When true, the outgoing scene is not pushed and OpenedScenes is trimmed back to
            /// SceneId.
            /// </summary>
            public bool IsReturnToOldScene;
            /// <summary>
            /// Attached to OnAfterShowCameraSignal and then cleared on this instance.
            /// </summary>
            public Action AfterShowCameraAction;

            /// <summary>
            /// A shallow copy: the value fields are copied and the delegates are shared.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }
        }

        #endregion 新增
    }
}
