// Stand-in for UnityEngine.Events.UnityEvent (not here): a list of listeners that Invoke calls in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _calls.RemoveAll(c => c.Equals(call));
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }

        public void Invoke()
        {
            // A listener may add or remove listeners while it runs.
            foreach (var call in _calls.ToArray())
                call();
        }
    }
}
