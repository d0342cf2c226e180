/*
 * Table row with Name and Desc after the template id. PostImportData appends each imported row to
 * the shared static OperateReasons list, which keeps the rows in the order the hook runs.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public class TableTemplateOperateReason : TableTemplateBase
    {
        public static List<TableTemplateOperateReason> OperateReasons = new List<TableTemplateOperateReason>();

        public string Name;
        public string Desc;

        public TableTemplateOperateReason(int lineIndex)
            : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Name);
            s.Parse(LineIndex, ref Desc);
        }

        public override void PostImportData()
        {
            OperateReasons.Add(this);
        }
    }
}
