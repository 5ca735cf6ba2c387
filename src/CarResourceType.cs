/// <summary>
/// A car's charged resources.
/// </summary>
public enum CarResourceType
{
    PowerShot,
    JumpEnergy
}
