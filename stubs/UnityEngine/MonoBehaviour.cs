// Stand-in for Unity's MonoBehaviour: coroutines and Invoke by name; the frame driver (UnityStandIn.Player) calls its messages.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_Live;

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityStandIn.Player.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = UnityStandIn.Player.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            return UnityStandIn.Player.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(Coroutine routine) { UnityStandIn.Player.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(IEnumerator routine) { UnityStandIn.Player.StopCoroutines(this, c => c.m_Routine == routine); }
        public void StopCoroutine(string methodName) { UnityStandIn.Player.StopCoroutines(this, c => c.m_MethodName == methodName); }

        /// <summary>
        /// Unity also offers InvokeRepeating. This stub has only one-shot Invoke, which it hands to
        /// the driver with a repeat rate of -1.
        /// </summary>
        public void Invoke(string methodName, float time) { UnityStandIn.Player.AddInvoke(this, methodName, time, -1f); }
        public void CancelInvoke() { UnityStandIn.Player.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { UnityStandIn.Player.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return UnityStandIn.Player.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
