/*
 * Payload-free start signal for the activity context.
 */
using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class RedPacketActivityStartSignal : Signal
    {
    }
}
