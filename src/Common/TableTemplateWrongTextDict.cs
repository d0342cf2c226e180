/*
 * Reads one content string per row after the base columns. PostImportData is overridden and does
 * nothing.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateWrongTextDict : TableTemplateBase
    {
        public string Content;

        public TableTemplateWrongTextDict(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Content);
        }

        public override void PostImportData()
        {

        }
    }
}
