/*
 * Holds five reminder texts, and on reset clears pending reminders and schedules the texts one to
 * six days ahead, unless the app config reports the next version. IdiomSDKManager.InitSDK calls
 * Init at the end of its start-up.
 */
using System;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    public class IOSNotificationManager
    {
        public static string IOSNotice1 = "手指点一点，轻松打桌球，快来放松一下！";
        public static string IOSNotice2 = "这个游戏非常给力啊，方方面面的！";
        public static string IOSNotice3 = "很久没打桌球了，似乎回到了从前！";
        public static string IOSNotice4 = "好友又升级了，快来和他/她PK>>";
        public static string IOSNotice5 = "这游戏太休闲了，根本没压力！";

        public static void Init()
        {
        }

        public static void ResetNotification()
        {
            // Returns before clearing, so when IsNextVersion() is true the existing schedule is
            // left as it is.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
                return;
            CleanNotification();
            // Times count from DateTime.Now at the call: days 1, 2, 3, 4 and 6, with showcount 1
            // to 5. The third text goes out on day 2 and the second on day 3.
            NotificationMessage(IOSNotice1, DateTime.Now.AddDays(1), false, 1);
            NotificationMessage(IOSNotice3, DateTime.Now.AddDays(2), false, 2);
            NotificationMessage(IOSNotice2, DateTime.Now.AddDays(3), false, 3);
            NotificationMessage(IOSNotice4, DateTime.Now.AddDays(4), false, 4);
            NotificationMessage(IOSNotice5, DateTime.Now.AddDays(6), false, 5);
        }

        public static void NotificationMessage(string message, int hour, bool isRepeatDay)
        {
        }

        public static void NotificationMessage(string message, DateTime newDate, bool isRepeatDay, int showcount)
        {
        }

        private static void CleanNotification()
        {
        }
    }
}
