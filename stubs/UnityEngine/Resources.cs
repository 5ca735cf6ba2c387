// Stand-in for Unity's Resources and TextAsset (engine not here): text files under Resources/ of the output folder; art is a blank sprite.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        private static Object Load(string path, Type type)
        {
            // Any path gives a new blank sprite here, even where no file exists; Unity returns
            // null for a missing asset.
            if (type == typeof(Sprite))
            {
                return new Sprite(Path.GetFileName(path));
            }
            var full = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault()
                : null;
            if (file == null || !typeof(TextAsset).IsAssignableFrom(type))
            {
                return null;
            }
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }
}
