// Stand-in for the consent package's data-collection settings: whether the player allows targeted ads.
using UnityEngine;

public static class DataCollectionSettings
{
    static DataCollectionSettings()
    {
        UnityHost.Resetting += () => IsAllowedToShowTargetedAds = false;
    }

    /// <summary>
    /// The player's consent (set by the host).
    /// </summary>
    public static bool IsAllowedToShowTargetedAds { get; set; }
}
