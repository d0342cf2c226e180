/*
 * Blurred-screenshot background for an Image, reduced here to showing the Image as it is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    public static partial class ImageHelper
    {
        /// <summary>
        /// 用区域的模糊截屏做图片底图；这里没有画面可截，只显示图片原样
        /// </summary>
        public static void SetBlurScreenShot(Image image, RectTransform area)
        {
            // A null image or area leaves the Image unchanged.
            if (null == image || null == area)
            {
                return;
            }

            // Only enabling happens; the sprite and color are left as they were.
            image.enabled = true;
        }
    }
}
