// Stand-in for Unity's Time: game time advanced by the frame driver (UnityStandIn.Player.Step).
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_DeltaTime, s_Realtime;
        internal static int s_FrameCount;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        /// <summary>Follows the driver's steps (not the wall clock), so runs are repeatable.</summary>
        public static float realtimeSinceStartup { get { return s_Realtime; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }
}
