/*
 * Singleton holding three nested signal groups, all currently empty.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class RedPacketActivitySignalManager :Singleton<RedPacketActivitySignalManager>
    {
        /// <summary>
        /// The fields are readonly, so each group object stays the same for the singleton's
        /// lifetime.
        /// </summary>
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
