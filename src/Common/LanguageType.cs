/*
 * Language ids with explicit values from 0 to 2.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 语言类型
    /// </summary>
    public enum LanguageType
    {
        SimplifiedChinese = 0,
        TraditionalChinese = 1,
        English = 2,
    }

}
