/// <summary>
/// UI events; the hub keys them by member name.
/// </summary>
public enum DDUIEvents
{
    ThemeChanged
}
