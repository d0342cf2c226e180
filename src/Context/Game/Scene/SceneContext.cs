/*
 * Sets up the scene module's dependency context: MapBindings registers the scene singletons and
 * start command, pairs the loading view with its mediator, and binds four scene signals to their
 * commands. Start performs the base startup first and only then dispatches SceneStartSignal.
 */
using strange.extensions.command.api;
using strange.extensions.context.api;
using UnityEngine;

namespace com.bribevex.Context.Game.Scene
{
    /// <summary>
    /// 场景上下文
    /// </summary>
    public class SceneContext : SignalMVCSContext<SceneStartSignal>
    {
        public SceneContext(MonoBehaviour view) :base(view)
        {
        }

        public override IContext Start()
        {
            base.Start();
            InjectionBinder.GetInstance<SceneStartSignal>().Dispatch();
            return this;
        }

        protected override void MapBindings()
        {
            // Passing the existing singleton instances means injected members and direct
            // Singleton<T>.Instance reads, as in SceneLoadingUIView, share one model and one
            // signal manager.
            MapBindings<SceneSignalManager, SceneModel, SceneStartCommand>(
                SceneSignalManager.Instance, SceneModel.Instance);

            BindUIView<SceneLoadingUIView, SceneLoadingUIMediator>();

            // --------------- Command ---------------
            CommandBinder.Bind(SceneSignalManager.Instance.CommandSignalManager.ChangeSceneSignal).To<ChangeSceneCommand>();

            CommandBinder.Bind(SceneSignalManager.Instance.CommandSignalManager.LoadSceneSignal).To<LoadSceneCommand>();

            CommandBinder.Bind(SceneSignalManager.Instance.CommandSignalManager.PreloadSceneSignal).To<PreloadSceneCommand>();

            CommandBinder.Bind(SceneSignalManager.Instance.CommandSignalManager.ShowOrHideSceneLoadingSignal)
                .To<ShowOrHideSceneLoadingCommand>();
        }
    }
}
