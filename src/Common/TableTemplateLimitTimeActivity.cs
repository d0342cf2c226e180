/*
 * Abstract row type whose MapData reads GroupId and then DangWeiId right after the template id.
 * Further columns are left for subclasses, which call it first.
 */
namespace com.bribevex.Common
{
    public abstract class TableTemplateLimitTimeActivity : TableTemplateBase
    {
        public int GroupId;
        public int DangWeiId;

        public TableTemplateLimitTimeActivity(int lineIndex)
            : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref GroupId);
            s.Parse(LineIndex, ref DangWeiId);
        }

        public override void PostImportData()
        {
        }
    }
}
