/*
 * Listens for native ad loads. A successful load runs loadNativeSuccess once, clearing the field
 * before invoking so a later load won't repeat it. A failed load only logs its code and message.
 */
using System;
using AnyThinkAds.Api;
using com.bribevex.Common;

namespace com.bribevex.ChannelSDK.topon
{
    /// <summary>
    /// 信息流回调：加载完成时通知一次
    /// </summary>
    class ATNativeCallbackListener : ATNativeAdListener
    {
        public Action loadNativeSuccess;

        public void onAdLoaded(string unitId)
        {
            LogManager.LogWarning("Developer native onAdLoaded------");
            var action = loadNativeSuccess;
            loadNativeSuccess = null;
            action?.Invoke();
        }

        public void onAdLoadFail(string unitId, string code, string message)
        {
            LogManager.LogWarning("Developer native onAdLoadFail------:code" + code + "--message:" + message);
        }
    }
}
