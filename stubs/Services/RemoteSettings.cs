// Stand-in for Unity's legacy Remote Settings (not here): values the host puts on the "server", fetched by ForceUpdate.
//
// Host API: RemoteSettings.SetServerValue(key, value) stages a value; RemoteSettings.ForceUpdate() fetches the staged
// values and raises Updated. Values, staged values and Updated's subscribers are cleared by UnityHost.Reset.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        private static readonly Dictionary<string, object> _server = new Dictionary<string, object>();
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        static RemoteSettings()
        {
            UnityHost.Resetting += () =>
            {
                _server.Clear();
                _values.Clear();
                Updated = null;
            };
        }

        public static event UpdatedEventHandler Updated;

        public static void SetServerValue(string key, object value)
        {
            _server[key] = value;
        }

        // Replaces the local values with the server's, then raises Updated.
        public static void ForceUpdate()
        {
            _values.Clear();
            foreach (var pair in _server)
                _values[pair.Key] = pair.Value;
            Updated?.Invoke();
        }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        // A missing key, or one of another type, reads as the default.
        public static string GetString(string key)
        {
            object value;
            return _values.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static bool GetBool(string key)
        {
            object value;
            return _values.TryGetValue(key, out value) && value is bool && (bool)value;
        }
    }
}
