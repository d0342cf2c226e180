/*
 * Maps one idiom row, keeping its texts as integer ids that the getters resolve through
 * LanguageManager on each read. During post-import it collects every row into a static list. A
 * skipped column sits before most ids and is not read by the client.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public class TableTemplateDianGuWord : TableTemplateBase
    {
        public TableTemplateDianGuWord(int lineIndex) : base (lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.SkipField(LineIndex);
            // Each SkipField advances past a column the client does not use, so these calls must
            // stay in step with the table's column order.
            s.Parse(LineIndex, ref IdiomId);
            s.Parse(LineIndex, ref PinYin);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref AuthorId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref ExplainId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref SourceId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref DianGuId);
            s.Parse(LineIndex, ref Icon);
        }

        public override void PostImportData()
        {
            base.PostImportData();
            // Rows are appended in the order PostImportData visits them. Nothing in this file
            // clears the list, so every call adds one more entry.
            IdiomDianGuList.Add(this);
        }

        #region ITableTemplate getter
        public string Idiom
        {
            get
            {
                return LanguageManager.ToContent(IdiomId);
            }
        }

        public string Author
        {
            get
            {
                return LanguageManager.ToContent(AuthorId);
            }
        }

        public string Explain
        {
            get
            {
                return LanguageManager.ToContent(ExplainId);
            }
        }

        public string Source
        {
            get
            {
                return LanguageManager.ToContent(SourceId);
            }
        }

        public string DianGu
        {
            get
            {
                return LanguageManager.ToContent(DianGuId);
            }
        }
        #endregion

        public int IdiomId;
        public string PinYin;
        public int AuthorId;
        public int ExplainId;
        public int SourceId;
        public int DianGuId;
        public string Icon;

        /// <summary>
        /// Shared by all rows; it holds only what PostImportData has added so far.
        /// </summary>
        public static readonly List<TableTemplateDianGuWord> IdiomDianGuList = new List<TableTemplateDianGuWord>();
    }
}
