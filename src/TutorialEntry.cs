/*
 * Serializable, read-only pairing of a triggering event name with a list of tutorial event names,
 * set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public struct TutorialEntry
{
    [SerializeField]
    private string      _triggerEvent;
    [SerializeField]
    private string[]    _tutorialEvents;

    public string TriggeringDDEvent
    {
        get { return _triggerEvent; }
    }

    public string[] TutorialEvents
    {
        get { return _tutorialEvents; }
    }
}
