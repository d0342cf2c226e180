/*
 * Opens or closes the scene loading UI based on the injected IsShow flag. The close happens at
 * once, or after the model's NextLoadingCloseDelayTime through the "LoadingView" task queue.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Lobby;
using com.bribevex.Context.UI;
using strange.extensions.injector.api;
using UnityEngine;

namespace com.bribevex.Context.Game.Scene
{
    public class ShowOrHideSceneLoadingCommand : SceneBaseCommand
    {
        [Inject]
        public bool IsShow { get; set; }

        public override void Execute()
        {
            if (IsShow)
            {
                // Stops any delayed close still pending, so a close queued by an earlier hide
                // cannot shut the loading view that is opening now.
                ManagerMediator.TaskQueueManager.StopGroup("LoadingView");
                // On the first entry into a scene, the loading view is not opened here.
                if (!Singleton<SceneModel>.Instance.IsFirstEnterScene)
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.SceneLoading
                    });
                }
                Model.NextIsNotResetScrollValue = false;
            }
            else
            {
                // A zero delay closes the view at once. Otherwise an empty task waits out the
                // delay, then the close fires and the delay is reset to 0, so the next hide is
                // immediate unless the delay is set again.
                if (MathUtils.IsEqual(Model.NextLoadingCloseDelayTime, 0))
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);
                }
                else
                {
                    ManagerMediator.TaskQueueManager.Create("LoadingView").AddTaskQueue(() =>
                    {
                    }, Model.NextLoadingCloseDelayTime).Start(() =>
                    {
                        Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SceneLoading);
                        Model.NextLoadingCloseDelayTime = 0;
                    });  
                }
            }
        }
    }
}
