/*
 * Sweeps the _FlowlightTex texture offset on its Image's material in repeated linear tweens.
 * Enabling clears a task group, queues a delayed loop through TaskQueueManager, and each loop tick
 * starts one sweep from _offsetStartValue to _offsetEndValue; disabling stops the group.
 * ToString() serves as the group name in every one of these calls, which is what ties them
 * together.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    public class SpriteFlowlightDelayAdditiveNewSeting : MonoBehaviour
    {
        [SerializeField]
        private MoveDirection _moveDirection;
        [SerializeField]
        private bool _isLoop;

        [SerializeField]
        private int _count;

        [SerializeField]
        private float _offsetStartValue = 0;

        [SerializeField]
        private float _offsetEndValue = 1;

        [SerializeField]
        private float _duraturnTime = 1;
        [SerializeField]
        private float _intervalTime = 1;

        [SerializeField]
        private float _delayTime = 1;

        private Image _image;
        private Material _material;

        public void Awake()
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }

            // Without an Image the method returns before caching a material, so _material stays
            // null.
            if (_image == null)
            {
                LogManager.LogError("_image == null:");
                return;
            }
            if (_material == null)
            {
                _material = _image.material;
            }

            MaterialInit();
        }

        public void OnEnable()
        {
            Move();
        }

        public void OnDisEnable()
        {
            Distory();
        }

        private void OnDisable()
        {
            Distory();
        }

        private void Distory()
        {
            ManagerMediator.TaskQueueManager.StopGroup(ToString());
        }

        private void Move()
        {
            Distory();
            // count is captured by the loop closure and survives between ticks of one Move call;
            // each enable starts it at zero.
            int count = 0;
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                ManagerMediator.TaskQueueManager.LoopAction(() =>
                {
                    count++;

                    // Without looping the group is stopped once count reaches _count, but that
                    // tick still runs its sweep, so _count 3 gives three sweeps and 0 or 1 gives
                    // one.
                    if (!_isLoop)
                    {
                        if (count >= _count)
                        {
                            ManagerMediator.TaskQueueManager.StopGroup(this.ToString());
                        }
                    }

                    DoValueActing(_offsetStartValue, _offsetEndValue);
                }, () =>
                {
                    // Ticks are spaced by sweep time plus pause, e.g. 1 + 1 gives a one-second
                    // sweep every two seconds.
                    return _duraturnTime + _intervalTime;
                }, false, ToString());

            }, _delayTime);

        }

        void DoValueActing(float start, float end)
        {
            TweenBase.DoValueActing((value) =>
            {
                // Horizontal moves x with y fixed at 1; vertical moves y with x at 0.
                bool isHorizontal = _moveDirection == MoveDirection.Horizontal;
                _material.SetTextureOffset("_FlowlightTex", isHorizontal ? new Vector2(value, 1) : new Vector2(0, value));
            }, start, end, _duraturnTime, DG.Tweening.Ease.Linear);
        }

        void MaterialInit()
        {

        }
    }
}
