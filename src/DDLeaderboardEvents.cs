/// <summary>
/// Leaderboard events; the hub keys them by member name.
/// </summary>
public enum DDLeaderboardEvents
{
}
