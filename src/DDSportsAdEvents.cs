/// <summary>
/// Rewarded ad events; the hub keys them by member name.
/// </summary>
public enum DDSportsAdEvents
{
}
