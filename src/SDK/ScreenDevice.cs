/*
 * Screen shape against the UI's datum resolution. Load compares the two aspect ratios: a screen
 * wider than the datum matches the canvas by height, a narrower one by width, and the difference
 * in long-to-short side ratio lets cameras widen their view on longer screens.
 */
using com.bribevex.nativecode;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class ScreenDevice
    {
        /// <summary>
        /// 摄像机视口
        /// </summary>
        public Rect CameraRect { get; private set; } = new Rect(0, 0, 1, 1);

        /// <summary>
        /// CanvasScaler按宽(0)或按高(1)适配
        /// </summary>
        public float MatchWidthOrHeight { get; private set; }

        /// <summary>
        /// 是否刘海屏
        /// </summary>
        public bool IsNotchInScreen { get; private set; }

        public bool IsLandscape => Screen.width > Screen.height;

        /// <summary>
        /// 屏幕比基准分辨率更宽
        /// </summary>
        public bool IsOverScale { get; private set; }

        /// <summary>
        /// 屏幕长短边之比减去基准分辨率的长短边之比
        /// </summary>
        public float ScreenRatioDiff { get; private set; }

        public void Load(Vector2 datumResolution)
        {
            if (datumResolution.x <= 0 || datumResolution.y <= 0 || Screen.width <= 0 || Screen.height <= 0) return;

            var screenRatio = (float)Screen.width / Screen.height;
            var datumRatio = datumResolution.x / datumResolution.y;
            IsOverScale = screenRatio > datumRatio;
            MatchWidthOrHeight = IsOverScale ? 1f : 0f;
            ScreenRatioDiff = LongToShort(Screen.width, Screen.height) - LongToShort(datumResolution.x, datumResolution.y);
            CameraRect = new Rect(0, 0, 1, 1);
            IsNotchInScreen = NativeCodeGlobalInterface.IsNotchInScreen();
        }

        private static float LongToShort(float width, float height)
        {
            return Mathf.Max(width, height) / Mathf.Min(width, height);
        }
    }
}
