/// <summary>
/// Practice mode events; the hub keys them by member name.
/// </summary>
public enum DDSportsPracticeEvents
{
}
