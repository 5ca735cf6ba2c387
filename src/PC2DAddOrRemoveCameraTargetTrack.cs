/*
 * Timeline track for camera target clips; before building the mixer it gives each clip asset its
 * TimelineClip, so behaviours later created from those assets can read their start time.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

/// <summary>
/// The track
/// </summary>
[TrackClipType(typeof(PC2DAddOrRemoveCameraTargetClip))]
[TrackColor(1f, 0f, 0.34033394f)]
public class PC2DAddOrRemoveCameraTargetTrack : TrackAsset
{
    // Methods
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        foreach (var clip in GetClips())
        {
            var playableAsset = clip.asset as PC2DAddOrRemoveCameraTargetClip;
            if (playableAsset != null)
                playableAsset.ClipReference = clip;
        }

        var scriptPlayable = ScriptPlayable<PC2DAddOrRemoveCameraTargetMixerBehaviour>.Create(graph, inputCount);
        return scriptPlayable;
    }
}
