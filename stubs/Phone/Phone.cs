// Stand-in for the Android phone behind AndroidJavaClass: answers the Java calls, logs them, and calls back AllSDKCallBack later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace UnityStandIn
{
    /// <summary>One Java call the game made.</summary>
    public sealed class PhoneCall
    {
        public string ClassName;
        public string Method;
        public object[] Args;
        public override string ToString() { return ClassName + "." + Method + "(" + string.Join(", ", Args ?? new object[0]) + ")"; }
    }

    public static class Phone
    {
        /// <summary>Every call the game made to the phone, oldest first (cleared by Player.Reset).</summary>
        public static readonly List<PhoneCall> Calls = new List<PhoneCall>();
        /// <summary>Frames between an SDK request and its answer through AllSDKCallBack.</summary>
        public static int AnswerDelayFrames = 2;
        /// <summary>Gold the stand-in TuiA ad pays through tuiaReward when its HuDongAD click report comes in.</summary>
        public const int TuiaRewardGold = 50;

        private static readonly List<KeyValuePair<int, string>> s_Later = new List<KeyValuePair<int, string>>();
        private static bool s_LoggedIn;
        private static int s_LoginCount;

        static Phone()
        {
            Player.FrameEnded += DeliverDue;
            Player.Resetting += () => { Calls.Clear(); s_Later.Clear(); s_LoggedIn = false; };
        }

        /// <summary>A stable device id, computed from the package name.</summary>
        public static string DeviceId { get { return Hash("device:" + Settings.Identifier).Substring(0, 16); } }

        /// <summary>The phone's answer to <paramref name="method"/> of <paramref name="className"/> (null for calls made for their effect).</summary>
        public static object Answer(string className, string method, object[] args)
        {
            Calls.Add(new PhoneCall { ClassName = className, Method = method, Args = args });
            string first = args != null && args.Length > 0 ? Convert.ToString(args[0]) : null;
            switch (method)
            {
                case "getVersionCode": return Settings.VersionName;
                case "getPackageName": return Settings.Identifier;
                case "isDebug": return false;
                case "IsNotchInScreen": return false;
                case "getModel": return "StandIn " + DeviceId.Substring(0, 4).ToUpperInvariant();
                case "getMacAddress": return "02:" + string.Join(":", SplitPairs(DeviceId.Substring(0, 10)));
                case "getTotalMemory": return "4096";
                case "getAvailMemory": return "2048";
                case "getWifiIP": return 0x0100007F;
                case "getWifiNetMask": return 0x00FFFFFF;
                case "getChannelId": return "Default";
                case "isAssetExists": return File.Exists(AssetFile(first));
                case "getAssetString": return File.Exists(AssetFile(first)) ? File.ReadAllText(AssetFile(first)) : null;
                case "getAssetBytes": return File.Exists(AssetFile(first)) ? File.ReadAllBytes(AssetFile(first)) : null;
                case "currentActivity": return new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
                case "callSdkMethod": return CallSdk(first, args.Length > 1 ? Convert.ToString(args[1]) : "{}");
            }
            string lower = method.ToLowerInvariant();
            if (lower.Contains("udid") || lower.Contains("deviceid") || lower.Contains("androidid")) return DeviceId;
            Console.WriteLine("[phone] " + method + " " + string.Join(" ", args ?? new object[0]));
            return null;
        }

        /// <summary>The SDK bridge: answers at once, and later through AllSDKCallBack where the SDK would.</summary>
        private static string CallSdk(string api, string json)
        {
            Console.WriteLine("[phone] callSdkMethod " + api + " " + json);
            JObject request;
            try { request = JObject.Parse(string.IsNullOrEmpty(json) ? "{}" : json); }
            catch (Exception) { request = new JObject(); }
            var answer = new JObject { ["action"] = api, ["result"] = 0 };
            switch (api)
            {
                case "login":
                case "weixinLogin":
                    s_LoggedIn = true;
                    // The code names the device, so the stand-in server gives the same WeChat account to every login of this phone.
                    SendLater(new JObject { ["action"] = "weixinLoginReturn", ["result"] = 0, ["code"] = DeviceId + "." + (++s_LoginCount) });
                    break;
                case "logout":
                    s_LoggedIn = false;
                    break;
                case "keyboard":
                    SendLater(new JObject { ["action"] = "keyboard", ["result"] = 0, ["text"] = (string)request["text"] ?? "" });
                    break;
                case "getIsLogined":
                    answer["isLogined"] = s_LoggedIn;
                    break;
                case "getPlatform":
                case "getChargePlatform":
                    answer["platform"] = "android";
                    break;
                case "tdReport":
                    if ((string)request["id"] == "HuDongAD" && (string)request["value"] == "click")
                        SendLater(new JObject { ["action"] = "tuiaReward", ["result"] = 0, ["gold"] = TuiaRewardGold });
                    break;
                case "charge":
                    // No payment is ever made here: the order stays unpaid.
                    answer["result"] = 1;
                    SendLater(new JObject { ["action"] = "IAPNotification", ["result"] = 1, ["orderId"] = (string)request["orderID"] });
                    break;
            }
            return answer.ToString(Newtonsoft.Json.Formatting.None);
        }

        private static void SendLater(JObject message)
        {
            s_Later.Add(new KeyValuePair<int, string>(Time.frameCount + AnswerDelayFrames, message.ToString(Newtonsoft.Json.Formatting.None)));
        }

        private static void DeliverDue()
        {
            for (int i = 0; i < s_Later.Count; i++)
            {
                if (s_Later[i].Key > Time.frameCount) continue;
                string json = s_Later[i].Value;
                s_Later.RemoveAt(i--);
                var target = GameObject.Find("AllSDKCallBack");
                if (target == null) Console.WriteLine("[phone] no AllSDKCallBack object to take " + json);
                else target.SendMessage("OnSDKCallBack", json, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static string AssetFile(string path) { return Path.Combine(Application.streamingAssetsPath, path ?? ""); }

        private static IEnumerable<string> SplitPairs(string hex)
        {
            for (int i = 0; i + 1 < hex.Length; i += 2) yield return hex.Substring(i, 2);
        }

        private static string Hash(string text)
        {
            var sb = new StringBuilder();
            foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(text))) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        internal static T As<T>(object value)
        {
            if (value is T t) return t;
            if (value == null) return default(T);
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
