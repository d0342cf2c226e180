/*
 * Moves a UI element vertically along an AnimationCurve after StartPlay places it, until Stop is
 * called or the object is disabled.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class ZhuiJiDropHelper : MonoBehaviour
    {
        public bool IsPlay;
        public AnimationCurve Curve;
        public float LifeTime;
        private float _processTime;
        RectTransform _rectTransform;

        void OnDisable()
        {
            Stop();
        }

        public void StartPlay(Vector2 startPosition)
        {
            IsPlay = true;
            _processTime = 0;
            _rectTransform = GetComponent<RectTransform>();
            _rectTransform.anchoredPosition = startPosition;
        }

        public void Stop()
        {
            IsPlay = false;
        }

        void LateUpdate()
        {
            if (!IsPlay || null == Curve||null==_rectTransform)
                return;
            
            _processTime += Time.deltaTime;
            float y=Curve.Evaluate(_processTime);
            // The curve gives the absolute y for the elapsed time, so the y of startPosition is
            // replaced on the first played frame while x is kept.
            _rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x,y);
        }
    }
}
