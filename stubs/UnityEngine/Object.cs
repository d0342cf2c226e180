// Stand-in for Unity's UnityEngine.Object: names, Unity's "destroyed equals null" rule, Destroy and Instantiate.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool m_Destroyed;
        private static int s_NextId;
        private readonly int m_InstanceID = ++s_NextId;

        /// <summary>A component's name is its GameObject's name.</summary>
        public string name
        {
            get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.m_Name = value ?? ""; else m_Name = value ?? ""; }
        }


        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !this); }
        public override int GetHashCode() { return m_InstanceID; }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { UnityStandIn.Player.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { UnityStandIn.Player.DestroyNow(obj); }
        /// <summary>
        /// The allowDestroyingAssets flag is ignored, so assets are destroyed either way here,
        /// while Unity refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { UnityStandIn.Player.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        /// <summary>The first component of type T on an active object of the scene.</summary>
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in UnityStandIn.Player.AllActive())
            {
                if (type.IsInstanceOfType(go)) return go;
                foreach (var c in go.m_Components) if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static Object Instantiate(Object original) { return UnityStandIn.Cloner.Clone(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return UnityStandIn.Cloner.Clone(original, parent); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return UnityStandIn.Cloner.Clone(original, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return UnityStandIn.Cloner.Clone(original, parent, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }
    }
}
