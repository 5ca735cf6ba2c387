using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows an available tutorial that the player has not completed when its triggering event is
/// raised on the event hub, and records completed tutorials in the save.
/// </summary>
public class TutorialManager : SingletonBase<TutorialManager>, IDDEventObserver
{
    private List<Tutorial> _availableTutorials = new List<Tutorial>();

    // ************************** //
    #region BEHAVIOURS
    private void OnEnable()
    {
        SubscribeToTutorials(true);
    }

    private void OnDisable()
    {
        SubscribeToTutorials(false);
        DDEventManager<DDSportsEventManager>.RemoveObserver(this);
    }
    #endregion

    // ************************** //
    #region METHODS
    private void SubscribeToTutorials(bool subscribe)
    {
        Tutorial.OnTutorialAvailable -= OnTutorialAvailable;
        Tutorial.OnTutorialUnavailable -= OnTutorialUnavailable;
        Tutorial.OnTutorialCompleted -= OnTutorialCompleted;
        if (subscribe)
        {
            Tutorial.OnTutorialAvailable += OnTutorialAvailable;
            Tutorial.OnTutorialUnavailable += OnTutorialUnavailable;
            Tutorial.OnTutorialCompleted += OnTutorialCompleted;
        }
    }

    private bool IsCompleted(Tutorial tutorial)
    {
        return SingletonBase<GameManager>.Instance.PlayerData.CompletedTutorials.Contains(tutorial.TutorialName);
    }

    private void OnTutorialAvailable(Tutorial tutorial)
    {
        if (!_availableTutorials.Contains(tutorial))
        {
            _availableTutorials.Add(tutorial);
        }

        // An empty name would remove the manager from every event.
        if (!string.IsNullOrEmpty(tutorial.TriggeringEvent))
        {
            DDEventManager<DDSportsEventManager>.AddObserver(this, tutorial.TriggeringEvent);
        }
    }

    private void OnTutorialUnavailable(Tutorial tutorial)
    {
        _availableTutorials.Remove(tutorial);
    }

    /// <summary>
    /// A shown tutorial leaves the list, so raising its event again does not set it up twice.
    /// </summary>
    public void EventHappened(DDEvent se)
    {
        foreach (Tutorial tutorial in _availableTutorials.ToArray())
        {
            if (tutorial.TriggeringEvent == se.EventName && !IsCompleted(tutorial))
            {
                _availableTutorials.Remove(tutorial);
                tutorial.ShowTutorial();
            }
        }
    }

    private void OnTutorialCompleted(Tutorial tutorial)
    {
        if (!IsCompleted(tutorial))
        {
            SingletonBase<GameManager>.Instance.PlayerData.CompletedTutorials.Add(tutorial.TutorialName);
            SingletonBase<GameManager>.Instance.SaveGame();
        }
    }

    public string ObserverId()
    {
        return "TutorialManager";
    }
    #endregion
}
