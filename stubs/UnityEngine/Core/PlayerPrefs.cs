// Stands in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store;
        private static string _storePath;

        private static Store Prefs
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (_store == null || path != _storePath)
                {
                    _storePath = path;
                    _store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return _store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.Ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Prefs.Floats.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.Strings.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Every SetInt, SetFloat, SetString and DeleteKey call rewrites the whole file at once
        /// here, whereas Unity keeps such changes in memory until Save is called or the application
        /// quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            Prefs.Ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            Prefs.Floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            Prefs.Strings[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Prefs.Ints.ContainsKey(key) || Prefs.Floats.ContainsKey(key) || Prefs.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Prefs.Ints.Remove(key);
            Prefs.Floats.Remove(key);
            Prefs.Strings.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            _store = new Store();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(Prefs));
        }
    }
}
