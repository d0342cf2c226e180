/*
 * Base class for UI effects that run between two transforms; GetTwo reads the two endpoints from
 * the play parameters for its subclasses.
 */
using UnityEngine;
using UnityEngine.Events;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Logic.UI
{
    public abstract class UIDynamicEffectControllerBetweenTwo : UIDynamicEffectController
    {
        protected UIDynamicEffectControllerBetweenTwo(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent)
            : base(uiDynamicEffectControllerData, uiDynamicEffectName, view, destroyEvent)
        {
        }

        /// <summary>
        /// If modeParams is empty, both outputs stay null. With two or more entries, the first is
        /// from and the second is to. With a single entry, that entry is to, and it is also from
        /// only when IsFirstPlay is true, so later plays leave from null. Entries that are not
        /// Transforms also become null, and callers must still check both outputs.
        /// </summary>
        protected void GetTwo(out Transform from, out Transform to, object[] modeParams)
        {
            from = null;
            to = null;
            if (modeParams.Length == 0)
            {
                return;
            }

            if (modeParams.Length >= 2)
            {
                from = modeParams[0] as Transform;
                to = modeParams[1] as Transform;
            }
            else
            {
                from = IsFirstPlay ? modeParams[0] as Transform : null;
                to = modeParams[0] as Transform;
            }

            if (null == from)
            {
                LogManager.LogError("invalid ui dynamic effect mode param: can't find From Transform");
                return;
            }

            if (null == to)
            {
                LogManager.LogError("invalid ui dynamic effect mode param: can't find To Transform");
                return;
            }
        }
    }
}
