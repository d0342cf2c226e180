/*
 * Exposes an enum string and a comment for a table-driven enum entry.
 */
namespace com.bribevex.Common
{
    public interface ITableTemplateEnum
    {
        string EnumString { get; }
        string Comment { get; }
    }
}
