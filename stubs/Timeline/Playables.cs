// Stand-in for Unity's Playables API (not here): a graph of playables, each with a behaviour, inputs and a local time.
//
// Host API (besides Unity's own Create/Connect/Play/Evaluate/SetResolver): PlayableDirector (PlayableDirector.cs) builds
// and runs a graph for a TrackAsset. A graph evaluates by ProcessFrame on every behaviour, inputs before the playable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Looks up scene objects by the names that exposed references carry.
    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(string id, out bool idValid);
        void SetReferenceValue(string id, Object value);
    }

    // A reference from an asset to a scene object, resolved by name against the graph's table.
    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                bool idValid;
                Object value = resolver.GetReferenceValue(exposedName, out idValid);
                if (idValid)
                    return value as T;
            }
            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    public interface IPlayable
    {
    }

    public interface IPlayableAsset
    {
        Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public interface IPlayableBehaviour
    {
        void OnGraphStart(Playable playable);
        void ProcessFrame(Playable playable, FrameData info, object playerData);
    }

    public struct FrameData
    {
    }

    public abstract class PlayableBehaviour : IPlayableBehaviour, ICloneable
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    // One node of a graph.
    internal sealed class PlayableNode
    {
        public Graph Graph;
        public IPlayableBehaviour Behaviour;
        public PlayableNode[] Inputs;
        public PlayableNode Output;
        public double Time;
    }

    internal sealed class Graph
    {
        public readonly List<PlayableNode> Nodes = new List<PlayableNode>();
        public IExposedPropertyTable Resolver;
    }

    public struct PlayableGraph
    {
        internal Graph _graph;

        public static PlayableGraph Create()
        {
            return new PlayableGraph { _graph = new Graph() };
        }

        public IExposedPropertyTable GetResolver()
        {
            return _graph.Resolver;
        }

        public void SetResolver(IExposedPropertyTable value)
        {
            _graph.Resolver = value;
        }

        // Playables without an output, in creation order.
        public Playable GetRootPlayable(int index)
        {
            return new Playable(_graph.Nodes.FindAll(n => n.Output == null)[index]);
        }

        public bool Connect(Playable source, int sourceOutputPort, Playable destination, int destinationInputPort)
        {
            source._node.Output = destination._node;
            destination._node.Inputs[destinationInputPort] = source._node;
            return true;
        }

        // Starts the graph: OnGraphStart on every behaviour.
        public void Play()
        {
            foreach (var node in _graph.Nodes.ToArray())
                node.Behaviour?.OnGraphStart(new Playable(node));
        }

        // Advances every playable's time by deltaTime, then processes the frame from each root.
        public void Evaluate(float deltaTime = 0f)
        {
            foreach (var node in _graph.Nodes)
                node.Time += deltaTime;
            foreach (var node in _graph.Nodes.FindAll(n => n.Output == null))
                Process(node);
        }

        private static void Process(PlayableNode node)
        {
            foreach (var input in node.Inputs)
                if (input != null)
                    Process(input);
            node.Behaviour?.ProcessFrame(new Playable(node), new FrameData(), null);
        }

        internal PlayableNode Add(IPlayableBehaviour behaviour, int inputCount)
        {
            var node = new PlayableNode { Graph = _graph, Behaviour = behaviour, Inputs = new PlayableNode[inputCount] };
            _graph.Nodes.Add(node);
            return node;
        }
    }

    public struct Playable : IPlayable
    {
        internal readonly PlayableNode _node;

        internal Playable(PlayableNode node)
        {
            _node = node;
        }

        public static Playable Create(PlayableGraph graph, int inputCount = 0)
        {
            return new Playable(graph.Add(null, inputCount));
        }

        public int GetInputCount()
        {
            return _node.Inputs.Length;
        }

        public Playable GetInput(int inputIndex)
        {
            return new Playable(_node.Inputs[inputIndex]);
        }

        public PlayableGraph GetGraph()
        {
            return new PlayableGraph { _graph = _node.Graph };
        }

        public double GetTime()
        {
            return _node.Time;
        }
    }

    // A playable whose behaviour is a T.
    public struct ScriptPlayable<T> : IPlayable where T : class, IPlayableBehaviour, new()
    {
        private readonly PlayableNode _node;

        private ScriptPlayable(PlayableNode node)
        {
            _node = node;
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return new ScriptPlayable<T>(graph.Add(new T(), inputCount));
        }

        // The behaviour is a clone of the template, so playables made from one asset do not share state.
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            T behaviour = template == null ? new T() : (T)((ICloneable)template).Clone();
            return new ScriptPlayable<T>(graph.Add(behaviour, inputCount));
        }

        public T GetBehaviour()
        {
            return (T)_node.Behaviour;
        }

        public static implicit operator Playable(ScriptPlayable<T> playable)
        {
            return new Playable(playable._node);
        }

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (playable._node != null && !(playable._node.Behaviour is T))
                throw new InvalidCastException("Incompatible handle: the playable's behaviour is not a " + typeof(T).Name);
            return new ScriptPlayable<T>(playable._node);
        }
    }
}
