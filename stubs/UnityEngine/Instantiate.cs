// Stand-in for Unity's Instantiate (engine not here): copies a hierarchy, pointing references inside it at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        private sealed class ByReference : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object a, object b) => ReferenceEquals(a, b);
            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }

        // Engine types whose own fields are bookkeeping, not copied.
        private static readonly Type[] _bookkeeping = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(new ByReference());
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                Message(copy, "Awake");
                Message(copy, "OnEnable");
                return copy;
            }
            var root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (!(pair.Key is Component from)) continue;
                var to = (Component)pair.Value;
                CopyFields(from, to, map);
                if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            }
            root.transform.SetParent(parent, false);
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            root.SetActive(source.activeSelf);
            return (Object)map[original];
        }

        // The same objects and components, inactive while the copy is made.
        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeField = false };
            map[source] = go;
            var from = source.transform;
            if (from is RectTransform) go.AddComponent<RectTransform>();
            var to = go.transform;
            to.localPositionField = from.localPositionField;
            to.localRotationField = from.localRotationField;
            to.localScaleField = from.localScaleField;
            map[from] = to;
            foreach (var c in source.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
            foreach (var child in from.children)
            {
                var copy = CloneTree(child.gameObject, map);
                copy.transform.SetParent(to, false);
                copy.activeField = child.gameObject.activeField;
            }
            return go;
        }

        // Unity copies a script's serialized fields (public or [SerializeField]); the engine's own types copy all.
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && !_bookkeeping.Contains(t) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(Declared))
                {
                    bool serialized = !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField"));
                    if (engine || serialized) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        // Objects inside the copied hierarchy become their copies; lists, arrays and serializable classes are copied.
        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is null || value is string || value.GetType().IsValueType) return value;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object) return value;
            if (value is Delegate d) return RemapDelegate(d, map);
            var type = value.GetType();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            // A value such as a Dictionary in a public field is shared with the original here,
            // while in Unity that field of the copy keeps its own initializer value.
            if (type.Assembly == typeof(object).Assembly || !(type.IsSerializable || type.Assembly == typeof(Object).Assembly)) return value;
            var instance = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : FormatterServices.GetUninitializedObject(type);
            // Registered before its fields are copied, so cycles end and fields that share one
            // object share one copy; Unity copies plain serializable classes inline, so each field
            // gets its own copy.
            map[value] = instance;
            CopyFields(value, instance, map);
            return instance;
        }

        // Listeners on objects inside the hierarchy point at their copies.
        private static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (var part in d.GetInvocationList())
            {
                var moved = part.Target != null && map.TryGetValue(part.Target, out var target)
                    ? Delegate.CreateDelegate(part.GetType(), target, part.Method) : part;
                result = Delegate.Combine(result, moved);
            }
            return result;
        }
    }
}
