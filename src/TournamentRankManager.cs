/*
 * Keeps per-season tournament totals for wins, rank points and trophies in three dictionaries on
 * the player's statistics, keyed by TournamentSeasonManager.CurrentSeasonName. Init subscribes to
 * SeasonUpdated and seeds zero entries for the current season, and each later season update seeds
 * again, so the season getters and Update methods find their key. Lifetime values sum one
 * dictionary across every season. Each Update method adds to the current season's count and
 * broadcasts an event carrying the amount added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages everything to do with tournament rank stats.
/// </summary>
public class TournamentRankManager : SingletonBase<TournamentRankManager>, IDDEventObserver
{
    public int GetSeasonWins()
    {
        // Relies on InitSeasonData having added the current season's key, so call order matters.
        return SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonWins[TournamentSeasonManager.CurrentSeasonName];
    }

    public int GetSeasonRankPoints()
    {
        return SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonRank[TournamentSeasonManager.CurrentSeasonName];
    }

    public int GetSeasonTrophies()
    {
        return SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonTrophies[TournamentSeasonManager.CurrentSeasonName];
    }

    public int GetLifetimeWins()
    {
        return SumIntData(SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonWins);
    }

    public int GetLifetimeRankPoints()
    {
        return SumIntData(SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonRank);
    }

    public int GetLifetimeTrophies()
    {
        return SumIntData(SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonTrophies);
    }

    /// <summary>
    /// Adds every season's value, e.g. {preseason1: 3, preseason6: 4} gives 7; an empty dictionary
    /// gives 0.
    /// </summary>
    public int SumIntData(IDictionary<string, int> dictionary)
    {
        int value = 0;
        foreach (int data in dictionary.Values)
        {
            value += data;
        }
        return value;
    }

    public IEnumerator Init()
    {
        // Subscribing before seeding means any SeasonUpdated raised later also seeds the new
        // season's keys.
        DDSportsEventManager.AddObserver(this, DDSportsTournamentEvents.SeasonUpdated);
        InitSeasonData();

        yield return null;
    }

    public void UpdateRankPoints(int rankPoints)
    {
        // The += reads the current season's key, so InitSeasonData must have run; the event
        // carries the delta, not the new total.
        SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonRank[TournamentSeasonManager.CurrentSeasonName] += rankPoints;
        DDSportsEventManager.AddSportsEvent(DDSportsTournamentEvents.RankPointsUpdated, rankPoints);
    }

    public void UpdateWins(int wins)
    {
        SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonWins[TournamentSeasonManager.CurrentSeasonName] += wins;
        DDSportsEventManager.AddSportsEvent(DDSportsTournamentEvents.TournamentRoundWinsUpdated, wins);
    }

    public void UpdateTrophies(int trophies)
    {
        SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonTrophies[TournamentSeasonManager.CurrentSeasonName] += trophies;
        DDSportsEventManager.AddSportsEvent(DDSportsTournamentEvents.TournamentTrophiesUpdated, trophies);
    }

    private void InitSeasonData()
    {
        bool save = false;
        // Adds zero only for missing keys, so existing season totals are never reset; it saves
        // once, and only if something was added.
        if (!SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonRank.ContainsKey(TournamentSeasonManager.CurrentSeasonName))
        {
            SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonRank.Add(TournamentSeasonManager.CurrentSeasonName, 0);
            save = true;
        }

        if (!SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonWins.ContainsKey(TournamentSeasonManager.CurrentSeasonName))
        {
            SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonWins.Add(TournamentSeasonManager.CurrentSeasonName, 0);
            save = true;
        }

        if (!SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonTrophies.ContainsKey(TournamentSeasonManager.CurrentSeasonName))
        {
            SingletonBase<GameManager>.instance.PlayerData.SportsStatistics.seasonTrophies.Add(TournamentSeasonManager.CurrentSeasonName, 0);
            save = true;
        }

        if(save)
        {
            SingletonBase<GameManager>.instance.SaveGame();
        }
    }

    #region IDDEventObserver implementation

    public void EventHappened(DDEvent se)
    {
        // Compares by name because DDEvent carries its event name as a string.
        if (se.EventName == DDSportsTournamentEvents.SeasonUpdated.ToString())
        {
            InitSeasonData();
        }
    }

    public string ObserverId()
    {
        return "TournamentRankManager";
    }

    #endregion
}
