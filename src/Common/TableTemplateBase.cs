namespace com.bribevex.Common
{
    public interface ITableTemplateBase
    {

        /// <summary>
        ///     获取表格的唯一ID。
        /// </summary>
        int TemplateId { get; set; }

        /// <summary>
        ///     获取表格的行索引。
        /// </summary>
        int LineIndex { get; }

        /// <summary>
        ///     映射表格数据。
        /// </summary>
        /// <param name="readLine"></param>
        void MapData(ITableSerializer readLine);

        /// <summary>
        ///     后期处理。
        /// </summary>
        void PostImportData();
    }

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
