namespace Utils
{
    /// <summary>
    /// Seasonal events that missions and themes belong to.
    /// </summary>
    public enum SpecialEventType
    {
        None,
        Halloween,
        Christmas,
        Easter
    }
}
