/*
 * Loads a Font by way of RSimpleResourceLoader. Texts use the fonts their prefabs name, so no
 * font loader is held per Text and a UI release has none to free.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class RFontLoader : RSimpleResourceLoader<RFontLoader, Font>
    {
        /// <summary>
        /// 释放节点下文字的字体
        /// </summary>
        public static void ReleaseAllFonts(Transform root)
        {
        }
    }
}
