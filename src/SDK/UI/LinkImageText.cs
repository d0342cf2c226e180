/*
 * A Unity UI Text subclass that adds just a settable IsGrey flag.
 */
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 可内嵌图片链接的文本；IsGrey为置灰显示
    /// </summary>
    public class LinkImageText : Text
    {
        public bool IsGrey { get; set; }
    }
}
