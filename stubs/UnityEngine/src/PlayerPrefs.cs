// Stands in for the Unity engine (UnityEngine.PlayerPrefs): a plain replacement that lets the project's code run outside Unity.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Key/value preferences, kept in Application.persistentDataPath/PlayerPrefs.json. Loaded on first use,
    /// written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store;

        /// <summary>
        /// Unity keeps preferences in a store that depends on the platform (the registry on
        /// Windows, a plist file on macOS), not in a JSON file under persistentDataPath as this
        /// stub does.
        /// </summary>
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Store Data
        {
            get
            {
                if (_store != null) return _store;
                try
                {
                    _store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null;
                }
                catch (JsonException e)
                {
                    Debug.LogWarning("PlayerPrefs file is unreadable and is ignored: " + e.Message);
                }
                return _store ?? (_store = new Store());
            }
        }

        private static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Data.floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value ?? string.Empty;
        }

        public static int GetInt(string key, int defaultValue) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static float GetFloat(string key, float defaultValue) => Data.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, string.Empty);

        public static bool HasKey(string key) =>
            Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static void DeleteKey(string key) => Remove(key);

        public static void DeleteAll()
        {
            _store = new Store();
        }

        /// <summary>
        /// Unity also writes preferences to disk during OnApplicationQuit; in this class the file
        /// is written only here.
        /// </summary>
        public static void Save()
        {
            if (_store == null) return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(_store));
        }
    }
}
