// Stand-in for Unity's MonoBehaviour (engine not here): a script component with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield; UnityHost.Frame resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            UnityHost.Coroutines.Add(co);
            UnityHost.Resume(co);
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in UnityHost.Coroutines)
            {
                if (co.owner == (object)this && co.routine == routine) co.done = true;
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in UnityHost.Coroutines)
            {
                if (co.owner == (object)this) co.done = true;
            }
        }

        // Calls the named method after time seconds (scaled).
        public void Invoke(string methodName, float time) =>
            UnityHost.Invokes.Add(new UnityHost.PendingInvoke { target = this, method = methodName, due = Time.time + time });

        public static void print(object message) => Debug.Log(message);
    }
}
