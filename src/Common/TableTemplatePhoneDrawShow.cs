/*
 * Reads a display name, an icon string and an ItemType for each row, passing ItemType's invalid
 * value as the default for the enum parse. No post-import work is done.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplatePhoneDrawShow : TableTemplateBase
    {
        public string Name;

        public string Icon;

        public ItemType ItemType;

        public TableTemplatePhoneDrawShow(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Name);
            s.Parse(LineIndex, ref Icon);
            s.Parse(LineIndex, ref ItemType, TypeUtils.GetEnumInvalid<ItemType>());
        }

        public override void PostImportData()
        {
            
        }
    }
}
