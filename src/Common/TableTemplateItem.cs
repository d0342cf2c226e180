/*
 * Maps an item row to two text ids, a sprite name as a string, a big sprite as a SpriteId enum,
 * and an ItemType. Name and Describe resolve their ids through LanguageManager on every access.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateItem : TableTemplateBase
    {
        public int NameId;

        public int DescribeId;

        public string SpriteId;

        public SpriteId BigSpriteId;
        
        public ItemType ItemType;

        public string Name => LanguageManager.ToContent(NameId);

        public string Describe => LanguageManager.ToContent(DescribeId);

        public TableTemplateItem(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            // The skipped columns sit before NameId and DescribeId. The two enum parses pass each
            // enum's invalid value as the default argument.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref NameId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref DescribeId);
            s.Parse(LineIndex, ref SpriteId);
            s.Parse(LineIndex, ref BigSpriteId, TypeUtils.GetEnumInvalid<SpriteId>());
            s.Parse(LineIndex, ref ItemType, TypeUtils.GetEnumInvalid<ItemType>());
        }

        public override void PostImportData()
        {
        }
    }
}
