/*
 * Types a string into a Text component one character per interval by coroutine. Each step keeps
 * the full string in place but wraps the part not yet shown in a fully transparent color tag, so
 * the layout does not shift as letters appear. WriteText restarts the routine for new text, and
 * SkipWriting cuts it short by showing the whole string.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System;

/* ############################################################ */
public class Writer : MonoBehaviour
{
    [SerializeField]
    private string _textToWrite;

    private IEnumerator _writeRoutine;
    private bool _isWriting;
    [SerializeField]
    private float _timeToWait = 0.1f;

    // ************************** //
    #region PROPERTIES
    public bool IsWriting
    {
        get { return _isWriting; }
        private set { _isWriting = value; }
    }
    #endregion

    // ************************** //
    #region METHODS
    public void WriteText(string textToWrite, Action onCompleteCallback = null)
    {
        // Coroutines cannot start on an inactive object, so it is enabled first.
        if(!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        if(_writeRoutine != null)
        {
            // The stopped routine's callback never runs.
            StopCoroutine(_writeRoutine);
        }

        _textToWrite = textToWrite;
        _writeRoutine = WriteTextRoutine(onCompleteCallback);
        StartCoroutine(_writeRoutine);
    }

    public void SkipWriting()
    {
        if(_writeRoutine != null)
        {
            // Does not call the routine's completion callback; the caller must report completion
            // itself.
            StopCoroutine(_writeRoutine);
        }

        GetComponent<Text>().text = _textToWrite;
        IsWriting = false;
    }
    #endregion

    #region ROUTINES
    private IEnumerator WriteTextRoutine(Action onCompleteCallback = null)
    {
        IsWriting = true;
        Text text = GetComponent<Text>();

        StringBuilder sb = new StringBuilder();
        int currentIndex = 0;
            
        // For "Hi!", the first step shows H<color=#ffffff00>i!</color> and the last
        // Hi!<color=#ffffff00></color>, with the callback after three intervals. An empty string
        // skips the loop and calls back at once.
        while(currentIndex < _textToWrite.Length)
        {
            for(int i = 0; i< _textToWrite.Length; i++)
            {
                if  (i < currentIndex)
                {
                    sb.Append(_textToWrite[i]);
                }
                else if (i == currentIndex)
                {
                    sb.Append(_textToWrite[i]);
                    sb.Append("<color=#ffffff00>");
                }
                else
                {
                    sb.Append(_textToWrite[i]);
                }
            }

            sb.Append("</color>");
            text.text = sb.ToString();
            currentIndex++;
            // Cleared so the next step's rebuild starts empty.
            sb.Length = 0;
            sb.Capacity = 0;

            yield return new WaitForSeconds(_timeToWait);
        }

        IsWriting = false;
        if(onCompleteCallback != null)
        {
            onCompleteCallback();
        }
    }
    #endregion
}
