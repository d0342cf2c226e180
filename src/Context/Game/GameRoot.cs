/*
 * Root MonoBehaviour that survives scene loads, fixes the frame rate and screen sleep, then boots
 * the game over several frames in a coroutine that ends by creating GameContext. Unity's per-frame
 * callbacks and the app's pause and focus callbacks are rebroadcast as events that other systems
 * subscribe to, such as GameStartCommand hooking model ticks and broadcast playback. Pause and
 * focus share two flags, and the order of those callbacks decides which app event fires.
 */
using System;
using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Resource;
using IFix;
using UnityEngine;

namespace com.bribevex.Context.Game
{
    public class GameRoot : ContextRoot<GameRoot, GameContext>
    {
        /// <summary>
        /// _isPause and _isFocus record the pause and focus callbacks seen since the last
        /// WhenAppInactive; OnEnable clears both.
        /// </summary>
        private bool _isPause;
        private bool _isFocus;
        /// <summary>
        /// Static, so IsApplicationQuited can be read without an instance.
        /// </summary>
        private static bool _isApplicationQuited;
        public static bool IsApplicationQuited => _isApplicationQuited;

        public event Action<float> UpdateEvent;
        public event Action<float> FixedUpdateEvent;
        public event Action<float> LateUpdateEvent;
        public event Action DestroyEvent;
        public event Action WhenAppActive;
        public event Action WhenAppInactive;

        #region Unity method

        void Awake()
        {
            // Set first so code reached from Init, such as InitAsync, can use this root.
            s_Instance = this;

            ContextEntranceUtils.Entrance = Entrance.Game;
            ContextEntranceUtils.EntranceRoot = this;
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(Camera.main);
            
            Application.targetFrameRate = 30;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            Init();
        }

        void Update()
        {
            // An event with no subscribers is null, so the call is skipped instead of throwing.
            if (null == UpdateEvent)
            {
                return;
            }

            UpdateEvent(Time.deltaTime);
        }

        void FixedUpdate()
        {
            if (null == FixedUpdateEvent)
            {
                return;
            }

            FixedUpdateEvent(Time.fixedDeltaTime);
        }

        void LateUpdate()
        {
            if (null == LateUpdateEvent)
            {
                return;
            }

            LateUpdateEvent(Time.deltaTime);
        }

        protected override void OnDestroy()
        {
            if (null != DestroyEvent)
            {
                DestroyEvent();
            }

            GC.Collect();
        }

        void OnEnable()
        {
            _isPause = false;
            _isFocus = false;
        }

        /// <summary>
        /// Only the order of calls matters here: with cleared flags the first call raises
        /// WhenAppActive and sets _isPause, and any later call while _isPause is set marks _isFocus
        /// instead.
        /// </summary>
        void OnApplicationPause()
        {
            if (false == Application.isMobilePlatform)
            {
                return;
            }

            LogManager.Log("OnApplicationPause isPause " + _isPause + " isFocus " + _isFocus);
            if (_isPause == false)
            {
                if (null != WhenAppActive)
                {
                    WhenAppActive();
                }
            }
            else
            {
                _isFocus = true;
            }

            _isPause = true;
        }

        /// <summary>
        /// Trace from cleared flags: pause raises WhenAppActive, the first focus only sets
        /// _isFocus, and a second focus finds both flags set, raises WhenAppInactive and clears
        /// them; pause, pause, focus also ends in WhenAppInactive.
        /// </summary>
        void OnApplicationFocus()
        {
            if (false == Application.isMobilePlatform)
            {
                return;
            }

            LogManager.Log("OnApplicationPause isPause " + _isPause + " isFocus " + _isFocus);
            if (_isFocus && _isPause)
            {
                if (null != WhenAppInactive)
                {
                    WhenAppInactive();
                }

                _isPause = false;
                _isFocus = false;
            }

            if (_isPause)
            {
                _isFocus = true;
            }

            // These two calls run on every mobile focus callback, whatever the flags are.
            ChannelSDK.IOSNotificationManager.ResetNotification();
            Singleton<AntiAddictionManager>.Instance.Init();
        }

        void OnClickEscape()
        {
            UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
        }
        
        void OnApplicationQuit()
        {
            // Logs only the first time, because the static flag stays set afterwards.
            if (false == _isApplicationQuited)
            {
                LogManager.LogInfo("OnApplicationQuit!");    
            }
            _isApplicationQuited = true;
        }

        #endregion

        void Init()
        {
            ContextEntranceUtils.StaticStartCoroutine(InitAsync());
        }

        //热更前的初始化
        IEnumerator InitAsync()
        {
            //虽然有fix文件，但是这个一定要保留，因为需要通过它初始化固有方法表。
            Singleton<InjectFix>.Instance.Inject();

            Singleton<UIModel>.Instance.UICanvasGo = GameObject.FindWithTag(Common.Tag.UIRoot.ToString());
            // Without an object tagged UIRoot, startup stops here, so no SDK init, tick
            // subscriptions or GameContext follow.
            if (null == Singleton<UIModel>.Instance.UICanvasGo)
            {
                LogManager.LogError("无法找到UICanvasGo");
                yield break;
            }

            Singleton<LogManager>.Instance.StartWatch();

            var date = DateTime.Now;
            date = date.ToUniversalTime();
            // Seeds Unity's random generator from the current UTC time; ToBinary returns a long
            // and the cast keeps only its low 32 bits.
            UnityEngine.Random.InitState((int)date.ToBinary());
            Singleton<LogManager>.Instance.PrintWatch("GameRoot:Init");

            // CommonManager must finish initialising before its Tick and the SDK ticks are
            // subscribed below.
            yield return Singleton<CommonManager>.Instance.InitAsync();

            Singleton<LogManager>.Instance.PrintWatch("CommonManager.Instance.Init");
            // Each yield return null moves the next step to the following frame.
            yield return null;

            UnitySingletonPersistent<UnitySDKManager>.Instance.Init();
            UpdateEvent += Singleton<CommonManager>.Instance.Tick;
            UpdateEvent += UnitySingletonPersistent<UnitySDKManager>.Instance.Tick;
            FixedUpdateEvent += UnitySingletonPersistent<UnitySDKManager>.Instance.FixedTick;

            //点击Escape按键处理
            UnitySingletonPersistent<InputDevice>.Instance.OnEscapeSignal.AddListener(OnClickEscape);
            yield return null;

            GameObjectHelper.TouchComponent<ClientDebug>(this.gameObject);
            // Created last, after CommonManager and UnitySDKManager are set up, because
            // GameStartCommand binds those instances and adds handlers to this root's events.
            s_Instance.Context = new GameContext(this);
            yield return null;
        }
    }
}
