/*
 * Holds two red-packet button flags, both false by default: play its animation, and refresh the
 * button.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
    public class RedPacketButtonParameter
    {
        public bool IsCanPlayRedPacketAnimation = false;
        public bool IsRefreshButton = false;
    }
}
