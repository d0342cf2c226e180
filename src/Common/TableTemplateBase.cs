/*
 * Base for one row of a data table. MapData reads the row's first field as TemplateId, and
 * subclasses call it before parsing their own columns in order. PostImportData is an empty hook
 * for subclasses to override.
 */
namespace com.bribevex.Common
{
    public abstract class TableTemplateBase : ITableTemplateBase, IData
    {
        private int _templateId;
        private int _lineIndex = -1;

        public int TemplateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        public int LineIndex
        {
            get { return _lineIndex; }
        }

        protected TableTemplateBase(int lineIndex)
        {
            _lineIndex = lineIndex;
        }
        public virtual void MapData(ITableSerializer s)
        {
            s.Parse(LineIndex, ref _templateId);
        }
        public virtual void PostImportData()
        {
        }
    }
}
