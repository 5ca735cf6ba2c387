/*
 * Asset listing the simulated leaderboard opponents for a tournament. Each opponent has a name and
 * a score curve over its lifetime. The asset also stores an id, a maximum round count and how many
 * rounds pass between opponent updates.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "TournamentLeaderboardAIs", menuName = "GameData/TournamentLeaderboardAIOpponents")]
public class TournamentLeaderboardAIOpponents : ScriptableObject
{
    [System.Serializable]
    public class LeaderboardAIOpponent
    {
        public string name;
        /// <summary>
        /// Per-opponent score curve, evaluated over the opponent's lifetime.
        /// </summary>
        public AnimationCurve scoreOverLifetime;
    }
    
    [SerializeField]
    private List<LeaderboardAIOpponent> _opponents = default;

    [SerializeField] 
    private string _id = "preseason3";
    public string Id { get { return _id; } }

    [SerializeField]
    private int _maxRounds = 100;
    public int MaxRounds{ get { return _maxRounds; } }

    /// <summary>
    /// Defaults to 3, so with the default 100 rounds the opponents are updated every third round.
    /// </summary>
    [SerializeField]
    private int _updateEveryThisRound = 3;
    public int AIUpdatesEveryThisRound { get { return _updateEveryThisRound; } }
    
    public List<LeaderboardAIOpponent> Opponents { get { return _opponents; } }
}
