/*
 * Static front end that picks an ad back end by app package, writes its TopOn IDs and forwards
 * load, show, ready and clean calls for rewarded video, banner, interstitial, picture interstitial
 * and native ads. InitSDK must run first: it chooses _manager, fills the IDs, starts the back end
 * and, for the TouTiao platform or the .tk package, sets isInit and preloads through initLoad.
 * Almost every method returns early or reports not ready while isInit is false, and most also
 * stand down when IsAllNotHave() is true. Shared static timers throttle video and banner reloads,
 * and a counter limits how often interstitials appear.
 */
using System;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.nativecode;

namespace com.bribevex.ChannelSDK
{
    public class IdiomSDKManager
    {
        /// <summary>
        /// InitSDK compares platform with these two values. platform is private and only ever given
        /// TopOn here, so the TouTiao branches, which switch banners off, do not run as the class
        /// stands.
        /// </summary>
        static string TouTiao = "1";
        static string TopOn = "2";
        static string platform = TopOn;

        /// <summary>
        /// Gate read by nearly every method. Within this class it becomes true only in InitSDK, on
        /// the TouTiao or .tk branch. It is public, so it can also be set from outside.
        /// </summary>
        public static bool isInit = false;

        public static bool haveShowCompleteVideo = false;

        public static bool canShowBanner = true;
        /// <summary>
        /// Set true in InitSDK when the screen's height-to-width ratio is at most 1.833. It is
        /// never reset to false here.
        /// </summary>
        public static bool canMaskWord = false;

        public static bool haveInitReyun = false;

        /// <summary>
        /// Back end chosen once in InitSDK. Every forwarding method calls it only after the isInit
        /// check.
        /// </summary>
        static IADSDKManager _manager;

        /// <summary>
        /// Minimum seconds between rewarded-video loads started by reloadVideo. It is measured from
        /// _loadRewardVideoTime, which loadVideo stamps with Time.time.
        /// </summary>
        static float _checkReloadRewardVideoTime = 30f;
        static float _loadRewardVideoTime = 0;

        /// <summary>
        /// Banner age limit in seconds. Only once the last load is older than this does
        /// loadBannerAd load a new banner and removeBannerAd remove the old one. A _loadBannerTime
        /// of 0 means no banner load has been made yet.
        /// </summary>
        static float _checkReloadBannerTime = 50f;
        static float _loadBannerTime = 0;

        /// <summary>
        /// Calls to showInterstitialAd since the last real interstitial. It is reset to 0 each time
        /// one is shown.
        /// </summary>
        public static int interstitialCount = 0;
        /// <summary>
        /// -1 means the config value has not been read yet. showInterstitialAd fetches it on first
        /// use and keeps it.
        /// </summary>
        static int adRate = -1;

        public static bool isShowNative = false;

        /// <summary>
        /// Writes the TopOn app ID, key and placements for the running package into
        /// TopOnADManager's static fields. A package not listed matches no case, so the fields keep
        /// whatever they held before. Only one case also sets the picture-interstitial placement;
        /// every other case leaves it as it was.
        /// </summary>
        private static void InitID()
        {
            string packagename = NativeCodeGlobalInterface.GetPackageName();
            switch (packagename)
            {
                case "cn.word.idiom":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_01>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_01>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_01>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_01>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_01>";
                    break;
                case "cn.word.idiom.dy":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_02>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_02>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_02>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_02>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_02>";
                    break;
                case "cn.word.idiom.ios":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_03>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_03>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_03>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_03>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_03>";
                    break;
                case "cn.sky.idlegarden":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_04>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_04>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_04>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_04>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_04>";
                    break;
                case "com.kx.dian.and":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_05>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_05>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_05>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_05>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_05>";
                    break;
                case "com.new.idiom":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_06>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_06>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_06>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_06>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_06>";
                    break;
                case "cn.word.idiomnew":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_07>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_07>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_07>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_07>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_07>";
                    break;
                case "cn.pic.idiom":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_08>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_08>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_08>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_08>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_08>";
                    break;
                case "cn.pic.idiom.kslm":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_09>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_09>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_09>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_09>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_09>";
                    break;
                case "cn.pic.idiom.kszn":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_10>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_10>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_10>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_10>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_10>";
                    break;
                case "com.kx.tower":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_11>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_11>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_11>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_11>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_11>";
                    break;
                case "com.kx.luxurycar":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_12>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_12>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_12>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_12>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_12>";
                    break;
                case "com.kx.ball2048new":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_13>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_13>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_13>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_13>";
                    TopOnADManager.mPlacementId_interstitial_all_pic = "<TOPON_INTERSTITIAL_PIC_ID_13>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_13>";
                    break;
                case "com.kx.together2048":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_14>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_14>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_14>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_14>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_14>";
                    break;
                case "com.kx.idiomgt":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_15>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_15>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_15>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_15>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_15>";
                    break;
            }
            // Logs the package together with the mApp_ID now in place. For an unlisted package,
            // that is the earlier value.
            LogManager.LogWarning("IdiomSDKManager.InitID:packageName=" + packagename + ",TopOnADManager.mApp_ID=" + TopOnADManager.mApp_ID);
        }

