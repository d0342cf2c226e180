/*
 * Receives AnyThink rewarded-video events and turns them into the caller's actions: success runs
 * through a delayed task after 0.2 seconds, while failure runs at once. Both onReward and
 * onRewardedVideoAdPlayEnd lead to success; the success action is cleared after it runs, so it
 * fires once per assignment. Load failures and closes request a new video through
 * IdiomSDKManager.loadVideo.
 */
using System;
using UnityEngine;
using AnyThinkAds.Api;
using GameLoader.Utils;

namespace com.bribevex.ChannelSDK.topon
{
    class ATCallbackListener : ATRewardedVideoListener
    {

        /// <summary>
        /// Set by the manager's showVideo before each show; only the success action is cleared
        /// after use.
        /// </summary>
        public Action rewardVideoSuccessAction;
        public Action rewardVideoFailAction;

        public void onRewardedVideoAdLoaded(string unitId)
        {
            com.bribevex.Common.LogManager.LogWarning("Developer onRewardedVideoAdLoaded------");
        }

        public void onRewardedVideoAdLoadFail(string unitId, string code, string message)
        {
            com.bribevex.Common.LogManager.LogWarning("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
            IdiomSDKManager.loadVideo();
        }

        public void onRewardedVideoAdPlayStart(string unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onRewardedVideoAdPlayStart------");
        }

        public void onRewardedVideoAdPlayEnd(string unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onRewardedVideoAdPlayEnd------");
            playSuccess();
        }

        /// <summary>
        /// Defers the success handling by 0.2 seconds through the task queue rather than running it
        /// inside the SDK callback.
        /// </summary>
        void playSuccess()
        {
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                doPlaySuccess();
            }, 0.2f);
        }
        void doPlaySuccess()
        {
            if (rewardVideoSuccessAction != null)
            {
                rewardVideoSuccessAction();
                rewardVideoSuccessAction = null;
            }

            // The shared haveInitReyun flag makes initReyun run at most once, on the first
            // rewarded success.
            if (!IdiomSDKManager.haveInitReyun)
            {
                IdiomSDKManager.haveInitReyun = true;
                AllSDKManager.initReyun();
            }
        }

        /// <summary>
        /// The failure action is not cleared, so it also runs on later failures until replaced.
        /// </summary>
        void playFailed()
        {
            if (rewardVideoFailAction != null)
            {
                rewardVideoFailAction();
            }
        }

        public void onRewardedVideoAdPlayFail(string unitId, string code, string message)
        {
            com.bribevex.Common.LogManager.LogWarning("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);

            playFailed();

        }

        public void onRewardedVideoAdPlayClosed(string unitId, bool isReward, ATCallbackInfo callbackInfo)
        {
            com.bribevex.Common.LogManager.LogWarning("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward.ToString());
            IdiomSDKManager.loadVideo();
        }

        public void onRewardedVideoAdPlayClicked(string unitId, ATCallbackInfo callbackInfo)
        {
            com.bribevex.Common.LogManager.LogWarning("Developer onRewardVideoAdPlayClicked------");
        }

        public void onReward(string unitId, ATCallbackInfo callbackInfo)
        {
            com.bribevex.Common.LogManager.LogWarning("Developer onReward------");
            playSuccess();
        }

    }
}
