/// <summary>
/// Resources the player owns.
/// </summary>
public enum PlayerResourceType
{
    Coins,
    Tickets
}
