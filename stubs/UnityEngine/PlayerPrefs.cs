// Stand-in for Unity's PlayerPrefs (not here): typed values kept in memory, cleared by UnityHost.Reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        static PlayerPrefs()
        {
            UnityHost.Resetting += _values.Clear;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            _values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            _values.Remove(key);
        }

        /// <summary>
        /// Save does nothing in this stub, as the values live only in memory; Unity writes the
        /// preferences to disk.
        /// </summary>
        public static void Save()
        {
        }

        // A key stored with another type reads as the default, as in Unity.
        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return _values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }
    }
}
