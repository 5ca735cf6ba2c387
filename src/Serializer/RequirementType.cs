namespace Serializer
{
    /// <summary>
    /// What a mission requirement checks.
    /// </summary>
    public enum RequirementType
    {
    }
}
