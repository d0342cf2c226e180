/*
 * Maps one effect row: an enum name and a display name, followed by the remaining columns handed
 * to an EffectDatabase.
 */
using Wintellect.PowerCollections;
using com.bribevex.Common;
using com.bribevex.SDK;

namespace com.bribevex.Common
{
    public class TableTemplateEffect : TableTemplateBase, ITableTemplateEnum
    {
        public TableTemplateEffect(int lineIndex) : base (lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref _effectIdString);
            s.Parse(LineIndex, ref _name);

            // Runs after the two string columns and passes the same LineIndex, so EffectDatabase
            // continues reading from this row.
            EffectDatabaseValue.MapData(s, LineIndex);
        }

        private string _effectIdString;
        private string _name;
        /// <summary>
        /// Each row creates its own EffectDatabase, which this MapData fills.
        /// </summary>
        public readonly EffectDatabase EffectDatabaseValue = new EffectDatabase();



        #region ITableTemplateEnum 成员

        public string EnumString
        {
            get { return _effectIdString; }
        }

        public string Comment
        {
            get { return _name; }
        }
        #endregion
    }
}
