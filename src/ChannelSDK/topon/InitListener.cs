/*
 * Handles the ad SDK's initialization result. On success, IdiomSDKManager.isInit is set before
 * initLoad starts the first loads; a failure is only logged.
 */
using AnyThinkAds.Api;
using com.bribevex.Common;

namespace com.bribevex.ChannelSDK.topon
{
    /// <summary>
    /// TopOn初始化回调：成功后广告可用，并开始首次加载
    /// </summary>
    class InitListener : ATSDKInitListener
    {
        public void initSuccess()
        {
            LogManager.LogWarning("Developer TopOn initSuccess------");
            IdiomSDKManager.isInit = true;
            IdiomSDKManager.initLoad();
        }

        public void initFail(string message)
        {
            LogManager.LogWarning("Developer TopOn initFail------:message" + message);
        }
    }
}
