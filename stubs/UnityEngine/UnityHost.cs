// Stand-in for Unity's player loop (engine not here): host API; runs messages, coroutines, Invoke and Destroy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        internal struct PendingDestroy { public Object target; public float due; }
        internal struct PendingInvoke { public MonoBehaviour target; public string method; public float due; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
        internal static readonly List<PendingDestroy> PendingDestroys = new List<PendingDestroy>();
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        public static event Action Resetting;
        public static event Action FrameEnded;

        // Drops every object without messages and clears the engine's static state.
        public static void Reset()
        {
            foreach (var go in Objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            Objects.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            PendingDestroys.Clear();
            SceneManager.Reset();
            Time.Reset();
            Debug.Logs.Clear();
            Debug.isDebugBuild = true;
            Application.OpenedURLs.Clear();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityHost", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            Resetting?.Invoke();
        }

        // One frame of the player loop.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            SceneManager.ProcessPending();
            foreach (var c in AllComponents())
            {
                if (!c.started && c.live && !c.destroyed)
                {
                    c.started = true;
                    if (Message(c, "Start") is System.Collections.IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
                }
            }
            // FixedUpdate runs once per frame here, with fixedDeltaTime equal to the frame's
            // scaled delta; Unity runs it zero or more times per frame at a set step.
            SendToRunning("FixedUpdate");
            SendToRunning("Update");
            foreach (var inv in Invokes.ToArray())
            {
                if (inv.due > Time.time) continue;
                Invokes.Remove(inv);
                if (inv.target) Message(inv.target, inv.method);
            }
            foreach (var co in Coroutines.ToArray())
            {
                if (co.Ready) Resume(co);
            }
            Coroutines.RemoveAll(co => co.done);
            SendToRunning("LateUpdate");
            for (var due = DueDestroys(); due.Length > 0; due = DueDestroys())
            {
                foreach (var d in due) DestroyNow(d.target);
            }
            FrameEnded?.Invoke();
        }

        // Frames of deltaTime until that much unscaled time has passed.
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame(deltaTime);
        }

        // Sets a field by name (private and base classes' too), as scene loading does for serialized fields.
        public static void Set(object target, string field, object value)
        {
            var f = FindField(target.GetType(), field);
            var type = f.FieldType;
            if (value is GameObject go && typeof(Component).IsAssignableFrom(type)) value = go.GetComponent(type);
            else if (value is Component c && type == typeof(GameObject)) value = c.gameObject;
            else if (value is IConvertible && !type.IsInstanceOfType(value)) value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
            f.SetValue(target, value);
        }

        public static T Get<T>(object target, string field) => (T)FindField(target.GetType(), field).GetValue(target);

        private static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Declared);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        internal static IEnumerable<GameObject> RootObjects() => Objects.Where(go => go.transform.parent is null).ToArray();

        private static Component[] AllComponents() => Objects.ToArray().SelectMany(go => go.components.ToArray()).ToArray();

        private static PendingDestroy[] DueDestroys()
        {
            var due = PendingDestroys.Where(d => d.due <= Time.time).ToArray();
            PendingDestroys.RemoveAll(d => d.due <= Time.time);
            return due;
        }

        private static void SendToRunning(string message)
        {
            foreach (var c in AllComponents())
            {
                if (c.started && c.live && !c.destroyed) Message(c, message);
            }
        }

        internal static void Resume(Coroutine co)
        {
            // A coroutine that throws is marked done, and the exception goes on to whoever resumed
            // it; Unity stops the coroutine too but only logs the exception.
            try
            {
                co.Step();
            }
            catch
            {
                co.done = true;
                throw;
            }
            finally
            {
                if (co.done) Coroutines.Remove(co);
            }
        }

        // Activation or deactivation of an object and its active children, parents first.
        internal static void Propagate(GameObject go, bool active, bool root)
        {
            if (!root && !go.activeSelf) return;
            foreach (var c in go.components.ToArray())
            {
                if (go.activeInHierarchy != active || c.destroyed) continue;
                if (active) Activate(c);
                else Disable(c);
            }
            foreach (var child in go.transform.children.ToArray()) Propagate(child.gameObject, active, false);
        }

        // Awake once, then OnEnable if enabled.
        internal static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Message(c, "Awake");
            }
            if (!(c is Behaviour b) || b.enabledField) SetLive(c, true);
        }

        // OnDisable, and the routines stop.
        private static void Disable(Component c)
        {
            SetLive(c, false);
            (c as MonoBehaviour)?.StopAllCoroutines();
        }

        internal static void SetLive(Component c, bool live)
        {
            if (c.live == live || c.destroyed) return;
            c.live = live;
            Message(c, live ? "OnEnable" : "OnDisable");
        }

        // Destroys now: OnDisable, then OnDestroy; a game object takes its children along.
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var all = go.Hierarchy().ToArray();
                foreach (var c in all.SelectMany(g => g.components).ToArray()) Disable(c);
                go.transform.parentField?.children.Remove(go.transform);
                go.transform.parentField = null;
                foreach (var g in all)
                {
                    foreach (var c in g.components.ToArray()) DestroyComponent(c);
                    g.destroyed = true;
                    Objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) throw new InvalidOperationException("Can't destroy Transform component of " + c.name);
                Disable(c);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                Message(obj, "OnDisable");
                Message(obj, "OnDestroy");
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.awoken) Message(c, "OnDestroy");
            c.destroyed = true;
            Invokes.RemoveAll(inv => ReferenceEquals(inv.target, c));
        }

        // Calls a parameterless message method declared anywhere in the class chain; returns its result.
        internal static object Message(object target, string name)
        {
            var type = target.GetType();
            if (!_methods.TryGetValue((type, name), out var m)) _methods[(type, name)] = m = FindMethod(type, name, p => p.Length == 0);
            return m == null ? null : Invoke(m, target, null);
        }

        // Calls a method by name with the value as its one argument, or one with no arguments.
        internal static void Call(object target, string name, object value)
        {
            var m = FindMethod(target.GetType(), name, p => p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))
                ?? FindMethod(target.GetType(), name, p => p.Length == 0);
            if (m != null) Invoke(m, target, m.GetParameters().Length == 1 ? new[] { value } : null);
        }

        private static object Invoke(MethodInfo m, object target, object[] args)
        {
            // An exception from a message method is rethrown as itself, keeping its stack trace,
            // so a throwing Update ends the rest of Frame; Unity logs it and goes on with the
            // other scripts.
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // The most derived declaration that fits.
        private static MethodInfo FindMethod(Type type, string name, Func<ParameterInfo[], bool> fits)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var m = t.GetMethods(Declared).FirstOrDefault(x => x.Name == name && fits(x.GetParameters()));
                if (m != null) return m;
            }
            return null;
        }
    }
}
