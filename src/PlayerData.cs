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
    public bool FirstTimeFlowDone;
    public Dictionary<string, int> notificationIDs = new Dictionary<string, int>();
    public bool pushNotificationPermissionAsked;
    public DateTime pushNotificationTurnedDown;
    public DateTime energyFullTime;
    public int coins;
    public int tickets;
}
