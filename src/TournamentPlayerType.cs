/// <summary>
/// Who plays a tournament slot.
/// </summary>
public enum TournamentPlayerType
{
    HUMAN,
    AI
}
