/*
 * A tutorial that, when its triggering event is left empty, triggers on the event named after
 * another tutorial.
 */
using UnityEngine;

/* ############################################################ */
public class TutorialDependedTutorial : Tutorial
{
    [SerializeField]
    private Tutorial _dependedTutorial;

    protected override void OnEnable()
    {
        if(_triggeringEvent.Length <= 0)
        {
            _triggeringEvent = _dependedTutorial.TutorialName;
        }

        // Runs after the fallback so the base check sees the filled-in event.
        base.OnEnable();
    }
}
