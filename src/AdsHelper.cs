/*
 * Shows Unity Ads through the UnityAdNetwork singleton and pays out rewards when they end.
 * ShowRewardedAd stores the reward type, coin amount, source, placement and callbacks in fields,
 * mutes audio and starts the ad. The network's result callback then calls RewardPlayer, which
 * reads those fields, grants the reward, runs the matching delegate, logs analytics and unmutes
 * audio according to saved settings. Because a request lives in single fields, a new
 * ShowRewardedAd overwrites any pending one.
 */
using UnityEngine;
using System.Collections;
using Com.TorveNor.uChallenge;
using Com.TorveNor.uChallenge.Collections;
using System;

public class AdsHelper : SingletonBase<AdsHelper>
{
    public enum AdNetworkIds
    {
        NoNetwork = 0,
        UnityAds = 1,
        Vungle = 2,
        Chartboost = 3,
        AdMob = 4,
    }

    private Utils.AdRewardType _currentAdRewardType = Utils.AdRewardType.None;

    public ParticleSystem flyingCoinsParticle;
    private bool _flyingCoinsNeeded = false;
    private bool _interstitialReady = false;
    public delegate void adDelegate();
    private int _coinReward = 0;
    private string _from = string.Empty;
    private string _interstitialFrom = string.Empty;
    private string _currentPlacementId;

    private bool isInitialized = false;

    private IAdNetwork[] allNetworks;
    private int networkCount;
    private IAdNetwork activeNetwork;

    private adDelegate _del;
    private adDelegate _delSkipped;
    private string _currentRewardString;

    /// <summary>
    /// Runs UnityAdNetwork initialization at once, then yields one frame, so a caller's yield
    /// return waits a single frame.
    /// </summary>
    public IEnumerator Initialize()
    {
        UnityAdNetwork.instance.Initialize();

        isInitialized = true;

        yield return null;
    }

    public void UpdateNetworkOrder()
    {
    }

    /// <summary>
    /// Shows an ad without storing a reward request and mutes effects and music; audio comes back
    /// only when the ad's result reaches RewardPlayer.
    /// </summary>
    public void ShowAd()
    {
        if (IsAdReady() == true)
        {
            UnityAdNetwork.instance.Show();
            AudioManager.Instance.MuteFX();
            AudioManager.Instance.MuteMusic();
        }
    }

    public bool IsAdReady()
    {
        return UnityAdNetwork.instance.IsAdReady();
    }

    /// <summary>
    /// placementId must not be null, since Equals is called on it; the value "video" is logged as a
    /// video view, and anything else, including the default empty string, as a rewarded ad view.
    /// </summary>
    public void ShowRewardedAd(string rewardString, Utils.AdRewardType adRewardType, string from, int coinAmount = 0, adDelegate adDel = null, adDelegate adSkippedDel = null, 
        string placementId = "", adDelegate adNotAvailable = null)
    {
        // In debug builds with skipAds set, the request is stored just as on the normal path and
        // RewardPlayer(true) is called directly, so the reward and success delegate run with no ad
        // shown and no muting.
        if (Debug.isDebugBuild && GameManager.Instance.skipAds)
        {
            _del = adDel;
            _coinReward = coinAmount;
            _from = from;
            _currentAdRewardType = adRewardType;
            _delSkipped = adSkippedDel;
            _currentPlacementId = placementId;
            _currentRewardString = rewardString;

            AnalyticsManager.Instance.LogEventAdAnalytics(AnalyticsManager.AdAnalytics.AdStarted, _from);
            AnalyticsManagerV2.Instance.AdStarted(placementId.Equals("video") ? AnalyticsManagerV2.AdType.VideoView : AnalyticsManagerV2.AdType.RewardedAdView, _from);

            RewardPlayer(true);

            return;
        }

        if (IsAdReady() == true)
        {
            _del = adDel;
            _coinReward = coinAmount;
            _from = from;
            _currentAdRewardType = adRewardType;
            _delSkipped = adSkippedDel;
            _currentPlacementId = placementId;
            _currentRewardString = rewardString;

            AnalyticsManager.Instance.LogEventAdAnalytics(AnalyticsManager.AdAnalytics.AdStarted, _from);
            AnalyticsManagerV2.Instance.AdStarted(placementId.Equals("video") ? AnalyticsManagerV2.AdType.VideoView : AnalyticsManagerV2.AdType.RewardedAdView, _from);

            UnityAdNetwork.instance.Show(placementId);

            AudioManager.Instance.MuteFX();
            AudioManager.Instance.MuteMusic();
        }
        else
        {
            AnalyticsManager.Instance.LogEventAdAnalytics(AnalyticsManager.AdAnalytics.AdUnavailable, from);
            Debug.Log("Ad not available");

            // When no ad is ready only one fallback runs: the skipped delegate if given, otherwise
            // the not-available delegate; neither is stored and audio is not muted.
            if(adSkippedDel != null)
            {
                adSkippedDel();
            }
            else if(adNotAvailable != null)
            {
                adNotAvailable();
            }
        }
    }

