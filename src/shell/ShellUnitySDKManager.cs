/*
 * Holds the scene camera, screen device and audio manager for the shell. Awake builds them, and
 * Init loads the screen layout from the client config. The empty Tick is still subscribed to the
 * shell's UpdateEvent.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.shell
{
    public class ShellUnitySDKManager : UnitySingletonPersistent<ShellUnitySDKManager>
    {
        public Camera SceneCamera { get; set; }

        public ScreenDevice ScreenDevice { get; private set; }

        public AudioManager AudioManager { get; private set; }

        private void Awake()
        {
            // SceneCamera is set before AudioManager is built because the AudioManager constructor
            // reads it.
            SceneCamera = Camera.main;
            ScreenDevice = new ScreenDevice();
            AudioManager = new AudioManager(this.transform);
        }

        public void Init()
        {
            ScreenDevice.Load(Singleton<DataManager>.Instance.ConfigManager.ClientConfig.DatumResolution);
        }

        public void Tick(float deltaTimeInSecond)
        {
        }

        public void FixedTick(float deltaTimeInSecond)
        {
        }
    }
}
