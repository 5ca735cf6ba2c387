/// <summary>
/// The two players of a match.
/// </summary>
public enum PlayerType
{
    Player1,
    Player2
}
