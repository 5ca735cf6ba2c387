/// <summary>
/// Events of the game's life cycle; the hub keys them by member name.
/// </summary>
public enum DDGameEvents
{
}
