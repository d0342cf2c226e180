/*
 * Reads a level number and then an info string for each row of the function table. PostImportData
 * is overridden and does nothing.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace com.bribevex.Common
{
    public class TableTemplateFunction : TableTemplateBase
    {
        public int OpenLevel;

        public string Info;

        public TableTemplateFunction(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref OpenLevel);
            s.Parse(LineIndex, ref Info);
        }

        public override void PostImportData()
        {

        }
    }
}
