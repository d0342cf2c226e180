/*
 * Loads a scene through a task queue. The queue's task logs, starts the BGM coroutine and
 * dispatches PreloadSceneSignal, and the task ends once IsPreloadComplete is true. When the queue
 * finishes, AfterSceneLoad clears the queue reference and dispatches step 1. It then hides the
 * loading screen in most cases and dispatches step 2, which carries the EndAction that
 * ChangeSceneCommand registered. Finally it clears IsChangeScene and allows the shell to be
 * destroyed.
 */
using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using DataPacker;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using IFix.Core;
using UnityEngine;

namespace com.bribevex.Context.Game.Scene
{
    /// <summary>
    /// 加载场景命令
    /// </summary>
    public class LoadSceneCommand : SceneBaseCommand
    {
        #region 公开方法

        /// <summary>
        /// 执行
        /// </summary>
        public override void Execute()
        {
            // The queue is kept on the model until AfterSceneLoad sets it back to null.
            this.Model.LoadSceneTaskQueue = ManagerMediator.TaskQueueManager
                .Create().AddTaskQueue(() =>
                {
                    Singleton<LogManager>.Instance.PrintWatch("加载场景");
                    //先播放背景音乐
                    ContextEntranceUtils.StaticStartCoroutine(this.PlayBgmAudio());
                    //动态加载场景
                    this.SignalManager.CommandSignalManager.PreloadSceneSignal.Dispatch();
                }, isEnd: () => this.Model.IsPreloadComplete);
            this.Model.LoadSceneTaskQueue.Start(this.AfterSceneLoad);
        }

        #endregion 公开方法

        #region 私有方法

        private void AfterSceneLoad()
        {
            this.Model.LoadSceneTaskQueue = null;

            this.SignalManager.CommandSignalManager.OnLoadSceneFinishStep1Signal.Dispatch();

            // The loading screen stays shown only when the entrance is FreeTest and the scene type
            // is Combat. Every other case hides it, including Login, which already fails the
            // Combat test.
            if (ContextEntranceUtils.Entrance != ContextEntranceUtils.EntranceType.FreeTest || SceneType.Combat != this.Model.Template.SceneType || 
                SceneType.Login == this.Model.Template.SceneType)
            {
                Singleton<SceneSignalManager>.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal.Dispatch(false);
            }

            this.SignalManager.CommandSignalManager.OnLoadSceneFinishStep2Signal.Dispatch();

            // Clearing this flag ends the scene change that ChangeSceneCommand.Execute started.
            this.Model.IsChangeScene = false;

            ContextEntranceUtils.CanShellDestory = true;
        }

        /// <summary>
        /// 播放背景音频
        /// </summary>
        private IEnumerator PlayBgmAudio()
        {
            //等一帧，以便关卡切入视图先把一些初始化的播放音乐的激活
            yield return new WaitForEndOfFrame();
            // Music plays only when music is on, the loading close delay exceeds
            // ChangeSceneCloseDelayTime, and the template's BGM id is a defined AudioId.
            if (ManagerMediator.GameRecord.System.IsMusicOn && Singleton<SceneModel>.Instance.NextLoadingCloseDelayTime > ChangeSceneCommand.ChangeSceneCloseDelayTime && TypeUtils.IsEnumDefined<AudioId>(this.Model.Template.NormalBgmAudioId))
                ManagerMediator.AudioManager.PlayAudio(this.Model.Template.NormalBgmAudioId);
            // If sound effects are off, short audio already playing is stopped.
            if (!ManagerMediator.GameRecord.System.IsSoundEffectOn)
                ManagerMediator.AudioManager.StopAudio(AudioManager.AudioSetType.Short);
            // Music is always unmuted at this point, whether or not BGM was started.
            ManagerMediator.AudioManager.SetMute(AudioManager.AudioSetType.Music, false);
        }

        #endregion 私有方法
    }
}
