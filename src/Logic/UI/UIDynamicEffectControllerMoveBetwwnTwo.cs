/*
 * Moves a UI view between two transforms. It maps each endpoint's world position into the parent
 * rect and gives the results to the view's RectPosition tween. From2D and To2D choose whether each
 * endpoint is projected with the 2D or the 3D UI camera, and the small subclasses only set those
 * two flags. The line-renderer variant also stretches a line from start to end, and the
 * move-and-rotate variant also tweens between the endpoints' Euler angles.
 */
using UnityEngine;
using UnityEngine.Events;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Logic.UI
{
    // 两地之间的移动
    public abstract class UIDynamicEffectControllerMoveBetweenTwo : UIDynamicEffectControllerBetweenTwo
    {
        /// <summary>
        /// When true, the start point is projected with UIModel's UI2DCamera; when false, with
        /// UI3DCamera. To2D does the same for the end point.
        /// </summary>
        protected bool From2D { get; set; }

        protected bool To2D { get; set; }
        
        protected UIDynamicEffectControllerMoveBetweenTwo(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
        }

        protected override void SetPlayParam(params object[] modeParams)
        {
            Transform from;
            Transform to;
            // GetTwo also logs, so a bad parameter set is logged twice, the second time with the
            // effect Name.
            GetTwo(out from, out to, modeParams);
            if (null == from)
            {
                LogManager.LogError(Name, " invalid ui dynamic effect mode param: can't find From Transform");
                return;
            }

            if (null == to)
            {
                LogManager.LogError(Name, " invalid ui dynamic effect mode param: can't find To Transform");
                return;
            }

            RectTransform parentRectTransform = View.transform.parent.GetComponent<RectTransform>();
            // The current anchored position is captured before the view moves and passed to
            // Frozen, along with Vector3.forward, for both endpoints.
            Vector3 originPosition = View.gameObject.GetComponent<RectTransform>().anchoredPosition3D;
            Tween rectPositionTween = null;
            // Only the first RectPosition actor is driven.
            var widgetActors = View.GetUIActorsFromType(ActingType.RectPosition);
            if (widgetActors.Count >= 1)
                rectPositionTween = widgetActors[0];
            if (null == rectPositionTween)
            {
                LogManager.LogError("Can't find RectPosition WidgetActor");
                return;
            }

            var newPosition = ((Vector3) parentRectTransform.GetPointInRectangle(from.position, From2D ? Singleton<UIModel>.Instance.UI2DCamera : Singleton<UIModel>.Instance.UI3DCamera)).Frozen(Vector3.forward, originPosition);
            // The view is placed on the start point before the tween plays, so it is already there
            // when the tween begins.
            View.transform.GetComponent<RectTransform>().anchoredPosition3D = newPosition;
            rectPositionTween.TweenData.From = newPosition;
            rectPositionTween.TweenData.To = ((Vector3) parentRectTransform.GetPointInRectangle(to.position, To2D ? Singleton<UIModel>.Instance.UI2DCamera : Singleton<UIModel>.Instance.UI3DCamera)).Frozen(Vector3.forward, originPosition);
            // The tween starts only after both From and To are set; any earlier return leaves it
            // unplayed.
            rectPositionTween.PerformActing();
        }
    }

    // 两地之间的移动
    public class UIDynamicEffectControllerLineRenderMove2To2D : UIDynamicEffectControllerMoveBetweenTwo
    {
        public UIDynamicEffectControllerLineRenderMove2To2D(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent = null)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
            From2D = true;
            To2D = true;
        }

        /// <summary>
        /// The base move is set up and started first, then the line renderer's start tween is
        /// filled in.
        /// </summary>
        protected override void SetPlayParam(params object[] modeParams)
        {
            base.SetPlayParam(modeParams);
            Tween lineRendererTween0 = null;
            var widgetActors = View.GetUIActorsFromType(ActingType.LineRendererStartPosition);
            if (widgetActors.Count >= 1)
                lineRendererTween0 = widgetActors[0];
            if (null == lineRendererTween0)
            {
                LogManager.LogError("Can't find LineRendererStartPosition WidgetActor 0");
                return;
            }

            Transform from;
            Transform to;
            // The endpoints are read again here because the base does not pass them on.
            GetTwo(out from, out to, modeParams);
            if (null == from || null == to)
                return;

            RectTransform parentRectTransform = View.transform.parent.GetComponent<RectTransform>();
            Vector3 originPosition = View.gameObject.GetComponent<RectTransform>().anchoredPosition3D;

            Vector3 position0 = ((Vector3) parentRectTransform.GetPointInRectangle(from.position, From2D ? Singleton<UIModel>.Instance.UI2DCamera : Singleton<UIModel>.Instance.UI3DCamera)).Frozen(Vector3.forward, originPosition);
            Vector3 position1 = ((Vector3) parentRectTransform.GetPointInRectangle(to.position, To2D ? Singleton<UIModel>.Instance.UI2DCamera : Singleton<UIModel>.Instance.UI3DCamera)).Frozen(Vector3.forward, originPosition);
            lineRendererTween0.TweenData.From = Vector3.zero;
            // The line goes from zero to the start point minus the end point. For example, a start
            // of (100, 50, 0) and an end of (300, 50, 0) give (-200, 0, 0).
            lineRendererTween0.TweenData.To = position0 - position1;
            // The view's anchored position is then set to the mapped start point.
            View.transform.GetComponent<RectTransform>().anchoredPosition3D = position0;
        }
    }
    
    public class UIDynamicEffectControllerMove2To2D : UIDynamicEffectControllerMoveBetweenTwo
    {
        public UIDynamicEffectControllerMove2To2D(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent = null)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
            From2D = true;
            To2D = true;
        }
    }

    public class UIDynamicEffectControllerMove2To3D : UIDynamicEffectControllerMoveBetweenTwo
    {
        public UIDynamicEffectControllerMove2To3D(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent = null)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
            // The start point is projected with the 2D camera and the end point with the 3D
            // camera.
            From2D = true;
            To2D = false;
        }
    }

    public class UIDynamicEffectControllerMove3To2D : UIDynamicEffectControllerMoveBetweenTwo
    {
        public UIDynamicEffectControllerMove3To2D(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent = null)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
            // The start point is projected with the 3D camera and the end point with the 2D
            // camera.
            From2D = false;
            To2D = true;
        }
    }

    public class UIDynamicEffectControllerMove3To3D : UIDynamicEffectControllerMoveBetweenTwo
    {
        public UIDynamicEffectControllerMove3To3D(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent = null)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
            From2D = false;
            To2D = false;
        }
    }
    
    public class UIDynamicEffectControllerMoveAndRotate3To3 : UIDynamicEffectControllerMoveAndRotateBetweenTwo
    {
        public UIDynamicEffectControllerMoveAndRotate3To3(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent = null)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
            From2D = false;
            To2D = false;
        }

        protected override void SetPlayParam(params object[] modeParams)
        {
            // The base sets up and starts the move, then the endpoints are read again for the
            // rotation.
            base.SetPlayParam(modeParams);
            Transform from;
            Transform to;
            GetTwo(out from, out to, modeParams);
            // This uses the RotationTween found in the constructor; without a Rotation actor or
            // either endpoint, the rotation is not set.
            if (null == RotationTween || null == from || null == to)
                return;
            RotationTween.TweenData.From = from.eulerAngles;
            RotationTween.TweenData.To = to.eulerAngles;
        }
    }
}
