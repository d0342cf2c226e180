/*
 * Popup that shows a claimed red coin amount and its cash value, and may show a full-screen
 * picture ad. While it is open it lowers the model's red coin view flag, shows a native background
 * and removes the banner ad. On hide it resets the model timer, raises the flag, clears the native
 * ad and reloads the banner.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetCoinRewardUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg/RecBtn")] public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/Text1")] public LinkImageText Text1;
        [AutoUIInject("Bg/Text2")] public LinkImageText Text2;
        [AutoUIInject("Bg/Light")] public Transform Light;

        private int coinNum;
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.isShowRedCoinView = false;
            Init();
            Model.ShowBgNative(150,-190);
            IdiomSDKManager.removeBannerAd();
        }

        private void Init()
        {
            // Parameter 0 is the amount computed by GetRedCoinUIView.OpenRedCoinReward; without it
            // the amount is -1.
            coinNum = ShowParams.GetParam<int>(0, -1);
            var isShowFullScreenPic = ShowParams.GetParam<bool>(1);
            Text1.text = string.Format("获取<color=#FB4445>{0}</color>",coinNum);
            // The amount is divided by 10000 and shown with two decimals, so 2500 coins shows
            // 0.25.
            Text2.text = string.Format("点击领取后得<color=#2AFF00>{0}</color>元",(coinNum/10000f).ToString("f2"));
            // Parameter 1 is true only for a WIN claim that reached the configured view count.
            if(isShowFullScreenPic)
            {
                if (IdiomSDKManager.readyInterstitialPicAd())
                {
                    // If an ad is ready it is shown after 0.3 s, and the show is reported from its
                    // callback. Otherwise a load is started and no ad is shown this time.
                    ManagerMediator.TaskQueueManager.DelayAction(()=>{
                        IdiomSDKManager.showInterstitialPicAd(()=>
                        {
                            AllSDKManager.FullScreenPicReport("show", "RedPackCoinEachThird");
                        });
                    }, 0.3f);
                }
                else
                {
                    IdiomSDKManager.loadInterstitialPicAd(null);
                }
                
            }
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        /// <summary>
        /// Undoes what InitAfterShow set, so the red coin entry can appear again.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Model.curTime = 0;
            Model.isShowRedCoinView = true;
            Model.CleanNative();
            IdiomSDKManager.loadBannerAd();
        }
    }
}
