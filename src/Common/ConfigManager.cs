/*
 * Reads the game's JSON configs from Resources into typed objects through the generic Load<T>.
 * Load<T> strips the extension for Resources.Load and parses with JsonUtility. AppInfoConfig is a
 * static value loaded on first access and shared across instances. Load fills the instance
 * properties in one pass and returns at once on later calls.
 */
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 配置管理器：从Resources下的Json文件读取各配置（Configs/&lt;配置类名&gt;.json，界面配置为Configs/UIs/UIConfig.json）。
    /// 缺少的配置文件会记录错误并使用默认值
    /// </summary>
    public class ConfigManager
    {
        private static AppInfoConfig s_AppInfoConfig;

        /// <summary>
        /// 应用信息配置，首次访问时加载并初始化
        /// </summary>
        public static AppInfoConfig AppInfoConfig
        {
            get
            {
                if (null == s_AppInfoConfig)
                {
                    // Init runs only on this first load; later reads return the cached object for
                    // the rest of the process.
                    s_AppInfoConfig = Load<AppInfoConfig>(GetConfigResourcePath("AppInfoConfig"));
                    s_AppInfoConfig.Init();
                }
                return s_AppInfoConfig;
            }
        }

        public ClientConfig ClientConfig { get; private set; }

        public ChannelConfig ChannelConfig { get; private set; }

        public UIConfig UIConfig { get; private set; }

        public IdiomConstantsConfig IdiomConstantsConfig { get; private set; }

        public GameConstantsConfig GameConstantsConfig { get; private set; }

        public ServerListConfig ServerListConfig { get; private set; }

        /// <summary>
        /// 加载全部配置，已加载过的不再加载
        /// </summary>
        public void Load()
        {
            // ClientConfig serves as the loaded flag. Load<T> never returns null, so after one
            // call it is always set.
            if (null != ClientConfig)
            {
                return;
            }
            ClientConfig = Load<ClientConfig>(GetConfigResourcePath("ClientConfig"));
            ChannelConfig = Load<ChannelConfig>(GetConfigResourcePath("ChannelConfig"));
            UIConfig = Load<UIConfig>(PathUtils.UIConfigResourcePath);
            IdiomConstantsConfig = Load<IdiomConstantsConfig>(GetConfigResourcePath("IdiomConstantsConfig"));
            GameConstantsConfig = Load<GameConstantsConfig>(GetConfigResourcePath("GameConstantsConfig"));
            ServerListConfig = Load<ServerListConfig>(GetConfigResourcePath("ServerListConfig"));
            // Reading AppInfoConfig here also triggers its lazy load, so it is loaded by the end
            // of Load.
            LogManager.Log("Load configs, app info: ", null != AppInfoConfig);
        }

        private static string GetConfigResourcePath(string configName)
        {
            return PathUtils.CombinePath(PathUtils.ConfigsResourcePath, configName + ".json");
        }

        private static T Load<T>(string resourcePath) where T : JsonData, new()
        {
            // Resources.Load takes a path without extension, so "Configs/ClientConfig.json" is
            // looked up as "Configs/ClientConfig".
            var textAsset = Resources.Load<TextAsset>(PathUtils.GetPathWithoutExtension(resourcePath));
            if (null == textAsset)
            {
                LogManager.LogError("config not found: ", resourcePath);
                return new T();
            }
            // A missing file or a FromJson null both give a default instance, so callers never get
            // null.
            return JsonUtility.FromJson<T>(textAsset.text) ?? new T();
        }
    }
}
