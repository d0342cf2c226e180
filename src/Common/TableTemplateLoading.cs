/*
 * Table row holding a template id followed by two icon name strings, read left icon first, then
 * right.
 */
namespace com.bribevex.Common
{
    public class TableTemplateLoading : TableTemplateBase
    {
        public string IconLeft;
        public string IconRight;

        public TableTemplateLoading(int lineIndex)
            : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref IconLeft);
            s.Parse(LineIndex, ref IconRight);
        }

        public override void PostImportData()
        {

        }
    }
}
