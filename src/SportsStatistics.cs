/// <summary>
/// Tournament statistics of the save data: per season name, and round-start counts per round.
/// </summary>
[System.Serializable]
public class SportsStatistics
{
    public SerializableDictionary<string, int> seasonWins = new SerializableDictionary<string, int>();
    public SerializableDictionary<string, int> seasonRank = new SerializableDictionary<string, int>();
    public SerializableDictionary<string, int> seasonTrophies = new SerializableDictionary<string, int>();
    public SerializableDictionary<int, int> CurrentTournamentRoundsStarted = new SerializableDictionary<int, int>();
    public SerializableDictionary<int, int> TotalTournamentRoundsStarted = new SerializableDictionary<int, int>();
}
