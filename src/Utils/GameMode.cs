namespace Utils
{
    /// <summary>
    /// The kinds of match.
    /// </summary>
    public enum GameMode
    {
        FootballMission,
        Tournament,
        SecretSoccer
    }
}
