/*
 * Holds the scene module's runtime state: the current scene id and its table template, snapshots
 * of opened scenes with their UI name lists, loading screen options, preload flags and prefab pool
 * usage. Assigning CurrentSceneId is what refreshes Template, and CurrentSceneType reads from
 * Template, so the type follows the id last assigned through the property. Apart from Init, the
 * lifecycle hooks and Tick have empty bodies.
 */
using System.Collections.Generic;
using com.bribevex.Context.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Scene
{
    /// <summary>
    /// 场景模块
    /// </summary>
    public class SceneModel : Singleton<SceneModel>, IModelSingleton
    {
        /// <summary>
        /// Snapshot of one opened scene: its id, its full-screen UI names, and popup UI names keyed
        /// by a UI name; SetValue fills it and GetValue copies it back out.
        /// </summary>
        public class OpenedSceneData
        {
            public SceneId SceneId = TypeUtils.GetEnumInvalid<SceneId>();
            public readonly Dictionary<UIDefine.Name, List<UIDefine.Name>> PopupUINames = new Dictionary<UIDefine.Name, List<UIDefine.Name>>();
            public List<UIDefine.Name> FullScreenUINames;

            /// <summary>
            /// Copies the caller's list and each popup list, so later changes to the arguments
            /// don't reach the snapshot; a null target returns null, and a popup key already
            /// present in the snapshot makes Dictionary.Add throw.
            /// </summary>
            public static OpenedSceneData SetValue(OpenedSceneData openedSceneData, SceneId sceneId
                , List<UIDefine.Name> fullScreenUINames, Dictionary<UIDefine.Name, List<UIDefine.Name>> popupUINames)
            {
                if (openedSceneData == null)
                    return null;
                openedSceneData.SceneId = sceneId;
                openedSceneData.FullScreenUINames = fullScreenUINames.ToList();
                foreach (var kv in popupUINames)
                {
                    openedSceneData.PopupUINames.Add(kv.Key, kv.Value.ToList());
                }
                return openedSceneData;
            }

            /// <summary>
            /// Appends into the caller's collections without clearing them; FullScreenUINames
            /// starts null, so SetValue must have run first, and a popup key already in the target
            /// makes Add throw.
            /// </summary>
            public void GetValue(List<UIDefine.Name> fullScreenUINames
                , Dictionary<UIDefine.Name, List<UIDefine.Name>> popupUINames)
            {
                foreach (var uiName in FullScreenUINames)
                {
                    fullScreenUINames.Add(uiName);
                }
                foreach (var kv in PopupUINames)
                {
                    popupUINames.Add(kv.Key, kv.Value.ToList());
                }
            }
        }
        SceneId _currentSceneId;
        /// <summary>
        /// 已打开场景数据
        /// </summary>
        public readonly List<OpenedSceneData> OpenedScenes = new List<OpenedSceneData>();
        /// <summary>
        /// 当前场景Id
        /// </summary>
        public SceneId CurrentSceneId
        {
            get
            {
                return _currentSceneId;
            }
            set
            {
                _currentSceneId = value;

                // Each assignment looks up the template row keyed by the enum's integer value, so
                // Template matches the id last set through this setter.
                Template = ManagerMediator.DataManager.GetTableData<TableTemplateScene>((int)_currentSceneId);
            }
        }
        /// <summary>
        /// 当前场景类型
        /// </summary>
        public SceneType CurrentSceneType 
        {
            get
            {
                // Before any id is assigned Template is null, so the invalid enum value is
                // returned instead of throwing.
                if (Template == null)
                    return TypeUtils.GetEnumInvalid<SceneType>();
                return Template.SceneType;
            }
        }
        /// <summary>
        /// 是否正在切换场景
        /// </summary>
        public bool IsChangeScene { get; set; }
        /// <summary>
        /// 下一个加载界面的关闭延迟时间
        /// </summary>
        public float NextLoadingCloseDelayTime;
        /// <summary>
        /// 下一个加载界面的模式是否为不重置滚动值
        /// </summary>
        public bool NextIsNotResetScrollValue;
        /// <summary>
        /// 当前场景的模板
        /// </summary>
        public TableTemplateScene Template { get; private set; }

        public TaskQueue LoadSceneTaskQueue { get; set; }

        /// <summary>
        /// Maps a pool name to a used flag; UsePreloadedPrefabPool only writes true.
        /// </summary>
        public readonly Dictionary<string, bool> PreloadedPrefabPools = new Dictionary<string, bool>();
        /// <summary>
        /// 场景预加载完成
        /// </summary>
        public bool IsPreloadSceneComplete { get; set; }
        /// <summary>
        /// 其他预加载完成
        /// </summary>
        public bool IsPreloadOtherComplete { get; set; }
        /// <summary>
        /// 预加载完成
        /// </summary>
        public bool IsPreloadComplete { get { return IsPreloadSceneComplete && IsPreloadOtherComplete; } }
        /// <summary>
        /// 是否为第一次进入场景
        /// </summary>
        public bool IsFirstEnterScene { get; set; }

        public void Init()
        {
            // Writes the backing field directly, skipping the setter's table lookup, so Template
            // is left unchanged.
            _currentSceneId = TypeUtils.GetEnumInvalid<SceneId>();
        }

        public void Clear()
        {

        }
        /// <summary>
        /// 加载数据
        /// </summary>
        public void OnLoadData()
        {

        }
        /// <summary>
        /// 玩家登录之前
        /// </summary>
        public void OnHumanLoginBefore()
        {

        }
        /// <summary>
        /// 玩家登录
        /// </summary>
        public void OnHumanLogin()
        {

        }
        /// <summary>
        /// 玩家登录之后
        /// </summary>
        public void OnHumanLoginAfter()
        {

        }
        /// <summary>
        /// 进入Hall场景之后
        /// </summary>
        public void AfterEnterHallScene()
        {

        }

        public void Tick(float deltaTimeInSecond)
        {

        }

        public void UsePreloadedPrefabPool(string prefabPoolName)
        {
            // Inserts or overwrites with true, so repeated calls with the same name leave one
            // entry.
            if (PreloadedPrefabPools.ContainsKey(prefabPoolName))
            {
                PreloadedPrefabPools[prefabPoolName] = true;
            }
            else
            {
                PreloadedPrefabPools.Add(prefabPoolName, true);
            }
        }
    }
}
