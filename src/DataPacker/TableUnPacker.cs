/*
 * 表格包格式（纯文本，UTF-8，可带BOM）：
 *   - 每张表一段，段首一行为"[表名]"，表名即TableLoader中注册的名称，如"[text_dict]"；
 *   - 其后每行是一行数据，单元格以制表符(\t)分隔，第0列为Id；没有表头行，第一行数据决定列数，
 *     列数不同的行会被TableSerializer记录错误后跳过，因此空单元格也要保留其制表符；
 *   - 空行与以"#"开头的行被忽略；单元格内不能含制表符和换行（需要换行的文本写作"\n"两个字符）；
 *   - 数组、向量等单元格内部以"|"分隔，枚举写名称，时间写"hh:mm:ss"，与TableSerializer的解析一致。
 * 解包后每个不同的单元格文本在StringCache中只存一次（下标0为空串），单元格以ushort下标引用，
 * 故一个包内不同的文本最多65536个。
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;

namespace DataPacker
{
    /// <summary>
    /// 表格包解包器：把纯文本表格包拆成表名、各表的行列（字符串下标）与共享的字符串缓存
    /// </summary>
    public class TableUnPacker
    {
        private readonly string _content;

        /// <summary>
        /// Reverse lookup of StringCache, from text to its index, so each distinct cell text is
        /// stored only once.
        /// </summary>
        private readonly Dictionary<string, ushort> _stringIndexes = new Dictionary<string, ushort>();

        public List<string> TableNames { get; private set; }

        /// <summary>
        /// 每张表的内容：行 × 单元格，单元格为StringCache的下标
        /// </summary>
        public List<List<List<ushort>>> TableContents { get; private set; }

        public List<string> StringCache { get; private set; }

        public int TableCount
        {
            get { return TableNames.Count; }
        }

        public TableUnPacker(string content)
        {
            _content = content ?? string.Empty;
            TableNames = new List<string>();
            TableContents = new List<List<List<ushort>>>();
            StringCache = new List<string>();
        }

        public void UnpackAll()
        {
            TableNames.Clear();
            TableContents.Clear();
            StringCache.Clear();
            _stringIndexes.Clear();
            // Reserves index 0 for the empty string before any table text, so every empty cell
            // maps to 0.
            GetStringIndex(string.Empty);

            List<List<ushort>> rows = null;
            // Strips a leading BOM, then splits on '\n'; the '\r' of Windows line endings is
            // removed from each line below.
            var lines = _content.TrimStart('\uFEFF').Split('\n');
            for (var i = 0; i < lines.Length; ++i)
            {
                var line = lines[i].TrimEnd('\r');
                // A line of only whitespace is skipped, but a line with spaces before '#' is kept
                // as data, since the '#' test uses the untrimmed line.
                if (0 == line.Trim().Length || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                // For a header "[name]", the text between the brackets is trimmed and a new row
                // list starts, so later data lines go to this table; a repeated name adds a second
                // table with the same name.
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    rows = new List<List<ushort>>();
                    TableNames.Add(line.Substring(1, line.Length - 2).Trim());
                    TableContents.Add(rows);
                    continue;
                }
                // Data before the first header belongs to no table; it is logged with its 1-based
                // line number and dropped.
                if (null == rows)
                {
                    LogManager.LogError("table pack line ", i + 1, " is outside any table");
                    continue;
                }
                // Every tab adds one cell, so "a\t\tb" gives three cells with the middle one at
                // index 0.
                var cells = line.Split('\t');
                var row = new List<ushort>(cells.Length);
                foreach (var cell in cells)
                {
                    row.Add(GetStringIndex(cell));
                }
                rows.Add(row);
            }
        }

        private ushort GetStringIndex(string text)
        {
            ushort index;
            if (_stringIndexes.TryGetValue(text, out index))
            {
                return index;
            }
            // Indexes 0 to 65535 fit a ushort, so the cache can hold 65536 texts; when Count is
            // already 65536, the next new text throws.
            if (StringCache.Count > ushort.MaxValue)
            {
                throw new InvalidOperationException("table pack holds more than 65536 different strings");
            }
            index = (ushort)StringCache.Count;
            StringCache.Add(text);
            _stringIndexes.Add(text, index);
            return index;
        }
    }
}
