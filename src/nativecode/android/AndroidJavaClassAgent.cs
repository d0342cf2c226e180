/*
 * Wraps static members of Android Java classes behind C# statics. JavaClassStaticAgent<T> lazily
 * creates one instance of each derived agent, so its static helpers can read that agent's
 * instance-level JavaClassName. Its call and field helpers open an AndroidJavaClass per call,
 * dispose it, and turn editor runs or Java failures into a log entry plus a default return. The
 * derived agents map alarms, device and app queries, the notch check and the current activity onto
 * named Java members.
 */
using System;
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.nativecode.android
{
    /// <summary>
    /// Agent for the Java alarm receiver; label, delay in seconds, daily-repeat flag and type are
    /// passed to Java in that order.
    /// </summary>
    public class AlarmReceiver : JavaClassStaticAgent<AlarmReceiver>
    {
        protected override string JavaClassName
        {
            get
            {
                return "com.dallezo.unitynativecode.notification.AlarmReceiver";
            }
        }

        public static void StartAlarm(string label, int secondsFromNow, bool isRepeatDay, int type)
		{            
            Singleton.CallStatic("startAlarm", label, secondsFromNow, isRepeatDay, type);
		}

		public static void ClearAlarm()
		{
            Singleton.CallStatic("clearAlarm");
		}
    }

    /// <summary>
    /// T must be the derived agent itself, because Singleton creates a T and reads the
    /// JavaClassName that T overrides.
    /// </summary>
    public abstract class JavaClassStaticAgent<T>  where T : class, new() 
    {
        /// <summary>
        /// Static fields are per closed generic type, so each agent gets its own instance.
        /// </summary>
        private static T _instance;
        protected abstract string JavaClassName { get; }
         
        /// <summary>
        /// Created on first use. The instance only supplies JavaClassName, since the agents shown
        /// declare no fields.
        /// </summary>
        protected static T Singleton
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }

                return _instance;
            }
        }

        protected void CallStatic(string methodName, params object[] args)
        {
            try
            {
                // No Java runtime exists in the editor, so the call is skipped silently.
                if (Application.isEditor)
                {
                    return;
                }

                // A new AndroidJavaClass is built and disposed on each call, releasing its Java
                // reference right away.
                using (AndroidJavaClass jc = new AndroidJavaClass(JavaClassName))
                {
                    jc.CallStatic(methodName, args);
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so callers never see it.
                LogManager.LogError("Could not get class " + JavaClassName);
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Returns default(ReturnType) in the editor or on any failure (null for string, false for
        /// bool, 0 for int), so a failure looks the same as a genuine default result.
        /// </summary>
        protected ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            try
            {
                if (Application.isEditor)
                {
                    return default(ReturnType);
                }

                using (AndroidJavaClass jc = new AndroidJavaClass(JavaClassName))
                {
                    return jc.CallStatic<ReturnType>(methodName, args);
                }
            }
            catch (Exception e)
            {
                LogManager.LogError("Could not call class method " + methodName + " of class " + JavaClassName);
                LogManager.LogException(e);
                return default(ReturnType);
            }

        }

        /// <summary>
        /// Reads a static Java field, with the same editor and failure defaults as
        /// CallStatic&lt;ReturnType&gt;.
        /// </summary>
        protected ReturnType GetStatic<ReturnType>(string fieldName)
        {
            try
            {
                if (Application.isEditor)
                {
                    return default(ReturnType);
                }

                using (AndroidJavaClass jc = new AndroidJavaClass(JavaClassName))
                {
                    jc.GetStatic<ReturnType>(fieldName);
                    return jc.GetStatic<ReturnType>(fieldName);
                }
            }
            catch (Exception e)
            {
                LogManager.LogError("Could not get class field " + fieldName + " of class " + JavaClassName);
                LogManager.LogException(e);
                return default(ReturnType);
            }
        }
    } 

    /// <summary>
    /// Agent for the global native-code Java class; each method passes its arguments to one static
    /// Java method named in the call.
    /// </summary>
    public class NativeCodeGlobalInterfaceAndroid : JavaClassStaticAgent<NativeCodeGlobalInterfaceAndroid>
    {
        protected override string JavaClassName
        {
            get
            {
                return "com.dallezo.unitynativecode.Unity3D.NativeCodeGlobalInterface";
            }
        }

        public static string GetDeviceName()
        {
            return Singleton.CallStatic<string>("getModel");
        }

		public static string GetMacAddress()
		{
            return Singleton.CallStatic<string>("getMacAddress");
        }
         
        public static string GetTotalMemory()
        {
            return Singleton.CallStatic<string>("getTotalMemory");
        }

        public static string GetAvailMemory()
        {
            return Singleton.CallStatic<string>("getAvailMemory");
        }

        public static uint GetWifiIP()
		{
            // The Java int is reinterpreted as unsigned, so negative values wrap, for example -1
            // becomes 4294967295; a failure gives 0.
            return (uint)Singleton.CallStatic<int>("getWifiIP");
		}

		public static uint GetWifiNetMask()
		{
            return (uint)Singleton.CallStatic<int>("getWifiNetMask");
		}

        public static void ShowTips(string message)
        {
            Singleton.CallStatic("showTips", message);
        }

        public static string GetChannelId()
        {
            return Singleton.CallStatic<string>("getChannelId");
        }

        public static bool IsAssetExists(string path)
        {
            return Singleton.CallStatic<bool>("isAssetExists", path);
        }

        public static string GetAssetString(string path)
        {
            return Singleton.CallStatic<string>("getAssetString", path);
        }

        public static byte[] GetAssetBytes(string path)
        {
            // Yields null in the editor or on failure, so callers must check before reading the
            // bytes.
            return Singleton.CallStatic<byte[]>("getAssetBytes", path);
        }

        public static void ShareToWechatTimeLine(string imagePath)
        {
            Singleton.CallStatic("shareToWechatTimeLine", imagePath);
        }

        public static void Exit()
        {
            Singleton.CallStatic("exit");
        }

        public static void RestartApp()
        {
            Singleton.CallStatic("restartApp");
        }

        public static bool IsDebug()
        {
            return Singleton.CallStatic<bool>("isDebug");
        }

        public static string GetVersion()
        {
            return Singleton.CallStatic<string>("getVersionCode");
        }

        public static string GetPackageName()
        {
            return Singleton.CallStatic<string>("getPackageName");
        }

        public static void ToUpdate()
        {
            Singleton.CallStatic("toUpdate");
        }

        public static void UpdateByBrowser(string url)
        {
            Singleton.CallStatic("updateByBrowser", url);
        }
    }

    /// <summary>
    /// Agent for the Java notch manager; the method name keeps the capitalised IsNotchInScreen used
    /// on the Java side.
    /// </summary>
    public class NotchInScreenManager : JavaClassStaticAgent<NotchInScreenManager>
    {
        protected override string JavaClassName
        {
            get
            {
                return "com.dallezo.unitynativecode.notchInScreen.NotchInScreenManager";
            }
        }

        public static bool IsNotchInScreen()
        {
            return Singleton.CallStatic<bool>("IsNotchInScreen");
        }
    }

    /// <summary>
    /// Agent for Unity's Android player class, used to read its static currentActivity field.
    /// </summary>
    public class UnityPlayer : JavaClassStaticAgent<UnityPlayer>
	{
		protected override string JavaClassName
		{
			get
			{
				return "com.unity3d.player.UnityPlayer";
			}
        }

        public static AndroidJavaObject CurrentActivity
        {
            get
            {
                // Each read builds a new AndroidJavaObject, or null in the editor or on failure;
                // nothing here disposes the returned object.
                return Singleton.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
    }
}
