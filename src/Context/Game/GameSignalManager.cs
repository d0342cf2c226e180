/*
 * Groups the game context's signals under one singleton; only ServiceManager holds a signal, the
 * send-message signal that GameContext binds to SendCGMessageCommand.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Carries the clicked EventTriggerListener to listeners.
    /// </summary>
    public class ClickSignal : Signal<EventTriggerListener>
    {
    }


    public class GameSignalManager : Singleton<GameSignalManager>
    {
        public class CommandManager
        {
        }

        public class ViewManager
        {
        }

        public class ServiceManager
        {
            public readonly Signal<SendCGMessageCommand.CommandParam> SendCGMessageSignal =
                new Signal<SendCGMessageCommand.CommandParam>();
        }

        /// <summary>
        /// Readonly, so the signal instance bound in GameContext stays the one that callers
        /// dispatch on.
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();
    }
}
