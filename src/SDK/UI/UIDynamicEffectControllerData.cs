/*
 * Serializable records read from the JSON effect config. Each record maps an effect name to a
 * prefab path, an optional controller class and a sorting layer, and UIDynamicEffectConfig looks
 * records up by name.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 一个UI动效的配置
    /// </summary>
    [Serializable]
    public class UIDynamicEffectControllerData
    {
        /// <summary>
        /// UIDynamicEffectName的名字
        /// </summary>
        public string Name;

        /// <summary>
        /// 预设的Resources路径
        /// </summary>
        public string PrefabPath;

        /// <summary>
        /// 控制器类型全名，空则用UIDynamicEffectController
        /// </summary>
        public string ControllerType;

        /// <summary>
        /// 没有指定父节点时挂到这个层级的Canvas下
        /// </summary>
        public string SortingLayerTypeString = SortingLayerType.UITop.ToString();

        public SortingLayerType SortingLayerType
        {
            // Parsed on every read by StringUtils.ToEnum, with UITop passed as the fallback.
            get { return StringUtils.ToEnum(SortingLayerTypeString, SortingLayerType.UITop); }
        }
    }

    /// <summary>
    /// UI动效配置：Configs/UIs/UIEffect/UIDynamicEffectConfig.json
    /// </summary>
    [Serializable]
    public class UIDynamicEffectConfig : JsonData
    {
        public List<UIDynamicEffectControllerData> Datas = new List<UIDynamicEffectControllerData>();

        /// <summary>
        /// A linear scan comparing the enum's name exactly, where the first record wins on
        /// duplicates. No match logs an error and returns null, which Open turns into a controller
        /// without a view.
        /// </summary>
        public UIDynamicEffectControllerData Find(UIDynamicEffectName name)
        {
            string nameString = name.ToString();
            foreach (UIDynamicEffectControllerData data in Datas)
            {
                if (nameString == data.Name)
                {
                    return data;
                }
            }

            LogManager.LogError("找不到UI动效配置", name);
            return null;
        }
    }
}
