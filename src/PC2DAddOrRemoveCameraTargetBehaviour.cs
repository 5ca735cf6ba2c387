/*
 * Holds per-clip data for a timeline clip that adds or removes a camera target: the clip asset
 * copies the target and TimelineClip in, the mixer reads ClipStartTime and action, and on graph
 * start the clip's display name is set to match the action.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>
/// A behaviour that is attached to a playable
/// </summary>
[Serializable]
public class PC2DAddOrRemoveCameraTargetBehaviour : PlayableBehaviour
{
    // Fields
    public Transform cameraTarget;
    public PC2DAddOrRemoveCameraTarget action = PC2DAddOrRemoveCameraTarget.Add;

    // Properties 
    public TimelineClip ClipReference { get; set; }
    public float ClipStartTime { get { return (float)ClipReference.start; } }


    // Methods
    public override void OnGraphStart(Playable playable)
    {
        ClipReference.displayName = action == PC2DAddOrRemoveCameraTarget.Add ? "Add Camera Target" : "Remove Camera Target";

        base.OnGraphStart(playable);
    }
}
