namespace Serializer
{
    /// <summary>
    /// Tags a daily sports challenge is filed under.
    /// </summary>
    public enum SportsMissionTags
    {
    }
}
