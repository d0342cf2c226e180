/*
 * Facade over native features. The unique id and package name come from Unity's SystemInfo and
 * Application, and the notch check comes from the Android notch manager. Most other calls go
 * straight to the Android Java bridge. IsIOS is fixed to false, and the init and iOS report
 * methods have empty bodies. No platform check happens here; in the editor the Android bridge
 * returns defaults instead of calling Java.
 */
using UnityEngine;
using com.bribevex.SDK;
using com.bribevex.Common;

namespace com.bribevex.nativecode
{
    public class NativeCodeGlobalInterface{ 
        /// <summary>
        /// Unity's device identifier, read without going through the Java bridge.
        /// </summary>
        public static string GetUniqueId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

		public static string GetDeviceName()
		{
            // In the editor, this and the other Android-backed getters yield the bridge default:
            // null for strings and false for bools.
            return android.NativeCodeGlobalInterfaceAndroid.GetDeviceName();
		}

        public static bool IsNotchInScreen()
        {
            return android.NotchInScreenManager.IsNotchInScreen();  
        }

		public static string GetMacAddress()
		{
            return android.NativeCodeGlobalInterfaceAndroid.GetMacAddress();
		}

        public static string GetTotalMemory()
        {
            return android.NativeCodeGlobalInterfaceAndroid.GetTotalMemory();
        }

        public static string GetAvailMemory()
        {
            return android.NativeCodeGlobalInterfaceAndroid.GetAvailMemory();
        }

        public static string GetChannelId()
        {
            return android.NativeCodeGlobalInterfaceAndroid.GetChannelId();
        }

        public static bool IsAssetExists(string path)
        {
            return android.NativeCodeGlobalInterfaceAndroid.IsAssetExists(path);
        }

        public static string GetAssetString(string path)
        {
            return android.NativeCodeGlobalInterfaceAndroid.GetAssetString(path);
        }

        public static byte[] GetAssetBytes(string path)
        {
            return android.NativeCodeGlobalInterfaceAndroid.GetAssetBytes(path);
        }

        public static void ShareToWechatTimeLine(string msg)
        {
            // The message becomes the single argument of the Java call, which the Android wrapper
            // names imagePath.
            android.NativeCodeGlobalInterfaceAndroid.ShareToWechatTimeLine(msg);
        }

        public static void Exit()
        {
            android.NativeCodeGlobalInterfaceAndroid.Exit();
        }

        public static void RestartApp()
        {
            android.NativeCodeGlobalInterfaceAndroid.RestartApp();
        }

        public static bool IsDebug()
        {
            return android.NativeCodeGlobalInterfaceAndroid.IsDebug();
        }

        public static bool IsIOS()
        {
            return false;
        }

        public static string GetVersion()
        {
            // The Android side's version code, returned as a string.
            return android.NativeCodeGlobalInterfaceAndroid.GetVersion();
        }

        public static string GetPackageName()
        {
            // Comes from Unity, not from the Java bridge's getPackageName.
            return Application.identifier;
        }

        public static void ToUpdate()
        {
            android.NativeCodeGlobalInterfaceAndroid.ToUpdate();
        }

        public static void UpdateByBrowser(string url)
        {
            android.NativeCodeGlobalInterfaceAndroid.UpdateByBrowser(url);
        }

        /// <summary>
        /// Empty bodies here and in the next two methods, so calling them has no effect.
        /// </summary>
        public static void InitReYun(string appid, string channelid)
        {
        }

        public static void InitTD(string appid, string channelid)
        {
        }

        public static void TDReportIOS(string eventid, string eventlabel, string key, string value)
        {

        }
    }  
}
