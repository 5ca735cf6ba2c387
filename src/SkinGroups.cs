/// <summary>
/// The groups of skin parts swapped together.
/// </summary>
public enum SkinGroups
{
    Helmet,
    Car,
    Effects
}
