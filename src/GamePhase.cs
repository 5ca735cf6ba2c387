/// <summary>
/// How far the player is in the first-time flow.
/// </summary>
public enum GamePhase
{
    Onboarding,
    SelectingMissionAndVehicle
}
