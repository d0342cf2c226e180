// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton graphics that play named animations for a fixed time and raise Complete.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    /// <summary>An animation playing on a track.</summary>
    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        internal string animationName;
    }

    /// <summary>Plays one animation per track; every animation lasts <see cref="AnimationDuration"/> seconds.</summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        internal const float AnimationDuration = 1f;
        private readonly SortedDictionary<int, TrackEntry> m_Tracks = new SortedDictionary<int, TrackEntry>();

        /// <summary>Raised each time an animation reaches its end: once, or at the end of every loop when looping.</summary>
        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, Loop = loop, animationName = animationName };
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        internal void Update(float delta)
        {
            foreach (var entry in new List<TrackEntry>(m_Tracks.Values))
            {
                float last = entry.TrackTime;
                entry.TrackTime += delta;
                bool complete = entry.Loop
                    ? (int)(entry.TrackTime / AnimationDuration) > (int)(last / AnimationDuration)
                    : last < AnimationDuration && entry.TrackTime >= AnimationDuration;
                if (complete) Complete?.Invoke(entry);
            }
        }
    }
}

namespace Spine.Unity
{
    public class SpineAtlasAsset : ScriptableObject
    {
        public TextAsset atlasFile;
        public Material[] materials;
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        public SpineAtlasAsset[] atlasAssets;
        public TextAsset skeletonJSON;
    }

    /// <summary>A skeleton drawn in the UI: builds its AnimationState on Initialize and plays the starting animation.</summary>
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        private AnimationState m_State;

        public AnimationState AnimationState { get { return m_State; } }

        /// <summary>Builds a new AnimationState (if none yet, or when <paramref name="overwrite"/>); the art is missing here, so no data asset is needed.</summary>
        public void Initialize(bool overwrite)
        {
            if (m_State != null && !overwrite) return;
            m_State = new AnimationState();
            if (!string.IsNullOrEmpty(startingAnimation)) m_State.SetAnimation(0, startingAnimation, startingLoop);
        }

        protected override void Awake()
        {
            base.Awake();
            Initialize(false);
        }

        private void Update()
        {
            if (m_State != null) m_State.Update(Time.deltaTime * timeScale);
        }
    }
}
