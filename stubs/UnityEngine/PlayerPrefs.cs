// Stand-in for Unity's PlayerPrefs: kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store s_Store;
        private static string s_File;

        /// <summary>The prefs of the current persistentDataPath, read again when the path changes.</summary>
        private static Store Current
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_Store != null && file == s_File) return s_Store;
                s_File = file;
                s_Store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) ?? new Store() : new Store();
                return s_Store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Current.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Current.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Current.strings.TryGetValue(key, out var v) ? v : defaultValue; }

        /// <summary>
        /// Each Set writes the whole file at once here, while Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); Current.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Current.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Current.strings[key] = value ?? ""; Save(); }

        public static bool HasKey(string key) { var s = Current; return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { s_Store = new Store(); Save(); }

        public static void Save()
        {
            var store = Current;
            File.WriteAllText(s_File, JsonConvert.SerializeObject(store, Formatting.Indented));
        }

        private static void Remove(string key) { var s = Current; s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }

        /// <summary>Drops the cached prefs, so the next call reads the file again.</summary>
        internal static void Forget() { s_Store = null; s_File = null; }
    }
}
