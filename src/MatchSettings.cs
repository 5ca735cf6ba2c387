/// <summary>
/// Settings of the match being played.
/// </summary>
[System.Serializable]
public class MatchSettings
{
    public bool p1AIOn;
    public bool p2AIOn = true;
    public Utils.GameMode gameMode;
    public Utils.SpecialRules rules;
}
