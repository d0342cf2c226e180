/*
 * Signals for the Player context. The start signal takes no arguments, and the singleton manager
 * exposes command, view and service groups, none of which declare any signals.
 */
using strange.extensions.signal.impl;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Player
{
    public class PlayerStartSignal : Signal
    {
    }

    public class PlayerSignalManager : Singleton<PlayerSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager
        {
        }

        public class ViewManager
        {
        }

        public class ServiceManager
        {
        }
    }
}
