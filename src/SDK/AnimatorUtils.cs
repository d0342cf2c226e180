/*
 * Animator helpers.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public static class AnimatorUtils
    {
        /// <summary>
        /// 停在动画的第一帧
        /// </summary>
        public static void SetAnimationFirstFarme(Animator animator, string stateName)
        {
            if (null == animator) return;

            // Layer -1 plays the first state with this name at normalized time 0; Update(0)
            // applies that pose now instead of waiting for the next frame.
            animator.Play(stateName, -1, 0f);
            animator.Update(0);
        }
    }
}
