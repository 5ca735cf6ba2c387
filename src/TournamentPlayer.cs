/*
 * Holds a tournament entrant's display data: ID, name, player type, icon, background and border
 * sprites plus the icon ID, and a colour pair with its set ID. The constructor assigns every
 * field, so the field initializers never survive construction.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TournamentPlayer
{
    private int _tournamentPlayerID;
    private Sprite _playerIcon = null;
    private int _playerIconID;
    private Sprite _backgroundIcon = null;
    private Sprite _border = null;
    private TournamentPlayerType _tournamentPlayerType = TournamentPlayerType.HUMAN;
    private string _playerName = null;
    private TournamentPlayerColors _playerColors;    
    private int _playerColorSetID = -1;

    public TournamentPlayer(int playerID, string name, TournamentPlayerType playerType, Sprite playerIcon, int playerIconID, Sprite backgroundIcon, Sprite border, TournamentPlayerColors playerColors, int playerColorSetID )
    {
        // ID, name, type and colour set ID have private setters and stay fixed after construction.
        // The sprites and the icon ID can be swapped later.
        TournamentPlayerID = playerID;
        PlayerName = name;
        this.PlayerType = playerType;
        PlayerIcon = playerIcon;
        PlayerIconID = playerIconID;
        BackgroundIcon = backgroundIcon;
        Border = border;
        // PlayerColors has no setter, so it is set only here, through the field.
        _playerColors = playerColors;
        _playerColorSetID = playerColorSetID;        
    }

    public int TournamentPlayerID
    {
        get { return _tournamentPlayerID; }
        private set { _tournamentPlayerID = value; }
    }

    public Sprite PlayerIcon
    {
        get { return _playerIcon; }
        set { _playerIcon = value; }
    }

    public int PlayerIconID
    {
        get { return _playerIconID; }
        set { _playerIconID = value; }
    }

    public Sprite BackgroundIcon
    {
        get { return _backgroundIcon; }
        set { _backgroundIcon = value; }
    }

    public Sprite Border
    {
        get { return _border; }
        set { _border = value; }
    }

    public TournamentPlayerType PlayerType
    {
        get { return _tournamentPlayerType; }
        private set { _tournamentPlayerType = value; }
    }

    public string PlayerName
    {
        get { return _playerName; }
        private set { _playerName = value; }
    }

    public TournamentPlayerColors PlayerColors
    {
        // TournamentPlayerColors is a struct, so this returns a copy.
        get { return _playerColors; }
    }

    public int PlayerColorSetID
    {
        get { return _playerColorSetID; }
        private set { _playerColorSetID = value; }
    }
}
