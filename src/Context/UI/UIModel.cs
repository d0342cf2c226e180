/*
 * Holds the shared state of the UI layer: the open views, the cached views kept after closing, the
 * cameras, the canvases and the overlay objects. CreateUIView builds a view from config. It reuses
 * a cached one when it can, and hands the result to a callback. Tick forwards the frame delta to
 * the scene-loading view and to each active view. It then calls TickCached, which disposes cached
 * views whose destroy time has passed or that were marked for disposal. Clear and
 * DestroyAllCachedUIViews tear down that cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;
using Wintellect.PowerCollections;
using Object = UnityEngine.Object;
namespace com.bribevex.Context.UI
{
    public class UIModel : Singleton<UIModel>
    {
        /// <summary>
        /// Vertical spacing between cloned 3D actor cameras: each one sits this many units above
        /// the base UI3DCamera for every step of its name's numeric value.
        /// </summary>
        public const float UI3DActorCameraDistance = 20f;

        /// <summary>
        /// Delay in seconds before the loading indicator may show; IsShowWait multiplies it by 1000
        /// to compare with server time.
        /// </summary>
        public const float ShowWaitTime = 0.1f;


        //判断是否显示中,主要是显示加载触发用的
        public long OpenUIStartTime;

        /// <summary>
        /// True once a view has been opening for at least 100 time units. With start 5000 and
        /// server time 5120, the difference 120 is at least 100, so it returns true. A start of -1
        /// means nothing is opening and short-circuits to false.
        /// </summary>
        public bool IsShowWait
        {
            get
            {
                if (OpenUIStartTime == -1)
                {
                    return false;
                }

                var currentTime = ManagerMediator.SystemTimeManager.ServerTime - OpenUIStartTime;
                var isShow = currentTime >= ShowWaitTime * 1000;
                LogManager.LogError(ManagerMediator.SystemTimeManager.ServerTime - OpenUIStartTime);
                return isShow;
            }
        }

        /// <summary>
        /// Views currently open, in list order; GetActiveUILoadState returns the first entry whose
        /// UIName matches.
        /// </summary>
        public readonly List<UILoadState> ActiveUIViews = new List<UILoadState>();
        public readonly List<UIDefine.Name> FullScreenUINames = new List<UIDefine.Name>();
        public readonly Dictionary<UIDefine.Name, List<UIDefine.Name>> PopupUINames = new Dictionary<UIDefine.Name, List<UIDefine.Name>>();

        public readonly Dictionary<UIDefine.Name, Camera> UI3DActorCameras = new Dictionary<UIDefine.Name, Camera>();

        /// <summary>
        /// One ShowParam per UI name, created lazily by GetStateKeepParam so that changes made to
        /// it outlive the view.
        /// </summary>
        private readonly Dictionary<UIDefine.Name, UIView.ShowParam> _stateKeepParams = new Dictionary<UIDefine.Name, UIView.ShowParam>();

        public UILoadState SceneLoadingUILoadState { get; set; }

        /// <summary>
        /// A closed view kept for reuse, with the run time in seconds after which TickCached
        /// disposes it.
        /// </summary>
        public struct CachedUIView

        {
            public float DestroyTimeInSeconds;

            public UILoadState UILoadState;
        }

        public readonly Dictionary<UIDefine.Name, CachedUIView> CachedUIViewDict = new Dictionary<UIDefine.Name, CachedUIView>();

        /// <summary>
        /// Names queued for disposal on the next TickCached pass, filled by the periodic scan or by
        /// DestroyAllCachedUIViews.
        /// </summary>
        public Set<UIDefine.Name> NextCheckDestroyedCachedUIViews = new Set<UIDefine.Name>();

        //上次检查时间
        private float _lastCheckCachedUIViewTimeInSeconds;

        //检查间隔
        private const float _checkCachedUIViewIntervalInSeconds = 10;

        public GameObject UICanvasGo { get; set; }

        public Camera UI2DCamera { get; set; }


        public Camera UI2DHighlightCamera { get; set; }

        public Camera UI3DCamera { get; set; }

        public Canvas SceneCanvas { get; set; }

        public Canvas BattleCanvas { get; set; }

        public SceneTankActorController SceneTankActorController;

        public SceneBackgroundElementView SceneBackgroundElementView { get; set; }

        public readonly Dictionary<string, Canvas> Canvases = new Dictionary<string, Canvas>();

        public GameObject UIMask { private get; set; }

        /// <summary>
        /// The getter uses activeInHierarchy, so it reads false when an inactive parent hides the
        /// mask. The setter does nothing until UIMask has been assigned.
        /// </summary>
        public bool IsUIMaskShow
        {
            get { return null != UIMask && UIMask.activeInHierarchy; }
            set
            {
                if (null == UIMask)
                {
                    return;
                }

                UIMask.SetActiveSilent(value);
            }
        }

        public GameObject UIBlockRaycast { private get; set; }

        /// <summary>
        /// Same pattern as IsUIMaskShow: false when unassigned or hidden in the hierarchy, and
        /// writes are ignored while the object is null.
        /// </summary>
        public bool UIBlockRaycastShow
        {
            get { return null != UIBlockRaycast && UIBlockRaycast.activeInHierarchy; }
            set
            {
                if (null == UIBlockRaycast)
                {
                    return;
                }

                UIBlockRaycast.SetActiveSilent(value);
            }
        }

        public GameObject WaitServerResponse { private get; set; }

        /// <summary>
        /// Same pattern as IsUIMaskShow, for the wait-for-server overlay object.
        /// </summary>
        public bool IsShowWaitServerResponse
        {
            get { return null != WaitServerResponse && WaitServerResponse.activeInHierarchy; }
            set
            {
                if (null == WaitServerResponse)
                {
                    return;
                }

                WaitServerResponse.SetActiveSilent(value);
            }
        }

        public GameObject GuangBoColumn { get; set; }

        public TopNoticeElementView TopNotice { get; set; }

        public Transform UIPrefabRoot { get; set; }

        public Transform RootTransform;

        /// <summary>
        /// Disposes every cached view and the scene-loading view, then empties the view lists and
        /// the cache. The 3D actor cameras and the state keep params are left as they are.
        /// </summary>
        public void Clear()
        {
            foreach (var tempCachedUIView in CachedUIViewDict.Values)
            {
                if (null != tempCachedUIView.UILoadState)
                {
                    tempCachedUIView.UILoadState.DoDispose();
                }
            }


            if (null != SceneLoadingUILoadState)
            {
                SceneLoadingUILoadState.DoDispose();
            }

            SceneLoadingUILoadState = null;
            CachedUIViewDict.Clear();
            ActiveUIViews.Clear();
            PopupUINames.Clear();
            FullScreenUINames.Clear();
        }

        /// <summary>
        /// Canvases are keyed by the enum's name string. An undefined enum value returns null
        /// without logging, while a defined but unregistered layer logs an error.
        /// </summary>
        public Canvas GetCanvas(SortingLayerType sortingLayerType)
        {
            if (!TypeUtils.IsEnumDefined(sortingLayerType))
            {
                return null;
            }

            var tempStr = sortingLayerType.ToString();
            if (!Canvases.ContainsKey(tempStr))
            {
                LogManager.LogError("Can't find canvas of ", tempStr);
                return null;
            }

            return Canvases[tempStr];
        }

        public bool IsUIActive(UIDefine.Name id)
        {
            return null != GetActiveUI(id);
        }

        public UILoadState GetActiveUILoadState(UIDefine.Name id)
        {
            return ActiveUIViews.Find(tempUILoadState => tempUILoadState.UIName == id);
        }

        /// <summary>
        /// Returns null both when the name is not active and when its load state has no view yet.
        /// </summary>
        public UIView GetActiveUI(UIDefine.Name id)
        {
            var uiLoadState = GetActiveUILoadState(id);
            if (uiLoadState == null)
            {
                return null;
            }

            return uiLoadState.UIView;
        }

        public UIView GetTopActiveUI()
        {
            UILoadState uiLoadState = null;
            // The loop stops on its first pass, so this takes the last entry of ActiveUIViews, or
            // null when the list is empty.
            for (var i = ActiveUIViews.Count - 1; i >= 0; i--)
            {
                uiLoadState = ActiveUIViews[i];
                break;
            }

            if (uiLoadState == null)
            {
                return null;
            }

            return uiLoadState.UIView;
        }

        /// <summary>
        /// A name with no config entry is treated as FullScreen.
        /// </summary>
        public UIDefine.OpenType GetUIType(UIDefine.Name id)
        {
            var uiData = ManagerMediator.ConfigManager.UIConfig.Find(id);
            if (uiData == null)
            {
                return UIDefine.OpenType.FullScreen;
            }

            return uiData.Type;
        }

        /// <summary>
        /// Ticks the scene-loading view first and then the active views in list order, skipping
        /// entries with no view. It runs the cache sweep last.
        /// </summary>
        public void Tick(float deltaTimeInSecond)
        {
            if (null != SceneLoadingUILoadState && null != SceneLoadingUILoadState.UIView)
            {
                SceneLoadingUILoadState.UIView.OnTickSignal.Dispatch(deltaTimeInSecond);
            }

            foreach (var tempUILoadState in ActiveUIViews)
            {
                if (null == tempUILoadState || null == tempUILoadState.UIView)
                {
                    continue;
                }

                tempUILoadState.UIView.OnTickSignal.Dispatch(deltaTimeInSecond);
            }

            TickCached();
        }

        private void TickCached()
        {
            // The scan runs at most once per 10 seconds of run time. Because the last check time
            // starts at 0, the first scan happens once run time reaches 10.
            var currentRunTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds();

            if (currentRunTimeInSeconds - _lastCheckCachedUIViewTimeInSeconds >= _checkCachedUIViewIntervalInSeconds)
            {
                foreach (var keyValuePair in CachedUIViewDict)
                {
                    //缓存的界面被销毁
                    if (null == keyValuePair.Value.UILoadState || keyValuePair.Value.DestroyTimeInSeconds <= currentRunTimeInSeconds)
                    {
                        NextCheckDestroyedCachedUIViews.Add(keyValuePair.Key);
                    }
                }

                _lastCheckCachedUIViewTimeInSeconds = currentRunTimeInSeconds;
            }

            // The queue is processed on every call, not only on scan calls, so names queued by
            // DestroyAllCachedUIViews are disposed at once.
            var tempNextCheckCount = NextCheckDestroyedCachedUIViews.Count;
            foreach (var tempUIName in NextCheckDestroyedCachedUIViews)
            {
                CachedUIView tempCachedUIViewLoadState;
                // Names already gone from the cache are skipped, so a duplicate or stale queue
                // entry does nothing.
                if (CachedUIViewDict.TryGetValue(tempUIName, out tempCachedUIViewLoadState))
                {
                    if (null != tempCachedUIViewLoadState.UILoadState)
                    {
                        tempCachedUIViewLoadState.UILoadState.DoDispose();
                    }

                    CachedUIViewDict.Remove(tempUIName);
                }
            }

            // The queue is emptied only when it held names; an empty queue needs no clearing.
            if (tempNextCheckCount <= 0)
            {
                return;
            }

            NextCheckDestroyedCachedUIViews.Clear();
        }

        /// <summary>
        /// Coroutine that yields while the prefab loads. On any failure it logs and stops without
        /// calling action, so callers get no callback in that case. A cached view is taken out of
        /// the cache and passed straight to action in the same step.
        /// </summary>
        public IEnumerator CreateUIView(UIDefine.Name uiName, Action<UILoadState> action)
        {
            LogManager.Instance.StartWatch(LogManager.StopWatchType.UI);
            LogManager.Instance.ResetWatch(LogManager.StopWatchType.Monitoring);
            CachedUIView tempCachedUIView;
            if (CachedUIViewDict.TryGetValue(uiName, out tempCachedUIView))
            {
                CachedUIViewDict.Remove(uiName);
                action(tempCachedUIView.UILoadState);
                yield break;
            }

            var config = ManagerMediator.DataManager.ConfigManager.UIConfig.Find(uiName);
            if (config == null)
            {
                LogManager.LogError("没有配置", uiName);
                yield break;
            }

            KeyValuePair<Type, GameObject> tempNamePair;
            if (!UIDefine.NameDefineDict.TryGetValue(uiName, out tempNamePair))
            {
                LogManager.LogError(uiName, "没有定义类型");
                yield break;
            }

            // The view is placed in a copy of the canvas registered for its configured sorting
            // layer, so a layer with no canvas cannot produce a view.
            var parentCanvas = GetCanvas(config.SortingLayerType);
            if (null == parentCanvas)
            {
                LogManager.LogError("找不到UI对应的Canvas");
                yield break;
            }

            var instantiateCanvas = GameObjectHelper.Instantiate(parentCanvas.gameObject, tempNamePair.Value.transform);
            if (null == instantiateCanvas)
            {
                LogManager.LogError(uiName, "无法得到Canvas");
                yield break;
            }

            // Children are gathered into a list before being destroyed, so the transform's child
            // list is not changed while it is being enumerated. This leaves the copied canvas
            // empty for the prefab.
            List<Transform> tempRemoveList = new List<Transform>();
            foreach (Transform tempTransform in instantiateCanvas.transform)
            {
                tempRemoveList.Add(tempTransform);
            }

            for (int i = 0; i < tempRemoveList.Count; i++)
            {
                GameObjectHelper.DestroyImmediate(tempRemoveList[i].gameObject);
            }

            //生产UIView并初始化
            //添加UI，加载UI资源


            var tempResourceLoader = RInstancePrefabLoader.Load(config.PrefabPath, false, instantiateCanvas.transform);
            // A null loader means the load could not start. Failure after starting is checked
            // after the wait.
            if (tempResourceLoader == null)
            {
                LogManager.LogError("Can not load ui ", uiName, " of ", config.PrefabPath);
                yield break;
            }

            // The load state is built before the wait, but it only reaches a caller if loading and
            // component setup both succeed.
            var uiLoadState = new UILoadState()
            {
                UIName = uiName, 
                UIData = config, 
                UIResourceLoader = tempResourceLoader,
            };

            yield return tempResourceLoader.WaitForCompleteAsync();

            if (!tempResourceLoader.IsSuccess)
            {
                LogManager.LogError("无法加载预设", config.PrefabPath);
                yield break;
            }

            // The prefab instance is hidden and put on the canvas layer before the view component
            // is added. The view therefore starts inactive and renders through the copied canvas's
            // layer.
            tempResourceLoader.InstanceAsset.SetActive(false);

            GameObjectHelper.SetLayer(tempResourceLoader.InstanceAsset, instantiateCanvas.layer);

            // Adds the component type paired with this name in NameDefineDict; the cast fails to
            // null if that type is not a UIView.
            var uiView = tempResourceLoader.InstanceAsset.AddComponent(tempNamePair.Key) as UIView;
            if (null == uiView)
            {
                LogManager.LogError("Can not get uiView of ui ", uiName, " of ", config.PrefabPath);
                yield break;
            }

            uiLoadState.UIView = uiView;

            uiView.UILoadState = uiLoadState;
            uiView.UIData = config;
            uiView.SortingLayerType = config.SortingLayerType;
            uiView.UIName = uiName;
            uiView.Canvas = instantiateCanvas.GetComponent<Canvas>();

            //处理全屏界面适配间隔以及按钮间隔
            var tempQuitTransform = uiView.RectTransform.transform.Find("Quit");
            // The inset applies when there is no Quit child, or when Quit carries a Button. It is
            // skipped for views anchored at the centre.
            if (null == tempQuitTransform || null != tempQuitTransform.GetComponent<Button>())
            {
                if (ManagerMediator.ScreenDevice.IsNotchInScreen && uiView.RectTransform.anchorMax != Vector2.one * 0.5f && uiView.RectTransform.anchorMin != Vector2.one * 0.5f)
                {
                    var distance = ManagerMediator.ConfigManager.ClientConfig.LiuHaiScreenEdgeDistance;
                    // In landscape the view is pulled in from left and right, otherwise from top
                    // and bottom. A distance of 40 in landscape gives offsetMin (40, 0) and
                    // offsetMax (-40, 0).
                    if (ManagerMediator.ScreenDevice.IsLandscape)
                    {
                        uiView.RectTransform.offsetMax = new Vector2(-distance, 0);
                        uiView.RectTransform.offsetMin = new Vector2(distance, 0);
                    }
                    else
                    {
                        uiView.RectTransform.offsetMax = new Vector2(0, -distance);
                        uiView.RectTransform.offsetMin = new Vector2(0, distance);
                    }
                }
            }

            LogManager.Instance.PrintWatch(LogManager.StopWatchType.UI, "instantiate:" + uiName);
            LogManager.Instance.StartWatch(LogManager.StopWatchType.Monitoring);
            // Injection runs after every view field is set, and action is called only after it
            // finishes.
            AutoUIInjectFactory.Instance.GetUIInject(uiView);
            LogManager.Instance.PrintWatch(LogManager.StopWatchType.Monitoring, "GetUIInject:" + uiName);
            LogManager.Instance.PrintWatch(LogManager.StopWatchType.UI, "CreateUIView:" + uiName);
            LogManager.Instance.AddatlasObjList(tempResourceLoader.InstanceAsset, uiName);
            action(uiLoadState);
        }

        /// <summary>
        /// Returns the camera for this name, creating it on first request. The render texture
        /// arrives later through the load callback, so a freshly returned camera may have no target
        /// texture yet.
        /// </summary>
        public Camera GetUI3DActorCamera(UIDefine.Name id)
        {
            var config = ManagerMediator.DataManager.ConfigManager.UIConfig.Find(id);
            if (config == null)
            {
                LogManager.LogError("没有配置", id);
                return null;
            }

            Camera tempCamera;
            if (UI3DActorCameras.TryGetValue(id, out tempCamera))
            {
                return tempCamera;
            }

            // The clone is offset upward by the name's numeric value times 20. A value of 3 places
            // it 60 units above UI3DCamera, which keeps actors for different views apart.
            tempCamera = GameObjectHelper.Instantiate(UI3DCamera.gameObject, null, UI3DCamera.transform.position + Vector3.up * (int) id * UI3DActorCameraDistance, UI3DCamera.transform.rotation).GetComponent<Camera>();
            if (null == tempCamera)
            {
                LogManager.LogError("不能创建UI3DActor的摄像机", id);
                return null;
            }

            tempCamera.name += id;

            RSimpleResourceLoader<RRenderTextureLoader, RenderTexture>.Load(PathUtils.UI3DActorRenderTextureResourcePath, (isOk, renderTexture) =>
            {
                if (!isOk || null == renderTexture)
                {
                    LogManager.LogError("无法加载", PathUtils.UI3DActorRenderTextureResourcePath);
                    return;
                }

                // Each camera gets its own copy of the loaded texture, which RemoveUI3DActorCamera
                // destroys later.
                tempCamera.targetTexture = Object.Instantiate(renderTexture);

                // The light prefab needs an active view for its path. If the view closed before
                // the texture loaded, the camera keeps the texture but gets no light.
                var uiView = GetActiveUI(id);

                if (uiView == null)
                {
                    LogManager.LogError(id, " don`t actiove!");
                    return;
                }

                RInstancePrefabLoader.Load(uiView.GetLightPath(), true, tempCamera.transform);
            });

            // The camera is registered before its texture arrives, so repeated calls return this
            // same camera and do not clone another.
            UI3DActorCameras.Add(id, tempCamera);
            // The configured field of view is cast to int, dropping any fraction.
            tempCamera.fieldOfView = (int) config.UI3DCameraFieldOfView;

            tempCamera.gameObject.SetActiveSilent(true);
            return tempCamera;
        }

        public void RemoveUI3DActorCamera(UIDefine.Name id)
        {
            Camera tempCamera;
            if (!UI3DActorCameras.TryGetValue(id, out tempCamera))
            {
                return;
            }

            // The texture is detached from the camera before it is destroyed. Both the camera and
            // its entry are then removed, so a later GetUI3DActorCamera builds a fresh one.
            var tempRenderTexture = tempCamera.targetTexture;

            tempCamera.targetTexture = null;
            if (null != tempRenderTexture)
            {
                Object.DestroyImmediate(tempRenderTexture);
            }

            GameObjectHelper.Destroy(tempCamera.gameObject);
            UI3DActorCameras.Remove(id);
        }

        /// <summary>
        /// The first call for a name creates and stores an empty ShowParam. Later calls return that
        /// same instance, so fields set on it persist.
        /// </summary>
        public UIView.ShowParam GetStateKeepParam(UIDefine.Name id)
        {
            UIView.ShowParam ret;
            if (_stateKeepParams.TryGetValue(id, out ret))
            {
                return ret;
            }

            ret = new UIView.ShowParam();
            _stateKeepParams.Add(id, ret);
            return ret;
        }

        public void DestroyAllCachedUIViews()
        {
            // Drops names queued by the periodic scan and queues only entries that have no load
            // state or view, or whose config asks to recycle on scene change. Other cached views
            // are kept.
            NextCheckDestroyedCachedUIViews.Clear();
            foreach (var tempKeyValuePair in CachedUIViewDict)
            {
                //没实例化 || 不是打开的状态 || 切换场景要直接销毁
                if (null == tempKeyValuePair.Value.UILoadState || null == tempKeyValuePair.Value.UILoadState.UIView || tempKeyValuePair.Value.UILoadState.UIView.UIData.IsRecyleImmediatelyOnChangeScene)
                {
                    NextCheckDestroyedCachedUIViews.Add(tempKeyValuePair.Key);
                }
            }

            // TickCached disposes the queued entries right away. If its 10-second interval has
            // elapsed, it also queues and disposes expired entries.
            TickCached();
        }

        public static void ReleaseUIResource(Transform transform)
        {
            RSpriteLoader.ReleaseAllSprites(transform);
            RFontLoader.ReleaseAllFonts(transform);
        }

        public T InitUIView<T>(string path, Transform parentTransform) where T : class
        {
            // Instantiates the prefab under parentTransform and runs auto-injection for type T. A
            // failed cast is logged but still returned as null to the caller.
            var t = AutoInjectUI.TouchAutoInjectUI(RInstancePrefabLoader.Load(path, true, parentTransform).InstanceAsset, typeof(T)) as T;
            if (t == null)
            {
                LogManager.LogError(typeof(T), " == null  path: ", path);
            }

            return t;
        }
    }
}
