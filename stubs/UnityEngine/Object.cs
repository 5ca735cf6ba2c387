// Stand-in for Unity's Object (engine not here): root of engine objects, null once destroyed; Instantiate/Destroy/Find.
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.name : _name;
            set { if (this is Component c) c.gameObject.name = value; else _name = value; }
        }

        public static implicit operator bool(Object exists) => !(exists is null) && !exists.destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !x, yNull = !y;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => (other is null || other is Object) && this == (Object)other;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object =>
            (T)UnityHost.Clone(original, null, false, default, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)UnityHost.Clone(original, parent, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)UnityHost.Clone(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)UnityHost.Clone(original, parent, true, position, rotation);

        // Destroyed at the end of the frame, t seconds (scaled) from now.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null)) UnityHost.PendingDestroys.Add(new UnityHost.PendingDestroy { target = obj, due = Time.time + t });
        }

        public static void DestroyImmediate(Object obj) => UnityHost.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole root here; Unity accepts only a root object or a
            // component on one, and warns otherwise.
            if (go) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // Components and game objects on active game objects.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            UnityHost.Objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.Cast<Object>().Prepend(go)).OfType<T>().ToArray();
    }
}
