/*
 * Maps one chat emoji row into two string columns, read in order: Icon, then EscapeChar.
 */
using Wintellect.PowerCollections;
using com.a.Utils;
using com.bribevex;

namespace com.bribevex.Common
{
    public class TableTemplateChatEmoji : TableTemplateBase
    {
        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Icon);
            s.Parse(LineIndex, ref EscapeChar);
        }

        public TableTemplateChatEmoji(int lineIndex) : base (lineIndex)
        {
        }


        public string Icon;
        public string EscapeChar;

    }
}
