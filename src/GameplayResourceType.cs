/// <summary>
/// A car's value that a gameplay bar shows.
/// </summary>
public enum GameplayResourceType
{
    JumpPower,
    PowerShotCharge
}
