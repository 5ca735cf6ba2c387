/// <summary>
/// The sport a level is dressed as.
/// </summary>
public enum LevelTheme
{
    Football,
    Icehockey,
    AmericanFootball,
    Golf
}
