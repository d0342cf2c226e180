/*
 * Gives static access to shared services. Each property reads the CommonManager singleton or
 * UnitySDKManager.Instance on every call and stores nothing itself, so it returns whatever
 * instance those managers hold at that moment. ConfigManager and TextDict go one step further,
 * through DataManager. SceneCameraTemp is the only value kept here, as a settable static slot. A
 * memberless subclass in com.bribevex.Context lets the same static properties be reached through
 * that name as well.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex
{
    /// <summary>
    /// 管理器中介：各管理器的统一入口，只转发CommonManager与UnitySDKManager持有的实例，每种服务只有一个对象
    /// </summary>
    public class ManagerMediator
    {
        /// <summary>
        /// Protected, so the class cannot be created directly but can still be derived from, as the
        /// Context class below does.
        /// </summary>
        protected ManagerMediator()
        {
        }

        #region CommonManager

        public static DataManager DataManager { get { return Singleton<CommonManager>.Instance.DataManager; } }

        public static GuidGenerator GuidGenerator { get { return Singleton<CommonManager>.Instance.GuidGenerator; } }

        public static SystemTimeManager SystemTimeManager { get { return Singleton<CommonManager>.Instance.SystemTimeManager; } }

        public static CentreServerSystemTimeManager CentreServerSystemTimeManager { get { return Singleton<CommonManager>.Instance.CentreServerSystemTimeManager; } }

        public static HttpManager HttpManager { get { return Singleton<CommonManager>.Instance.HttpManager; } }

        public static TaskQueueManager TaskQueueManager { get { return Singleton<CommonManager>.Instance.TaskQueueManager; } }

        public static DailyRefreshTimeManager DailyRefreshTimeManager { get { return Singleton<CommonManager>.Instance.DailyRefreshTimeManager; } }

        public static CentreServerDailyRefreshTimeManager CentreServerDailyRefreshTimeManager { get { return Singleton<CommonManager>.Instance.CentreServerDailyRefreshTimeManager; } }

        #endregion

        #region DataManager

        /// <summary>
        /// Resolved through the DataManager property above, so it follows the same CommonManager
        /// instance on every call.
        /// </summary>
        public static ConfigManager ConfigManager { get { return DataManager.ConfigManager; } }

        public static TextDict TextDict { get { return DataManager.TextDict; } }

        #endregion

        #region UnitySDKManager

        public static GameRecord GameRecord { get { return UnitySDKManager.Instance.GameRecord; } }

        public static AudioManager AudioManager { get { return UnitySDKManager.Instance.AudioManager; } }

        public static ScreenDevice ScreenDevice { get { return UnitySDKManager.Instance.ScreenDevice; } }

        public static UIDynamicEffectManager UIDynamicEffectManager { get { return UnitySDKManager.Instance.UIDynamicEffectManager; } }

        public static EffectManager EffectManager { get { return UnitySDKManager.Instance.EffectManager; } }

        public static DynamicSceneManager DynamicSceneManager { get { return UnitySDKManager.Instance.DynamicSceneManager; } }

        public static PrefabPoolManager PrefabPoolManager { get { return UnitySDKManager.Instance.PrefabPoolManager; } }

        /// <summary>
        /// Same type as PrefabPoolManager, but each of the three pool properties returns a
        /// different property of UnitySDKManager.
        /// </summary>
        public static PrefabPoolManager ScenePreloadedPrefabPoolManager { get { return UnitySDKManager.Instance.ScenePreloadedPrefabPoolManager; } }

        public static PrefabPoolManager UIModelPreloadedPrefabPoolManager { get { return UnitySDKManager.Instance.UIModelPreloadedPrefabPoolManager; } }

        public static ActorObjectManager ActorObjectManager { get { return UnitySDKManager.Instance.ActorObjectManager; } }

        /// <summary>
        /// Read from UnitySDKManager on every call, so a camera swapped there is seen at once;
        /// SceneCameraTemp below is a separate value set by callers.
        /// </summary>
        public static Camera SceneCamera { get { return UnitySDKManager.Instance.SceneCamera; } }

        /// <summary>
        /// 临时保存被替换下来的场景相机
        /// </summary>
        public static Camera SceneCameraTemp { get; set; }

        #endregion
    }
}

namespace com.bribevex.Context
{
    /// <summary>
    /// 同一个管理器中介，供以com.bribevex.Context.ManagerMediator书写的调用方使用
    /// </summary>
    public class ManagerMediator : com.bribevex.ManagerMediator
    {
    }
}
