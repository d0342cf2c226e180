/*
 * Plays video files from streaming assets onto a render texture that a RawImage displays. Init
 * must run first: it hides the player's parent and loads the render texture asynchronously. When
 * that load completes, Init sets the player up for URL playback with audio through an AudioSource.
 * PlayAsync is a coroutine that shows the player and waits for the end or a cut-off time. It then
 * calls Stop, which hides the player again and releases the clip loader.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using com.bribevex.Common;
using LogManager = com.bribevex.Common.LogManager;
using PathUtils = com.bribevex.Common.PathUtils;
using GameObjectHelper = com.bribevex.SDK.GameObjectHelper;

namespace com.bribevex.SDK
{
	public class VideoManager : Singleton<VideoManager>
	{
		[SerializeField]
		private VideoPlayer _videoPlayer;
		private RVideoClipLoader _videoClipLoader;
		
		public void Init(VideoPlayer videoPlayer)
		{
			if (null == videoPlayer)
			{
				LogManager.LogError("null == videoPlayer");
				return;
			}
			_videoPlayer = videoPlayer;
			
			GameObjectHelper.SetActiveSilent(_videoPlayer.transform.parent.gameObject, false);
			
			RSimpleResourceLoader<RRenderTextureLoader, RenderTexture>.Load(
				PathUtils.UIMovieRenderTextureResourcePath,
				(bool isOk, RenderTexture renderTexture) =>
				{
					if (false == isOk || null == renderTexture)
					{
						LogManager.LogError("无法加载", PathUtils.UIMovieRenderTextureResourcePath);
					}
					
					// The player is only configured once the texture load calls back, so PlayAsync
					// relies on Init's load having completed.
					_videoPlayer.source = VideoSource.Url;
					_videoPlayer.targetTexture = renderTexture;
					_videoPlayer.playOnAwake = false;
					_videoPlayer.waitForFirstFrame = false;
					_videoPlayer.isLooping = false;
					_videoPlayer.playbackSpeed = 1.0f;
					_videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
					_videoPlayer.SetTargetAudioSource(0, _videoPlayer.gameObject.TouchComponent<AudioSource>());

					_videoPlayer.transform.GetComponent<UnityEngine.UI.RawImage>().texture = renderTexture;
				},
				false);
		}

		public IEnumerator PlayAsync(string videoResourcePath, float time = 0.0f)
		{
			if (null == _videoPlayer)
			{
				yield break;
			}
			
			// Releases the render texture's GPU contents left over from the previous playback
			// before the new URL starts.
			if (null != _videoPlayer.targetTexture)
			{
				_videoPlayer.targetTexture.Release();
			}
			_videoPlayer.url = PathUtils.CombinePath(PathUtils.StreamingAssetsPath, videoResourcePath);
			GameObjectHelper.SetActiveSilent(_videoPlayer.transform.parent.gameObject, true);
			_videoPlayer.Play();
			
			// Waits until playback ends or, when time is positive, until the playhead reaches it.
			// For example, time 3 stops a 10 s video at about 3 s, while the default 0 plays it to
			// the end.
			yield return new WaitUntil(() => {
				return !_videoPlayer.isPlaying || (0.0f < time && _videoPlayer.time >= time); });
			
			Stop();
		}

		public void Stop()
		{
			if (null == _videoPlayer)
			{
				return;
			}
			
			_videoPlayer.Stop();
			_videoPlayer.clip = null;
			GameObjectHelper.SetActiveSilent(_videoPlayer.transform.parent.gameObject, false);
			
			AbstractResourceLoader.Release(ref _videoClipLoader);
		}
	}
}
