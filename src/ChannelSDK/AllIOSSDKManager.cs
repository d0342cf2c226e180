/*
 * Routes iOS login, logout, purchase and role-data calls down one of two paths picked by the
 * static PlatformId. IOSQUICK goes to IOSCallBack handlers, IOSAPPSTORE goes to the
 * NativeCodeGlobalInterfaceIOS bridge, and any other value turns these calls into no-ops. InitSDK
 * sets IsDebug and, on the App Store path, starts the native side. Init reads PlatformId, so the
 * value must be chosen before InitSDK runs. All state is static and shared across the app.
 */
namespace com.bribevex.ChannelSDK
{
    using com.bribevex.Common;
using com.bribevex.Context.Game.Login;
using com.bribevex.nativecode.ios;

    public class AllIOSSDKManager
    {
        /// <summary>
        /// Every method branches on this value, so changing it after InitSDK leaves that path's
        /// native initialisation undone.
        /// </summary>
        public static IOSPlatform PlatformId = IOSPlatform.IOSAPPSTORE;
        public static bool IsInit = false;
        public static bool IsDebug = false;
        public static bool haveLogin = false;
        public static long LastServerTime = 0;

        public static void InitSDK()
        {
            Init();
        }

        public static void Login()
        {
            LogManager.Log("Login ", PlatformId);
            if (PlatformId == IOSPlatform.IOSQUICK)
            {
                IOSCallBack.OnLogin();
            }
            else if (PlatformId == IOSPlatform.IOSAPPSTORE)
            {
                // The App Store login passes the configured FValue to the native side.
                NativeCodeGlobalInterfaceIOS.Login(ConfigManager.AppInfoConfig.GetAppFValue());
            }
        }

        public static void Logout()
        {
            LogManager.Log("logout ");
            if (PlatformId == IOSPlatform.IOSQUICK)
            {
                IOSCallBack.OnLogout();
            }
            else if (PlatformId == IOSPlatform.IOSAPPSTORE)
            {
                NativeCodeGlobalInterfaceIOS.Logout();
            }
        }

        public static void Charge(string orderID, string productName, string zoneId, string roleId, string productPrice, string callbackInfo,
        string productId = "0", string roleName = "0", string roleLevel = "0", string coinBalance = "0", string userVipLevel = "0", string userGang = "0", string zoneName = "",
            string count = "", string roleCreateTime = "0", string iosproductid = "0")
        {
            LogManager.Log("Unity Charge ", PlatformId);
            if (PlatformId == IOSPlatform.IOSQUICK)
            {
                // The quick path ignores productName and sends localized text looked up under
                // TextDictType.JinTiao instead; iosproductid is not forwarded on this path.
                IOSCallBack.OnIAP(orderID, ManagerMediator.DataManager.TextDict.GetString(TextDictType.JinTiao), zoneId, roleId, productPrice, callbackInfo,
                     productId, roleName, roleLevel, coinBalance, userVipLevel, userGang, zoneName,
                        count, roleCreateTime);
            }
            else if (PlatformId == IOSPlatform.IOSAPPSTORE)
            {
                // Joins five fields with '#', e.g. callbackInfo "cb", roleId "7", zoneId "2",
                // productId "5", orderID "A1" gives "cb#7#2#5#A1".
                string selfCallBack = callbackInfo + "#" + roleId + "#" + zoneId + "#" + productId + "#" + orderID;
                // The native call orders its arguments differently from Charge (zoneName before
                // roleName, roleName before roleId), and the price goes through StringUtils.ToInt.
                NativeCodeGlobalInterfaceIOS.OnIAP(orderID, zoneId, zoneName, roleName, roleId, ManagerMediator.DataManager.TextDict.GetString(TextDictType.JinTiao), StringUtils.ToInt(productPrice), selfCallBack, iosproductid);
            }
        }

        public static void GetIsLogined()
        {
        }


        // 设置游戏角色信息（需要将游戏角色在Unity中的用户系统中的数据传入下面方法）
        public static void SetRoleData(string roleId = "0", string roleName = "0", string roleLevel = "0"
         , string zoneId = "0", string zoneName = "0", string userGang = "",  string userBalances = "0"
         , string userVipLevel = "0", string roleCreateTime = "0", string roleLevelMTime = "-1"
         , string userGangId = "0", string rolePower = "0")
        {
            // Only the App Store path forwards role data, and only name, id, zone and level; the
            // quick path drops it.
            if (PlatformId != IOSPlatform.IOSQUICK)
            {
                if (PlatformId == IOSPlatform.IOSAPPSTORE)
                {
                    NativeCodeGlobalInterfaceIOS.SetRoleData(roleName, roleId, zoneId, roleLevel);
                }
            }
        }

        public static void AccountSwitch()
        {
        }

        private static void Init()
        {
            // Debug mode is on when this version string equals the configured debug version, or
            // when AllSDKManager.IsDefault is set.
            string appVersion = Version.GetAndroidAppVersion();
            string debugVersion = ConfigManager.AppInfoConfig.GetAppDebugVersion();
            LogManager.LogWarning("初始化 ", appVersion, debugVersion, appVersion.Equals(debugVersion));
            if (appVersion.Equals(debugVersion) || AllSDKManager.IsDefault)
            {
                IsDebug = true;
            }
            else
            {
                IsDebug = false;
            }

            if (PlatformId == IOSPlatform.IOSAPPSTORE)
            {
                // Only the App Store path initializes the native bridge.
                NativeCodeGlobalInterfaceIOS.Init();
            }
        }

        public static void getCertificationInfo()
        {
        }
    }
}
