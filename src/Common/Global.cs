/*
 * Holds shared compile-time constants and static read-only values for the game: numeric limits and
 * timings, package-name strings, default positions, rotations and scales, a transparent colour, a
 * UTF-8 encoding without a byte-order mark, and an empty Type array. None of these values change
 * after the type is initialized.
 */
using System;
using System.Text;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 全局的名字定义在这里
    /// </summary>
    public static class Global
    {
        public const int MaxBuffCount = 15;
        public const float BuffEffectWidth = 1;
        public const float ColorConverter = 0.003921569f;
        public const int FrameRate = 30;
        public const int MinAsyncTime = 1;
        public const float WaitForSecondsTime = 0.001f;
        public const float TurnSmoothing = 0.01f;
        public const float RotateSpeed = 30.0f;
        public const int PartDamageUIShowTime = 1200;
        public const bool IsDebugBattle = false;
        public const string InvalidEnumName = "Invalid";
        public const int MinOverlap = 1;
        public const int DefualtLevel = 1;
        public const float ScrollbarMinValue = 0f;
        public const float ScrollbarMaxValue = 1f;

        /// <summary>
        /// 字体默认大小
        /// </summary>
        public const int CustomFontDefaultSize = 0;
        
        /// <summary>
        /// 默认电购网页包名
        /// </summary>
        public const string DefaultPackageName = "cn.word.idiom";

        /// <summary>
        /// 西游182
        /// </summary>
        public const string YouCheng182PackageName = "com.garnerix.youcheng";

        /// <summary>
        /// 玄奘425
        /// </summary>
        public const string XuanZang425PackageName = "com.garnerix.xuanzang";

        /// <summary>
        /// 林毕网
        /// </summary>
        public const string LBWanPackageName = "com.garnerix.lbw";


        /// <summary>
        /// Adds right and forward, so the value is (1, 0, 1).
        /// </summary>
        public static readonly Vector3 s_DefaultUnfrozenPosition = Vector3.right + Vector3.forward;

        /// <summary>
        /// A point 10000 units from the origin in the negative direction on every axis.
        /// </summary>
        public static readonly Vector3 s_BornPosition = new Vector3(-10000, -10000, -10000);
        public static readonly Vector3 s_ZeroPosition = Vector3.zero;
        public static readonly Vector3 s_BornRotate = Vector3.zero;
        public static readonly Vector3 s_DefaultScale = Vector3.one;

        /// <summary>
        /// A negative X scale flips a transform horizontally while Y and Z keep their size.
        /// </summary>
        public static readonly Vector3 s_UIMirrorHorizontalScale = new Vector3(-1, 1, 1);

        /// <summary>
        /// Static field initializers run in declaration order, so s_BornRotate has to stay declared
        /// above this line to be set when it is read here.
        /// </summary>
        public static readonly Quaternion s_BornRotation = Quaternion.Euler(s_BornRotate);
        public static readonly Quaternion s_ZeroRotation = Quaternion.Euler(Vector3.zero);

        /// <summary>
        /// Full white in RGB with alpha 0.
        /// </summary>
        public static readonly Color ColorTransparencyWhite = new Color(1, 1, 1, 0);

        /// <summary>
        /// 默认UTF8。不带BOM。
        /// </summary>
        public static readonly Encoding UTF8 = new UTF8Encoding(false);

        /// <summary>
        /// One shared zero-length array, so callers that need an empty Type list don't allocate a
        /// new one each time.
        /// </summary>
        public static readonly Type[] EmptyTypes = new Type[0];
    }
}
