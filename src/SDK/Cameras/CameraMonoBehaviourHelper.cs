/*
 * Drives one scene camera through several control modes: an auto-follow prefab, a prefab animation
 * the camera is reparented into, a spline walk, and a table of scripted motion states, plus a
 * timed shake and a look-at helper. The entry points NewAutoCamera, PlayCameraAnimator, CameraMove
 * and ChangeCameraMotionState each call StopAllCamera first, so starting one of these modes tears
 * down whichever was running. LateUpdate ticks the auto camera's return countdown and then the
 * active motion state on every frame. Further methods switch rendering between this camera, the
 * Terrain_Camera/Tank_Camera pair and the KaiChang_Camera animator, and point the battle canvas at
 * whichever camera renders.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Curvy;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.SDK.Cameras
{
    /// <summary>
    /// 摄像机帮助类
    /// </summary>
    public class CameraMonoBehaviourHelper : MonoBehaviour
    {
        /// <summary>
        /// 摄像机移动统一状态枚举
        /// </summary>
        public enum MoveStateType
        {
            /// <summary>
            /// None is stored as a null entry in the motion-state table, so selecting it leaves no
            /// state ticking.
            /// </summary>
            None = 0,
            Attacter = 1,
            Defender = 2,
            BigEntrance,
            BulletFly,
        }

        /// <summary>
        /// Camera component on this same GameObject; it is switched off while the
        /// Terrain_Camera/Tank_Camera pair or the KaiChang_Camera renders instead.
        /// </summary>
        private Camera SceneCamera; // 自身摄像机组件
        /// <summary>
        /// Child objects looked up by name once in Awake and toggled by the SetXxxCamera methods
        /// below.
        /// </summary>
        private GameObject TerrainCamera;
        private GameObject TankCamera;
        private Animator KaiChangCamera;

        #region 自动摄像机相关
        /// <summary>
        /// Set only after the auto-camera prefab has loaded and turned out to contain an
        /// AutoCamera; cleared again by DeleteAutoCamera.
        /// </summary>
        private AutoCamera _autoCamera; // 自动摄像机组件
        private RInstancePrefabLoader _autoCameraLoader; // 自动摄像机载入器
        /// <summary>
        /// Latch that lets the countdown in TickAutoCamera call StartToBack at most once for each
        /// NewAutoCamera call.
        /// </summary>
        private bool _isStartToBack = false; // 是否已经开始返回
        private bool _isBackToOriginalPosition = false; // 是否返回本来的位置
        /// <summary>
        /// Seconds left before the return starts; TickAutoCamera lowers it by Time.deltaTime while
        /// a return is pending, so a value of 0 fires on the first tick.
        /// </summary>
        private float _backTimeInSeconds; // 返回的时间 
        #endregion

        #region 摄像机动画相关
        private Animator _cameraAnimator; // 摄像机动画组件
        /// <summary>
        /// Parent the camera had before PlayCameraAnimator moved it into the animation prefab;
        /// StopPlayCameraAnimator restores it.
        /// </summary>
        private Transform _originalParent; // 摄像机原始父级
        private RInstancePrefabLoader _cameraAnimatorLoader; // 摄像机动画载入器
        #endregion

        #region 摄像机曲线移动相关
        /// <summary>
        /// Walker that moves this camera along a spline; it is nulled after each move ends, so
        /// CameraEndMove looks the component up again next time.
        /// </summary>
        private SplineWalker _splineWalker;
        #endregion

        #region 摄像机统一进入状态
        /// <summary>
        /// Built once in Awake with one instance per MoveStateType; the state objects are reused,
        /// so each Enter overwrites the event from the previous run.
        /// </summary>
        private Dictionary<MoveStateType, AbsCameraMotionState> _motionStates;
        private AbsCameraMotionState _currentState;
        /// <summary>
        /// Shake helper on this object; it is only present between PlayCameraShake and
        /// StopPlayCameraShake.
        /// </summary>
        private TransformShakeHelper _cameraShakeComponent;
        private RInstancePrefabLoader _cameraShakePrefabLoader;
        #endregion

        // Use this for initialization
        void Awake()
        {
            //初始化状态机
            InitCameraMotion();
            // Awake requires children named exactly Terrain_Camera, Tank_Camera and
            // KaiChang_Camera, the last one with an Animator; if one is missing, transform.Find
            // returns null and the access that follows throws.
            TerrainCamera = transform.Find("Terrain_Camera").gameObject;
            TankCamera = transform.Find("Tank_Camera").gameObject;
            KaiChangCamera = transform.Find("KaiChang_Camera").GetComponent<Animator>();
            SceneCamera = gameObject.GetComponent<Camera>();

            Camera TerrainCameraCamera = TerrainCamera.GetComponent<Camera>();
            Camera TankCameraCamera = TankCamera.GetComponent<Camera>();
            // Both sub-cameras take the viewport rect from ManagerMediator.ScreenDevice, so
            // together they cover the same screen area.
            TerrainCameraCamera.rect = ManagerMediator.ScreenDevice.CameraRect;
            TankCameraCamera.rect = ManagerMediator.ScreenDevice.CameraRect;
            // Starts with the pair and the KaiChang camera hidden; the enabled state of this
            // object's own Camera is left as it was.
            TerrainCamera.SetActiveSilent(false);
            TankCamera.SetActiveSilent(false);
            CloseKaiChangCamera();
        }

        /// <summary>
        /// The auto-camera return is ticked before the motion state. LateUpdate runs after every
        /// Update, so the poses set here are the last ones written in each frame.
        /// </summary>
        void LateUpdate()
        {
            // 自动摄像机返回
            TickAutoCamera();

            // 摄像机统一移动状态
            TickCameraMotionState();
        }

        /// <summary>
        /// Stops the auto camera, the prefab animation, the spline move, the motion state and the
        /// KaiChang camera. Each callee returns early when its mode is idle, so with nothing
        /// running the only effect is the removal of any MotionBlurEffects. The shake and the
        /// look-at are not stopped here.
        /// </summary>
        private void StopAllCamera()
        {
            DeleteAutoCamera();
            StopPlayCameraAnimator();
            CameraEndMove();
            StopCameraMotionState();
            CloseKaiChangCamera();
        }

        /// <summary>
        /// Disables this Camera component and both sub-cameras, then activates the KaiChang object.
        /// Its Animator is enabled separately by KaiChangCameraPlay. Finally it calls the Reset
        /// extension on this transform.
        /// </summary>
        public void SetKaiChangCamera()
        {
            SceneCamera.enabled = false;
            TerrainCamera.SetActiveSilent(false);
            TankCamera.SetActiveSilent(false);
            KaiChangCamera.gameObject.SetActiveSilent(true);
            transform.Reset();
        }

        public void KaiChangCameraPlay()
        {
            KaiChangCamera.gameObject.SetActiveSilent(true);
            KaiChangCamera.enabled = true;
        }

        public void CloseKaiChangCamera()
        {
            if(!KaiChangCamera.gameObject.activeSelf)
            {
                return;
            }
            
            // The camera_kaichang clip is passed to AnimatorUtils.SetAnimationFirstFarme while the
            // object is still active, because the Animator goes inactive right after.
            AnimatorUtils.SetAnimationFirstFarme(KaiChangCamera, "camera_kaichang");
            KaiChangCamera.gameObject.SetActiveSilent(false);
        }
        /// <summary>
        /// Re-enables this Camera and hides the pair. It then makes ManagerMediator.SceneCamera the
        /// battle canvas's world camera and detaches that camera's transform from its parent.
        /// </summary>
        public void SetSingleCamcar()
        {
            SceneCamera.enabled = true;
            TerrainCamera.SetActiveSilent(false);
            TankCamera.SetActiveSilent(false);
            Singleton<UIModel>.Instance.BattleCanvas.worldCamera = ManagerMediator.SceneCamera;
            Singleton<UIModel>.Instance.BattleCanvas.worldCamera.transform.parent = null;
            CloseKaiChangCamera();
        }

        /// <summary>
        /// Both sub-cameras render and this Camera is disabled, so the canvas uses the terrain
        /// camera. SetSingleTerrainCamera does the same except that it leaves Tank_Camera hidden.
        /// </summary>
        public void SetDoubleCamcar()
        {
            TerrainCamera.SetActiveSilent(true);
            TankCamera.SetActiveSilent(true);
            transform.GetComponent<Camera>().enabled = false;
            Singleton<UIModel>.Instance.BattleCanvas.worldCamera = TerrainCamera.GetComponent<Camera>();
            CloseKaiChangCamera();
        }

        public void SetSingleTerrainCamera()
        {
            TerrainCamera.SetActiveSilent(true);
            TankCamera.SetActiveSilent(false);
            transform.GetComponent<Camera>().enabled = false;
            Singleton<UIModel>.Instance.BattleCanvas.worldCamera = TerrainCamera.GetComponent<Camera>();
            CloseKaiChangCamera();
        }

        #region ============================ 自动摄像机相关 ============================
        /// <summary>
        /// 创建自动摄像机并替换主摄像机
        /// </summary>
        /// <param name="selectedAutoCameraResourcePath">自动摄像机预制体资源路径</param>
        /// <param name="target">跟随目标</param>
        /// <param name="lookAtTransform">正方向注视的目标</param>
        /// <param name="isFollowTargetImmediately">是否立即跟随目标</param>
        /// <param name="moveTimeInSeconds">移动时间(设为-1表示:不使用减速移动方式;设为0,表示移动一次).默认为0</param>
        /// <param name="isMoveUniform">是否匀速运动.默认为true</param>
        /// <param name="followTimeInSeconds">跟踪总时间.表示如果设为大于等于0,表示跟踪一次.但实际跟随时间还要减去移动时间.默认为-1</param>
        /// <param name="isBackToOriginalPosition">是否还原为开始跟随时的一刻.默认为false</param>
        /// <param name="backTimeInSeconds">立刻返回的时间.</param>
        public void NewAutoCamera(string selectedAutoCameraResourcePath, Transform target,
            Transform lookAtTransform, bool isFollowTargetImmediately,
            float moveTimeInSeconds = 0,
            bool isMoveUniform = true,
            float followTimeInSeconds = -1f,
            bool isBackToOriginalPosition = false, float backTimeInSeconds = 0f, bool isCloneCamera = false)
        {
            // Other modes are cleared before anything else, so even a call that is rejected for a
            // null target stops whatever was running.
            StopAllCamera();
            _isStartToBack = false;
            // TickAutoCamera starts counting from these values at once, before the prefab callback
            // runs. If the count reaches zero while _autoCamera is still null, the latch is set
            // and StartToBack is not called.
            _isBackToOriginalPosition = isBackToOriginalPosition;
            _backTimeInSeconds = backTimeInSeconds;

            if (null == target)
            {
                LogManager.LogError("Invalid auto camera target");
                return;
            }

            _autoCameraLoader = RInstancePrefabLoader.Load(selectedAutoCameraResourcePath, true, null, (ok, obj) =>
            {
                // Rejects a failed load, a null object and a result that is not a GameObject.
                if (!ok || null == obj || !(obj is GameObject))
                {
                    LogManager.LogError("Can't instantiate auto camera ", selectedAutoCameraResourcePath);
                    return;
                }

                // The AutoCamera may sit on any descendant of the prefab; if there is none, the
                // loaded instance is released.
                _autoCamera = (obj as GameObject).GetComponentInChildren<AutoCamera>();
                if (null == _autoCamera)
                {
                    AbstractResourceLoader.Release<RInstancePrefabLoader>(ref _autoCameraLoader);
                    LogManager.LogError("Can't get auto camera component from ", selectedAutoCameraResourcePath);
                    return;
                }

                Camera camera = null;
                // Clone path: the current SDK scene camera is kept in
                // ManagerMediator.SceneCameraTemp and deactivated. A copy of this whole
                // GameObject, including this helper, becomes UnitySDKManager.Instance.SceneCamera,
                // and the auto camera drives that copy instead of this one.
                if (isCloneCamera)
                {
                    ManagerMediator.SceneCameraTemp = UnitySDKManager.Instance.SceneCamera;
                    ManagerMediator.SceneCameraTemp.gameObject.SetActiveSilent(false);
                    UnitySDKManager.Instance.SceneCamera = GameObject.Instantiate(gameObject).GetComponent<Camera>();
                    camera = UnitySDKManager.Instance.SceneCamera;
                }
                else
                {
                    camera = GetComponent<Camera>();
                }

                // The follow parameters are passed through unchanged. The back-to-original
                // settings stay in this helper and take effect through TickAutoCamera and
                // DeleteAutoCamera.
                _autoCamera.ReplaceCamera(camera,
                    target, lookAtTransform,
                    isFollowTargetImmediately,
                    moveTimeInSeconds,
                    isMoveUniform,
                    followTimeInSeconds);

                Animator animator = _autoCamera.GetComponentInChildren<Animator>();
                if (null != animator)
                {
                    // Rebinds the prefab's animator after the camera swap, so it animates the
                    // hierarchy as it now stands.
                    animator.Rebind();
                }
            }, false);
        }

        /// <summary>
        /// 删除自动摄像机
        /// </summary>
        public void DeleteAutoCamera()
        {
            // Motion blur is removed first, whether or not an auto camera exists, because
            // PlayCameraAnimator may have copied one onto this object.
            MotionBlurEffects mb = GetComponent<MotionBlurEffects>();
            if (null != mb)
            {
                DestroyImmediate(mb);
            }

            if (null == _autoCamera)
            {
                return;
            }

            // The camera is reset to its original pose only when isBackToOriginalPosition was
            // requested in NewAutoCamera.
            if (_isBackToOriginalPosition)
            {
                _autoCamera.ResetCameraToOriginal();
            }
            _autoCamera = null;

            transform.SetParentSilent(null);
            AbstractResourceLoader.Release<RInstancePrefabLoader>(ref _autoCameraLoader);
        }

        /// <summary>
        /// Entry point for callers that hold only a Camera; it does nothing when the camera is null
        /// or has no helper.
        /// </summary>
        public static void DeleteAutoCamera(Camera camera)
        {
            if (null == camera)
            {
                return;
            }


            CameraMonoBehaviourHelper monoBehaviourHelper = camera.GetComponent<CameraMonoBehaviourHelper>();
            if (null == monoBehaviourHelper)
            {
                return;
            }

            monoBehaviourHelper.DeleteAutoCamera();
        }

        /// <summary>
        /// 返回
        /// </summary>
        private void TickAutoCamera()
        {
            // The countdown runs only while a return is pending and has not started. For example,
            // 0.5 s at 60 fps triggers on about the 30th frame, after which nothing happens until
            // the next NewAutoCamera resets the latch.
            if (!_isStartToBack)
            {
                if (_isBackToOriginalPosition)
                {
                    _backTimeInSeconds -= Time.deltaTime;
                    if (_backTimeInSeconds <= 0f)
                    {
                        _isStartToBack = true;
                        if (null != _autoCamera)
                        {
                            _autoCamera.StartToBack();
                        }
                    }
                }
            }

            
        }
        #endregion

        #region ============================ 摄像机注视 ============================
        /// <summary>
        /// 摄像机开始注视某物体
        /// </summary>
        public void CameraStartToLookAt(Transform lookAtTarget)
        {
            // Look-at lives in a separate CameraLookAt component; StopAllCamera leaves it alone
            // and only CameraStopLookAt removes it.
            CameraLookAt cameraLookAtMono = gameObject.TouchComponent<CameraLookAt>();
            cameraLookAtMono.SetTarget(lookAtTarget);
        }

        /// <summary>
        /// 摄像机停止注视
        /// </summary>
        public void CameraStopLookAt()
        {
            gameObject.RemoveComponent<CameraLookAt>();
        }

        #endregion

        #region ============================ 摄像机动画 ============================
        /// <summary>
        /// 播放摄像机预制体动画
        /// </summary>
        /// <param name="cameraAnimatorResourcePath">动画预制体路径</param>
        /// <param name="animatorTime">播放动画的的时间.播放动画会瞬间让摄像机的行为</param>
        public void PlayCameraAnimator(string cameraAnimatorResourcePath, float animatorTime)
        {
            StopAllCamera();
            // The prefab is spawned at the camera's current position and rotation, so the
            // animation begins from the current view.
            _cameraAnimatorLoader = RInstancePrefabLoader.Load(cameraAnimatorResourcePath,
                true, null, transform.position, transform.rotation, (ok, obj) =>
                 {
                     if (!ok || null == obj || !(obj is GameObject))
                     {
                         AbstractResourceLoader.Release<RInstancePrefabLoader>(ref _cameraAnimatorLoader);
                         LogManager.LogError("找不到动画", cameraAnimatorResourcePath);
                         return;
                     }

                     _originalParent = transform.parent;
                     // If the prefab has its own camera, this camera takes that camera's place in
                     // the hierarchy and copies its motion blur settings. The prefab camera is
                     // then destroyed immediately, so only this camera renders the animation.
                     Camera animatorCamera = (obj as GameObject).GetComponentInChildren<Camera>();
                     if (null != animatorCamera)
                     {
                         transform.SetParentSilent(animatorCamera.transform.parent);
                         MotionBlurEffects motionBlurEffects = animatorCamera.gameObject.GetComponent<MotionBlurEffects>();
                         if (null != motionBlurEffects)
                         {
                             gameObject.AddComponent<MotionBlurEffects>().Copy(motionBlurEffects);
                         }
                         DestroyImmediate(animatorCamera.gameObject);
                     }
                     else
                     {
                         // Without a prefab camera, this camera hangs directly under the prefab
                         // root.
                         transform.SetParentSilent((obj as GameObject).transform);
                     }

                     _cameraAnimator = (obj as GameObject).GetComponentInChildren<Animator>();
                     if (null == _cameraAnimator)
                     {
                         AbstractResourceLoader.Release<RInstancePrefabLoader>(ref _cameraAnimatorLoader);
                         LogManager.LogError("Not found Animator");
                         return;
                     }

                     _cameraAnimator.Rebind();
                     // Invoke matches the method by its name string, so renaming
                     // StopPlayCameraAnimator breaks the timed stop; animatorTime is in seconds.
                     Invoke("StopPlayCameraAnimator", animatorTime);
                 }, false);

        }

        /// <summary>
        /// 停止播放摄像机动画
        /// </summary>
        private void StopPlayCameraAnimator()
        {
            // There is nothing to stop unless a successful PlayCameraAnimator set both the
            // animator and the loader.
            if (null == _cameraAnimator || null == _cameraAnimatorLoader)
            {
                return;
            }

            // Cancels the pending timed call when the animation is stopped early, so an old timer
            // cannot stop a later animation.
            CancelInvoke("StopPlayCameraAnimator");
            // Update(0) evaluates the animator once without advancing time, before the camera
            // returns to its original parent.
            _cameraAnimator.Update(0);
            transform.SetParentSilent(_originalParent);
            _cameraAnimatorLoader.Release();
        }
        #endregion

        #region ============================ 摄像机曲线移动 ============================
        /// <summary>
        /// 开始摄像机曲线移动
        /// </summary>
        /// <param name="wayCurvySpline">摄像机移动时的路径点</param>
        /// <param name="moveSpeedType">移动速度类型</param>
        /// <param name="aimedTargetTransform">最终注视的对象</param>
        /// <param name="isRefreshToAimedTarget">是否刷新到注视对象上(注视对象不会移动但可能注视对象的位置被改变了)</param>
        /// <param name="offset">偏移量</param>
        public void CameraMove(CurvySpline wayCurvySpline, bool isUniform, MoveSpeedType moveSpeedType,
            float moveSpeedParam,
            CurvyInterpolation curvyInterpolation = CurvyInterpolation.TCB,
            bool isRefreshToAimedTarget = false,
            Vector3 aimedTargetPosition = default(Vector3),
            Transform aimedTargetTransform = null,
            Vector3 offset = default(Vector3), Action endAction = null)
        {
            StopAllCamera();
            if (null == wayCurvySpline)
            {
                return;
            }
            // The spline is reparented under ActorObjectManager.RootTransform and given the
            // camera's local position, which also becomes its SourcePosition, so the path starts
            // where the camera is.
            wayCurvySpline.transform.parent = ManagerMediator.ActorObjectManager.RootTransform;
            wayCurvySpline.transform.localPosition = transform.localPosition;
            wayCurvySpline.Interpolation = curvyInterpolation;
            wayCurvySpline.SourcePosition = transform.localPosition;
            wayCurvySpline.DestPosition = aimedTargetPosition;
            wayCurvySpline.DestTransform = aimedTargetTransform;
            wayCurvySpline.DestOffset = offset;
            if (isRefreshToAimedTarget)
            {
                wayCurvySpline.RefreshToAimedTarget();
            }

            CameraStartMove(wayCurvySpline, isUniform, moveSpeedType, moveSpeedParam, endAction);
        }

        /// <summary>
        /// 结束摄像机移动
        /// </summary>
        /// <param name="isDestroySpline">是否销毁Spline(销毁这个物体会带着Spline组件也删除)</param>
        public void CameraEndMove(bool isDestroySpline = true, Action endAction = null)
        {
            // The callback runs before any teardown and even when no walker exists.
            if (null != endAction)
            {
                endAction();
            }

            // Falls back to a component lookup when the cache is empty.
            _splineWalker = _splineWalker ?? transform.GetComponent<SplineWalker>();
            if (null == _splineWalker)
            {
                return;
            }

            // The walker is disabled rather than removed; CameraStartMove re-enables the same
            // component.
            _splineWalker.enabled = false;

            if (null == _splineWalker.Spline)
            {
                return;
            }

            // The spline is detached from the actor root first, so it is not left there when
            // isDestroySpline is false.
            _splineWalker.Spline.transform.parent = null;
            if (isDestroySpline)
            {
                GameObjectHelper.Destroy(_splineWalker.Spline.gameObject);
            }
            _splineWalker.Spline = null;
            _splineWalker = null;
        }

        /// <summary>
        /// 开始摄像机移动
        /// </summary>
        private void CameraStartMove(CurvySpline wayCurvySpline, bool isUniform,
            MoveSpeedType moveSpeedType, float moveSpeedParam, Action endAction = null)
        {
            if (null == wayCurvySpline)
            {
                return;
            }

            _splineWalker = gameObject.TouchComponent<SplineWalker>();
            if (null == _splineWalker)
            {
                return;
            }

            _splineWalker.enabled = true;
            _splineWalker.SetOrientation = false;
            _splineWalker.Spline = wayCurvySpline;
            _splineWalker.MoveUniform = isUniform;
            _splineWalker.MoveSpeedType = moveSpeedType;
            // Only Uniform and FixedTime take moveSpeedParam; any other MoveSpeedType leaves Speed
            // and WalkTime as they were.
            switch (moveSpeedType)
            {
                case MoveSpeedType.Uniform:
                    _splineWalker.Speed = moveSpeedParam;
                    break;
                case MoveSpeedType.FixedTime:
                    _splineWalker.WalkTime = moveSpeedParam;
                    break;
            }
            // When the walk finishes, CameraEndMove runs the caller's endAction, then disables the
            // walker and destroys the spline.
            _splineWalker.EndAction = delegate ()
            {
                CameraEndMove(true, endAction);
            };
            // ReCalcSpeed is called only after Spline, MoveSpeedType and Speed or WalkTime are
            // set, and Reset comes last.
            _splineWalker.ReCalcSpeed();
            _splineWalker.Reset();
        }

        #endregion

        #region ============================ 摄像机统一进入状态 ============================
        private void InitCameraMotion()
        {
            // Every MoveStateType gets an entry, so the indexer in ChangeCameraMotionState finds
            // each defined value.
            _motionStates = new Dictionary<MoveStateType, AbsCameraMotionState>();
            _motionStates.Add(MoveStateType.None, null);
            _motionStates.Add(MoveStateType.BigEntrance, new BigEntranceState(this));
            _motionStates.Add(MoveStateType.Attacter, new AttacterTeXieState(this));
            _motionStates.Add(MoveStateType.BulletFly, new BulletFlyState(this));
            _motionStates.Add(MoveStateType.Defender, new DefenderTeXieState(this));
        }

        public void ChangeCameraMotionState(MoveStateType stateType, ICameraMotionStateEvent changeEvent = null)
        {
            // StopAllCamera already exits and clears the current state through
            // StopCameraMotionState, so the check below finds null and OnExit runs only once.
            StopAllCamera();
            if (_currentState != null)
            {
                _currentState.OnExit();
            }

            // An undefined enum value throws KeyNotFoundException, while None yields null and
            // leaves no state ticking.
            _currentState = _motionStates[stateType];
            if (_currentState != null)
            {
                // The event's concrete type has to match the state, for example
                // AttacterTeXieStateEvent for Attacter; otherwise OnEnter skips its setup.
                _currentState.Enter(changeEvent);
            }
        }

        /// <summary>
        /// Public so that states can end themselves from Tick; OnExit fires the event's OnExit
        /// callback.
        /// </summary>
        public void StopCameraMotionState()
        {
            if (_currentState != null)
            {
                _currentState.OnExit();
            }

            _currentState = null;
        }

        private void TickCameraMotionState()
        {
            if (_currentState == null)
            {
                return;
            }

            _currentState.Tick(Time.deltaTime);
        }


        #endregion

        #region ============================ Camera Shake ============================
        public void PlayCameraShake(string cameraShakeResourcePath,float shakeTime)
        {
            // Any running shake is stopped first, so a shakeTime of 0 or less only cancels the
            // current shake.
            StopPlayCameraShake();
            if (shakeTime <= 0)
            {
                return;
            }

            // The helper starts at once; the parameters from the prefab are copied into it through
            // Load when the loader callback runs.
            _cameraShakeComponent = gameObject.TouchComponent<TransformShakeHelper>();
            _cameraShakePrefabLoader = TransformHelper.LoadComponentFromPrefab<TransformShakeHelper>(cameraShakeResourcePath, (shakeComponent) =>
            {
                _cameraShakeComponent.Load(shakeComponent);
            });

            _cameraShakeComponent.Start();
            // The name-based Invoke ends the shake after shakeTime seconds; an earlier
            // StopPlayCameraShake cancels it.
            Invoke("StopPlayCameraShake", shakeTime);
        }

        private void StopPlayCameraShake()
        {
            // Acts only on a helper that is shaking; otherwise the component, the timer and the
            // loaded prefab stay as they are.
            if (null == _cameraShakeComponent || !_cameraShakeComponent.IsShake)
            {
                return;
            }

            _cameraShakeComponent.Stop();
            gameObject.RemoveComponent<TransformShakeHelper>();

            CancelInvoke("StopPlayCameraShake");

            // Destroys the instance that was loaded from cameraShakeResourcePath.
            GameObjectHelper.Destroy(_cameraShakePrefabLoader.InstanceAsset.gameObject);
        }
        #endregion
    }
}
