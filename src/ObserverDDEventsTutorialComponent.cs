/*
 * Completes a tutorial step once each configured event name has been observed a set number of
 * times. Setup builds a per-name counter table and registers this object with the event manager
 * for each name; EventHappened bumps the matching counter and rechecks every entry, and release
 * unregisters. The counters are kept across release.
 */
using System.Collections.Generic;
using UnityEngine;

/* ############################################################ */
public class ObserverDDEventsTutorialComponent : TutorialComponent, IDDEventObserver
{
    [SerializeField]
    private ObserveEventEntry[]     _eventsToObserve;
    /// <summary>
    /// Counter per event name, filled with zeros by CreateEventsDict.
    /// </summary>
    private Dictionary<string, int> _eventsDict                     = new Dictionary<string, int>();

    public ObserverDDEventsTutorialComponent() : base()
    {
    }

    /* ############################################################ */
    public override void SetupTutorialComponent()
    {
        CreateEventsDict();
        SubscribeToDDEvents(true);
    }

    /* ############################################################ */
    public override void StartTutorialComponent()
    {
    }

    /* ############################################################ */
    public override void ReleaseTutorialComponent()
    {
        SubscribeToDDEvents(false);
    }

    // ************************** //
    #region AUX_METHODS
    private void CreateEventsDict()
    {
        for(int i =0; i < _eventsToObserve.Length; i++)
        {
            // Each EventName must be distinct, since Dictionary.Add throws on a repeated key.
            _eventsDict.Add(_eventsToObserve[i].EventName, 0);
        }
    }
    private void SubscribeToDDEvents(bool subscribe)
    {
        foreach (ObserveEventEntry observeEvent in _eventsToObserve)
        {
            if (subscribe)
            {
                DDEventManager<DDSportsEventManager>.AddObserver(this, observeEvent.EventName);
            }
            else
            {
                DDEventManager<DDSportsEventManager>.RemoveObserver(this, observeEvent.EventName);
            }
        }
    }

    public void EventHappened(DDEvent se)
    {
        // Names not in the table are ignored.
        if(_eventsDict.ContainsKey(se.EventName))
        {
            _eventsDict[se.EventName]++;

            bool isCompleted = true;
            // All entries must meet their count: with A needing 2 and B needing 1, the events A
            // then B leave A at 1 and keep the step open, and a second A completes it. An entry
            // needing 0 is met from the start.
            for (int i = 0; i < _eventsToObserve.Length; i++)
            {
                if (_eventsDict[_eventsToObserve[i].EventName] < _eventsToObserve[i].EventsToComplete)
                {
                    isCompleted = false;
                }
            }

            // Setting false reports nothing, since the base setter notifies only on true.
            IsCompleted = isCompleted;
        }
    }

    public string ObserverId()
    {
        return "ObserverDDGameplayEventsTutorialComponent";
    }
    #endregion

    // ************************** //
    #region DATA_TYPES
    [System.Serializable]
    private struct ObserveEventEntry
    {
        public string EventName;
        public int EventsToComplete;
    }
    #endregion
}
