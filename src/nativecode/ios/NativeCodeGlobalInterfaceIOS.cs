/*
 * Declares native functions linked into the iOS app, reached through P/Invoke with the
 * "__Internal" library name Unity uses for statically linked code. They cover the vendor id,
 * version, update and exit, notch detection, and reporting of login, logout, payment, role and
 * custom events. Strings follow default P/Invoke marshalling. Calling these where no such native
 * code is linked, such as in the editor, fails at run time.
 */
using System.Runtime.InteropServices;

namespace com.bribevex.nativecode.ios
{
	public class NativeCodeGlobalInterfaceIOS { 
		/* 获取IDFV接口，return：IDFV。 */
		[DllImport ("__Internal", EntryPoint = "GetIDFV")]
		public static extern string GetIDFV();

        [DllImport("__Internal", EntryPoint = "GetVersion")]
        public static extern string GetVersion();

        /* 更新接口，path:更新文件路径 */
        [DllImport("__Internal", EntryPoint = "ToUpdate")]
        public static extern void ToUpdate(string path);

        /* 退出接口 */
        [DllImport("__Internal", EntryPoint = "Exit")]
        public static extern void Exit();

        /* 是否刘海屏接口，return：true是刘海屏，false是非刘海屏。 */
        [DllImport("__Internal", EntryPoint = "IsNotchInScreen")]
        public static extern bool IsNotchInScreen();

        /* 初始化接口 */
        [DllImport("__Internal", EntryPoint = "Init")]
        public static extern void Init();

        /* 登录事件接口 */
        [DllImport("__Internal", EntryPoint = "Login")]
        public static extern void Login(string fVlaue);

        /* 登出事件接口 */
        [DllImport("__Internal", EntryPoint = "Logout")]
        public static extern void Logout();

        /* 付费事件接口 */
        [DllImport("__Internal", EntryPoint = "OnIAP")]
        public static extern void OnIAP(string orderId, string servernum, string serverName, string playerName, string playerID, string productName, float amount, string extra, string productID);
        
        /* 角色信息事件接口 */
        [DllImport("__Internal", EntryPoint = "SetRoleData")]
        public static extern void SetRoleData(string rolename, string roleId, string servernum, string level);

        //TD事件
        [DllImport("__Internal", EntryPoint = "TDReportIOS")]
        public static extern void TDReportIOS(string eventid, string eventlabel, string key, string value);
        /// <summary>
        /// Same names as the empty InitTD and InitReYun in NativeCodeGlobalInterface, but these two
        /// call into native code.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "InitTD")]
        public static extern void InitTD(string appid, string channelid);

        [DllImport("__Internal", EntryPoint = "InitReYun")]
        public static extern void InitReYun(string appid, string channelid);
    }
}
