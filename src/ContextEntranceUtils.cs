/*
 * Keeps the current entrance type and entrance MonoBehaviour as static state, and runs coroutines
 * on that object so static code can start and stop them. StartCoroutineWithWatch wraps a routine
 * so that its start, its end and the real time it took are logged. EntranceRoot must be set before
 * any coroutine is started, because the start methods call it without a null check. The stop
 * methods do nothing when either the object or the routine is null.
 */
using System.Collections;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex
{
    /// <summary>
    /// 入口工具：记录当前入口对象（Shell或GameRoot），并借它启动与停止协程
    /// </summary>
    public static class ContextEntranceUtils
    {
        /// <summary>
        /// 入口类型常量
        /// </summary>
        public static class EntranceType
        {
            /// <summary>
            /// Nested alias of the enum value, so callers can write
            /// ContextEntranceUtils.EntranceType.FreeTest; the top-level EntranceType class below
            /// holds the Editor alias instead.
            /// </summary>
            public const Entrance FreeTest = Entrance.FreeTest;
        }

        /// <summary>
        /// 当前的入口类型
        /// </summary>
        public static Entrance Entrance { get; set; }

        /// <summary>
        /// 当前的入口对象，协程都挂在它上面
        /// </summary>
        public static MonoBehaviour EntranceRoot { get; set; }

        /// <summary>
        /// Shell是否可以销毁
        /// </summary>
        public static bool CanShellDestory { get; set; }

        public static Coroutine StaticStartCoroutine(IEnumerator routine)
        {
            return EntranceRoot.StartCoroutine(routine);
        }

        public static void StaticStopCoroutine(Coroutine routine)
        {
            if (null != routine && null != EntranceRoot)
            {
                EntranceRoot.StopCoroutine(routine);
            }
        }

        public static void StaticStopCoroutine(IEnumerator routine)
        {
            if (null != routine && null != EntranceRoot)
            {
                EntranceRoot.StopCoroutine(routine);
            }
        }

        /// <summary>
        /// 启动协程并记录其名称与耗时
        /// </summary>
        public static Coroutine StartCoroutineWithWatch(IEnumerator routine, string name)
        {
            return StaticStartCoroutine(Watch(routine, name));
        }

        private static IEnumerator Watch(IEnumerator routine, string name)
        {
            var startTime = Time.realtimeSinceStartup;
            LogManager.Log("Start coroutine ", name);
            // Yielding the nested IEnumerator makes Unity run it to its end before resuming, so
            // the logged cost covers the whole wrapped routine in unscaled real time.
            yield return routine;
            LogManager.Log("End coroutine ", name, ", cost ", Time.realtimeSinceStartup - startTime, "s");
        }
    }

    /// <summary>
    /// 入口类型常量
    /// </summary>
    public static class EntranceType
    {
        public const Entrance Editor = Entrance.EditorBuilder;
    }
}
