/*
 * Coroutines for preloading. PreloadAsync records each AnimationId in a set and yields one frame
 * per new id. PreloadEffectShowAsync activates the child objects named after the ids, yields one
 * frame per activation and remembers those children, so that PreloadEffectHide deactivates exactly
 * them and then forgets them.
 */
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.Combat
{
    /// <summary>
    /// 模型动画组件：切场景时预加载动画，并预先显示一次动画特效（特效节点以动画名命名）
    /// </summary>
    public class UDFAnimation : MonoBehaviour
    {
        private readonly HashSet<AnimationId> _preloadedAnimationIds = new HashSet<AnimationId>();
        private readonly List<GameObject> _shownEffects = new List<GameObject>();

        /// <summary>
        /// 预加载动画，每帧一个
        /// </summary>
        public IEnumerator PreloadAsync(AnimationId[] animationIds)
        {
            foreach (var animationId in animationIds)
            {
                // HashSet.Add returns false for an id recorded earlier, so repeated ids cost no
                // frame.
                if (_preloadedAnimationIds.Add(animationId))
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// 预先显示动画特效
        /// </summary>
        public IEnumerator PreloadEffectShowAsync(AnimationId[] animationIds)
        {
            foreach (var animationId in animationIds)
            {
                var effect = transform.Find(animationId.ToString());
                // A missing child or one that is already active is skipped, so hiding never turns
                // off an effect that was not turned on here.
                if (null == effect || effect.gameObject.activeSelf)
                {
                    continue;
                }
                effect.gameObject.SetActive(true);
                _shownEffects.Add(effect.gameObject);
                yield return null;
            }
        }

        /// <summary>
        /// 隐藏预先显示的特效
        /// </summary>
        public void PreloadEffectHide()
        {
            foreach (var effect in _shownEffects)
            {
                // Unity's null check also catches effects destroyed after they were shown.
                if (null != effect)
                {
                    effect.SetActive(false);
                }
            }
            _shownEffects.Clear();
        }
    }
}
