/*
 * Abstract command bases for the red packet activity receive its model, signal manager and service
 * by injection, and the message-handling base also receives the message content; the start command
 * derives straight from CommandBase, so it gets none of these.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public abstract class RedPacketActivityBaseCommand : CommandBase
    {
        [Inject]
        public RedPacketActivityModel Model { get; set; }

        [Inject]
        public RedPacketActivitySignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }

    public abstract class RedPacketActivityBaseMessageHandleCommand : RedPacketActivityBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }

    /// <summary>
    /// 红包活动开始命令
    /// </summary>
    public class RedPacketActivityStartCommand : CommandBase
    {
        public override void Execute()
        {

        }
    }
}
