/// <summary>
/// Match events; the hub keys them by member name.
/// </summary>
public enum DDSportsGameplayEvents
{
    MatchStarted,
    KickOff,
    GoalScored,
    MatchEnded
}
