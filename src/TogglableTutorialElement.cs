using System.Collections;
using UnityEngine;

/* ############################################################ */
public class TogglableTutorialElement : TutorialElement
{
    [SerializeField]
    protected bool _activeOnDefault;

    /* ############################################################ */
    protected override IEnumerator Start()
    {
        // Calling base.Start() without iterating it runs only up to the first yield, so the base's
        // delayed subscription never runs from here.
        SubscribeToTutorialEvents(true);
        // The element starts hidden or shown according to _activeOnDefault.
        gameObject.SetActive(_activeOnDefault);
        yield return null;
    }

    // ************************** //
    #region MANAGEMENT
    public override void OnTutorialEventStartAction()
    {
        base.gameObject.SetActive(true);
    }

    public override void OnTutorialEventCompleteAction()
    {
        base.gameObject.SetActive(false);
    }
    #endregion
}
