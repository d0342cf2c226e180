/*
 * Reports version strings. The Android and patch versions come from the native layer. The app
 * version comes from build package data and falls back to Major.Minor.Build, giving "1.0.0".
 */
using UnityEngine;
using com.bribevex.nativecode;

namespace com.bribevex.Common
{
    public static class Version
    {
        private const int Major = 1;
        private const int Minor = 0;
        private const int Build = 0;
        private const string Suffix = "";

        public static string GetAndroidAppVersion()
        {
            return NativeCodeGlobalInterface.GetVersion().Trim();
        }

        public static string GetAppVersion()
        {
            BuildPackageData data = BuildPackageData.GetBuildPackageData();
            return (null != data && null != data.Version ? data.Version : (Major + "." + Minor + "." + Build));
        }

        public static string GetAppPatchVersion()
        {
            return GetAndroidAppVersion();
        }

        public static int GetVersionNum(string version = null)
        {
            // Drops the dots before conversion, e.g. "1.2.3" becomes "123"; "1.10.0" and "11.0.0"
            // both give "1100".
            return (version ?? GetAndroidAppVersion()).Replace(".", "").Trim().ToInt();
        }
    }
}
