// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs (Anti-Cheat Toolkit): plain values on the PlayerPrefs store.
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Values go into PlayerPrefs as plain text under the key as given, whereas the toolkit's
    /// ObscuredPrefs encrypts both the key and the value before storing them.
    /// </summary>
    public static class ObscuredPrefs
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static long GetLong(string key)
        {
            return GetLong(key, 0L);
        }

        public static long GetLong(string key, long defaultValue)
        {
            string raw = PlayerPrefs.GetRaw(key);
            return raw != null && long.TryParse(raw, NumberStyles.Integer, Invariant, out long value) ? value : defaultValue;
        }

        public static void SetLong(string key, long value)
        {
            PlayerPrefs.SetRaw(key, value.ToString(Invariant));
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static double GetDouble(string key)
        {
            return GetDouble(key, 0.0);
        }

        public static double GetDouble(string key, double defaultValue)
        {
            string raw = PlayerPrefs.GetRaw(key);
            return raw != null && double.TryParse(raw, NumberStyles.Float, Invariant, out double value) ? value : defaultValue;
        }

        public static void SetDouble(string key, double value)
        {
            PlayerPrefs.SetRaw(key, value.ToString("R", Invariant));
        }

        public static bool GetBool(string key)
        {
            return GetBool(key, false);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            string raw = PlayerPrefs.GetRaw(key);
            return raw != null ? raw == "1" : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetRaw(key, value ? "1" : "0");
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }
    }
}
