// Stand-in for Unity's Debug (engine not here): log lines go to the console and to Debug.Logs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly List<string> Logs = new List<string>();
        public static bool isDebugBuild { get; set; } = true;

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);

        private static void Write(string prefix, object message)
        {
            var line = prefix + (message ?? "Null");
            Logs.Add(line);
            Console.WriteLine(line);
        }
    }
}
