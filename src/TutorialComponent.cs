/*
 * Base class for one requirement of a tutorial. The parent Tutorial assigns an ID and calls setup,
 * start and release; setting IsCompleted to true reports the status under that ID to the nearest
 * parent Tutorial and raises the status-changed event for other listeners.
 */
using UnityEngine;

/* ############################################################ */
public class TutorialComponent : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until the parent Tutorial's setup assigns the index.
    /// </summary>
    private int         _id                                     = -1;

    [SerializeField]
    protected bool      _isCompleted;

    // ************************** //
    #region PROPERTIES
    public int ID
    {
        get { return _id; }
        set { _id = value; }
    }

    public virtual bool IsCompleted
    {
        get { return _isCompleted; }
        set
        {
            _isCompleted = value;

            // Only true is reported here; false is stored without notice.
            if (_isCompleted)
            {
                NotifyTutorialComponentStatus();
            }
        }
    }
    #endregion

    // ************************** //
    #region EVENTS
    public event DoOnTutorialComponentBoolEvent OnTutorialComponentStatusChanged = delegate { };
    #endregion

    // ************************** //
    #region METHODS
    public virtual void SetupTutorialComponent()
    {
        NotifyTutorialComponentStatus();
    }

    public virtual void StartTutorialComponent()
    {
    }

    public virtual void ReleaseTutorialComponent()
    {
    }

    protected virtual void NotifyTutorialComponentStatus()
    {
        // Requires a Tutorial on this object or a parent.
        GetComponentInParent<Tutorial>().UpdateTutorialComponentStatus(ID, IsCompleted);
        OnTutorialComponentStatusChanged(IsCompleted);
    }
    #endregion

    // ************************** //
    #region DELEGATES
    public delegate void DoOnTutorialComponentBoolEvent(bool status);
    #endregion
}
