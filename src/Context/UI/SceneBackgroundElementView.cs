/*
 * Fills a two-part scene background: the left image gets the given sprite and the right image gets
 * the next sprite id, each only when that id is a defined enum value.
 */
using com.bribevex.SDK;
using UnityEngine.UI;
using com.bribevex.SDK.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    public class SceneBackgroundElementView : AutoInjectUI
    {
        [AutoUIInject]
        public Image BackgroundLeft;

        [AutoUIInject]
        public Image BackgroundRight;
        public void SetBackground(SpriteId spriteId)
        {
            var leftId = spriteId;
            // Example: for a spriteId of 10 the right half uses 11; if 11 is not defined in
            // SpriteId, SetSprite is skipped and the right image keeps whatever sprite it had.
            var rightId = spriteId + 1;
            if (TypeUtils.IsEnumDefined(leftId))
                RSpriteLoader.SetSprite(BackgroundLeft, leftId, false);
            if(TypeUtils.IsEnumDefined(rightId))
                RSpriteLoader.SetSprite(BackgroundRight, rightId, false);
        }
    }
}   
