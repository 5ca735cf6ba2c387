/*
 * Shows a sequence of localized messages in a speech bubble, one after another, and completes
 * after the last. Start writes the first; each completion reported by the bubble controller
 * advances the index and writes the next after one second, and after the final message the step
 * completes either at once or after a set wait. Release unsubscribes and rewinds to the first
 * message.
 */
using System.Collections;
using UnityEngine;

/* ############################################################ */
public class TutorialBubbleTutorialComponent : TutorialComponent
{
    [SerializeField]
    private string[]                    _messages;
    [SerializeField]
    private float                       _waitToComplete;
    private int                         _currentMessage             = 0;
    [SerializeField]
    private TutorialBubbleController    _tutorialBubbleController;

    /* ############################################################ */
    public override void SetupTutorialComponent()
    {
        SubscribeToTutorialBubble(true);
    }

    /* ############################################################ */
    public override void StartTutorialComponent()
    {
        ProcessMessage();
    }

    /* ############################################################ */
    public override void ReleaseTutorialComponent()
    {
        SubscribeToTutorialBubble(false);
        _currentMessage = 0;
    }

    // ************************** //
    #region AUX_METHODS
    private void SubscribeToTutorialBubble(bool subscribe)
    {
        _tutorialBubbleController.OnMessageComplete -= OnMessageComplete;
        if(subscribe)
        {
            _tutorialBubbleController.OnMessageComplete += OnMessageComplete;
        }
    }

    private void ProcessMessage()
    {
        _tutorialBubbleController.WriteText(SingletonBase<LocalizationManager>.Instance.GetString(_messages[_currentMessage]));
    }

    private void OnMessageComplete()
    {
        // With three messages, completions take the index to 1 and 2, each followed by the next
        // message a second later; the third completion takes it to 3 and ends the sequence.
        _currentMessage++;
        if(_currentMessage >= _messages.Length)
        {
            if(_waitToComplete > 0)
            {
                StartCoroutine(WaitToComplete());
            }
            else
            {
                IsCompleted = true;
            }
        }
        else
        {
            StartCoroutine(WaitToWrite());
        }
    }
    #endregion

    // ************************** //
    #region ROUTINES
    private IEnumerator WaitToComplete()
    {
        yield return new WaitForSeconds(_waitToComplete);
        IsCompleted = true;
    }

    private IEnumerator WaitToWrite()
    {
        yield return new WaitForSeconds(1);
        ProcessMessage();
    }
    #endregion
}
