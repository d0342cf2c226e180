/*
 * Maps the running package name to TopOn app and placement IDs and writes them into
 * TopOnADManager's static fields, and gives a possibly different package name from
 * GetRedPackageName. It works like IdiomSDKManager.InitID over a different package list. Packages
 * in both lists get identical values, and a package missing from a list leaves the fields
 * untouched, so running both methods in either order gives the same fields. Nothing here sets the
 * picture-interstitial placement or creates or starts an ad manager.
 */
using com.bribevex.Common;
using com.bribevex.nativecode;

namespace com.bribevex.ChannelSDK
{
    public class SDKConfig
    {
		/// <summary>
		/// A package not listed here matches no case, so every field keeps its earlier value,
		/// whether from a previous call or from IdiomSDKManager.InitID.
		/// </summary>
		public static void InitID()
        {
            string packagename = NativeCodeGlobalInterface.GetPackageName();
            // Each case sets the app ID, the key and four placements: rewarded video, native
            // banner, interstitial and native. The switch has no default.
            switch (packagename)
			{
                // These first six cases write the same values as IdiomSDKManager.InitID's cases
                // for the same packages.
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
                // From here on, the packages do not appear in IdiomSDKManager.InitID, apart from
                // com.kx.together2048 at the end. For them, this method is the only one in these
                // classes that sets IDs.
                case "cn.word.question":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_16>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_16>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_16>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_16>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_16>";
                    break;
                // Each ball2048 package name gets its own ID set. com.kx.ball2048new is not listed
                // here, and only IdiomSDKManager.InitID handles it, including its
                // picture-interstitial placement.
                case "com.kx.ball2048":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_17>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_17>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_17>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_17>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_17>";
                    break;
                case "com.kx.ball2048.ios":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_18>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_18>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_18>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_18>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_18>";
                    break;
                case "com.kx.ball2048.dy":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_19>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_19>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_19>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_19>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_19>";
                    break;
                case "com.kx.ball2048.ks":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_20>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_20>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_20>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_20>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_20>";
                    break;
                case "com.kx.ball2048.tx":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_21>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_21>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_21>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_21>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_21>";
                    break;
                // In this case and the ones after, the native banner is assigned before the
                // rewarded video. This changes nothing, since each field is set on its own.
                case "com.kx.ball2048.kszn":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_22>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_22>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_22>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_22>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_22>";
                    break;
                case "com.kx.tableball":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_23>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_23>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_23>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_23>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_23>";
                    break;
                case "com.kx.tableball.ks":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_24>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_24>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_24>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_24>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_24>";
                    break;
                case "com.kx.tableball.kslm":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_25>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_25>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_25>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_25>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_25>";
                    break;
                // Same values as IdiomSDKManager.InitID writes for this package, so whichever
                // method runs last leaves the fields as they were.
                case "com.kx.together2048":
                    TopOnADManager.mApp_ID = "<TOPON_APP_ID_14>";
                    TopOnADManager.mApp_KEY = "<TOPON_APP_KEY>";
                    TopOnADManager.mPlacementId_native_banner_all = "<TOPON_NATIVE_BANNER_ID_14>";
                    TopOnADManager.mPlacementId_rewardvideo_all = "<TOPON_REWARDVIDEO_ID_14>";
                    TopOnADManager.mPlacementId_interstitial_all = "<TOPON_INTERSTITIAL_ID_14>";
                    TopOnADManager.mPlacementId_native_all = "<TOPON_NATIVE_ID_14>";
                    break;
            }
            // The message names IdiomSDKManager.InitID, so in the log this call reads the same as
            // that method's. The app ID printed is the current field value, which for an unlisted
            // package is whatever was there before.
            LogManager.LogWarning("IdiomSDKManager.InitID:packageName=" + packagename + ",TopOnADManager.mApp_ID=" + TopOnADManager.mApp_ID);
        }

		/// <summary>
		/// Only the .dy package maps to another name; cn.word.idiom and every other package come
		/// back unchanged. IdiomSDKManager.GetRedPackageName instead maps com.new.idiom and
		/// cn.word.idiom to other names and returns .dy unchanged, so the answer depends on which
		/// class is asked.
		/// </summary>
		public static string GetRedPackageName() {
			var packagename = NativeCodeGlobalInterface.GetPackageName();
			if ("cn.word.idiom.dy" == packagename) {
				return "cn.word.idiom.dy30";
			} else if ("cn.word.idiom" == packagename) {
				return "cn.word.idiom";
			} else {
				return packagename;
			}
		}

	}
}
