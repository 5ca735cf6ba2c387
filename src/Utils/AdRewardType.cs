namespace Utils
{
    /// <summary>
    /// What a rewarded ad gives.
    /// </summary>
    public enum AdRewardType
    {
        None,
        Coins,
        Tickets,
        TwoVsTwo,
        SpecialRules
    }
}
