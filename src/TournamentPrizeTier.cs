/*
 * One prize tier of a season: the points needed to reach it, its icon, an optional custom icon
 * name, and the prizes it awards.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TournamentPrizeTier
{
    [SerializeField]
    private int _requiredPoints = 0;
    public int RequiredPoints { get { return _requiredPoints; } }

    [SerializeField]
    private PrizeIcon _icon;
    public PrizeIcon Icon { get { return _icon; } }

    [SerializeField]
    private string _customIconName;
    public string CustomIconName { get { return _customIconName; } }
    
    [SerializeField]
    private List<TournamentPrize> _prizes;
    public List<TournamentPrize> Prizes { get { return _prizes; } }
}
