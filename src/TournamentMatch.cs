/*
 * Represents one bracket match by IDs: its round, the match its winner goes to, the two qualifying
 * matches that feed its seats, the home and away player IDs and the winner's ID. A value of -1
 * means none or undecided. Related matches and players are resolved through the
 * TournamentController passed in, and UpdateMatchPlayers and ToString need it to be non-null.
 * UpdateMatchPlayers fills the seats from the qualifying matches' winners. GetWinner, GetLoser and
 * GetWinningSide only count a winner ID that equals one of the seats.
 */
using System;
using System.Text;
using UnityEngine;

[System.Serializable]
public class TournamentMatch
{
    private TournamentController _tournamentController;
    private int _matchID = -1;
    private int _round = -1;
    private int _nextMatch = -1;
    private int _leftQualifyingMatch = -1;
    private int _rightQualifyingMatch = -1;
    private int _homePlayer = -1;
    private int _awayPlayer = -1;
    private int _winner = -1;

    public TournamentMatch(int matchID, int round, int nextMatch, int leftQualifyingMatch, int rightQualifyingMatch, int homePlayer, int awayPlayer, int winner, TournamentController tournamentController)
    {
        _matchID = matchID;
        _round = round;
        _nextMatch = nextMatch;
        _leftQualifyingMatch = leftQualifyingMatch;
        _rightQualifyingMatch = rightQualifyingMatch;
        _homePlayer = homePlayer;
        _awayPlayer = awayPlayer;
        _winner = winner;
        _tournamentController = tournamentController;
    }

    public int MatchID
    {
        get { return _matchID; }
        // Match ID and round have private setters and are fixed after construction; the other
        // links and players can be reassigned.
        private set { _matchID = value; }
    }

    public int Round
    {
        get { return _round; }
        private set { _round = value; }
    }

    public int NextMatch
    {
        get { return _nextMatch; }
        set { _nextMatch = value; }
    }

    public int LeftQualifyingMatch
    {
        get { return _leftQualifyingMatch; }
        set { _leftQualifyingMatch = value; }
    }

    public int RightQualifyingMatch
    {
        get { return _rightQualifyingMatch; }
        set { _rightQualifyingMatch = value; }
    }

    public int HomePlayer
    {
        get { return _homePlayer; }
        set { _homePlayer = value; }
    }

    public int AwayPlayer
    {
        get { return _awayPlayer; }
        set { _awayPlayer = value; }
    }

    public int Winner
    {
        get { return _winner; }
        set { _winner = value; }
    }    

    public int GetWinner()
    {
        // With home 3, away 7 and winner 7, this returns 7. A winner ID that matches neither seat
        // returns -1.
        if (_winner == _homePlayer)
            return _homePlayer;
        else if (_winner == _awayPlayer)
            return _awayPlayer;
        return -1;
    }

    public int GetLoser()
    {
        // With home 3, away 7 and winner 7, this returns 3. If the other seat is still -1, the
        // loser is -1 too.
        if (_winner == _homePlayer)
            return _awayPlayer;
        else if (_winner == _awayPlayer)
            return _homePlayer;
        return -1;
    }

    /// <summary>
    /// Home win gives -1, away win gives 1, and 0 means undecided, also while the seats are open.
    /// </summary>
    public int GetWinningSide()
    {
        if (_winner == -1)
            return 0;
        else if (_winner == _homePlayer)
            return -1;
        else if (_winner == _awayPlayer)
            return 1;
        // A winner ID that is set but matches neither seat also yields 0.
        return 0;
    }

    public int[] GetMatchPlayerIDs()
    {
        // Each call returns a new array, with home first.
        return new int[] { _homePlayer, _awayPlayer };
    }

    public void UpdateMatchPlayers()
    {
        // If match was generated with the option to qualify we need to update the home and away player with the winners of the qualifying rounds top tournament match.
        if (_leftQualifyingMatch > -1 && _rightQualifyingMatch > -1)
        {
            // An undecided qualifying match returns -1, which reopens this seat. Run this only
            // after the feeder matches' winners are set.
            HomePlayer = _tournamentController.GetMatch(_leftQualifyingMatch).GetWinner();
            AwayPlayer = _tournamentController.GetMatch(_rightQualifyingMatch).GetWinner();
        }
    }

    public override string ToString()
    {
        TournamentPlayer tournamentHomePlayer = _homePlayer > -1 ? _tournamentController.GetTournamentPlayer(_homePlayer) : null;
        TournamentPlayer tournamentAwayPlayer = _awayPlayer > -1 ? _tournamentController.GetTournamentPlayer(_awayPlayer) : null;
        TournamentPlayer tournamentPlayer = _winner > -1 ? _tournamentController.GetTournamentPlayer(_winner) : null;

        StringBuilder builder = new StringBuilder();
        // Output looks like: match 5: round 2: P1 vs - Winner: - next match: 7. A dash stands for
        // any unset player or next match.
        builder.Append("match ");
        builder.Append(MatchID.ToString());
        builder.Append(": ");
        builder.Append("round ");
        builder.Append(Round);
        builder.Append(": ");
        builder.Append(tournamentHomePlayer != null ? tournamentHomePlayer.PlayerName : "-");
        builder.Append(" vs ");
        builder.Append(tournamentAwayPlayer != null ? tournamentAwayPlayer.PlayerName : "-");
        builder.Append(" ");
        builder.Append("Winner: ");
        builder.Append(tournamentPlayer != null ? tournamentPlayer.PlayerName : "-");
        builder.Append(" ");
        builder.Append("next match: ");
        builder.Append(_nextMatch > -1 ? _nextMatch.ToString() : "-");
        return builder.ToString();
    }
}
