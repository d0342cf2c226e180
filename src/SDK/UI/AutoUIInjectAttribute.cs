/*
 * Describes where AutoUIInjectFactory finds the node for a field. The constructor chosen sets the
 * path list, an index range for array fields, or the node itself.
 */
using System;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 自动注入界面节点
    /// [AutoUIInject]：字段名即路径；("a/b")：指定路径；("a/X?", start, count)：X{start}到X{start+count-1}；
    /// (true)：节点自身；(new string[]{...})：依次尝试的候选路径
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AutoUIInjectAttribute : Attribute
    {
        public const char IndexMark = '?';

        public string[] Paths { get; private set; }

        public int Start { get; private set; }

        public int Count { get; private set; }

        public bool IsSelf { get; private set; }

        /// <summary>
        /// Paths stays null, so the factory uses the field name as the path; Start and Count stay
        /// 0.
        /// </summary>
        public AutoUIInjectAttribute()
        {
        }

        public AutoUIInjectAttribute(string path)
        {
            Paths = new[] { path };
        }

        /// <summary>
        /// For an array field, ("Item?", 1, 3) gives nodes Item1, Item2 and Item3. Count 0 gives an
        /// empty array.
        /// </summary>
        public AutoUIInjectAttribute(string path, int start, int count)
        {
            Paths = new[] { path };
            Start = start;
            Count = count;
        }

        public AutoUIInjectAttribute(bool isSelf)
        {
            IsSelf = isSelf;
        }

        public AutoUIInjectAttribute(string[] paths)
        {
            Paths = paths;
        }
    }
}
