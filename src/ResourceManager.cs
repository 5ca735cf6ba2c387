using System;
using UnityEngine;

/// <summary>
/// How long until the player's energy is full (the save keeps that time); adds coins and tickets.
/// </summary>
public class ResourceManager : SingletonBase<ResourceManager>
{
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
