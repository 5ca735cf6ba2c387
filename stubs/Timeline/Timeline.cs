// Stand-in for Unity's Timeline package (not here): tracks that hold clips and build a mixer with one input per clip.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        None = 0,
        Looping = 1,
        Extrapolation = 2,
        ClipIn = 4,
        SpeedMultiplier = 8,
        Blending = 16
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    // A clip placed on a track; its asset makes the clip's playable.
    public class TimelineClip
    {
        public double start { get; set; }
        public double duration { get; set; }
        public string displayName { get; set; }
        public Object asset { get; set; }
    }

    public abstract class TrackAsset : PlayableAsset
    {
        private readonly List<TimelineClip> _clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips()
        {
            return _clips;
        }

        // Adds a clip with a new asset of type T.
        public TimelineClip CreateClip<T>() where T : ScriptableObject, IPlayableAsset
        {
            var clip = new TimelineClip { asset = ScriptableObject.CreateInstance<T>(), displayName = typeof(T).Name };
            _clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return Playable.Create(graph, inputCount);
        }

        // The mixer first, then each clip's playable connected to the mixer's input of the same index.
        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            Playable mixer = CreateTrackMixer(graph, go, _clips.Count);
            for (int i = 0; i < _clips.Count; i++)
                graph.Connect(((IPlayableAsset)_clips[i].asset).CreatePlayable(graph, go), 0, mixer, i);
            return mixer;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public readonly Type inspectedType;

        public TrackClipTypeAttribute(Type clipClass)
        {
            inspectedType = clipClass;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public readonly Color color;

        public TrackColorAttribute(float r, float g, float b)
        {
            color = new Color(r, g, b, 1f);
        }
    }
}
