/*
 * Plays the audio table's entries. The shell part (AudioRoot under the given root, the listener on
 * the scene camera) comes from the base class. Each table audio type has its own node of
 * AudioSources: background music and voice replace what was playing, sounds play side by side.
 * Music and Short are the two settings the game mutes, stops and resumes; Tick frees the sources
 * of sounds that have ended.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.Audio
{
    public class AudioManager : com.bribevex.shell.AudioManager
    {
        /// <summary>
        /// 设置类型：音乐、音效
        /// </summary>
        public enum AudioSetType
        {
            Music,
            Short,
        }

        /// <summary>
        /// 一种音频类型的播放节点
        /// </summary>
        public class AudioTypeSource
        {
            /// <summary>
            /// 表中的音频类型
            /// </summary>
            public enum AudioType
            {
                Bgm,
                Sound,
                Voice,
            }

            private class PlayingAudio
            {
                public AudioId AudioId;
                public RAudioClipLoader Loader;
            }

            private readonly GameObject _node;
            /// <summary>
            /// Sources in use, each with the audio it plays and the loader holding its clip; a
            /// source missing from this map is free for reuse.
            /// </summary>
            private readonly Dictionary<AudioSource, PlayingAudio> _playing = new Dictionary<AudioSource, PlayingAudio>();
            /// <summary>
            /// Scratch list shared by Stop and Tick, because entries cannot be removed from
            /// _playing while it is being enumerated.
            /// </summary>
            private readonly List<AudioSource> _ended = new List<AudioSource>();
            private bool _isMute;

            public AudioType Type { get; }

            /// <summary>
            /// Only Bgm maps to Music; Sound and Voice both map to Short, so the Short setting
            /// mutes, stops and resumes both of them.
            /// </summary>
            public AudioSetType SetType => Type == AudioType.Bgm ? AudioSetType.Music : AudioSetType.Short;

            /// <summary>
            /// 背景音乐和语音同时只有一个
            /// </summary>
            private bool IsSingle => Type != AudioType.Sound;

            public AudioTypeSource(AudioType type, Transform parent)
            {
                Type = type;
                _node = new GameObject(type.ToString());
                _node.transform.parent = parent;
            }

            public void Play(AudioId audioId, TableTemplateAudio template)
            {
                // Bgm and Voice stop everything on their node first, so a new track replaces the
                // old one; Sound leaves other sounds playing.
                if (IsSingle) Stop(null);

                var source = GetFreeSource();
                var playing = new PlayingAudio { AudioId = audioId };
                // The source is claimed before the clip loads, so a second Play made before the
                // load ends picks a different source.
                _playing[source] = playing;
                playing.Loader = RAudioClipLoader.Load(template.ResourcePath, (isOk, clip) =>
                {
                    // If the source was stopped, or given to a newer audio while its clip was
                    // loading, the late result is ignored.
                    if (!isOk || !_playing.ContainsKey(source) || _playing[source] != playing) return;

                    source.clip = clip;
                    source.loop = template.IsLoop;
                    source.volume = template.DefaultVolume;
                    // A new source takes the current mute setting, so muting also covers audio
                    // that was still loading.
                    source.mute = _isMute;
                    source.Play();
                });
            }

            /// <summary>
            /// 停止此类型的音频；audioId不为空时只停止该音频
            /// </summary>
            public void Stop(AudioId? audioId)
            {
                _ended.Clear();
                foreach (var item in _playing)
                {
                    // A null audioId matches every entry; otherwise only the sources playing that
                    // id stop, which can be several for Sound.
                    if (null == audioId || item.Value.AudioId == audioId.Value) _ended.Add(item.Key);
                }

                FreeEnded();
            }

            public void SetMute(bool isMute)
            {
                _isMute = isMute;
                foreach (var source in _playing.Keys) source.mute = isMute;
            }

            public void UnPause()
            {
                foreach (var source in _playing.Keys) source.UnPause();
            }

            /// <summary>
            /// 回收已播完的非循环音频
            /// </summary>
            public void Tick()
            {
                _ended.Clear();
                foreach (var item in _playing)
                {
                    // Looping audio is never freed here and ends only through Stop; checking the
                    // loader keeps a source that is still loading, and so not yet playing, from
                    // being freed.
                    if (item.Value.Loader.IsCompleted && !item.Key.loop && !item.Key.isPlaying) _ended.Add(item.Key);
                }

                FreeEnded();
            }

            private void FreeEnded()
            {
                foreach (var source in _ended)
                {
                    source.Stop();
                    source.clip = null;
                    // Releases this use of the clip loader; a shared loader is disposed only when
                    // DoGarbageCollect runs after its count reaches zero.
                    var loader = _playing[source].Loader;
                    AbstractResourceLoader.Release(ref loader);
                    _playing.Remove(source);
                }

                _ended.Clear();
            }

            private AudioSource GetFreeSource()
            {
                // Reuses any AudioSource on the node that no playing entry holds, so the node
                // grows only to the largest number of audios playing at once.
                foreach (var source in _node.GetComponents<AudioSource>())
                {
                    if (!_playing.ContainsKey(source)) return source;
                }

                // playOnAwake is off, so a new source stays silent until the load callback assigns
                // a clip and calls Play.
                var newSource = _node.AddComponent<AudioSource>();
                newSource.playOnAwake = false;
                return newSource;
            }
        }

        private readonly List<AudioTypeSource> _audioTypeSources = new List<AudioTypeSource>();

        public AudioManager(Transform rootTransform) : base(rootTransform)
        {
            // One node per table audio type, in enum order, so the list index equals the AudioType
            // value that PlayAudio uses to pick a node.
            for (int i = 0; i < TypeUtils.GetEnumCount<AudioTypeSource.AudioType>(); i++)
            {
                _audioTypeSources.Add(new AudioTypeSource((AudioTypeSource.AudioType)i, _rootTransform));
            }
        }

        public void Tick(float deltaTimeInSecond)
        {
            foreach (var audioTypeSource in _audioTypeSources) audioTypeSource.Tick();
        }

        public void PlayAudio(AudioId audioId)
        {
            var template = ManagerMediator.DataManager.GetTableData<TableTemplateAudio>((int)audioId);
            // The table's type must be a defined AudioType, since it indexes _audioTypeSources
            // directly; an unknown id or type is logged and ignored.
            if (null == template || !TypeUtils.IsEnumDefined(template.AudioType))
            {
                LogManager.LogError("没有音频 ", audioId);
                return;
            }

            // For example, an entry whose AudioType is Voice (2) goes to the third node, which
            // stops any voice already playing before it starts.
            _audioTypeSources[(int)template.AudioType].Play(audioId, template);
        }

        /// <summary>
        /// 停止一种设置类型的音频；audioId不为空时只停止该音频
        /// </summary>
        public void StopAudio(AudioSetType audioSetType, AudioId? audioId = null)
        {
            foreach (var audioTypeSource in _audioTypeSources)
            {
                if (audioTypeSource.SetType == audioSetType) audioTypeSource.Stop(audioId);
            }
        }

        public void SetMute(AudioSetType audioSetType, bool isMute)
        {
            foreach (var audioTypeSource in _audioTypeSources)
            {
                if (audioTypeSource.SetType == audioSetType) audioTypeSource.SetMute(isMute);
            }
        }

        public void UnPauseAudio(AudioSetType audioSetType)
        {
            foreach (var audioTypeSource in _audioTypeSources)
            {
                if (audioTypeSource.SetType == audioSetType) audioTypeSource.UnPause();
            }
        }
    }
}
