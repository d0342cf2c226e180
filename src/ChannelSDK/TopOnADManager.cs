/*
 * Adapts the AnyThink ad SDK to the IADSDKManager interface for rewarded video, banner, two
 * interstitial placements and native ads. Each ad kind reads one placement id from the public
 * static strings. Its listener object is created lazily on the first load and kept in a static
 * field, so all instances share it. Load methods reset readiness and pass size extras, and show
 * methods store the caller's actions on the listener before asking the SDK to show. Native layouts
 * are computed from the screen size scaled by Screen.width / 1080, and the rendered view goes into
 * a static slot that cleanNative later reads.
 */
using AnyThinkAds.Api;
using AnyThinkAds.ThirdParty.MiniJSON;
using com.bribevex.Common;
using com.bribevex.ChannelSDK.topon;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// Listener fields are static, but nativeWidth and nativeHeight belong to each instance, so
    /// showNative(int) needs loadNative to have run on the same object.
    /// </summary>
    public class TopOnADManager : IADSDKManager
    {
        /// <summary>
        /// Rewarded-video listener, created by the first loadVideo call; showVideo writes the
        /// caller's actions onto it, so it must exist before any show.
        /// </summary>
        private static ATCallbackListener callbackListener;
        /// <summary>
        /// Native ad size in pixels, set by loadNative and reused as the parent box by
        /// showNative(int); it stays zero until loadNative runs on this instance.
        /// </summary>
        private int nativeWidth;
        private int nativeHeight;
        /// <summary>
        /// App credentials passed to ATSDKAPI.initSDK; they start empty and are read at call time,
        /// so they must be assigned before InitSDK.
        /// </summary>
        public static string mApp_ID = "";
        public static string mApp_KEY = "";
        /// <summary>
        /// Placement ids, one per ad kind; each method reads the current value, and
        /// loadInterstitialPicAd does nothing while its id is null or empty.
        /// </summary>
        public static string mPlacementId_rewardvideo_all = "";
        public static string mPlacementId_native_banner_all = "";
        public static string mPlacementId_interstitial_all = "";
        public static string mPlacementId_interstitial_all_pic = "";
        public static string mPlacementId_native_all = "";

        public TopOnADManager()
        {

        }

        /// <summary>
        /// Listeners created lazily and set once on the matching SDK singleton; their adReady flags
        /// back the ready methods.
        /// </summary>
        private static BannerCallback bannerCallback = null;
        private static InterstitalCallback interstitialCallback = null;
        private static InterstitalPicCallback interstitialPicCallback = null;

        /// <summary>
        /// Shared by both loadNative overloads; loadNative(Action) stores its success action here.
        /// </summary>
        private static ATNativeCallbackListener nativeCallbackListener = null;

        /// <summary>
        /// Sets the channel label, the custom info map and debug logging before calling initSDK
        /// with the app id and key, so these values are in place when initialization runs;
        /// InitListener receives the result.
        /// </summary>
        public void InitSDK()
        {
            ATSDKAPI.setChannel("unity3d_test_channel");
            Dictionary<string, string> customInfoMap = new Dictionary<string, string>();
            customInfoMap.Add("unity3d_data", "test_data");
            ATSDKAPI.initCustomMap(customInfoMap);
            ATSDKAPI.setLogDebug(true);
            ATSDKAPI.initSDK(mApp_ID, mApp_KEY, new InitListener());
        }

        #region rewardvideo
        /// <summary>
        /// Registers the listener and the per-network settings only on the first call, then
        /// requests a rewarded video for the placement with an empty extras map on every call.
        /// </summary>
        public void loadVideo()
        {
            if (callbackListener == null)
            {
                callbackListener = new ATCallbackListener();
                LogManager.Log("Developer init video....unitid:"+ mPlacementId_rewardvideo_all);
                ATRewardedVideo.Instance.setListener(callbackListener);
                // addsetting runs only this once, together with listener registration.
                ATRewardedVideo.Instance.addsetting(mPlacementId_rewardvideo_all, addsetting());
            }
            Dictionary<string, string> customLoadExtra = new Dictionary<string, string>();
            ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardvideo_all, customLoadExtra);
        }

        /// <summary>
        /// Stores both actions on the shared listener, overwriting any earlier pair, then asks the
        /// SDK to show; loadVideo must have run at least once, otherwise callbackListener is null.
        /// </summary>
        public void showVideo(Action successfunc, Action failfunc)
        {
            LogManager.LogWarning("Developer show video....");
            callbackListener.rewardVideoFailAction = failfunc;
            callbackListener.rewardVideoSuccessAction = successfunc;
            ATRewardedVideo.Instance.showAd(mPlacementId_rewardvideo_all);
        }

        /// <summary>
        /// Asks the SDK directly rather than a local flag, unlike the banner and interstitial
        /// checks.
        /// </summary>
        public bool isVideoReady()
        {
            bool ready = ATRewardedVideo.Instance.hasAdReady(mPlacementId_rewardvideo_all);
            return ready;
        }

        public void cleanVideoAD()
        {
            LogManager.LogWarning("Developer cleanad ....");
            ATRewardedVideo.Instance.cleanAd(mPlacementId_rewardvideo_all);
            
        }

        /// <summary>
        /// Builds the rewarded-video settings map. Each key is the integer value of a setting type
        /// written as a string, and each value is a JSON string. Most entries serialize an empty
        /// map, which gives an empty JSON object; only the last three carry network options.
        /// Dictionary.Add throws if two setting types share an integer value.
        /// </summary>
        static Dictionary<string, object> addsetting()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // popinfo setting
            var popinfoMap = new Dictionary<string, object>();
            string valueJson = Json.Serialize(popinfoMap);
            dic.Add(((int)ATRewardedVideoSettingType.POP_CONFIRM_INFO).ToString(), valueJson);

            // mute setting (optional)
            var muteMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(muteMap);
            dic.Add(((int)ATRewardedVideoSettingType.MUTE).ToString(), valueJson);

            // showCountdown setting (optional)
            var countdownMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(countdownMap);
            dic.Add(((int)ATRewardedVideoSettingType.COUNTDOWN).ToString(), valueJson);

            // Landscape orientation setting (optional)
            var orientationMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(orientationMap);
            dic.Add(((int)ATRewardedVideoSettingType.ORIENTATION).ToString(), valueJson);

            // skip close btn setting (optional)
            var closeBtnMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(closeBtnMap);
            dic.Add(((int)ATRewardedVideoSettingType.SKIP).ToString(), valueJson);

            // click btn setting (optional)
            var closebtnClickControlMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(closebtnClickControlMap);
            dic.Add(((int)ATRewardedVideoSettingType.CLOSE_BTN_CLICK_CONTROL).ToString(), valueJson);

            // video click control setting (optional)
            var videoClickControlMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(videoClickControlMap);
            dic.Add(((int)ATRewardedVideoSettingType.VIDEO_CLICK_CONTROL).ToString(), valueJson);

            // channel close btn click control (optional)
            var channelCloseBtnClickControlMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(channelCloseBtnClickControlMap);
            dic.Add(((int)ATRewardedVideoSettingType.CHANNEL_CLOSE_BTN_CLICK_CONTROL).ToString(), valueJson);

            // channel video click control (optional)
            var channelVideoClickControlMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(channelVideoClickControlMap);
            dic.Add(((int)ATRewardedVideoSettingType.CHANNEL_VIDEO_CLICK_CONTROL).ToString(), valueJson);

            // video volume setting (optional)
            var videoVolumeMap = new Dictionary<string, object>();
            valueJson = Json.Serialize(videoVolumeMap);
            dic.Add(((int)ATRewardedVideoSettingType.VIDEO_CLICK_VOLUME).ToString(), valueJson);

            // gromore setting (optional)
            var gromoreRewardedVideoMap = new Dictionary<string, object>();
            gromoreRewardedVideoMap.Add("orientation", 1);  // 1：横竖屏都可以，2：横屏，3：竖屏
            gromoreRewardedVideoMap.Add("isSoundEnable", true); // 设置允许播放视频广告时，视频广告是否静音 true,视频广告默认静音播放，false,视频广告默认播放
            gromoreRewardedVideoMap.Add("isBackButtonImmediatelyEnable", false); // 设置用于控制跳过关闭按钮点击后，是否直接触发视频激励广告播放完成回调方法。
            valueJson = Json.Serialize(gromoreRewardedVideoMap);
            dic.Add(((int)ATRewardedVideoSettingType.GroMore).ToString(), valueJson);

            // gdt setting (optional)
            var gdtMap = new Dictionary<string, object>();
            gdtMap.Add("enableConfirmationDialog", false); // 在Android平台的video播放过程中点击back按键，是否弹出提示弹框由用户选择继续看视频或直接退出视频播放条件时回调给广告主
            gdtMap.Add("enableResultsDialog", false); // 在视频广告素材播放期间，当有激励条件达成时，回调开发者自定义的领取激励方法
            valueJson = Json.Serialize(gdtMap);
            dic.Add(((int)ATRewardedVideoSettingType.GDT).ToString(), valueJson);

            // CSJ ByteDance setting (optional)
            var bytedanceMap = new Dictionary<string, object>();
            bytedanceMap.Add("requirePermission", true);
            bytedanceMap.Add("orientation", 1);
            bytedanceMap.Add("supportDeepLink", true);
            bytedanceMap.Add("rewardName", "金币");    // 名称
            bytedanceMap.Add("rewardCount", 1);         // 奖励数量，单位个，默认数值0
            valueJson = Json.Serialize(bytedanceMap);
            dic.Add(((int)ATRewardedVideoSettingType.ByteDance).ToString(), valueJson);

            return dic;
        }
        #endregion

        #region banner
        /// <summary>
        /// Clears adReady before each request, so readyBannerAd reports false until the listener
        /// marks the new ad ready, and sends the banner size in the load extras.
        /// </summary>
        public void loadBannerAd()
        {
            if (bannerCallback == null)
            {
                bannerCallback = new BannerCallback();
                ATBannerAd.Instance.setListener(bannerCallback);
            }

            bannerCallback.adReady = false;
            Dictionary<string, object> customLoadExtra = new Dictionary<string, object>();
            // Integer math truncates: at Screen.width 1080 the banner is 920 x 145, and at 720 it
            // is 613 x 96.
            int width = Screen.width * 920 / 1080;
            int height = width * 145 / 920;
            ATSize bannerSize = new ATSize(width, height,true);
            customLoadExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, bannerSize);
            ATBannerAd.Instance.loadBannerAd(mPlacementId_native_banner_all, customLoadExtra);
        }

        /// <summary>
        /// Recomputes the same size as loadBannerAd, centers it horizontally and puts its bottom on
        /// the screen's bottom edge; at 1080 wide, x = (1080 - 920) / 2 = 80 and y = Screen.height
        /// - 145.
        /// </summary>
        public void showBannerAdRect()
        {
            int width = Screen.width * 920 / 1080;
            int height = width * 145 / 920;
            int x = (Screen.width - width) / 2;
            int y = Screen.height - height;
            ATRect rect = new ATRect(x, y, width, height, true);
            ATBannerAd.Instance.showBannerAd(mPlacementId_native_banner_all, rect);
        }

        public void showBannerAd()
        {
            // Uses the SDK's bottom position constant instead of a computed rect.
            ATBannerAd.Instance.showBannerAd(mPlacementId_native_banner_all, ATBannerAdLoadingExtra.kATBannerAdShowingPisitionBottom);
        }

        public void removeBannerAd()
        {
            ATBannerAd.Instance.cleanBannerAd(mPlacementId_native_banner_all);
        }

        public void hideBannerAd()
        {
            ATBannerAd.Instance.hideBannerAd(mPlacementId_native_banner_all);
        }

        /// <summary>
        /// Passes neither a position nor a rect.
        /// </summary>
        public void reshowBannerAd()
        {
            ATBannerAd.Instance.showBannerAd(mPlacementId_native_banner_all);
        }

        /// <summary>
        /// True only when a listener exists and its flag is set; false before the first load and
        /// right after each new load starts.
        /// </summary>
        public bool readyBannerAd()
        {
            if (bannerCallback != null && bannerCallback.adReady == true)
                return true;
            else
                return false;
        }
        #endregion

        #region Interstitial
        /// <summary>
        /// Keeps one listener and stores loadsuccess on it, replacing any earlier action. It then
        /// clears adReady and requests the ad with an empty extras map.
        /// </summary>
        public void loadInterstitialAd(Action loadsuccess)
        {
            if (interstitialCallback == null)
            {
                interstitialCallback = new InterstitalCallback();
                ATInterstitialAd.Instance.setListener(interstitialCallback);
            }

            interstitialCallback.loadSuccessAction = loadsuccess;
            Dictionary<string, string> customLoadExtra = new Dictionary<string, string>();
            interstitialCallback.adReady = false;
            
            ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_interstitial_all, customLoadExtra);
        }

        /// <summary>
        /// Requires an earlier loadInterstitialAd, since that call creates interstitialCallback;
        /// the action replaces any earlier one.
        /// </summary>
        public void showInterstitialAd(Action showsuccess)
        {
            
            interstitialCallback.showEndAction = showsuccess;
            ATInterstitialAd.Instance.showInterstitialAd(mPlacementId_interstitial_all);
        }

        /// <summary>
        /// Reads the flag that loadInterstitialAd clears; returns false while no listener exists.
        /// </summary>
        public bool readyInterstitialAd()
        {
            if (interstitialCallback != null && interstitialCallback.adReady == true)
                return true;
            else
                return false;
        }
        #endregion

        #region InterstitialPic
        /// <summary>
        /// Same flow as loadInterstitialAd on the separate picture placement, except that it
        /// returns before touching the listener when that placement id is null or empty.
        /// </summary>
        public void loadInterstitialPicAd(Action loadsuccess)
        {
            if (string.IsNullOrEmpty(mPlacementId_interstitial_all_pic))
            {
                return;
            }

            if (interstitialPicCallback == null)
            {
                interstitialPicCallback = new InterstitalPicCallback();
                ATInterstitialPicAd.Instance.setListener(interstitialPicCallback);
            }

            interstitialPicCallback.loadSuccessAction = loadsuccess;
            Dictionary<string, string> customLoadExtra = new Dictionary<string, string>();
            interstitialPicCallback.adReady = false;

            ATInterstitialPicAd.Instance.loadInterstitialAd(mPlacementId_interstitial_all_pic, customLoadExtra);
        }

        /// <summary>
        /// Requires a load that got past the empty-id check, otherwise interstitialPicCallback is
        /// still null.
        /// </summary>
        public void showInterstitialPicAd(Action showsuccess)
        {
            interstitialPicCallback.showEndAction = showsuccess;
            ATInterstitialPicAd.Instance.showInterstitialAd(mPlacementId_interstitial_all_pic);
        }

        public bool readyInterstitialPicAd()
        {
            if (interstitialPicCallback != null && interstitialPicCallback.adReady == true)
                return true;
            else
                return false;
        }
        #endregion

        #region Native
        /// <summary>
        /// Registers the native listener once, then sizes the ad to the full screen width with
        /// height in the ratio 650:875 and requests it; at 1080 wide that is 1080 x 802 after
        /// integer truncation. The size is kept in nativeWidth and nativeHeight for
        /// showNative(int).
        /// </summary>
        public void loadNative()
        {
            Debug.Log("Developer load native, unit id = " + mPlacementId_native_all);
            if (nativeCallbackListener == null)
            {
                nativeCallbackListener = new ATNativeCallbackListener();
                ATNativeAd.Instance.setListener(nativeCallbackListener);
            }
            float r = (float)Screen.width / 1080.0f;
            float widthSrc = 966.0f * r;
            float heightSrc = 966.0f * r * 650 / 875;
            nativeWidth = Screen.width;
            nativeHeight = nativeWidth * 650 / 875;
            Dictionary<string, object> customLoadExtra = new Dictionary<string, object>();
            ATSize adSize = new ATSize((int)nativeWidth + 0, (int)nativeHeight + 0, false);
            adSize = new ATSize((int)nativeWidth + 0, (int)nativeHeight + 0);
            customLoadExtra.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct, adSize);
            ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all, customLoadExtra);
        }

        /// <summary>
        /// Registers the listener first so loadsuccess can be stored on it before loadNative()
        /// starts the request; loadNative() then finds the listener set and does not create
        /// another.
        /// </summary>
        public void loadNative(Action loadsuccess)
        {
            if (nativeCallbackListener == null)
            {
                nativeCallbackListener = new ATNativeCallbackListener();
                ATNativeAd.Instance.setListener(nativeCallbackListener);
            }
            nativeCallbackListener.loadNativeSuccess = loadsuccess;
            loadNative();
        }

        /// <summary>
        /// Builds a layout with a parent box, a call-to-action button, a description, a main image
        /// and a title. It renders the layout for the native placement and stores the view in the
        /// static slot that cleanNative uses. Child sizes scale by r1 = Screen.width / 1080, except
        /// the fixed 45-pixel text heights.
        /// </summary>
        public void showNative()
        {
            Debug.Log("Developer show native....");
            ATNativeConfig dic = new ATNativeConfig();


            string color_white = "#ffffff";
            string color_black = "#000000";
            string color_orange = "#ff8800";

            float r = (float)Screen.width / 1080.0f;

            float scrHeight = (float)Screen.height;

            float paddingUpdown = 57.0f * r;
            float TopPadding = 334 * r;

            float widthSrc = 966.0f * r;

            float height1 = scrHeight / 2 - paddingUpdown - TopPadding - paddingUpdown;

            float rNative = (float)1;
            float width = 0;
            float height = 0;
            if (widthSrc / height1 > rNative)
            {
                width = height1 * 875 / 650;
            }
            else
            {
                width = (float)widthSrc * 650 / 875;
            }

            //w = 875 h =650  
            int intWidth = Screen.width * 875 / 1080;
            // Parent box is 875/1080 of the screen width, with height in the ratio 650:875; at
            // 1080 wide that is 875 x 650.
            int intHeight = intWidth * 650 / 875;

            float r1 = (float)Screen.width / 1080.0f;
            LogManager.LogError("Native AD Screen.width=" + Screen.width + ",r=" + r1);

            //图片
            int anchor = 17;
            // At 1080 x 1920 with r = 1, x = (1080 - 875) / 2 = 102 and y = 960 + 57 + 334 = 1351,
            // so the box starts below mid-screen by the two padding terms.
            int x = (Screen.width - intWidth) / 2;
            int y = (int)((float)Screen.height / 2 + paddingUpdown + TopPadding);
            dic.parentProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, "#00000000", color_black, anchor);   //contorl whether native ad show in one plane

            // button
            x = (int)(287 * r1);
            // At r1 = 1 the button sits at (287, 590) with size 300 x 100.
            y = (int)(590 * r1);
            intWidth = (int)(300 * r1);
            intHeight = (int)((100) * (r1));
            anchor = 17;
            dic.ctaButtonProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, "#ff21bcab", color_white, anchor);  //adjust x,y,width,heigh,backgroundColor ,textColor,anchor

            //native ad desc property
            x = (int)(0 * r1);
            y = (int)(570 * r1);
            intWidth = (int)(875 * r1);
            // Heights of 45 are not multiplied by r1, so the text rows keep the same pixel height
            // on every screen width.
            intHeight = (int)(45);
            anchor = 11;
            dic.descProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_orange, anchor);

            //native ad mainImage property
            x = (int)(0 * r1);
            y = (int)(20 * r1);
            intWidth = (int)(875 * r1);
            intHeight = (int)(500 * r1);
            anchor = 17;

            LogManager.LogError("Native AD image x=" + x + ",y=" + y + ",width=" + intWidth + ",height=" + intHeight);
            dic.mainImageProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_black, anchor);//adjust x,y,width,heigh,backgroundColor ,textColor,anchor 

            //native ad title property
            x = (int)(0 * r1);
            y = (int)(0 * r1);
            intWidth = (int)(875 * r1);
            intHeight = (int)(45);
            anchor = 11;
            dic.titleProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_orange, anchor);

            //生成实例
            ATNativeAdView anyThinkNativeAdView = new ATNativeAdView(dic);
            // Overwrites the single shared view slot; cleanNative removes only the view stored
            // last.
            AnyThinkAds.Demo.ATManager.anyThinkNativeAdView = anyThinkNativeAdView;
            //再渲染广告
            Debug.Log("Developer renderAdToScene--->");
            ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, anyThinkNativeAdView);


        }

        /// <summary>
        /// Variant positioned by posy: the box top is Screen.height / 2 + (posy + 5) * r + 57 * r.
        /// Its size comes from nativeWidth and nativeHeight, so loadNative must have run on this
        /// instance first or the box is 0 x 0. Only the description and main image are configured,
        /// with no button or title.
        /// </summary>
        public void showNative(int posy)
        {
            Debug.Log("Developer show native....");
            ATNativeConfig dic = new ATNativeConfig();


            string color_white = "#FFFFFFFF";
            string color_black = "#000000";
            string color_orange = "#ff8800";

            float r = (float)Screen.width / 1080.0f;

            float scrHeight = (float)Screen.height;

            float paddingUpdown = 57.0f * r;
            float TopPadding = (posy+5) * r;

            float widthSrc = 966.0f * r;

            float height1 = scrHeight / 2 - TopPadding-paddingUpdown- paddingUpdown;

            float rNative = widthSrc / height1;
            float width = 0;
            float height = 0;

            width = (float)widthSrc*634 / 875;



            //w = 875 h =650  
            int intWidth = Screen.width;
            int intHeight = intWidth * 650 / 875;

            float r1 = (float)Screen.width / 1080.0f;
            LogManager.LogError("Native AD Screen.width=" + Screen.width + ",r=" + r1);

            //图片
            int anchor = 17;
            // nativeWidth equals Screen.width as set by loadNative, so x is 0 unless the width has
            // changed since; at 1920 high with r = 1 and posy = 100, y = 960 + 105 + 57 = 1122.
            int x = (Screen.width - nativeWidth) / 2;
            int y = (int)((float)Screen.height / 2 + TopPadding+ paddingUpdown);
            dic.parentProperty = new ATNativeItemProperty(x, y, nativeWidth, nativeHeight, color_white, color_black, anchor);   //contorl whether native ad show in one plane




            //native ad desc property
            x = (int)(0 * r1);
            y = (int)(490 * r1);
            intWidth = (int)(875 * r1);
            // Fixed 70-pixel description height, not scaled by r1.
            intHeight = (int)(70);
            anchor = 11;
            dic.descProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_orange, anchor);

            //native ad mainImage property
            x = (int)(0 * r1);
            y = (int)(0 * r1);
            intWidth = (int)(875 * r1);
            intHeight = (int)(490* r1);
            anchor = 17;
            dic.mainImageProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_black, anchor);//adjust x,y,width,heigh,backgroundColor ,textColor,anchor 

            //生成实例
            ATNativeAdView anyThinkNativeAdView = new ATNativeAdView(dic);

            AnyThinkAds.Demo.ATManager.anyThinkNativeAdView = anyThinkNativeAdView;
            //再渲染广告
            Debug.Log("Developer renderAdToScene--->");
            ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, anyThinkNativeAdView);


        }

        /// <summary>
        /// Fixed-size layout below mid-screen: the box is 875r x 650r, nudged 2 pixels right of
        /// center, with its top 200r below Screen.height / 2. Only the description and main image
        /// are set.
        /// </summary>
        public void showNativeDown()
        {
            Debug.Log("Developer show native....");
            ATNativeConfig dic = new ATNativeConfig();


            string color_white = "#ffffff";
            string color_black = "#000000";
            string color_orange = "#ff8800";

            float r = (float)Screen.width / 1080.0f;

            float scrHeight = (float)Screen.height;

            float paddingUpdown = 57.0f * r;
            float TopPadding = 200.0f * r;

            float height1 = scrHeight / 2;

            float widthSrc = 875.0f * r;
            float heightSrc = 650.0f * r;


            //w = 875 h =650  
            int intWidth = (int)widthSrc;
            int intHeight = (int)heightSrc;

            float r1 = widthSrc / 875.00f;
            LogManager.LogError("Native AD Screen.width=" + Screen.width + ",r=" + r1);

            //图片
            int anchor = 17;
            // At 1080 x 1920 the width is 875, x = 102 + 2 = 104 and y = 960 + 200 = 1160;
            // Screen.height / 2 is integer division done before the float add.
            int x = (Screen.width - intWidth) / 2 + 2;
            int y = (int)(Screen.height / 2 + TopPadding);
            dic.parentProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_black, anchor);   //contorl whether native ad show in one plane




            //native ad desc property
            x = (int)(30 * r1);
            y = (int)(500 * r1);
            intWidth = (int)(815 * r1);
            // The description height is a fixed 150 pixels; its x, y and width scale by r1, which
            // equals r here.
            intHeight = (int)(150);
            anchor = 13;
            dic.descProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_orange, anchor);

            //native ad mainImage property
            x = (int)(0 * r1);
            y = (int)(0 * r1);
            intWidth = (int)(875 * r1);
            intHeight = (int)(500 * r1);
            anchor = 17;

            LogManager.LogError("Native AD image x=" + x + ",y=" + y + ",width=" + intWidth + ",height=" + intHeight);
            dic.mainImageProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_black, anchor);//adjust x,y,width,heigh,backgroundColor ,textColor,anchor

            //生成实例
            ATNativeAdView anyThinkNativeAdView = new ATNativeAdView(dic);

            AnyThinkAds.Demo.ATManager.anyThinkNativeAdView = anyThinkNativeAdView;
            //再渲染广告
            Debug.Log("Developer renderAdToScene--->");
            ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, anyThinkNativeAdView);


        }

        /// <summary>
        /// Same layout as showNativeDown, but the box top sits 149r above mid-screen.
        /// </summary>
        public void showNativeTop()
        {
            Debug.Log("Developer show native....");
            ATNativeConfig dic = new ATNativeConfig();


            string color_white = "#ffffff";
            string color_black = "#000000";
            string color_orange = "#ff8800";

            float r = (float)Screen.width / 1080.0f;

            float scrHeight = (float)Screen.height;

            float paddingUpdown = 57.0f * r;
            float TopPadding = 149.0f * r;

            float height1 = scrHeight / 2;

            float widthSrc = 875.0f * r;
            float heightSrc = 650.0f * r;


            //w = 875 h =650  
            int intWidth = (int)widthSrc;
            int intHeight = (int)heightSrc;

            float r1 = widthSrc / 875.00f;
            LogManager.LogError("Native AD Screen.width=" + Screen.width + ",r=" + r1);

            //图片
            int anchor = 17;
            int x = (Screen.width - intWidth) / 2 + 2;
            // The float offset is truncated before subtracting: at 1920 high with r = 1, y = 960 -
            // 149 = 811.
            int y = Screen.height / 2 - (int)TopPadding;
            dic.parentProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_black, anchor);   //contorl whether native ad show in one plane




            //native ad desc property
            x = (int)(30 * r1);
            y = (int)(500 * r1);
            intWidth = (int)(815 * r1);
            intHeight = (int)(150);
            anchor = 13;
            dic.descProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_orange, anchor);

            //native ad mainImage property
            x = (int)(0 * r1);
            y = (int)(0 * r1);
            intWidth = (int)(875 * r1);
            intHeight = (int)(500 * r1);
            anchor = 17;

            LogManager.LogError("Native AD image x=" + x + ",y=" + y + ",width=" + intWidth + ",height=" + intHeight);
            dic.mainImageProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_black, anchor);//adjust x,y,width,heigh,backgroundColor ,textColor,anchor

            //生成实例
            ATNativeAdView anyThinkNativeAdView = new ATNativeAdView(dic);

            AnyThinkAds.Demo.ATManager.anyThinkNativeAdView = anyThinkNativeAdView;
            //再渲染广告
            Debug.Log("Developer renderAdToScene--->");
            ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, anyThinkNativeAdView);


        }

        /// <summary>
        /// Same layout as showNativeDown with the box top exactly at mid-screen, for example y =
        /// 960 on a 1920-high screen.
        /// </summary>
        public void showNativeMiddle()
        {
            Debug.Log("Developer show native....");
            ATNativeConfig dic = new ATNativeConfig();


            string color_white = "#ffffff";
            string color_black = "#000000";
            string color_orange = "#ff8800";

            float r = (float)Screen.width / 1080.0f;

            float scrHeight = (float)Screen.height;

            float paddingUpdown = 57.0f * r;
            float TopPadding = 149.0f * r;

            float height1 = scrHeight / 2;

            float widthSrc = 875.0f * r;
            float heightSrc = 650.0f * r;


            //w = 875 h =650  
            int intWidth = (int)widthSrc;
            int intHeight = (int)heightSrc;

            float r1 = widthSrc / 875.00f;
            LogManager.LogError("Native AD Screen.width=" + Screen.width + ",r=" + r1);

            //图片
            int anchor = 17;
            int x = (Screen.width - intWidth) / 2 + 2;
            int y = (int)(Screen.height / 2 );
            dic.parentProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_black, anchor);   //contorl whether native ad show in one plane




            //native ad desc property
            x = (int)(30 * r1);
            y = (int)(500 * r1);
            intWidth = (int)(815 * r1);
            intHeight = (int)(150);
            anchor = 13;
            dic.descProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_orange, anchor);

            //native ad mainImage property
            x = (int)(0 * r1);
            y = (int)(0 * r1);
            intWidth = (int)(875 * r1);
            intHeight = (int)(500 * r1);
            anchor = 17;

            LogManager.LogError("Native AD image x=" + x + ",y=" + y + ",width=" + intWidth + ",height=" + intHeight);
            dic.mainImageProperty = new ATNativeItemProperty(x, y, intWidth, intHeight, color_white, color_black, anchor);//adjust x,y,width,heigh,backgroundColor ,textColor,anchor

            //生成实例
            ATNativeAdView anyThinkNativeAdView = new ATNativeAdView(dic);

            AnyThinkAds.Demo.ATManager.anyThinkNativeAdView = anyThinkNativeAdView;
            //再渲染广告
            Debug.Log("Developer renderAdToScene--->");
            ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, anyThinkNativeAdView);


        }

        /// <summary>
        /// Asks the SDK whether the native placement has an ad ready and logs the answer.
        /// </summary>
        public bool readyNative()
        {
            bool ready = ATNativeAd.Instance.hasAdReady(mPlacementId_native_all);
            Debug.Log("Developer isAdReady native....:"+ ready);
            return ready;
        }

        /// <summary>
        /// Passes the view last stored in the shared slot by any showNative variant.
        /// </summary>
        public void cleanNative()
        {
            Debug.Log("Developer cleanView native....");
            ATNativeAd.Instance.cleanAdView(mPlacementId_native_all, AnyThinkAds.Demo.ATManager.anyThinkNativeAdView);
        }
        #endregion
    }
}
