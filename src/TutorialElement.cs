/*
 * Base for scene objects that react to two named tutorial events. After a one-second delay in
 * Start it registers observers for the start and complete events with the event manager, and
 * OnDestroy unregisters them. A matching start event calls both start hooks, a matching complete
 * event calls the parameterless complete hook, and subclasses override the hooks to act.
 */
using System.Collections;
using UnityEngine;

/* ############################################################ */
public class TutorialElement : MonoBehaviour
{
    [SerializeField]
    protected string _startEvent;
    [SerializeField]
    protected string _completeEvent;

    ////////////////////////////////////////////////////////////////////////////////////////////////
    /// BEHAVIORS
    ////////////////////////////////////////////////////////////////////////////////////////////////
    protected virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        SubscribeToTutorialEvents(true);
    }

    protected virtual void OnDestroy()
    {
        SubscribeToTutorialEvents(false);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    /// AUX
    ////////////////////////////////////////////////////////////////////////////////////////////////
    private DDEventManager<DDSportsEventManager>.GenericObserver _startObserver, _completeObserver;
    /// <summary>
    /// Removes the stored observers before adding new ones, so calling this again replaces the
    /// registrations rather than doubling them.
    /// </summary>
    protected void SubscribeToTutorialEvents(bool subscribe)
    {
        DDEventManager<DDSportsEventManager>.RemoveObserver(_startObserver, _startEvent);
        DDEventManager<DDSportsEventManager>.RemoveObserver(_completeObserver, _completeEvent);
        if(subscribe)
        {
            _startObserver = DDEventManager<DDSportsEventManager>.AddObserver(() => "Tutorial Element: " + name, se => OnTutorialEventStart(se.EventName), _startEvent);
            _completeObserver = DDEventManager<DDSportsEventManager>.AddObserver(() => "Tutorial Element: " + name, se => OnTutorialEventCompleted(se.EventName), _completeEvent);
        }
    }

    private void OnTutorialEventStart(string eventName)
    {
        // Events under any other name that reach this handler are ignored.
        if(eventName == _startEvent)
        {
            // Both overloads are called, so a subclass may override either.
            OnTutorialEventStartAction();
            OnTutorialEventStartAction(eventName);
        }
    }

    private void OnTutorialEventCompleted(string eventName)
    {
        if (eventName == _completeEvent)
        {
            OnTutorialEventCompleteAction();
        }
    }

    public virtual void OnTutorialEventStartAction()
    {
    }

    public virtual void OnTutorialEventStartAction(string eventName)
    {
    }

    public virtual void OnTutorialEventCompleteAction()
    {
    }

    public virtual void OnTutorialEventCompleteAction(string eventName)
    {
    }
}
