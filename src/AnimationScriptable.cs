/*
 * Runs a scale tween as a coroutine that the caller must start: an optional wait, then onStart,
 * then a per-frame lerp with onUpdate, then the exact end scale and onComplete.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A scale animation asset: after the delay the target's scale goes from the start to the end
/// value over the duration.
/// </summary>
[CreateAssetMenu(fileName = "AnimationScriptable", menuName = "Settings/Animation")]
public class AnimationScriptable : ScriptableObject
{
    [SerializeField]
    private Vector3 _fromScale = Vector3.zero;
    [SerializeField]
    private Vector3 _toScale = Vector3.one;
    [SerializeField]
    private float _duration = 0.3f;

    public IEnumerator AnimationRoutine(Transform target, float delay = 0f, Action onStart = null, Action onUpdate = null, Action onComplete = null)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        if (onStart != null)
        {
            onStart();
        }

        float time = 0f;
        // If the duration is zero or negative, this loop is skipped and the target jumps straight
        // to the end scale.
        while (time < _duration)
        {
            target.localScale = Vector3.Lerp(_fromScale, _toScale, time / _duration);
            if (onUpdate != null)
            {
                onUpdate();
            }

            yield return null;
            // Time advances after the yield, so the first frame shows the start scale. With the
            // default 0.3 s and 0.15 s frames, the lerp factor goes 0, then 0.5, and then the loop
            // exits to the final snap.
            time += Time.deltaTime;
        }

        target.localScale = _toScale;
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