    /// <summary>
    /// Receives true when the ad finished and false otherwise, and acts on the fields stored by the
    /// latest ShowRewardedAd.
    /// </summary>
    public void RewardPlayer(bool adFinished)
    {
        if (adFinished == true)
        {
            GameManager gameManager = GameManager.Instance;

            switch (_currentAdRewardType)
            {
                case Utils.AdRewardType.None:
                    {
                        break;
                    }

                case Utils.AdRewardType.Coins:
                    {
                        // The stored amount is scaled in place before payment, e.g. 50 coins with
                        // a multiplier of 2 adds 100 coins and reports 100 as ad income.
                        _coinReward *= gameManager.GetRewardMultiplier();

                        gameManager.PlayerData.coins += _coinReward;
                        gameManager.GotIncomeFromSource(_coinReward, "ad");
                        _flyingCoinsNeeded = true;

                        gameManager.SaveGame();
                        // The reward-upgraded event is logged only when the ad was not started
                        // from the IAP menu, choosing mission or match by the current game mode.
                        if (_from != "IAP Menu")
                        {
                            if(SingletonBase<GameManager>.Instance.matchSettings.gameMode == Utils.GameMode.FootballMission)
                            {
                                AnalyticsManager.Instance.LogEventCustom(AnalyticsManager.SportsCustomEventType.MissionModeRewardUpgraded);
                            }
                            else
                            {
                                AnalyticsManager.Instance.LogEventCustom(AnalyticsManager.SportsCustomEventType.MatchModeRewardUpgraded);
                            }
                        }
                        break;
                    }

                case Utils.AdRewardType.TwoVsTwo:
                    {
                        break;
                    }

                case Utils.AdRewardType.Tickets:
                    {
                        // Adds one ticket whatever the coin amount; unlike the coin case this
                        // branch does not save the game.
                        GameManager.instance.PlayerData.tickets += 1;
                        break;
                    }

                case Utils.AdRewardType.SpecialRules:
                    {
                        break;
                    }
            }

            if (_del != null)
            {
                _del();
            }

            // Both outcomes record the time of this ad on the scene controller.
            SceneController.Instance.LastVideoTime = Time.time;

            AnalyticsManager.Instance.LogEventAdAnalytics(AnalyticsManager.AdAnalytics.AdWatched, _from);
            AnalyticsManagerV2.Instance.AdViewed(_currentPlacementId.Equals("video") ? AnalyticsManagerV2.AdType.VideoView : AnalyticsManagerV2.AdType.RewardedAdView, _from, _currentRewardString);
        }
        else
        {
            Debug.Log("AD skipped");

            if (_delSkipped != null)
            {
                _delSkipped();
            }

            SceneController.Instance.LastVideoTime = Time.time;

            AnalyticsManager.Instance.LogEventAdAnalytics(AnalyticsManager.AdAnalytics.AdSkipped, _from);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so each channel stays muted unless its
        // saved setting is exactly 1.
        int enabled = PlayerPrefs.GetInt("SoundFXEnabled");
        if (enabled == 1)
        {
            AudioManager.Instance.UnMuteFX();
        }
        int enabledd = PlayerPrefs.GetInt("MusicEnabled");
        if (enabledd == 1)
        {
            AudioManager.Instance.UnMuteMusic();
        }
    }
}
