/// <summary>
/// How a skin set is unlocked.
/// </summary>
public enum SkinUnlockType
{
    None,
    Achievement,
    IAP,
    PrizeMachine,
    Tournament
}
