// Stand-in for what a Unity build bakes in (player settings, the phone's answers, the network's host names):
// one place the host and the tests set before the game starts.
using System;
using System.Collections.Generic;

namespace UnityStandIn
{
    public static class Settings
    {
        /// <summary>Folder holding Resources/ (the project's Assets/); empty: found from the current directory upward.</summary>
        public static string AssetsRoot = Environment.GetEnvironmentVariable("GAME_ASSETS");
        /// <summary>Application.persistentDataPath; empty: a per-user folder named after the identifier.</summary>
        public static string PersistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA");
        /// <summary>Application.identifier (the package name).</summary>
        public static string Identifier = "com.idiom.redpacket";
        /// <summary>The app version the phone reports.</summary>
        public static string VersionName = "1.0.0";
        /// <summary>Host names the code names that cannot be had here, mapped to "host:port" (the stand-in server on loopback).</summary>
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
