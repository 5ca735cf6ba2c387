/// <summary>
/// Holds the parts a mission or daily challenge is built from; all are saved with the challenge.
/// </summary>
public class Mission
{
    [System.Serializable]
    public class Reward
    {
    }

    [System.Serializable]
    public class EndCondition
    {
    }

    [System.Serializable]
    public class MissionSetting
    {
    }

    public enum EndConditionType
    {
        Goals,
        Wins,
        Time
    }
}
