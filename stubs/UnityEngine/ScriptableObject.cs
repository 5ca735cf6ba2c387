// Stand-in for Unity's ScriptableObject (engine not here): a data asset made by CreateInstance.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            UnityHost.Message(so, "Awake");
            UnityHost.Message(so, "OnEnable");
            return so;
        }
    }
}
