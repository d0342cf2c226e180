/*
 * A persistent singleton that owns the subsystem managers and forwards the game loop to them.
 * Awake builds every manager once, most of them under this object's transform, and captures the
 * main camera. Init reads the datum resolution from ManagerMediator's client config, so it must
 * run after that config is available. Tick passes frame time to the audio, effect segment and
 * actor managers, and FixedTick passes the fixed step to the actors only.
 */
using com.bribevex.Common;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.SDK
{
	public class UnitySDKManager : UnitySingletonPersistent<UnitySDKManager>
	{
		public Camera SceneCamera { get; set; }
		public Camera KaiChangCamera { get; set; }
		public InputDevice InputDevice { get; set; }
		public ScreenDevice ScreenDevice { get; private set; }
		public GameRecord GameRecord { get; private set; }
		public UIDynamicEffectManager UIDynamicEffectManager { get; private set; }
		public AudioManager AudioManager { get; private set; }
		public VideoManager VideoManager { get; private set; }
		public EffectManager EffectManager { get; private set; }
		public EffectSegmentManager EffectSegmentManager { get; private set; }
		public DynamicSceneManager DynamicSceneManager { get; private set; }
		public PrefabPoolManager PrefabPoolManager { get; private set; }
		public PrefabPoolManager ScenePreloadedPrefabPoolManager { get; private set; }
		public PrefabPoolManager UIModelPreloadedPrefabPoolManager { get; private set; }
		public ActorObjectManager ActorObjectManager { get; private set; }

		private void Awake()
		{
			// Captured once; a camera tagged later is only picked up through the setter.
			SceneCamera = Camera.main;
			InputDevice = UnitySingletonPersistent<InputDevice>.Instance;
			ScreenDevice = new ScreenDevice();
			GameRecord = new GameRecord();
			UIDynamicEffectManager = new com.bribevex.SDK.UI.UIDynamicEffectManager();
			AudioManager = new AudioManager(transform);
			// This is the shared Singleton instance, so the player set up through
			// VideoManager.Init is the one reached here.
			VideoManager = Singleton<VideoManager>.Instance;
			EffectManager = new EffectManager(transform);
			EffectSegmentManager = new EffectSegmentManager();
			DynamicSceneManager = new DynamicSceneManager(transform);
			PrefabPoolManager = new PrefabPoolManager(transform);
			// Three distinct pool instances, so an object pooled in one is not found through the
			// others.
			ScenePreloadedPrefabPoolManager = new PrefabPoolManager(transform);
			UIModelPreloadedPrefabPoolManager = new PrefabPoolManager(transform);
			ActorObjectManager = new ActorObjectManager(transform);
		}

		public void Init() {
			ScreenDevice.Load(ManagerMediator.ConfigManager.ClientConfig.DatumResolution);
		}

		public void Tick(float deltaTimeInSecond)
		{
			// Within a frame, audio runs first, then effect segments, then actors.
			AudioManager.Tick(deltaTimeInSecond);
			EffectSegmentManager.Tick(deltaTimeInSecond);
			ActorObjectManager.Tick(deltaTimeInSecond);
		}

		public void FixedTick(float deltaTimeInSecond)
		{
			ActorObjectManager.FixedTick(deltaTimeInSecond);
		}
	}
}
