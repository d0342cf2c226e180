/*
 * Bridges the game to an Android Java SDK through Unity's AndroidJavaClass. Each public method
 * builds a JSON string by hand and passes it to CallSDK, which invokes the static callSdkMethod on
 * the class named in JavaSDKClassName and logs the string it returns. Many methods first overwrite
 * JavaSDKClassName with "cn.kx.sdk.UnitySdk". Because that field is shared static state, later
 * login, logout, charge and query calls go to whichever class was last set. The many *Report
 * helpers fix an event id and label and funnel into TDDataReport. InitSDK runs its work once,
 * guarded by isInit, and also starts IdiomSDKManager and IOSGameCenterManager.
 */
namespace com.bribevex.ChannelSDK
{
    using LC.Tools;
    using LC.News;
    using com.bribevex.Common;
    using com.bribevex.Context.Game.Login;
    using com.bribevex.nativecode;
    using com.bribevex.networkmodule;
    using UnityEngine;
    using UnityEngine.UI;

    public class AllSDKManager
    {
        public static bool IsDebug = false;
        /// <summary>
        /// This is the initial target class. The first method that assigns the UnitySdk name
        /// replaces it, and nothing here sets it back.
        /// </summary>
        private static string JavaSDKClassName = "com.cstolua.lib.AllInOneSdk";
        public static bool haveLogin = false;
        public static bool IsDefault = false;
        public static bool isInit = false;
        /// <summary>
        /// Holds the field passed to the latest ShowKeyboard so that a later SetInputField call can
        /// write a string into it.
        /// </summary>
        private static InputField currentInput;

        public static void InitSDK()
        {
            // The flag is set before the work, so a second or re-entrant call returns at once.
            if (isInit)
            {
                return;
            }

            isInit = true;

            IdiomSDKManager.InitSDK();

            // Makes sure LoginModel holds an SDKData object before other code reads it.
            if (Singleton<LoginModel>.Instance.SDKData == null)
            {
                Singleton<LoginModel>.Instance.SDKData = new SDKData();
            }

            Init();

            IOSGameCenterManager.Init();
        }

        public static void InitAndroid()
        {
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            CallSDK("initSDK", "{\"FValue\":\"" + "123456" + "\"}");
        }

        public static void initReyun()
        {
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            CallSDK("initReyun", "{\"key\":\"initReyun\"}");
        }

        public static void Register(string userid)
        {
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            CallSDK("Register", "{\"uid\":\"" + userid + "\"}");
        }

        public static void Vibrate()
        {
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            CallSDK("vibrate", "{\"uid\":\"vibrate\"}");
        }

        public static void ShowKeyboard(InputField input, string info)
        {
            currentInput = input;
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            // info is escaped so quotes or backslashes in it keep the JSON well formed.
            CallSDK("keyboard", "{\"text\":\"" + JsonEscape(info) + "\"}");
        }

        public static void SetInputField(string info)
        {
            if (currentInput != null)
            {
                // Does nothing if ShowKeyboard has not been called yet.
                currentInput.text = info;
            }
        }

        public static void showTuiaAD(string flag)
        {
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            // The flag is sent as the value under key "hudong" through the HuDongAD event.
            RewardHudongReport("hudong", flag);
        }

        public static void showTuoKeAD(string key, string value)
        {
            // Only switches the target class name; no SDK call is made.
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
        }

        public static void CloseRedReport()
        {
            TDDataReport("hongClose", "激励", "close", "close");
        }

        public static void RewardHudongReport(string key, string value)
        {
            TDDataReport("HuDongAD", "激励互动", key, value);
        }

        public static void RewardReport(string key, string value)
        {
            TDDataReport("Reward_Video", "激励视频", key, value);
        }

        public static void FullScreenReport(string key, string value)
        {
            TDDataReport("Full_Screen", "插屏视频", key, value);
        }

        public static void FullScreenPicReport(string key, string value)
        {
            TDDataReport("Full_Screen_Pic", "大幅插屏", key, value);
        }

        public static void NativeADReport(string key, string value)
        {
            TDDataReport("Native_AD", "信息流", key, value);
        }

        public static void BuildingReport(string key, string value)
        {
            TDDataReport("Building", "建筑升级", key, value);
        }

        public static void PlayerReport(string key, string value)
        {
            TDDataReport("Player", "角色升级", key, value);
        }

        public static void FriendReport(string key, string value)
        {
            TDDataReport("Friend", "寻仙", key, value);
        }

        public static void DataReport(string key, string value)
        {
            TDDataReport("Level_Change", "等级汇报", key, value);
            // Besides the TD report, the level is also sent as a Game Center score. value must
            // parse as a long; otherwise long.Parse throws after the TD report has already been
            // sent.
            IOSGameCenterManager.ReportScore("level", long.Parse(value));
        }

        public static void UseSkinReport(string value)
        {
            TDDataReport("UseSkin", "使用皮肤", "skinID", value);
        }

        public static void UseTableReport(string value)
        {
            TDDataReport("UseTable", "切换场景", "tableID", value);
        }

        public static void CashOutSuccessReport(string value)
        {
            TDDataReport("CashOutSuccess", "提现成功", "money", value);
        }

        public static void CashOutCheckReport(string value)
        {
            TDDataReport("CashOutCheck", "提现审核", "money", value);
        }

        public static void CashOutFailReport(string value)
        {
            TDDataReport("CashOutFail", "提现失败", "money", value);
        }

        public static void OpenTaskWallReport(string value)
        {
            TDDataReport("OpenTaskWall", "打开任务墙", "taskwall", value);
        }

        public static void RequestStoreReview()
        {
        }

