// Stand-in for Unity's renderers, particle systems, animators and materials (not here): plain state, no drawing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class TrailRenderer : Renderer
    {
        // Seconds a trail point lives.
        public float time { get; set; } = 5f;
    }

    public class Material : Object
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            _ints[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return _ints.TryGetValue(name, out value) ? value : 0;
        }
    }

    public class ParticleSystem : Component
    {
        private MinMaxCurve _rate = new MinMaxCurve { constantMax = 10f };

        public bool isPlaying { get; private set; }

        // Play on awake (Unity's default): activating the object starts the system.
        private void OnEnable()
        {
            Play();
        }

        // A view on this system's emission settings: writes go back to the system.
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxCurve rate { get { return _system._rate; } set { _system._rate = value; } }
        }

        public struct MinMaxCurve
        {
            public float constantMax { get; set; }
        }
    }
}
