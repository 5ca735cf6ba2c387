/// <summary>
/// What a camera-target clip does to its target.
/// </summary>
public enum PC2DAddOrRemoveCameraTarget
{
    Add,
    Remove
}
