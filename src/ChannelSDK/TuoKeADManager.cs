/*
 * Implements IADSDKManager by sending each request as a kind/action string pair to
 * AllSDKManager.showTuoKeAD and learning results through the static callbackHandler. All state
 * lives in static fields, so every instance shares the readiness flags and stored actions. Load
 * methods clear a readiness flag that only a later "loaded" event sets again.
 */
using com.bribevex.Common;
using System;

namespace com.bribevex.ChannelSDK
{
    public class TuoKeADManager : IADSDKManager
    {
        /// <summary>
        /// Static state written by the load and show methods and by callbackHandler.
        /// </summary>
        private static bool isRewardReady;
        private static Action rewardSuccess;
        private static Action nativeSuccess;
        private static bool isInterReady;
        private static Action InterSuccess;
        private static bool isNativeReady;

        public TuoKeADManager()
        {

        }

        public void InitSDK()
        {
        }

        #region callback
        /// <summary>
        /// Dispatches events by key and value, ignoring unmatched pairs. A reward "closed" triggers
        /// a new video load, and an inter "closed" starts a new interstitial load and then runs
        /// InterSuccess. A native "loaded" runs nativeSuccess once and clears it.
        /// </summary>
        public static void callbackHandler(string key, string value)
        {
            if (key == "reward")
            {
                if (value== "loaded")
                {
                    isRewardReady = true;
                }
                else if (value== "reward")
                {
                    // rewardSuccess is kept after it runs, so a later reward event runs the same
                    // action again unless showVideo has replaced it.
                    if (rewardSuccess != null)
                    {
                        rewardSuccess(); 
                    }
                }
                else if (value == "closed")
                {
                    IdiomSDKManager.loadVideo();
                }

            }
            else if (key == "inter")
            {
                if (value == "loaded")
                {
                    isInterReady = true;
                }
                else if (value == "closed")
                {
                    IdiomSDKManager.loadInterstitialAd(null);
                    if (InterSuccess != null)
                    {
                        InterSuccess();
                    }
                }
            }
            else if (key == "native")
            {
                if (value == "loaded")
                {
                    isNativeReady = true;
                    if (nativeSuccess != null)
                    {
                        nativeSuccess();
                        // Cleared so the action runs for one load only.
                        nativeSuccess = null;
                    }
                }

            }
        }
        #endregion

        #region rewardvideo
        public void loadVideo()
        {
            // Reset before the request so isVideoReady stays false until the next reward "loaded"
            // event.
            isRewardReady = false;
            AllSDKManager.showTuoKeAD("reward", "load");
        }

        public void showVideo(Action successfunc, Action failfunc)
        {
            rewardSuccess = successfunc;
            AllSDKManager.showTuoKeAD("reward", "show");
        }

        public bool isVideoReady()
        {
            return isRewardReady;
        }

        public void cleanVideoAD()
        {
            LogManager.LogWarning("Developer cleanad ....");
            AllSDKManager.showTuoKeAD("reward", "clean");
            
        }
        #endregion

        #region banner
        public void loadBannerAd()
        {
            
            AllSDKManager.showTuoKeAD("banner", "load");
        }

        public void showBannerAdRect()
        {

        }

        public void showBannerAd()
        {
            AllSDKManager.showTuoKeAD("banner", "show");
        }

        public void removeBannerAd()
        {
            AllSDKManager.showTuoKeAD("banner", "hide");
        }

        public void hideBannerAd()
        {
            AllSDKManager.showTuoKeAD("banner", "hide");
        }

        public void reshowBannerAd()
        {
            AllSDKManager.showTuoKeAD("banner", "show");
        }

        /// <summary>
        /// Always reports ready; banner state is not tracked here.
        /// </summary>
        public bool readyBannerAd()
        {
            return true;
        }
        #endregion

        #region Interstitial
        public void loadInterstitialAd(Action loadsuccess)
        {
            isInterReady = false;
            AllSDKManager.showTuoKeAD("inter", "load");
        }

        public void showInterstitialAd(Action showsuccess)
        {

            // Kept after use, so each later inter "closed" event runs it again until replaced.
            InterSuccess = showsuccess;
            AllSDKManager.showTuoKeAD("inter", "show");
        }

        public bool readyInterstitialAd()
        {
            return isInterReady;
        }
        #endregion

        #region InterstitialPic
        public void loadInterstitialPicAd(Action loadsuccess)
        {

        }

        public void showInterstitialPicAd(Action showsuccess)
        {

        }

        public bool readyInterstitialPicAd()
        {
            return false;
        }
        #endregion

        #region Native
        public void loadNative()
        {
            isNativeReady = false;
            AllSDKManager.showTuoKeAD("native", "load");
        }

        /// <summary>
        /// Stores the action before the request so a "loaded" event can run it.
        /// </summary>
        public void loadNative(Action loadsuccess)
        {
            isNativeReady = false;
            nativeSuccess = loadsuccess; 
            AllSDKManager.showTuoKeAD("native", "load");
        }

        public void showNative()
        {
            AllSDKManager.showTuoKeAD("native", "show");
        }

        /// <summary>
        /// Sends the same native show request as showNative().
        /// </summary>
        public void showNative(int posy)
        {
            AllSDKManager.showTuoKeAD("native", "show");
        }

        public void showNativeDown()
        {
            AllSDKManager.showTuoKeAD("native", "show");
        }

        public void showNativeTop()
        {
            AllSDKManager.showTuoKeAD("native", "show");
        }

        public void showNativeMiddle()
        {

        }

        public bool readyNative()
        {
            return isNativeReady;

        }

        public void cleanNative()
        {
            AllSDKManager.showTuoKeAD("native", "clean");

        }
        #endregion
    }
}
