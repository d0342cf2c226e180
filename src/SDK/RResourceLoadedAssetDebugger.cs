/*
 * Editor-only record of a loaded asset: an object under the debugger root, named by type and
 * path, that keeps a reference to the asset so it can be looked at in the hierarchy.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public class RResourceLoadedAssetDebugger : MonoBehaviour
    {
        private const string RootName = "ResourceLoadedAssetDebugger";

        private static Transform _root;

        public string Type;

        public string ResourcePath;

        public Object Asset;

        public static RResourceLoadedAssetDebugger Create(string type, string resourcePath, Object asset)
        {
            if (null == _root)
            {
                var rootGo = new GameObject(RootName);
                Object.DontDestroyOnLoad(rootGo);
                _root = rootGo.transform;
            }

            var go = new GameObject(type + " " + resourcePath);
            go.transform.parent = _root;
            var debugger = go.AddComponent<RResourceLoadedAssetDebugger>();
            debugger.Type = type;
            debugger.ResourcePath = resourcePath;
            debugger.Asset = asset;
            return debugger;
        }
    }
}
