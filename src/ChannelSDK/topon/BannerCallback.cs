/*
 * Tracks whether the banner ad is loaded. A load sets adReady and at once asks IdiomSDKManager to
 * show the banner; a failed load or a close clears the flag. Each event is logged.
 */
using AnyThinkAds.Api;
using com.bribevex.Common;

namespace com.bribevex.ChannelSDK.topon
{
    /// <summary>
    /// 横幅回调：加载完成即显示
    /// </summary>
    class BannerCallback : ATBannerAdListener
    {
        public bool adReady;

        public void onAdLoad(string unitId)
        {
            LogManager.LogWarning("Developer banner onAdLoad------");
            adReady = true;
            IdiomSDKManager.showBannerAdRect();
        }

        public void onAdLoadFail(string unitId, string code, string message)
        {
            LogManager.LogWarning("Developer banner onAdLoadFail------:code" + code + "--message:" + message);
            adReady = false;
        }

        public void onAdClose(string unitId)
        {
            LogManager.LogWarning("Developer banner onAdClose------");
            adReady = false;
        }
    }
}
