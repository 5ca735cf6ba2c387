using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* ############################################################ */
public class TutorialTextLabel : TutorialElement
{
    [SerializeField]
    private TextTutorialEntry[]                 _textEntries;
    private Dictionary<string, string>          _tutorialTexts                  = new Dictionary<string, string>();

    // ************************** //
    #region BEHAVIORS
    protected override IEnumerator Start()
    {
        // The base coroutine is not iterated, so only its part before the first yield runs.
        StartCoroutine(base.Start());

        CreateTutorialTextDict();
        yield return null;
    }
    #endregion

    // ************************** //
    #region AUX
    private void CreateTutorialTextDict()
    {
        for(int i=0; i< _textEntries.Length; i++)
        {
            // Add throws if two entries share an event name.
            _tutorialTexts.Add(_textEntries[i].EventName, _textEntries[i].TutorialText);
        }
    }

    /// <summary>
    /// Unknown event names leave the current text unchanged; the text shown is used as written,
    /// without localization.
    /// </summary>
    public override void OnTutorialEventStartAction(string eventName)
    {
        if(_tutorialTexts.ContainsKey(eventName))
        {
            GetComponent<Text>().text = _tutorialTexts[eventName];
        }
    }
    #endregion

    // ************************** //
    #region DATA_TYPES
    [System.Serializable]
    private struct TextTutorialEntry
    {
        [SerializeField]
        private string _eventName;
        [SerializeField]
        private string _text;

        public string EventName
        {
            get { return _eventName; }
        }

        public string TutorialText
        {
            get { return _text; }
        }
    }
    #endregion
}
