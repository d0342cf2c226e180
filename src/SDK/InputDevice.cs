/*
 * Turns touch input into UI signals once per frame. Update records where and when a single finger
 * went down, then runs swipe, pinch-zoom and tap-raycast processing in that order, logging any
 * exception. Click and drag are split by the same ClickSwipeTimeSensitivity threshold: a touch
 * released before it can be a click, one held at least that long is a drag. The press, down and up
 * queries and the screen positions report false or zero unless exactly one touch is active.
 */
using System;
using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 输入模块，UI层专用
    /// </summary>
    /// NOTE: 为了保证触控在同一帧内计算完成，所以先优先计算触控数据
    [DefaultExecutionOrder(1000)]
    public sealed class InputDevice : UnitySingletonPersistent<InputDevice>
    {
        /// <summary>
        /// 开始一次拖动的Signal
        /// </summary>
        public Signal OnSwipeBeginSignal = new Signal();

        /// <summary>
        /// 一次拖动Signal
        /// </summary>
        public Signal OnSwipeSignal = new Signal();

        /// <summary>
        /// 结束一次拖动的Signal
        /// </summary>
        public Signal OnSwipeEndSignal = new Signal();

        /// <summary>
        /// 一次缩放的Signal
        /// </summary>
        public Signal<float, Vector2> OnZoomSignal = new Signal<float, Vector2>();

        public Signal<bool> MapMoveSignal = new Signal<bool>();

        public Signal<Vector2, TouchPhase> MapTouchMoveSignal = new Signal<Vector2, TouchPhase>();

        public Signal OnEscapeSignal = new Signal();

        /// <summary>
        /// Touch positions and their midpoint from the last two-finger frame; center is the point
        /// passed with each zoom signal.
        /// </summary>
        public Vector2 oldPos1 = Vector2.zero;
        public Vector2 oldPos2 = Vector2.zero;
        /// <summary>
        /// Zoom amount for the current frame, reset to zero whenever the touch count is not two;
        /// positive when the fingers spread apart.
        /// </summary>
        public float dz;
        public Vector2 center = Vector2.zero;
        /// <summary>
        /// Touch position seen on the previous drag frame; _lastIsDrag says whether that frame was
        /// dragging, which decides the begin and end signals.
        /// </summary>
        private Vector2 _lastPosition;
        private bool _lastIsDrag;

        /// <summary>
        /// 上次按下时间
        /// </summary>
        private float _downStartTimeInSeconds;

        /// <summary>
        /// 上次按下的位置
        /// </summary>
        private Vector2 _lastDownPosition;

        /// <summary>
        /// 最近一次单击的时间
        /// </summary>
        private float _lastClickTimeInSeconds;

        private enum MOUSE_BUTTON
        {
            Left = 0,
            Right = 1,
            Mid = 2,
        }

        /// <summary>
        /// 单帧移动的距离
        /// </summary>
        public Vector2 DeltaPosition { get; private set; }

        /// <summary>
        /// 移动速度，单位为像素/秒
        /// </summary>
        public Vector2 MoveVelocity { get; private set; }

        private void Update()
        {
            try
            {
                float deltaTimeInSecond = Time.deltaTime;
                float currentRunTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds();
                // IsDown only sees the Began phase, so the down time and position are set once per
                // touch and stay fixed for the click and drag tests that follow.
                if (IsDown())
                {
                    _downStartTimeInSeconds = currentRunTimeInSeconds;
                    _lastDownPosition = ScreenPosition();
                }

                TickSwipe(deltaTimeInSecond);
                TickZoom(deltaTimeInSecond);
                TickPhysicsRaycast(deltaTimeInSecond);

                // The click time is stored after TickPhysicsRaycast has made its own IsClicked
                // check; storing it first would make that check fail the MinClickInterval test and
                // drop the tap. Escape is only checked on frames without a click.
                if (IsClicked())
                {
                    _lastClickTimeInSeconds = currentRunTimeInSeconds;
                }
                else if (IsEscape())
                {
                    OnEscapeSignal.Dispatch();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        private void TickSwipe(float deltaTimeInSecond)
        {
            // Any frame without a drag closes an open swipe with one end signal and zeroes the
            // per-frame movement.
            if (!IsDrag())
            {
                if (_lastIsDrag)
                {
                    OnSwipeEndSignal.Dispatch();
                }
                _lastIsDrag = false;
                DeltaPosition = Vector2.zero;
                MoveVelocity = Vector2.zero;
                return;
            }
            Vector2 currentPosition = ScreenPosition();
            // On the first drag frame the last position is the current one, so DeltaPosition is
            // zero and only the begin signal fires.
            if (!_lastIsDrag)
                _lastPosition = currentPosition;
            DeltaPosition = currentPosition - _lastPosition;
            _lastPosition = currentPosition;

            // A zero frame time leaves MoveVelocity at its previous value; for example, 10 pixels
            // in 0.02 seconds gives 500 pixels per second.
            if (deltaTimeInSecond > 0)
            {
                MoveVelocity = DeltaPosition / deltaTimeInSecond;
            }

            if (!_lastIsDrag)
            {
                OnSwipeBeginSignal.Dispatch();
            }
            else if (IsMove())
            {
                OnSwipeSignal.Dispatch();
            }
            _lastIsDrag = true;
        }

        private void TickZoom(float deltaTimeInSecond)
        {
            if (Input.touchCount != 2)
                dz = 0;
            if (Input.touchCount == 2)
            {
                Vector2 tPos1 = Input.GetTouch(0).position;
                Vector2 tPos2 = Input.GetTouch(1).position;
                // When both fingers end or both are canceled the positions are kept but no zoom is
                // sent this frame.
                if ((Input.GetTouch(0).phase == TouchPhase.Ended && Input.GetTouch(1).phase == TouchPhase.Ended)
                    || (Input.GetTouch(0).phase == TouchPhase.Canceled && Input.GetTouch(1).phase == TouchPhase.Canceled))
                {
                    oldPos1 = tPos1;
                    oldPos2 = tPos2;
                    center = (oldPos1 + oldPos2) / 2;
                    return;
                }
                Vector2 fromVec = tPos1 - tPos2;
                // Subtracting the difference of the frame deltas gives the previous frame's
                // separation, so scaleAmount is previous over current distance. Spreading from 100
                // to 200 pixels gives 0.5 and dz = -ln 0.5 ≈ 0.69; pinching from 200 to 100 gives
                // about -0.69.
                Vector2 toVec = fromVec - (Input.GetTouch(0).deltaPosition - Input.GetTouch(1).deltaPosition);
                float scaleAmount = MathUtils.SafeDivideFloat(toVec.magnitude,fromVec.magnitude);
                dz = -Mathf.Log(scaleAmount);
                oldPos1 = tPos1;
                oldPos2 = tPos2;
                center = (oldPos1 + oldPos2) / 2;
            }
            if (MathUtils.IsEqual(dz, 0))
                return;

            OnZoomSignal.Dispatch(dz, center);
        }

        private void TickPhysicsRaycast(float deltaTimeInSecond)
        {
            if (!IsClicked())
                return;

            RaycastHit hit;
            // Taps are cast through the scene camera; only a hit collider tagged ColliderTrigger
            // that carries a PhysicsRaycastHitHelper receives OnClick, the tag being set by that
            // helper's EnableTrigger.
            if (!Physics.Raycast(ManagerMediator.SceneCamera.ScreenPointToRay(ScreenPosition()), out hit))
                return;

            if (!string.Equals(hit.collider.tag, Tag.ColliderTrigger.ToString(), StringComparison.Ordinal))
                return;

            var physicsRaycastHitHelper = hit.collider.GetComponent<PhysicsRaycastHitHelper>();
            if (null == physicsRaycastHitHelper)
                return;

            physicsRaycastHitHelper.OnClick();
        }

        public Vector2 GetPosition()
        {
            if (1 != Input.touchCount)
                return Vector2.zero;
            return Input.GetTouch(0).position;
        }

        /// <summary>
        /// 是否按下中
        /// </summary>
        /// <returns></returns>
        public bool IsPress()
        {
            if (1 != Input.touchCount)
                return false;

            // Any phase except Canceled counts as pressed, including Ended on the release frame.
            return Input.GetTouch(0).phase != TouchPhase.Canceled;
        }

        /// <summary>
        /// 是否按下
        /// </summary>
        /// <returns></returns>
        public bool IsDown()
        {
            if (1 != Input.touchCount)
                return false;

            return Input.GetTouch(0).phase == TouchPhase.Began;
        }

        /// <summary>
        /// 是否抬起
        /// </summary>
        /// <returns></returns>
        public bool IsUp()
        {
            if (1 != Input.touchCount)
                return false;

            return Input.GetTouch(0).phase == TouchPhase.Ended;
        }

        /// <summary>
        /// 是否是一次点击
        /// </summary>
        /// <returns></returns>
        public bool IsClicked()
        {
            float currentRunTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds();
            // All four must hold: the finger lifted, the last click is older than
            // MinClickInterval, the touch lasted less than ClickSwipeTimeSensitivity, and it moved
            // less than ClickSwipeDistanceSensitivity in squared pixels, so a 3-by-4 pixel slip
            // counts as 25.
            return IsUp()
                    && currentRunTimeInSeconds - _lastClickTimeInSeconds > ManagerMediator.ConfigManager.ClientConfig.MinClickInterval
                    && (currentRunTimeInSeconds - _downStartTimeInSeconds < ManagerMediator.ConfigManager.ClientConfig.ClickSwipeTimeSensitivity)
                    && (ScreenPosition() - _lastDownPosition).sqrMagnitude < ManagerMediator.ConfigManager.ClientConfig.ClickSwipeDistanceSensitivity;
        }

        /// <summary>
        /// 缩放
        /// </summary>
        /// <returns></returns>
        public bool IsZoom()
        {
            return 2 == Input.touchCount;
        }

        /// <summary>
        /// 是否被拖动了
        /// </summary>
        /// <returns></returns>
        public bool IsDrag()
        {
            return IsPress()
                    && ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds() - _downStartTimeInSeconds >= ManagerMediator.ConfigManager.ClientConfig.ClickSwipeTimeSensitivity
                    && !IsZoom();
        }

        /// <summary>
        /// 是否被移动了
        /// </summary>
        /// <returns></returns>
        public bool IsMove()
        {
            // DeltaPosition is set by TickSwipe earlier in the same Update, so a held but still
            // finger is a drag without being a move.
            return IsDrag() && !VectorHelper.IsEqual(DeltaPosition, Vector2.zero);
        }

        public bool IsEscape()
        {
            return Input.GetKeyUp(KeyCode.Escape);
        }

        public Vector2 ScreenPosition()
        {
            if (Input.touchCount != 1)
                return Vector2.zero;
            return Input.GetTouch(0).position;
        }

        public Vector2 GUIPosition()
        {
            return UIUtils.ScreenToGUIPoint(ScreenPosition());
        }
    }
}
