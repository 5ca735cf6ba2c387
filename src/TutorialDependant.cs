/*
 * Removes this component once a named tutorial is done: on enable it removes itself if saved data
 * lists the tutorial as completed, and otherwise waits for the event named after the tutorial and
 * removes itself when it arrives.
 */
using UnityEngine;

/* ############################################################ */
public class TutorialDependant : MonoBehaviour, IDDEventObserver
{
    [SerializeField]
    private string _tutorialName;

    private void OnEnable()
    {
        IsTutorialCompleted();
    }

    private void OnDisable()
    {
        SubscribeToTutorialEvents(false);
    }

    // ************************** //
    #region METHODS
    private void SubscribeToTutorialEvents(bool subscribe)
    {
        // Remove before add so repeated enables register the observer once.
        DDEventManager<DDSportsEventManager>.RemoveObserver(this, _tutorialName);
        if(subscribe)
        {
            DDEventManager<DDSportsEventManager>.AddObserver(this, _tutorialName);
        }
    }

    private void IsTutorialCompleted()
    {
        if (SingletonBase<GameManager>.Instance.PlayerData.CompletedTutorials.Contains(_tutorialName))
        {
            // Destroys only this component, not the game object.
            Destroy(this);
        }
        else
        {
            SubscribeToTutorialEvents(true);
        }
    }

    public void EventHappened(DDEvent se)
    {
        if(se.EventName == _tutorialName)
        {
            Destroy(this);
        }
    }

    public string ObserverId()
    {
        return "Tutorial Dependant: " + gameObject.name;
    }
    #endregion
}
