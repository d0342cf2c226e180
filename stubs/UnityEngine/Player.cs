// Stand-in for the Unity player loop: the host and the tests drive frames through UnityStandIn.Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    /// <summary>Runs frames: Start, FixedUpdate, Update, Invokes, coroutines, LateUpdate, end-of-frame waits, then deferred Destroys.</summary>
    public static class Player
    {
        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        private sealed class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due, Repeat;
        }

        /// <summary>Raised once a frame after Update, Invokes and coroutines, before LateUpdate, with Time.deltaTime (tweens and animations run from it).</summary>
        public static event Action<float> OnFrame;
        /// <summary>Raised after every frame (the host's hook for downloads and the like).</summary>
        public static event Action FrameEnded;
        /// <summary>Raised by Reset, so other stand-ins can drop their state too.</summary>
        public static event Action Resetting;

        /// <summary>The scene's root objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> RootObjects { get { s_Roots.RemoveAll(g => g.m_Destroyed); return s_Roots.AsReadOnly(); } }

        #region frames
        /// <summary>Runs one frame of <paramref name="dt"/> seconds.</summary>
        public static void Step(float dt)
        {
            Time.s_FrameCount++;
            // Unlike Unity, deltaTime is not capped at Time.maximumDeltaTime, so a long step gives
            // an equally long frame.
            Time.s_DeltaTime = dt * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;
            Time.s_Realtime += dt;

            foreach (var mb in s_Live.ToArray())
            {
                if (!mb.m_Live || mb.m_Started) continue;
                mb.m_Started = true;
                var m = FindMethod(mb.GetType(), "Start", 0);
                if (m != null && Call(mb, m, null) is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            // FixedUpdate runs exactly once a step, before Update, whatever dt is, while Unity
            // runs it zero or more times a frame at the fixed timestep.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            if (OnFrame != null)
                foreach (Action<float> handler in OnFrame.GetInvocationList())
                {
                    try { handler(Time.deltaTime); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
            FrameEnded?.Invoke();
        }

        /// <summary>Presses a key (or Mouse0+n for mouse button n) for the next frame: Input.GetKeyUp/GetKeyDown see it during that Step.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        /// <summary>Runs frames of <paramref name="dt"/> seconds until <paramref name="seconds"/> of game time passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        private static void Broadcast(string message)
        {
            foreach (var mb in s_Live.ToArray())
            {
                if (!mb.m_Live || !mb.m_Started) continue;
                var m = FindMethod(mb.GetType(), message, 0);
                if (m != null) Call(mb, m, null);
            }
        }

        /// <summary>Sends OnApplicationQuit to the live behaviours and marks the application as quitting.</summary>
        public static void Quit()
        {
            Application.s_Quitting = true;
            // Only OnApplicationQuit is sent here, whereas Unity goes on to send OnDisable and
            // OnDestroy to the scene's behaviours as it shuts down.
            foreach (var mb in s_Live.ToArray())
            {
                var m = FindMethod(mb.GetType(), "OnApplicationQuit", 0);
                if (m != null) Call(mb, m, null);
            }
            PlayerPrefs.Save();
        }

        /// <summary>Empties the scene without callbacks, rewinds time and forgets cached prefs, assets and input (for tests).</summary>
        public static void Reset()
        {
            foreach (var go in s_Roots.ToArray()) MarkDestroyed(go);
            s_Roots.Clear(); s_Live.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_PendingDestroy.Clear();
            Time.s_Time = Time.s_DeltaTime = Time.s_Realtime = 0;
            Time.s_FrameCount = 0;
            Time.timeScale = 1f;
            PlayerPrefs.Forget();
            Resources.Forget();
            Input.Forget();
            Application.Forget();
            Resetting?.Invoke();
        }
        #endregion

        #region messages
        /// <summary>Finds an instance method by name and parameter count on the type or its bases (any visibility), cached.</summary>
        public static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition) { found = m; break; }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a message; an exception is logged (as Unity does) and the frame goes on.</summary>
        public static object Call(object target, MethodInfo method, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        private static void Send(MonoBehaviour mb, string message)
        {
            var m = FindMethod(mb.GetType(), message, 0);
            if (m != null) Call(mb, m, null);
        }
        #endregion

        #region scene
        internal static void AddRoot(GameObject go) { if (!go.m_OutOfScene && !s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        /// <summary>Every active object of the scene, parents before children.</summary>
        internal static IEnumerable<GameObject> AllActive()
        {
            var stack = new Stack<Transform>();
            foreach (var root in new List<GameObject>(RootObjects))
            {
                if (!root.activeSelf) continue;
                stack.Push(root.transform);
                while (stack.Count > 0)
                {
                    var t = stack.Pop();
                    yield return t.gameObject;
                    for (int i = t.m_Children.Count - 1; i >= 0; i--)
                        if (t.m_Children[i].m_GameObject.m_ActiveSelf) stack.Push(t.m_Children[i]);
                }
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.m_Transform;
            if (type == typeof(RectTransform))
            {
                if (!(go.m_Transform is RectTransform)) ReplaceTransform(go);
                return go.m_Transform;
            }
            Component.s_Attaching = go;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { Component.s_Attaching = null; }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb && go.activeInHierarchy) WakeAndEnable(mb);
            return c;
        }

        private static void ReplaceTransform(GameObject go)
        {
            var old = go.m_Transform;
            Component.s_Attaching = go;
            var rt = new RectTransform { m_Parent = old.m_Parent, m_Children = old.m_Children, m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale };
            rt.m_GameObject = go;
            foreach (var child in rt.m_Children) child.m_Parent = rt;
            if (rt.m_Parent != null) rt.m_Parent.m_Children[rt.m_Parent.m_Children.IndexOf(old)] = rt;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
        }

        private static void WakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_Awoken) { mb.m_Awoken = true; Send(mb, "Awake"); }
            if (mb.m_Enabled && !mb.m_Live && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_Live = true;
                s_Live.Add(mb);
                Send(mb, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_Live) return;
            mb.m_Live = false;
            s_Live.Remove(mb);
            Send(mb, "OnDisable");
        }

        /// <summary>Runs Awake/OnEnable (activated) or OnDisable (deactivated) down the tree of <paramref name="go"/>.</summary>
        internal static void ActivationChanged(GameObject go, bool activated)
        {
            if (activated)
            {
                if (!go.activeInHierarchy) return;
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) WakeAndEnable(mb);
                foreach (var child in go.m_Transform.m_Children.ToArray())
                    if (child.m_GameObject.m_ActiveSelf) ActivationChanged(child.m_GameObject, true);
            }
            else
            {
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb) { Disable(mb); StopCoroutines(mb, co => true); }
                foreach (var child in go.m_Transform.m_Children.ToArray())
                    if (child.m_GameObject.m_ActiveSelf) ActivationChanged(child.m_GameObject, false);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled) WakeAndEnable(mb); else Disable(mb);
        }
        #endregion

        #region destroy
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj == null) return;
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        private static void RunDestroys()
        {
            foreach (var pending in s_PendingDestroy.ToArray())
            {
                if (pending.Value > Time.time + 1e-5f) continue;
                s_PendingDestroy.Remove(pending);
                DestroyNow(pending.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                SendDestroy(go);
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                s_Roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                }
                c.m_GameObject?.m_Components.Remove(c);
                Forget(c);
            }
            else obj.m_Destroyed = true;
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) { mb.m_Awoken = false; Send(mb, "OnDestroy"); }
            foreach (var child in go.m_Transform.m_Children.ToArray()) SendDestroy(child.m_GameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (var c in go.m_Components) Forget(c);
            foreach (var child in go.m_Transform.m_Children) MarkDestroyed(child.m_GameObject);
        }

        private static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (!(c is MonoBehaviour mb)) return;
            mb.m_Live = false;
            s_Live.Remove(mb);
            StopCoroutines(mb, co => true);
            s_Invokes.RemoveAll(i => i.Target == mb);
        }
        #endregion

        #region coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)owner && which(co)) Finish(co);
        }

        private static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        private static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.m_ResumeAt = Time.time + w.m_Seconds;
                return;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= co.m_WaitFrame) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= co.m_ResumeAt - 1e-5f;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case AsyncOperation a: return a.isDone;
                case Coroutine other: return other.m_Done;
                // Any other yielded value, null included, resumes at the first coroutine pass of a
                // later frame, so a WaitForFixedUpdate resumes after Update here rather than after
                // FixedUpdate as in Unity.
                default: return true;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                bool ready;
                try { ready = Ready(co, endOfFrame); }
                catch (Exception e) { Debug.LogException(e); Finish(co); continue; }
                if (ready) Advance(co);
            }
        }
        #endregion

        #region invokes
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Target = mb, Method = method, Due = Time.time + time, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_Invokes.RemoveAll(i => i.Target == (object)mb && (method == null || i.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return s_Invokes.Exists(i => i.Target == (object)mb && i.Method == method);
        }

        private static void RunInvokes()
        {
            foreach (var entry in s_Invokes.ToArray())
            {
                if (entry.Due > Time.time + 1e-5f || !s_Invokes.Contains(entry)) continue;
                if (entry.Repeat > 0) entry.Due += entry.Repeat; else s_Invokes.Remove(entry);
                if (entry.Target.m_Destroyed) { s_Invokes.Remove(entry); continue; }
                var m = FindMethod(entry.Target.GetType(), entry.Method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + entry.Target.GetType().Name + "." + entry.Method + " couldn't be called.");
                else Call(entry.Target, m, null);
            }
        }
        #endregion
    }
}