        /// <summary>
        /// Maps two package names to different names and returns every other package name
        /// unchanged. SDKConfig.GetRedPackageName uses a different mapping.
        /// </summary>
        public static string GetRedPackageName()
        {
            string packagename = NativeCodeGlobalInterface.GetPackageName();
            if (packagename == "com.new.idiom")
            {
                return "cn.block.eliminate100";
            }
            if (packagename == "cn.word.idiom")
            {
                return "cn.word.idiom100";
            }
            return packagename;
        }

        public static int GetRedValue()
        {
            return 150;
        }

        /// <summary>
        /// Must run before anything else here: it decides banner and mask flags from platform and
        /// screen shape, picks the back end, writes IDs, starts the back end and, on one branch,
        /// marks the class ready.
        /// </summary>
        public static void InitSDK()
        {
            if (platform == TouTiao)
            {
                canShowBanner = false;
            }
            else
            {
                canShowBanner = true;
                // The ratio is height over width. For example, 1920/1080 ≈ 1.78 is not above
                // 1.833, so canMaskWord becomes true, while 2340/1080 ≈ 2.17 leaves it false.
                float maxRatio = 1.833f;
                if (!((float)Screen.height / Screen.width > maxRatio))
                {
                    canMaskWord = true;
                }
            }

            string packagename = NativeCodeGlobalInterface.GetPackageName();
            // The .tk package gets TuoKeADManager. Every other package, listed in InitID or not,
            // gets TopOnADManager.
            if (packagename == "cn.word.idiom.tk")
            {
                _manager = new TuoKeADManager();
            }
            else
            {
                _manager = new TopOnADManager();
            }
            // The IDs are written before the back end's own InitSDK call. InitID writes
            // TopOnADManager's fields even when TuoKeADManager was chosen.
            InitID();
            _manager.InitSDK();

            // Only on this branch does this class set isInit and preload. On the TopOn path isInit
            // is left as it was, and initLoad is not called from here.
            if (platform == TouTiao || packagename == "cn.word.idiom.tk")
            {
                isInit = true;
                initLoad();
            }
            IOSNotificationManager.Init();
        }

        /// <summary>
        /// Starts a load for each ad type that is not ready. Video readiness is asked of _manager
        /// directly rather than through isVideoReady, so preloading never shows the not-ready
        /// prompt. While IsAllNotHave() is true, the interstitial and native ready checks return
        /// false, but their load wrappers then return at once, so nothing is requested. The video
        /// load has no such check.
        /// </summary>
        public static void initLoad()
        {
            if (!isInit)
                return;
            if (!_manager.isVideoReady())
            {
                loadVideo();
            }
            if (!readyInterstitialAd())
            {
                loadInterstitialAd(null);
            }
            if (!readyInterstitialPicAd())
            {
                loadInterstitialPicAd(null);
            }
            if (!readyNative())
            {
                loadNative();
            }
        }

        /// <summary>
        /// True in debug builds or when the model's IsAllRedpcketHide flag is set. Most ad calls
        /// then do nothing, and ShowVideo grants the reward without an ad.
        /// </summary>
        public static bool IsAllNotHave()
        {
            return NativeCodeGlobalInterface.IsDebug() || Singleton<IdiomModel>.Instance.IsAllRedpcketHide;
        }

        /// <summary>
        /// Entry point for rewarded video. On the IsAllNotHave path, successfunc is invoked without
        /// a null check, so callers must pass one. When no video is ready, the not-ready prompt is
        /// shown, a throttled reload is tried, and neither callback runs.
        /// </summary>
        public static void ShowVideo(Action successfunc, Action failfunc = null, string reportKey = "", string reportValue = "")
        {
            if (IsAllNotHave())
            {
                successfunc();
                return;
            }
            if (isVideoReady(true))
            {
                // Inside the callback handed to the back end, the reward report is sent first and
                // then successfunc runs. failfunc is passed through as given.
                showVideo(() =>
                {
                    AllSDKManager.RewardReport(reportKey, reportValue);
                    successfunc();
                }, failfunc);
                return;
            }
            reloadVideo();
        }

