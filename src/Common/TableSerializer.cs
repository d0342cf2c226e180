/*
 * Reads typed fields from a table whose cells are stored as ushort indices into a shared string
 * list. Each row has its own column cursor. A caller starts a row with CheckRow, which resets that
 * row's cursor to 0 and compares its width with row 0. The caller then calls Parse or SkipField
 * once per field, in column order. Each Parse overload hands off to a private Set, which reads the
 * cell under the cursor through PreSetCheckEmpty, converts it and advances the cursor. Empty cells
 * give a per-type default, and conversion exceptions inside Set are caught and logged, so one bad
 * cell does not shift later fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using IFix;


namespace com.bribevex.Common
{
    /// <summary>
    /// Bound to one table's rows at construction. The cursor array is sized once from the row count
    /// then and is not reallocated afterwards.
    /// </summary>
    public class TableSerializer : ITableSerializer
    {
        /// <summary>
        /// Used only to name the table in log messages.
        /// </summary>
        private string _fileName;

        /// <summary>
        /// Each inner list is one row, and each ushort is an index into _stringCashe, so a table
        /// can reference at most 65,536 distinct strings. Cell [row][0] is also read as the row id
        /// by GetRowId.
        /// </summary>
        private readonly List<List<ushort>> _fieldStrings;      //_fieldStrings行数对应row 列数对应column
        /// <summary>
        /// Pool of cell texts shared by all rows; a cell's text is
        /// _stringCashe[_fieldStrings[row][col]]. A null or empty entry here is treated as an empty
        /// cell by PreSetCheckEmpty.
        /// </summary>
        private readonly List<string> _stringCashe;

        /// <summary>
        /// Holds one entry per row, indexed like _fieldStrings, giving the next column to read.
        /// CheckRow sets it to 0 and EndParseColumn increments it. Because each row keeps its own
        /// position, reads on different rows do not disturb each other.
        /// </summary>
        private int[] _currentColumns;  //每一行当前解析的列数下标
        public int RowCount
        {
            get
            {
                // With no content attached the count is 0, which also makes the cursor array built
                // in the constructor zero-length.
                if (_fieldStrings == null)
                {
                    return 0;
                }

                return _fieldStrings.Count;
            }
        }

        private int ColumnCount
        {
            get
            {
                // Returns 0 when there are no rows or row 0 is null. With a width of 0, every
                // PreSetCheckEmpty range check fails and each Set falls back to its default.
                if (_fieldStrings == null || _fieldStrings.Count <= 0 || _fieldStrings[0] == null)
                {
                    return 0;
                }

                return _fieldStrings[0].Count;   //读取第一条非标题行的列数作为总列数，如果之后的数据有多余列则不解析
            }
        }

        public TableSerializer(string fileName, List<List<ushort>> tableContent, List<string> stringCashe)
        {
            _fileName = fileName;
            _fieldStrings = tableContent;
            // _fieldStrings must be assigned before this line, because RowCount reads it. Sizing
            // the array first would give a zero-length cursor array.
            _currentColumns = new int[RowCount];
            _stringCashe = stringCashe;
        }

        #region Method: ITableSerializer
        /// <summary>
        /// Each non-generic Parse overload reads the current cell of the given row into value and
        /// moves that row's cursor on by one column. Returning this lets a row's fields be read as
        /// a chain, such as Parse(i, ref id).Parse(i, ref name), in the same order as the columns.
        /// </summary>
        public ITableSerializer Parse(int lineIndex, ref Int32 value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref UInt32 value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref bool value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref Int64 value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref UInt64 value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref float value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref string value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref string[] value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref int[] value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref float[] value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref Vector2 value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref Vector3 value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        public ITableSerializer Parse(int lineIndex, ref Vector4 value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        /// <summary>
        /// Expects an r|g|b cell of 0 to 255 values, turned into 0 to 1 channels. Alpha keeps
        /// whatever the caller passed in.
        /// </summary>
        public ITableSerializer Parse(int lineIndex, ref Color value)
        {
            Set(lineIndex, ref value);
            return this;
        }

        /// <summary>
        /// Only enum types are parsed. For any other T, value becomes defualtEnumValue and the
        /// column is still consumed.
        /// </summary>
        public ITableSerializer Parse<T>(int lineIndex, ref T value, T defualtEnumValue)
        {
            Set(lineIndex, ref value, defualtEnumValue);
            return this;
        }

        /// <summary>
        /// Reads a '|'-separated list of enum names. For a non-enum T with a non-empty cell, value
        /// is left as passed, though the column is still consumed.
        /// </summary>
        public ITableSerializer Parse<T>(int lineIndex, ref T[] value, T defualtEnumValue)
        {
            Set(lineIndex, ref value, defualtEnumValue);
            return this;
        }

        /// <summary>
        /// Consumes a column without reading it, so later Parse calls stay aligned with their
        /// columns.
        /// </summary>
        public void SkipField(int lineIndex)
        {
            EndParseColumn(lineIndex);
        }

        /// <summary>
        /// Call this before a row's first Parse, because it is the only place the cursor goes back
        /// to 0. It returns false when the row index is outside the table or the row's width
        /// differs from ColumnCount. Example: row 0 has 5 cells and this row has 4, so the check
        /// logs and returns false.
        /// </summary>
        public bool CheckRow(int lineIndex)
        {
            _currentColumns[lineIndex] = 0;     //开始新的一行解析 从0开始
            if (lineIndex < 0 || lineIndex >= _fieldStrings.Count)
            {
                LogManager.LogError("table[", _fileName, "] _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "], max row count[", _fieldStrings.Count, "]");
                return false;
            }

            // This is an exact comparison, so rows both shorter and wider than row 0 fail it.
            if (_fieldStrings[lineIndex].Count != ColumnCount)
            {
                LogManager.LogError("table[", _fileName, "] row[", lineIndex, "], column count[", _fieldStrings[lineIndex].Count, "], max column count[", ColumnCount, "]");
                EndParseColumn(lineIndex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// PreSet之前进行的callback　检查当前解析index是否合法以及subString是否未空 如果为空实际返回false 实际返回true
        /// </summary>
        /// <param name="lineIndex">行下标</param>
        /// <param name="subString">如果当前单元格有值返回对应string</param>
        /// <returns>将要赋值结果值是否为空</returns>
        private bool PreSetCheckEmpty(int lineIndex, ref string subString)
        {
            //整行已解析过 表示属性列数不足  _currentColumns[lineIndex]表示将要解析的属性下标
            if (_currentColumns[lineIndex] < 0 || _currentColumns[lineIndex] >= ColumnCount || _currentColumns[lineIndex] >= _fieldStrings[lineIndex].Count)
            {
                // Reached when the cursor is negative or at or past ColumnCount or this row's own
                // width, for example a sixth Parse on a five-column row. On this path subString
                // keeps the value the caller passed in.
                LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), "] line[", lineIndex, "], column[", _currentColumns[lineIndex], "], max column count[", ColumnCount, "]");
                return false;
            }

            // Uses a two-step lookup: the row's ushort at the cursor selects the text in the
            // shared pool. Example: row [3, 0, 7] with cursor 2 yields _stringCashe[7].
            subString = _stringCashe[_fieldStrings[lineIndex][_currentColumns[lineIndex]]];
            if (string.IsNullOrEmpty(subString))  //如果属性赋值为空 如果组织时对空值进行了优化 那么subString将为空
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// An empty or out-of-range cell yields -1. If the conversion throws, the exception is
        /// logged and value keeps what it held before the call.
        /// </summary>
        private void Set(int lineIndex, ref Int32 value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = -1;
                    return;
                }
                value = StringUtils.ToInt(subString);
            }
            catch (Exception e)
            {
                // The log names the table, the row id from column 0 and the cell position. The
                // cursor still points at the failing column here, because it has not yet been
                // advanced.
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                // The finally block runs on the early return and after an exception, so each call
                // consumes one column whatever the cell held.
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// Uses UInt32.MaxValue as the empty-cell result where the signed reader uses -1, because
        /// -1 cannot be stored in an unsigned value.
        /// </summary>
        private void Set(int lineIndex, ref UInt32 value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = UInt32.MaxValue;
                    return;
                }
                value = StringUtils.ToUInt(subString);
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }
        /// <summary>
        /// Unlike the numeric readers, an empty cell is logged as an error before falling back to
        /// false. The logged string is the empty text or, for an out-of-range cursor, string.Empty.
        /// </summary>
        private void Set(int lineIndex, ref bool value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] string:", subString);
                    value = false;
                    return;
                }
                value = StringUtils.ToBool(subString);
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }
        /// <summary>
        /// Empty or out-of-range cells give 0, so a real 0 and a missing value look the same to the
        /// caller.
        /// </summary>
        private void Set(int lineIndex, ref Int64 value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = 0;
                    return;
                }
                value = StringUtils.ToLong(subString);
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }
        /// <summary>
        /// As with Int64, an empty cell gives 0.
        /// </summary>
        private void Set(int lineIndex, ref UInt64 value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = 0;
                    return;
                }
                value = StringUtils.ToULong(subString);
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }
        /// <summary>
        /// An empty cell gives 0. Any other text goes to StringUtils.ToFloat.
        /// </summary>
        private void Set(int lineIndex, ref float value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = 0;
                    return;
                }
                value = StringUtils.ToFloat(subString);
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// An empty cell gives 0, and other text is converted with StringUtils.ToFloat before being
        /// stored in the double.
        /// </summary>
        private void Set(int lineIndex, ref double value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = 0;
                    return;
                }
                value = StringUtils.ToFloat(subString);
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// PreSetCheckEmpty writes straight into value, so a non-empty cell comes back as stored. A
        /// null or empty cell, or an out-of-range cursor, all end as string.Empty, never null.
        /// </summary>
        private void Set(int lineIndex, ref string value)
        {
            try
            {
                if (!PreSetCheckEmpty(lineIndex, ref value))
                {
                    value = string.Empty;
                }
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// The split keeps empty pieces, so "a||b" gives ["a", "", "b"]. An empty cell gives a
        /// zero-length array, not a null one.
        /// </summary>
        private void Set(int lineIndex, ref string[] value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = new string[0];
                    return;
                }
                value = subString.Split("|".ToCharArray());
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// Uses the same '|' separator as the other array readers, and an empty cell gives a
        /// zero-length array.
        /// </summary>
        private void Set(int lineIndex, ref int[] value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = new int[0];
                    return;
                }
                value = StringUtils.ToIntArray(subString, "|");
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// The result has one element per '|' piece, so "0.5|2" gives [0.5, 2].
        /// </summary>
        private void Set(int lineIndex, ref float[] value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = new float[0];
                    return;
                }
                string[] elements = subString.Split("|".ToCharArray());
                value = new float[elements.Length];
                for (int index = 0; index < elements.Length; ++index)
                {
                    // An empty piece is logged but still passed to ToFloat, so the array length
                    // always matches the piece count.
                    if (string.IsNullOrEmpty(elements[index]))
                    {
                        LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "]");
                    }

                    value[index] = StringUtils.ToFloat(elements[index]);
                }
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// Expects exactly two '|'-separated numbers, for example "1.5|2" gives (1.5, 2).
        /// </summary>
        private void Set(int lineIndex, ref Vector2 value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = Vector2.zero;
                    return;
                }
                string[] elements = subString.Split("|".ToCharArray());
                // Any other piece count, such as "1|2|3", is logged and gives Vector2.zero instead
                // of a partial vector.
                if (2 != elements.Length)
                {
                    LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " is not a Vector2 in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex] + "]");
                    value = Vector2.zero;
                    return;
                }
                value = new Vector2(StringUtils.ToFloat(elements[0]), StringUtils.ToFloat(elements[1]));
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// Expects exactly three '|'-separated numbers. An empty cell or a wrong piece count gives
        /// Vector3.zero.
        /// </summary>
        private void Set(int lineIndex, ref Vector3 value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = Vector3.zero;
                    return;
                }
                string[] elements = subString.Split("|".ToCharArray());
                if (3 != elements.Length)
                {
                    LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " is not a Vector3 in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex] + "]");
                    value = Vector3.zero;
                    return;
                }
                value = new Vector3(StringUtils.ToFloat(elements[0]), StringUtils.ToFloat(elements[1]), StringUtils.ToFloat(elements[2]));
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// Expects exactly four '|'-separated numbers. An empty cell or a wrong piece count gives
        /// Vector4.zero.
        /// </summary>
        private void Set(int lineIndex, ref Vector4 value)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    value = Vector4.zero;
                    return;
                }
                string[] elements = subString.Split("|".ToCharArray());
                if (4 != elements.Length)
                {
                    LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " is not a Vector4 in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex] + "]");
                    value = Vector4.zero;
                    return;
                }
                value = new Vector4(StringUtils.ToFloat(elements[0]), StringUtils.ToFloat(elements[1]), StringUtils.ToFloat(elements[2]), StringUtils.ToFloat(elements[3]));
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// There is no finally here, because the nested Vector3 Set already advances the cursor,
        /// and adding EndParseColumn would consume two columns. Example: "255|128|0" gives r 1, g
        /// about 0.502, b 0. An empty or malformed cell makes the nested call return zero, so the
        /// channels become black.
        /// </summary>
        private void Set(int lineIndex, ref Color value)
        {
            try
            {
                Vector3 vec = Vector3.one;
                Set(lineIndex, ref vec);
                vec = vec * (1f / 255f);
                value.r = vec.x;
                value.g = vec.y;
                value.b = vec.z;
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
        }

        /// <summary>
        /// The default is assigned first, so every early return, including the one for a non-enum T
        /// and the one for an empty cell, leaves value equal to defualtEnumValue.
        /// </summary>
        private void Set<T>(int lineIndex, ref T value, T defualtEnumValue)
        {
            try
            {
                value = defualtEnumValue;
                if (!typeof(T).IsEnum)
                {
                    return;
                }
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    return;
                }
                value = StringUtils.ToEnum<T>(subString, defualtEnumValue);

            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// Splits the cell on '|' and parses each name separately. Example: "A||B" gives [A,
        /// default, B] and logs one error for the empty middle piece.
        /// </summary>
        private void Set<T>(int lineIndex, ref T[] value, T defualtEnumValue)
        {
            try
            {
                string subString = string.Empty;
                if (!PreSetCheckEmpty(lineIndex, ref subString))
                {
                    // This runs before the enum check, so an empty cell gives a zero-length array
                    // even for a non-enum T.
                    value = new T[0];
                    return;
                }
                if (!typeof(T).IsEnum)
                {
                    return;
                }
                string[] elements = subString.Split("|".ToCharArray());
                value = new T[elements.Length];
                for (int index = 0; index < elements.Length; ++index)
                {
                    // Each element is set to the default before the empty check, so skipped
                    // elements hold defualtEnumValue rather than the type's zero value.
                    value[index] = defualtEnumValue; ;
                    if (string.IsNullOrEmpty(elements[index]))
                    {
                        LogManager.LogError("table[", _fileName, "] id[", GetRowId(lineIndex), " has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "]");
                        continue;
                    }
                    value[index] = StringUtils.ToEnum( elements[index], defualtEnumValue);
                }
            }
            catch (Exception e)
            {
                LogManager.LogException("table[", _fileName, "] id[", GetRowId(lineIndex), "] has invalid value in _fieldStrings[", lineIndex, "][", _currentColumns[lineIndex], "] because of ", e);
            }
            finally
            {
                EndParseColumn(lineIndex);
            }
        }

        /// <summary>
        /// Apart from CheckRow, this is the only place the cursor changes. It has no upper bound,
        /// so surplus Parse or SkipField calls move it past the row, and later reads then take the
        /// range-log path in PreSetCheckEmpty.
        /// </summary>
        private void EndParseColumn(int lineIndex)
        {
            ++_currentColumns[lineIndex];
        }

        /// <summary>
        /// Reads column 0 of the row as an int to label log messages. A missing table or an
        /// out-of-range row gives -1.
        /// </summary>
        private int GetRowId(int lineIndex)
        {
            if (_fieldStrings == null || lineIndex < 0 || lineIndex >= RowCount)
            {
                return -1;
            }
            return StringUtils.ToInt(_stringCashe[_fieldStrings[lineIndex][0]]);
        }
    }
}
