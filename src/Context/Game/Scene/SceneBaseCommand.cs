/*
 * Base classes for scene commands, each injected with SceneModel and SceneSignalManager; the
 * message-handling variant also receives MessageContent.
 */
using strange.extensions.command.impl;

namespace com.bribevex.Context.Game.Scene
{
    public abstract class SceneBaseCommand : CommandBase
    {
        [Inject]
        public SceneModel Model { get; set; }

        [Inject]
        public SceneSignalManager SignalManager { get; set; }
    }

    //处理服务器消息的命令的基类(不管有没有对应的BIID)
    public abstract class SceneBaseMessageHandleCommand : SceneBaseCommand, IMessageHandleCommand
    {
        /// <summary>
        /// Typed as object, so subclasses cast it to the message type they handle.
        /// </summary>
        [Inject]
        public object MessageContent { get; set; }
    }
}
