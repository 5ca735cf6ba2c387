using System;
using UnityEngine;

/// <summary>
/// The player's energy: it refills one point per _minutesPerEnergy up to _maxEnergy, and the save
/// keeps the time it is full again.
/// </summary>
public class ResourceManager : SingletonBase<ResourceManager>
{
    #region Unity Inspector Variables
    [SerializeField] private int _maxEnergy = 5;
    [SerializeField] private int _minutesPerEnergy = 30;
    #endregion

    #region Properties
    /// <summary>
    /// 0 when the energy is full.
    /// </summary>
    public int MinutesUntilEnergyIsFull
    {
        get
        {
            var minutes = (SingletonBase<GameManager>.Instance.PlayerData.energyFullTime - SingletonBase<GameManager>.Instance.GetServerOrDeviceTime()).TotalMinutes;
            return Math.Max(0, (int)Math.Ceiling(minutes));
        }
    }

    public int Energy
    {
        get { return _maxEnergy - (MinutesUntilEnergyIsFull + _minutesPerEnergy - 1) / _minutesPerEnergy; }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Adds the amount to the player's coins or tickets and saves.
    /// </summary>
    public void AddPlayerResource(PlayerResourceType type, int amount)
    {
        PlayerData playerData = SingletonBase<GameManager>.Instance.PlayerData;
        switch (type)
        {
            case PlayerResourceType.Coins:
                playerData.coins += amount;
                break;
            case PlayerResourceType.Tickets:
                playerData.tickets += amount;
                break;
        }
        SingletonBase<GameManager>.Instance.SaveGame();
    }
    #endregion
}
