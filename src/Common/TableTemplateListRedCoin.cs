/*
 * Table row parsed in column order: template id, then money, loginDays, videoCount and chargeID.
 * Parse reads fields one after another, so reordering these calls would shift every later column.
 */
namespace com.bribevex.Common
{
    public class TableTemplateListRedCoin : TableTemplateBase
    {
        public float money;
        public int loginDays;
        public int videoCount;
        public int chargeID;

        public TableTemplateListRedCoin(int lineIndex)
            : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref money);
            s.Parse(LineIndex, ref loginDays);
            s.Parse(LineIndex, ref videoCount);
            s.Parse(LineIndex, ref chargeID);
        }

        public override void PostImportData()
        {
            
        }
    }
}
