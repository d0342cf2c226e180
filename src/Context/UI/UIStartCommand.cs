/*
 * Startup command that wires the UI layer into UIModel. It records the context view's transform as
 * the UI root, then scans the UI canvas hierarchy to register top-level canvases, cameras and
 * shared overlay objects, and finally initialises tweening. Canvas setup reads camera rectangles
 * and scaler matching from ManagerMediator.ScreenDevice, so that device must be available before
 * Execute runs.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class UIStartCommand : strange.extensions.command.impl.Command
    {
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public UnityEngine.GameObject ContextView { get; set; }
        [Inject]
        public UIModel UIModel { get; set; }

        public override void Execute()
        {
            // The context view is injected as a GameObject, and its transform becomes the root
            // stored on the model.
            UIModel.RootTransform = (ContextView as GameObject).transform;
            InitCanvas(Singleton<Context.UI.UIModel>.Instance.UICanvasGo);
            TweenBase.InitDoTween();
        }

        private void InitCanvas(GameObject uiCanvases)
        {
            // Any exception stops the remaining steps and is only logged. Assignments made before
            // the failure stay in place, and later fields are not assigned.
            try
            {
                if (null == uiCanvases)
                {
                    LogManager.LogError("UICanvasGo错误");
                    return;
                }

                // Passing true includes inactive canvases, so disabled layers are still
                // registered.
                Canvas[] allCanvases = uiCanvases.GetComponentsInChildren<Canvas>(true);

                foreach (Canvas c in allCanvases)
                {
                    // Only canvases directly under the root are kept, so nested canvases are
                    // skipped. Each kept canvas is keyed by its GameObject name.
                    if (c.transform.parent != uiCanvases.transform)
                    {
                        continue;
                    }

                    UIModel.Canvases.Add(c.name, c);
                }
                UIModel.SceneCanvas = TransformHelper.GetComponentByName<UnityEngine.Canvas>(uiCanvases.transform, "SceneCanvas");
                UIModel.BattleCanvas = TransformHelper.GetComponentByName<UnityEngine.Canvas>(uiCanvases.transform, "BattleCanvas");
                UIModel.SceneBackgroundElementView = Singleton<UIModel>.Instance.SceneCanvas.GetComponentInChildren<SceneBackgroundElementView>(true);
                // The scene camera and all three UI cameras get the same viewport rect from the
                // screen device, so their views line up.
                ManagerMediator.SceneCamera.rect = Context.ManagerMediator.ScreenDevice.CameraRect;
                UIModel.UI2DCamera = TransformHelper.GetComponentByName<UnityEngine.Camera>(uiCanvases.transform, "UI2DCamera");
                UIModel.UI2DCamera.rect = Context.ManagerMediator.ScreenDevice.CameraRect;
                UIModel.UI2DHighlightCamera = TransformHelper.GetComponentByName<UnityEngine.Camera>(uiCanvases.transform, "UI2DHighlightCamera");
                UIModel.UI2DHighlightCamera.rect = Context.ManagerMediator.ScreenDevice.CameraRect;
                UIModel.UI3DCamera = TransformHelper.GetComponentByName<UnityEngine.Camera>(uiCanvases.transform, "UI3DCamera");
                UIModel.UI3DCamera.rect = Context.ManagerMediator.ScreenDevice.CameraRect;
                // The 3D UI camera starts inactive.
                GameObjectHelper.SetActiveSilent(UIModel.UI3DCamera.gameObject, false);
                // Applies the device's width/height match to every registered canvas that has a
                // CanvasScaler; canvases without one are left unchanged.
                foreach (KeyValuePair<string, Canvas> item in UIModel.Canvases)
                {
                    UnityEngine.UI.CanvasScaler scaler = item.Value.GetComponent<UnityEngine.UI.CanvasScaler>();
                    if (scaler != null)
                    {
                        scaler.matchWidthOrHeight = ManagerMediator.ScreenDevice.MatchWidthOrHeight;
                    }
                }
                // These four lookups need a direct-child canvas named after
                // SortingLayerType.UITop. If it is missing, the indexer throws, and the catch
                // skips everything after it, including UIPrefabRoot.
                UIModel.UIMask = TransformHelper.GetComponentByName<UnityEngine.Transform>(UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, "UIMask").gameObject;
                UIModel.UIBlockRaycast = TransformHelper.GetComponentByName<UnityEngine.Transform>(UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, "UIBlockRaycast").gameObject;
                UIModel.WaitServerResponse = TransformHelper.GetComponentByName<UnityEngine.Transform>(UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, "WaitServerResponse").gameObject;
                UIModel.GuangBoColumn = TransformHelper.GetComponentByName<UnityEngine.Transform>(UIModel.Canvases[SortingLayerType.UITop.ToString()].transform, "GuangBoColumn").gameObject;
                UIModel.UIPrefabRoot = TransformHelper.GetComponentByName<UnityEngine.Transform>(uiCanvases.transform, "UIPrefabRoot");
                Singleton<Game.Idiom.IdiomModel>.Instance.RedPckageInit();
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }
    }
}
