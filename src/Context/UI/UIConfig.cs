/*
 * Holds a serializable, string-keyed table of per-interface UI settings. Entries are added under a
 * key derived from their own enum Id, and can be removed or looked up by enum name or by raw
 * string. Each entry stores its options as strings and exposes typed enum properties that parse
 * those strings on every read, each with a fallback value. Check walks the table and logs entries
 * whose key or value is missing, or whose key differs from UIName.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK;
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    [Serializable]
    public class UIConfig : JsonData
    {
        /// <summary>
        /// Serialized backing store; each key is expected to equal its entry's UIName, which Check
        /// verifies.
        /// </summary>
        [UnityEngine.SerializeField]
        private UIDataSerializableDictionary _values = new UIDataSerializableDictionary();

        public int Count
        {
            get
            {
                return _values.Count;
            }
        }

        /// <summary>
        /// The key comes from Id rather than UIName directly: a UIName that does not parse gets the
        /// TypeUtils.GetEnumInvalid fallback as its key, so every such entry shares that one key.
        /// </summary>
        public void Add(UIData value)
        {
            _values.Add(value.Id.ToString(), value);
        }

        [IFix.Core.IDTag(0)]
        public void Remove(UIDefine.Name id)
        {
            _values.Remove(id.ToString());
        }

        [IFix.Core.IDTag(1)]
        public void Remove(string idString)
        {
            _values.Remove(idString);
        }

        /// <summary>
        /// Visits entries in the dictionary's enumeration order. The callback returns true to
        /// continue and false to stop, so a search can end at its first match.
        /// </summary>
        public void Foreach(Func<string,UIData,bool> doAction)
        {
            foreach (KeyValuePair<string, UIData> item in _values)
            {
                if(!doAction(item.Key, item.Value))
                {
                    return;
                }
            }
        }
        
        /// <summary>
        /// A missing id is logged and returns null, so callers must null-check the result.
        /// </summary>
        public UIData Find(UIDefine.Name id)
        {
            UIData uiData = null;
            if (!_values.TryGetValue(id.ToString(), out uiData))
            {
                LogManager.LogError("找不到配置",id);
                return null;
            }
            return uiData;
        }

        /// <summary>
        /// Only reports problems; nothing is removed or repaired. The conditions are tested in
        /// order, so an entry with both an empty key and a null value logs one combined message,
        /// not two. The last test is ordinal, so a key that differs from UIName only by case is
        /// still reported.
        /// </summary>
        public void Check()
        {
            foreach (KeyValuePair<string, UIData> item in _values)
            {
                if (string.IsNullOrEmpty(item.Key) && null == item.Value)
                {
                    LogManager.LogError("Null == Key && Null == Value");
                }
                else if (string.IsNullOrEmpty(item.Key))
                {
                    LogManager.LogError("Null == Key : ", item.Value.UIName);
                }
                else if (null == item.Value)
                {
                    LogManager.LogError("Null == Value : ", item.Key);
                }
                else if (0 != string.Compare(item.Key, item.Value.UIName, StringComparison.Ordinal))
                {
                    LogManager.LogError("Key != Value : ", item.Key, ", ", item.Value.UIName);
                }
            }
        }

        [Serializable]
        public class UIDataSerializableDictionary : QuickSerializableSortedDictionary<string,UIData>
        {
        }

        [Serializable]
        public class UIData
        {
            public string UIName;
            public float AutoHideTime;
            public string OpenOptionString;
            public string PrefabPath;
            public bool IsSortingLayerTypeCustom = false;             
            public string SortingLayerTypeString;
            public string UI3DCameraFieldOfViewString;
            public string CacheTypeString;
            public long ExtraCacheTime = 0;
            public const long ExtraCacheTimePerOpen = 30L;
            public bool IsRecyleImmediatelyOnChangeScene = false;

            /// <summary>
            /// Parsed from UIName on every read, with the value from TypeUtils.GetEnumInvalid
            /// passed as the fallback.
            /// </summary>
            public UIDefine.Name Id
            {
                get
                {
                    return StringUtils.ToEnum(UIName, TypeUtils.GetEnumInvalid<UIDefine.Name>());
                }
            }

            public UIDefine.OpenType Type
            {
                get
                {
                    return StringUtils.ToEnum(OpenOptionString, TypeUtils.GetEnumInvalid<UIDefine.OpenType>());
                }
            }

            public SortingLayerType SortingLayerType
            {
                get
                {
                    return StringUtils.ToEnum(SortingLayerTypeString, TypeUtils.GetEnumInvalid<SortingLayerType>());
                }
            }

            public CameraFieldOfView UI3DCameraFieldOfView
            {
                get
                {
                    // Unlike Id, Type and SortingLayerType, the fallback here is a concrete value,
                    // WideAngle (45), not an invalid marker.
                    return StringUtils.ToEnum(UI3DCameraFieldOfViewString, CameraFieldOfView.WideAngle);
                }
            }

            public CacheType CacheType
            {
                get
                {
                    // Cache0 is passed as the fallback for an empty or unrecognised
                    // CacheTypeString.
                    return StringUtils.ToEnum(CacheTypeString, CacheType.Cache0);
                }
            }
        }

        public enum CameraFieldOfView
        {
            TelePhoto = 10,    // 长焦
            WideAngle = 45     // 广角
        }

        public enum CacheType
        {
            Cache0 = 0,
            Cache1 = 1,
            Cache30 = 30,
            Cache999 = 999   // prefab缓存 推荐用于在同一个场景内多次被隐藏和显示 但是永远不会被清除的 这类界面缓存下来
        }
    }
}
