/*
 * Shakes a transform's local position along a per-axis strength using an AnimationCurve sampled
 * over time. Start records the unshaken position and turns shaking on, LateUpdate replaces last
 * frame's offset with a new one, Stop puts the recorded position back, and Load copies another
 * helper's strength, speed and curve.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class TransformShakeHelper : MonoBehaviour
    {
        public bool IsShake;

        [SerializeField]
        private float _processTime = 0f;

        [SerializeField]
        private Vector3 _directionStrength;

        [SerializeField]
        private float _speed;

        [SerializeField]
        private AnimationCurve _curve;

        [SerializeField]
        private Vector3 _shakeOffsetPosition;

        [SerializeField]
        private Vector3 _positionWithoutShakeOffset;

        private bool _skipUnityStart;

        private void Awake()
        {
            // In the editor entrance the flag makes the Start call Unity sends after Awake return
            // without shaking; elsewhere Awake starts at once and Unity's later Start resets the
            // same fields.
            if (ContextEntranceUtils.Entrance == EntranceType.Editor)
            {
                _skipUnityStart = true;
                return;
            }
            
            Start();
        }

        private void LateUpdate()
        {
            if (!IsShake || null == _curve)
                return;
            // Removing the previous offset first keeps other movement made during the shake;
            // strength (0, 2, 0) with curve value 0.5 gives offset (0, 1, 0).
            _positionWithoutShakeOffset = transform.localPosition - _shakeOffsetPosition;
            _processTime += Time.deltaTime;
            _shakeOffsetPosition = _directionStrength * _curve.Evaluate(_processTime * _speed);
            transform.localPosition = _positionWithoutShakeOffset + _shakeOffsetPosition;
        }

        public void Start()
        {
            if (_skipUnityStart)
            {
                _skipUnityStart = false;
                return;
            }
            IsShake = true;
            _processTime = 0f;
            _shakeOffsetPosition = Vector3.zero;
            _positionWithoutShakeOffset = transform.localPosition;
        }

        public void Stop()
        {
            if (!IsShake || null == _curve)
                return;
            IsShake = false;
            transform.localPosition = _positionWithoutShakeOffset;
        }

        public void Load(TransformShakeHelper helper)
        {
            _directionStrength = helper._directionStrength;
            _speed = helper._speed;
            _curve = null;

            if (null == helper._curve)
                return;

            // A new curve is built from the keys so later edits to one helper's curve do not
            // change the other's.
            _curve = new AnimationCurve(helper._curve.keys)
            {
                preWrapMode = helper._curve.preWrapMode,
                postWrapMode = helper._curve.postWrapMode
            };
        }
    }
}
