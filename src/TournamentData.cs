/*
 * Asset holding a tournament's id, which defaults to "Season2".
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "TournamentData", menuName = "GameData/TournamentData")]
public class TournamentData : ScriptableObject
{
    [SerializeField]
    private string _id = "Season2";
    public string Id { get { return _id; } }
}
