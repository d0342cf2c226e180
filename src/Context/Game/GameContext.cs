/*
 * Game-level context that registers the shared GameSignalManager and GameModel singletons together
 * with GameStartCommand, binds the service, and maps the send-message signal to its command, then
 * dispatches GameStartSignal when started.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using strange.extensions.context.api;
using UnityEngine;

namespace com.bribevex.Context.Game
{
    public class GameContext : SignalMVCSContext<GameStartSignal>
    {
        public GameContext(MonoBehaviour view) : base(view)
        {
        }

        public override IContext Start()
        {
            // The base startup runs first, so the bindings exist before the signal is fetched from
            // the injector and dispatched.
            IContext context = base.Start();
            //启动框架
            InjectionBinder.GetInstance<GameStartSignal>().Dispatch();
            return context;
        }


        protected override void MapBindings()
        {
            MapBindings<GameSignalManager, GameModel, GameStartCommand>(Singleton<GameSignalManager>.Instance,
                Singleton<GameModel>.Instance);

            //Service
            InjectionBinder.Bind<IGSService>().To<GSService>().ToSingleton().CrossContext();

            // The bound signal is the instance held by the singleton GameSignalManager, so any
            // dispatch on it runs SendCGMessageCommand with its CommandParam injected.
            CommandBinder.Bind(Singleton<GameSignalManager>.Instance.ServiceSignalManager.SendCGMessageSignal)
                .To<SendCGMessageCommand>();
        }
    }
}
