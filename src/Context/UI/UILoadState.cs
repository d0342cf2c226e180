/*
 * Bundles one window's name, config data, view and resource loader; DoDispose calls
 * UIView.DestroyUI when a view is set, else does nothing.
 */
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class UILoadState
    {
        public UIDefine.Name UIName;
        public UIConfig.UIData UIData;
        public UIView UIView;
        public AbstractResourceLoader UIResourceLoader;

        public void DoDispose()
        {
            if(null == UIView)
            {
                return;
            }
            UIView.DestroyUI();
        }
    }
}
