using UnityEngine;

public class TournamentWinningEffects : MonoBehaviour
{
    #region Variables (Private Serialized)
    [SerializeField]
    private ParticleSystem Effects;
    #endregion

    #region Public Methods
    public void OnWin()
    {
        TurnOnWin();
    }

    /// <summary>
    /// The particles stop 4 seconds later. Stop() lets live particles fade, and the object stays
    /// active for the next OnWin.
    /// </summary>
    public void OnWinClose()
    {
        Invoke("TurnOffWin", 4);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Activates the object and plays the system, which a previous TurnOffWin stopped.
    /// </summary>
    private void TurnOnWin()
    {
        Effects.gameObject.SetActive(true);
        Effects.Play();
    }

    private void TurnOffWin()
    {
        Effects.Stop();        
    }
    #endregion
}
