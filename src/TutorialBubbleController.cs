using UnityEngine;

public class TutorialBubbleController : MonoBehaviour
{
    private bool _allowSkipping         = true;

    // ************************** //
    #region PROPERTIES
    public bool AllowSkipping
    {
        get { return _allowSkipping; }
        private set { _allowSkipping = value; }
    }
    #endregion

    // ************************** //
    #region EVENTS
    public event DoOnMessageComplete OnMessageComplete          = delegate { };
    public void OnClickBubble()
    {
        StopWriting();
    }
    #endregion

    public void WriteText(string textToWrite)
    {
        // Writer is looked up among children, here and in StopWriting.
        GetComponentInChildren<Writer>().WriteText(textToWrite, () =>
        {
            OnWritingTextComplete();
        });
    }

    /// <summary>
    /// Skipping fills in the full text and reports completion right away, without waiting for the
    /// typing routine; a click while nothing is being written does nothing.
    /// </summary>
    private void StopWriting()
    {
        if(_allowSkipping && GetComponentInChildren<Writer>().IsWriting)
        {
            GetComponentInChildren<Writer>().SkipWriting();
            OnWritingTextComplete();
        }
    }

    private void OnWritingTextComplete()
    {
        OnMessageComplete();
    }

    public delegate void DoOnMessageComplete();
}
