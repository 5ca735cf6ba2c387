/*
 * Serializable struct pairing an active and an inactive material for a player. The private fields
 * can be edited in the inspector but are exposed read-only, and the constructor sets both.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct TournamentPlayerColors
{
    [SerializeField]
    private Material _playerActiveColor;

    [SerializeField]
    private Material _playerInactiveColor;    

    public TournamentPlayerColors(Material activeColor, Material inactiveColor)
    {
        _playerActiveColor = activeColor;
        _playerInactiveColor = inactiveColor;
    }

    public Material PlayerActiveColor
    {
        get { return _playerActiveColor; }        
    }

    public Material PlayerInactiveColor
    {
        get { return _playerInactiveColor; }
    }
}
