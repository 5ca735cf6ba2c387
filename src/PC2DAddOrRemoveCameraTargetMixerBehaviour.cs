using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// A behaviour that is attached to a track.
/// This behaviour monitors the current time and status of the playable graph to calculate which clip needs to run.
/// </summary>
public class PC2DAddOrRemoveCameraTargetMixerBehaviour : PlayableBehaviour
{
    /// <summary>
    /// The root time from the previous frame. Together with the current time it marks the interval
    /// in which a clip start counts as crossed.
    /// </summary>
    private float _currentTime;

    // Override our ProcessFrame finction to monitor the current time.
    // As ProcessFrame is called at the end of each frame processed by a playable graph we get the current time, cycle through each Playable connected (a clip)
    // and trigger the function if it is the correct time.
    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        // Each input is one clip on the track. Every input is cast to the add-or-remove behaviour,
        // so the track must hold only this clip type.
        int inputCount = playable.GetInputCount();
        var rootPlayable = playable.GetGraph().GetRootPlayable(0);
        // The time is taken from the graph root rather than this playable, so the check uses
        // timeline time and not the mixer's local time.
        float currentTime = (float)rootPlayable.GetTime();

        for (int i = 0; i < inputCount; i++)
        {
            var inputPlayable = (ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>)playable.GetInput(i);
            var input = inputPlayable.GetBehaviour();

            // A clip fires once, on the frame where time moves from at or before its start to
            // after it. Scrubbing backwards or playing in edit mode fires nothing, and a clip
            // starting exactly at 0 fires only once time passes 0.
            if (Application.isPlaying &&
                _currentTime <= input.ClipStartTime &&
                currentTime > input.ClipStartTime)
            {
                if(input.action == PC2DAddOrRemoveCameraTarget.Add)
                    ProCamera2D.Instance.AddCameraTarget(input.cameraTarget);
                else
                    ProCamera2D.Instance.RemoveCameraTarget(input.cameraTarget);
            }
        }

        // This is stored after the loop so every clip in the frame is compared against the same
        // previous time.
        _currentTime = currentTime;
    }
}
