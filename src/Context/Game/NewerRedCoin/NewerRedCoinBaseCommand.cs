/*
 * Abstract command bases for the NewerRedCoin module. Each subclass gets the module model, its
 * signal manager and IGSService injected, and the message-handling variant also receives the
 * incoming message as an untyped object.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public abstract class NewerRedCoinBaseCommand : CommandBase
    {
        [Inject]
        public NewerRedCoinModel Model { get; set; }

        [Inject]
        public NewerRedCoinSignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }
    
    /// <summary>
    /// 接收消息的基类
    /// </summary>
    public abstract class NewerRedCoinBaseMessageHandleCommand : NewerRedCoinBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
