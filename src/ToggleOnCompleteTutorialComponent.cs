/*
 * Mirrors another tutorial component's status: setup hides a target object and listens to the
 * other component's status event, and each status reported then shows or hides the target and
 * copies the status into this component's own completion.
 */
using UnityEngine;

/* ############################################################ */
public class ToggleOnCompleteTutorialComponent : TutorialComponent
{
    [SerializeField]
    private TutorialComponent   _componentToListen;
    [SerializeField]
    private GameObject          _gameObjectToToggle;

    public ToggleOnCompleteTutorialComponent() : base()
    {
    }
    /* ############################################################ */
    public override void SetupTutorialComponent()
    {
        SubscribeToTutorialComponentEvents(true);
        _gameObjectToToggle.SetActive(false);
    }

    /* ############################################################ */
    public override void ReleaseTutorialComponent()
    {
        SubscribeToTutorialComponentEvents(false);
    }

    // ************************** //
    #region AUX_METHODS
    private void SubscribeToTutorialComponentEvents(bool subscribe)
    {
        // With no component assigned nothing is subscribed, so the target stays hidden and this
        // step never completes.
        if(_componentToListen != null)
        {
            _componentToListen.OnTutorialComponentStatusChanged -= OnTutorialComponentStatusChangedListener;
            if (subscribe)
            {
                _componentToListen.OnTutorialComponentStatusChanged += OnTutorialComponentStatusChangedListener;
            }
        }
    }

    private void OnTutorialComponentStatusChangedListener(bool tutorialComponentStatus)
    {
        _gameObjectToToggle.SetActive(tutorialComponentStatus);
        // A false status is stored silently; only true is passed on to the parent tutorial.
        IsCompleted = tutorialComponentStatus;
    }
    #endregion
}
