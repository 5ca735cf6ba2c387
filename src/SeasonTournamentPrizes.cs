/*
 * Asset describing the prizes for one tournament season: an id, a maximum prize-point value, and
 * the tiers of prizes. Each tier pairs a required-point threshold with the prizes it grants.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SeasonTournamentPrizes",
    menuName = "Tournament/SeasonTournamentPrizes")]
public class SeasonTournamentPrizes : ScriptableObject
{
    [SerializeField]
    private string _id;
    public string Id { get { return _id; } }

    [SerializeField]
    private int _maxmimumPrizePoints = 0;
    public int MaxmimumPrizePoints { get { return _maxmimumPrizePoints; } }

    [SerializeField, ArrayTitle("_requiredPoints")]
    private List<TournamentPrizeTier> _tiers = null;
    public List<TournamentPrizeTier> Tiers { get { return _tiers; } }
}
