/*
 * Wraps the Unity Ads SDK for AdsHelper. Initialize sends the GDPR consent flag from
 * DataCollectionSettings and starts the SDK, while IsAdReady and Show resend it whenever the
 * setting has changed since it was last sent. Show pauses the game with timeScale 0, and
 * AdCallback restores it and tells AdsHelper.RewardPlayer whether the ad finished.
 */
using Com.TorveNor.uChallenge;
using Com.TorveNor.uChallenge.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdNetwork : SingletonBase<UnityAdNetwork>, IAdNetwork
{
    /// <summary>
    /// Last consent value sent to the SDK, compared with the current setting to decide whether
    /// metadata must be sent again.
    /// </summary>
    bool consent = false;

    public void Initialize()
    {
        MetaData gdprMetaData = new MetaData("gdpr");

        if (DataCollectionSettings.IsAllowedToShowTargetedAds == true)
        {
            gdprMetaData.Set("consent", "true");
        }
        else
        {
            gdprMetaData.Set("consent", "false");
        }

        Advertisement.SetMetaData(gdprMetaData);

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        Debug.Log("Unity Ads Initialized: Android");

        consent = DataCollectionSettings.IsAllowedToShowTargetedAds;
    }

    public void Show(string placementId = "")
    {
        Debug.Log("Checking if the Ad is ready...");

        // If the status of the DNT setting has changed, then we need
        // set the correct metadata value for the gdpr bundle each time the ad loads.
        if (this.consent != DataCollectionSettings.IsAllowedToShowTargetedAds)
        {
            MetaData gdprMetaData = new MetaData("gdpr");

            if (DataCollectionSettings.IsAllowedToShowTargetedAds == true)
            {
                gdprMetaData.Set("consent", "true");
            }
            else
            {
                gdprMetaData.Set("consent", "false");
            }

            Advertisement.SetMetaData(gdprMetaData);

            this.consent = DataCollectionSettings.IsAllowedToShowTargetedAds;
        }

        Debug.Log("Was Ad ready: " + Advertisement.IsReady());

        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdCallback;

            // An empty placement id is passed to the SDK as null.
            if (placementId != string.Empty)
            {
                Advertisement.Show(placementId, options);
            }
            else
            {
                Advertisement.Show(null, options);
            }

            // Time stays frozen until AdCallback runs.
            Time.timeScale = 0f;
        }
        else
        {
            Debug.Log("Unity Ad not ready");
        }
    }

    public bool IsAdReady()
    {
        Debug.Log("Checking if the Ad is ready...");

        // If the status of the DNT setting has changed, then we need
        // set the correct metadata value for the gdpr bundle each time the ad loads.
        if (this.consent != DataCollectionSettings.IsAllowedToShowTargetedAds)
        {
            MetaData gdprMetaData = new MetaData("gdpr");

            if (DataCollectionSettings.IsAllowedToShowTargetedAds == true)
            {
                gdprMetaData.Set("consent", "true");
            }
            else
            {
                gdprMetaData.Set("consent", "false");
            }

            Advertisement.SetMetaData(gdprMetaData);

            this.consent = DataCollectionSettings.IsAllowedToShowTargetedAds;
        }

        Debug.Log("Was Ad ready: " + Advertisement.IsReady());

        // Readiness is checked without a placement id.
        return Advertisement.IsReady();
    }

    void AdCallback(ShowResult result)
    {
        Time.timeScale = 1f;

        // Only ShowResult.Finished counts as watched; Skipped and Failed both reach RewardPlayer
        // as false and take its skipped path.
        AdsHelper.Instance.RewardPlayer(result == ShowResult.Finished);
    }
}
