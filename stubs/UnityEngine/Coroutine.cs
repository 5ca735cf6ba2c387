// Stand-in for Unity's YieldInstruction, WaitForSeconds and Coroutine (engine not here): a stack of IEnumerators.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private float _resumeAt;
        private Coroutine _waitFor;
        private int _lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            _stack.Push(routine);
        }

        // Whether the frame's coroutine pass should resume it now.
        internal bool Ready => !done && _lastFrame < Time.frameCount && Time.time >= _resumeAt
            && (_waitFor == null || _waitFor.done);

        // Runs until the next yield that waits; done when the outer routine ends.
        internal void Step()
        {
            _lastFrame = Time.frameCount;
            _waitFor = null;
            _resumeAt = 0;
            while (!done && _stack.Count > 0)
            {
                var top = _stack.Peek();
                if (!top.MoveNext())
                {
                    _stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        _stack.Push(nested);
                        continue;
                    case Coroutine other:
                        if (other.done) continue;
                        _waitFor = other;
                        return;
                    case WaitForSeconds wait:
                        _resumeAt = Time.time + wait.seconds;
                        return;
                    default:
                        return;
                }
            }
            done = true;
        }
    }
}
