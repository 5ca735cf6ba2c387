/*
 * Holds the current tournament season name in a static field and answers whether the player has
 * started tournament rounds. Init switches the name from its initial value to a fixed season and
 * broadcasts SeasonUpdated, which observers use to prepare per-season data. The player checks read
 * the round counters stored under key 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages everything to do with tournament season update
/// </summary>
public class TournamentSeasonManager : SingletonBase<TournamentSeasonManager>, IDDEventObserver
{
    /// <summary>
    /// Static, so the name is readable without an instance; it keeps this value until Init runs.
    /// </summary>
    private static string _currentSeasonName = "preseason1";

    /// <summary>
    /// The name of the current season
    /// </summary>
    public static string CurrentSeasonName
    {
        get
        {
            return _currentSeasonName;
        }
        private set
        {
            _currentSeasonName = value;
        }
    }
    
    public static bool IsNewPlayer()
    {
        // New means rounds started under key 1 in the current counter equal the total, e.g. 4 and
        // 4; null or missing data also counts as new.
        if(SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.CurrentTournamentRoundsStarted != null
            && SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.CurrentTournamentRoundsStarted.ContainsKey(1)
            && SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.TotalTournamentRoundsStarted != null
            && SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.TotalTournamentRoundsStarted.ContainsKey(1))
        {
            return SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.CurrentTournamentRoundsStarted[1]
            ==
            SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.TotalTournamentRoundsStarted[1];
        }
        return true;
    }

    #region IDDEventObserver implementation

    public void EventHappened(DDEvent se)
    {
    }

    public string ObserverId()
    {
        return "TournamentSeasonManager";
    }

    #endregion

    public IEnumerator Init()
    {
        _currentSeasonName = "preseason6";
        // Broadcast after the name changes, so listeners read the new season name.
        DDSportsEventManager.AddSportsEvent(DDSportsTournamentEvents.SeasonUpdated, null);
        yield return null;
    }

    public bool HasPlayedSeason()
    {
        // Any null or missing link gives false; true needs at least one round started under key 1.
        if (SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics != null
                && SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.CurrentTournamentRoundsStarted != null
                && SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.CurrentTournamentRoundsStarted.ContainsKey(1)
                && SingletonBase<GameManager>.Instance.PlayerData.SportsStatistics.CurrentTournamentRoundsStarted[1] > 0)
        {
            return true;
        }
        return false;
    }
}
