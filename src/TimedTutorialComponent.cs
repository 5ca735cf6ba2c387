/*
 * A step that needs no player action: starting it schedules completion through a coroutine on this
 * component, so the step finishes after the start call returns, letting the other components'
 * start calls run first.
 */
using System.Collections;
using UnityEngine;

/* ############################################################ */
public class TimedTutorialComponent : TutorialComponent
{
    /* ############################################################ */
    public override void StartTutorialComponent()
    {
        StartCoroutine(WaitRoutine());
    }

    // ************************** //
    #region ROUTINES
    private IEnumerator WaitRoutine()
    {
        // Waits one frame, then completes the step.
        yield return null;
        IsCompleted = true;
    }
    #endregion
}
