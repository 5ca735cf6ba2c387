/// <summary>
/// Menu transition events; the hub keys them by member name.
/// </summary>
public enum DDMenuTransitionEvents
{
}
