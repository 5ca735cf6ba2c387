/*
 * Asset describing one tournament prize: its id, whether it is refundable, and the list of content
 * it grants.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "TournamentPrize",
    menuName = "Tournament/TournamentPrize")]
public class TournamentPrize : ScriptableObject
{
    [SerializeField] 
    private string _id;
    public string Id { get { return _id; } }
    
    [SerializeField]
    private bool _refundable;
    public bool Refundable { get { return _refundable; } }
    
    [SerializeField] 
    private List<IAPContent> _contentPackage;
    public List<IAPContent> ContentPackage { get { return _contentPackage; } }
}
