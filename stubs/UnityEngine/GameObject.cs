// Stand-in for Unity's GameObject: components, tags, layers, active state and the finds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true, m_OutOfScene, m_DontDestroy;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { UnityStandIn.Player.AddRoot(this); }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        /// <summary>An object outside the scene (prefab templates and clones under construction).</summary>
        internal GameObject(string name, bool outOfScene, bool rect)
        {
            this.name = name;
            m_OutOfScene = outOfScene;
            Component.s_Attaching = this;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        /// <summary>
        /// Any int is stored; Unity only takes layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed) return false;
                var p = m_Transform.m_Parent;
                return p == null ? !m_OutOfScene : p.m_GameObject.activeInHierarchy;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) UnityStandIn.Player.ActivationChanged(this, !was);
        }

        #region components
        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type) { return m_Components.FindAll(type.IsInstanceOfType).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = new List<T>();
            Collect(this, includeInactive, all, true);
            return all.Count > 0 ? all[0] : default(T);
        }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var all = new List<Component>();
            Collect(this, includeInactive, all, false);
            return all.Find(type.IsInstanceOfType);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var all = new List<T>();
            Collect(this, includeInactive, all, false);
            return all.ToArray();
        }
        /// <summary>Walks down from go; without includeInactive a switched-off node and its subtree are skipped
        /// (the search root's own parents are not looked at).</summary>
        private static bool Collect<T>(GameObject go, bool includeInactive, List<T> into, bool firstOnly)
        {
            if (!includeInactive && !go.activeSelf) return false;
            foreach (var c in go.m_Components)
                if (c is T t) { into.Add(t); if (firstOnly) return true; }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (Collect(child.m_GameObject, includeInactive, into, firstOnly)) return true;
            return false;
        }

        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive)
        {
            var all = GetComponentsInParent<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                foreach (var c in t.m_GameObject.m_Components) if (c is T x) list.Add(x);
            }
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return UnityStandIn.Player.AddComponent(this, componentType); }
        #endregion

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                var m = UnityStandIn.Player.FindMethod(mb.GetType(), methodName, 1) ?? UnityStandIn.Player.FindMethod(mb.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                UnityStandIn.Player.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        #region finds
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (var go in UnityStandIn.Player.AllActive())
            {
                if (slash < 0) { if (go.name == path) return go; continue; }
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                if (go.name != path.Substring(0, slash)) continue;
                var t = go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in UnityStandIn.Player.AllActive()) if (go.m_Tag == tag) return go;
            return null;
        }
        #endregion
    }
}
