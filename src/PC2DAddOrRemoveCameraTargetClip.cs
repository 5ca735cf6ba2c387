using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>
/// The clip that holds the PC2DAddOrRemoveCameraTargetBehaviour
/// A PlayableAsset is used for the clip since its job is to create Playables
/// </summary>
[Serializable]
public class PC2DAddOrRemoveCameraTargetClip : PlayableAsset, ITimelineClipAsset
{
    // Fields
    public ExposedReference<Transform> cameraTarget;
    public PC2DAddOrRemoveCameraTargetBehaviour template = new PC2DAddOrRemoveCameraTargetBehaviour();

    // Properties 
    public TimelineClip ClipReference { get; set; }
    public ClipCaps clipCaps { get { return ClipCaps.None; } }


    // Methods
    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        // Create copies the template's serialized fields into a new behaviour, so each playable
        // gets its own clone rather than sharing the template.
        ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour> playable = ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>.Create(graph, template);
        PC2DAddOrRemoveCameraTargetBehaviour clone = playable.GetBehaviour();
        // The mixer reads ClipStartTime through this reference, so the track must assign
        // ClipReference before playables are built.
        clone.ClipReference = ClipReference;
        // An exposed reference resolves only against the graph's resolver, normally the owning
        // director's scene bindings; without a binding this yields null.
        clone.cameraTarget = cameraTarget.Resolve(graph.GetResolver());
        return playable;
    }
}
