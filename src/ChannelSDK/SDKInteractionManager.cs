/*
 * Asks the Android SDK class to begin a weixinLogin by calling its static callSdkMethod with an
 * empty JSON object. Any exception, including the Java class being unavailable, is caught and only
 * logged.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.wxsdk
{
    /// <summary>
    /// 微信SDK交互：请求登录，结果由AllSDKCallBack的weixinLoginReturn带回code
    /// </summary>
    public class SDKInteractionManager
    {
        private const string JavaSDKClassName = "cn.kx.sdk.UnitySdk";

        /// <summary>
        /// 微信登录
        /// </summary>
        public static void weixinLogin()
        {
            LogManager.LogWarning("Call SDK weixinLogin");
            try
            {
                using (var sdk = new AndroidJavaClass(JavaSDKClassName))
                {
                    sdk.CallStatic<string>("callSdkMethod", "weixinLogin", "{}");
                }
            }
            catch
            {
                LogManager.LogWarning("SDK method weixinLogin");
            }
        }
    }
}
