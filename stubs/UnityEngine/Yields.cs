// Stand-in for Unity's coroutine waits: YieldInstruction, Coroutine, WaitFor*, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>A running coroutine; the frame driver (UnityStandIn.Player) resumes it.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_ResumeAt;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
    }

    /// <summary>Work that finishes later; subclasses override isDone (downloads), or call SetDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        private bool m_IsDone;
        private int m_DoneFrame = -1;
        /// <summary>
        /// A handler added after the operation is done is never called here, unlike Unity, which
        /// calls it at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        public AsyncOperation() { }
        /// <summary>An operation that reports done from the frame after <paramref name="frames"/> steps (0: done now).</summary>
        internal AsyncOperation(int frames)
        {
            if (frames <= 0) SetDone(); else m_DoneFrame = Time.frameCount + frames;
        }

        public virtual bool isDone
        {
            get
            {
                if (!m_IsDone && m_DoneFrame >= 0 && Time.frameCount >= m_DoneFrame) SetDone();
                return m_IsDone;
            }
        }
        /// <summary>
        /// Only 0 or 1 here, unlike Unity, where progress passes through values in between while
        /// the work runs.
        /// </summary>
        public virtual float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>Marks the operation finished and raises completed.</summary>
        public void SetDone()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            completed?.Invoke(this);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        /// <summary>
        /// Done from construction, unlike Unity's Resources.LoadAsync request, which can finish on
        /// a later frame.
        /// </summary>
        internal ResourceRequest(Object asset) : base(0) { m_Asset = asset; }
        public Object asset { get { return m_Asset; } }
    }
}
