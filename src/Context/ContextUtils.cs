/*
 * Starts a module by attaching its ContextView type to a GameObject named after that type, and
 * keeps a set of model singletons that TickModel advances each call. One model's exception is
 * logged without stopping the others.
 */
using Wintellect.PowerCollections;
using strange.extensions.context.impl;
using UnityEngine;
using System;
using com.bribevex.SDK;
using com.bribevex.Common;

namespace com.bribevex.Context
{
    public static class ContextUtils
    {        
        public static Set<IModelSingleton> AllModelSingletons = new Set<IModelSingleton>();

        /// <summary>
        /// The lookup is under the entrance root by short type name. If that child already has
        /// TRoot, only an error is logged. If the child exists without TRoot, it is reused.
        /// Otherwise a new GameObject is made, and it is then moved under parentContext.
        /// </summary>
        public static void StartContext<TRoot>(Transform parentContext, IModelSingleton model ) where TRoot : ContextView
        {
            string typeNameWithoutNamespace = TypeUtils.GetTypeNameWithoutNamespace(typeof(TRoot));

            Transform trans = ContextEntranceUtils.EntranceRoot.transform.Find(typeNameWithoutNamespace);
            TRoot trackManager = (null != trans) ? trans.GetComponent<TRoot>() : default(TRoot);
            if (null != trackManager)
            {
                LogManager.LogError(typeNameWithoutNamespace, "模块已经启动过");
                return;
            }

            GameObject go = (null != trans) ? trans.gameObject : new GameObject(typeNameWithoutNamespace);
            go.AddComponent<TRoot>();

            go.transform.SetParentSilent(parentContext);

            // A null model is allowed. Because this is a Set, adding the same model twice keeps a
            // single entry.
            if(null!=model)
            {
                AllModelSingletons.Add(model);
            }
        }

        public static void TickModel(float deltaTimeInSecond)
        {
            foreach (var modelSingleton in AllModelSingletons)
            {
                try
                {
                    modelSingleton.Tick(deltaTimeInSecond);
                }
                catch(Exception e)
                {
                    LogManager.LogException(e);
                }
            }
        }
    }
}
