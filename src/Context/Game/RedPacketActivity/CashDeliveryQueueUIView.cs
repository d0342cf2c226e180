/*
 * Plays a 15-second queue animation once the view is shown. A DOTween tween widens the progress
 * fill while a coroutine swaps the cash-machine image between two sprites. Both handles are public
 * fields so the mediator can stop them on remove.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.Context.Game.Idiom;

using UnityEngine.Events;
using DG.Tweening;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryQueueUIView : RedPacketActivityBaseUIView
    {
        [AutoUIInject("Bg/CashMachine")]
        public Image CashMachine;
        [AutoUIInject("Bg/ProgressBar/Fill")]
        public RectTransform Fill;

        public Tweener progressTweener;
        public Coroutine animCoroutine;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // The getter always returns 0, so each show starts from an empty bar and grows
            // sizeDelta.x linearly to 550 over 15 seconds. The height is kept.
            progressTweener = DOTween.To(() => 0, x => Fill.sizeDelta = new Vector2(x, Fill.sizeDelta.y), 550, 15f).SetEase(Ease.Linear);
            animCoroutine = ContextEntranceUtils.StaticStartCoroutine(PlayAnim());        
        }

        IEnumerator PlayAnim()
        {
            float animTime = 15f;
            while (animTime > 0)
            {
                RSpriteLoader.SetSprite(CashMachine, SpriteId.Image_PaiDui_DianChaoJi01, false);
                yield return new WaitForSeconds(0.04f);
                RSpriteLoader.SetSprite(CashMachine, SpriteId.Image_PaiDui_DianChaoJi02, false);
                yield return new WaitForSeconds(0.04f);
                // One pass waits twice for 0.04 s, so about 15 / 0.08 ≈ 188 passes match the
                // tween's 15 seconds.
                animTime -= 0.08f;
            }
        }
      
    }
}
