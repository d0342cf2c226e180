/*
 * Refreshes one box widget with a sprite, a caption, an optional effect and a click handler in a
 * single call. Click listens on the same object as the Box image, and the effect object is looked
 * up by its own name.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using System;
namespace com.bribevex.Context.Game.FuBen
{
    public class UIBoxProgressElement : AutoInjectUI
    {
        [AutoUIInject]
        public Image Box;
        [AutoUIInject("Box")]
        public EventTriggerListener Click;
        [AutoUIInject]
        public Text Count;

        [AutoUIInject("UIFX_ChouKa_BaoXiang_1")]
        public GameObject ZhaoMuJiFenEffect;

        public void Refresh(com.bribevex.Common.SpriteId boxSpriteId, bool isShowEffect, string showText, Action clickBox)
        {
            // Assigning instead of adding means each Refresh replaces the previous handler;
            // clickBox is called directly, so it must not be null.
            this.Click.OnClickDelegate = (go, data) =>
            {
                clickBox();
            };

            RSpriteLoader.SetSprite(Box, boxSpriteId);
            Count.text = showText;

            GameObjectHelper.SetActiveSilent(ZhaoMuJiFenEffect, isShowEffect);
            // AutoSet runs only when the effect is shown and expects a SetOrderInLayerComponent on
            // it.
            if (isShowEffect)
            {
                ZhaoMuJiFenEffect.GetComponent<SetOrderInLayerComponent>().AutoSet();
            }
        }
    }
}
