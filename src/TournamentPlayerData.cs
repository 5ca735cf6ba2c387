using System;

/// <summary>
/// All data pertianing to a player in a tournament, needed to rebuild tournies
/// </summary>
[System.Serializable]
public class TournamentPlayerData
{
    public int TournamentPlayerID = -1;
    public string TournamentPlayerName = string.Empty;
    /// <summary>
    /// Holds the TournamentPlayerType enum as an int; -1 means unset.
    /// </summary>
    public int TournamentPlayerType = -1;
    public int PlayerIconID = -1;
    /// <summary>
    /// Feeds TournamentPlayer.PlayerColorSetID when the player is rebuilt.
    /// </summary>
    public int PlayerColorID = -1;

    public TournamentPlayerData(int tournamentPlayerID, string tournamentPlayerName, int tournamentPlayerType, int playerIconID, int playerColorID)
    {
        this.TournamentPlayerID = tournamentPlayerID;
        this.TournamentPlayerName = tournamentPlayerName;
        this.TournamentPlayerType = tournamentPlayerType;
        this.PlayerIconID = playerIconID;
        this.PlayerColorID = playerColorID;
    }
}
