/*
 * Static string helpers for joining values, reading table text, showing numbers and parsing
 * tolerantly. Every number conversion uses InvariantCulture, so results do not depend on the
 * device locale. The parsers never throw on bad input and fall back to zero, false or a supplied
 * default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 字符串工具：拼接、与数值/枚举的转换（固定使用InvariantCulture）、富文本颜色等
    /// </summary>
    public static class StringUtils
    {
        #region 颜色

        public static Color ColorWhite { get { return Color.white; } }

        public static Color ColorOrange { get { return new Color(1f, 0.5f, 0f, 1f); } }

        /// <summary>
        /// 用富文本颜色包住文本，color形如"#7AB6EF"
        /// </summary>
        public static string FormatColor(string text, string color)
        {
            // Example: ("Hi", "#FF0000") gives <color=#FF0000>Hi</color>.
            return LinkText("<color=", color, ">", text, "</color>");
        }

        #endregion

        #region 拼接

        public static string LinkText(params object[] contents)
        {
            if (null == contents)
            {
                return string.Empty;
            }
            var builder = new StringBuilder();
            foreach (var content in contents)
            {
                // A null item adds nothing, and every other item is converted with the invariant
                // culture, so the float 1.5 always prints with a dot.
                builder.Append(null == content ? string.Empty : Convert.ToString(content, CultureInfo.InvariantCulture));
            }
            return builder.ToString();
        }

        /// <summary>
        /// 把表格中写作"\n"的两个字符转成换行
        /// </summary>
        public static string TransformString(string text)
        {
            return string.IsNullOrEmpty(text) ? string.Empty : text.Replace("\\n", "\n");
        }

        /// <summary>
        /// 取最后一个分隔符之后的部分
        /// </summary>
        public static string GetLastSplitString(this string text, char separator)
        {
            if (null == text)
            {
                return string.Empty;
            }
            // LastIndexOf returns -1 when the separator is absent, so adding 1 keeps the whole
            // string. For example, "a/b/c" with '/' gives "c".
            return text.Substring(text.LastIndexOf(separator) + 1);
        }

        /// <summary>
        /// 数值过万时以"万"为单位显示
        /// </summary>
        public static string ShowMillionUnits(long value, bool isShowDecimal = true)
        {
            // For magnitudes of 10000 and above, 12345 gives "1.23万" when decimals are shown and
            // "1万" otherwise, because long division truncates.
            if (Math.Abs(value) < 10000)
            {
                return value.ToString(CultureInfo.InvariantCulture);
            }
            if (isShowDecimal)
            {
                return (value / 10000.0).ToString("0.##", CultureInfo.InvariantCulture) + "万";
            }
            return (value / 10000).ToString(CultureInfo.InvariantCulture) + "万";
        }

        /// <summary>
        /// 估算文本显示宽度后回调：全角字符计一个字号，半角计半个
        /// </summary>
        public static void GetStrWight(string text, string fontPath, int fontSize, Action<int> callback)
        {
            var width = 0;
            foreach (var c in text ?? string.Empty)
            {
                // A character below 0x80 counts as half the font size rounded up, and any other
                // character counts as the full size; with size 25 that is 13 and 25. The callback
                // runs before the method returns.
                width += c < 0x80 ? (fontSize + 1) / 2 : fontSize;
            }
            if (null != callback)
            {
                callback(width);
            }
        }

        #endregion

        #region 转换

        public static int ToInt(this string text)
        {
            int value;
            // When the integer parse fails, as with "3.7", the text is parsed as a float and
            // truncated to 3. Text that parses as neither gives 0.
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                value = (int)ToFloat(text);
            }
            return value;
        }

        public static uint ToUInt(this string text)
        {
            uint value;
            // The result of TryParse is not checked, so decimal, negative or invalid text gives 0
            // with no fallback.
            uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static long ToLong(this string text)
        {
            long value;
            if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                // Uses the same fallback as ToInt, but through a double.
                value = (long)ToDouble(text);
            }
            return value;
        }

        public static ulong ToULong(this string text)
        {
            ulong value;
            ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static float ToFloat(this string text)
        {
            return (float)ToDouble(text);
        }

        private static double ToDouble(string text)
        {
            double value;
            // NumberStyles.Float accepts signs, decimal points and exponents but not thousands
            // separators. A failed parse yields 0.
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        /// <summary>
        /// "1"/"true"为真，"0"/"false"为假（不区分大小写），其余按非零数值判断
        /// </summary>
        public static bool ToBool(this string text)
        {
            bool value;
            // bool.TryParse accepts only "true" and "false", ignoring case, so "1" falls through
            // to the nonzero numeric test. Text that is neither gives false.
            if (bool.TryParse(text, out value))
            {
                return value;
            }
            return 0 != ToDouble(text);
        }

        public static int[] ToIntArray(string text, string separator)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new int[0];
            }
            // Empty elements are kept and become 0; for example, "1,,3" split on "," gives
            // [1,0,3].
            var elements = text.Split(new[] {separator}, StringSplitOptions.None);
            var values = new int[elements.Length];
            for (var i = 0; i < elements.Length; ++i)
            {
                values[i] = ToInt(elements[i]);
            }
            return values;
        }

        /// <summary>
        /// 按名称（或数值）转成枚举，失败时返回默认值
        /// </summary>
        public static T ToEnum<T>(this string text, T defaultValue)
        {
            if (string.IsNullOrEmpty(text) || !typeof(T).IsEnum)
            {
                return defaultValue;
            }
            object value;
            // Matching is case-sensitive. Numeric text also succeeds even when no member has that
            // value.
            if (Enum.TryParse(typeof(T), text.Trim(), false, out value))
            {
                return (T)value;
            }
            return defaultValue;
        }

        #endregion
    }
}
