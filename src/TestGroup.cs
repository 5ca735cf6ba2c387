/// <summary>
/// A/B test group; None is the default and matches every group.
/// </summary>
public enum TestGroup
{
    None,
    A,
    B
}
