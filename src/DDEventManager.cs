/*
 * A per-type singleton publish/subscribe hub: observers register under a string event name, and
 * publishing dispatches synchronously to a snapshot of that name's observer list. The static
 * methods all go through the shared Instance. AddGenericEvent enqueues an event and drains the
 * queue at once; the CheckQueue coroutine that Init starts also drains EventQueue every frame. The
 * enum overloads only turn a member into its name, so members with equal names in different enums
 * share one observer list.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DDEventManager<T> : SingletonBase<DDEventManager<T>> where T : MonoBehaviour 
{
    /// <summary>
    /// EventQueue holds pending events, and TempEvents holds the batch being dispatched. If an
    /// observer publishes mid-dispatch, the nested CheckQueueNow appends the new event behind the
    /// rest of the shared TempEvents batch and dispatches them all. Order stays first-in,
    /// first-out: with batch A,B,C, an event D raised while handling A runs after B and C.
    /// </summary>
    protected Queue<DDEvent> EventQueue = new Queue<DDEvent>();
    protected Queue<DDEvent> TempEvents = new Queue<DDEvent>();
    /// <summary>
    /// Maps each event name to its observers in registration order. An entry can hold an empty
    /// list, because RemoveObserver creates one for an unknown name.
    /// </summary>
    protected Dictionary<string, List<IDDEventObserver>> Observers = new Dictionary<string, List<IDDEventObserver>>();
    /// <summary>
    /// Gates only the per-frame coroutine; AddGenericEvent dispatches whether or not Init has run.
    /// </summary>
    private bool Active = false;

    public IEnumerator Init()
    {
        Active = true;
        StartCoroutine(CheckQueue());
        yield return null;
    }

    private IEnumerator CheckQueue()
    {
        while(true)
        {
            if(Active && EventQueue.Count > 0)
            {
                while (EventQueue.Count > 0)
                {
                    TempEvents.Enqueue(EventQueue.Dequeue());
                }
                while (TempEvents.Count > 0)
                {
                    ActivateEvent(TempEvents.Dequeue());
                }
                TempEvents.Clear();
            }
            yield return null;
        }
    }
    private void CheckQueueNow()
    {
        if (EventQueue.Count > 0)
        {
            while (EventQueue.Count > 0)
            {
                TempEvents.Enqueue(EventQueue.Dequeue());
            }
            while (TempEvents.Count > 0)
            {
                ActivateEvent(TempEvents.Dequeue());
            }
            TempEvents.Clear();
        }
    }

    private void ActivateEvent(DDEvent se)
    {
        string logText = "Fired Event: " + se.EventName;

        if (Observers.ContainsKey(se.EventName))
        {
            // Iterates a copy, so observers that add or remove registrations while handling this
            // event do not disturb the loop; those changes apply from the next event onward.
            Queue<IDDEventObserver> tempQueue = new Queue<IDDEventObserver>(Observers[se.EventName]);

            int observersCount = tempQueue.Count;

            for(int i = 0; i < observersCount; i++)
            {
                var currentObserver = tempQueue.Dequeue();
                
                // A null entry is logged instead of called. An observer that throws ends this
                // loop, and the exception propagates out of the dispatch.
                if(currentObserver != null)
                {
                    currentObserver.EventHappened(se);
                    logText += "\nSent Notice to " + currentObserver.ObserverId();
                }
                else
                {
                    logText += "\nObserver Destroyed";
                }
            }
        }

        // One log line per event, even when it has no observers.
        Debug.Log(logText);
    }

    public static void AddGenericEvent(DDEvent se)
    {
        Instance.EventQueue.Enqueue(se);
        // By the time this returns, every observer of this event, and of anything those observers
        // published, has run.
        Instance.CheckQueueNow();
    }

    public static void AddGenericEvent(string eventName, object eventData = null) { AddGenericEvent(new DDEvent(eventName, eventData)); }

    public delegate void ObserverEventHappened(DDEvent se);
    public delegate string ObserverEventID();

    public class GenericObserver : IDDEventObserver
    {
        public ObserverEventID idDel;
        public ObserverEventHappened happenedDel;

        public GenericObserver(ObserverEventID idDelegate, ObserverEventHappened eventHappenedDelegate)
        {
            this.idDel = idDelegate;
            this.happenedDel = eventHappenedDelegate;
        }
        public void EventHappened(DDEvent se)
        {
            happenedDel(se);
        }
        public string ObserverId()
        {
            return idDel();
        }
    }

    /// <summary>
    /// Returns the wrapper because it is the handle RemoveObserver can match. Each call makes a new
    /// wrapper, so repeating the same delegates registers duplicates.
    /// </summary>
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback, string eventName)
    {
        var obs = new GenericObserver(idCallback, eventFiredCallback);
        AddObserver(obs, eventName);
        return obs;
    }

    public static void AddObserver(IDDEventObserver observer, string eventName)
    {
        // Removing first keeps one observer instance from being listed twice under the same name.
        // Re-adding an observer moves it to the end of the list.
        RemoveObserver(observer, eventName);
        if (!Instance.Observers.ContainsKey(eventName))
        {
            Instance.Observers.Add(eventName, new List<IDDEventObserver>());
        }

        Instance.Observers[eventName].Add(observer);
    }

    public static void RemoveObserver(IDDEventObserver observer, string eventName = "")
    {
        if (Instance == null || Instance.Observers == null)
        {
            return;
        }

        // The default empty name removes the observer from every event's list. A named event
        // touches only that list.
        if (eventName != string.Empty)
        {
            // Add the event type if there isn't an existing entry!
            if (!Instance.Observers.ContainsKey(eventName))
            {
                Instance.Observers.Add(eventName, new List<IDDEventObserver>());
            }

            Instance.Observers[eventName].Remove(observer);
        }
        else
        {
            foreach(var key in Instance.Observers.Keys)
            {
                Instance.Observers[key].Remove(observer);
            }
        }
    }
       

    // Add Common Event Type Add Observers
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDUnityEvents eventName)
    {
        // ToString gives the enum member's name, which becomes the dictionary key.
        return DDEventManager<T>.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }

    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDGameEvents eventName)
    {
        return DDEventManager<T>.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }

    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDLeaderboardEvents eventName)
    {
        return DDEventManager<T>.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDUIEvents eventName)
    {
        return DDEventManager<T>.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }

    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDMenuTransitionEvents eventName)
    {
        return DDEventManager<T>.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }

    // Add Common Event Type Generic Events
    public static void AddGenericEvent(DDUnityEvents eventName, object eventData = null) { DDEventManager<T>.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }
    public static void AddGenericEvent(DDGameEvents eventName, object eventData = null) { DDEventManager<T>.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }
    public static void AddGenericEvent(DDLeaderboardEvents eventName, object eventData = null) { DDEventManager<T>.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }
    public static void AddGenericEvent(DDUIEvents eventName, object eventData = null) { DDEventManager<T>.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }
    public static void AddGenericEvent(DDMenuTransitionEvents eventName, object eventData = null) { DDEventManager<T>.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }

    // Add Common Event Observers
    public static void AddObserver(IDDEventObserver observer, DDUnityEvents eventName) { DDEventManager<T>.AddObserver(observer, eventName.ToString()); }
    public static void AddObserver(IDDEventObserver observer, DDGameEvents eventName) { DDEventManager<T>.AddObserver(observer, eventName.ToString()); }
    public static void AddObserver(IDDEventObserver observer, DDLeaderboardEvents eventName) { DDEventManager<T>.AddObserver(observer, eventName.ToString()); }
    public static void AddObserver(IDDEventObserver observer, DDUIEvents eventName) { DDEventManager<T>.AddObserver(observer, eventName.ToString()); }
    public static void AddObserver(IDDEventObserver observer, DDMenuTransitionEvents eventName) { DDEventManager<T>.AddObserver(observer, eventName.ToString()); }

    // Remove Common Event Type Observers
    public static void RemoveObserver(IDDEventObserver observer, DDUnityEvents eventName) { DDEventManager<T>.RemoveObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDGameEvents eventName) { DDEventManager<T>.RemoveObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDLeaderboardEvents eventName) { DDEventManager<T>.RemoveObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDUIEvents eventName) { DDEventManager<T>.RemoveObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDMenuTransitionEvents eventName) { DDEventManager<T>.RemoveObserver(observer, eventName.ToString()); }
}
