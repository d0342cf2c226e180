/*
 * Creates and tracks UI effect controllers. Open finds the record in the lazily loaded config,
 * instantiates the prefab under a parent, ensures its root has a TweenGroup, and builds the
 * controller. Each controller gets this manager's Destroy as its finish callback, so finished
 * effects remove themselves and destroy their views.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.Events;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// UI动效管理：按UIDynamicEffectConfig加载动效预设，生成控制器，播完或手动销毁
    /// </summary>
    public class UIDynamicEffectManager
    {
        private UIDynamicEffectConfig _config;

        private readonly List<UIDynamicEffectController> _controllers = new List<UIDynamicEffectController>();

        private UIDynamicEffectConfig Config
        {
            // Loaded once, on first use. A missing asset caches an empty config, so later lookups
            // log not-found instead of retrying the load.
            get
            {
                if (null == _config)
                {
                    TextAsset textAsset = Resources.Load<TextAsset>(PathUtils.GetPathWithoutExtension(PathUtils.UIDynamicEffectConfigResourcePath));
                    if (null == textAsset)
                    {
                        LogManager.LogError("找不到UI动效配置", PathUtils.UIDynamicEffectConfigResourcePath);
                    }

                    _config = null == textAsset ? new UIDynamicEffectConfig() : JsonUtility.FromJson<UIDynamicEffectConfig>(textAsset.text);
                }

                return _config;
            }
        }

        /// <summary>
        /// 打开动效：parent为空时挂到配置层级的Canvas下；param为附加参数，现有动效都不用
        /// </summary>
        public UIDynamicEffectController Open(UIDynamicEffectName name, Transform parent = null, object param = null)
        {
            UIDynamicEffectControllerData data = Config.Find(name);
            TweenGroup view = null;
            // A missing record or prefab leaves view null. The controller is still created and
            // tracked, and Play finishes it immediately.
            GameObject prefab = null == data ? null : Resources.Load<GameObject>(PathUtils.GetPathWithoutExtension(data.PrefabPath));
            if (null != prefab)
            {
                if (null == parent)
                {
                    Canvas canvas = Singleton<UIModel>.Instance.GetCanvas(data.SortingLayerType);
                    // If no Canvas exists for that layer, the parent stays null and the instance
                    // lands at the scene root.
                    parent = null == canvas ? null : canvas.transform;
                }

                GameObject go = UnityEngine.Object.Instantiate(prefab, parent);
                view = go.GetComponent<TweenGroup>() ?? go.AddComponent<TweenGroup>();
            }
            else if (null != data)
            {
                LogManager.LogError("无法加载UI动效预设", data.PrefabPath);
            }

            // Type.GetType returns null for an unresolved name, such as one without its assembly
            // for a type outside the calling assembly, and then the base controller is used.
            Type controllerType = null == data || string.IsNullOrEmpty(data.ControllerType) ? null : Type.GetType(data.ControllerType);
            UnityAction<IUIDynamicEffectController> destroyEvent = Destroy;
            // A custom class must derive from UIDynamicEffectController and have a constructor
            // taking (data, name, view, destroyEvent); otherwise Activator or the cast throws.
            UIDynamicEffectController controller = null == controllerType
                ? new UIDynamicEffectController(data, name, view, destroyEvent)
                : (UIDynamicEffectController)Activator.CreateInstance(controllerType, data, name, view, destroyEvent);
            _controllers.Add(controller);
            return controller;
        }

        public void Destroy(IUIDynamicEffectController controller)
        {
            UIDynamicEffectController uiDynamicEffectController = controller as UIDynamicEffectController;
            if (null == uiDynamicEffectController)
            {
                return;
            }

            _controllers.Remove(uiDynamicEffectController);
            uiDynamicEffectController.DestroyView();
        }

        public void Destroy(UIDynamicEffectName name)
        {
            // Iterates a copy, because Destroy removes from _controllers and changing a List
            // during foreach throws.
            foreach (UIDynamicEffectController controller in _controllers.ToArray())
            {
                if (name == controller.Name)
                {
                    Destroy(controller);
                }
            }
        }

        public void Clear()
        {
            foreach (UIDynamicEffectController controller in _controllers.ToArray())
            {
                Destroy(controller);
            }
        }
    }
}
