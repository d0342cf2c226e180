/*
 * Reads an item id, a count and a price for each row. After import, it records in the static
 * ItemIds which template row sells each item.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateItemBuy : TableTemplateBase
    {
        public static Dictionary<int, int> ItemIds = new Dictionary<int, int>();

        public int ItemId;

        public int Count;

        public int Price;

        public TableTemplateItemBuy(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref ItemId);
            s.Parse(LineIndex, ref Count);
            s.Parse(LineIndex, ref Price);
        }
        
        public override void PostImportData()
        {
            // The first row seen for an item wins. If rows 5 and 8 both sell item 100 and are
            // imported in that order, ItemIds[100] stays 5.
            if (!ItemIds.ContainsKey(ItemId))
            {
                ItemIds.Add(ItemId, TemplateId);
            }
        }
    }
}
