/*
 * Flat serializable copy of a match's IDs without the controller reference. Every field defaults
 * to -1 for none.
 */
using System;

/// <summary>
/// All data for Serializable, tournament match info, needed to rebuild tournaments
/// </summary>
[System.Serializable]
public class TournamentMatchData
{
    public int MatchID = -1;
    public int NextMatch = -1;
    public int LeftQualifyingMatch = -1;
    public int RightQualifyingMatch = -1;
    public int Round = -1;
    public int HomePlayer = -1;
    public int AwayPlayer = -1;
    public int Winner = -1;

    /// <summary>
    /// Round comes fifth here, after both qualifying IDs, but second in TournamentMatch's
    /// constructor. All of these are ints, so swapped arguments compile without warning.
    /// </summary>
    public TournamentMatchData(int mathcID, int nextMatch, int leftQualifyingMatch, int rightQualifyingMatch, 
                                int round, int homePlayerID, int awayPlayerID, int winnerID)
    {
        this.MatchID = mathcID;
        this.NextMatch = nextMatch;
        this.LeftQualifyingMatch = leftQualifyingMatch;
        this.RightQualifyingMatch = rightQualifyingMatch;
        this.Round = round;
        this.HomePlayer = homePlayerID;
        this.AwayPlayer = awayPlayerID;
        this.Winner = winnerID;
    }
}
