// Stand-in for Unity's AssetBundle and Social (Game Center) APIs: no bundle or Game Center exists here, so
// loading a bundle gives null and a sign-in answers false.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public bool isStreamedSceneAssetBundle { get { return false; } }
        public static AssetBundle LoadFromFile(string path) { return null; }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(); }
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { return new T[0]; }
        public AssetBundleRequest LoadAssetWithSubAssetsAsync<T>(string name) where T : Object { return new AssetBundleRequest(); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get { return null; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        /// <summary>
        /// This request gives an empty array and a null asset, as if the bundle held nothing.
        /// Unity's request gives the loaded assets once it is done.
        /// </summary>
        public Object[] allAssets { get { return new Object[0]; } }
        public Object asset { get { return null; } }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        }

        public static ILocalUser localUser { get; } = new LocalUser();
        public static void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
    }
}
