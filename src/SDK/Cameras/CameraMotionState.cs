/*
 * Scripted camera motions that CameraMonoBehaviourHelper runs as a state machine. A caller builds
 * an event object, ChangeCameraMotionState hands it to Enter, and the helper's LateUpdate drives
 * Tick. The Attacter and BigEntrance states cast the event to their own type and split the move
 * into separate CameraMotionController channels (height, yaw around a subject, horizontal distance
 * and a 0-to-1 look-target blend), each timed by an entry in MoveTimes. Their Tick rebuilds the
 * camera pose from the current channel values; once all channels end, the state stops itself
 * through the helper, which fires the event's OnExit callback.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.SDK.Cameras
{
    /// <summary>
    /// Base event handed to Enter. CameraTransform resolves to ManagerMediator.SceneCamera's
    /// transform on every access, so the states move that camera. ExcuteCountPerFrame always
    /// returns 0 and is passed to the controller's Tick.
    /// </summary>
    public class ICameraMotionStateEvent
    {
        /// <summary>
        /// 摄像机变换瞬间调用此方法
        /// </summary>
        public Action OnExit { get; set; }

        /// <summary>
        /// 摄像机
        /// </summary>
        public Transform CameraTransform { get { return ManagerMediator.SceneCamera.transform; } }

        /// <summary>
        /// 每帧调用次数
        /// </summary>
        public int ExcuteCountPerFrame { get { return 0; } }
    }

    /// <summary>
    /// 摄像机的状态基类
    /// </summary>
    public abstract class AbsCameraMotionState
    {
        /// <summary>
        /// 父脚本
        /// </summary>
        protected readonly CameraMonoBehaviourHelper Context;

        /// <summary>
        /// 状态切换事件
        /// </summary>
        protected ICameraMotionStateEvent StateChangeEvent;

        /// <summary>
        /// 状态每帧调用
        /// </summary>
        /// <param name="deltaTime"></param>
        public abstract void Tick(float deltaTime);

        /// <summary>
        /// Context is the owning helper; states call its StopCameraMotionState to end themselves.
        /// </summary>
        protected AbsCameraMotionState(CameraMonoBehaviourHelper context)
        {
            Context = context;
        }

        /// <summary>
        /// 状态框架瞬间进入
        /// </summary>
        public void Enter(ICameraMotionStateEvent changeEvent)
        {
            // The event is stored before OnEnter, so overrides can read StateChangeEvent.
            StateChangeEvent = changeEvent;
            OnEnter();
        }

        /// <summary>
        /// 状态框架瞬间退出
        /// </summary>
        public virtual void OnExit()
        {
            // OnExit tolerates a missing event or callback; overrides need to call base to keep
            // the callback.
            if (null == StateChangeEvent)
            {
                return;
            }

            if (null == StateChangeEvent.OnExit)
            {
                return;
            }

            StateChangeEvent.OnExit();
        }

        /// <summary>
        /// 状态对应的子类进入
        /// </summary>
        protected virtual void OnEnter()
        {

        }

    }


    /// <summary>
    /// 情景状态
    /// </summary>
    public class AttacterTeXieStateEvent : ICameraMotionStateEvent
    {
        /// <summary>
        /// The point the camera looks at when the move starts; the look target blends from here to
        /// the attacker.
        /// </summary>
        public Vector3 CameraBornLookAtPoint;
        /// <summary>
        /// 进攻者
        /// </summary>
        public Transform AttackerTransform;

        /// <summary>
        /// Durations for channels 0 to 3 (height, yaw, distance, look blend); with fewer than four
        /// entries OnEnter throws IndexOutOfRangeException.
        /// </summary>
        public float[] MoveTimes;

        public float EndLookAtDistance;
    }
    /// <summary>
    /// 进攻者动画
    /// </summary>
    public class AttacterTeXieState : AbsCameraMotionState
    {
        private AttacterTeXieStateEvent ChangeEvent;

        /// <summary>
        /// Channels 0 to 3 are re-initialised on every OnEnter, because the state object is reused.
        /// </summary>
        private readonly CameraMotionController _motionController = new CameraMotionController();
        public AttacterTeXieState(CameraMonoBehaviourHelper context) : base(context)
        {
        }

        protected override void OnEnter()
        {
            // A null or mismatched event leaves ChangeEvent null and skips the setup.
            ChangeEvent = StateChangeEvent as AttacterTeXieStateEvent;
            if(null == ChangeEvent)
            {
                return;
            }

            #region =================移动过程=================
            // The end point is the attacker position plus forward × EndLookAtDistance. Its height
            // gives the final camera height and its horizontal distance the final orbit radius.
            // For example, an attacker at the origin facing +z with a distance of 10 gives
            // (0,0,10).
            Vector3 lookAtPoint = ChangeEvent.AttackerTransform.position + ChangeEvent.AttackerTransform.forward* ChangeEvent.EndLookAtDistance;

            _motionController.Init(MotionType.UniformRetarded, 0,
                ChangeEvent.CameraTransform.position.y,
                lookAtPoint.y,
                ChangeEvent.MoveTimes[0]);

             // Start yaw is the bearing from the attacker to the camera; end yaw is the attacker's
             // own yaw, so the camera ends on the attacker's forward side.
             float startAngls = Quaternion.LookRotation
                    (ChangeEvent.CameraTransform.position - ChangeEvent.AttackerTransform.position).eulerAngles.y;
             float endAngle = ChangeEvent.AttackerTransform.eulerAngles.y;
             endAngle = endAngle < 180 ? endAngle : endAngle - 360;
             // Wraps the end yaw to within 180° of the start so the turn takes the short way. With
             // start 350 and attacker yaw 10: Repeat(−160, 360) = 200, end = 350 + 200 − 180 =
             // 370, a 20° turn instead of −340°.
             endAngle = startAngls + Mathf.Repeat(endAngle - startAngls + 180f, 360f) - 180f;

            _motionController.Init(MotionType.UniformRetarded, 1,
                 startAngls,
                 endAngle,
                 ChangeEvent.MoveTimes[1]);

             // Distances are measured on the horizontal plane, with y zeroed, because height has
             // its own channel.
             Vector3 tempStart = ChangeEvent.CameraTransform.position - ChangeEvent.AttackerTransform.position;
             tempStart.y = 0;
             float currentDistance = tempStart.magnitude;


             Vector3 tempEnd = lookAtPoint - ChangeEvent.AttackerTransform.position;
             tempEnd.y = 0;
             float endDistance = tempEnd.magnitude;

            _motionController.Init(MotionType.UniformRetarded, 2,
                currentDistance,
                endDistance,
                ChangeEvent.MoveTimes[2]);

            // Channel 3 runs from 0 to 1 and drives the look-target lerp in Tick.
            _motionController.Init(MotionType.UniformRetarded, 3,
                0,
                1,
                ChangeEvent.MoveTimes[3]);
            #endregion
        }

        public override void Tick(float deltaTime)
        {
            // When every channel has ended, stopping through Context runs OnExit and clears the
            // current state, so Tick is not called again.
            if (_motionController.IsAllMoveEnd)
            {
                Context.StopCameraMotionState();
                return;
            }

            _motionController.Tick(deltaTime, ChangeEvent.ExcuteCountPerFrame);
            float yValue = _motionController.GetCurrentValue(0);
            float yAnglesValue = _motionController.GetCurrentValue(1);
            float distanceValue = _motionController.GetCurrentValue(2);
            float lerpValue = _motionController.GetCurrentValue(3);
            Vector3 tempEulerAngle = new Vector3(0, yAnglesValue, 0);
            // Orbit offset: Quaternion.Euler(0,yaw,0)·forward = (sin yaw, 0, cos yaw). Yaw 90 and
            // distance 5 around the origin give x=5, z=0; y is then replaced by channel 0.
            Vector3 targetPosition = ChangeEvent.AttackerTransform.position + Quaternion.Euler(tempEulerAngle) * Vector3.forward * distanceValue;
            ChangeEvent.CameraTransform.position = new Vector3() { x = targetPosition.x, y = yValue, z = targetPosition.z };

            // The look target slides from CameraBornLookAtPoint to the attacker as channel 3 goes
            // from 0 to 1.
            Vector3 lookAtTarget = Vector3.Lerp(ChangeEvent.CameraBornLookAtPoint, ChangeEvent.AttackerTransform.position, lerpValue);
            ChangeEvent.CameraTransform.LookAt(lookAtTarget);
        }


    }

    /// <summary>
    /// BIG ENTRANCE
    /// </summary>
    public class BigEntranceStateEvent : ICameraMotionStateEvent
    {
        public Vector3 CameraBornLookAtPoint = Vector3.zero;
        /// <summary>
        /// 进攻者
        /// </summary>
        public Transform AttackerTransform;

        public float[] MoveTimes;
    }
    /// <summary>
    /// BIG ENTRANCE
    /// </summary>
    public class BigEntranceState : AbsCameraMotionState
    {
        private BigEntranceStateEvent ChangeEvent;

        private readonly CameraMotionController _motionController = new CameraMotionController();

        /// <summary>
        /// Default camera pose from DynamicSceneManager, captured in OnEnter; it supplies the angle
        /// caps in Tick and is passed the camera transform at the end.
        /// </summary>
        private TransformHelper.TransformData _cameraDefaultData;
        public BigEntranceState(CameraMonoBehaviourHelper context) : base(context)
        {
         
        }

        protected override void OnEnter()
        {
            ChangeEvent = StateChangeEvent as BigEntranceStateEvent;
            if (null == ChangeEvent)
            {
                return;
            }

            _cameraDefaultData= ManagerMediator.DynamicSceneManager.GetCameraDefaultData();
            #region =================移动过程=================
            Vector3 endPosition = ManagerMediator.DynamicSceneManager.GetCameraDefaultData().Position;

            _motionController.Init(MotionType.UniformRetarded, 0,
                ChangeEvent.CameraTransform.position.y,
                endPosition.y,
                ChangeEvent.MoveTimes[0]);

            float startAngls = Quaternion.LookRotation
                   (ChangeEvent.CameraTransform.position - ChangeEvent.AttackerTransform.position).eulerAngles.y;
             // The start yaw is mapped into (−180,180] and the end yaw is then wrapped near it.
             // For example, start 300 becomes −60; with end 30, Repeat(270, 360) = 270, end = −60
             // + 270 − 180 = 30, a 90° turn.
             startAngls = startAngls < 180 ? startAngls : startAngls - 360;
            // End yaw is the bearing from the attacker to the default camera position, so the
            // orbit finishes at that position's bearing and distance.
            float endAngle = Quaternion.LookRotation
                    (endPosition - ChangeEvent.AttackerTransform.position).eulerAngles.y;
            endAngle = startAngls + Mathf.Repeat(endAngle - startAngls + 180f, 360f) - 180f;
            _motionController.Init(MotionType.UniformRetarded, 1,
                 startAngls,
                 endAngle,
                 ChangeEvent.MoveTimes[1]);

            Vector3 tempStart = ChangeEvent.CameraTransform.position - ChangeEvent.AttackerTransform.position;
            tempStart.y = 0;

            Vector3 tempEnd = endPosition - ChangeEvent.AttackerTransform.position;
            tempEnd.y = 0;


            float currentDistance = tempStart.magnitude;
            float endDistance = tempEnd.magnitude;

            _motionController.Init(MotionType.UniformRetarded, 2,
                currentDistance,
                endDistance,
                ChangeEvent.MoveTimes[2]);

            _motionController.Init(MotionType.UniformRetarded, 3,
                0,
                1,
                ChangeEvent.MoveTimes[3]);
            #endregion
        }

        public override void Tick(float deltaTime)
        {
            // On finish, the camera transform is passed to the default data's Load before the
            // state stops.
            if (_motionController.IsAllMoveEnd)
            {
                _cameraDefaultData.Load(ChangeEvent.CameraTransform);
                Context.StopCameraMotionState();
                return;
            }

            _motionController.Tick(Time.deltaTime, ChangeEvent.ExcuteCountPerFrame);
            float yValue = _motionController.GetCurrentValue(0);
            float yAnglesValue = _motionController.GetCurrentValue(1);
            float distanceValue = _motionController.GetCurrentValue(2);
            float lerpValue = _motionController.GetCurrentValue(3);
            Vector3 tempEulerAngle = new Vector3(0, yAnglesValue, 0);
            Vector3 targetPosition = ChangeEvent.AttackerTransform.position + Quaternion.Euler(tempEulerAngle) * Vector3.forward * distanceValue;
            ChangeEvent.CameraTransform.position = new Vector3() { x = targetPosition.x, y = yValue, z = targetPosition.z };

            // Opposite of the attacker state: the look target moves from the attacker toward
            // CameraBornLookAtPoint, which defaults to the world origin.
            Vector3 lookAtTarget = Vector3.Lerp(ChangeEvent.AttackerTransform.position, ChangeEvent.CameraBornLookAtPoint, lerpValue);
            Vector3 lookEulerAngles =TransformHelper.GetLookAtEuler(ChangeEvent.CameraTransform, lookAtTarget);

            // Pitch and yaw from GetLookAtEuler are capped from above by the default rotation's x
            // and y, and lower values pass unchanged; the result is written as local euler angles.
            if(lookEulerAngles.x> _cameraDefaultData.Rotation.x)
            {
                lookEulerAngles.x = _cameraDefaultData.Rotation.x;
            }

            if (lookEulerAngles.y > _cameraDefaultData.Rotation.y)
            {
                lookEulerAngles.y = _cameraDefaultData.Rotation.y;
            }
            ChangeEvent.CameraTransform.localEulerAngles = lookEulerAngles;
        }


    }

    /// <summary>
    /// 子弹飞行
    /// </summary>
    public class BulletFlyStateEvent : ICameraMotionStateEvent
    {
        public Transform BulletTransform;
        public Vector3 HitPoint;
        public float FlyDistance;
    }
    /// <summary>
    /// 子弹飞行
    /// </summary>
    public class BulletFlyState : AbsCameraMotionState
    {
        private BulletFlyStateEvent ChangeEvent;

        public BulletFlyState(CameraMonoBehaviourHelper context) : base(context)
        {
        }

        protected override void OnEnter()
        {
            ChangeEvent = StateChangeEvent as BulletFlyStateEvent;
        }

        /// <summary>
        /// Tick does no per-frame work, so this state stays current until StopCameraMotionState or
        /// another ChangeCameraMotionState replaces it.
        /// </summary>
        public override void Tick(float deltaTime)
        {
         
        }


    }
    /// <summary>
    /// 侧击状态
    /// </summary>
    public class DefenderTeXieStateEvent : ICameraMotionStateEvent
    {
        /// <summary>
        /// 摄像机出生时注视的对象
        /// </summary>
        public Vector3 CameraBornLookAtPoint;
        /// <summary>
        /// 攻击的对象
        /// </summary>
        public Transform AttackTargetTransform;
        /// <summary>
        /// 0,1,2,3的移动时间
        /// </summary>
        public float[] MoveTimes;

        public float CameraFieldOfViewChangeTime;

    }
    /// <summary>
    /// 侧击动画
    /// </summary>
    public class DefenderTeXieState : AbsCameraMotionState
    {
        private DefenderTeXieStateEvent ChangeEvent;

        private TransformHelper.TransformData _cameraDefaultData;
        private readonly CameraMotionController _motionController = new CameraMotionController();

        public DefenderTeXieState(CameraMonoBehaviourHelper context) : base(context)
        {
        }

        protected override void OnEnter()
        {
         
        }

        public override void Tick(float deltaTime)
        {
            if (_motionController.IsAllMoveEnd)
            {
                // On finish, the camera transform is passed to the default data's Load, then the
                // state stops through Context.
                _cameraDefaultData.Load(ChangeEvent.CameraTransform);
                Context.StopCameraMotionState();
                return;
            }

            _motionController.Tick(deltaTime, ChangeEvent.ExcuteCountPerFrame);
            float yValue = _motionController.GetCurrentValue(0);
            float yAnglesValue = _motionController.GetCurrentValue(1);
            float distanceValue = _motionController.GetCurrentValue(2);
            float lerpValue = _motionController.GetCurrentValue(3);
            // Channel 4 holds the field of view, which is written to ManagerMediator.SceneCamera
            // on every frame.
            float fieldOfViewValue = _motionController.GetCurrentValue(4);

            ManagerMediator.SceneCamera.fieldOfView = fieldOfViewValue;
            //计算摄像机位置
            Vector3 tempEulerAngle = new Vector3(0, yAnglesValue, 0);
            // Same orbit formula as the attacker state, centred on AttackTargetTransform, with the
            // height replaced by channel 0.
            Vector3 targetPosition = ChangeEvent.AttackTargetTransform.position +
                Quaternion.Euler(tempEulerAngle) * Vector3.forward * distanceValue;
            ChangeEvent.CameraTransform.position = new Vector3() { x = targetPosition.x, y = yValue, z = targetPosition.z };

            //计算注视方向
            Vector3 lookAtTarget = Vector3.Lerp(ChangeEvent.AttackTargetTransform.position, ChangeEvent.CameraBornLookAtPoint, lerpValue);
            // The look target blends from the attack target toward CameraBornLookAtPoint as
            // channel 3 rises.
            ChangeEvent.CameraTransform.LookAt(lookAtTarget);
        }

    }
}
