// Stand-in for Unity's prefab assets: the stand-in's own JSON node trees, read into templates that live outside the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    /// <summary>Reads {"name","active","tag","layer","components":[{"type",...values}],"children":[...]} into a template GameObject.</summary>
    public static class Prefabs
    {
        private static readonly Dictionary<string, GameObject> s_Templates = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        static Prefabs() { Player.Resetting += () => s_Templates.Clear(); }

        internal static GameObject Read(string file, string name)
        {
            if (s_Templates.TryGetValue(file, out var template) && template) return template;
            var root = JObject.Parse(File.ReadAllText(file));
            var late = new List<Action<GameObject>>();
            template = Build(root, name, null, late);
            foreach (var link in late) link(template);
            s_Templates[file] = template;
            return template;
        }

        /// <summary>A component type by full name, or by short name in UnityEngine* namespaces first, then in any loaded assembly.</summary>
        public static Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return null;
            if (s_Types.TryGetValue(typeName, out var found)) return found;
            Type inUnity = null, other = null;
            LoadReferencedAssemblies();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types)
                {
                    if (t == null) continue;
                    if (t.FullName == typeName) { found = t; break; }
                    if (t.Name != typeName) continue;
                    if (inUnity == null && (t.Namespace ?? "").StartsWith("UnityEngine")) inUnity = t;
                    else if (other == null) other = t;
                }
                if (found != null) break;
            }
            found = found ?? inUnity ?? other;
            if (found != null) s_Types[typeName] = found;
            return found;
        }

        /// <summary>As a Unity player has every script assembly loaded, load what the running assemblies reference.</summary>
        private static void LoadReferencedAssemblies()
        {
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                var asm = queue.Dequeue();
                if (asm.IsDynamic || !seen.Add(asm.GetName().Name)) continue;
                foreach (var name in asm.GetReferencedAssemblies())
                {
                    if (seen.Contains(name.Name) || name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft")) continue;
                    try { queue.Enqueue(Assembly.Load(name)); } catch (Exception) { }
                }
            }
        }

        private static GameObject Build(JObject node, string fallbackName, Transform parent, List<Action<GameObject>> late)
        {
            var go = new GameObject((string)node["name"] ?? fallbackName, true, true);
            go.m_ActiveSelf = (bool?)node["active"] ?? true;
            if (node["tag"] != null) go.tag = (string)node["tag"];
            if (node["layer"] != null) go.layer = (int)node["layer"];
            if (parent != null) { go.m_Transform.m_Parent = parent; parent.m_Children.Add(go.m_Transform); }
            if (node["components"] is JArray components)
                foreach (JObject entry in components) AddComponent(go, entry, late);
            if (node["children"] is JArray children)
                foreach (JObject child in children) Build(child, "GameObject", go.m_Transform, late);
            return go;
        }

        private static void AddComponent(GameObject go, JObject entry, List<Action<GameObject>> late)
        {
            string typeName = (string)entry["type"];
            var type = FindType(typeName);
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("Prefab " + go.name + ": no component type " + typeName);
                return;
            }
            var component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
            foreach (var pair in entry)
            {
                if (pair.Key == "type") continue;
                if (!SetMember(component, pair.Key, pair.Value, late))
                    Debug.LogWarning("Prefab " + go.name + ": " + type.Name + " has no member " + pair.Key);
            }
        }

        /// <summary>Sets a field (public or [SerializeField]) or a settable property; an asset reference is a Resources path,
        /// a reference inside the prefab is "@path/from/root" ("@" for the root).</summary>
        private static bool SetMember(object target, string key, JToken value, List<Action<GameObject>> late)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // The second pass matches the name while ignoring case, which Unity's serializer never
            // does.
            for (int pass = 0; pass < 2; pass++)
            {
                var f = pass == 0 ? null : (BindingFlags?)BindingFlags.IgnoreCase;
                for (var t = target.GetType(); t != null; t = t.BaseType)
                {
                    var field = t.GetField(key, flags | BindingFlags.DeclaredOnly | (f ?? 0));
                    if (field != null && !field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    {
                        Assign(value, field.FieldType, v => field.SetValue(target, v), late);
                        return true;
                    }
                    // Settable public properties are assigned too, though Unity's serialization
                    // only fills fields.
                    var prop = t.GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (f ?? 0));
                    if (prop != null && prop.CanWrite && prop.GetIndexParameters().Length == 0)
                    {
                        Assign(value, prop.PropertyType, v => prop.SetValue(target, v), late);
                        return true;
                    }
                }
            }
            return false;
        }

        private static void Assign(JToken value, Type type, Action<object> set, List<Action<GameObject>> late)
        {
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null && typeof(Object).IsAssignableFrom(element) && value is JArray items)
            {
                late.Add(root =>
                {
                    var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (var item in items) list.Add(Reference(root, (string)item, element));
                    if (type.IsArray) { var array = Array.CreateInstance(element, list.Count); list.CopyTo(array, 0); set(array); }
                    else set(list);
                });
                return;
            }
            if (typeof(Object).IsAssignableFrom(type) && value.Type == JTokenType.String)
            {
                string path = (string)value;
                if (path.StartsWith("@")) late.Add(root => set(Reference(root, path, type)));
                else set(Resources.Load(path, type));
                return;
            }
            set(value.ToObject(type, UnityJson.Serializer));
        }

        /// <summary>"@" is the prefab's root node, "@a/b" a node under it (a Component type: that node's component); else a Resources path.</summary>
        private static object Reference(GameObject root, string path, Type type)
        {
            if (path == null) return null;
            if (!path.StartsWith("@")) return Resources.Load(path, type);
            var t = path == "@" ? root.transform : root.transform.Find(path.Substring(1));
            if (t == null) { Debug.LogWarning("Prefab " + root.name + ": no node " + path); return null; }
            if (type == typeof(GameObject)) return t.gameObject;
            return type.IsInstanceOfType(t) ? t : (object)t.gameObject.GetComponent(type);
        }
    }
}
