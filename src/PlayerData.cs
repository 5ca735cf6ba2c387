/*
 * Public fields that other code changes in place: ResourceManager adds to coins and tickets before
 * saving, and reads energyFullTime for the minutes until energy is full.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The player's save data, kept by GameManager.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public List<string> CompletedTutorials = new List<string>();
    public SportsStatistics SportsStatistics = new SportsStatistics();
    public Serializer.DailyReward DailyReward = new Serializer.DailyReward();
    public bool FirstTimeFlowDone;
    public Dictionary<string, int> notificationIDs = new Dictionary<string, int>();
    public bool pushNotificationPermissionAsked;
    public DateTime pushNotificationTurnedDown;
    /// <summary>
    /// A time at or before now means full energy, as the minutes left are clamped to 0.
    /// </summary>
    public DateTime energyFullTime;
    public int AIDifficultyTournament;
    public int superSoccerStreak;
    public int coins;
    public int tickets;
    public GamePhase gamePhase;
    public List<string> shownYoutubeVideos = new List<string>();
    public List<string> shownEveryplayVideos = new List<string>();
}
