/*
 * Declares the contract an ad SDK wrapper implements. It covers rewarded video, banner,
 * interstitial, picture interstitial and native ads, and each kind has load, show and ready
 * methods. An enum of iOS platform codes sits beside it.
 */
using System;
using UnityEngine;

namespace com.bribevex.ChannelSDK {
    public interface IADSDKManager
    {
        void InitSDK();
        void loadVideo();
        /// <summary>
        /// Takes separate callbacks, one for a successful showing of the video and one for a failed
        /// one.
        /// </summary>
        void showVideo(Action successfunc, Action failfunc);
        bool isVideoReady();
        void cleanVideoAD();
        void loadBannerAd();
        void showBannerAdRect();
        void showBannerAd();
        void removeBannerAd();
        void hideBannerAd();
        void reshowBannerAd();
        bool readyBannerAd();
        void loadInterstitialAd(Action loadsuccess);
        void showInterstitialAd(Action showsuccess);
        bool readyInterstitialAd();
        void loadInterstitialPicAd(Action loadsuccess);
        void showInterstitialPicAd(Action showsuccess);
        bool readyInterstitialPicAd();
        void loadNative();
        void loadNative(Action loadsuccess);
        void showNative();
        void showNative(int posy);
        void showNativeDown();
        void showNativeTop();
        void showNativeMiddle();
        bool readyNative();
        void cleanNative();
    }

    /// <summary>
    /// Explicit values 12 and 17 keep these codes fixed whatever the member order.
    /// </summary>
    public enum IOSPlatform
    {
        IOSQUICK = 12, //IOS快服应用
        IOSAPPSTORE = 17, //IOS应用商店                                        
    }
}
