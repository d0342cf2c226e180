/*
 * Looks up text_dict rows either by the int value of a TextDictType or by the string in each row's
 * Enum column, then formats the row's text with optional arguments. ReInit fills the name index
 * from the DataManager's rows, and a lookup by name fills it on first use when it is empty. When a
 * lookup by id misses, it retries with the enum member's name.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 文本字典：text_dict表中Id为(int)TextDictType的行，也可按Enum列的名称查找；按当前语言取文本后格式化
    /// </summary>
    public class TextDict
    {
        private readonly DataManager _dataManager;

        private readonly Dictionary<string, TableTemplateTextDict> _enumTemplates = new Dictionary<string, TableTemplateTextDict>();

        public TextDict(DataManager dataManager)
        {
            _dataManager = dataManager;
        }

        /// <summary>
        /// 表格加载后重建名称索引
        /// </summary>
        public void ReInit()
        {
            _enumTemplates.Clear();
            _dataManager.TableTemplatesForeach<TableTemplateTextDict>(template =>
            {
                if (!string.IsNullOrEmpty(template.Enum))
                {
                    // A later row with the same Enum string replaces an earlier one.
                    _enumTemplates[template.Enum] = template;
                }
            });
        }

        public string GetString(TextDictType type, params object[] args)
        {
            var template = _dataManager.GetTableData<TableTemplateTextDict>((int)type);
            if (null == template)
            {
                return GetString(type.ToString(), args);
            }
            return Format(template.GetText(), args);
        }

        public string GetString(string enumString, params object[] args)
        {
            // The index also stays empty when no row has an Enum value, and in that case ReInit
            // reruns on every call.
            if (0 == _enumTemplates.Count)
            {
                ReInit();
            }
            TableTemplateTextDict template;
            if (!_enumTemplates.TryGetValue(enumString, out template))
            {
                LogManager.LogError("text_dict not found: ", enumString);
                return string.Empty;
            }
            return Format(template.GetText(), args);
        }

        private static string Format(string text, object[] args)
        {
            if (string.IsNullOrEmpty(text) || null == args || 0 == args.Length)
            {
                // Without arguments the text is returned unchanged, so literal braces need no
                // escaping.
                return text ?? string.Empty;
            }
            try
            {
                return string.Format(text, args);
            }
            catch (FormatException)
            {
                // Placeholders that do not match the arguments are logged, and the unformatted
                // text is returned instead of throwing.
                LogManager.LogError("text_dict format error: ", text);
                return text;
            }
        }
    }
}
