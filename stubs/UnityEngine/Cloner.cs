// Stand-in for Unity's Instantiate: deep copies of object trees with references inside the tree pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);

            var t = copy.m_Transform;
            if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            copy.m_OutOfScene = false;
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (parent == null) Player.AddRoot(copy);
            if (copy.activeInHierarchy) Player.ActivationChanged(copy, true);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var st = source.m_Transform;
            var copy = new GameObject(source.name, true, st is RectTransform) { tag = source.tag, layer = source.layer };
            copy.m_ActiveSelf = source.m_ActiveSelf;
            var ct = copy.m_Transform;
            ct.m_LocalPosition = st.m_LocalPosition; ct.m_LocalRotation = st.m_LocalRotation; ct.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform sr && ct is RectTransform cr)
            {
                cr.anchorMin = sr.anchorMin; cr.anchorMax = sr.anchorMax; cr.pivot = sr.pivot; cr.sizeDelta = sr.sizeDelta;
            }
            map[source] = copy;
            map[st] = ct;
            foreach (var c in source.m_Components)
            {
                if (c is Transform) continue;
                Component.s_Attaching = copy;
                Component n;
                try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
                finally { Component.s_Attaching = null; }
                n.m_GameObject = copy;
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                copy.m_Components.Add(n);
                map[c] = n;
            }
            foreach (var child in st.m_Children)
            {
                var cc = CloneTree(child.m_GameObject, map);
                cc.m_Transform.m_Parent = ct;
                ct.m_Children.Add(cc.m_Transform);
                cc.m_OutOfScene = false;
            }
            return copy;
        }

        private static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Unity's own types (UnityEngine*) copy every field; others copy Unity's serialized fields.</summary>
        private static List<FieldInfo> FieldsOf(Type type)
        {
            if (s_Fields.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                bool unity = t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (unity || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            s_Fields[type] = list;
            return list;
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            foreach (var f in FieldsOf(source.GetType()))
            {
                if (!Copyable(f.FieldType)) continue;
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
            }
        }

        private static bool Copyable(Type type)
        {
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            // Fields typed from a class in UnityEngine.Events are skipped. A clone therefore keeps
            // the events its own constructor made, not the original's listeners. Unity copies the
            // persistent listeners of a serialized UnityEvent when it instantiates.
            for (var b = type; b != null; b = b.BaseType) if (b.Namespace == "UnityEngine.Events") return false;
            if (type.IsArray) return Copyable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(type.GetGenericArguments()[0]);
            if (type.IsGenericType || (type.Namespace ?? "").StartsWith("System")) return false;
            return type.IsClass && type.IsSerializable && !type.IsAbstract;
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (depth > 10) return null;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            var type = value.GetType();
            var result = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
