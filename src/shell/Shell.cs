/*
 * Boots the game from one persistent root object. Awake sets the frame rate, and InitAsync seeds
 * Random, registers data, sets up the screen and UI managers and hooks their ticks into
 * UpdateEvent. InitNext then downloads resources, removes old ones and builds the game root. The
 * object relays frame, physics, late-frame and destroy callbacks to subscribers as events, and
 * turns pause and focus callbacks into alternating active and inactive events. It stays alive
 * until ContextEntranceUtils.CanShellDestory turns true, then fills the progress bar and destroys
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

// 负责单机项目的启动
namespace com.bribevex.shell
{
    public class Shell : UnitySingletonPersistent<Shell>
    {
        /// <summary>
        /// wether game is running on background
        /// </summary>
        private bool _isPause;

        /// <summary>
        /// wether the game window has focus
        /// </summary>
        private bool _isFocus;

        /// <summary>
        /// 最上级的Canvas节点，留出来是方便在Unity Editor中直接挂在字段（避免依赖，而非只能写死GameObject.Find）
        /// </summary>
        [SerializeField] private GameObject _canvasGo;

        /// <summary>
        /// 外部展示渠道加载动画
        /// </summary>
        [SerializeField] private ShellLoadingUIView _shellLoadingView;

        [SerializeField] private ShellMessageBoxUIView _shellMessageBoxView;

        // Editor里拷贝EventSystem到Shell时循环出错，这里手动拷一份
        [SerializeField] private EventSystem _eventSystem;

        /// <summary>
        /// Static, so it can still be read after the shell object has been destroyed; it turns true
        /// on the first quit callback and never resets.
        /// </summary>
        public static bool IsApplicationQuited => _isApplicationQuited;

        /// <summary>
        /// Raised each frame with Time.deltaTime; InitAsync subscribes the common manager's tick
        /// and the SDK manager's tick here.
        /// </summary>
        public event Action<float> UpdateEvent;

        public event Action<float> FixedUpdateEvent;

        public event Action<float> LateUpdateEvent;

        /// <summary>
        /// Raised from OnDestroy, which runs when InitNext destroys the shell at the end of
        /// loading.
        /// </summary>
        public event Action DestroyEvent;

        public event Action WhenAppActive;

        public event Action WhenAppInactive;

        private void Awake()
        {
            ContextEntranceUtils.EntranceRoot = this;
            // Set to false here so the wait in InitNext blocks until other code sets it to true.
            ContextEntranceUtils.CanShellDestory = false;
            Application.targetFrameRate = 30;
            DontDestroyOnLoad(gameObject);
            AllSDKManager.InitAndroid();
            Init();
        }

        private void Update()
        {
            if (UpdateEvent == null)
                return;
            UpdateEvent(Time.deltaTime);
        }

        private void FixedUpdate()
        {
            if (FixedUpdateEvent == null)
                return;
            FixedUpdateEvent(Time.fixedDeltaTime);
        }

        private void LateUpdate()
        {
            if (LateUpdateEvent == null)
                return;
            LateUpdateEvent(Time.deltaTime);
        }

        protected override void OnDestroy()
        {
            if (null != DestroyEvent)
                DestroyEvent();
            GC.Collect();
        }

        private void OnEnable()
        {
            _isPause = false;
            _isFocus = false;
        }

        /// <summary>
        ///   <para>Sent to all GameObjects when the player pauses.</para>
        /// </summary>
        private void OnApplicationPause()
        {
            if (!Application.isMobilePlatform)
                return;
            LogManager.Log("OnApplicationPause isPause " + _isPause + " isFocus " + _isFocus);
            // Pause and focus callbacks alternate. From false/false, a pause callback raises
            // WhenAppActive and sets _isPause, and the next focus callback only sets _isFocus. The
            // focus callback after that sees both flags true, so it raises WhenAppInactive and
            // clears both, and the cycle starts again.
            if (!_isPause)
            {
                if (null != WhenAppActive)
                    WhenAppActive();
            }
            else
            {
                _isFocus = true;
            }

            _isPause = true;
        }

        /// <summary>
        ///   <para>Sent to all game objects when the player gets or loses focus.</para>
        /// </summary>
        private void OnApplicationFocus()
        {
            if (!Application.isMobilePlatform)
                return;
            LogManager.Log("OnApplicationPause isPause " + _isPause + " isFocus " + _isFocus);
            if (_isFocus && _isPause)
            {
                if (null != WhenAppInactive)
                    WhenAppInactive();
                _isPause = false;
                _isFocus = false;
            }

            if (_isPause)
                _isFocus = true;
        }

        private static bool _isApplicationQuited = false;

        /// <summary>
        ///   <para>Sent to all game objects before the application is quit.</para>
        /// </summary>
        private void OnApplicationQuit()
        {
            // Logs only on the first quit callback, even if the engine sends more than one.
            if (!_isApplicationQuited)
            {
                LogManager.LogInfo("OnApplicationQuit!");
            }

            _isApplicationQuited = true;
        }

        private void Init()
        {
            ContextEntranceUtils.StaticStartCoroutine(InitAsync());
        }

        private IEnumerator InitAsync()
        {
            // The UTC time's binary form is cast to int, which keeps only its low 32 bits, so the
            // seed follows the launch time.
            DateTime dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            UnityEngine.Random.InitState((int) dt.ToBinary());
            // Data is registered first because ShellUnitySDKManager.Init reads the client config's
            // datum resolution. UIManager.Init then uses the camera rect that ScreenDevice
            // computed from it, so these three steps must keep this order.
            yield return Singleton<DataManager>.Instance.RegisterAsync(false, false);
            UnitySingletonPersistent<ShellUnitySDKManager>.Instance.Init();
            Singleton<UIManager>.Instance.Init(_canvasGo, _shellLoadingView, _shellMessageBoxView);
            UpdateEvent += Singleton<CommonManager>.Instance.Tick;
            UpdateEvent += UnitySingletonPersistent<ShellUnitySDKManager>.Instance.Tick;
            yield return InitNext();
        }

        public IEnumerator InitNext()
        {
            // The download finishes before old resources are deleted and before the game root is
            // built.
            yield return UnitySingletonPersistent<DownloadManager>.Instance.StartToDownloadAsync();
            // The shell's own EventSystem is switched off before the game's UI canvas is
            // instantiated.
            _eventSystem.gameObject.SetActive(false);
            UnitySingletonPersistent<DownloadManager>.Instance.DeleteOldResource();
            _shellLoadingView.StartToLoadResource();
            StartGameAsync();
            // Awake set this flag to false and it has to be set true elsewhere; until then the
            // shell stays alive and the loading bar keeps running.
            yield return new WaitUntil(() => ContextEntranceUtils.CanShellDestory);
            _shellLoadingView.EndToLoadResource();
            // Waits one frame after progress is set to full, then destroys the shell, which fires
            // DestroyEvent and a GC.Collect.
            yield return null;
            Destroy(gameObject);
        }

        private IEnumerator PlayMovieAsync()
        {
            Handheld.PlayFullScreenMovie("Videos/Openning/OpeningCG.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput,
                FullScreenMovieScalingMode.AspectFill);
            yield return new WaitForEndOfFrame();
        }

        private bool _isLoaded;

        private void StartGameAsync()
        {
            // _isLoaded makes sure the UI canvas and GameRoot are built at most once for this
            // shell.
            if (_isLoaded)
                return;
            GameObject uiCanvasGo = GameObjectHelper.Instantiate(Resources.Load(PathUtils.GetPathWithoutExtension("Prefabs/UIs/UICanvas.prefab")) as GameObject, null, null);
            var gameRootGo = new GameObject("GameRoot").AddComponent<GameRoot>();
            _isLoaded = true;
            // The instantiated UI canvas is reparented under the new GameRoot object.
            uiCanvasGo.transform.parent = gameRootGo.transform;
            AllSDKManager.InitAndroid();
        }
    }
}
