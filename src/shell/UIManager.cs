/*
 * Keeps the shell's loading and message views, and indexes the top-level canvases of a UI root by
 * name so GetCanvas can find one from a SortingLayerType. While indexing, it fits the scene and UI
 * cameras to the screen device's camera rect and sets each canvas scaler's match value. It
 * therefore needs ShellUnitySDKManager.Init to have run first.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.bribevex.shell
{
    public class UIManager : Singleton<UIManager>
    {
        public ShellLoadingUIView ShellLoadingUiView;

        public ShellMessageBoxUIView ShellMessageBoxUiView;

        public Camera UICamera { get; set; }

        public readonly Dictionary<string, Canvas> Canvases = new Dictionary<string, Canvas>();

        public void Init(GameObject uiCanvasGo, ShellLoadingUIView shellLoadingUiView, ShellMessageBoxUIView shellMessageBoxView)
        {
            LogManager.Log("UI Start Command");
            InitCanvas(uiCanvasGo);
            ShellLoadingUiView = shellLoadingUiView;
            ShellMessageBoxUiView = shellMessageBoxView;
        }

        public Canvas GetCanvas(SortingLayerType sortingLayerType)
        {
            if (!TypeUtils.IsEnumDefined(sortingLayerType))
                return null;
            var sortingLayerName = sortingLayerType.ToString();
            // The enum's name is the key, so canvas names must match SortingLayerType names
            // exactly.
            if (!Canvases.ContainsKey(sortingLayerType.ToString()))
            {
                LogManager.LogError("Can't find canvas of ", sortingLayerName);
                return null;
            }

            return Canvases[sortingLayerName];
        }

        private void InitCanvas(GameObject uiCanvases)
        {
            try
            {
                if (null == uiCanvases)
                {
                    LogManager.LogError("UICanvasGo错误");
                    return;
                }

                var canvases = uiCanvases.GetComponentsInChildren<Canvas>(true);
                foreach (var canvas in canvases)
                {
                    // Only direct children of the root are indexed; nested canvases are skipped.
                    if (canvas.transform.parent != uiCanvases.transform)
                        continue;
                    // A second canvas with the same name makes Add throw. The catch below logs it,
                    // and the camera and scaler setup after this loop is skipped.
                    Canvases.Add(canvas.name, canvas);
                }

                UnitySingletonPersistent<ShellUnitySDKManager>.Instance.SceneCamera.rect = UnitySingletonPersistent<ShellUnitySDKManager>.Instance.ScreenDevice.CameraRect;
                UICamera = uiCanvases.transform.GetComponentByName<Camera>("UI2DCamera");
                UICamera.rect = UnitySingletonPersistent<ShellUnitySDKManager>.Instance.ScreenDevice.CameraRect;

                foreach (var canvas in Canvases.Values)
                {
                    var canvasScaler = canvas.GetComponent<CanvasScaler>();
                    if (canvasScaler == null)
                        continue;
                    canvasScaler.matchWidthOrHeight = UnitySingletonPersistent<ShellUnitySDKManager>.Instance.ScreenDevice.MatchWidthOrHeight;
                }
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }
    }
}
