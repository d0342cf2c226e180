/*
 * Holds a text entry: an enum name column followed by one content column per language, in
 * LanguageType index order.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateTextDict : TableTemplateBase, ITableTemplateEnum
    {
        public string Enum;

        public string[] Contents = new string[LanguageManager.LanguageTypeCount];

        public TableTemplateTextDict(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Enum);
            for (var cur = 0; cur < Contents.Length; ++cur)
            {
                s.Parse(LineIndex, ref Contents[cur]);
            }
        }

        public string GetText()
        {
            // Picks the column for the current LanguageManager.LanguageType, so the same row
            // returns different text after the language changes.
            return Contents[(int) LanguageManager.LanguageType];
        }

        public string EnumString => Enum;

        /// <summary>
        /// The first language column is used as the comment.
        /// </summary>
        public string Comment => Contents[0];
    }
}
