/*
 * Maps one loading hint row to a text id, skipping the column before it. The hint text is resolved
 * through LanguageManager each time Hint is read.
 */
namespace com.bribevex.Common
{
    public class TableTemplateLoadingText : TableTemplateBase
    {
        public int HintId;

        public string Hint
        {
            get { return LanguageManager.ToContent(HintId); }
        }

        public TableTemplateLoadingText(int lineIndex) : base (lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref HintId);
        }

        public override void PostImportData()
        {
            base.PostImportData();
        }
    }
}
