/*
 * A persistent singleton that reports device identity, platform and model through native code, and
 * quits the app.
 */
using com.bribevex.Common;
using com.bribevex.nativecode;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 平台设备：设备标识、平台与机型信息，以及退出应用
    /// </summary>
    public class PlatformDevice : UnitySingletonPersistent<PlatformDevice>
    {
        private string _udid;

        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public string Udid
        {
            get
            {
                // Fetched once and then cached; a null or empty result is requested again on the
                // next read.
                if (string.IsNullOrEmpty(_udid))
                {
                    _udid = NativeCodeGlobalInterface.GetUniqueId();
                }
                return _udid;
            }
        }

        /// <summary>
        /// 平台名称
        /// </summary>
        public string Platform
        {
            // Any device the native check does not report as iOS is reported as "Android".
            get { return NativeCodeGlobalInterface.IsIOS() ? "IOS" : "Android"; }
        }

        /// <summary>
        /// 操作系统
        /// </summary>
        public string OperatingSystem
        {
            // Returns the same string as Platform.
            get { return Platform; }
        }

        /// <summary>
        /// 设备型号
        /// </summary>
        public string DeviceModel
        {
            // Not cached; native code is asked again on each read.
            get { return NativeCodeGlobalInterface.GetDeviceName(); }
        }

        /// <summary>
        /// 退出应用
        /// </summary>
        public void QuitApp()
        {
            LogManager.LogInfo("QuitApp");
            // Application.Quit has no effect inside the editor, so only the log line shows there.
            Application.Quit();
        }
    }
}
