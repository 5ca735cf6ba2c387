// Stand-in for Unity's SceneManagement (engine not here): loading a scene records it and raises sceneLoaded at the next frame.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> Loaded = new List<Scene>();
        private static readonly List<KeyValuePair<Scene, LoadSceneMode>> _pending = new List<KeyValuePair<Scene, LoadSceneMode>>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => Loaded.Count > 0 ? Loaded[0] : new Scene("");

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) =>
            _pending.Add(new KeyValuePair<Scene, LoadSceneMode>(new Scene(sceneName), mode));

        internal static void Reset()
        {
            Loaded.Clear();
            _pending.Clear();
            sceneLoaded = null;
        }

        // Runs at the start of a frame: a Single load replaces the scene, destroying all but DontDestroyOnLoad objects.
        internal static void ProcessPending()
        {
            var pending = _pending.ToArray();
            _pending.Clear();
            foreach (var load in pending)
            {
                if (load.Value == LoadSceneMode.Single)
                {
                    Loaded.Clear();
                    foreach (var go in UnityHost.RootObjects())
                    {
                        if (!go.dontDestroyOnLoad) Object.DestroyImmediate(go);
                    }
                }
                Loaded.Add(load.Key);
                sceneLoaded?.Invoke(load.Key, load.Value);
            }
        }
    }
}
