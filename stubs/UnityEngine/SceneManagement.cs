// Stand-in for Unity's UnityEngine.SceneManagement: one scene, whose roots are the driver's root objects; loads hold no content.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get { return SceneManager.s_Name; } }
    }

    /// <summary>Loading a scene (Single) destroys the roots not kept by DontDestroyOnLoad; the load is done on the next frame.</summary>
    public static class SceneManager
    {
        internal static string s_Name = "Shell";
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var go in new System.Collections.Generic.List<GameObject>(UnityStandIn.Player.RootObjects))
                    if (!go.m_DontDestroy) Object.Destroy(go);
            s_Name = sceneName;
            sceneLoaded?.Invoke(new Scene(), mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation(1);
            op.completed += _ => LoadScene(sceneName, mode);
            return op;
        }
    }
}
