/*
 * Table row read in column order as template id, targetNum, money (a float) and level, with no
 * post-import work.
 */
namespace com.bribevex.Common
{
    public class TableTemplatePiggyBankLevel : TableTemplateBase
    {
        public int targetNum;
        public float money;
        public int level;

        public TableTemplatePiggyBankLevel(int lineIndex)
            : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref targetNum);
            s.Parse(LineIndex, ref money);
            s.Parse(LineIndex, ref level);
        }

        public override void PostImportData()
        {

        }
    }
}
