// Stand-in for Unity's UnityEngine.Video: a player that plays nothing (a video ends on the frame after Play).
namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip = 0, Url = 1 }
    public enum VideoAudioOutputMode { None = 0, AudioSource = 1, Direct = 2 }

    public class VideoClip : Object
    {
    }

    public sealed class VideoPlayer : Behaviour
    {
        private int m_PlayFrame = -1;
        private float m_PlayTime;

        public VideoSource source { get; set; }
        public string url { get; set; }
        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool waitForFirstFrame { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public bool isPlaying { get { return m_PlayFrame >= 0 && Time.frameCount <= m_PlayFrame; } }
        public double time { get { return m_PlayFrame >= 0 ? (Time.time - m_PlayTime) * playbackSpeed : 0; } }

        /// <summary>
        /// Ignores both arguments, unlike Unity, which sends that audio track to the given
        /// AudioSource.
        /// </summary>
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
        public void Play() { m_PlayFrame = Time.frameCount; m_PlayTime = Time.time; }
        public void Stop() { m_PlayFrame = -1; }
    }
}
