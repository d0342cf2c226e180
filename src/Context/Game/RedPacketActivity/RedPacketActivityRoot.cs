/*
 * Unity entry component that creates the activity context, using itself as the context's view,
 * when it wakes.
 */
using com.bribevex.Context.Game.Crash;
using com.bribevex.Context.Login;
using strange.extensions.context.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class RedPacketActivityRoot : ContextRoot<RedPacketActivityRoot, RedPacketActivityContext>
    {
        private void Awake()
        {
            Context = new RedPacketActivityContext(this);
        }
    }
}
