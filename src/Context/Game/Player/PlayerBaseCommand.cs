/*
 * Abstract bases for Player commands, injecting PlayerModel, PlayerSignalManager and IGSService.
 * The message-handling variant also gets the message content as an untyped object, which
 * subclasses must cast.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    public abstract class PlayerBaseCommand : CommandBase
    {
        [Inject]
        public PlayerModel Model { get; set; }

        [Inject]
        public PlayerSignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }
    
    /// <summary>
    /// 接收消息的基类
    /// </summary>
    public abstract class PlayerBaseMessageHandleCommand : PlayerBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
