// Stand-in for UnityEngine.PlayerPrefs: keys kept in one JSON file under Application.persistentDataPath; Save writes it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> store = new Dictionary<string, string>();

        public static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

        internal static void LoadStore()
        {
            store = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        internal static string GetRaw(string key) { return store.TryGetValue(key, out string v) ? v : null; }
        internal static void SetRaw(string key, string value) { store[key] = value; }

        static string Text(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void DeleteKey(string key) { store.Remove(key); }
        public static void DeleteAll() { store.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(store, Formatting.Indented));
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string v = GetRaw(key);
            if (v == null) return defaultValue;
            if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : defaultValue;
        }

        public static void SetInt(string key, int value) { SetRaw(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            string v = GetRaw(key);
            return v != null && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static void SetFloat(string key, float value) { SetRaw(key, Text(value)); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue) { return GetRaw(key) ?? defaultValue; }

        public static void SetString(string key, string value) { SetRaw(key, value ?? ""); }
    }
}
