// The first scene as Unity would load it: the Main Camera, the Shell with what its serialized fields point at,
// and the objects the code finds in the scene but nothing creates (Assets/Resources/Scenes/Start/*.prefab).
using System;
using System.Threading;
using com.bribevex.Common;
using UnityEngine;
using UnityStandIn;

namespace Host
{
    public static class StartScene
    {
        /// <summary>The scene's root objects, in the order Unity would wake them.</summary>
        public static readonly string[] Roots =
        {
            "Main Camera", "AllSDKCallBack", "MessageManager", "RedPacketManager", "NewerRedCoinMessage", "Shell",
        };

        public static string ServerUrl { get; private set; }

        /// <summary>Starts the stand-in server, builds the scene and runs frames until the Shell has handed over
        /// to the game (or maxSeconds of game time have passed). True when the Shell is gone.</summary>
        public static bool Boot(float maxSeconds = 60f)
        {
            if (ServerUrl == null)
                ServerUrl = StandInServer.Server.Start(AssetPaths.AssetsRoot);
            foreach (var name in Roots)
            {
                var go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/Start/" + name));
                go.name = name;
            }
            for (float t = 0; t < maxSeconds; t += 1f / 30f)
            {
                Frame();
                if (t > 1f && GameObject.Find("Shell") == null)
                    return true;
            }
            return false;
        }

        /// <summary>One frame; replies of the loopback server that are on their way arrive before the next.</summary>
        public static void Frame()
        {
            Player.Step(1f / 30f);
            for (int i = 0; i < 2000 && Net.Pending > 0; i++)
                Thread.Sleep(1);
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.Max(1, Mathf.CeilToInt(seconds * 30f)); i < n; i++)
                Frame();
        }

        public static void Stop()
        {
            Player.Quit();
            StandInServer.Server.Stop();
            ServerUrl = null;
        }
    }
}
