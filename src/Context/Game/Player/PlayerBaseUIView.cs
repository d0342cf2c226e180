/*
 * Base for Player views that adds the injected PlayerModel and PlayerSignalManager to UIView.
 */
using UnityEngine;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Player
{
    public abstract class PlayerBaseUIView : UIView
    {
        [Inject]
        public PlayerModel Model { get; set; }

        [Inject]
        public PlayerSignalManager SignalManager { get; set; }
    }
}
