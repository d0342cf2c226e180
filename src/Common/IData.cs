/*
 * Declares one parameterless method, PostImportData, for data types to implement.
 */
namespace com.bribevex.Common
{
    public interface IData
    {
        void PostImportData();
    }
}
