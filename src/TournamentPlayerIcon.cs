/*
 * Marks a scene object with the tournament player ID and name it represents, and darkens its
 * sprites when DimIcon is called.
 */
using UnityEngine;

public class TournamentPlayerIcon : MonoBehaviour
{
    #region Variables (Private Serialized)    

    [SerializeField]
    private int _tournamentPlayerID;

    [SerializeField]
    private string _playerName;

    #endregion

    #region Properties
    /// <summary>
    /// Data container of player this icon represents
    /// </summary>
    public int TournamentPlayerID
    {
        get { return _tournamentPlayerID; }
        set { _tournamentPlayerID = value; }
    }

    public string PlayerName
    {
        get { return _playerName; }
        set { _playerName = value; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Called on players/tournament players losing their match
    /// </summary>
    public void DimIcon()
    {
        // Includes this object's own SpriteRenderer; inactive children are skipped.
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            Color col = renderers[i].color;
            // Halves RGB and forces alpha to 1, so (0.8, 0.6, 0.4, 0.5) becomes (0.4, 0.3, 0.2,
            // 1). Each further call halves the colour again.
            renderers[i].color = new Color(col.r / 2, col.g / 2, col.b / 2, 1);
        }
    }
    #endregion
}
