// Stand-in for Unity's runtime statics: Debug, Application, Screen, SystemInfo, Input, Handheld and their enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    /// <summary>Writes to the standard error stream with the log type in front, and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        /// <summary>
        /// Always false here, while Unity reports true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }

        private static void Write(LogType type, object message)
        {
            string text = message is Exception e ? e.GetType().Name + ": " + e.Message : message?.ToString() ?? "Null";
            string stack = message is Exception ex ? ex.StackTrace ?? "" : "";
            Console.Error.WriteLine("[" + type + "] " + text + (stack.Length > 0 ? Environment.NewLine + stack : ""));
            Application.RaiseLog(text, stack, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        [ThreadStatic] private static bool s_InLog;
        internal static bool s_Quitting;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (s_InLog) return;
            s_InLog = true;
            try { logMessageReceived?.Invoke(condition, stackTrace, type); }
            finally { s_InLog = false; }
        }

        /// <summary>
        /// These fixed values describe an Android player on any machine, whereas Unity reports the
        /// real platform.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string identifier { get { return UnityStandIn.Settings.Identifier; } }
        public static string version { get { return UnityStandIn.Settings.VersionName; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Settings.PersistentDataPath, else a per-user folder named after the identifier (created on first use).</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = UnityStandIn.Settings.PersistentDataPath;
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), UnityStandIn.Settings.Identifier);
                Directory.CreateDirectory(path);
                return path.Replace('\\', '/');
            }
        }
        public static string dataPath { get { return UnityStandIn.AssetPaths.AssetsRoot.Replace('\\', '/'); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), UnityStandIn.Settings.Identifier);
                Directory.CreateDirectory(path);
                return path.Replace('\\', '/');
            }
        }

        /// <summary>The last URL handed to OpenURL (the host and tests read it).</summary>
        public static string lastOpenedURL { get; private set; }
        /// <summary>
        /// Only records and prints the URL, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL " + url);
        }
        /// <summary>True once Quit was called.</summary>
        public static bool isQuitRequested { get; private set; }
        /// <summary>
        /// Only sets the flag and the process keeps running, while in a Unity player Quit shuts the
        /// application down.
        /// </summary>
        public static void Quit() { isQuitRequested = true; }

        internal static void Forget() { lastOpenedURL = null; isQuitRequested = false; s_Quitting = false; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable, with a fixed portrait default, whereas in Unity width and height are read-only
        /// and report the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is the same value on every machine for a given identifier, unlike Unity's
        /// per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "standin-" + UnityStandIn.Settings.Identifier; } }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>No touches or keys unless the host presses them (UnityStandIn.Player.PressKey); a press lasts one frame.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static readonly List<Touch> s_Touches = new List<Touch>();

        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        /// <summary>
        /// One press makes GetKeyDown and GetKeyUp both true in the same frame, whereas Unity
        /// reports them in separate frames.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return s_Up.Contains(KeyCode.Mouse0 + button); }

        internal static void Press(KeyCode key) { s_Up.Add(key); }
        internal static void EndFrame() { s_Up.Clear(); s_Touches.Clear(); }
        internal static void Forget() { EndFrame(); }
    }

    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("PlayFullScreenMovie " + path);
            return true;
        }
    }
}
