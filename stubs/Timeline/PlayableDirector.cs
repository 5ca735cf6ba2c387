// Stand-in for Unity's PlayableDirector (not here): plays one TrackAsset in the player loop, resolving exposed references.
//
// Host API: var d = go.AddComponent<PlayableDirector>(); d.playableAsset = track; d.SetReferenceValue(name, obj);
// d.Play() builds the graph (root playable <- track mixer <- one playable per clip) and calls OnGraphStart; then in every
// frame's LateUpdate, while the director is enabled and active, time advances by Time.deltaTime and the graph evaluates
// (ProcessFrame), as Unity's game-time update does. d.time = t; d.Evaluate() evaluates at a given time.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        private readonly Dictionary<string, Object> _references = new Dictionary<string, Object>();
        private bool _playing;

        public PlayableAsset playableAsset { get; set; }
        public PlayableGraph playableGraph { get; private set; }
        public double time { get; set; }

        public void Play()
        {
            var graph = PlayableGraph.Create();
            graph.SetResolver(this);
            Playable root = Playable.Create(graph, 1);
            graph.Connect(playableAsset.CreatePlayable(graph, gameObject), 0, root, 0);
            playableGraph = graph;
            graph.Play();
            _playing = true;
        }

        // The director's update after Update, in scaled time.
        private void LateUpdate()
        {
            if (_playing)
            {
                time += Time.deltaTime;
                Evaluate();
            }
        }

        // Processes one frame with every playable at the director's time.
        public void Evaluate()
        {
            foreach (var node in playableGraph._graph.Nodes)
                node.Time = time;
            playableGraph.Evaluate(0f);
        }

        public Object GetReferenceValue(string id, out bool idValid)
        {
            Object value = null;
            idValid = id != null && _references.TryGetValue(id, out value);
            return value;
        }

        public void SetReferenceValue(string id, Object value)
        {
            _references[id] = value;
        }
    }
}
