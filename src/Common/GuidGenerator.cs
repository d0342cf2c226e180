/*
 * Packs an object type into the top 8 bits, a 24-bit session value set by Init into the next 24
 * bits, and a running counter into the low 32 bits; until Init runs, the session bits stay zero.
 */
using System;
using System.Threading;

namespace com.bribevex.Common
{
    /// <summary>
    /// GUID生成器：高8位为对象类型，中间24位为会话种子，低32位为递增序号，每次调用都不相同
    /// </summary>
    public class GuidGenerator
    {
        private long _serial;

        private ulong _session;

        /// <summary>
        /// 以当前时间设置会话种子
        /// </summary>
        public void Init()
        {
            _session = (ulong)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond) & 0xFFFFFF;
        }

        public ulong GenerateGUID(ObjectType objectType)
        {
            // Interlocked gives concurrent callers distinct serials, and only the low 32 bits of
            // the counter are kept.
            var serial = (ulong)Interlocked.Increment(ref _serial) & 0xFFFFFFFF;
            return ((ulong)objectType << 56) | (_session << 32) | serial;
        }
    }
}
