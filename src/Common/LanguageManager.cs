/*
 * Resolves localized text by id from the language table through ManagerMediator.DataManager,
 * picking the column from the static current LanguageType, and writes it into UI Text components.
 * LanguageTypeCount is computed once from the enum when the class is first used.
 */
using UnityEngine.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// 语言管理：当前语言与language表中按Id取文本
    /// </summary>
    public static class LanguageManager
    {
        /// <summary>
        /// 语言种类数，即表格中每行文本的列数
        /// </summary>
        public static readonly int LanguageTypeCount = TypeUtils.GetEnumCount<LanguageType>();

        /// <summary>
        /// 当前语言
        /// </summary>
        public static LanguageType LanguageType { get; set; }

        public static bool IsContainsContent(int id)
        {
            return ManagerMediator.DataManager.IsTableContainsRow<TableTemplateLanguage>(id);
        }

        /// <summary>
        /// 取language表中Id行的当前语言文本，不存在返回空串
        /// </summary>
        public static string ToContent(int id)
        {
            var template = ManagerMediator.DataManager.GetTableData<TableTemplateLanguage>(id);
            // A missing row and a null column text both fall back to an empty string, so this
            // method never returns null.
            return null == template ? string.Empty : template.GetContent(LanguageType) ?? string.Empty;
        }

        public static void SetText(this Text text, string content)
        {
            // A null Text is ignored and does not throw.
            if (null == text)
            {
                return;
            }
            text.text = content;
        }

        public static void SetText(Text text, int id)
        {
            SetText(text, ToContent(id));
        }
    }
}