        public static void TDDataReport(string eventid, string eventlabel, string key, string value)
        {
            JavaSDKClassName = "cn.kx.sdk.UnitySdk";
            // For example, CashOutSuccessReport("1.5") sends {"id":"CashOutSuccess",
            // "label":"提现成功", "key":"money", "value":"1.5"} as the args.
            CallSDK("tdReport", "{\"id\":\"" + JsonEscape(eventid) + "\", \"label\":\"" + JsonEscape(eventlabel) + "\", \"key\":\"" + JsonEscape(key) + "\", \"value\":\"" + JsonEscape(value) + "\"}");
        }

        public static void OpenIBX(string userId)
        {
            // Does not set the class name, so the call goes to whatever JavaSDKClassName currently
            // holds.
            CallSDK("openIBX", "{\"userId\":\"" + userId + "\"}");
        }

        public static void Login(string autologin = "false", string yybtype = "0")
        {
            // Both flags are passed as JSON strings, not booleans or numbers.
            CallSDK("login", "{\"autologin\":\"" + autologin + "\",\"yybtype\":\"" + yybtype + "\"}");
        }

        public static void Logout()
        {
            CallSDK("logout", "{}");
        }

        public static void Charge(string orderID, string productName, string zoneId, string roleId, string productPrice, string callbackInfo,
        string productId = "0", string roleName = "0", string roleLevel = "0", string coinBalance = "0", string userVipLevel = "0", string userGang = "0", string zoneName = "", string count = "")
        {
            // Every field, including price and count, becomes a JSON string value.
            CallSDK("charge", "{\"orderID\":\"" + orderID + "\",\"productName\":\"" + productName + "\", \"zoneId\":\"" + zoneId + "\", \"roleId\":\"" + roleId + "\", \"productPrice\":\"" + productPrice + "\", \"callbackInfo\":\"" + callbackInfo + "\", \"productId\":\"" + productId + "\", \"roleName\":\"" + roleName + "\", \"roleLevel\":\"" + roleLevel + "\", \"coinBalance\":\"" + coinBalance + "\", \"userVipLevel\":\"" + userVipLevel + "\", \"userGang\":\"" + userGang + "\", \"zoneName\":\"" + zoneName + "\", \"count\":\"" + count + "\"}");
        }

        public static void GetPlatform()
        {
            CallSDK("getPlatform", "{}");
        }

        public static void GetChargePlatform()
        {
            CallSDK("getChargePlatform", "{}");
        }

        public static void GetIsLogined()
        {
            CallSDK("getIsLogined", "{}");
        }

        // 设置游戏角色信息（需要将游戏角色在Unity中的用户系统中的数据传入下面方法）
        public static void SetRoleData(string roleId = "0", string roleName = "0", string roleLevel = "0"
         , string zoneId = "0", string zoneName = "0", string userGang = "",  string userBalances = "0"
         , string userVipLevel = "0", string roleCreateTime = "0", string roleLevelMTime = "-1"
         , string userGangId = "", string rolePower = "", string isCreate = "false")
        {
            // Every field is escaped; isCreate is sent as the string it holds, "false" by default.
            CallSDK("setRoleData", "{\"roleId\":\"" + JsonEscape(roleId) + "\",\"roleName\":\"" + JsonEscape(roleName) + "\",\"roleLevel\":\"" + JsonEscape(roleLevel) + "\",\"zoneId\":\"" + JsonEscape(zoneId) + "\",\"zoneName\":\"" + JsonEscape(zoneName) + "\",\"userGang\":\"" + JsonEscape(userGang) + "\",\"userBalances\":\"" + JsonEscape(userBalances) + "\",\"userVipLevel\":\"" + JsonEscape(userVipLevel) + "\",\"roleCreateTime\":\"" + JsonEscape(roleCreateTime) + "\",\"roleLevelMTime\":\"" + JsonEscape(roleLevelMTime) + "\",\"userGangId\":\"" + JsonEscape(userGangId) + "\",\"rolePower\":\"" + JsonEscape(rolePower) + "\",\"isCreate\":\"" + JsonEscape(isCreate) + "\"}");
        }

        private static string JsonEscape(string s)
        {
            // Backslashes are doubled first so the backslashes added before quotes are not doubled
            // again: a"b\ becomes a\"b\\. A null value is returned as null, and concatenating it
            // in the callers yields an empty string.
            return s == null ? s : s.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        private static void CallSDK(string apiname, string args)
        {
            LogManager.LogWarning("Call SDK", apiname, args);
            try
            {
                // The using block releases the Java class reference after every call.
                using (var sdkClass = new AndroidJavaClass(JavaSDKClassName))
                {
                    var ret = sdkClass.CallStatic<string>("callSdkMethod", apiname, args);
                    LogManager.LogWarning(apiname, ",", ret);
                }
            }
            catch
            {
                LogManager.LogWarning("SDK method");
            }
        }

        private static void Init()
        {
            // For package cn.word.idiom, debug detection is skipped and IsDebug keeps its earlier
            // value, false by default.
            if ("cn.word.idiom".Equals(NativeCodeGlobalInterface.GetPackageName()))
            {
                return;
            }

            string appVersion = Version.GetAndroidAppVersion();
            string debugVersion = ConfigManager.AppInfoConfig.GetAppDebugVersion();
            LogManager.LogWarning("初始化 ", debugVersion, appVersion.Equals(debugVersion));
            // Unlike the iOS manager, IsDefault plays no part here; only a version match turns
            // debug on.
            if (appVersion.Equals(debugVersion))
            {
                IsDebug = true;
            }
            else
            {
                IsDebug = false;
            }
        }
    }
}
