/*
 * Singleton model for the editor builder that holds its own set of model singletons, separate from
 * ContextUtils.AllModelSingletons.
 */
using UnityEngine;
using strange.framework.api;
using strange.extensions.signal.impl;
using Wintellect.PowerCollections;
using com.bribevex.Common;

namespace com.bribevex.Context.EditorBuilder
{
    public class EditorBuilderModel :Singleton<EditorBuilderModel>
    {

        public Set<IModelSingleton> AllModelSingletons = new Set<IModelSingleton>();
    }
}
