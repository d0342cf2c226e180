/*
 * A table array element that maps or skips its fields through a serializer and reports whether it
 * is valid.
 */
namespace com.bribevex.Common
{
    public interface ITableDataArrayElement
    {
        void MapData(ITableSerializer s,int lineIndex);
        void SkipField(ITableSerializer s, int lineIndex);
        bool Valid { get; }
    }
}
