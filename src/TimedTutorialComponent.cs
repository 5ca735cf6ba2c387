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
        // Yields one frame only and is never started in this class.
        yield return null;
        IsCompleted = true;
    }
    #endregion
}
