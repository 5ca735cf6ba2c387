/// <summary>
/// Tournament events; the hub keys them by member name.
/// </summary>
public enum DDSportsTournamentEvents
{
    SeasonUpdated,
    RankPointsUpdated,
    TournamentRoundWinsUpdated,
    TournamentTrophiesUpdated
}
