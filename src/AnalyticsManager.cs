/*
 * Turns game actions into analytics events. Each method calls AnalyticsController.Event with a
 * fixed category, a one-item array naming the event, and a string dictionary of parameters. Enum
 * members are sent through ToString, so renaming a member changes the event name that gets
 * reported.
 */
using System.Collections.Generic;

/// <summary>
/// The game's analytics events, sent to the analytics service.
/// </summary>
public class AnalyticsManager : SingletonBase<AnalyticsManager>
{
    public enum AdAnalytics
    {
        AdStarted,
        AdUnavailable,
        AdWatched,
        AdSkipped
    }

    public enum ProductStateEnum
    {
        PurchaseOpened,
        PurchaseStarted
    }

    public enum SkinAnalytics
    {
        OnClickUnlockSkinUpgrade,
        OnClickUnlockSkinIAP,
        OnClickUnlockSkinPrizeMachine,
        OnClickUnlockSkinTournament
    }

    public enum SportsCustomEventType
    {
        FirstTimeFlow,
        MissionModeRewardUpgraded,
        MatchModeRewardUpgraded,
        Test2
    }

    /// <summary>
    /// A null parameter dictionary is replaced with an empty one, so this method never passes null
    /// to the controller.
    /// </summary>
    public void LogEventCustom(SportsCustomEventType type, Dictionary<string, string> parameters = null)
    {
        AnalyticsController.Event("Custom", new[] { type.ToString() }, parameters ?? new Dictionary<string, string>());
    }

    public void LogEventAdAnalytics(AdAnalytics type, string from)
    {
        AnalyticsController.Event("Ads", new[] { type.ToString() }, new Dictionary<string, string> { { "From", from } });
    }

    public void LogEventSkinAnalytics(SkinAnalytics type, SkinGroups group, string skinId)
    {
        AnalyticsController.Event("Skins", new[] { type.ToString() }, new Dictionary<string, string> { { "Group", group.ToString() }, { "Skin", skinId } });
    }

    public void LogEventProduct(string store, ProductStateEnum state, string product)
    {
        AnalyticsController.Event("Product", new[] { state.ToString() }, new Dictionary<string, string> { { "Store", store }, { "Product", product } });
    }

    /// <summary>
    /// Unlike the other methods, the event name here is the caller's target string rather than an
    /// enum member.
    /// </summary>
    public void LogEventOutgoing(string target, string link)
    {
        AnalyticsController.Event("Outgoing", new[] { target }, new Dictionary<string, string> { { "Link", link } });
    }
}
