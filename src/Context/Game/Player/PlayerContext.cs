/*
 * Builds the Player context. It binds the singleton signal manager and model with
 * PlayerStartCommand as the start command, then routes three dialog views to their mediators.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    public class PlayerContext : SignalMVCSContext<PlayerStartSignal>
    {
        public PlayerContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            // Passes the singleton instances, so the whole context works with the same manager and
            // model objects.
            MapBindings<PlayerSignalManager, PlayerModel, PlayerStartCommand>(PlayerSignalManager.Instance,
                PlayerModel.Instance);


            //UI路由
            BindUIView<AntiAddictionUIView, AntiAddictionUIMediator>();
            //UI路由
            BindUIView<RealNameAuthenticationUIView, RealNameAuthenticationUIMediator>();
           
            //UI路由
            BindUIView<PrivateAgreementUIView, PrivateAgreementUIMediator>();
        }
    }
}
