// Stand-in for Unity's GameObject (engine not here): a holder of components; activation sends Awake/OnEnable/OnDisable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true;
        internal bool dontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(new Transform());
            UnityHost.Objects.Add(this);
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeField;
        public bool activeInHierarchy => activeField && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeField == value) return;
            bool was = activeInHierarchy;
            activeField = value;
            if (was != activeInHierarchy) UnityHost.Propagate(this, !was, true);
        }

        public T AddComponent<T>() => (T)(object)AddComponent(typeof(T));

        // Awake and OnEnable run at once when the object is active.
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (!componentType.IsInstanceOfType(transform)) transform.ReplaceWith((Transform)Activator.CreateInstance(componentType, true));
                return transform;
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(componentType, true);
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            Attach(c);
            if (activeInHierarchy) UnityHost.Activate(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        // Self, then parents; only active objects.
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found) return found;
            }
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        // Self and all descendants, depth first.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Hierarchy().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
            {
                foreach (var go in child.gameObject.Hierarchy()) yield return go;
            }
        }

        // Calls the method on every component of an active object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray()) UnityHost.Call(c, methodName, value);
        }

        /// <summary>
        /// Matches the whole name only; Unity also reads a name containing '/' as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            UnityHost.Objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            UnityHost.Objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }
}
