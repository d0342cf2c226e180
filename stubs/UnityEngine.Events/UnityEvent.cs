// Stand-in for UnityEngine.Events: the UnityAction delegates and UnityEvent with listeners added from code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>An event whose listeners are called in the order they were added.</summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke() { foreach (var call in m_Calls.ToArray()) call(); }
    }

    /// <summary>An event with one argument.</summary>
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (var call in m_Calls.ToArray()) call(arg0); }
    }
}