        /// <summary>
        /// Stamps the load start time that reloadVideo measures against. Unlike the other loads, it
        /// has no IsAllNotHave() check.
        /// </summary>
        public static void loadVideo()
        {
            if (!isInit)
                return;
            _manager.loadVideo();
            _loadRewardVideoTime = Time.time;
        }

        public static void reloadVideo()
        {
            if (!isInit)
                return;
            if (isVideoReady(false))
                return;
            // Example: with the last load at t=10 s, a call at t=35 s (25 s later) does nothing,
            // and one at t=45 s (35 s later) loads again. Since _loadRewardVideoTime starts at 0,
            // with no earlier load a call only loads once Time.time passes 30 s.
            if (Time.time - _loadRewardVideoTime > _checkReloadRewardVideoTime)
            {
                loadVideo();
            }
        }

        /// <summary>
        /// In debug builds the reward callback runs at once, if given, and no ad is shown.
        /// Otherwise, with isInit false, nothing happens and neither callback runs.
        /// </summary>
        public static void showVideo(Action successfunc, Action failfunc)
        {
            if (NativeCodeGlobalInterface.IsDebug())
            {
                if (successfunc != null)
                {
                    successfunc();
                }
                return;
            }
            if (!isInit)
                return;
            _manager.showVideo(successfunc, failfunc);
        }

        /// <summary>
        /// Returns false before init without asking _manager. With isShowProp true (the default), a
        /// not-ready result also shows the prompt that the video is not ready yet. Pass false for a
        /// silent check.
        /// </summary>
        public static bool isVideoReady(bool isShowProp = true)
        {
            bool ready;
            if (!isInit)
            {
                ready = false;
            }
            else
            {
                ready = _manager.isVideoReady();
            }
            LogManager.LogWarning("Developer isReady video...." + ready.ToString());
            if (!ready && isShowProp)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("视频还没有准备好, 稍后再试");
            }
            return ready;
        }

        public static void cleanVideoAD()
        {
            if (!isInit)
                return;
            LogManager.LogWarning("Developer cleanad ....");
            _manager.cleanVideoAD();
        }

        /// <summary>
        /// Loads only when the banner is older than 50 s or none has been loaded yet; otherwise it
        /// reshows the existing one. Example: with the last load at t=100 s, a call at t=130 s
        /// reshows, and a call at t=160 s loads a new banner and restamps the time.
        /// </summary>
        public static void loadBannerAd()
        {
            if (!canShowBanner)
                return;
            if (!isInit)
                return;
            if (IsAllNotHave())
                return;
            // The == 0 test covers the first call, which may come before 50 s of play time.
            if (Time.time - _loadBannerTime > _checkReloadBannerTime || _loadBannerTime == 0f)
            {
                _manager.loadBannerAd();
                _loadBannerTime = Time.time;
                return;
            }
            reshowBannerAd();
        }

        public static void showBannerAd()
        {
            if (!canShowBanner)
                return;
            if (!isInit)
                return;
            _manager.showBannerAd();
        }

        public static void showBannerAdRect()
        {
            if (!canShowBanner)
                return;
            if (!isInit)
                return;
            _manager.showBannerAdRect();
        }

        /// <summary>
        /// Uses the same age rule as loadBannerAd. A banner older than 50 s is removed, so the next
        /// loadBannerAd loads afresh; a younger one is only hidden so it can be reshown. There is
        /// no _loadBannerTime == 0 case here, so with no load made yet it hides until Time.time
        /// passes 50 s and removes after that.
        /// </summary>
        public static void removeBannerAd()
        {
            if (!canShowBanner)
                return;
            if (!isInit)
                return;
            LogManager.LogWarning("banner remove");
            if (Time.time - _loadBannerTime > _checkReloadBannerTime)
            {
                _manager.removeBannerAd();
                return;
            }
            hideBannerAd();
        }

        public static void hideBannerAd()
        {
            if (!canShowBanner)
                return;
            if (!isInit)
                return;
            _manager.hideBannerAd();
        }

        public static void reshowBannerAd()
        {
            if (!canShowBanner)
                return;
            if (!isInit)
                return;
            _manager.reshowBannerAd();
        }

        /// <summary>
        /// Returns false when banners are disabled or isInit is false, without asking the back end.
        /// </summary>
        public static bool readyBannerAd()
        {
            if (!canShowBanner)
                return false;
            if (!isInit)
                return false;
            return _manager.readyBannerAd();
        }

        public static void loadInterstitialAd(Action loadsuccess)
        {
            if (!isInit || IsAllNotHave())
                return;
            _manager.loadInterstitialAd(loadsuccess);
        }

