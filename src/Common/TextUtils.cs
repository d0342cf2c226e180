/*
 * Extension methods that change a UI Text's look; both return early on a null Text.
 */
using UnityEngine.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Common
{
    public static class TextUtils
    {
        /// <summary>
        /// MakeGrey
        /// </summary>
        public static void MakeGrey(this Text text, bool isGrey)
        {
            if (null == text)
            {
                return;
            }
            // A plain Text fails this cast and is left unchanged; only LinkImageText has the grey
            // flag.
            LinkImageText linkImageText = text as LinkImageText;
            if (null == linkImageText)
            {
                return;
            }
            linkImageText.IsGrey = isGrey;
            linkImageText.FontTextureChanged();
        }

        /// <summary>
        /// MakeAlpha
        /// </summary>
        public static void MakeAlpha(this Text text, bool isAlpha = true, float alpha = 0.7f)
        {
            if (null == text)
            {
                return;
            }
            // Keeps RGB; with the defaults, alpha becomes 1 - 0.7 = 0.3, and isAlpha false
            // restores 1.
            text.color = new UnityEngine.Color(text.color.r, text.color.g, text.color.b, isAlpha ? 1 - alpha : 1f);
        }
    }
}
