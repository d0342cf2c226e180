// Stand-in for Unity's JsonUtility, handed on to Newtonsoft.Json with Unity's rules (fields only, no nulls for nested data).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            // Newtonsoft writes whatever it is given, so an array or list passed directly comes
            // out as a JSON array, where Unity's JsonUtility writes only objects.
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, UnityStandIn.UnityJson.Settings);
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object result = JsonConvert.DeserializeObject(json, type, UnityStandIn.UnityJson.Settings);
            UnityStandIn.UnityJson.Fill(result, 0);
            return result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, UnityStandIn.UnityJson.Settings);
            UnityStandIn.UnityJson.Fill(objectToOverwrite, 0);
        }
    }
}

namespace UnityStandIn
{
    /// <summary>Unity's serialization rules for Newtonsoft.Json: public and [SerializeField] fields, nothing else.</summary>
    public sealed class UnityJson : DefaultContractResolver
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityJson(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        public static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        /// <summary>Unity's serialized fields of a type, base classes first.</summary>
        public static List<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(UnityEngine.Object) && t != typeof(UnityEngine.MonoBehaviour)
                 && t != typeof(UnityEngine.ScriptableObject) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            var fields = new List<FieldInfo>();
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(UnityEngine.SerializeField), false)) continue;
                    fields.Add(f);
                }
            return fields;
        }

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            // Dictionary fields are not filtered out here and Newtonsoft writes them, while
            // Unity's JsonUtility skips dictionaries.
            var fields = SerializedFields(objectType);
            // Fields holding a UnityEngine.Object are left out of both reading and writing; Unity
            // writes such a field as an object carrying an instanceID.
            fields.RemoveAll(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType));
            return fields.ConvertAll(f => (MemberInfo)f);
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var p = base.CreateProperty(member, memberSerialization);
            p.Readable = p.Writable = true;
            p.Ignored = false;
            var type = ((FieldInfo)member).FieldType;
            p.ValueProvider = new NoNullProvider(p.ValueProvider, type);
            return p;
        }

        /// <summary>Writes "" for a null string and an empty object or list for null nested data, as Unity does.</summary>
        private sealed class NoNullProvider : IValueProvider
        {
            private readonly IValueProvider m_Inner;
            private readonly Type m_Type;
            public NoNullProvider(IValueProvider inner, Type type) { m_Inner = inner; m_Type = type; }
            public void SetValue(object target, object value) { m_Inner.SetValue(target, value); }
            public object GetValue(object target) { return m_Inner.GetValue(target) ?? Empty(m_Type); }
        }

        /// <summary>An empty value of a serialized type: "", [] , a new [Serializable] object; null for anything else.</summary>
        public static object Empty(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(type)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return null;
        }

        /// <summary>Replaces null nested objects and lists (not strings) with empty ones, as Unity's reader leaves none null.</summary>
        public static void Fill(object obj, int depth)
        {
            if (obj == null || depth > 10 || obj is string || obj.GetType().IsPrimitive) return;
            if (obj is IList list) { foreach (var item in list) Fill(item, depth + 1); return; }
            if (obj.GetType().IsValueType) return;
            foreach (var f in SerializedFields(obj.GetType()))
            {
                if (f.FieldType == typeof(string) || f.FieldType.IsValueType) continue;
                var value = f.GetValue(obj);
                if (value == null && (value = Empty(f.FieldType)) != null) f.SetValue(obj, value);
                Fill(value, depth + 1);
            }
        }
    }
}
