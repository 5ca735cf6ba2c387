// Stand-in for Unity's Application (engine not here): always playing; opened URLs are logged and kept.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static readonly List<string> OpenedURLs = new List<string>();

        static Application() => Directory.CreateDirectory(persistentDataPath);

        public static bool isPlaying => true;
        public static string persistentDataPath { get; set; } =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersistentData");

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }
    }
}
