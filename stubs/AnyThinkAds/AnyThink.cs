// Stand-in for the AnyThink (TopOn) ads SDK (AnyThinkAds.*): every load succeeds, and a show calls the listeners over the next frames
// in the SDK's order, printing one line per ad shown.
using System;
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo { }

    public interface ATSDKInitListener
    {
        void initSuccess();
        void initFail(string message);
    }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string unitId);
        void onRewardedVideoAdLoadFail(string unitId, string code, string message);
        void onRewardedVideoAdPlayStart(string unitId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string unitId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string unitId, string code, string message);
        void onRewardedVideoAdPlayClosed(string unitId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string unitId, ATCallbackInfo callbackInfo);
        void onReward(string unitId, ATCallbackInfo callbackInfo);
    }

    public interface ATBannerAdListener
    {
        void onAdLoad(string unitId);
        void onAdLoadFail(string unitId, string code, string message);
        void onAdClose(string unitId);
    }

    public interface ATInterstitialAdListener
    {
        void onInterstitialAdLoad(string unitId);
        void onInterstitialAdLoadFail(string unitId, string code, string message);
        void onInterstitialAdShow(string unitId, ATCallbackInfo callbackInfo);
        void onInterstitialAdClose(string unitId, ATCallbackInfo callbackInfo);
    }

    public interface ATNativeAdListener
    {
        void onAdLoaded(string unitId);
        void onAdLoadFail(string unitId, string code, string message);
    }

    public enum ATRewardedVideoSettingType
    {
        POP_CONFIRM_INFO, MUTE, COUNTDOWN, ORIENTATION, SKIP, CLOSE_BTN_CLICK_CONTROL, VIDEO_CLICK_CONTROL,
        CHANNEL_CLOSE_BTN_CLICK_CONTROL, CHANNEL_VIDEO_CLICK_CONTROL, VIDEO_CLICK_VOLUME, GroMore, GDT, ByteDance
    }

    public class ATSize
    {
        public int width, height;
        public bool usesPixel;

        public ATSize(int width, int height, bool usesPixel = false)
        {
            this.width = width;
            this.height = height;
            this.usesPixel = usesPixel;
        }
    }

    public class ATRect
    {
        public int x, y, width, height;
        public bool usesPixel;

        public ATRect(int x, int y, int width, int height, bool usesPixel)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.usesPixel = usesPixel;
        }
    }

    public class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
        public const string kATBannerAdShowingPisitionBottom = "bottom";
    }

    public class ATNativeAdLoadingExtra
    {
        public const string kATNativeAdLoadingExtraNativeAdSizeStruct = "native_ad_size_struct";
    }

    public class ATNativeItemProperty
    {
        public int x, y, width, height, textSize;
        public string backgroundColor, textColor;

        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.backgroundColor = backgroundColor;
            this.textColor = textColor;
            this.textSize = textSize;
        }
    }

    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty, ctaButtonProperty, descProperty, mainImageProperty, titleProperty;
    }

    public class ATNativeAdView
    {
        public ATNativeConfig config;

        public ATNativeAdView(ATNativeConfig config) { this.config = config; }
    }

    public class ATSDKAPI
    {
        /// <summary>
        /// These three just return in this stub, while the real ATSDKAPI passes channel, custom map
        /// and log flag on to the native SDK.
        /// </summary>
        public static void setChannel(string channel) { }
        public static void initCustomMap(Dictionary<string, string> customMap) { }
        public static void setLogDebug(bool isDebug) { }

        /// <summary>
        /// appId and appKey are never checked here and initFail is never called, whereas the real
        /// SDK can report a failed init.
        /// </summary>
        public static void initSDK(string appId, string appKey, ATSDKInitListener listener)
        {
            AdService.Later(() => listener?.initSuccess());
        }
    }

    /// <summary>Rewarded video: show gives start, reward, end, then close (rewarded).</summary>
    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        private ATRewardedVideoListener m_Listener;
        private readonly HashSet<string> m_Ready = new HashSet<string>();

        public void setListener(ATRewardedVideoListener listener) { m_Listener = listener; }
        /// <summary>
        /// Settings are dropped in this stub, while the real addsetting applies them to the
        /// placement's rewarded video.
        /// </summary>
        public void addsetting(string placementId, Dictionary<string, object> settings) { }
        public bool hasAdReady(string placementId) { return m_Ready.Contains(placementId); }
        public void cleanAd(string placementId) { m_Ready.Remove(placementId); }

        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            m_Ready.Add(placementId);
            AdService.Later(() => m_Listener?.onRewardedVideoAdLoaded(placementId));
        }

        public void showAd(string placementId)
        {
            var info = new ATCallbackInfo();
            if (!m_Ready.Remove(placementId))
            {
                AdService.Later(() => m_Listener?.onRewardedVideoAdPlayFail(placementId, "-1", "no ad is ready"));
                return;
            }
            AdService.Shown("rewarded video", placementId);
            // Here the reward always fires and isReward is always true, whereas the real SDK
            // reports whether the user actually earned the reward.
            AdService.Later(() => m_Listener?.onRewardedVideoAdPlayStart(placementId, info),
                () => m_Listener?.onReward(placementId, info),
                () => m_Listener?.onRewardedVideoAdPlayEnd(placementId, info),
                () => m_Listener?.onRewardedVideoAdPlayClosed(placementId, true, info));
        }
    }

    /// <summary>Banner: a load is ready on the next frame; each show prints the banner.</summary>
    public class ATBannerAd
    {
        public static readonly ATBannerAd Instance = new ATBannerAd();
        private ATBannerAdListener m_Listener;

        public void setListener(ATBannerAdListener listener) { m_Listener = listener; }

        public void loadBannerAd(string placementId, Dictionary<string, object> extra)
        {
            AdService.Later(() => m_Listener?.onAdLoad(placementId));
        }

        public void showBannerAd(string placementId, ATRect rect) { AdService.Shown("banner", placementId); }
        public void showBannerAd(string placementId, string position) { AdService.Shown("banner", placementId); }
        public void showBannerAd(string placementId) { AdService.Shown("banner", placementId); }
        /// <summary>
        /// Hide and clean do nothing in this stub, while the real calls hide and remove the banner
        /// view.
        /// </summary>
        public void hideBannerAd(string placementId) { }
        public void cleanBannerAd(string placementId) { }
    }

    /// <summary>Interstitial: show gives show, then close.</summary>
    public class ATInterstitialAd
    {
        public static readonly ATInterstitialAd Instance = new ATInterstitialAd();
        private readonly string m_Kind;
        private ATInterstitialAdListener m_Listener;

        protected ATInterstitialAd(string kind = "interstitial") { m_Kind = kind; }

        public void setListener(ATInterstitialAdListener listener) { m_Listener = listener; }

        public void loadInterstitialAd(string placementId, Dictionary<string, string> extra)
        {
            AdService.Later(() => m_Listener?.onInterstitialAdLoad(placementId));
        }

        /// <summary>
        /// No readiness check here: every show prints and reports show then close, unlike the real
        /// SDK, which cannot show an interstitial that has not loaded.
        /// </summary>
        public void showInterstitialAd(string placementId)
        {
            var info = new ATCallbackInfo();
            AdService.Shown(m_Kind, placementId);
            AdService.Later(() => m_Listener?.onInterstitialAdShow(placementId, info), () => m_Listener?.onInterstitialAdClose(placementId, info));
        }
    }

    /// <summary>The picture interstitial: the same calls as the interstitial.</summary>
    public class ATInterstitialPicAd : ATInterstitialAd
    {
        public new static readonly ATInterstitialPicAd Instance = new ATInterstitialPicAd();

        private ATInterstitialPicAd() : base("picture interstitial") { }
    }

    /// <summary>Native: a load is ready at once; rendering shows it (once per load).</summary>
    public class ATNativeAd
    {
        public static readonly ATNativeAd Instance = new ATNativeAd();
        private ATNativeAdListener m_Listener;
        private readonly HashSet<string> m_Ready = new HashSet<string>();

        public void setListener(ATNativeAdListener listener) { m_Listener = listener; }
        public bool hasAdReady(string placementId) { return m_Ready.Contains(placementId); }

        public void loadNativeAd(string placementId, Dictionary<string, object> extra)
        {
            m_Ready.Add(placementId);
            AdService.Later(() => m_Listener?.onAdLoaded(placementId));
        }

        public void renderAdToScene(string placementId, ATNativeAdView view)
        {
            if (m_Ready.Remove(placementId)) AdService.Shown("native", placementId);
        }

        public void cleanAdView(string placementId, ATNativeAdView view) { }
    }

    /// <summary>Runs the SDK's callbacks on the following frames, one step a frame (the real SDK calls back from its own threads).</summary>
    internal static class AdService
    {
        private static readonly Queue<Action[]> s_Pending = new Queue<Action[]>();
        private static readonly List<KeyValuePair<Action[], int>> s_Running = new List<KeyValuePair<Action[], int>>();

        static AdService()
        {
            UnityStandIn.Player.OnFrame += dt => Step();
            UnityStandIn.Player.Resetting += () => { s_Pending.Clear(); s_Running.Clear(); };
        }

        internal static void Shown(string kind, string placementId)
        {
            Console.WriteLine("[ad] " + kind + " shown " + placementId);
        }

        internal static void Later(params Action[] steps) { s_Pending.Enqueue(steps); }

        private static void Step()
        {
            while (s_Pending.Count > 0) s_Running.Add(new KeyValuePair<Action[], int>(s_Pending.Dequeue(), 0));
            var running = s_Running.ToArray();
            s_Running.Clear();
            foreach (var item in running)
            {
                try { item.Key[item.Value](); }
                catch (Exception e) { UnityEngine.Debug.LogException(e); }
                if (item.Value + 1 < item.Key.Length) s_Running.Add(new KeyValuePair<Action[], int>(item.Key, item.Value + 1));
            }
        }
    }
}

namespace AnyThinkAds.ThirdParty.MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// This stub serializes through Newtonsoft.Json instead of MiniJSON's own writer.
        /// </summary>
        public static string Serialize(object obj) { return Newtonsoft.Json.JsonConvert.SerializeObject(obj); }
    }
}

namespace AnyThinkAds.Demo
{
    public class ATManager
    {
        public static AnyThinkAds.Api.ATNativeAdView anyThinkNativeAdView;
    }
}
