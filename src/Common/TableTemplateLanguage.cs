/*
 * Stores one translation per language for a row, reading one column per LanguageType slot in index
 * order.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateLanguage : TableTemplateBase
    {
        /// <summary>
        /// The array is sized by LanguageTypeCount, so MapData reads that many columns after the
        /// base ones.
        /// </summary>
        public string[] Contents = new string[LanguageManager.LanguageTypeCount];
        
        public TableTemplateLanguage(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            for (var i = 0; i < Contents.Length; ++i)
            {
                s.Parse(LineIndex, ref Contents[i]);
            }
        }

        public override void PostImportData()
        {

        }

        public string GetContent(LanguageType language)
        {
            // Indexes by the enum's numeric value. A value outside 0 to LanguageTypeCount minus 1
            // throws IndexOutOfRangeException.
            return Contents[(int) language];
        }
    }
}
