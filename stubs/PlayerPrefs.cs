// Stand-in for the Unity engine's PlayerPrefs: a typed key store that Save writes to
// PlayerPrefs.json in Application.persistentDataPath and the next start reads back.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// A missing key, or one of another type, reads as 0, 0 or "".
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        Stored stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath));
                        foreach (KeyValuePair<string, int> entry in stored.Ints)
                        {
                            values[entry.Key] = entry.Value;
                        }
                        foreach (KeyValuePair<string, float> entry in stored.Floats)
                        {
                            values[entry.Key] = entry.Value;
                        }
                        foreach (KeyValuePair<string, string> entry in stored.Strings)
                        {
                            values[entry.Key] = entry.Value;
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out object value) && value is float number ? number : 0f;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out object value) && value is string text ? text : string.Empty;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        /// <summary>
        /// Empties the store, for tests; the file changes at the next Save.
        /// </summary>
        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            Stored stored = new Stored();
            foreach (KeyValuePair<string, object> entry in Values)
            {
                if (entry.Value is int number)
                {
                    stored.Ints[entry.Key] = number;
                }
                else if (entry.Value is float real)
                {
                    stored.Floats[entry.Key] = real;
                }
                else
                {
                    stored.Strings[entry.Key] = (string)entry.Value;
                }
            }
            // Rewrites PlayerPrefs.json with every key, one map per type; Unity keeps these prefs
            // in a platform store instead, such as the registry on Windows or a plist file on
            // macOS.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
        }

        /// <summary>
        /// The file's layout: one map per type.
        /// </summary>
        private class Stored
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();

            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();

            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
    }
}
