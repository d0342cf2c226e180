/*
 * Static helpers shared across the game: named numeric constants, bit get/set on ints,
 * tolerance-based float and double equality, random picks built on UnityEngine.Random, saturating
 * addition and divide-by-zero-tolerant division, clamping, rounding, range tests and degree-based
 * trigonometry. Most methods are extension methods, and several build on each other: the list and
 * array pickers go through the int Random overload, and the float and double division helpers go
 * through IsEqual to detect a zero denominator.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public static class MathUtils
    {
        #region 常量

        public const short		ShortInvalid = -1;
        public const int		IntOne = 1;
        public const int		IntInvalid = -1;
        public const int		IntMaxValue = int.MaxValue;
        public const int		IntZero = 0;
        public const int		IntTen = 10;
        public const long		IntThousand = 1000;

        public const uint		UIntInvalid = uint.MaxValue;
        public const uint		UIntZero = 0;
        public const long		LongInvalid = -1;
        public const long		LongZero = 0;
        public const ulong		ULongInvalid = ulong.MaxValue;
        public const ulong		ULongZero = 0;
        public const float		FloatOne = 1;
        public const float		FloatMinusOne = -1;
        public const float		FloatInvalid = -1;
        public const float		FloatZero = 0;
        public const float		FloatHalf = 0.5f;
        public const float		FloatOnePercent = 0.01f;
        public const float		FloatOneQianPercent = 0.001f;
        public const float		FloatOneWanPercent = 0.0001f;

        public const double		DoubleInvalid = -1;
        public const double		DoubleZero = 0;

        public const int		True = 1;
        public const int		False = 0;

        //单位转换
        public const long		BytesPerKb = 1024;
        public const long		KbPerMb = 1024;
        public const long		BytesPerMb = 1024 * 1024;
        /// <summary>
        /// Reciprocals of the 1024 factors, so a byte count times MbPerByte gives megabytes.
        /// </summary>
        public const float		KbPerByte = 1.0f / 1024.0f;
        public const float		MbPerKb = 1.0f / 1024.0f;
        public const float		MbPerByte = 1.0f / (1024.0f * 1024.0f);
        public const float		CircleDegree = 360;					//整圆度数
        public const float		HalfCircleDegree = 180;				//半圆度数
        #endregion

        /// <summary>
        /// mask is a bit index, not a bit pattern: for src 6 (binary 110) and mask 1 the result is
        /// 1, and for mask 0 it is 0.
        /// </summary>
        public static int GetIntSomeBit(int src, int mask)
        {
            return (src >> mask) & 1;
        }

        /// <summary>
        /// Changes the caller's variable through ref and also returns the new value; with src 0,
        /// mask 3 and flag true, src becomes 8.
        /// </summary>
        public static int SetIntSomeBit(ref int src, int mask, bool flag)
        {
            if (flag == false)
                return src &= ~(1 << mask);
            else
                return src |= (1 << mask);
        }
        /// <summary>
        /// Two values count as equal when their difference lies within plus or minus Mathf.Epsilon,
        /// the smallest positive float.
        /// </summary>
        [IFix.Core.IDTag(1)]
        public static bool IsEqual(this double sdouble, double ddouble)
        {
            return (sdouble - ddouble) <= Mathf.Epsilon && (sdouble - ddouble) >= -Mathf.Epsilon;
        }
        [IFix.Core.IDTag(0)]
        public static bool IsEqual(this float sfloat, float dfloat)
        {
            return (sfloat - dfloat) <= Mathf.Epsilon && (sfloat - dfloat) >= -Mathf.Epsilon;
        }
        /// <summary>
        /// Only exactly 1 maps to true, so 2 or -1 give false.
        /// </summary>
        public static bool IntToBool(this int value)
        {
            return value == 1;
        }        

        public static int BoolToInt(this bool value)
        {
            return value ? 1 : 0;
        }

        /// <summary>
        /// Convert.ToSingle parses with the current culture and throws FormatException on text it
        /// cannot read.
        /// </summary>
        public static float StringToFloat(this string value)
        {
            return System.Convert.ToSingle(value);
        }

        /// <summary>
        /// Unity's float Range includes both ends, while the int overload below excludes max, which
        /// makes Random(0, count) a valid index.
        /// </summary>
        [IFix.Core.IDTag(0)]
        public static float Random(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }
        [IFix.Core.IDTag(1)]
        public static int Random(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// Returns default(T) for a null or empty list, which a caller cannot tell apart from a
        /// stored default value.
        /// </summary>
        public static T Random<T>(List<T> values)
        {
            if (values == null || values.Count <= 0)
                return default(T);

            return values[Random(0, values.Count)];
        }

        /// <summary>
        /// 无重复的随机序列
        /// </summary>
        /// <param name="values">原序列</param>
        /// <param name="count">长度</param>
        /// <returns>随机序列</returns>
        public static List<T> Random<T>(List<T> values, int count)
        {
            // Invalid requests, including count larger than the list, hand back the same list
            // instance rather than a new one.
            if (values == null || count <= 0 || values.Count <= 0 || values.Count < count)
                return values;

            List<T> rList = new List<T>();
            List<T> rPool = new List<T>(values);

            // Each pick is removed from the copied pool, so no element repeats and the loop ends
            // after count picks because the pool starts with at least count items.
            while (rList.Count < count)
            {
                int rIndex = Random(0, rPool.Count);
                rList.Add(rPool[rIndex]);
                rPool.RemoveAt(rIndex);
            }

            return rList;
        }

        public static T Random<T>(params T[] values)
        {
            if (values == null || values.Length == 0)
                return default(T);

            return values[Random(0, values.Length)];
        }
        /// <summary>
        /// First chooses one range uniformly, then a float between that range's x and y, so narrow
        /// and wide ranges are equally likely to be chosen.
        /// </summary>
        [IFix.Core.IDTag(2)]
        public static float Random(Vector2[] ranges)
        {
            if (ranges == null || ranges.Length == 0)
                return 0;

            int rRangIndex = Random(0, ranges.Length);
            return Random(ranges[rRangIndex].x, ranges[rRangIndex].y);
        }

        /// <summary>
        /// Overflow is only possible when both operands share a sign; it happened if the wrapped
        /// sum's sign differs from a, e.g. 30000 + 10000 wraps to -25536.
        /// </summary>
        public static bool IsShortAddOverflow(this short a, short b)
        {
            int c = (short)(a + b);
            return ((a ^ b) >= 0 && (a ^ c) < 0);
        }

        public static short SafeAddShort(this short a, short b)  //short不要相加
        {
            bool overflow = (a ^ b) >= 0 && (a ^ (short)(a + b)) < 0;
            // On overflow the result saturates toward a's sign, so 30000 + 10000 returns
            // short.MaxValue.
            return overflow ? (a < 0 ? short.MinValue : short.MaxValue) : ((short)(a + b));
        }

        public static bool IsIntAddOverflow(this int a, int b)
        {
            int c = (a + b);
            return ((a ^ b) >= 0 && (a ^ c) < 0);
        }

        /// <summary>
        /// Relies on the sum wrapping in the default unchecked context and detects that wrap with
        /// the same sign test as IsIntAddOverflow.
        /// </summary>
        public static int SafeAddInt(this int a, int b)
        {
            bool overflow = (a ^ b) >= 0 && (a ^ (a + b)) < 0;
            return overflow ? (a < 0 ? int.MinValue : IntMaxValue) : ((int)(a + b));
        }

        public static bool IsLongAddOverflow(this long a, long b)
        {
            long c = (a + b);
            return ((a ^ b) >= 0 && (a ^ c) < 0);
        }

        public static long SafeAddLong(this long a, long b)
        {
            bool overflow = (a ^ b) >= 0 && (a ^ (a + b)) < 0;
            return overflow ? (a < 0 ? long.MinValue : long.MaxValue) : ((long)(a + b));
        }

        /// <summary>
        /// A zero denominator yields 0 instead of throwing DivideByZeroException.
        /// </summary>
        public static int SafeDivideInt(this int numerator, int denominator)
        {
            return denominator != 0 ? (numerator / denominator) : (0);
        }

        public static long SafeDivideLong(this long numerator, long denominator)
        {
            return denominator != 0 ? (numerator / denominator) : (0);
        }

        public static float SafeDivideFloat(this float numerator, float denominator)
        {
            // A denominator within Mathf.Epsilon of zero yields 0 instead of Infinity or NaN.
            return denominator.IsEqual(0) == false ? (numerator / denominator) : (0);
        }

        public static double SafeDivideDouble(this double numerator, double denominator)
        {
            return denominator.IsEqual(0) == false ? (numerator / denominator) : (0);
        }
        /// <summary>
        /// Bounds may be given in either order; they are swapped so 5 clamped with (10, 0) still
        /// lies in [0, 10] and returns 5.
        /// </summary>
        [IFix.Core.IDTag(0)]
        public static float MinMax(this float value, float left, float right)
        {
            float leftValue, rightValue;
            
            if (left < right)
            {
                leftValue = left;
                rightValue = right;
            }
            else
            {
                leftValue = right;
                rightValue = left;
            }

            // Min < value < Max
            return System.Math.Min(System.Math.Max(value, leftValue), rightValue);
        }
        [IFix.Core.IDTag(1)]
        public static long MinMax(this long value, long left, long right)
        {
            long leftValue, rightValue;

            if (left < right)
            {
                leftValue = left;
                rightValue = right;
            }
            else
            {
                leftValue = right;
                rightValue = left;
            }

            if (value < leftValue)
            {
                value = leftValue;
            }
            if (value > rightValue)
            {
                value = rightValue;
            }

            return value;
        }
        /// <summary>
        /// Widens to long and reuses the long clamp; the result lies between two int bounds, so the
        /// cast back cannot lose data.
        /// </summary>
        [IFix.Core.IDTag(2)]
        public static int MinMax(this int value, int left, int right)
        {
            return (int)MinMax((long)value, (long)left, (long)right);
        }
        /// <summary>
        /// Math.Round on the widened value uses banker's rounding by default, and precision must be
        /// between 0 and 15 or it throws.
        /// </summary>
        [IFix.Core.IDTag(0)]
        public static float HoldPrecision(this float value, int precision)
        {
            return (float)System.Math.Round(value, precision);
        }
        [IFix.Core.IDTag(1)]
        public static Vector2 HoldPrecision(this Vector2 value, int precision)
        {
            return new Vector2(HoldPrecision(value.x, precision), HoldPrecision(value.y, precision) );
        }
        [IFix.Core.IDTag(2)]
        public static Vector3 HoldPrecision(this Vector3 value, int precision)
        {
            return new Vector3(HoldPrecision(value.x, precision), HoldPrecision(value.y, precision), HoldPrecision(value.z, precision) );
        }
        [IFix.Core.IDTag(3)]
        public static Vector4 HoldPrecision(this Vector4 value, int precision)
        {
            return new Vector4(HoldPrecision(value.x, precision), HoldPrecision(value.y, precision), HoldPrecision(value.z, precision), HoldPrecision(value.w, precision) );
        }

        /// <summary>
        /// Endpoints count as inside and may come in either order; for 5 with bounds 10 and 0, 5 -
        /// 10 &gt; 0 is false and 5 - 0 &gt; 0 is true, so the differing signs give true.
        /// </summary>
        public static bool IsBetweenTwo(this float value, float leftValue, float rightValue)
        {
            if (value.IsEqual(leftValue) || value.IsEqual(rightValue))
                return true;

            //较大减较小之后 端点值小于0  刚好中间值减两端点值都是 小于0 大于0   或者 大于0  小于0（不存在两个都是大于0或小于0的情况，因为两个 端点值大于0 中间值只能大于 两端点值之中 或者 小于两端点值之中  所以不存在两个都是大于0或小于0的情况）
            return (value - leftValue > 0) != (value - rightValue > 0);
        }

        /// <summary>
        /// Works for negatives too, because in two's complement -3 &amp; 1 is 1.
        /// </summary>
        public static bool IsOdd(int n)
        {
            return System.Convert.ToBoolean(n & 1);
        }

        /// <summary>
        /// Scales value by the sine of an angle in degrees, so 2f.Sin(30) is about 1.
        /// </summary>
        public static float Sin(this float value, float angle)
        {
            //弧度 = 角度/180 * Math.PI;
            double degreeToRadians = System.Math.PI * angle / HalfCircleDegree;
            return (float)(value * System.Math.Sin(degreeToRadians) );
        }

        public static float Cos(this float value, float angle)
        {
            //弧度 = 角度/180 * Math.PI;
            double degreeToRadians = System.Math.PI * angle / HalfCircleDegree;
            return (float)(value * System.Math.Cos(degreeToRadians) );
        }

        /// <summary>
        /// Returns the direction from startPos to endPos in degrees, counterclockwise from +x and
        /// within -180 to 180; from (0,0) to (0,1) it gives 90.
        /// </summary>
        public static double AngleOfPoint(this Vector2 startPos, Vector2 endPos) //计算点的角度
        {
            return System.Math.Atan2(endPos.y - startPos.y, endPos.x - startPos.x) * 180 / System.Math.PI;
        }       
    }
}
