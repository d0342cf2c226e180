/*
 * Signs the player in to Game Center and reports leaderboard scores through Unity's Social API,
 * doing nothing unless the native check says iOS. ReportScore also returns silently until the
 * local user is authenticated, and both results are only logged.
 */
namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// iOS Game Center：登录与上报排行榜分数；其他平台上不做任何事
    /// </summary>
    public class IOSGameCenterManager
    {
        public static void Init()
        {
            if (!com.bribevex.nativecode.NativeCodeGlobalInterface.IsIOS()) return;

            UnityEngine.Social.localUser.Authenticate(success => com.bribevex.Common.LogManager.LogWarning("GameCenter Authenticate ", success));
        }

        /// <summary>
        /// 上报排行榜分数
        /// </summary>
        public static void ReportScore(string leaderboardId, long score)
        {
            if (!com.bribevex.nativecode.NativeCodeGlobalInterface.IsIOS() || !UnityEngine.Social.localUser.authenticated) return;

            UnityEngine.Social.ReportScore(score, leaderboardId, success => com.bribevex.Common.LogManager.LogWarning("GameCenter ReportScore ", leaderboardId, success));
        }
    }
}
