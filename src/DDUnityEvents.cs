/// <summary>
/// Events passed on from engine services; the hub keys them by member name.
/// </summary>
public enum DDUnityEvents
{
    RemoteSettingsUpdated
}
