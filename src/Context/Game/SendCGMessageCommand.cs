/*
 * Command for the send-message signal, which receives its CommandParam through injection.
 */
using System;

namespace com.bribevex.Context.Game
{
    public class SendCGMessageCommand : GameBaseCommand
    {
        public class CommandParam
        {
            /// <summary>
            /// Unless the caller sets them, there is no callback and both ignore flags stay off.
            /// </summary>
            public object Message = null;
            public Action ResponseCallback = null;
            public bool IgnoreMinSendMessageInterval = false;
            public bool IgnoreReconnect = false;
        }

        [Inject]
        public CommandParam Param { get; set; }


        public override void Execute()
        {
        }
    }
}
