/*
 * Keeps the state of the large-picture interstitial slot, mirroring the plain interstitial
 * listener but reloading through loadInterstitialPicAd. loadSuccessAction runs on each load and is
 * never cleared. On close, the end action is detached before the reload is requested and invoked
 * after it.
 */
using System;
using AnyThinkAds.Api;
using com.bribevex.Common;

namespace com.bribevex.ChannelSDK.topon
{
    /// <summary>
    /// 大幅插屏回调：加载完成后就绪并通知；关闭后重新加载，再通知播放结束
    /// </summary>
    class InterstitalPicCallback : ATInterstitialAdListener
    {
        public bool adReady;

        public Action loadSuccessAction;

        public Action showEndAction;

        public void onInterstitialAdLoad(string unitId)
        {
            LogManager.LogWarning("Developer InterstitalPicCallback onInterstitialAdLoad------");
            adReady = true;
            loadSuccessAction?.Invoke();
        }

        public void onInterstitialAdLoadFail(string unitId, string code, string message)
        {
            LogManager.LogWarning("Developer InterstitalPicCallback onInterstitialAdLoadFail------:code" + code + "--message:" + message);
            adReady = false;
        }

        public void onInterstitialAdShow(string unitId, ATCallbackInfo callbackInfo)
        {
            LogManager.LogWarning("Developer InterstitalPicCallback onInterstitialAdShow------");
        }

        public void onInterstitialAdClose(string unitId, ATCallbackInfo callbackInfo)
        {
            LogManager.LogWarning("Developer InterstitalPicCallback onInterstitialAdClose------");
            adReady = false;
            // Taking the action into a local first lets the reload or the action itself set a new
            // showEndAction without it being lost or run twice.
            var endAction = showEndAction;
            showEndAction = null;
            IdiomSDKManager.loadInterstitialPicAd(null);
            endAction?.Invoke();
        }
    }
}
