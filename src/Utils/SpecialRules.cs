namespace Utils
{
    /// <summary>
    /// Special rules of a match.
    /// </summary>
    public enum SpecialRules
    {
        None,
        HyperMode
    }
}