        /// <summary>
        /// Frequency limit: every call counts, and only every adRate-th call shows an ad. Skipped
        /// calls still run showsuccess at once, so the caller carries on. With adRate 3, calls 1
        /// and 2 skip (count 1, 2), and call 3 reaches 3, resets the count and shows. adRate 1
        /// shows every time, and adRate 0 never shows. Before init, or while IsAllNotHave() is
        /// true, it returns without counting and without running showsuccess.
        /// </summary>
        public static void showInterstitialAd(Action showsuccess)
        {
            if (!isInit || IsAllNotHave())
                return;
            // Read once. A config value of 0 or more is kept. A negative value leaves adRate below
            // 0, so the config is read again on the next call, and every call then shows.
            if (adRate < 0)
            {
                adRate = ConfigManager.AppInfoConfig.GetAppAdRate();
            }
            Debug.Log("插屏显示频率关卡数" + adRate);
            interstitialCount++;
            if (adRate == 0 || interstitialCount < adRate)
            {
                if (showsuccess != null)
                {
                    showsuccess();
                }
                return;
            }
            interstitialCount = 0;
            _manager.showInterstitialAd(showsuccess);
        }

        /// <summary>
        /// Shows an interstitial at once, outside the frequency limit and without touching
        /// interstitialCount, and reports it under the BackApp key. If none is ready, it logs an
        /// error and asks _manager to load directly, skipping the IsAllNotHave() check that
        /// loadInterstitialAd makes. Because readyInterstitialAd is false whenever IsAllNotHave()
        /// is true, in that state this always ends in that direct load.
        /// </summary>
        public static void showInterstitialAdNow()
        {
            if (!isInit)
                return;
            if (readyInterstitialAd())
            {
                _manager.showInterstitialAd(() =>
                {
                    AllSDKManager.FullScreenReport("show", "BackApp");
                });
                return;
            }
            LogManager.LogError("not have InterstitialAd");
            _manager.loadInterstitialAd(null);
        }

        public static bool readyInterstitialAd()
        {
            if (!isInit || IsAllNotHave())
                return false;
            return _manager.readyInterstitialAd();
        }

        public static void loadInterstitialPicAd(Action loadsuccess)
        {
            if (!isInit || IsAllNotHave())
                return;
            _manager.loadInterstitialPicAd(loadsuccess);
        }

        /// <summary>
        /// Picture interstitials have no frequency limit and do not touch interstitialCount.
        /// </summary>
        public static void showInterstitialPicAd(Action showsuccess)
        {
            if (!isInit || IsAllNotHave())
                return;
            _manager.showInterstitialPicAd(showsuccess);
        }

        public static bool readyInterstitialPicAd()
        {
            if (!isInit || IsAllNotHave())
                return false;
            return _manager.readyInterstitialPicAd();
        }

        public static void loadNative()
        {
            if (!isInit || IsAllNotHave())
                return;
            _manager.loadNative();
        }

        /// <summary>
        /// Same gates as loadNative(). loadsuccess is passed to the back end as given.
        /// </summary>
        public static void loadNative(Action loadsuccess)
        {
            if (!isInit || IsAllNotHave())
                return;
            _manager.loadNative(loadsuccess);
        }

        /// <summary>
        /// Unlike showNative(int) and the load, ready and clean methods, this method and the Down
        /// and Top variants check only isInit. They still reach the back end when IsAllNotHave() is
        /// true.
        /// </summary>
        public static void showNative()
        {
            if (!isInit)
                return;
            Debug.Log("Developer show native....");
            _manager.showNative();
        }

        public static void showNative(int posy)
        {
            if (!isInit || IsAllNotHave())
                return;
            Debug.Log("Developer show native....");
            _manager.showNative(posy);
        }

        public static void showNativeDown()
        {
            if (!isInit)
                return;
            Debug.Log("Developer show native down....");
            _manager.showNativeDown();
        }

        public static void showNativeTop()
        {
            if (!isInit)
                return;
            Debug.Log("Developer show native top....");
            _manager.showNativeTop();
        }

        public static bool readyNative()
        {
            if (!isInit || IsAllNotHave())
                return false;
            return _manager.readyNative();
        }

        /// <summary>
        /// Gated by IsAllNotHave() like the native loads, so while that is true no native ad is
        /// cleaned from here.
        /// </summary>
        public static void cleanNative()
        {
            if (!isInit || IsAllNotHave())
                return;
            Debug.Log("Developer cleanView native....");
            _manager.cleanNative();
        }
    }
}
