/*
 * Persistent Unity singleton of itself that exposes a parameterless Init.
 */
using UnityEngine;
using com.bribevex.SDK;
using com.bribevex.Common;
using com.bribevex.SDK.Resource;

namespace com.bribevex.Context.Game.ZhenYing
{
    public class ZiYuanKuangBuilder : UnitySingletonPersistent<ZiYuanKuangBuilder>
    {

        public void Init()
        {
        }
    }
}
