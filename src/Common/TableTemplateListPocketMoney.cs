/*
 * Reads an amount as a float, then an integer charge id, for each row. No post-import work is
 * done.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateListPocketMoney : TableTemplateBase
    {
        public float money;
        //充值ID
        public int chargeID;

        public TableTemplateListPocketMoney(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref money);
            s.Parse(LineIndex, ref chargeID);
        }

        public override void PostImportData()
        {

        }
        
    }
}
