/*
 * Adds a rotation tween to the move-between-two effect. The tween is taken in the constructor from
 * the view's first Rotation actor, for subclasses to set from the endpoints' angles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Logic.UI
{
    // 两地之间的移动带旋转
    public abstract class UIDynamicEffectControllerMoveAndRotateBetweenTwo : UIDynamicEffectControllerMoveBetweenTwo
    {
        protected Tween RotationTween;

        protected UIDynamicEffectControllerMoveAndRotateBetweenTwo(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
            if (null == View)
                return;
            // RotationTween stays null if View is null or has no Rotation actor.
            List<Tween> widgetActors = View.GetUIActorsFromType(ActingType.Rotation);
            if (widgetActors.Count >= 1)
                RotationTween = widgetActors[0];
        }
    }
}
