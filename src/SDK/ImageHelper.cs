/*
 * Image helpers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    public static partial class ImageHelper
    {
        /// <summary>
        /// 置灰或还原
        /// </summary>
        public static void MakeGrey(this Image image, bool isGrey)
        {
            // A null image is ignored.
            if (null == image) return;

            // The color multiplies the sprite, so grey darkens it; restoring sets white, which
            // also replaces any other tint the image had.
            image.color = isGrey ? Color.gray : Color.white;
        }
    }
}
