/*
 * A table template row with an id and a line index, which maps its fields from a serializer.
 */
namespace com.bribevex.Common
{
    public interface ITableTemplateBase : IData
    {
        int TemplateId { get; }
        int LineIndex { get; }

        void MapData(ITableSerializer s);
    }
}
