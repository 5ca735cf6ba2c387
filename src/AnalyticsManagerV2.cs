/*
 * Reports ad starts and completed ad views under the AdStarted and AdViewed categories. The ad
 * type's enum name is sent as the event, and the placement and reward are sent as parameters.
 */
using System.Collections.Generic;

/// <summary>
/// The newer ad analytics events, sent to the analytics service.
/// </summary>
public class AnalyticsManagerV2 : SingletonBase<AnalyticsManagerV2>
{
    public enum AdType
    {
        VideoView,
        RewardedAdView
    }

    public void AdStarted(AdType type, string from)
    {
        AnalyticsController.Event("AdStarted", new[] { type.ToString() }, new Dictionary<string, string> { { "From", from } });
    }

    public void AdViewed(AdType type, string from, string reward)
    {
        AnalyticsController.Event("AdViewed", new[] { type.ToString() }, new Dictionary<string, string> { { "From", from }, { "Reward", reward } });
    }
}
