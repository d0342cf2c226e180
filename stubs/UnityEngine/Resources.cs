// Stand-in for Unity's Resources: files under Assets/Resources; prefabs are JSON node trees, text files TextAssets, art blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> s_Art = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { ".png", typeof(Texture2D) }, { ".jpg", typeof(Texture2D) }, { ".jpeg", typeof(Texture2D) }, { ".mat", typeof(Material) },
            { ".ogg", typeof(AudioClip) }, { ".mp3", typeof(AudioClip) }, { ".wav", typeof(AudioClip) }, { ".ttf", typeof(Font) },
            { ".shader", typeof(Shader) }, { ".controller", typeof(RuntimeAnimatorController) }, { ".renderTexture", typeof(RenderTexture) },
        };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>Finds path.&lt;any extension&gt;; art that is asked for by type and missing comes back as a blank placeholder.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            if (s_Cache.TryGetValue(key, out var cached) && cached) return cached;
            Object result = null;
            foreach (var file in UnityStandIn.AssetPaths.Find(path))
                if ((result = LoadFile(file, type)) != null) break;
            // When no file gives an asset, an art type comes back as a blank placeholder named
            // after the path and is cached like a real load, whereas Unity's Resources.Load
            // returns null for a missing asset.
            if (result == null && IsArt(type)) result = Placeholder(type, Path.GetFileName(path));
            if (result != null) s_Cache[key] = result;
            return result;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var found = new List<Object>();
            var files = UnityStandIn.AssetPaths.Find(path).ToList();
            string dir = Path.Combine(UnityStandIn.AssetPaths.ResourcesRoot, path);
            if (Directory.Exists(dir)) files.AddRange(Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal));
            foreach (var file in files)
            {
                string rel = Path.GetRelativePath(UnityStandIn.AssetPaths.ResourcesRoot, file).Replace('\\', '/');
                var asset = Load(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length), systemTypeInstance);
                if (asset != null && systemTypeInstance.IsInstanceOfType(asset) && !found.Contains(asset)) found.Add(asset);
            }
            // With nothing found, an art type still yields one placeholder, where Unity's LoadAll
            // returns an empty array.
            if (found.Count == 0 && IsArt(systemTypeInstance)) found.Add(Load(path, systemTypeInstance));
            var array = (Object[])Array.CreateInstance(systemTypeInstance, found.Count);
            for (int i = 0; i < found.Count; i++) array[i] = found[i];
            return array;
        }

        /// <summary>
        /// The load runs to its end inside this call, unlike Unity, which loads in the background
        /// across frames.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(Load(path, typeof(T))); }
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest(Load(path)); }
        /// <summary>
        /// Nothing is unloaded and the cache keeps every asset, whereas Unity frees assets that are
        /// no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(0); }

        internal static void Forget() { s_Cache.Clear(); }

        /// <summary>Art types: any asset type that is not a prefab, text, script or ScriptableObject with a file.</summary>
        private static bool IsArt(Type type)
        {
            return type != typeof(Object) && type != typeof(GameObject) && type != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(type)
                && typeof(Object).IsAssignableFrom(type) && !type.IsAbstract;
        }

        private static Object Placeholder(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        private static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            bool any = type == typeof(Object);
            if (ext == ".prefab")
            {
                if (!any && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
                var template = UnityStandIn.Prefabs.Read(file, name);
                return typeof(Component).IsAssignableFrom(type) ? template.GetComponent(type) : template;
            }
            if (ext == ".asset")
            {
                if (!any && !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
                var json = JObject.Parse(File.ReadAllText(file));
                var assetType = json["$type"] != null ? UnityStandIn.Prefabs.FindType((string)json["$type"]) : null;
                json.Remove("$type");
                if (assetType == null) assetType = !any && !type.IsAbstract ? type : UnityStandIn.Prefabs.FindType(name);
                if (assetType == null || !type.IsAssignableFrom(assetType)) return null;
                var so = ScriptableObject.CreateInstance(assetType);
                JsonUtility.FromJsonOverwrite(json.ToString(), so);
                so.name = name;
                return so;
            }
            if (s_Art.TryGetValue(ext, out var artType)) return any || IsArt(type) ? Placeholder(any ? artType : type, name) : null;
            if (!any && type != typeof(TextAsset)) return IsArt(type) ? Placeholder(type, name) : null;
            return new TextAsset(File.ReadAllBytes(file)) { name = name };
        }
    }
}

namespace UnityStandIn
{
    /// <summary>Where Assets/ and Assets/Resources are: Settings.AssetsRoot, else an "Assets" folder found from the current directory (or the program's folder) upward.</summary>
    public static class AssetPaths
    {
        private static string s_For, s_Root;

        public static string AssetsRoot
        {
            get
            {
                string setting = Settings.AssetsRoot;
                if (s_Root != null && s_For == setting) return s_Root;
                s_For = setting;
                s_Root = !string.IsNullOrEmpty(setting) ? Path.GetFullPath(setting) : Search(Directory.GetCurrentDirectory()) ?? Search(AppContext.BaseDirectory) ?? Path.GetFullPath("Assets");
                return s_Root;
            }
        }
        public static string ResourcesRoot { get { return Path.Combine(AssetsRoot, "Resources"); } }

        private static string Search(string from)
        {
            for (var dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "Assets");
                if (Directory.Exists(Path.Combine(candidate, "Resources"))) return candidate;
            }
            return null;
        }

        /// <summary>Files for a Resources path without extension (exact name first, then ignoring case).</summary>
        internal static IEnumerable<string> Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return Enumerable.Empty<string>();
            string full = Path.Combine(ResourcesRoot, path.Replace('\\', '/').TrimStart('/'));
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return Enumerable.Empty<string>();
            var files = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && !Directory.Exists(f)).ToList();
            var exact = files.Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f, StringComparer.Ordinal).ToList();
            return exact.Count > 0 ? exact : files.Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)).ToList();
        }
    }
}
