/*
 * Keeps the state of one interstitial ad slot. A load sets adReady and runs loadSuccessAction,
 * which stays attached and runs on every later load; a failed load clears adReady. On close, it
 * clears adReady, takes and clears showEndAction, requests a fresh load through IdiomSDKManager,
 * and only then runs the taken action.
 */
using System;
using AnyThinkAds.Api;
using com.bribevex.Common;

namespace com.bribevex.ChannelSDK.topon
{
    /// <summary>
    /// 插屏回调：加载完成后就绪并通知；关闭后重新加载，再通知播放结束
    /// </summary>
    class InterstitalCallback : ATInterstitialAdListener
    {
        public bool adReady;

        public Action loadSuccessAction;

        public Action showEndAction;

        public void onInterstitialAdLoad(string unitId)
        {
            LogManager.LogWarning("Developer InterstitalCallback onInterstitialAdLoad------");
            adReady = true;
            loadSuccessAction?.Invoke();
        }

        public void onInterstitialAdLoadFail(string unitId, string code, string message)
        {
            LogManager.LogWarning("Developer InterstitalCallback onInterstitialAdLoadFail------:code" + code + "--message:" + message);
            adReady = false;
        }

        public void onInterstitialAdShow(string unitId, ATCallbackInfo callbackInfo)
        {
            LogManager.LogWarning("Developer InterstitalCallback onInterstitialAdShow------");
        }

        public void onInterstitialAdClose(string unitId, ATCallbackInfo callbackInfo)
        {
            LogManager.LogWarning("Developer InterstitalCallback onInterstitialAdClose------");
            adReady = false;
            // Clearing before the reload and the invoke means this showing's end action runs at
            // most once, even if either call assigns a new showEndAction.
            var endAction = showEndAction;
            showEndAction = null;
            IdiomSDKManager.loadInterstitialAd(null);
            endAction?.Invoke();
        }
    }
}
