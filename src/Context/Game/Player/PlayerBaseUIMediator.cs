/*
 * Base for Player mediators that adds the injected PlayerModel and PlayerSignalManager to
 * UIMediator.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    public abstract class PlayerBaseUIMediator : UIMediator
    {
        [Inject]
        public PlayerModel Model { get; set; }

        [Inject]
        public PlayerSignalManager SignalManager { get; set; }
    }
}
