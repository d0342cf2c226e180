/*
 * Stores one idiom's text, pinyin, explanation and source as deserialized data, with a check for a
 * non-empty explanation and a split of the pinyin into parts.
 */
using System.IO;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using Path = System.IO.Path;
using IFix;

namespace com.bribevex.Context.Game.Idiom
{
    //成语解释
    [System.Serializable]
    public class IdiomExplainData:JsonData
    {
        public string Idiom;//成语
        public string PinYin;//拼音
        public string Explain;//解释
        public string Source;//出处

        /// <summary>
        /// 判断成语是否存在解释
        /// </summary>
        public bool IsExistExplain
        {
            [Patch]
            get
            {
                return !string.IsNullOrEmpty(Explain);
            }
        }

        /// <summary>
        /// 将带空格的拼音转换为字符串数组
        /// </summary>
        [Patch]
        public string[] PinYins()
        {
            // Splits on single spaces, so doubled spaces yield empty entries.
            return PinYin.Split(' ');
        }
    }
}
