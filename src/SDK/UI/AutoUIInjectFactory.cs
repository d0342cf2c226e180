/*
 * Fills the [AutoUIInject] fields of a target by reflection. GetValue turns each found node into
 * the field's type. An IUIElementView it builds gets its own fields filled the same way, rooted at
 * its node, before its OnRegister runs. Field lists are cached per type. A node that is missing
 * logs an error and leaves the field null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 按[AutoUIInject]填充界面字段：组件、GameObject、它们的数组，以及UIElementView子类
    /// 注入的EventTriggerListener点击都交给所属界面的OnClick；
    /// UIElementView用(Transform, PointerDelegate)构造，填充自身字段后调用OnRegister
    /// </summary>
    public class AutoUIInjectFactory : Singleton<AutoUIInjectFactory>
    {
        /// <summary>
        /// DeclaredOnly together with the base-type walk in GetInjectFields picks up private fields
        /// that base classes declare. A plain GetFields call on the derived type would not return
        /// those.
        /// </summary>
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Maps a concrete type to its attributed fields, derived class first. Each type is scanned
        /// only once, on its first Inject.
        /// </summary>
        private readonly Dictionary<Type, List<KeyValuePair<FieldInfo, AutoUIInjectAttribute>>> _injectFields =
            new Dictionary<Type, List<KeyValuePair<FieldInfo, AutoUIInjectAttribute>>>();

        public void GetUIInject(IAutoInjectUI autoInjectUI)
        {
            Inject(autoInjectUI, autoInjectUI.Transform, autoInjectUI.OnClick);
        }

        public void Inject(object target, Transform root, EventTriggerListener.PointerDelegate onClick)
        {
            foreach (KeyValuePair<FieldInfo, AutoUIInjectAttribute> pair in GetInjectFields(target.GetType()))
            {
                FieldInfo field = pair.Key;
                AutoUIInjectAttribute attribute = pair.Value;
                if (!field.FieldType.IsArray)
                {
                    // A field that is not an array takes one node. That node is the target itself,
                    // the first path that resolves, or the field name.
                    field.SetValue(target, GetValue(field.FieldType, FindNode(root, field.Name, attribute), onClick));
                    continue;
                }

                Type elementType = field.FieldType.GetElementType();
                // An array field uses only the first path and ignores IsSelf and the other paths.
                string path = null == attribute.Paths ? field.Name : attribute.Paths[0];
                Array values = Array.CreateInstance(elementType, attribute.Count);
                for (int i = 0; i < attribute.Count; i++)
                {
                    // Every '?' in the path is replaced with the index. A path without '?' looks
                    // up the same node Count times.
                    string elementPath = path.Replace(AutoUIInjectAttribute.IndexMark.ToString(), (attribute.Start + i).ToString());
                    values.SetValue(GetValue(elementType, FindNode(root, elementPath), onClick), i);
                }

                field.SetValue(target, values);
            }
        }

        private List<KeyValuePair<FieldInfo, AutoUIInjectAttribute>> GetInjectFields(Type type)
        {
            List<KeyValuePair<FieldInfo, AutoUIInjectAttribute>> fields;
            if (_injectFields.TryGetValue(type, out fields))
            {
                return fields;
            }

            fields = new List<KeyValuePair<FieldInfo, AutoUIInjectAttribute>>();
            // The walk stops at MonoBehaviour or object, so Unity's own fields are never scanned.
            for (Type t = type; null != t && typeof(MonoBehaviour) != t && typeof(object) != t; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(FieldFlags))
                {
                    AutoUIInjectAttribute attribute = field.GetCustomAttribute<AutoUIInjectAttribute>();
                    if (null != attribute)
                    {
                        fields.Add(new KeyValuePair<FieldInfo, AutoUIInjectAttribute>(field, attribute));
                    }
                }
            }

            _injectFields.Add(type, fields);
            return fields;
        }

        private static Transform FindNode(Transform root, string fieldName, AutoUIInjectAttribute attribute)
        {
            if (attribute.IsSelf)
            {
                return root;
            }

            if (null == attribute.Paths)
            {
                return FindNode(root, fieldName);
            }

            // Each path is tried in order against the direct Transform.Find from root; the first
            // node found wins.
            foreach (string path in attribute.Paths)
            {
                Transform node = root.Find(path);
                if (null != node)
                {
                    return node;
                }
            }

            LogManager.LogError("AutoUIInject找不到节点", root.name, "/", string.Join(" | ", attribute.Paths));
            return null;
        }

        private static Transform FindNode(Transform root, string path)
        {
            Transform node = root.Find(path);
            if (null == node)
            {
                LogManager.LogError("AutoUIInject找不到节点", root.name, "/", path);
            }

            return node;
        }

        private object GetValue(Type type, Transform node, EventTriggerListener.PointerDelegate onClick)
        {
            if (null == node)
            {
                return null;
            }

            if (typeof(GameObject) == type)
            {
                return node.gameObject;
            }

            // The element view is built with its (Transform, PointerDelegate) constructor, which
            // may be non-public, and shares the same click handler as the target.
            if (typeof(IUIElementView).IsAssignableFrom(type))
            {
                IUIElementView elementView = (IUIElementView)Activator.CreateInstance(type,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { node, onClick }, null);
                Inject(elementView, node, onClick);
                elementView.OnRegister();
                return elementView;
            }

            // A nested AutoInjectUI is fetched or added on the node and registered through its own
            // Register.
            if (typeof(AutoInjectUI).IsAssignableFrom(type))
            {
                return AutoInjectUI.TouchAutoInjectUI(node.gameObject, type);
            }

            Component component = node.GetComponent(type);
            if (null == component)
            {
                LogManager.LogError("AutoUIInject节点上没有组件", node.name, type.Name);
                return null;
            }

            // An injected listener's click delegate is overwritten here, which replaces any
            // handler set on it earlier.
            EventTriggerListener listener = component as EventTriggerListener;
            if (null != listener)
            {
                listener.OnClickDelegate = onClick;
            }

            return component;
        }
    }
}
