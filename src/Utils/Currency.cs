namespace Utils
{
    /// <summary>
    /// The currencies a counter shows.
    /// </summary>
    public enum Currency
    {
        Coins,
        Keys
    }
}
