/*
 * Keeps a tournament's matches and players in two dictionaries keyed by their ids; the Add methods
 * fill them and the Get methods read them. Adding an id that is already present replaces the
 * stored entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the matches and players of a tournament bracket by id.
/// </summary>
public class TournamentController : MonoBehaviour
{
    private Dictionary<int, TournamentMatch> _matches = new Dictionary<int, TournamentMatch>();
    private Dictionary<int, TournamentPlayer> _players = new Dictionary<int, TournamentPlayer>();

    public void AddMatch(TournamentMatch match)
    {
        _matches[match.MatchID] = match;
    }

    public void AddTournamentPlayer(TournamentPlayer player)
    {
        _players[player.TournamentPlayerID] = player;
    }

    public TournamentMatch GetMatch(int matchId)
    {
        // An id that was never added throws KeyNotFoundException instead of returning null.
        return _matches[matchId];
    }

    public TournamentPlayer GetTournamentPlayer(int playerId)
    {
        return _players[playerId];
    }
}
