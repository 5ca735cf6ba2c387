/// <summary>
/// Player resource events; the hub keys them by member name.
/// </summary>
public enum DDSportsResourceEvents
{
}
